/*
 * A read-only DataGrid column that shows one value per row, chosen by Index from the row's
 * parameter view model through GetValue. GenerateElement picks the cell content per row: rows
 * whose IsCheckBox is set get a three-state check box that ignores the mouse, and all other rows
 * get a text block. No editing element is produced.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views
{
    public class DiffGroupsViewColumn : DataGridBoundColumn
    {
        public int Index { get; set; }

        public DiffGroupsViewColumn(int index)
        {
            Index = index;

            IsReadOnly = true;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            FrameworkElement element;
            // The cast throws InvalidCastException if a row is not a ParameterViewModelBase, so
            // the grid must only be filled with such items.
            var dataParameter = (ParameterViewModelBase)dataItem;

            if (dataParameter.IsCheckBox)
                element = CreateCheckBox(dataParameter);
            else element = CreateTextBlock(dataParameter);
            return element;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // Returning null means there is no editor, which matches IsReadOnly being set in the
            // constructor.
            return null;
        }

        private FrameworkElement CreateTextBlock(ParameterViewModelBase dataParameter)
        {
            var textBlock = new TextBlock
            {
                Text = Convert.ToString(dataParameter.GetValue(Index))
            };
            return textBlock;
        }

        private FrameworkElement CreateCheckBox(ParameterViewModelBase dataParameter)
        {
            var checkBox = new CheckBox
            {
                IsHitTestVisible = false,
                IsThreeState = true,
            };

            // A null value shows the indeterminate state. Any other value goes through
            // Convert.ToBoolean, so 0 shows unchecked and 1 shows checked.
            if (dataParameter.GetValue(Index) == null)
                checkBox.IsChecked = null;
            else checkBox.IsChecked = Convert.ToBoolean(dataParameter.GetValue(Index));

            return checkBox;
        }
    }
}
