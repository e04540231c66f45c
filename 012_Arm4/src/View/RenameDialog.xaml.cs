/*
 * A rename window owned by the main window: Value fills the text box, Desc shows or hides a
 * tooltip icon, and accepting closes with a true result unless the optional validation handler
 * rejects the text.
 */
using System;
using System.Windows;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for RenameDialog.xaml
    /// </summary>
    public partial class RenameDialog
    {
        public string Value
        {
            get { return TextBox.Text; }
            set
            {
                TextBox.Text = value;
                // Value must not be null, since its Length places the caret at the end of the
                // text.
                TextBox.CaretIndex = value.Length;
                //После закрытия ComboBox'а вызвать фокуса textBox'а
                Dispatcher.BeginInvoke(new Action(() => { TextBox.Focus(); }));
            }
        }

        public Func<string, bool> GroupDataValidationHandler;

        public string Desc
        {
            get { return DescImg.ToolTip.ToString(); }
            set
            {
                DescImg.ToolTip = value;
                DescImg.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public RenameDialog()
        {
            InitializeComponent();

            Owner = Application.Current.MainWindow;
            TextBox.Focus();
        }

        private void AcceptClick(object sender, RoutedEventArgs e)
        {
            // A false result from the handler keeps the dialog open with the text unchanged.
            if(GroupDataValidationHandler != null) 
                if(!GroupDataValidationHandler(TextBox.Text)) return;

            DialogResult = true;
            Close();
        }
    }
}
