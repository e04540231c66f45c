/*
 * Falling-edge trigger. When CLK drops from a positive value to 0, the output goes to 1 and a
 * one-shot timer is started to clear it 10 seconds later through TimerMethod. Any other change of
 * CLK clears the output at once.
 */
using System;
using System.Threading;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Îáðàáîòêà èìïóëüñîâ îòðèöàòåëüíîé ïîëÿðíîñòè
    /// </summary>
    [Serializable]
    public class FTrigger : BaseOutImpulseTrigger
    {
        public FTrigger()
            : base()
        {
            ElementNick = "F_Trig";
            Name = "F_Trig";
            CommonElementType = CommonElementType.F_Trig;
        }

        public override void Emulate()
        {
            base.Emulate();

            var nowCLKState = Inputs[0].InternalSignal;
            if (nowCLKState == 0 && _prevCLKState > 0)
            {
                Outputs[0].InternalSignal = 1;

                // An edge that comes while a reset is still pending does not restart the timer.
                if(_timer == null)
                {
                   // Due time 10000 ms with period 0, so the callback fires once.
                   _timer = new Timer(TimerMethod, null, 10000, 0);
                }
            }
            else if (_prevCLKState != nowCLKState)
            {
                Outputs[0].InternalSignal = 0;
            }
                
            // Stored so that the next Emulate call can detect the next edge.
            _prevCLKState = nowCLKState;
        }
    }
}
