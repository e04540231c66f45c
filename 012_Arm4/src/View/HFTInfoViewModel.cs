/*
 * HFT page titled from TermInfoCtrl.Title; updates reach it through the base event.
 */
using HFTUIClasses.Controls;
using HFTransceiverClasses;

namespace Arm4.View
{
    class HFTInfoViewModel : HFTCtrlViewModel
    {
        public HFTInfoViewModel(HFTTerminal terminal) : base(terminal) { _title = TermInfoCtrl.Title; }
    }
}
