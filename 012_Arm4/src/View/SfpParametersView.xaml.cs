/*
 * Sets up a Telerik grid of parameters. The constructor attaches a collapse behaviour and a
 * double-parsing edit behaviour, then adds two editable value columns. ListSettingsName lets the
 * hosting XAML choose which data-context property feeds the grid. When the data context changes,
 * rows are grouped first by Group and then by Group2.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Cfg.Properties;
using Telerik.Windows.Data;


namespace Arm4.View
{
    public partial class SfpParametersView
    {
        public string ListSettingsName
        {
            // Binds ItemsSource two-way to the given property path, resolved against the grid's
            // data context. Setting the property again replaces the earlier binding.
            set => LineInterfaceList.SetBinding(Telerik.Windows.Controls.RadGridView.ItemsSourceProperty, new Binding(value)
                                                                                                         { Mode = BindingMode.TwoWay });
        }

        public SfpParametersView()
        {
            InitializeComponent();
            CollapseMenu.Attach(LineInterfaceList);
            ParseDoubleRadGridViewEdit.Attach(LineInterfaceList);
            // Each column is inserted at ind + 1, so the new columns land at positions 1 and 2,
            // right after the first column. For ind 0 the header is formatted with 1 and the
            // UniqueName is "Value1".
            for (var ind = 0; ind < 2; ++ind)
                LineInterfaceList.Columns.Insert(ind + 1, new ValueColumn(ind, false, true) { Header = string.Format(Cfg.Properties.Resources.LineInterface, ind + 1), IsReadOnly = false, Tag = true, IsGroupSeetingColumn = false,
                    UniqueName = "Value" + (ind + 1)});

        }

        private void ParametersView_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The guard adds the two descriptors only while the grid has none, so repeated
            // data-context changes don't stack duplicate groupings.
            if (!((Telerik.Windows.Controls.GridView.GridViewDataControl)LineInterfaceList).GroupDescriptors.Any())
            {
                ((Telerik.Windows.Controls.GridView.GridViewDataControl)LineInterfaceList).GroupDescriptors.Add(new GroupDescriptor() { Member = "Group", SortDirection = ListSortDirection.Ascending });
                ((Telerik.Windows.Controls.GridView.GridViewDataControl)LineInterfaceList).GroupDescriptors.Add(new GroupDescriptor() { Member = "Group2", SortDirection = ListSortDirection.Ascending });
            }
        }
    }
}
