/*
 * HFT page titled from TermOscillCtrl.Title; updates reach it through the base event.
 */
using HFTUIClasses.Controls;
using HFTransceiverClasses;

namespace Arm4.View
{
    class HFTOscillViewModel : HFTCtrlViewModel
    {
        public HFTOscillViewModel(HFTTerminal terminal) : base(terminal) { _title = TermOscillCtrl.Title; }
    }
}
