using System.Windows.Controls;

namespace Arm4.View
{
   /// <summary>
   /// Логика взаимодействия для UpaskMeasuringsView.xaml
   /// </summary>
   public partial class UpaskMeasuringsView : UserControl
   {
      /// <summary>
      /// Grid of analog transceiver measurements, bound to UpaskMeasuringsViewModel.
      /// </summary>
      public UpaskMeasuringsView()
      {
         InitializeComponent();
      }
   }
}
