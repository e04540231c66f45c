/*
 * A RadGridView combo box column whose cell editor is an editable, filterable RadComboBox. Typing
 * matches items containing the text in any case, and the drop-down opens as soon as editing
 * starts.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    internal class SearchableComboBoxColumn : GridViewComboBoxColumn
    {
        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            cell.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            RadComboBox comboBox = new RadComboBox
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                IsTextSearchEnabled = true,
                IsTextSearchCaseSensitive = false,
                StaysOpenOnEdit = true,
                IsEditable = true,
                IsFilteringEnabled = true,
                TextSearchMode = TextSearchMode.Contains,

                SelectedValuePath = SelectedValueMemberPath,
                DisplayMemberPath = DisplayMemberPath,

                OpenDropDownOnFocus = true,
                IsDropDownOpen = true
            };

            // Only the path strings of the column's DataMemberBinding and ItemsSourceBinding are
            // carried over, so both bindings resolve against the edited cell's data context, with
            // no other binding settings.
            comboBox.SetBinding(Selector.SelectedValueProperty, new Binding(DataMemberBinding.Path.Path));
            comboBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(ItemsSourceBinding.Path.Path));

            return comboBox;
        }
    }
}
