using System.Runtime.CompilerServices;

// The workstation's logic screens (Melrevio.ARM ARMCZGLogicForm/ARMCZGLogicForm2) hand the scheme editor's
// element toolbar (LogicSchemeEditor.toolStripElementEditor) to the main window as their FormToolStrip.
[assembly: InternalsVisibleTo("Melrevio.ARM")]
