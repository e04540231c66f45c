using PILOT_RT;
using Pilot.Iec61131;
namespace WAVE_7949_3_3_8
{
  
    /// <summary>
    /// Функциональный блок MAF_100 (DFCB05AE-748C-473B-AAE0-6C9216F1CB9B)
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class MAF_100
    {
        /// <summary>
        /// Вход IN (34FF490B-856E-4E78-9821-19DB0B2B22A5)
        /// </summary>
        [VAR_INPUT(("REAL"))]
        public float IN;
        /// <summary>
        /// Вход RST (D30D6F75-4907-4F75-9CBE-9CA9B1F3A6EE)
        /// </summary>
        [VAR_INPUT(("BOOL"))]
        public bool RST;
        /// <summary>
        /// Вход N (8F1E4695-8EE6-4773-A171-E40F24548A03)
        /// </summary>
        [VAR_INPUT(("INT"))]
        public short N;
        /// <summary>
        /// Выход OUT (442912ED-2F93-458D-AC7E-30EB75B5567F)
        /// </summary>
        [VAR_OUTPUT(("REAL"))]
        public float OUT;
        /// <summary>
        /// Running sum of the samples in the window, kept so the average does not need to re-add
        /// all the entries.
        /// </summary>
        public float sum;
        public short B;
        /// <summary>
        /// Ring buffer of past samples. Its bounds limit the usable window length N.
        /// </summary>
        public PILOT_FL_LIB.VECTOR_0_99 W100;
        /// <summary>
        /// Write index into W100. It is kept across cycles.
        /// </summary>
        public short pos;
        public MAF_100()
        {
        }
        /// <summary>
        /// Starts with an empty window: the ring buffer, running sum, write index and OUT are zero.
        /// </summary>
        public short Init()
        {
            W100 = new PILOT_FL_LIB.VECTOR_0_99();
            sum = (float)(0f);
            pos = (short)(0);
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
