/*
 * HFT page titled from TermParamsCtrl.Title; updates reach it through the base event.
 */
using HFTUIClasses.Controls;
using HFTransceiverClasses;

namespace Arm4.View
{
    class HFTParamsViewModel : HFTCtrlViewModel
    {
        public HFTParamsViewModel(HFTTerminal terminal) : base(terminal) { _title = TermParamsCtrl.Title; }
    }
}
