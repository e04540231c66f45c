/*
 * Rising-edge trigger. When CLK goes from 0 to a positive value, the output goes to 1 and a
 * one-shot timer clears it through TimerMethod after 1 ms. Any other change of CLK clears the
 * output at once.
 */
using System;
using System.Threading;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Îáðàáîòêà èìïóëüñîâ ïîëîæèòåëüíîé ïîëÿðíîñòè
    /// </summary>
    [Serializable]
    public class RTrigger : BaseOutImpulseTrigger 
    {
        public RTrigger() : base()
        {
            ElementNick = "R_Trig";
            Name = "R_Trig";
            CommonElementType = CommonElementType.R_Trig;
        }

        public override void Emulate()
        {
            base.Emulate();
            var nowCLKState = Inputs[0].InternalSignal;
            
            if (nowCLKState > 0 && _prevCLKState == 0)
            {
                Outputs[0].InternalSignal = 1;

                // The timer is created only when none is pending; due time 1 ms with period 0, so
                // it fires once.
                if (_timer == null)
                    _timer = new Timer(TimerMethod, null, 1, 0);
            }
            else if (_prevCLKState != nowCLKState)
                Outputs[0].InternalSignal = 0;
            
            // Stored so that the next Emulate call can compare against it.
            _prevCLKState = nowCLKState;
        }
    }
}
