/*
 * Declares the delegate type for handlers taking a sender and OpenFuncBlockPropsWindowsEventArgs.
 */
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
    public delegate void OpenFuncBlockPropsWindowsEventHandler(object sender,
        OpenFuncBlockPropsWindowsEventArgs e);
}
