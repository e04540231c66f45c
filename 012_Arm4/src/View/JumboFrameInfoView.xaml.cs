/*
 * Information window about Jumbo Frames. It is owned by the main window and sized by the user's
 * scale, can open a local HTML help page, and lets the user turn the window off for later runs.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Arm4.Model;
using Melrevio.Base;
using Melrevio.Common;

namespace Arm4.View
{
    // Окно со сведениями о Jumbo Frame
    public partial class JumboFrameInfoView : Window
    {
        public JumboFrameInfoView()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            // Size follows the user's scale; for example, a width of 400 at scale 1.25 becomes
            // 500.
            Width *= BaseUserSettings.Instance.MainScale;
            Height *= BaseUserSettings.Instance.MainScale;
        }

        // Открытие инструкции
        private void Instruction_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The help path is taken relative to the folder of the running assembly and opened
            // with the shell's default handler. If the file is absent, an error message is shown
            // instead.
            string helpPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Help/HelpJumboFrame/index.html");
            if (File.Exists(helpPath))
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(helpPath);
                Process.Start(startInfo);
            }
            else
                Message.Error(Cfg.Properties.Resources.HelpFileNotFound, this);
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            // A ticked box clears the flag and saves the settings at once, before the window
            // closes.
            if (NotViewCheckBox.IsChecked == true)
            {
                Arm4UserSettings.Inst.IsJumboFrameViewVisible = false;
                BaseUserSettings.Save();
            }
            DialogResult = true;
            Close();
        }
    }
}
