using PILOT_RT;
using Pilot.Iec61131;
namespace WAVE_7949_3_3_8
{
  
    /// <summary>
    /// Функциональный блок Delay_21 (03138250-6E29-4E47-8D54-6809E0107886)
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class Delay_21_Bool
    {
        /// <summary>
        /// Position in arr, kept across cycles.
        /// </summary>
        public short i;
        /// <summary>
        /// Вход DELAY (B96D4AFA-EA9B-47C6-AC22-9B9AE12E167A)
        /// </summary>
        [VAR_INPUT(("INT"))]
        public short DELAY;
        /// <summary>
        /// Boolean delay line; VECTOR_0_20b sets the maximum usable DELAY.
        /// </summary>
        public PILOT_FL_LIB.VECTOR_0_20b arr;
        /// <summary>
        /// Выход OUT (ACEC71D2-5277-4DC8-A867-D36247DC5FE1)
        /// </summary>
        [VAR_OUTPUT(("BOOL"))]
        public bool OUT;
        /// <summary>
        /// Вход IN (BFFC7E61-125E-4FE4-B04C-2E29076FB945)
        /// </summary>
        [VAR_INPUT(("BOOL"))]
        public bool IN;
        /// <summary>
        /// Вход RST (EEFD1FA7-7A0D-4DA1-A9E6-AAC2A13252EC)
        /// </summary>
        [VAR_INPUT(("BOOL"))]
        public bool RST;
        public Delay_21_Bool()
        {
        }
        /// <summary>
        /// Starts with an empty delay line: every stored value, the position and OUT are false/zero.
        /// </summary>
        public short Init()
        {
            arr = new PILOT_FL_LIB.VECTOR_0_20b();
            i = (short)(0);
            OUT = (bool)(false);
            return (short)(0);
        }
        /// <summary>
        /// Has no state of its own to restore on a warm restart.
        /// </summary>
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
