/*
 * Code-behind for the HFT terminal info property grid: each time the data context changes, it
 * shows or collapses property rows. The config-file row is always collapsed. The other listed rows
 * follow MainViewModel.Instance.HasConnection, which is read only at that moment, so a later
 * connection change does not alter them until the data context changes again.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Data.PropertyGrid;
using Visibility = System.Windows.Visibility;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for HFTTermInfoControl.xaml
    /// </summary>
    public partial class HFTTermInfoControl : UserControl
    {
        #region Ctor
        public HFTTermInfoControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods

        private void TermInfoControl_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SetVisibility(ConfigFile, false);
            SetVisibility(TypeProperty, MainViewModel.Instance.HasConnection);
            SetVisibility(AddrProperty, MainViewModel.Instance.HasConnection);
            SetVisibility(TimeProperty, MainViewModel.Instance.HasConnection);
            SetVisibility(WorkMode, MainViewModel.Instance.HasConnection);
            SetVisibility(AcWorkMode, MainViewModel.Instance.HasConnection);
            SetVisibility(TimeBeforeCicle, MainViewModel.Instance.HasConnection);

            SetVisibility(Pk2, MainViewModel.Instance.HasConnection);
            SetVisibility(Pk1, MainViewModel.Instance.HasConnection);
            SetVisibility(Pz, MainViewModel.Instance.HasConnection);
            SetVisibility(Ul, MainViewModel.Instance.HasConnection);
            SetVisibility(Il, MainViewModel.Instance.HasConnection);
        }

        /// <summary>
        /// True maps to Visible and false maps to Collapsed.
        /// </summary>
        private void SetVisibility(PropertyDefinition propertyDefinition, bool flag)
        => propertyDefinition.Visibility = flag ? Visibility.Visible : Visibility.Collapsed;
        #endregion
    }
}
