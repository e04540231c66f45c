// Stand-in for the PILOT PLC runtime: the runtime services the generated code calls
// (__FREE to release a block or string, TASK.PROLOG/EPILOG around each task cycle).
using System;
using System.Diagnostics;

namespace PILOT_RT
{
    /// <summary>Releases what a block owned (a child block or a string buffer) on Destroy.</summary>
    public static class __FREE
    {
        public static void __Process(object obj)
        {
            // Managed memory is reclaimed by the collector; what holds an outside resource lets it go.
            (obj as IDisposable)?.Dispose();
        }
    }

    /// <summary>
    /// Task cycle bracket. Every task runs its program between PROLOG and EPILOG; PROLOG takes the
    /// cycle time from the runtime clock, and the timers (PILOT_61131.TON) read that time, so all
    /// blocks of one cycle see the same instant.
    /// </summary>
    public static class TASK
    {
        private static readonly Stopwatch Clock = Stopwatch.StartNew();

        /// <summary>Milliseconds of the runtime clock at the start of the running cycle.</summary>
        public static long CycleTime { get; private set; }

        public static int PROLOG(object task)
        {
            CycleTime = Clock.ElapsedMilliseconds;
            return 0;
        }

        /// <summary>Ends the cycle; the stand-in has no output image to write back.</summary>
        public static int EPILOG(object task)
        {
            return 0;
        }
    }
}
