/*
 * Holds two Delay_21 delay lines together with a REAL input I, a reset RST and an output diff. The
 * methods here only build, initialise, re-initialise and release those two instances, always in
 * the same order: Delay_21_1 first, then Delay_21_2.
 */
using PILOT_RT;
using Pilot.Iec61131;
namespace WAVE_7949_3_3_8
{
  
    /// <summary>
    /// Функциональный блок LFI (46165DAD-0F75-41A7-9BEB-4FB401822AF0)
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class LFI
    {
        /// <summary>
        /// Вход I (FBBCD355-048A-4F5B-82F5-ABD6E3F6BB25)
        /// </summary>
        [VAR_INPUT(("REAL"))]
        public float I;
        /// <summary>
        /// Вход RST (EA18262C-62CD-4645-A095-7064A410232A)
        /// </summary>
        [VAR_INPUT(("BOOL"))]
        public bool RST;
        /// <summary>
        /// Выход diff (9D06C7D0-BD38-402A-A07A-5C1389FCAE98)
        /// </summary>
        [VAR_OUTPUT(("REAL"))]
        public float diff;
        /// <summary>
        /// Переменная Delay_21_1 (CE9BC029-43E0-46C5-A932-4D36BFBC3E18)
        /// </summary>
        [FUNCTION_BLOCK]
        public Delay_21 Delay_21_1;
        /// <summary>
        /// Переменная Delay_21_2 (47C0233B-6C54-4249-86E3-1C27B5EF89B3)
        /// </summary>
        [FUNCTION_BLOCK]
        public Delay_21 Delay_21_2;
        /// <summary>
        /// The constructor already creates both delay lines, so RInit and Destroy find instances
        /// even if Init never runs.
        /// </summary>
        public LFI()
        {
            this.Delay_21_1 = new WAVE_7949_3_3_8.Delay_21();
            this.Delay_21_2 = new WAVE_7949_3_3_8.Delay_21();
        }
        /// <summary>
        /// Replaces each delay line with a fresh instance and then calls Init on it. Samples held
        /// from earlier are discarded with the old object instead of being cleared in place.
        /// </summary>
        public short Init()
        {
            WAVE_7949_3_3_8.Delay_21 __local__delay21_1 = new WAVE_7949_3_3_8.Delay_21();
            this.Delay_21_1 = (WAVE_7949_3_3_8.Delay_21)(__local__delay21_1);
            // The local and the field refer to the same object, so this Init zeroes the field's
            // delay line; its return value is not checked.
            int __result_31541C1E = __local__delay21_1.Init();
            WAVE_7949_3_3_8.Delay_21 __local__delay21_1_2 = new WAVE_7949_3_3_8.Delay_21();
            this.Delay_21_2 = (WAVE_7949_3_3_8.Delay_21)(__local__delay21_1_2);
            int __result_D1BB317D = __local__delay21_1_2.Init();
            return (short)(0);
        }
        public short RInit()
        {
            int __result_072F3F3F = Delay_21_1.RInit();
            int __result_BE02B651 = Delay_21_2.RInit();
            return (short)(0);
        }
        /// <summary>
        /// Destroys each delay line and then passes it to __FREE.__Process. The int results are
        /// stored but never inspected, and the method returns 0.
        /// </summary>
        public short Destroy()
        {
            int __result_83C5B040 = Delay_21_1.Destroy();
            PILOT_RT.__FREE.__Process((System.Object)Delay_21_1);
            int __result_458ABBB4 = 0;
            int __result_53368029 = Delay_21_2.Destroy();
            PILOT_RT.__FREE.__Process((System.Object)Delay_21_2);
            int __result_D0804F46 = 0;
            return (short)(0);
        }
    }
    
}
