// Stand-in for Telerik UI for WinForms (not served by any registry): the tooltip request a control
// raises before it shows a tooltip; handlers fill in ToolTipText and may set up ToolTip.
using System;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public delegate void ToolTipTextNeededEventHandler(object sender, ToolTipTextNeededEventArgs e);

    public class ToolTipTextNeededEventArgs : EventArgs
    {
        public ToolTipTextNeededEventArgs(ToolTip toolTip, string toolTipText)
        {
            ToolTip = toolTip;
            ToolTipText = toolTipText;
        }

        public ToolTip ToolTip { get; }
        public string ToolTipText { get; set; }
    }
}
