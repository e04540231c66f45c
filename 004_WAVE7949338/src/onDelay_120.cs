/*
 * Counts Exec calls and raises OUT once N calls have passed since Init or the last RST. Init fixes
 * N at 1200.
 */
using PILOT_RT;
using Pilot.Iec61131;
namespace WAVE_7949_3_3_8
{
  
    /// <summary>
    /// Функциональный блок onDelay_120 (86B2DB27-FB59-4DB3-A76F-8B9E56006F91)
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class onDelay_120
    {
        public short counter;
        public short N;
        /// <summary>
        /// Выход OUT (C4CE065D-53F2-4E6B-84D6-AD7E4C1F670A)
        /// </summary>
        [VAR_OUTPUT(("BOOL"))]
        public bool OUT;
        /// <summary>
        /// Вход IN (0F118B57-8785-488C-8123-6E4C84C4FDA8)
        /// </summary>
        [VAR_INPUT(("BOOL"))]
        public bool IN;
        /// <summary>
        /// Вход RST (77927FDC-0FE8-4D8B-866C-0EC964D5137A)
        /// </summary>
        [VAR_INPUT(("BOOL"))]
        public bool RST;
        public onDelay_120()
        {
        }
        public short Exec()
        {
            // The reset comes before the check, so with N above 0 the reset call itself counts as
            // the first step and outputs false.
            if (((bool)(RST == true)))
            {
                counter = (short)(0);
            }
            // With N = 1200, counter climbs from 0 to 1200 over the first 1200 calls while OUT
            // stays false. On call 1201 the check passes, OUT becomes true, and counting stops
            // until a reset.
            if (((bool)(counter >= N)))
            {
                OUT = (bool)(true);
            }
            else
            {
                short var_1_ = (short)(counter + 1);
                counter = var_1_;
                OUT = (bool)(false);
            }
            return (short)(0);
        }
        public short Init()
        {
            counter = (short)(0);
            N = (short)(1200);
            OUT = (bool)(false);
            RST = (bool)(false);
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
