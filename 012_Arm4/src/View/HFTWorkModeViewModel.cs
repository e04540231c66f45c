/*
 * While the terminal is in receiver test mode, each timer tick re-sends the receiver-test
 * work-mode command unless one is already queued, and then refreshes the view. A failure while
 * writing is logged instead of thrown.
 */
using Melrevio.Base;
using static HFTProtocols.Enums;
using HFTUIClasses.Controls;
using HFTTerminal = HFTransceiverClasses.HFTTerminal;

namespace Arm4.View
{
    class HFTWorkModeViewModel : HFTCtrlViewModel
    {
        public HFTWorkModeViewModel(HFTTerminal terminal) : base(terminal)
        {
            _title = TermWorkModeCtrl.Title;
        }

        public override void OnUpdateTimer(ITerminal term)
        {
            try
            {
                if (Terminal.Control.WorkMode == HFTransceiverClasses.StateEnums.WorkModeTypes.TestReceiver)
                {
                    // This return leaves the whole method, so OnUpdate is skipped on any tick
                    // where the command is still pending.
                    if (Terminal.CommandManager.CmdInQueue(HFTModbusCommands.WRITE_WORK_MODE)) return;
                    Terminal.CommandManager.WriteWorkMode(null, HFTransceiverClasses.StateEnums.WorkModeTypes.TestReceiver, HFTransceiverClasses.ControlEnums.TransmitterTestTypes.Equal);
                }
            }
            catch
            {
                ToolsAndServices.Logging.Error(Cfg.Properties.Resources.HFTWorkModeViewModel_OnUpdateTimer_Writing_command_error);
            }
            OnUpdate();
        }
    }
}
