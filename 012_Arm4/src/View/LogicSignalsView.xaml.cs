/*
 * Code-behind for the logic signals page. The constructor only loads the XAML, so all bindings and
 * behaviour come from the markup and its DataContext.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Arm4.ViewModel;
using Telerik.Windows.Controls;
using Melrevio.CZGLib.CZG;
using Arm4.Model;
using Melrevio.CZGLib.CZG2.Matrix;
namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for LogicSignalsView.xaml
    /// </summary>
    public partial class LogicSignalsView : UserControl
    {
        #region Конструкторы
        public LogicSignalsView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
