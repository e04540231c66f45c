/*
 * Modal dialog that checks the typed voltage, then the current, with its view model's range
 * checks. The first failing field shows an error naming that limit and keeps the dialog open;
 * DialogResult becomes true only when both pass.
 */
using System.Windows;
using System.Windows.Controls;

using Cfg.Properties;

using Telerik.Windows.Controls;

namespace Arm4.View
{
   /// <summary>
   /// Логика взаимодействия для UpaskMeasurerCorrectionDialog.xaml
   /// </summary>
   public partial class UpaskMeasurerCorrectionDialog : Window
   {
      public UpaskMeasurerCorrectionDialog()
      {
         InitializeComponent();
      }

      /// <summary>
      /// The caller must set DataContext to an UpaskMeasurerCorrectionViewModel; any other type
      /// makes this cast throw.
      /// </summary>
      private UpaskMeasurerCorrectionViewModel ViewModel => (UpaskMeasurerCorrectionViewModel)DataContext;

      private void Button_Ok(object sender, RoutedEventArgs e)
      {
         if (!ViewModel.ValidationVoltage(VoltageTextBox.Text))
         {
            Message.Error(string.Format(Cfg.Properties.Resources.ParameterValidationError0, ViewModel.VoltageLimit.ParamName));
            return;
         }
         if (!ViewModel.ValidationCurrent(CurrentTextBox.Text))
         {
            Message.Error(string.Format(Cfg.Properties.Resources.ParameterValidationError0, ViewModel.CurrentLimit.ParamName));
            return;
         }
         DialogResult = true;
      }
   }
}
