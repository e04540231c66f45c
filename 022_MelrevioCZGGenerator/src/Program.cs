using System;
using System.Windows.Forms;

namespace Melrevio.CZGGenerator
{
    internal static class Program
    {
        /// <summary>
        /// Главное окно само определяет тип приложения по лицензии (без ключа — бесплатная редакция).
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var splashScreenForm = new SplashScreenForm();
            splashScreenForm.Show();
            Application.Run(new MainForm(splashScreenForm));
        }
    }
}
