/*
 * HFT page titled from TermManageCtrl.Title; updates reach it through the base event.
 */
using HFTUIClasses.Controls;
using HFTransceiverClasses;

namespace Arm4.View
{
    class HFTManageViewModel : HFTCtrlViewModel
    {
        public HFTManageViewModel(HFTTerminal terminal) : base(terminal) { _title = TermManageCtrl.Title; }
    }
}
