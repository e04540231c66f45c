using System.Drawing;
using System.Windows.Forms;

namespace Melrevio.CZGGenerator
{
    /// <summary>
    /// Заставка, видимая во время загрузки главного окна; главное окно закрывает её, когда покажется.
    /// </summary>
    public class SplashScreenForm : Form
    {
        public SplashScreenForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Size = new Size(400, 120);
            BackColor = SystemColors.Window;
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(Font.FontFamily, 14f),
                Text = Application.ProductName
            });
        }
    }
}
