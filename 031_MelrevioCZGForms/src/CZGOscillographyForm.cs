using System.Windows.Forms;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Вид осциллографирования; таблица параметров АСУ заполняется при инициализации.
    /// </summary>
    public class CZGOscillographyForm : CzgDocumentViewBase
    {
        protected DataGridView dtGrdVwOscillASUParameters = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };

        public CZGOscillographyForm()
        {
            Controls.Add(dtGrdVwOscillASUParameters);
        }
    }
}
