/*
 * Contract for a disposable view that holds a scheme element and returns a DialogResult from
 * ShowDialog.
 */
using System;
using System.Windows.Forms;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
    public interface ILogicSchemeElementPropertiesView : IDisposable
    {
        LogicSchemeObject LogicSchemeElement { get; set; }

        DialogResult ShowDialog();
    }
}
