using System.Runtime.CompilerServices;

// The workstation's vector and locus graphs (Melrevio.ARM, ARMGraph2) log with this library's strings.
[assembly: InternalsVisibleTo("Melrevio.ARM")]
