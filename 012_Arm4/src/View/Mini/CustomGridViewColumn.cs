/*
 * Grid column that draws each cell from the value at a fixed position in a TableItem's Values
 * list. A button-type value becomes a RadButton whose command calls that value's Click. A
 * text-type value becomes a TextBlock bound two-way to the value's Val, through a binding path
 * built from the same index. Any other UI type yields an empty Grid.
 */
#region

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Arm4.Model;
using Cfg.Properties;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

#endregion

namespace Arm4.View.Mini
{
    public class CustomGridViewColumn : Telerik.Windows.Controls.GridViewColumn
    {
        private readonly int _indexItem;

        public CustomGridViewColumn(int indexItem)
        {
            _indexItem = indexItem;
        }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            // A null row gets a bare TextBlock instead of a Grid.
            if (dataItem == null)
                return new TextBlock();
            var item = (TableItem) dataItem;

            var grid = new Grid();
            var val = item.Values[_indexItem];
            switch (val.TabRowItem.UiType)
            {
                case UiElementItemType.Button:
                    var button = new RadButton
                    {
                        Content = ((TableButtonItemValue) val).Text,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        VerticalAlignment = VerticalAlignment.Center,
                        IsEnabled = true,
                        Command = new DelegateCommand(o => ((TableButtonItemValue) val).Click())
                    };
                    grid.Children.Add(button);
                    break;
                case UiElementItemType.Text:
                    var text = new TextBlock();
                    text.SetBinding(TextBlock.TextProperty, CreateValueBinding(_indexItem));
                    grid.Children.Add(text);
                    break;
            }
            return grid;
        }

        private Binding CreateValueBinding(int index)
        {
            // The path selects the value by position, so index 2 yields "Values[2].Val". With
            // ValidatesOnExceptions, an exception thrown while writing back is reported as a
            // validation error instead of escaping.
            var b = new Binding($"Values[{index}].Val")
            {
                Mode = BindingMode.TwoWay,
                NotifyOnValidationError = true,
                ValidatesOnExceptions = true
            };
            return b;
        }
    }
}
