using System.Runtime.CompilerServices;

// HealthMonitor (034) builds on SmartMonitor's terminal model (T200, TerminalMini, TermConnection,
// Logging, Message, DialogService ...), which is internal here.
[assembly: InternalsVisibleTo("HealthMonitor")]
[assembly: InternalsVisibleTo("Melrevio.Tests")]
