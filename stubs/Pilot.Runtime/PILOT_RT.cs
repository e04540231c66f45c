// Stand-in for the PILOT PLC runtime: the runtime services the generated code calls
// (__FREE to release a block or string, TASK.PROLOG/EPILOG around each task cycle).
using System;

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
    /// Task cycle bracket: every task runs its program between PROLOG and EPILOG. The stand-in has
    /// no input or output image to read or write back.
    /// </summary>
    public static class TASK
    {
        public static int PROLOG(object task)
        {
            return 0;
        }

        public static int EPILOG(object task)
        {
            return 0;
        }
    }
}
