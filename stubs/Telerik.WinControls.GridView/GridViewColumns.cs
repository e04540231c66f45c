// Stand-in for Telerik UI for WinForms (not served by any registry): grid columns are DataGridView
// columns with the Telerik names; FieldName is the bound property.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class GridViewDataColumn : DataGridViewColumn
    {
        public GridViewDataColumn() : this(new DataGridViewTextBoxCell()) { }

        protected GridViewDataColumn(DataGridViewCell cellTemplate) : base(cellTemplate) { }

        public string FieldName
        {
            get { return DataPropertyName; }
            set { DataPropertyName = value; }
        }

        public Type DataType
        {
            get { return ValueType; }
            set { ValueType = value; }
        }

        public int MinWidth
        {
            get { return MinimumWidth; }
            set { MinimumWidth = Math.Max(2, value); }
        }

        /// <summary>Upper bound for Width (0: none); a wider Width is cut to it.</summary>
        public int MaxWidth
        {
            get { return maxWidth; }
            set
            {
                maxWidth = value;
                if (maxWidth > 0 && Width > maxWidth) Width = maxWidth;
            }
        }
        private int maxWidth;

        public bool AllowResize
        {
            get { return Resizable != DataGridViewTriState.False; }
            set { Resizable = value ? DataGridViewTriState.True : DataGridViewTriState.False; }
        }

        public bool AllowSort
        {
            get { return SortMode != DataGridViewColumnSortMode.NotSortable; }
            set { SortMode = value ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable; }
        }

        public bool AllowHide { get; set; } = true;
        public bool AllowFiltering { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowNaturalSort { get; set; } = true;
        public bool AllowReorder { get; set; } = true;
        public bool AllowSearching { get; set; } = true;
        public bool UseDataTypeConverterWhenSorting { get; set; }
        public RadSortOrder SortOrder { get; set; }
    }

    public class GridViewTextBoxColumn : GridViewDataColumn
    {
        public GridViewTextBoxColumn() : base(new DataGridViewTextBoxCell()) { }
    }

    public class GridViewCheckBoxColumn : GridViewDataColumn
    {
        public GridViewCheckBoxColumn() : base(new DataGridViewCheckBoxCell()) { ValueType = typeof(bool); }

        /// <summary>OnValueChange commits a click on the check box at once.</summary>
        public EditMode EditMode { get; set; }
    }

    public class GridViewImageColumn : GridViewDataColumn
    {
        public GridViewImageColumn() : base(new DataGridViewImageCell()) { }

        public ImageLayout ImageLayout
        {
            get { return imageLayout; }
            set
            {
                imageLayout = value;
                ((DataGridViewImageCell)CellTemplate).ImageLayout =
                    value == ImageLayout.Stretch ? DataGridViewImageCellLayout.Stretch :
                    value == ImageLayout.Zoom ? DataGridViewImageCellLayout.Zoom : DataGridViewImageCellLayout.Normal;
            }
        }
        private ImageLayout imageLayout = ImageLayout.Center;
    }

    public class GridViewColumnCollection : IEnumerable<GridViewDataColumn>
    {
        private readonly DataGridViewColumnCollection columns;

        internal GridViewColumnCollection(DataGridViewColumnCollection columns)
        {
            this.columns = columns;
        }

        public int Count => columns.Count;
        public GridViewDataColumn this[int index] => (GridViewDataColumn)columns[index];
        public GridViewDataColumn this[string name] => (GridViewDataColumn)columns[name];
        public void Add(GridViewDataColumn column) { columns.Add(column); }
        public void AddRange(params GridViewDataColumn[] range) { columns.AddRange(range); }
        public IEnumerator<GridViewDataColumn> GetEnumerator() { return columns.Cast<GridViewDataColumn>().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
