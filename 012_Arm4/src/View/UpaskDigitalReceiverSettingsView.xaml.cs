/*
 * Edits the reaction delay through a local int-range view model, kept apart from the view's
 * DataContext. That model starts from UpaskStaticData's default, min and max. The button handler
 * checks it and passes the value as a ushort to the DataContext view model only when valid.
 */
using System.Windows;
using Melrevio.CZGLib.CZG2.UPASK;

namespace Arm4.View
{
    public partial class UpaskDigitalReceiverSettingsView
    {
        private readonly IntRangeViewModel _reactionDelayViewModel;
        /// <summary>
        /// A DataContext of another type makes this cast throw, and a null DataContext yields null.
        /// </summary>
        private UpaskDigitalReceiverSettingsViewModel ViewModel => (UpaskDigitalReceiverSettingsViewModel) DataContext;

        public UpaskDigitalReceiverSettingsView()
        {
            InitializeComponent();
            _reactionDelayViewModel = new IntRangeViewModel(UpaskStaticData.ReactionDelayLimit.DefaultValue,
                                                            (int)UpaskStaticData.ReactionDelayLimit.Min,
                                                            (int)UpaskStaticData.ReactionDelayLimit.Max);
            // Gives the text box its own data context, so its bindings resolve against the range
            // model rather than the view's.
            ReactionDelayTextBox.DataContext = _reactionDelayViewModel;
            MultipleEdit.Attach(SignalsList);
            ClipboardRadGridViewSettings.Attach(SignalsList);
        }

        private void SetReactionDelay_OnClick(object sender, RoutedEventArgs e)
        {
            // An invalid value is reported to the user and never reaches the view model.
            if (!_reactionDelayViewModel.IsValid)
            {
                Message.Error(_reactionDelayViewModel.Error);
                return;
            }
            
            ViewModel.SetReactionDelay(_reactionDelayViewModel.ValueToUshort);
        }
    }
}
