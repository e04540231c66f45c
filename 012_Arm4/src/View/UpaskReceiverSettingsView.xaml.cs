/*
 * The reaction delay text box gets its own range view model, built from
 * UpaskStaticData.ReactionDelayLimit, and the signals grid gets multi-edit and clipboard helpers.
 * The set button sends the delay as a ushort only after that local model validates.
 */
using System.Windows;
using System.Windows.Controls;

using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.UPASK;

namespace Arm4.View
{
   /// <summary>
   /// Логика взаимодействия для UpaskReceiverSettingsView.xaml
   /// </summary>
   public partial class UpaskReceiverSettingsView
   {
      private readonly IntRangeViewModel _reactionDelayViewModel;

      private UpaskReceiverSettingsViewModel ViewModel => (UpaskReceiverSettingsViewModel)DataContext;

      public UpaskReceiverSettingsView()
      {
         InitializeComponent();

         _reactionDelayViewModel = new IntRangeViewModel(UpaskStaticData.ReactionDelayLimit.DefaultValue, 
            (int)UpaskStaticData.ReactionDelayLimit.Min, 
            (int)UpaskStaticData.ReactionDelayLimit.Max
        );
         // Setting DataContext on this text box alone binds it to the local model, while the rest
         // of the page keeps the page view model.
         ReactionDelayTextBox.DataContext = _reactionDelayViewModel;

         MultipleEdit.Attach(SignalsList);
         ClipboardRadGridViewSettings.Attach(SignalsList);
      }

      private void SetReactionDelay_OnClick(object sender, RoutedEventArgs e)
      {
         if (!_reactionDelayViewModel.IsValid)
         {
            Message.Error(_reactionDelayViewModel.Error);
            return;
         }
         ViewModel.SetReactionDelay(_reactionDelayViewModel.ValueToUshort);
      }
   }
}
