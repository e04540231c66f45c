using System.Windows.Controls;
namespace Arm4.View
{
    using System.Windows;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Выбор стиля для объединённых ячеек колонки
    /// </summary>
    public class SwitchStateSourceTypeStyleSelector : StyleSelector
    {
        /// <summary>
        /// перенос по словам
        /// </summary>
        public Style WrappingStyle { get; set; }
        /// <summary>
        /// перенос по словам надписей с выключенным признаком IsEnabledSource 
        /// </summary>
        public Style WrappingDisabledStyle { get; set; }

        /// <summary>
        /// Выбор стиля для колонки 
        /// </summary>
        /// <param name="item">информация об объединённой ячейке</param>
        /// <param name="container">DependencyObject метод надо вызывать для MergedCells которая имеет объединенные ячейки</param>
        /// <returns>Необходимый стиль</returns>
        public override Style SelectStyle(object item, DependencyObject container)
        {
            // The row is taken from the grid's Items at the merged cell's first row. When the
            // item, container or row does not match, the disabled style is used.
            if (item is MergedCellInfo info &&
                container is GridViewMergedCell mergedCell &&
                (mergedCell.ParentOfType<RadGridView>()?.Items[info.VerticalStart] is SwitchParamViewModel switchParam))
                return switchParam.IsEnabledSource ? WrappingStyle : WrappingDisabledStyle;

            // Covers ordinary cells and rows that are not switch parameters.
            return this.WrappingDisabledStyle;
        }
    }
}
