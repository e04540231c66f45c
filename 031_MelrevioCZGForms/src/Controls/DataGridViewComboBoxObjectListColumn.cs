/*
 * Pairs each text shown in a DataGridView combo box cell with an arbitrary object kept in a
 * parallel list, so Value stays a string while callers work with the object behind it. Items and
 * m_ObjectList must stay the same length and order, and AddItem, RemoveItem and ClearItems change
 * both together. SelectedIndex and SelectedObject translate between displayed text and stored
 * object by position. The column class only installs this cell as its template.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Описывает ячейку для DataGridView, содержащую коллекцию на основе DataGridViewComboBoxCell.
    /// </summary>
    public class DataGridViewComboBoxObjectListCell : DataGridViewComboBoxCell
    {
        public int SelectedIndex
        {
            get
            {
                // The index comes from searching Items for the current text, so if two items share
                // a text, the first one's index is returned.
                return Value != null ? Items.IndexOf(Value) : -1;
            }
            set
            {
                // Any out-of-range index, including -1, clears the selection.
                if (value < 0 || value >= Items.Count)
                    Value = null;
                else Value = Items[value];
            }
        }
        public object SelectedObject
        {
            get
            {
                if (SelectedIndex >= 0 && SelectedIndex < m_ObjectList.Count)
                    return m_ObjectList[SelectedIndex];
                else return null;
            }
            set
            {
                // An object not in the list gives -1, which the SelectedIndex setter turns into a
                // cleared selection.
                SelectedIndex = m_ObjectList.IndexOf(value);
            }
        }
        public int ItemCount { get { return Items.Count; } }

        private List<object> m_ObjectList = new List<object>();

        public DataGridViewComboBoxObjectListCell()
            : base()
        { }
        public override object Clone()
        {
            DataGridViewComboBoxObjectListCell cell = (DataGridViewComboBoxObjectListCell)base.Clone();
            // The clone gets its own copy of the object list, so adding or removing items on one
            // cell leaves the other alone; the objects themselves are shared.
            cell.m_ObjectList = new List<object>(m_ObjectList);
            return cell;
        }
        public void AddItem(string text, object obj)
        {
            // Null or empty text is ignored and nothing is added to either list, keeping the two
            // in step.
            if (string.IsNullOrEmpty(text)) return;
            Items.Add(text);
            m_ObjectList.Add(obj);
        }
        public void ClearItems()
        {
            Value = null;
            Items.Clear();
            m_ObjectList.Clear();
        }
        public void RemoveItem(int index)
        {
            if (index < 0 || index >= ItemCount)
                throw new ArgumentOutOfRangeException("index", index, Resources.DataGridViewComboBoxObjectListCell_RemoveItem_Превышение_диапазона_);

            // The selection is cleared first, so Value never names text that is gone from Items.
            if (SelectedIndex == index) Value = null;

            Items.RemoveAt(index);
            m_ObjectList.RemoveAt(index);
        }
        public object GetObject(int index)
        {
            if (index < 0 || index >= m_ObjectList.Count)
                throw new ArgumentOutOfRangeException("index", index, Resources.DataGridViewComboBoxObjectListCell_RemoveItem_Превышение_диапазона_);
            return m_ObjectList[index];
        }
        public void SetObject(int index, object obj)
        {
            if (index < 0 || index >= m_ObjectList.Count)
                throw new ArgumentOutOfRangeException("index", index, Resources.DataGridViewComboBoxObjectListCell_RemoveItem_Превышение_диапазона_);
            m_ObjectList[index] = obj;
        }
    }

    /// <summary>
    /// Описывает колонку для DataGridView, содержащую коллекцию на основе DataGridViewComboBoxColumn.
    /// </summary>
    public class DataGridViewComboBoxObjectListColumn : DataGridViewComboBoxColumn
    {
        public DataGridViewComboBoxObjectListColumn()
            : base()
        {
            this.CellTemplate = new DataGridViewComboBoxObjectListCell();
        }
    }
}
