// Lets tests/Melrevio.Tests reach the Gate's internal classes (the Gate keeps most of them internal).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Melrevio.Tests")]
