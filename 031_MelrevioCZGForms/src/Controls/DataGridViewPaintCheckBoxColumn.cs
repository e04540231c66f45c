using System.Windows.Forms;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Колонка из ячеек-чекбоксов, отображающих значение в виде круга
    /// </summary>
    public sealed class DataGridViewPaintCheckBoxColumn : DataGridViewColumn
    {
        public DataGridViewPaintCheckBoxColumn()
            : base(new DataGridViewPaintCheckBoxCell())
        {
            // NotSet leaves positioning to Paint, which always centres the circle.
            DefaultCellStyle.Alignment = DataGridViewContentAlignment.NotSet;
            // New rows start unchecked.
            CellTemplate.Value = false;
            ValueType = typeof(bool);
        }
    }
}
