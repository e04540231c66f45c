using System.Windows.Forms;

namespace Melrevio.Common.AntiFlickerControls
{
    /// <summary>
    /// ListView drawn through a back buffer, so frequent updates of its items do not flicker.
    /// </summary>
    public class ListViewNf : ListView
    {
        public ListViewNf()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = true;
        }
    }

    /// <summary>
    /// TreeView drawn through a back buffer, so frequent updates of its nodes do not flicker.
    /// </summary>
    public class TreeViewNF : TreeView
    {
        public TreeViewNF()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = true;
        }
    }

    /// <summary>
    /// Panel drawn through a back buffer, for graphs repainted often.
    /// </summary>
    public class PanelNf : Panel
    {
        public PanelNf()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            DoubleBuffered = true;
        }
    }
}
