/*
 * A docked document window that lets callers place controls directly on the form and take them off
 * again. Assigning UserFont also sets the form's own font.
 */
using System.Drawing;
using System.Windows.Forms;
using Melrevio.Common;
using WeifenLuo.WinFormsUI.Docking;


namespace Melrevio.ARM.Forms
{
    public partial class MemMapAreaForm : DockContent, IFontSupport
    {

        Font m_UserFont;
        public Font UserFont
        {
            get { return m_UserFont; }
            set { m_UserFont = value; this.Font = value; }
        }

        public MemMapAreaForm()
        {
            InitializeComponent();
        }

        public void AddControl(Control control)
        {
            Controls.Add(control);
        }

        public void RemoveControl(Control control)
        {
            // A control that is not on the form is ignored.
            if (Controls.Contains(control))
                Controls.Remove(control);
        }

        public void Clear()
        {
            // Keeps removing the first control until none are left.
            while (Controls.Count > 0)
                Controls.RemoveAt(0);
        }
    }
}
