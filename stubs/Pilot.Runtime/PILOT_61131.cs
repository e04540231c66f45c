// Stand-in for the PILOT PLC runtime: the IEC 61131-3 standard function blocks of the
// PILOT_61131 library, doing their standard work. __Init sets a block to its initial values,
// __Exec runs one call of the block.
using PILOT_RT;
using Pilot.Iec61131;

namespace PILOT_61131
{
    /// <summary>Rising edge: Q is TRUE for the one call in which CLK goes from FALSE to TRUE.</summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class R_TRIG
    {
        [VAR_INPUT("BOOL")] public bool CLK;
        [VAR_OUTPUT("BOOL")] public bool Q;
        public bool M;

        public void __Init() { CLK = false; Q = false; M = false; }
        public void __RInit() { }
        public void __Exec() { Q = CLK && !M; M = CLK; }
        public void __Destroy() { }
    }

    /// <summary>Falling edge: Q is TRUE for the one call in which CLK goes from TRUE to FALSE.</summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class F_TRIG
    {
        [VAR_INPUT("BOOL")] public bool CLK;
        [VAR_OUTPUT("BOOL")] public bool Q;
        public bool M;

        public void __Init() { CLK = false; Q = false; M = false; }
        public void __RInit() { }
        public void __Exec() { Q = !CLK && !M; M = !CLK; }
        public void __Destroy() { }
    }

    /// <summary>Set-dominant bistable: Q1 := S1 OR (NOT R AND Q1).</summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class SR
    {
        [VAR_INPUT("BOOL")] public bool S1;
        [VAR_INPUT("BOOL")] public bool R;
        [VAR_OUTPUT("BOOL")] public bool Q1;

        public void __Init() { S1 = false; R = false; Q1 = false; }
        public void __RInit() { }
        public void __Exec() { Q1 = S1 || (!R && Q1); }
        public void __Destroy() { }
    }

    /// <summary>
    /// On-delay timer. While IN is TRUE, ET counts the time since IN rose, up to PT, and Q is TRUE
    /// once ET has reached PT; IN FALSE clears Q and ET. Times are TIME values in milliseconds,
    /// measured on the task cycle clock (TASK.CycleTime).
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class TON
    {
        [VAR_INPUT("BOOL")] public bool IN;
        [VAR_INPUT("TIME")] public int PT;
        [VAR_OUTPUT("BOOL")] public bool Q;
        [VAR_OUTPUT("TIME")] public int ET;
        private bool running;
        private long start;

        public void __Init() { IN = false; PT = 0; Q = false; ET = 0; running = false; }
        public void __RInit() { }
        public void __Exec()
        {
            if (!IN)
            {
                running = false;
                Q = false;
                ET = 0;
                return;
            }
            if (!running)
            {
                running = true;
                start = TASK.CycleTime;
            }
            long elapsed = TASK.CycleTime - start;
            ET = (int)(elapsed < PT ? elapsed : PT);
            Q = ET >= PT;
        }
        public void __Destroy() { }
    }
}
