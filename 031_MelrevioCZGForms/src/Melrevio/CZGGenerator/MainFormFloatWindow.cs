/*
 * Makes floating dock windows resizable, without a minimize box or icon, and supplies a factory
 * that lets the dock panel create them.
 */
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGGenerator
{
    public class MainFormFloatWindow : FloatWindow
    {
        public MainFormFloatWindow(DockPanel dockPanel, DockPane pane)
            : base(dockPanel, pane)
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimizeBox = false;
            ShowIcon = false;
        }

        public MainFormFloatWindow(DockPanel dockPanel, DockPane pane, Rectangle bounds)
            : base(dockPanel, pane, bounds)
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimizeBox = false;
            ShowIcon = false;
        }
    }

    /// <summary>
    /// The dock panel calls this factory whenever it needs a floating window, so every floating
    /// window uses the settings above.
    /// </summary>
    public class MainFormFloatWindowFactory : DockPanelExtender.IFloatWindowFactory
    {
        public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane)
        {
            return new MainFormFloatWindow(dockPanel, pane);
        }

        public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane, Rectangle bounds)
        {
            return new MainFormFloatWindow(dockPanel, pane, bounds);
        }
    }
}
