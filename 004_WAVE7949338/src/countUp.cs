/*
 * Counts the Exec calls in which Inc is true and pulses Hit for exactly one call when the count
 * reaches n. The count then restarts from zero, and RST clears it.
 */
using PILOT_RT;
using Pilot.Iec61131;
namespace WAVE_7949_3_3_8
{
  
    /// <summary>
    /// Функциональный блок countUp (E7F08B25-6F72-472D-88D0-433C12021443)
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class countUp
    {
        /// <summary>
        /// Вход Inc (5F562FB8-D2C6-4785-9B51-AE1280EF00FA)
        /// </summary>
        [VAR_INPUT(("BOOL"))]
        public bool Inc;
        public short countI;
        /// <summary>
        /// Выход Hit (EFD1C661-FB09-438A-9B56-ADC6E28888B0)
        /// </summary>
        [VAR_OUTPUT(("BOOL"))]
        public bool Hit;
        /// <summary>
        /// Вход N (3140E635-64A2-4BD1-80F1-37212CD0E364)
        /// </summary>
        [VAR_INPUT(("INT"))]
        public short n;
        /// <summary>
        /// Вход RST (B9C6330F-54C8-403F-8A26-2E0F8908B227)
        /// </summary>
        [VAR_INPUT(("BOOL"))]
        public bool RST;
        public countUp()
        {
        }
        public short Exec()
        {
            // Hit is cleared first, so it stays true only for the single call in which the count
            // matches n.
            Hit = (bool)(false);
            if (((bool)(Inc == true)))
            {
                short var_1_ = (short)(countI + 1);
                countI = var_1_;
            }
            // The reset is applied after the increment, so Inc and RST in the same call leave
            // countI at 0.
            if (((bool)(RST == true)))
            {
                countI = (short)(0);
            }
            // With n = 3, three Inc calls give countI 1, 2 and 3; on the third, Hit is true and
            // countI goes back to 0. With n = 0, Hit fires on every call that ends with a count of
            // 0.
            if (((bool)(countI == n)))
            {
                Hit = (bool)(true);
                countI = (short)(0);
            }
            return (short)(0);
        }
        public short Init()
        {
            countI = (short)(0);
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
