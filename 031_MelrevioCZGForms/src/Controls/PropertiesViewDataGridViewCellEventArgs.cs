using System;
using System.Windows.Forms;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Аргументы класса, форматирующего ячейки управляющего элемента PropertiesView
    /// </summary>
    public class PropertiesViewCellFormattingEventArgs : EventArgs
    {
        /// <summary>
        /// Определяет свойства автоформатируемой ячейки
        /// </summary>
        public DataGridViewCellStyle Style { get; }

        /// <summary>
        /// Определяет значения автоформатируемой ячейки
        /// </summary>
        public object Value
        {
            // Handlers of PropertyValueCellFormatting set this to change the text that is shown;
            // PropertiesView copies it back to the grid.
            get;
            set;
        }

        /// <summary>
        /// Определяет свойства автоформатируемой ячейки управляющего элемента PropertiesView
        /// </summary>
        public PropertiesViewItem PropertyItem { get; }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="PropertiesViewCellFormattingEventArgs"/>
        /// </summary>
        /// <param name="propertyItem">Свойства автоформатируемой ячейки</param>
        /// <param name="value">Значение автоформатируемой ячейки</param>
        /// <param name="style">Стиль таблицы</param>
        public PropertiesViewCellFormattingEventArgs(
            PropertiesViewItem propertyItem, object value, DataGridViewCellStyle style)
        {
            PropertyItem = propertyItem;
            Value = value;
            Style = style;
        }
    }

    /// <summary>
    /// Аргументы события форматирования значения ячейки PropertiesView перед началом проверки
    /// </summary>
    public class PropertiesViewCellParsingEventArgs : EventArgs
    {
        /// <summary>
        /// Свойства клетки управляющего элемента <see cref="PropertiesViewItem"/>
        /// </summary>
        public PropertiesViewItem PropertyItem { get; }

        /// <summary>
        /// Значение ячейки
        /// </summary>
        public object Value
        {
            // PropertiesView copies this back as the parsed value, except for double cells whose
            // text DataParser can read.
            get;
            set;
        }

        /// <summary>
        /// Режим парсинга
        /// </summary>
        public bool ParsingApplied { get; set; }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="PropertiesViewCellParsingEventArgs"/>
        /// </summary>
        /// <param name="propertyItem">Свойства клетки</param>
        /// <param name="value">Значение ячейки</param>
        /// <param name="parsingApplied">Режим парсинга</param>
        public PropertiesViewCellParsingEventArgs(
            PropertiesViewItem propertyItem, object value, bool parsingApplied)
        {
            PropertyItem = propertyItem;
            Value = value;
            ParsingApplied = parsingApplied;
        }
    }

    /// <summary>
    /// Аргументы события проверки ячейки управляющего элемента PropertiesView после ее фиксации
    /// </summary>
    public class PropertiesViewCellValidatingEventArgs : EventArgs
    {
        /// <summary>
        /// Свойства ячейки управляющего элемента PropertiesView
        /// </summary>
        public PropertiesViewItem PropertyItem { get; }

        /// <summary>
        /// Отформатированное значение ячейки
        /// </summary>
        public object FormattedValue { get; }

        /// <summary>
        /// Значение true отменяет событие
        /// </summary>
        public bool Cancel
        {
            // Setting true keeps the focus in the cell and makes PropertiesView discard the edit.
            get;
            set;
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="PropertiesViewCellValidatingEventArgs"/>
        /// </summary>
        /// <param name="propertyItem">Свойства ячейки</param>
        /// <param name="foramttedValue">Отформатированное значение ячейки</param>
        /// <param name="cancel">Значение true отменяет событие</param>
        public PropertiesViewCellValidatingEventArgs(
            PropertiesViewItem propertyItem, object foramttedValue, bool cancel)
        {
            PropertyItem = propertyItem;
            FormattedValue = foramttedValue;
            Cancel = cancel;
        }
    }

    /// <summary>
    /// Элемент списка свойств <see cref="PropertiesViewItem"/>
    /// </summary>
   public class PropertiesViewItem
    {
        /// <summary>
        /// Cells are created lazily and kept for the item's lifetime, so the same cell objects are
        /// placed into the grid row and read back by the view.
        /// </summary>
        DataGridViewCell _valueDataGridViewCell;
        DataGridViewCell _valueDataGridViewCellTemplate;
        DataGridViewCell _titleDataGridViewCell;
        DataGridViewCell _stepDataGridViewCell;
        bool _readOnly;
        PropertiesView _propertiesView;
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="PropertiesViewItem"/>
        /// </summary>
        public PropertiesViewItem() { }

        /// <summary>
        /// Имя параметра
        /// </summary>
        public string DataPropertyName { get; set; }

        /// <summary>
        /// Имя ступени
        /// </summary>
        public string DataPropertyStep { get; set; }

        /// <summary>
        /// Заголовок свойства
        /// </summary>
        public string PropertyTitle
        {
            get
            {
                // The title is stored only in the title cell, so it can be set before the item is
                // added to a view.
                return (string)TitleDataGridViewCell.Value;
            }
            set
            {
                TitleDataGridViewCell.Value = value;
            }
        }

        /// <summary>
        /// Объект <see cref="PropertiesView"/>, содержащий данный объект
        /// </summary>
        public PropertiesView PropertiesView
        {
            get
            {
                return _propertiesView;
            }
            // The stored ReadOnly flag is applied to the value cell only while the item belongs to
            // a view; when the item is detached the cell keeps its last setting.
            internal set
            {
                _propertiesView = value;
                if (_propertiesView != null)
                    ValueDataGridViewCell.ReadOnly = _readOnly;
            }
        }

        /// <summary>
        /// Индекс в <see cref="PropertiesView"/>
        /// </summary>
        public int Index
        {
            get
            {
                // Returns -1 when the item is not in a view; this is a linear search through the
                // view's items.
                return PropertiesView?.Items.IndexOf(this) ?? -1;
            }
        }

        /// <summary>
        /// Строка DataGridView, отвечающая за свойство 
        /// </summary>
        protected internal DataGridViewRow DataGridViewRow { get; internal set; }

        /// <summary>
        /// Возвращает объект шаблона DataGridViewCell, описывающий свойства ячейки значений
        /// </summary>
        protected virtual DataGridViewCell ValueDataGridViewCellTemplate
        {
            get
            {
                // Subclasses override this to choose the cell type; value and step cells are
                // clones of it, so set styles on the template before either cell is first read.
                return _valueDataGridViewCellTemplate ?? (_valueDataGridViewCellTemplate = new DataGridViewTextBoxCell());
            }
        }


        /// <summary>
        /// Возвращает объект DataGridViewCell, описывающий свойства ячейки значений
        /// </summary>
        protected internal DataGridViewCell ValueDataGridViewCell
        {
            get
            {
                // Cloned once and then cached, so later template changes do not reach an existing
                // cell.
                return _valueDataGridViewCell ?? (_valueDataGridViewCell = (DataGridViewCell)ValueDataGridViewCellTemplate.Clone());
            }
        }

        /// <summary>
        /// Возвращает объект DataGridViewCell, описывающий свойства ячейки ступени
        /// </summary>
        protected internal DataGridViewCell StepDataGridViewCell
        {
            get
            {
                // The step cell uses the same template as the value cell, so a check box item also
                // gets a check box step cell.
                return _stepDataGridViewCell ?? (_stepDataGridViewCell = (DataGridViewCell)ValueDataGridViewCellTemplate.Clone());
            }
        }
        /// <summary>
        /// Возвращает объект DataGridViewCell, описывающий свойства ячейки заголовка
        /// </summary>
        protected internal DataGridViewCell TitleDataGridViewCell
        {
            get
            {
                return _titleDataGridViewCell ?? (_titleDataGridViewCell = new DataGridViewTextBoxCell());
            }
        }

        /// <summary>
        /// Определяет режим возможности редактирования
        /// </summary>
        public virtual bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                _readOnly = value;
                if (_propertiesView != null)
                    ValueDataGridViewCell.ReadOnly = value;
            }
        }

        /// <summary>
        /// Определяет видимость строки свойства
        /// </summary>
        public bool Visible
        {
            get
            {
                // Throws until the item has been added to a view, because the row is set only
                // then.
                return DataGridViewRow.Visible;
            }
            set
            {
                DataGridViewRow.Visible = value;
            }
        }

        /// <summary>
        /// Определяет цвет фона
        /// </summary>
        public System.Drawing.Color BackColor
        {
            get
            {
                // Reads the style the cell actually inherits, which can differ from the value last
                // set when the cell has its own color.
                return ValueDataGridViewCell.InheritedStyle.BackColor;
            }
            set
            {
                ValueDataGridViewCell.Style.BackColor = value;
            }
        }

        /// <summary>
        /// Определяет пустое значение ячейки
        /// </summary>
        public virtual object EmptyValue { get; set; }

        /// <summary>
        /// Определяет текст всплывающей подсказки для управляющего элемента PropertiesView
        /// </summary>
        public string ToolTipText
        {
            get
            {
                return ValueDataGridViewCell.ToolTipText;
            }
            set
            {
                ValueDataGridViewCell.ToolTipText = value;
            }
        }
    }


   /// <summary>
   /// Элемент CheckBox управляющего элемента PropertiesView
   /// </summary>
   public class PropertiesViewCheckBoxItem : PropertiesViewItem
   {
       DataGridViewCheckBoxCell m_ValueDataGridViewCellTemplate;

       /// <summary>
       /// Возвращает шаблон свойств ячейки значения 
       /// </summary>
       protected override DataGridViewCell ValueDataGridViewCellTemplate
       {
           get
           {
               return m_ValueDataGridViewCellTemplate ??
                   (m_ValueDataGridViewCellTemplate = 
                   new DataGridViewCheckBoxCell { Style = { Alignment = DataGridViewContentAlignment.MiddleCenter } });
           }
       }

       /// <summary>
       /// Пусое значение
       /// </summary>
       public override object EmptyValue
       {
           get
           {
               // Always false, so rows with no object or an unreadable property show an unchecked
               // box; the setter inherited from the base has no effect here.
               return false;
           }
       }
   }

   /// <summary>
   /// Элемент CheckBox управляющего элемента PropertiesView
   /// </summary>
   public class PropertiesViewCheckBoxNoCacheItem : PropertiesViewItem
    {
        DataGridViewCheckBoxCell m_ValueDataGridViewCellTemplate;

        /// <summary>
        /// Свойства шаблона значения ячейки для управляющего элемента PropertiesView
        /// </summary>
        protected override DataGridViewCell ValueDataGridViewCellTemplate
        {
            get
            {
                // Same as PropertiesViewCheckBoxItem except for the cell class used as the
                // template.
                return m_ValueDataGridViewCellTemplate ??
                    (m_ValueDataGridViewCellTemplate =
                    new DataGridViewCheckBoxCellNoCache{ Style = { Alignment = DataGridViewContentAlignment.MiddleCenter } });
            }
        }

        /// <summary>
        /// Пустое значение
        /// </summary>
        public override object EmptyValue
        {
            get
            {
                return false;
            }
        }
    }
}
