// The Gate's version, which it tells its clients (GET_VERSION): the workstation logs in to a Gate
// from 3.0 on and reads the terminal list in its new form (GET_TERM_LIST_NEW) from 3.0.21 on
// (025 Core.HandleData, 011 MainForm.HandleResponse).
using System.Reflection;

[assembly: AssemblyVersion("3.0.21.0")]
[assembly: AssemblyFileVersion("3.0.21.0")]
