/*
 * Shows a dockable grid of vector channels, one row per vector, with its sequence number, name,
 * the graph it is placed on, amplitude, angle and a color button. The Vectors setter fills the
 * rows and tags each row with its VectorData. UpdateVectorMeasures finds each vector's row by that
 * tag and writes the amplitude and the angle, measured from its graph's base angle. When the user
 * edits the graph combo, CellBeginEdit snapshots every row's combo value, and CellValueChanged
 * compares the new value with that snapshot and raises GraphicChanellParamChangedHandler. Form and
 * column widths are read from an XML file in the constructor and written back on every close; a
 * user close only hides the form.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARM.ARMGraph;
using Melrevio.CZGLib.CZG;
using Melrevio.Common;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;
using WeifenLuo.WinFormsUI.Docking;

#endregion

namespace Melrevio.ARM.Forms
{
    /// <summary>
    /// ISettingsSupport is implemented explicitly, so LoadSettings and SaveSettings can only be
    /// called through an ISettingsSupport cast, as the constructor and FormClosing do.
    /// </summary>
    public class VectorChannelsForm : DockContent, ISettingsSupport, IFontSupport
    {
#region Константы

        #region SettingsFileName
        /// <summary>
        /// Имя файла настроек
        /// </summary>
        private const string SettingsFileName = "VectorsChannelsForm.xml";
        #endregion SettingsFileName

        #region RootTagName
        /// <summary>
        /// Имя корневого тэга XML-файла настроек
        /// </summary>
        private const string RootTagName = "VectorsChannelsForm";
        #endregion RootTagName

        #region FormTagName
        /// <summary>
        /// Имя тэга формы в  XML-файле настроек
        /// </summary>
        private const string FormTagName = "Form";
        #endregion FormTagName

        #region FormWidthAttributeName
        /// <summary>
        /// Имя атрибута ширины формы в  XML-файле настроек
        /// </summary>
        private const string FormWidthAttributeName = "Width";
        #endregion FormWidthAttributeName

        #region ChanelGridTagName
        /// <summary>
        /// Имя тэга таблицы каналов в XML-файле настроек
        /// </summary>
        private const string ChanelGridTagName = "ChanelGrid";
        #endregion ChanelGridTagName

        #region NoWidthAttributeName
        /// <summary>
        /// Имя атрибута ширины столбца "Порядковый номер" в XML-файле настроек
        /// </summary>
        private const string NoWidthAttributeName = "NoWidth";
        #endregion NoWidthAttributeName

        #region NameWidthAttributeName
        /// <summary>
        /// Имя атрибута ширины столбца "Имя канала" в XML-файле настроек
        /// </summary>
        private const string NameWidthAttributeName = "NameWidth";
        #endregion NameWidthAttributeName

        #region GraphicNoWidthAttributeName
        /// <summary>
        /// Имя атрибута ширины столбца "Помещен на графике" в XML-файле настроек
        /// </summary>
        private const string GraphicNoWidthAttributeName = "GraphicNoWidth";
        #endregion GraphicNoWidthAttributeName

        #region ValueWidthAttributeName
        /// <summary>
        /// Имя атрибута ширины столбца "Амплитуда" в XML-файле настроек
        /// </summary>
        private const string ValueWidthAttributeName = "ValueWidth";
        #endregion ValueWidthAttributeName

        #region AngleWidthAttributeName
        /// <summary>
        /// Имя атрибута ширины столбца "Фаза" в XML-файле настроек
        /// </summary>
        private const string AngleWidthAttributeName = "AngleWidth";
        #endregion AngleWidthAttributeName

        #region GraphicNoColumnIndex
        /// <summary>
        /// Индекс столбца "Помещен на графике" 
        /// </summary>
        private const int GraphicNoColumnIndex = 2;
        #endregion GraphicNoColumnIndex

        #endregion Константы

#region Поля
        /// <summary>
        /// Список векторов
        /// </summary>
        private readonly List<VectorData> m_Vectors = new List<VectorData>();

        /// <summary>
        /// Управляет "заполнением" оконка с векторами
        /// </summary>
        private bool InitVectors;

        /// <summary>
        /// Имя файла с настройками формы на диске 
        /// </summary>
        private string m_FormSettingsFileName = string.Empty;
        // Сохраненные значения для обработки изменений (если они были)
        /// <summary>
        /// Сохраненные значения идентификации графика 
        /// </summary>
        private readonly List<string> SavedGraphicIDs = new List<string>();

        /// <summary>
        /// Объект, содержащий настройки интерфейса, параметры графиков и пр. 
        /// </summary>
        private CZGConfig m_Config;

        /// <summary>
        /// Количество графиков
        /// </summary>
        private int m_GraphicCount;

        /// <summary>
        /// Параметры шрифта для текстового описания графика
        /// </summary>
        private Font m_UserFont;

        #endregion Поля

#region Свойства
        /// <summary>
        /// Настройки ЦЗГ
        /// </summary>
        public CZGConfig Config
        {
            get { return m_Config; }
            set
            {
                if (m_Config != value)
                {
                    m_Config = value;
                }
            }
        }

        /// <summary>
        /// Список векторов
        /// </summary>
        public List<VectorData> Vectors
        {
            // The getter returns the internal list itself, not a copy, so callers that add to it
            // change what UpdateVectorMeasures iterates without adding grid rows.
            get { return m_Vectors; }
            // A null value is ignored and the old list and rows stay. Any other value rebuilds
            // both the list and the grid from scratch.
            set
            {
                if (value != null)
                {
                    // The flag stops CellValueChanged from raising the graph-change event while
                    // rows are filled programmatically; the finally block clears it even if
                    // filling throws.
                    InitVectors = true;
                    try
                    {
                        m_Vectors.Clear();
                        dataGridViewChanells.Rows.Clear();
                        int number = 1;
                        foreach (VectorData vector in value)
                        {
                            // Duplicates are found with List.Contains and skipped, but number
                            // still advances at the end of the loop, so for input [A, B, A, C] the
                            // rows are numbered 1, 2 and 4.
                            if (!m_Vectors.Contains(vector))
                            {
                                // Positions are 1-based and follow the vector's place in the input
                                // list, not its row count.
                                vector.VectorPosition = number;
                                m_Vectors.Add(vector);

                                object[] row;

                                // The combo cell must hold one of ColumnNoGraph.Items: index 0 is
                                // the "no graph" entry, and a graph's ID is used directly as its
                                // index, so graph IDs must run from 1 to GraphicCount and
                                // GraphicCount must be set before Vectors. Amplitude and angle
                                // show "0.0" until UpdateVectorMeasures runs; "..." is the color
                                // button's text.
                                row = new object[] { number.ToString(), vector.Name,
                                                     vector.Graph == null ? ColumnNoGraph.Items[0] : ColumnNoGraph.Items[vector.Graph.ID],
                                                     "0.0", "0.0", "..." };
                                // Порядковый номер
                                int rowind = dataGridViewChanells.Rows.Add(row);
                                // The Tag is the only link from a row back to its vector;
                                // FindVectorRow, CellValueChanged and the color click all depend
                                // on it, and it survives sorting.
                                dataGridViewChanells.Rows[rowind].Tag = vector;
                                // The row's text color follows the vector's pen, so the table
                                // matches the color drawn for the vector.
                                dataGridViewChanells.Rows[rowind].DefaultCellStyle.ForeColor = vector.Pen.Color;
                            }
                            number++;
                        }
                    }
                    finally
                    {
                        InitVectors = false;
                    }
                }
            }
        }

        /// <summary>
        /// Количество графиков
        /// </summary>
        public int GraphicCount
        {
            get { return m_GraphicCount; }
            set
            {
                // The combo items are rebuilt only when the count changes. Because the field
                // starts at 0, assigning 0 keeps the five items set in InitializeComponent.
                if (m_GraphicCount != value)
                {
                    m_GraphicCount = value;
                    ColumnNoGraph.Items.Clear();
                    ColumnNoGraph.Items.Add(Resources.Melrevio_ARM_VectNoGraph);
                    for (int i = 0; i < m_GraphicCount; i++)
                    {
                        // Item i+1 is labelled with number i+1, so a count of 3 gives four items,
                        // indices 0 to 3, which are the index values that CellValueChanged
                        // reports.
                        ColumnNoGraph.Items.Add(Resources.Melrevio_ARM_VectGraphNumber + Convert.ToString(i + 1));
                    }
                }
            }
        }

        /// <summary>
        /// Доступ к DataGridView
        /// </summary>
        public DataGridView DataGridViewChanells
        {
            get { return dataGridViewChanells; }
        }

        /// <summary>
        /// Доступ к столбцу с углом
        /// </summary>
        public DataGridViewTextBoxColumn AngleColumn
        {
            get { return ColumnAngle; }
        }

        /// <summary>
        /// Доступ к столбцу с именем
        /// </summary>
        public DataGridViewTextBoxColumn NameColumn
        {
            get { return ColumnName; }
        }

        /// <summary>
        /// Доступ к столбцу с величиной
        /// </summary>
        public DataGridViewTextBoxColumn ValueColumn
        {
            get { return ColumnValue; }
        }

        /// <summary>
        /// Шрифт пользователя
        /// </summary>
        public Font UserFont
        {
            get { return m_UserFont; }
            // The font is applied to both the form and the grid's default cell style, so rows
            // added later also use it.
            set
            {
                m_UserFont = value;
                Font = value;
                dataGridViewChanells.DefaultCellStyle.Font = value;
            }
        }

        /// <summary>
        /// Свойство-строка с именем файла настроек формы на диске
        /// </summary>
        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }
#endregion Свойства

#region События

        /// <summary>
        /// Класс аргументов для ChanelParamChangedEventHandler
        /// </summary>
        public class GraphicChanellParamChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Новый номер графика, в котором поместили канал
            /// </summary>
            public int NewGraphicID;
            /// <summary>
            /// Последний номер графика, в котором был помещен канал
            /// </summary>
            public int LastGraphicID;
            /// <summary>
            /// Канал, в котором изменен(ы) параметр(ы)
            /// </summary>
            public VectorData Vector;

            /// <summary>
            /// Конструктор - аргументов события
            /// </summary>
            /// <param name="lastgraphicid">Последний номер графика, в котором был помещен канал</param>
            /// <param name="newgraphicid">Новый номер графика, в котором поместили канал</param>
            /// <param name="vector">Канал, в котором изменен параметр</param>
            public GraphicChanellParamChangedEventArgs(int lastgraphicid, int newgraphicid, VectorData vector)
            {
                LastGraphicID = lastgraphicid;
                NewGraphicID = newgraphicid;
                Vector = vector;
            }
        }

        /// <summary>
        /// Описание делегата обработчика события изменения параметра положения канала в графике
        /// </summary>
        /// <param name="sender">Отправитель события</param>
        /// <param name="e">Аргументы события</param>
        public delegate void GraphicChanellParamChangedEventHandler(object sender, GraphicChanellParamChangedEventArgs e);

        /// <summary>
        /// Событие изменения параметра положения канала в графике
        /// </summary>
        public event GraphicChanellParamChangedEventHandler GraphicChanellParamChangedHandler;

        /// <summary>
        /// Инициатор события OnGraphicChanellParamChanged
        /// </summary>
        /// <param name="e">Аргументы события</param>
        private void OnGraphicChanellParamChanged(GraphicChanellParamChangedEventArgs e)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null dereference.
            GraphicChanellParamChangedEventHandler handler = GraphicChanellParamChangedHandler;
            if (handler != null) handler(this, e);
        }
#endregion События

#region Контекст формы

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public VectorChannelsForm(string settingsprofile)
        {
            InitializeComponent();

            // The path is the profile directory plus the fixed file name. It is built after
            // InitializeComponent, so the columns that LoadSettings resizes already exist.
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
        }
#endregion Контекст формы

#region Обработка событий формы

        /// <summary>
        /// Ошибка данных в таблице каналов
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Аргументы события</param>
        private void dataGridViewChanells_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

#endregion Обработка событий формы

#region Публичные методы

        /// <summary>
        /// Пересчет и вывод в интерфейс фаз и углов векторов
        /// </summary>
        public void UpdateVectorMeasures()
        {
            // Vectors are processed in list order. Their rows are looked up by tag, so a sorted
            // grid still receives the right values.
            for (int i = 0; i < m_Vectors.Count; i++)
            {
                {
                    // The row is found by its Tag, since the grid may be sorted by another column.
                    int rowIdx = FindVectorRow(m_Vectors[i], i);
                    #region Расчет базового вектора

                    // Without U1 or U2, that component stays (0, 0), so the base vector becomes U1
                    // alone, −U2 alone, or the zero vector.
                    double u1x = 0;
                    double u1y = 0;
                    double u2x = 0;
                    double u2y = 0;
                    if (m_Vectors[i] != null && m_Vectors[i].Graph != null)
                    {
                        if (m_Vectors[i].Graph.U1 != null)
                        {
                            u1x = m_Vectors[i].Graph.U1.adc_xy.X*m_Vectors[i].Graph.U1.Ch_amp_abs;
                            u1y = m_Vectors[i].Graph.U1.adc_xy.Y*m_Vectors[i].Graph.U1.Ch_amp_abs;
                        }
                        if (m_Vectors[i].Graph.U2 != null)
                        {
                            u2x = m_Vectors[i].Graph.U2.adc_xy.X*m_Vectors[i].Graph.U2.Ch_amp_abs;
                            u2y = m_Vectors[i].Graph.U2.adc_xy.Y*m_Vectors[i].Graph.U2.Ch_amp_abs;
                        }
                        // The base vector is U1 minus U2, each taken as its adc_xy direction times
                        // Ch_amp_abs. The result is stored on the graph, so every vector on the
                        // same graph recomputes and overwrites the same BaseAngle.
                        m_Vectors[i].Graph.BaseAngle = Common.Common.GetAngle(u1x - u2x, u1y - u2y);
                    }

                    #endregion Расчет базового вектора

                    #region Обработка результатов расчета и вывод в интерфейс

                    // Амплитуда
                    if (dataGridViewChanells.Rows.Count > rowIdx && m_Vectors[i] != null)
                    {
                        // The displayed amplitude is the raw amplitude divided by the vector's K,
                        // shown with five decimals.
                        dataGridViewChanells.Rows[rowIdx].Cells[ColumnValue.Index].Value =
                            string.Format("{0:F5}", m_Vectors[i].Amplitude/m_Vectors[i].K);
                    } else
                    {
                        // This is reached when there is no row at rowIdx, which can happen when
                        // the list holds more vectors than the grid has rows.
                        Common.Common.ShowInfo("dataGridViewChanells.Rows.Count = " + dataGridViewChanells.Rows.Count);
                    }

                    // Угол
                    double baseangle = 0;
                    if (m_Vectors[i] != null && m_Vectors[i].Graph != null) baseangle = m_Vectors[i].Graph.BaseAngle;
                    double angle = 0;
                    // The angle relative to the graph's base is turned from radians to degrees;
                    // with no graph the base stays 0 and the absolute angle is shown.
                    if (m_Vectors[i] != null) angle = (m_Vectors[i].Angle - baseangle)*180/Math.PI;
                    // These two steps fold the angle into [−180, 180): −200 becomes 160, 190
                    // becomes −170 and 270 becomes −90, while 180 itself shows as −180.
                    if (angle < 0) angle += 360;
                    if (angle >= 180) angle = -360 + angle;
                    // Values within 0.01 degrees of zero are snapped to 0, so that a tiny negative
                    // value does not print as "-0.00".
                    if (Math.Abs(angle) < 0.01) angle = 0;
                    if (dataGridViewChanells.Rows.Count > rowIdx)
                        dataGridViewChanells.Rows[rowIdx].Cells[ColumnAngle.Index].Value = string.Format("{0:F2}", angle);

                    #endregion Обработка результатов расчета и вывод в интерфейс
                }
            }
        }

        /// <summary>
        /// Scans rows linearly and matches the tag by reference, not by Equals. If no row carries
        /// the vector, it returns the caller's list index, and the caller must check that index
        /// against Rows.Count.
        /// </summary>
        private int FindVectorRow(VectorData vector, int fallback)
        {
            foreach (DataGridViewRow row in dataGridViewChanells.Rows)
            {
                if (ReferenceEquals(row.Tag, vector))
                    return row.Index;
            }
            return fallback;
        }

        /// <summary>
        /// Обработка события изменения данных в ячейке (к-т)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Аргументы события</param>
        private void dataGridViewChanells_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only user edits to the graph column of a data row matter; header cells (row −1) and
            // changes made while the Vectors setter fills the grid are ignored.
            if (!InitVectors && e.RowIndex >= 0 && e.ColumnIndex == GraphicNoColumnIndex)
            {
                DataGridViewRow selectedrow = dataGridViewChanells.Rows[e.RowIndex];
                VectorData selectedvector = selectedrow.Tag as VectorData;
                // Both values are turned into item indices, with −1 when a value is not among the
                // items. For example, moving a row from "graphic #1" to "(none)" gives old index 1
                // and new index 0.
                int newIndex = ColumnNoGraph.Items.IndexOf(selectedrow.Cells[GraphicNoColumnIndex].Value);
                // The snapshot is indexed by row index, which matches only if no rows were added,
                // removed or reordered between CellBeginEdit and this change.
                int oldIndex = ColumnNoGraph.Items.IndexOf(SavedGraphicIDs[e.RowIndex]);
                if (oldIndex != newIndex)
                    OnGraphicChanellParamChanged(new GraphicChanellParamChangedEventArgs(oldIndex, newIndex,
                                                                                         selectedvector));
            }
        }

        /// <summary>
        /// Перед началом редактирования (к-т)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Аргументы события</param>
        private void dataGridViewChanells_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Сохраняем оригинальные значения, чтобы потом определить, был какой-то из них изменен
            SavedGraphicIDs.Clear();
            // Every row's combo value is saved as a string at the start of any cell edit, because
            // CellValueChanged only sees the new value and needs this copy to tell what changed.
            for (int i = 0; i < dataGridViewChanells.Rows.Count; i++)
            {
                SavedGraphicIDs.Add(dataGridViewChanells.Rows[i].Cells[GraphicNoColumnIndex].Value.ToString());
            }
        }

#endregion Публичные методы

#region Обработка событий формы

        /// <summary>
        /// Закрытие формы - сохранение настроек и скрытие
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Аргументы события</param>
        private void VectorChannelsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);

            // Прячем вместо закрытия
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling a user close and hiding keeps the instance and its rows alive so it
                // can be shown again. Closes for other reasons, such as the application exiting,
                // go ahead; settings are saved in both cases.
                e.Cancel = true;
                Hide();
            }
        }
#endregion Обработка событий формы

#region Реализация интерфейса ISettingsSupport

        void ISettingsSupport.LoadSettings(string fileName)
        {
            XmlDocument xmldoc = new XmlDocument();
            // With no settings file, the widths set by the designer stay and nothing is reported.
            if (!File.Exists(fileName)) return;
            try
            {
                xmldoc.Load(fileName);
                XmlElement root = xmldoc.DocumentElement;
                if (root != null)
                {
                    // Only the first Form element is read, and each width attribute is optional
                    // and applied on its own.
                    XmlNode node = root.GetElementsByTagName(FormTagName).Item(0);
                    if (node != null && node.Attributes[FormWidthAttributeName] != null)
                    {
                        Width = Convert.ToInt32(node.Attributes[FormWidthAttributeName].Value);
                    }
                    node = root.GetElementsByTagName(ChanelGridTagName).Item(0);
                    if (node != null)
                    {
                        if (node.Attributes[NoWidthAttributeName] != null)
                            ColumnNo.Width = Convert.ToInt32(node.Attributes[NoWidthAttributeName].Value);
                        if (node.Attributes[NameWidthAttributeName] != null)
                            ColumnName.Width = Convert.ToInt32(node.Attributes[NameWidthAttributeName].Value);
                        if (node.Attributes[GraphicNoWidthAttributeName] != null)
                            ColumnNoGraph.Width = Convert.ToInt32(node.Attributes[GraphicNoWidthAttributeName].Value);
                        if (node.Attributes[ValueWidthAttributeName] != null)
                            ColumnValue.Width = Convert.ToInt32(node.Attributes[ValueWidthAttributeName].Value);
                        if (node.Attributes[AngleWidthAttributeName] != null)
                            ColumnAngle.Width = Convert.ToInt32(node.Attributes[AngleWidthAttributeName].Value);
                    }
                }
            } catch (Exception ex)
            {
                // Any load or number-parsing error is shown to the user; widths already applied
                // before the error stay in place.
                Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
        }

        void ISettingsSupport.SaveSettings(string fileName)
        {
            // A new document is built on every save, so the file on disk is fully replaced rather
            // than merged.
            XmlDocument xmldoc = new XmlDocument();
            try
            {
                xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null));

                // root
                XmlElement root = xmldoc.CreateElement(RootTagName);
                // The root element must be appended before its children, since an XmlDocument
                // allows only one document element.
                xmldoc.AppendChild(root);

                XmlNode node;
                XmlAttribute attr;

                // form
                node = xmldoc.CreateElement(FormTagName);
                // Only the form width is stored here; height and position are not saved in this
                // file.
                attr = xmldoc.CreateAttribute(FormWidthAttributeName);
                // Ширина формы
                attr.Value = Width.ToString();
                node.Attributes.Append(attr);
                root.AppendChild(node);

                // Таблица каналов
                node = xmldoc.CreateElement(ChanelGridTagName);
                // Five column widths are written, one per attribute name, matching the five that
                // LoadSettings reads; the color column's width is not saved.
                attr = xmldoc.CreateAttribute(NoWidthAttributeName);
                // Ширина столбца "Порядковый номер" 
                attr.Value = ColumnNo.Width.ToString();
                node.Attributes.Append(attr);
                attr = xmldoc.CreateAttribute(NameWidthAttributeName);
                // Ширина столбца "Имя" 
                attr.Value = ColumnName.Width.ToString();
                node.Attributes.Append(attr);
                attr = xmldoc.CreateAttribute(GraphicNoWidthAttributeName);
                // Ширина столбца "Помещен на графике" 
                attr.Value = ColumnNoGraph.Width.ToString();
                node.Attributes.Append(attr);
                attr = xmldoc.CreateAttribute(ValueWidthAttributeName);
                // Ширина столбца "Амплитуда" 
                attr.Value = ColumnValue.Width.ToString();
                node.Attributes.Append(attr);
                attr = xmldoc.CreateAttribute(AngleWidthAttributeName);
                // Ширина столбца "Фаза"
                attr.Value = ColumnAngle.Width.ToString();
                node.Attributes.Append(attr);
                root.AppendChild(node);
                // Saving needs the profile directory to exist; if it does not, or writing fails,
                // the error is caught and shown rather than thrown to the closing form.
                xmldoc.Save(fileName);
            } catch (Exception ex)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }
#endregion Реализация интерфейса ISettingsSupport

#region Обработчики событий

        /// <summary>
        /// выбор цвета
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Аргументы события едит-бокса</param>
        private void dataGridViewChanells_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on the color button column of a data row open the dialog.
            if (e.ColumnIndex == ColumnColor.Index && e.RowIndex >= 0)
            {
                DataGridViewRow selectedrow = dataGridViewChanells.Rows[e.RowIndex];
                VectorData selectedvector = selectedrow.Tag as VectorData;
                // Rows without a VectorData tag are ignored.
                if (selectedvector == null) return;
                // The dialog opens preset to the current pen color, so pressing OK without
                // changing it does nothing.
                colorDialog.Color = selectedvector.Pen.Color;
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    // On a real change, the vector gets a new solid brush and a new pen color, and
                    // the row's text is recolored to match.
                    if (selectedvector.Pen.Color != colorDialog.Color)
                    {
                        selectedvector.Brush = new SolidBrush(colorDialog.Color);
                        selectedvector.Pen.Color = colorDialog.Color;
                        selectedrow.DefaultCellStyle.ForeColor = colorDialog.Color;
                    }
                }
            }
        }
#endregion Обработчики событий

#region Код, автоматически созданный конструктором форм

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private DataGridView dataGridViewChanells;
        private ColorDialog colorDialog;

        private DataGridViewTextBoxColumn ColumnNo;
        private DataGridViewTextBoxColumn ColumnName;
        /// <summary>
        /// This combo column is the third in the AddRange call below, which gives it the index 2
        /// that GraphicNoColumnIndex hard-codes, so the two must stay in step if columns are
        /// reordered.
        /// </summary>
        private DataGridViewComboBoxColumn ColumnNoGraph;
        private DataGridViewTextBoxColumn ColumnValue;
        private DataGridViewTextBoxColumn ColumnAngle;
        private DataGridViewButtonColumn ColumnColor;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only on an explicit Dispose; the base
            // class handles the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VectorChannelsForm));
            dataGridViewChanells = new DataGridView();
            ColumnNo = new DataGridViewTextBoxColumn();
            ColumnName = new DataGridViewTextBoxColumn();
            ColumnNoGraph = new DataGridViewComboBoxColumn();
            ColumnValue = new DataGridViewTextBoxColumn();
            ColumnAngle = new DataGridViewTextBoxColumn();
            ColumnColor = new DataGridViewButtonColumn();
            colorDialog = new ColorDialog();
            ((ISupportInitialize)(dataGridViewChanells)).BeginInit();
            SuspendLayout();
            // 
            // dataGridViewChanells
            // 
            dataGridViewChanells.AllowUserToAddRows = false;
            dataGridViewChanells.AllowUserToDeleteRows = false;
            dataGridViewChanells.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewChanells.BackgroundColor = Color.White;
            dataGridViewChanells.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewChanells.Columns.AddRange(new DataGridViewColumn[] { ColumnNo, ColumnName, ColumnNoGraph, ColumnValue, ColumnAngle, ColumnColor });
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = Color.White;
            dataGridViewCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.False;
            dataGridViewChanells.DefaultCellStyle = dataGridViewCellStyle;
            resources.ApplyResources(dataGridViewChanells, "dataGridViewChanells");
            dataGridViewChanells.Name = "dataGridViewChanells";
            dataGridViewChanells.RowHeadersVisible = false;
            dataGridViewChanells.CellBeginEdit += dataGridViewChanells_CellBeginEdit;
            dataGridViewChanells.CellContentClick += dataGridViewChanells_CellContentClick;
            dataGridViewChanells.CellValueChanged += dataGridViewChanells_CellValueChanged;
            dataGridViewChanells.DataError += dataGridViewChanells_DataError;
            // 
            // ColumnNo
            // 
            resources.ApplyResources(ColumnNo, "ColumnNo");
            ColumnNo.Name = "ColumnNo";
            ColumnNo.ReadOnly = true;
            // 
            // ColumnName
            // 
            resources.ApplyResources(ColumnName, "ColumnName");
            ColumnName.Name = "ColumnName";
            ColumnName.ReadOnly = true;
            // 
            // ColumnNoGraph
            // 
            ColumnNoGraph.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(ColumnNoGraph, "ColumnNoGraph");
            ColumnNoGraph.Items.AddRange(new object[] { "(none)", "graphic #1", "graphic #2", "graphic #3", "graphic #4" });
            ColumnNoGraph.Name = "ColumnNoGraph";
            // 
            // ColumnValue
            // 
            resources.ApplyResources(ColumnValue, "ColumnValue");
            ColumnValue.Name = "ColumnValue";
            ColumnValue.ReadOnly = true;
            // 
            // ColumnAngle
            // 
            resources.ApplyResources(ColumnAngle, "ColumnAngle");
            ColumnAngle.Name = "ColumnAngle";
            ColumnAngle.ReadOnly = true;
            // 
            // ColumnColor
            // 
            resources.ApplyResources(ColumnColor, "ColumnColor");
            ColumnColor.Name = "ColumnColor";
            // 
            // VectorChannelsForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(dataGridViewChanells);
            DockAreas = (DockAreas.DockRight | DockAreas.DockBottom);
            Name = "VectorChannelsForm";
            FormClosing += VectorChannelsForm_FormClosing;
            ((ISupportInitialize)(dataGridViewChanells)).EndInit();
            ResumeLayout(false);
        }
#endregion Код, автоматически созданный конструктором форм
    }
}
