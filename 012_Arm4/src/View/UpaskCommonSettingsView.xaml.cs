/*
 * Both buttons write the same two-byte command to the UpaskState memory address over the shared
 * static connection: a leading 1, then 4 for Start or 5 for Reset. A failed write only shows an
 * error message and is not retried.
 */
using System.Windows;

using Arm4.Model;

using Telerik.Windows.Controls;

namespace Arm4.View
{
   /// <summary>
   /// Логика взаимодействия для UpaskCommonSettingsView.xaml
   /// </summary>
   public partial class UpaskCommonSettingsView
   {
      public UpaskCommonSettingsView()
      {
         InitializeComponent();
      }

      private void Start_OnClick(object sender, RoutedEventArgs e)
      {
         ChangeTestMode(true);
      }

      private void Reset_OnClick(object sender, RoutedEventArgs e)
      {
         ChangeTestMode(false);
      }

      private void ChangeTestMode(bool isStart)
      {
         var memoryBlock = MainViewModel.T200Static.MemoryMap.UpaskState;

         var buff = new[] { (byte)1, isStart ? (byte)4 : (byte)5 };
         if (!MainViewModel.T200Static.Connection.WriteMemoryLaddr(memoryBlock.Address, buff))
         {
            Message.Error(Cfg.Properties.Resources.ErrorWritingToBuffer);
         }
      }
   }
}
