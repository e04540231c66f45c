/*
 * Sample-and-hold for a REAL: on a CLK call in state 0 it latches IN into FIX, and in all other
 * cases OUT repeats FIX. State 0 is armed and state 1 means CLK is still held, so a long CLK pulse
 * samples only once.
 */
using PILOT_RT;
using Pilot.Iec61131;
namespace WAVE_7949_3_3_8
{
  
    /// <summary>
    /// Функциональный блок trigger_sub
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class trigger_sub
    {
        /// <summary>
        /// Вход IN
        /// </summary>
        [VAR_INPUT(("REAL"))]
        public float IN;
        /// <summary>
        /// Вход CLK
        /// </summary>
        [VAR_INPUT(("BOOL"))]
        public bool CLK;
        /// <summary>
        /// Вход RST
        /// </summary>
        [VAR_INPUT(("BOOL"))]
        public bool RST;
        public float FIX;
        public short state;
        /// <summary>
        /// Выход OUT
        /// </summary>
        [VAR_OUTPUT(("REAL"))]
        public float OUT;
        public trigger_sub()
        {
        }
        public short Exec()
        {
            // Clears CLK itself along with FIX, state and OUT, so the rest of this call takes the
            // armed, idle branch and outputs 0.
            if (((bool)(RST == true)))
            {
                FIX = (float)(0f);
                state = (short)(0);
                CLK = (bool)(false);
                OUT = (float)(0f);
            }
            if (((bool)(!(CLK) && (state == 0))))
            {
                OUT = (float)(FIX);
            }
            else
            {
                // Only the first true CLK after state 0 samples: with IN at 5.0, both FIX and OUT
                // become 5.0 and state moves to 1.
                if (((bool)((CLK == true) && (state == 0))))
                {
                    FIX = (float)(IN);
                    OUT = (float)(IN);
                    state = (short)(1);
                }
                else
                {
                    // When CLK is released, the block keeps FIX and re-arms to state 0 for the
                    // next pulse.
                    if (((bool)(!(CLK) && (state == 1))))
                    {
                        OUT = (float)(FIX);
                        state = (short)(0);
                    }
                    else
                    {
                        // While CLK is held, OUT stays at the latched value even if IN changes; IN
                        // moving to 7.0 still outputs 5.0.
                        if (((bool)((CLK == true) && (state == 1))))
                        {
                            OUT = (float)(FIX);
                        }
                    }
                }
            }
            return (short)(0);
        }
        public short Init()
        {
            IN = (float)(0f);
            CLK = (bool)(false);
            RST = (bool)(false);
            FIX = (float)(0f);
            state = (short)(0);
            OUT = (float)(0f);
            return (short)(0);
        }
        public short RInit()
        {
            return (short)(0);
        }
        public short Destroy()
        {
            return (short)(0);
        }
    }
    
}
