/*
 * Shows the public properties of one selected object as rows of a two-column grid, with a title
 * cell and an editable value cell per row, and copies edits back to the object through reflection.
 * Callers fill the nested collection with items naming each property, then set SelectedObject;
 * UpdateView and UpdatePropertyView read the values into the cells. The grid's edit events flow
 * through parsing, validation and CellEndEdit, which writes the value into the property, while
 * PropertyChanged notifications from the object refresh single rows. The collection's list and the
 * grid's rows are kept in the same order, so a list position is also a row index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGForms.Utils;
using Melrevio.Common;
using Melrevio.CZGForms.Properties;
using NLog;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Property View
    /// </summary>
    public partial class PropertiesView : UserControl
    {
        /// <summary>
        /// Property view item collection
        /// </summary>
        public class PropertiesViewItemCollection :
            IEnumerable<PropertiesViewItem>
        {
            /// <summary>
            /// Kept in step with the grid's rows: Add appends to both and Remove deletes the same
            /// index from both, so m_Items[i] always describes row i.
            /// </summary>
            readonly List<PropertiesViewItem> m_Items;

            /// <summary>
            /// Property view
            /// </summary>
            public PropertiesView PropertiesView { get; }

            /// <summary>
            /// Количество элементов в коллекции
            /// </summary>
            public int Count
            {
                get { return m_Items.Count; }
            }

            /// <summary>
            /// Индексация коллекции
            /// </summary>
            /// <param name="index">Индекс</param>
            /// <returns></returns>
            public PropertiesViewItem this[int index]
            {
                get
                {
                    // The index is shared with dataGridView1.Rows, so a row index from a grid
                    // event can be used here directly.
                    return m_Items[index];
                }
            }

            /// <summary>
            /// Поиск в коллекции по имени
            /// </summary>
            /// <param name="dataPropertyName">Имя</param>
            /// <returns></returns>
            public PropertiesViewItem this[string dataPropertyName]
            {
                get
                {
                    // Matching is ordinal and case-sensitive; with duplicate names the first added
                    // item wins, and an unknown name gives null.
                    return m_Items.FirstOrDefault(item => string.CompareOrdinal(item.DataPropertyName, dataPropertyName) == 0);
                }
            }
            #region Constructor
            /// <summary>
            /// Initializes a new instance of the <see cref="PropertiesViewItemCollection"/> class.
            /// </summary>
            /// <param name="propertiesView">Контрол списка свойств <see cref="PropertiesView"/>.</param>
            internal PropertiesViewItemCollection(PropertiesView propertiesView)
            {
                m_Items = new List<PropertiesViewItem>();
                // The owning control is needed because Add and Remove work directly on its private
                // grid.
                PropertiesView = propertiesView ?? throw new ArgumentNullException("propertiesView");
            }
            #endregion

            #region IEnumerable Members

            /// <summary>
            /// Добавить элемент в коллекцию
            /// </summary>
            /// <param name="item">Слемент</param>
            public void Add(PropertiesViewItem item)
            {
                // Rows.Add creates a row of default cells at the end; those placeholder cells are
                // disposed and replaced with the item's own cells, so the item keeps references to
                // the very cells shown in the grid.
                int rowIndex = PropertiesView.dataGridView1.Rows.Add();
                DataGridViewRow row = PropertiesView.dataGridView1.Rows[rowIndex];

                item.DataGridViewRow = row;
                row.Cells[PROPERTY_TITLE_COLUMN_INDEX].Dispose();
                row.Cells[PROPERTY_TITLE_COLUMN_INDEX] = item.TitleDataGridViewCell;
                row.Cells[PROPERTY_VALUE_COLUMN_INDEX].Dispose();
                row.Cells[PROPERTY_VALUE_COLUMN_INDEX] = item.ValueDataGridViewCell;
                // The step cell is placed only when a step property is named, and it needs a
                // column at index 2, which the grid has only after one is added, for example
                // through AddColumn.
                if (item.DataPropertyStep != null)
                {
                    row.Cells[PROPERTY_STEP_COLUMN_INDEX].Dispose();
                    row.Cells[PROPERTY_STEP_COLUMN_INDEX] = item.StepDataGridViewCell;
                }
                // Set after the cells are in the row: the item's PropertiesView setter then copies
                // its stored read-only flag onto the value cell, since ReadOnly changes made
                // before adding are only stored.
                item.PropertiesView = PropertiesView;
                m_Items.Add(item);
            }

            /// <summary>
            /// Добавить элемент в коллекцию
            /// </summary>
            /// <param name="items">Слементы</param>
            public void AddRange(IEnumerable<PropertiesViewItem> items)
            {
                foreach (PropertiesViewItem item in items)
                    Add(item);
            }

            public void AddRange(params PropertiesViewItem[] items)
            {
                // The cast forces the IEnumerable overload; without it the call would resolve to
                // this params overload again.
                AddRange((IEnumerable<PropertiesViewItem>)items);
            }

            
            /// <summary>
            /// Удалить элемент из коллекции
            /// </summary>
            /// <param name="item">Элемент</param>
            public void Remove(PropertiesViewItem item)
            {
                // The index must be read first, because Index looks itself up through
                // PropertiesView and returns -1 once that is cleared on the next lines.
                int index = item.Index;
                item.DataGridViewRow = null;
                item.PropertiesView = null;
                PropertiesView.dataGridView1.Rows.RemoveAt(index);
                m_Items.RemoveAt(index);
            }

            /// <summary>
            /// Определяет индекс для заданного элемента коллекции 
            /// </summary>
            /// <param name="item"></param>
            /// <returns></returns>
            public int IndexOf(PropertiesViewItem item)
            {
                return m_Items.IndexOf(item);
            }

            /// <summary>
            /// Возвращает перечислитель, осуществляющий итерацию по элементам коллекции
            /// </summary>
            /// <returns></returns>
            public IEnumerator<PropertiesViewItem> GetEnumerator()
            {
                return m_Items.GetEnumerator();
            }

            /// <summary>
            /// Возвращает нетипизированный объект, осуществляющий итерацию и доступ к элементам коллекции
            /// </summary>
            /// <returns></returns>
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return m_Items.GetEnumerator();
            }
            #endregion
        }

        /// <summary>
        /// Column positions inside each row; title and value come from the designer, the step
        /// column only exists if a third column is added.
        /// </summary>
        const int PROPERTY_TITLE_COLUMN_INDEX = 0;
        const int PROPERTY_VALUE_COLUMN_INDEX = 1;
        const int PROPERTY_STEP_COLUMN_INDEX = 2;

        object m_SelectedObject;

        /// <summary>
        /// Выбранный объект
        /// </summary>
        public object SelectedObject
        {
            get
            {
                return m_SelectedObject;
            }
            set
            {
                // Comparison is by reference, so assigning the same object again neither raises
                // SelectedObjectChanged nor refreshes the view; call Refresh or UpdateView for
                // that.
                if (m_SelectedObject == value) return;

                // The old object is unsubscribed before replacing it so its later PropertyChanged
                // events no longer rewrite rows that now show another object.
                var notify = m_SelectedObject as INotifyPropertyChanged;
                if (notify != null)
                    notify.PropertyChanged -= notifiableObject_PropertyChanged;

                m_SelectedObject = value;

                notify = m_SelectedObject as INotifyPropertyChanged;
                if (notify != null)
                    notify.PropertyChanged += notifiableObject_PropertyChanged;

                // Subscribers are notified before the cells are reloaded, so inside the handler
                // the grid still shows the previous object's values.
                OnValueChanged(EventArgs.Empty);
                UpdateView();
            }

        }

        /// <summary>
        /// Связанный объект был изменен
        /// </summary>
        public event EventHandler SelectedObjectChanged;

        /// <summary>
        /// Вызывает связанный объект был изменен
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnValueChanged(EventArgs e)
        {
            SelectedObjectChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Элементы свойств
        /// </summary>
        public PropertiesViewItemCollection Items
        {
            get;
        }

        /// <summary>
        /// Used by the paste handler to log a value that could not be pasted.
        /// </summary>
        readonly NLog.Logger _log = LogManager.GetLogger("Melrevio.CZGGenerator");

        /// <summary>
        /// Режим видимости полос прокрутки
        /// </summary>
        public ScrollBars ScrollBars
        {
            get
            {
                return dataGridView1.ScrollBars;
            }
            set
            {
                dataGridView1.ScrollBars = value;
            }
        }

        /// <summary>
        /// Режим автоматического изменения размера столбца
        /// </summary>
        public DataGridViewAutoSizeColumnMode ValueColumnAutoSizeMode
        {
            get
            {
                return clmnPropertyValue.AutoSizeMode;
            }
            set
            {
                clmnPropertyValue.AutoSizeMode = value;
            }
        }

        /// <summary>
        /// Ширина столбца значений
        /// </summary>
        public int PropertyValueColumnWidth
        {
            get
            {
                // Reads the value column by position, the same column as clmnPropertyValue.
                return dataGridView1.Columns[PROPERTY_VALUE_COLUMN_INDEX].Width;
            }
            set
            {
                dataGridView1.Columns[PROPERTY_VALUE_COLUMN_INDEX].Width = value;
            }
        }

        /// <summary>
        /// Цвет фона
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        public Color BackgroundColor
        {
            get
            {
                return dataGridView1.BackgroundColor;
            }
            set
            {
                dataGridView1.BackgroundColor = value;
            }
        }

        /// <summary>
        /// Стиль выравнивания значений таблицы
        /// </summary>
        public DataGridViewContentAlignment ValueColumnContentAlignment
        {
            get
            {
                return dataGridView1.Columns[PROPERTY_VALUE_COLUMN_INDEX].DefaultCellStyle.Alignment;
            }
            set
            {
                dataGridView1.Columns[PROPERTY_VALUE_COLUMN_INDEX].DefaultCellStyle.Alignment = value;
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesView"/> class.
        /// </summary>
        public PropertiesView()
        {
            InitializeComponent();
            // Created once and never replaced; items can be added only after InitializeComponent
            // because Add writes into dataGridView1.
            Items = new PropertiesViewItemCollection(this);
        }

        /// <summary>
        /// Обновить данные
        /// </summary>
        public void UpdateView()
        {
            // With no object, each value cell shows its item's EmptyValue with any earlier error
            // cleared, and the whole grid is disabled so nothing can be edited.
            if (m_SelectedObject == null)
            {
                foreach (PropertiesViewItem item in Items)
                {
                    DataGridViewCell cell = item.ValueDataGridViewCell;
                    cell.Value = item.EmptyValue;
                    cell.ErrorText = string.Empty;
                }
                dataGridView1.Enabled = false;
            }
            else
            {
                foreach (PropertiesViewItem item in Items)
                    UpdatePropertyView(item);
                dataGridView1.Enabled = true;
                // Asks for a new layout because new values can change the auto-sized columns and
                // rows and therefore GetPreferredSize.
                PerformLayout();
            }

        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // The proposed size is ignored; the grid's own preferred size is converted to the
            // outer size of this control.
            return SizeFromClientSize(dataGridView1.PreferredSize);
        }

        /// <summary>
        /// Base Refresh
        /// </summary>
        public void BaseRefresh()
        {
            // Repaints without reloading values, unlike the Refresh override below, which also
            // calls UpdateView.
            base.Refresh();
        }

        /// <summary>
        /// Add column to property control
        /// </summary>
        /// <param name="column"></param>
        public void AddColumn(DataGridViewColumn column)
        {
            dataGridView1.Columns.Add(column);
        }

        /// <summary>
        /// выход из режима редактирования без сохранения данных
        /// </summary>
        /// <returns>true - если значения ячейки отменены, в противном случае - false</returns>
        public bool CancelEdit()
        {
            return dataGridView1.CancelEdit();
        }

        /// <summary>
        /// фиксация текущего значения ячейки
        /// </summary>
        public void EndEdit()
        {
            dataGridView1.EndEdit();
        }

        /// <summary>
        /// Reads one item's value, and its step value when a step property is named, from
        /// m_SelectedObject by public property name; the caller must ensure m_SelectedObject is not
        /// null.
        /// </summary>
        void UpdatePropertyView(PropertiesViewItem item)
        {
            PropertyInfo propertyStepInfo = null;

            DataGridViewCell cellStep = null;

            var propertyInfo = m_SelectedObject.GetType().GetProperty(item.DataPropertyName);
            DataGridViewCell cell = item.ValueDataGridViewCell;

            if (item.DataPropertyStep != null)
            {
                propertyStepInfo = m_SelectedObject.GetType().GetProperty(item.DataPropertyStep);
                cellStep = item.StepDataGridViewCell;
                // The step cell takes the step property's type so the grid formats and parses it
                // as that type, and it gets the control color that the title column uses.
                cellStep.ValueType = propertyStepInfo.PropertyType;
                cellStep.Style.BackColor = SystemColors.Control;
            }
            if (propertyInfo != null)
            {
                // The value cell's type follows the property type, so a double property makes the
                // grid parse typed text as double on commit.
                cell.ValueType = propertyInfo.PropertyType;
                try
                {

                    // A throwing getter does not stop the refresh: the catch below shows
                    // EmptyValue and puts the exception message into the cell's error text, for
                    // the value and the step cell alike.
                    cell.Value = propertyInfo.GetValue(m_SelectedObject, null);
                    cell.ErrorText = string.Empty;
                    if (item.DataPropertyStep != null && propertyStepInfo != null && cellStep != null)
                    {
                        cellStep.Value = propertyStepInfo.GetValue(m_SelectedObject, null);
                        cellStep.ErrorText = string.Empty;
                    }
                }
                catch (Exception e)
                {
                    cell.Value = item.EmptyValue;
                    cell.ErrorText = e.Message;
                    if (cellStep != null)
                    {
                        cellStep.Value = item.EmptyValue;
                        cellStep.ErrorText = e.Message;
                    }
                }
            }
            else
            {
                // A name with no matching property shows EmptyValue; the cell's error text is left
                // as it was.
                cell.Value = item.EmptyValue;
                if (cellStep != null) cellStep.Value = item.EmptyValue;
            }
        }

        /// <summary>
        /// Refresh
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // Reloads all values from the selected object after the base repaint.
            UpdateView();
        }

        /// <summary>
        /// Событие, которое запускается после обработки события CellFormatting объекта DataGridView.
        /// </summary>
        public event EventHandler<PropertiesViewCellFormattingEventArgs> PropertyValueCellFormatting;

        /// <summary>
        /// Событие, которое запускается после обработки события CellParsing объекта DataGridView.
        /// </summary>
        public event EventHandler<PropertiesViewCellParsingEventArgs> PropertyValueCellParsing;

        /// <summary>
        /// Событие, которое запускается после обработки события CellValidating объекта DataGridView.
        /// </summary>
        public event EventHandler<PropertiesViewCellValidatingEventArgs> PropertyValueCellValidating;

        /// <summary>
        /// Событие обновлении значения свойства элемента
        /// </summary>
        public event EventHandler<DataGridViewCellEventArgs> PropertyValueUpdating;

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only the value column is written back; column 1 is PROPERTY_VALUE_COLUMN_INDEX.
            if (e.RowIndex < 0 || e.ColumnIndex != 1) return;

            var dataGridView = (DataGridView)sender;

            PropertiesViewItem item = Items[e.RowIndex];
            // Properties without a setter are skipped, so such an edit stays in the cell only
            // until the next reload.
            PropertyInfo propertyInfo = m_SelectedObject.GetType().GetProperty(item.DataPropertyName);
            if (propertyInfo != null && propertyInfo.CanWrite)
                propertyInfo.SetValue(m_SelectedObject,
                    dataGridView[e.ColumnIndex, e.RowIndex].Value, null);

            // PropertyValueUpdating is raised only for this one view model type, and its sender is
            // the edited object rather than this control.
            if (m_SelectedObject is ChainGeneralParametersViewModel2)
                PropertyValueUpdating?.Invoke(m_SelectedObject, e);
                
        }

        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0) return;

            // Only value cells are passed to subscribers; the args share e.CellStyle, so a
            // subscriber may change the style directly as well as replace the value.
            if (e.ColumnIndex == PROPERTY_VALUE_COLUMN_INDEX)
            {
                if (PropertyValueCellFormatting != null)
                {
                    var args = new PropertiesViewCellFormattingEventArgs(Items[e.RowIndex], e.Value, e.CellStyle);
                    PropertyValueCellFormatting?.Invoke(this, args);
                    e.Value = args.Value;
                }

                // A combo box item whose value is null shows its EmptyValue instead, and
                // FormattingApplied stops the grid from formatting that value again.
                if (e.Value == null && Items[e.RowIndex] is PropertiesViewComboBoxItem && ((PropertiesViewComboBoxItem)Items[e.RowIndex]).EmptyValue != null)
                {
                    e.Value = ((PropertiesViewComboBoxItem)Items[e.RowIndex]).EmptyValue;
                    e.FormattingApplied = true;
                }
            }
        }

        private void dataGridView1_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != PROPERTY_VALUE_COLUMN_INDEX)
                return;

            // Without subscribers the grid parses the text itself, including the double case
            // handled below.
            if (PropertyValueCellParsing == null)
                return;

            var args = new PropertiesViewCellParsingEventArgs(Items[e.RowIndex], e.Value, e.ParsingApplied);
            PropertyValueCellParsing?.Invoke(this, args);

            // For double cells a successful DataParser.TryParseDouble on the typed text wins over
            // whatever the subscriber set; otherwise the subscriber's value is used.
            if (dataGridView1[e.ColumnIndex, e.RowIndex].ValueType == typeof(double) &&
                DataParser.TryParseDouble((string)e.Value, out double number))
                e.Value = number;
            else
                e.Value = args.Value;
            e.ParsingApplied = args.ParsingApplied;
        }

        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != PROPERTY_VALUE_COLUMN_INDEX || PropertyValueCellValidating == null)
                return;

            var args = new PropertiesViewCellValidatingEventArgs(Items[e.RowIndex], e.FormattedValue, e.Cancel);
            PropertyValueCellValidating?.Invoke(this, args);
            e.Cancel = args.Cancel;
            // Besides keeping focus in the cell, a cancel also drops the typed text and restores
            // the cell's value from before the edit.
            if (args.Cancel) dataGridView1.CancelEdit();
        }

        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only editable check box cells react; a single click toggles them without first
            // entering edit mode.
            if (e.RowIndex < 0 || e.ColumnIndex < 0 ||
                !(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewCheckBoxCell cell) ||
                cell.ReadOnly)
                return;

            var value = cell.Value;
            bool isBoolean = value is bool;
            var flag = isBoolean ? (bool)value : false;

            // A value that is not a bool, such as null, is left alone so the click does not invent
            // a state.
            if (!isBoolean) return;

            cell.Value = !flag;
            // Committing at once sends the new flag through CellEndEdit, which writes it to the
            // selected object.
            dataGridView1.EndEdit();
        }

        void notifiableObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The changed property is matched against item DataPropertyName values; names of
            // properties not shown in the grid find no item and are ignored.
            PropertiesViewItem item = Items[e.PropertyName];
            if (item != null)
            {
                UpdatePropertyView(item);
            }
        }

        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Only format errors are handled: the user sees the resource message and Cancel is
            // set; other exceptions leave the arguments unchanged.
            if (e.Exception is FormatException)
            {
                Common.Common.ShowError(Resources.PositiveInt32FormatErrorMessage);
                e.Cancel = true;
            }
        }
        
        private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string valuesToCopy = string.Empty;
            DataGridViewCell[] cells = new DataGridViewCell[dataGridView1.SelectedCells.Count];
            dataGridView1.SelectedCells.CopyTo(cells, 0);

            // Only value cells are copied, sorted by row so the text follows the grid order
            // whatever order the cells were selected in.
            List<DataGridViewCell> valueCells = cells.Where(c => c.ColumnIndex == PROPERTY_VALUE_COLUMN_INDEX).OrderBy(c => c.RowIndex).ToList();

            // Formatted values are joined with ';'; for example row 1 showing "10" and row 3
            // showing "5" give "10;5". An empty result leaves the clipboard untouched.
            valuesToCopy = valueCells.Aggregate(valuesToCopy, (current, cell) => current + (cell.FormattedValue + ";")).TrimEnd(';');
            if (!string.IsNullOrEmpty(valuesToCopy)) Clipboard.SetText(valuesToCopy);
        }

        private void PasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!Clipboard.ContainsText() || dataGridView1.SelectedCells.Count == 0)
                return;
            DataGridViewSelectedCellCollection selectedCells = dataGridView1.SelectedCells;

            // Pasting starts at the row of the first entry in SelectedCells and needs that cell to
            // be a value cell.
            if (selectedCells[0].ColumnIndex != PROPERTY_VALUE_COLUMN_INDEX) return;
            
            // Each ';'-separated piece fills one row, going down from the start row.
            List<string> copiedValues = Clipboard.GetText().Split(';').ToList();

            int rowIndex = selectedCells[0].RowIndex;
            foreach (string copiedValue in copiedValues)
            {
                try
                {
                    // Each value goes to the value cell of the row being filled.
                    dataGridView1.CurrentCell = dataGridView1[PROPERTY_VALUE_COLUMN_INDEX, rowIndex];
                    PropertiesViewItem item = Items[rowIndex];
                    PropertyInfo propertyInfo = m_SelectedObject.GetType().GetProperty(item.DataPropertyName);
                    // Rows that are read-only or whose property has no setter are skipped but
                    // still use up one pasted piece.
                    if (propertyInfo != null && propertyInfo.CanWrite && !item.ReadOnly)
                    {
                        // The text is typed into the editing control rather than set on the cell,
                        // so it passes through the same parsing and validation as user input.
                        dataGridView1.BeginEdit(true);
                        if (dataGridView1.EditingControl == null) { break; }
                        dataGridView1.EditingControl.Text = copiedValue.Trim();
                        // Clearing CurrentCell ends the edit and commits it, which runs
                        // CellParsing, CellValidating and CellEndEdit; the cell is then made
                        // current again.
                        dataGridView1.CurrentCell = null;
                        dataGridView1.CurrentCell = dataGridView1[PROPERTY_VALUE_COLUMN_INDEX, rowIndex];
                    }
                }
                catch (Exception ex)
                {
                    // The first failure is logged and stops the paste; pieces already pasted stay
                    // applied.
                    _log.Error(ex.Message);
                    return;
                }

                rowIndex++;
                // Pieces beyond the last row are dropped: with 5 rows and start row 3, "1;2;3"
                // fills rows 3 and 4 and ignores "3".
                if (rowIndex == dataGridView1.RowCount) { break; }
            }
            // Moving CurrentCell changed the selection, so a multi-cell selection is restored from
            // the collection read before the loop.
            if(selectedCells.Count > 1)
                selectedCells.OfType<DataGridViewCell>().ToList().ForEach(a => a.Selected = true);
            // Reloads every row from the object so the cells show the values actually stored after
            // the setters ran.
            UpdateView();
        }
    }
}
