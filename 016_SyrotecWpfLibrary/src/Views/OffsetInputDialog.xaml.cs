/*
 * A modal dialog that takes an integer offset and closes with a true result only when the text
 * parses as an int; otherwise it shows an error and stays open.
 */
using System.Windows;

namespace Syrotec.WpfLibrary.Views
{
  /// <summary>
  /// Interaction logic for OffsetInputDialog.xaml
  /// </summary>
  public partial class OffsetInputDialog : Window
  {
    public OffsetInputDialog()
    {
      InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // Selecting the prefilled text lets typing replace the caller's current value at once.
      OffsetText.Focus();
      OffsetText.SelectAll();
    }

    private void OkButtonClick(object sender, RoutedEventArgs e)
    {
      int intDummy;
      // The parsed number is discarded; the caller parses the text again. For example, "12" closes
      // the dialog, while "1.5" or "" shows the error.
      if (int.TryParse(OffsetText.Text, out intDummy)) DialogResult = true;
      else
      {
        MessageBox.Show(this, Properties.Resources.OffsetInputDialog_OkButtonClick_IncorrectInput,
                        Properties.Resources.OffsetInputDialog_OkButtonClick_Error,
                        MessageBoxButton.OK, MessageBoxImage.Hand);
      }
    }
  }
}
