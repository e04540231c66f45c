/*
 * Code-behind for the SMV block states page: it loads the XAML and then attaches the CollapseMenu
 * behaviour to the signals list.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Arm4.ViewModel;
using Telerik.Windows.Controls;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG;
using Arm4.Model;
namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for SmvBlockStatesView.xaml
    /// </summary>
    public partial class SmvBlockStatesView : UserControl
    {
        #region Конструкторы
        public SmvBlockStatesView()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because SignalsList is only assigned once the
            // XAML has loaded.
            CollapseMenu.Attach(SignalsList);
        }
        #endregion
    }
}
