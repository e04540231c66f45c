/*
 * HFT page titled from TermEventsCtrl.Title; updates reach it through the base event.
 */
using HFTUIClasses.Controls;
using HFTransceiverClasses;

namespace Arm4.View
{
    class HFTEventsViewModel : HFTCtrlViewModel
    {
        public HFTEventsViewModel(HFTTerminal terminal) : base(terminal) { _title = TermEventsCtrl.Title; }
    }
}
