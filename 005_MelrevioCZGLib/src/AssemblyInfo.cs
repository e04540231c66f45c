using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Common Language Specification support:
[assembly : CLSCompliant(true)]

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("CzgLib")]
[assembly: AssemblyDescription("Библиотека работы с БА (.CZG) и БВ (.CZC) МП «ЭРА».")]

#if (TEST)
[assembly: AssemblyConfiguration("ТЕСТОВАЯ")]
#elif (RELEASE)
[assembly: AssemblyConfiguration("РЕЛИЗНАЯ")]
#elif (RELEASE_BETA)
[assembly: AssemblyConfiguration("РЕЛИЗНАЯ (БЕТА)")]
#else
[assembly: AssemblyConfiguration("ПРОЕКТНАЯ")]
#endif

[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyCompany("Example Company")]
[assembly: AssemblyCopyright("Copyright © Example Company, 2011 - 2018")]
[assembly: AssemblyProduct("МП «ЭРА»")]

[assembly: ComVisible(false)]
[assembly: InternalsVisibleTo("Melrevio.Tests")]
[assembly: Guid("e6018b4c-d21f-4bd4-9ff2-30feb7176722")]
