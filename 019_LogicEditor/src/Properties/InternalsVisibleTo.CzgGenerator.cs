using System.Runtime.CompilerServices;

// The configurator's main window (Melrevio.CZGGenerator) merges the scheme editor's element toolbar
// (LogicSchemeEditor.toolStripElementEditor) into its own logic toolbar.
[assembly: InternalsVisibleTo("Melrevio.CZGGenerator")]
