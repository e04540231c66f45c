using System.Runtime.CompilerServices;

// The tests reach HealthMonitor's internal model (oscillogram folders, logging) directly.
[assembly: InternalsVisibleTo("Melrevio.Tests")]
