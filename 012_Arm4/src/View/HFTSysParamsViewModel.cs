/*
 * HFT page titled from TermSysParamsCtrl.Title; updates reach it through the base event.
 */
using HFTUIClasses.Controls;
using HFTransceiverClasses;

namespace Arm4.View
{
    class HFTSysParamsViewModel : HFTCtrlViewModel
    {
        public HFTSysParamsViewModel(HFTTerminal terminal) : base(terminal) { _title = TermSysParamsCtrl.Title; }
    }
}
