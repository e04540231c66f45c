/*
 * Returns the absolute value of a REAL by negating inputs below zero and passing every other value
 * through unchanged.
 */
using PILOT_RT;
using Pilot.Iec61131;
namespace WAVE_7949_3_3_8
{
  
    /// <summary>
    /// Функциональный блок ABS (8F01F22F-50CF-4440-881B-916975E789FE)
    /// </summary>
    [FUNCTION("REAL")]
    [System.Serializable]
    public sealed class ABS_new
    {
        
        /// <summary>
        /// Функциональный блок ABS (8F01F22F-50CF-4440-881B-916975E789FE)
        /// </summary>
        public static float Exec(float a)
        {
            float var_1_;
            // -0f and NaN are not below zero, so both come back as given; -2.5 takes this branch
            // and returns 2.5.
            if (((bool)(a < 0f)))
            {
                float var_2_ = (float)(a * -1f);
                var_1_ = (float)(var_2_);
            }
            else
            {
                var_1_ = (float)(a);
            }
            return (float)(var_1_);
        }
        
    }
    
}
