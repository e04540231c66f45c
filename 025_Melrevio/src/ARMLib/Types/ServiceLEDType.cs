using System;

namespace Melrevio.ARM.TerminalStatus
{
    /// <summary>
    /// Service lamps shown on a terminal's status panel; TerminalStatusPanel.LEDs adds one lamp per set flag.
    /// </summary>
    [Flags]
    public enum ServiceLEDType
    {
        None = 0,
        Work = 1,
        Error = 2,
        Operation = 4,
        Online = 8,
        All = Work | Error | Operation | Online
    }
}
