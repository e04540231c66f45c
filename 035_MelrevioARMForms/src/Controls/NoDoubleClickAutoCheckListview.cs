using System.Windows.Forms;

namespace Melrevio.ARMForms.Controls
{
    /// <summary>
    /// ListView with check boxes whose items keep their check state on a double click, which the
    /// oscillogram list uses to open the record instead.
    /// </summary>
    public class NoDoubleClickAutoCheckListview : ListView
    {
        private bool m_InDoubleClick;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_InDoubleClick = e.Clicks > 1;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_InDoubleClick = false;
        }

        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            if (m_InDoubleClick)
                ice.NewValue = ice.CurrentValue;
            base.OnItemCheck(ice);
        }
    }
}
