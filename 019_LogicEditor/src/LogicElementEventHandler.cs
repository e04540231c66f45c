/*
 * Declares two delegate types: one receives the scheme editor and an element, the other a sender
 * and settings arguments.
 */
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
    public delegate void LogicElementEventHandler(LogicSchemeEditor logicScheme,
        LogicSchemeObject element);
    public delegate void EditUserElementSettingsEventHandler(object sender,
        EditUserElementSettingsEventArgs e);
}
