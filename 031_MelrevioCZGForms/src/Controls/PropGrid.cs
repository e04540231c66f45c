/*
 * Shows a list of PropParameter objects as name/value rows in a DataGridView. UpdatePropGrid
 * rebuilds every row from the parameters' getters and uses a combo box cell where a parameter
 * offers choices. A user edit goes through Grid_CellValueChanged, which converts the value to the
 * parameter's Type, writes it with SetValue, and raises PropertyValueChanged only on success. Any
 * failure rebuilds the grid so it shows the stored values again. Setting CurrentElement refreshes
 * the element and loads its PropertiesParam through the Properties setter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using IEC61850TreeModel.Classes;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Таблица свойств элемента модели IEC 61850: одна строка на параметр (имя - значение).
    /// Значение читается через GetValue и записывается через SetValue параметра; параметры со списком
    /// значений (GetValues) правятся выпадающим списком.
    /// </summary>
    public class PropGrid : UserControl
    {
        private readonly DataGridView _grid;
        private ProjectUnit _currentElement;
        private List<PropParameter> _properties;

        public PropGrid()
        {
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                EditMode = DataGridViewEditMode.EditOnEnter
            };
            // Column 0 holds the names and is read-only. Column 1 holds the values, and its cell
            // may be replaced per row by a combo box cell.
            _grid.Columns.Add(new DataGridViewTextBoxColumn { ReadOnly = true, SortMode = DataGridViewColumnSortMode.NotSortable });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { SortMode = DataGridViewColumnSortMode.NotSortable });
            _grid.ColumnHeadersVisible = false;
            _grid.CellValueChanged += Grid_CellValueChanged;
            // Grid data errors, such as a combo value that is not among its items, are silenced
            // instead of thrown.
            _grid.DataError += (s, e) => e.ThrowException = false;
            Controls.Add(_grid);
        }

        /// <summary>
        /// Изменено значение какого-либо параметра.
        /// </summary>
        public event EventHandler PropertyValueChanged;

        /// <summary>
        /// Элемент, параметры которого (PropertiesParam) показываются.
        /// </summary>
        public ProjectUnit CurrentElement
        {
            get { return _currentElement; }
            set
            {
                _currentElement = value;
                // The element is refreshed before its PropertiesParam is read. A null element
                // yields null Properties, which leaves the grid empty.
                _currentElement?.UpdateProperties();
                Properties = _currentElement?.PropertiesParam;
            }
        }

        /// <summary>
        /// Показываемые параметры.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<PropParameter> Properties
        {
            get { return _properties; }
            set
            {
                _properties = value;
                UpdatePropGrid();
            }
        }

        /// <summary>
        /// Высота, при которой видны все строки.
        /// </summary>
        public int NeededHeight => _grid.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + 4;

        public void Clear()
        {
            // The fields are cleared directly, bypassing the setters, so no rebuild runs.
            _currentElement = null;
            _properties = null;
            _grid.Rows.Clear();
        }

        /// <summary>
        /// Перечитывание значений параметров в таблицу.
        /// </summary>
        public void UpdatePropGrid()
        {
            // The handler is detached during the rebuild, so filling the cells does not write
            // values back through SetValue. It is attached again at the end.
            _grid.CellValueChanged -= Grid_CellValueChanged;
            _grid.Rows.Clear();
            foreach (PropParameter prop in _properties ?? Enumerable.Empty<PropParameter>())
            {
                // A parameter without GetValue gets an empty value cell.
                int index = _grid.Rows.Add(prop.Name, prop.GetValue?.Invoke());
                DataGridViewRow row = _grid.Rows[index];
                row.Tag = prop;
                // Values is read without a null check, so every parameter must return a list,
                // empty when there are no choices.
                List<object> values = prop.Values;
                if (values.Count > 0)
                {
                    var cell = new DataGridViewComboBoxCell();
                    cell.Items.AddRange(values.ToArray());
                    object value = row.Cells[1].Value;
                    // The current value is added if it is missing, so the combo cell can show it.
                    // A stored 7 with choices 1, 2, 3 gives the items 1, 2, 3, 7.
                    if (value != null && !cell.Items.Contains(value)) cell.Items.Add(value);
                    // The combo cell replaces the text cell first, and only then receives the
                    // value read from the old cell.
                    row.Cells[1] = cell;
                    cell.Value = value;
                }
                // Parameters without a setter are shown but cannot be edited.
                row.Cells[1].ReadOnly = prop.SetValue == null;
            }
            _grid.CellValueChanged += Grid_CellValueChanged;
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only edits in the value column of real rows are handled; header cells have a
            // negative row index.
            if (e.RowIndex < 0 || e.ColumnIndex != 1) return;
            var prop = (PropParameter)_grid.Rows[e.RowIndex].Tag;
            object value = _grid[e.ColumnIndex, e.RowIndex].Value;
            try
            {
                // Values of another type are converted with the TypeDescriptor converter, for
                // example the text "5" for an int parameter. If the conversion throws, the grid is
                // rebuilt and shows the stored value again.
                if (value != null && prop.Type != null && !prop.Type.IsInstanceOfType(value))
                    value = TypeDescriptor.GetConverter(prop.Type).ConvertFrom(value);
            }
            catch (Exception)
            {
                UpdatePropGrid();
                return;
            }
            // Параметр может отвергнуть значение (SetValue вернёт false): тогда показывается прежнее.
            if (prop.SetValue == null || !prop.SetValue(value))
            {
                UpdatePropGrid();
                return;
            }
            // Raised only after SetValue has accepted the value.
            PropertyValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
