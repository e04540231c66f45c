/*
 * Two-way REAL selector: Exec copies IN1 to OUT when G is true and IN0 otherwise, and the block
 * keeps no memory beyond OUT.
 */
using PILOT_RT;
using Pilot.Iec61131;
namespace WAVE_7949_3_3_8
{
  
    /// <summary>
    /// Функциональный блок Switch_Real (C89AF8B2-AAEF-4B53-9874-BF7F292C4BE7)
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class Switch_Real
    {
        /// <summary>
        /// Вход IN1 (D34747F6-E8F8-4016-9646-472E097FA9CF)
        /// </summary>
        [VAR_INPUT(("REAL"))]
        public float IN1;
        /// <summary>
        /// Выход OUT (E8FE96F4-80C7-48F7-8FA6-18CFA26535E7)
        /// </summary>
        [VAR_OUTPUT(("REAL"))]
        public float OUT;
        /// <summary>
        /// Вход G (CD1B82C3-5EE3-4B3F-A57B-3863142BE260)
        /// </summary>
        [VAR_INPUT(("BOOL"))]
        public bool G;
        /// <summary>
        /// Вход IN0 (253CEE20-998C-467C-B8DD-E42678EA8A29)
        /// </summary>
        [VAR_INPUT(("REAL"))]
        public float IN0;
        public Switch_Real()
        {
        }
        public short Exec()
        {
            // With G true, IN1 4.0 and IN0 9.0, OUT becomes 4.0; with G false, OUT becomes 9.0.
            // The choice is made again on each call.
            if (((bool)(G == true)))
            {
                OUT = (float)(IN1);
            }
            else
            {
                OUT = (float)(IN0);
            }
            return (short)(0);
        }
        /// <summary>
        /// Init clears G as well as OUT, so until a caller sets G the selector passes IN0 through.
        /// </summary>
        public short Init()
        {
            OUT = (float)(0f);
            G = (bool)(false);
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
