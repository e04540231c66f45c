/*
 * HFT page titled from TermStateCtrl.Title that also raises the base UpdateEvent on every timer
 * tick by calling OnUpdate.
 */
using Melrevio.Base;
using HFTUIClasses.Controls;
using HFTransceiverClasses;

namespace Arm4.View
{
    class HFTStateViewModel : HFTCtrlViewModel
    {
        public HFTStateViewModel(HFTTerminal terminal) : base(terminal) { _title = TermStateCtrl.Title; }
	    
	    public override void OnUpdateTimer(ITerminal term) { OnUpdate(); }
    }
}
