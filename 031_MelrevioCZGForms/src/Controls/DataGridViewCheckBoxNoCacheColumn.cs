using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace Melrevio.CZGForms.Controls
{
    // Кастомная колонка с чекбоксом. В отличае от стандартной колонки обновляет значение всегда при 
    // нажатии мыши.  
    // У стандартной колонки нужно было нажать два раза что бы чекбокс изменил значение
    public class DataGridViewCheckBoxNoCacheColumn : DataGridViewColumn
    {
        /// <summary>
        /// Cells are the no-cache checkbox cell, with bool values that start as false.
        /// </summary>
        public DataGridViewCheckBoxNoCacheColumn()
            : base(new DataGridViewCheckBoxCellNoCache())
        {
            this.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            CellTemplate.Value = false;
            ValueType = typeof(bool);
        }
    }

    public class DataGridViewCheckBoxCellNoCache : DataGridViewCheckBoxCell
    {
        public DataGridViewCheckBoxCellNoCache()
        {
            this.Value = false;
        }

        // метод перевода значения ячейки в строку, нужен для корректной работы
        // при считывании в буфер обмена
        protected override object GetFormattedValue(object value,
                                int rowIndex,
                                ref DataGridViewCellStyle cellStyle,
                                TypeConverter valueTypeConverter,
                                TypeConverter formattedValueTypeConverter,
                                DataGridViewDataErrorContexts context)
        {
            base.GetFormattedValue(value, rowIndex, ref cellStyle,
                                   valueTypeConverter, formattedValueTypeConverter,
                                   context);
            // Returns the bool rather than text for clipboard copying; a null value gives false.
            return value is DBNull ? false : Convert.ToBoolean(value);
        }

        protected override void OnContentClick(DataGridViewCellEventArgs e)
        {
            // Ending the edit on each click writes the new state to the bound value at once. Edit
            // is then re-entered so the next click toggles again.
            base.OnContentClick(e);
            DataGridView?.EndEdit();
            if (DataGridView?.CurrentCell != null) DataGridView.BeginEdit(false);
        }

        protected override void OnContentDoubleClick(DataGridViewCellEventArgs e)
        {
            // Double clicks are handled the same way, so a quick second click also toggles.
            base.OnContentDoubleClick(e);
            DataGridView?.EndEdit();
            if (DataGridView?.CurrentCell != null) DataGridView.BeginEdit(false);
        }
    }
}
