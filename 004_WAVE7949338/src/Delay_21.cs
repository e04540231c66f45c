using PILOT_RT;
using Pilot.Iec61131;
namespace WAVE_7949_3_3_8
{
  
    /// <summary>
    /// Функциональный блок Delay_21 (3C5657B2-BC56-4DDF-A4D6-CDB3F46909D2)
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class Delay_21
    {
        /// <summary>
        /// Вход IN (3CC7AC14-1D64-47EA-92BE-4A2ED56E5E12)
        /// </summary>
        [VAR_INPUT(("REAL"))]
        public float IN;
        /// <summary>
        /// Вход DELAY (62F95D86-02EE-46E2-BBAC-7AD21878D89B)
        /// </summary>
        [VAR_INPUT(("INT"))]
        public short DELAY;
        /// <summary>
        /// Вход RST (921D01ED-3967-4F30-A47D-4E9911B164B6)
        /// </summary>
        [VAR_INPUT(("BOOL"))]
        public bool RST;
        /// <summary>
        /// Выход OUT (BB537290-A7BF-4F94-A827-552E890BC257)
        /// </summary>
        [VAR_OUTPUT(("REAL"))]
        public float OUT;
        /// <summary>
        /// Holds the delayed samples for IN. The index range of VECTOR_0_20 bounds how large DELAY
        /// can usefully be.
        /// </summary>
        public PILOT_FL_LIB.VECTOR_0_20 arr;
        /// <summary>
        /// Position in arr. It is kept between calls so the block remembers its place from cycle to
        /// cycle.
        /// </summary>
        public short i;
        public Delay_21()
        {
        }
        /// <summary>
        /// Starts with an empty delay line: every stored sample, the position and OUT are zero.
        /// </summary>
        public short Init()
        {
            arr = new PILOT_FL_LIB.VECTOR_0_20();
            i = (short)(0);
            OUT = (float)(0f);
            return (short)(0);
        }
        /// <summary>
        /// Has no state of its own to restore on a warm restart, so it only reports success.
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
