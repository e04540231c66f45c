/*
 * Code-behind for the transceiver test view: when a grid checkbox cell enters edit, the edit is
 * committed at once, so the bound value is pushed without leaving the cell.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    public partial class TestLineInterfaceTranceiverView : UserControl
    {
        public TestLineInterfaceTranceiverView()
        {
            InitializeComponent();
        }

        private void SignalsList_OnPreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            if (e.Column is GridViewCheckBoxColumn)
                ((RadGridView)sender).CommitEdit();
        }
    }
}
