/*
 * Declares element types with explicit values: Matrix 0, Key 1, Variable 2.
 */
using System.Windows.Forms;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
    public enum OcsElementTypes
    {
        Matrix = 0,
        Key = 1,
        Variable = 2
    }
}
