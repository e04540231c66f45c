/*
 * Chooses the cell template for a data set row from three templates assigned through its
 * properties, based on the row's kind.
 */
using Melrevio.CZGLib.LIB61850;
using Melrevio.CZGLib.LZG;
using System.Windows;
using System.Windows.Controls;

namespace Arm4.View.Measurings
{
    public class DataSetItemValueCell : DataTemplateSelector
    {
        public DataTemplate bigCheckbox { get; set; }
        public DataTemplate bigTextbox { get; set; }
        public DataTemplate bigChainTextbox { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Chain wins over checkbox; other rows get the plain text box, and items that are not
            // rows get null.
            if(item is DataSetItemViewModel vm)
                return vm.IsChain ? bigChainTextbox : vm.IsChekbox ? bigCheckbox : bigTextbox;
            else
                return null;
        }
    }
}
