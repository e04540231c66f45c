/*
 * Sets nTWS when deltal is not below IS, using one comparison per Exec call and keeping no other
 * state between calls.
 */
using PILOT_RT;
using Pilot.Iec61131;
namespace WAVE_7949_3_3_8
{
  
    /// <summary>
    /// Функциональный блок NonAdaptiveIO (F3904C32-9431-4D08-B260-5F173F754A58)
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class NonAdaptiveIO
    {
        /// <summary>
        /// Вход deltal (070EEEEE-CA3B-4C1E-ADA9-5C3B011A861E)
        /// </summary>
        [VAR_INPUT(("REAL"))]
        public float deltal;
        /// <summary>
        /// Вход IS (8868BC55-1A66-415E-9DC8-5151BD8DEA46)
        /// </summary>
        [VAR_INPUT(("REAL"))]
        public float IS;
        /// <summary>
        /// Выход nTWS (B2FCDE69-40C1-4E61-B151-8F9057CBE7DF)
        /// </summary>
        [VAR_OUTPUT(("BOOL"))]
        public bool nTWS;
        public NonAdaptiveIO()
        {
        }
        public short Exec()
        {
            // Tested as !(deltal < IS), so a NaN in either input makes the condition true and sets
            // nTWS. For example, deltal 0.3 and IS 0.5 gives false, while 0.5 and 0.5 gives true.
            if (((bool)(!(deltal < IS))))
            {
                nTWS = (bool)(true);
            }
            else
            {
                nTWS = (bool)(false);
            }
            return (short)(0);
        }
        public short Init()
        {
            nTWS = (bool)(false);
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
