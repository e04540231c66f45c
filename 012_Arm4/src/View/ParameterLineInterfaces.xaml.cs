/*
 * Sets up the line-interface parameter grid. It attaches the shared menu and number-editing
 * helpers, then inserts two editable value columns right after the first column. Their headers
 * come from a resource format filled with 1 and 2. When the data context is set, rows are grouped
 * by their Group member.
 */
namespace Arm4.View
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.UPASK;
    using View.DigitalInterfaceUnit;
    using System.ComponentModel;
    using Cfg.Properties;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Data;

    public partial class ParameterLineInterfaces
    {
        public ParameterLineInterfaces()
        {
            InitializeComponent();

            CollapseMenu.Attach(LineInterfaceList);
            ParseDoubleRadGridViewEdit.Attach(LineInterfaceList);

            // Динамическое создание заголовков для столбцов
            for (int i = 0; i < 2; i++)
            {
                ValueColumn column = new ValueColumn(i, false, true);
                // Inserting at i + 1 places the two value columns at positions 1 and 2, keeping
                // column 0 first.
                LineInterfaceList.Columns.Insert(i + 1, column);
                string columnHeader = string.Format(Cfg.Properties.Resources.LineInterface, i + 1);
                column.Header = columnHeader;
                column.IsReadOnly = false;
                column.Tag = true;
            }
        }

        private void ParameterLineInterfacesView_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Добавление группировки по параметру "Группа"
            if (!LineInterfaceList.GroupDescriptors.Any())
            {
                // The Any() guard stops a second Group descriptor from being added when
                // DataContext changes more than once.
                LineInterfaceList.GroupDescriptors.Add(
                    new GroupDescriptor { Member = "Group", SortDirection = ListSortDirection.Ascending });
            }
        }
    }
}
