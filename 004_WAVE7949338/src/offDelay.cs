/*
 * Off-delay on call counts: OUT follows IN, but after IN falls OUT stays true for SET more Exec
 * calls. EN clears both the countdown and the remembered previous input.
 */
using PILOT_RT;
using Pilot.Iec61131;
namespace WAVE_7949_3_3_8
{
  
    /// <summary>
    /// Функциональный блок offDelay (6B65DDAF-A568-45FB-AF11-23DF3EC3F480)
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class offDelay
    {
        /// <summary>
        /// Вход EN (4DF2915F-A0A1-48A1-8B71-2BEE96E1DFDE)
        /// </summary>
        [VAR_INPUT(("BOOL"))]
        public bool EN;
        /// <summary>
        /// Вход IN (C679318F-8C9D-4AA2-989E-AFD095FD8BE4)
        /// </summary>
        [VAR_INPUT(("BOOL"))]
        public bool IN;
        /// <summary>
        /// Вход SET (18F52EBF-076F-4A22-970B-397800D85D22)
        /// </summary>
        [VAR_INPUT(("INT"))]
        public short SET;
        public short count;
        public bool prev;
        /// <summary>
        /// Выход OUT (1AC35D4F-1745-4F45-95A9-86ADA9ACE28C)
        /// </summary>
        [VAR_OUTPUT(("BOOL"))]
        public bool OUT;
        public offDelay()
        {
        }
        public short Exec()
        {
            // EN is handled before the edge test, so when EN is true a falling edge in the same
            // call is missed, because prev has just been cleared.
            if (((bool)(EN == true)))
            {
                count = (short)(0);
                prev = (bool)(false);
            }
            // A falling edge means IN is false now and was true on the previous call; it reloads
            // the countdown even if one is already running.
            if (((bool)(!(IN) && (prev == true))))
            {
                count = (short)(SET);
            }
            // With SET = 3, the call in which IN falls sets count to 3. OUT stays true while count
            // steps 3 to 2 to 1 to 0, and on the fourth call OUT follows IN again. With SET at 0
            // or below, OUT follows IN immediately.
            if (((bool)(count > 0)))
            {
                OUT = (bool)(true);
                short var_1_ = (short)(count - 1);
                count = var_1_;
            }
            else
            {
                OUT = (bool)(IN);
            }
            // prev is saved last, so the next call compares against this call's IN.
            prev = (bool)(IN);
            return (short)(0);
        }
        public short Init()
        {
            EN = (bool)(false);
            IN = (bool)(false);
            count = (short)(0);
            prev = (bool)(false);
            OUT = (bool)(false);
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
