/*
 * Shows a dockable table of measurement vectors, one row per vector, with number, name, protection
 * name, magnitude, angle, assigned graph and a colour button. The Vectors setter rebuilds the rows
 * and keeps each vector in its row's Tag. UpdateVectorMeasures then looks up each vector's
 * magnitude and angle through GetVector in the two public measurement lists and writes them into
 * that row. Picking a graph in the combo column is detected against a snapshot taken in
 * CellBeginEdit and raises GraphicChanellParamChangedHandler. Form and column widths are saved to
 * an XML file in the settings profile on closing and reloaded by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARM.ARMGraph2;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.Common;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG2;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.ARM.Forms2 {
    public sealed partial class VectorChannelsForm2 : DockContent, ISettingsSupport, IFontSupport {
        #region Константы
        /// <summary>
        /// The settings XML has a root VectorsChannelsForm holding a Form element with the Width
        /// attribute and a ChanelGrid element with one width attribute per column; the file lives
        /// in the profile folder passed to the constructor.
        /// </summary>
        private const string SettingsFileName = "VectorsChannelsForm.xml";
        private const string RootTagName = "VectorsChannelsForm";
        private const string FormTagName = "Form";
        private const string FormWidthAttributeName = "Width"; // Ширина формы
        private const string ChanelGridTagName = "ChanelGrid";
        private const string NoWidthAttributeName = "NoWidth"; // Ширина колонки N
        private const string NameWidthAttributeName = "NameWidth"; // Ширина колонки Название
        private const string GraphicNoWidthAttributeName = "GraphicNoWidth"; // Ширина колонки номер графика
        private const string ValueWidthAttributeName = "ValueWidth"; // Ширина колонки с величиной
        private const string AngleWidthAttributeName = "AngleWidth"; // Ширина колонки с углом
        private const string ProtectWidthAttributeName = "ProtectWidth";

        /// <summary>
        /// Raised from CellValueChanged when the user picks a different graph for a row; the args
        /// carry the previous and new combo indexes and the row's vector.
        /// </summary>
        public event GraphicChanellParamChangedEventHandler GraphicChanellParamChangedHandler;
        #endregion
        #region Свойства
        public CzgConfig2 Config {
            get {
                return m_Config;
            }
            set {
                if (m_Config != value) {
                    m_Config = value;
                }
            }
        }

        // Установка списка векторов
        public List<VectorData2> Vectors {
            get {
                return m_Vectors;
            }
            // A null value is ignored and leaves the table untouched; otherwise both the list and
            // the grid are rebuilt from scratch.
            set {
                if (value != null) {
                    // While this is true CellValueChanged returns early, so filling rows raises no
                    // graph-change event; the finally block resets it even if adding a row throws.
                    InitVectors = true;
                    try {
                        m_Vectors.Clear();
                        dataGridViewChanells.Rows.Clear();

                        int number = 1;
                        // Hidden first, then shown as soon as any entry of value has a protection
                        // name, including entries skipped as duplicates below.
                        ColumnProtect.Visible = false;
                        foreach (VectorData2 vector in value) {
                            // An entry already in the list is skipped but number still advances,
                            // so for the input [A, B, A, C] the rows are numbered 1, 2 and 4.
                            // GraphicCount must already be set so the combo has an item for every
                            // Graph.ID in use, or the Items lookup below throws.
                            if (!m_Vectors.Contains(vector)) {
                                // Потом если нам понадобится менять порядок векторов
                                vector.VectorPosition = number;

                                m_Vectors.Add(vector);

                                // The row's Tag holds its vector; UpdateVectorMeasures finds
                                // rows by it. Graph.ID is
                                // used directly as the combo index, since index 0 is "no graph"
                                // and graphic N sits at index N.
                                int idx = dataGridViewChanells.Rows.Add(new object[]
                                                                            {
                                                                                number.ToString(), vector.Name, vector.ProtectName,
                                                                                "0.0", "0.0",
                                                                                vector.Graph == null
                                                                                    ? ColumnNoGraph.Items[0]
                                                                                    : ColumnNoGraph.Items[
                                                                                        vector.Graph.ID],
                                                                                "..."
                                                                            });

                                dataGridViewChanells.Rows[idx].Tag = vector;
                                // Row text colour follows the vector's pen; the colour button
                                // later changes both together.
                                dataGridViewChanells.Rows[idx].DefaultCellStyle.ForeColor = vector.Pen.Color;
                            }
                            if (!String.IsNullOrEmpty(vector.ProtectName)) {
                                ColumnProtect.Visible = true;
                            }
                            number++;
                        }
                    }
                    finally {
                        InitVectors = false;
                    }
                }
            }
        }

        public int GraphicCount {
            get {
                return m_GraphicCount;
            }
            // Rebuilds the combo list only when the count changes: item 0 means no graph and item
            // N means graph N, so a count of 3 gives items 0 to 3, matching the Graph.ID indexing
            // used in the Vectors setter.
            set {
                if (m_GraphicCount != value) {
                    m_GraphicCount = value;

                    ColumnNoGraph.Items.Clear();
                    ColumnNoGraph.Items.Add(Resources.Melrevio_ARM_VectNoGraph);

                    for (int i = 0; i < m_GraphicCount; i++) {
                        ColumnNoGraph.Items.Add(Resources.Melrevio_ARM_VectGraphNumber + Convert.ToString(i + 1));
                    }
                }
            }
        }

        public DataGridView DataGridViewChanells {
            get {
                return dataGridViewChanells;
            }
        }

        public DataGridViewTextBoxColumn AngleColumn {
            get {
                return ColumnAngle;
            }
        }

        public DataGridViewTextBoxColumn NameColumn {
            get {
                return ColumnName;
            }
        }

        public DataGridViewTextBoxColumn ValueColumn {
            get {
                return ColumnValue;
            }
        }

        public Font UserFont {
            get {
                return m_UserFont;
            }
            set {
                // The font is applied to the form at once as well as remembered.
                m_UserFont = value;
                this.Font = value;
            }
        }

        public string FormSettingsFileName {
            get {
                return m_FormSettingsFileName;
            }
            set {
                m_FormSettingsFileName = value;
            }
        }
        #endregion
        #region Поля объекта
        /// <summary>
        /// Text of each row's graph cell, by row index, taken when an edit begins; CellValueChanged
        /// reads the entry at the edited row to learn the choice made before the edit.
        /// </summary>
        private readonly List<string> SavedGraphicIDs = new List<string>();

        /// <summary>
        /// True only while the Vectors setter is filling the grid.
        /// </summary>
        private bool InitVectors;

        // Векторы
        private readonly List<VectorData2> m_Vectors = new List<VectorData2>();

        // Конфиг от файла
        private CzgConfig2 m_Config;

        private int m_GraphicCount;

        // Имя файла настроек для SYBENOR 3
        private string m_FormSettingsFileName = String.Empty;

        // Последний выбранный пользователем шрифт
        private Font m_UserFont;

        /// <summary>
        /// GetVector reads Input vectors from analogueInputsList and ProtectVector vectors from
        /// protectMeasuresList, both indexed by VectorID; these must be filled before
        /// UpdateVectorMeasures is called.
        /// </summary>
        public List<AnalogueInputData> analogueInputsList = new List<AnalogueInputData>();
        public List<AnalogueInputData> protectMeasuresList = new List<AnalogueInputData>();
        #endregion
        #region Конструктор
        /// <summary>
        /// settingsprofile is the folder of the settings file. Loading runs after
        /// InitializeComponent so saved widths override the designer's, and TabText copies the
        /// caption applied from resources so the dock tab shows it.
        /// </summary>
        public VectorChannelsForm2(string settingsprofile) {
            InitializeComponent();

            // Путь к файлу настроек
            m_FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;

            // Восстановим размеры стобиков
            (this as ISettingsSupport).LoadSettings(m_FormSettingsFileName);
            this.TabText = this.Text;
        }
        #endregion
        #region Обработчики событий
        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        private void OnGraphicChanellParamChanged(GraphicChanellParamChangedEventArgs e) {
            if (GraphicChanellParamChangedHandler != null) {
                GraphicChanellParamChangedHandler(this, e);
            }
        }
        #endregion
        #region Публичные/внутренние методы
        /// <summary>
        /// Call after the measurement lists change. For a vector with a graph, the graph's
        /// BaseAngle becomes the angle of U1 minus the angle of U2, each taken as 0 when unset, and
        /// the angle shown for that vector is measured from it.
        /// </summary>
        public void UpdateVectorMeasures() {
            // Each vector's row is found by its Tag, so values stay in the right rows after
            // sorting by another column.
            for (int i = 0; i < m_Vectors.Count; i++) {
                if (m_Vectors[i] != null) {
                    // Falls back to the vector's list position i when no row carries it in its
                    // Tag.
                    int rowIdx = FindVectorRow(m_Vectors[i], i);
                    double U1angle = 0;
                    double U2angle = 0;

                    if (m_Vectors[i].Graph != null) {
                        if (m_Vectors[i].Graph.U1 != null) {
                            U1angle = m_Vectors[i].Graph.GetVector(m_Vectors[i].Graph.U1).Angle;
                        }

                        if (m_Vectors[i].Graph.U2 != null) {
                            U2angle = m_Vectors[i].Graph.GetVector(m_Vectors[i].Graph.U2).Angle;
                        }

                        // Инвертируем знак
                        m_Vectors[i].Graph.BaseAngle = U1angle - U2angle;
                    }

                    // Обновляем значения в таблице
                    if ((dataGridViewChanells.Rows.Count > rowIdx)) {
                        // Magnitude with five decimals, so 57.735 is shown as 57.73500.
                        dataGridViewChanells.Rows[rowIdx].Cells[ColumnValue.Index].Value =
                            $"{GetVector(m_Vectors[i]).Value:F5}";
                    }
                    else {
                        // When the row index lies beyond the grid nothing is written and the
                        // current row count is shown in an info message instead.
                        Melrevio.Common.Common.ShowInfo($"dataGridViewChanells.Rows.Count = {dataGridViewChanells.Rows.Count}");
                    }

                    double graphicBaseAngle = m_Vectors[i].Graph != null ? m_Vectors[i].Graph.BaseAngle : 0;
                    // Worked example: a vector angle of 30 with a base of 250 gives -220, which
                    // the steps below turn into 140; an angle of 350 with base 0 becomes -10. For
                    // differences between -360 and 360 the result ends in [-180, 180).
                    double angle = GetVector(m_Vectors[i]).Angle - graphicBaseAngle;

                    if (angle < 0.0) {
                        angle = angle + 360.0;
                    }

                    if (angle >= 180.0) {
                        angle = -360.0 + angle;
                    }

                    // Residues under a hundredth of a degree are set to exactly zero so a vector
                    // at its own reference reads as zero.
                    if (Math.Abs(angle) < 0.01) {
                        angle = 0;
                    }

                    if ((dataGridViewChanells.Rows.Count > rowIdx)) {
                        dataGridViewChanells.Rows[rowIdx].Cells[ColumnAngle.Index].Value = $"{angle:F2}";
                    }
                }
            }
        }

        /// <summary>
        /// Scans rows for the one whose Tag is this very object by reference. The fallback, the
        /// vector's position in m_Vectors, matches its row only while the grid keeps the order in
        /// which the rows were loaded.
        /// </summary>
        private int FindVectorRow(VectorData2 vector, int fallback) {
            foreach (DataGridViewRow row in dataGridViewChanells.Rows) {
                if (ReferenceEquals(row.Tag, vector)) {
                    return row.Index;
                }
            }
            return fallback;
        }

        /// <summary>
        /// Returns a fresh AnalogueInputData when VectorID is not below the two lists' combined
        /// size, is beyond the list for its own type, or the type is neither case. With 4 inputs
        /// and 2 protect measures, an Input vector with VectorID 5 passes the first test but fails
        /// 4 &gt; 5 and gets the fresh object.
        /// </summary>
        public AnalogueInputData GetVector(VectorData2 index) {
            AnalogueInputData retval = new AnalogueInputData();

            if (index.VectorID < analogueInputsList.Count + protectMeasuresList.Count) {
                switch (index.VectorType) {
                    case MeasureVectorType.Input:
                    if (analogueInputsList.Count > index.VectorID) {
                        retval = analogueInputsList[index.VectorID];
                    }
                    break;
                    case MeasureVectorType.ProtectVector:
                    if(protectMeasuresList.Count > index.VectorID) {
                        retval = protectMeasuresList[index.VectorID];
                    }
                    break;
                }

                // An infinite value is reported as 0; NaN passes through unchanged.
                if (Double.IsInfinity(retval.Value)) {
                    retval.Value = 0;
                }
            }

            return retval;
        }
        #endregion

        #region Закрытые методы и обработчики событий объекта
        private void dataGridViewChanells_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            // Acts only on edits of the graph column in a real row, and never while the Vectors
            // setter is loading.
            if ((InitVectors) || (e.RowIndex < 0) || (e.ColumnIndex != ColumnNoGraph.Index)) {
                return;
            }

            DataGridViewRow row = dataGridViewChanells.Rows[e.RowIndex];
            VectorData2 vector = row.Tag as VectorData2;

            // lastGraphNum is the newly chosen index and currGraphNum the one saved before the
            // edit; they are passed in that order, so the args' LastGraphicID gets the old index
            // and NewGraphicID the new one.
            int lastGraphNum = ColumnNoGraph.Items.IndexOf(row.Cells[ColumnNoGraph.Index].Value);
            int currGraphNum = ColumnNoGraph.Items.IndexOf(SavedGraphicIDs[e.RowIndex]);

            // Re-selecting the same graph raises nothing.
            if (currGraphNum != lastGraphNum) {
                OnGraphicChanellParamChanged(new GraphicChanellParamChangedEventArgs(currGraphNum, lastGraphNum,
                                                                                     vector));
            }
        }

        private void dataGridViewChanells_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
            // The snapshot is retaken at the start of every cell edit, before the combo value
            // changes; every row's graph cell is read, so each must hold a value.
            SavedGraphicIDs.Clear();
            for (int i = 0; i < dataGridViewChanells.Rows.Count; i++) {
                SavedGraphicIDs.Add(dataGridViewChanells.Rows[i].Cells[ColumnNoGraph.Index].Value.ToString());
            }
        }

        private void VectorChannelsForm_FormClosing(object sender, FormClosingEventArgs e) {
            (this as ISettingsSupport).SaveSettings(m_FormSettingsFileName);
            e.Cancel = true;
        }

        void ISettingsSupport.LoadSettings(string fileName) {
            // A missing file leaves the designer widths. Only the first Form and ChanelGrid
            // elements are read and each attribute is optional; non-numeric text makes
            // Convert.ToInt32 throw, the catch shows an error, and widths applied before that
            // point stay.
            if (!File.Exists(fileName)) {
                return;
            }

            XmlDocument xmlDoc = new XmlDocument();
            try {
                xmlDoc.Load(fileName);

                XmlElement rootElement = xmlDoc.DocumentElement;
                if (rootElement != null) {
                    XmlNode node;

                    node = rootElement.GetElementsByTagName(FormTagName).Item(0);
                    if ((node != null) && (node.Attributes != null) && (node.Attributes[FormWidthAttributeName] != null)) {
                        Width = Convert.ToInt32(node.Attributes[FormWidthAttributeName].Value);
                    }

                    node = rootElement.GetElementsByTagName(ChanelGridTagName).Item(0);
                    if ((node != null) && (node.Attributes != null)) {
                        if (node.Attributes[NoWidthAttributeName] != null) {
                            ColumnNo.Width = Convert.ToInt32(node.Attributes[NoWidthAttributeName].Value);
                        }

                        if (node.Attributes[NameWidthAttributeName] != null) {
                            ColumnName.Width = Convert.ToInt32(node.Attributes[NameWidthAttributeName].Value);
                        }

                        if (node.Attributes[GraphicNoWidthAttributeName] != null) {
                            ColumnNoGraph.Width = Convert.ToInt32(node.Attributes[GraphicNoWidthAttributeName].Value);
                        }

                        if (node.Attributes[ValueWidthAttributeName] != null) {
                            ColumnValue.Width = Convert.ToInt32(node.Attributes[ValueWidthAttributeName].Value);
                        }

                        if (node.Attributes[AngleWidthAttributeName] != null) {
                            ColumnAngle.Width = Convert.ToInt32(node.Attributes[AngleWidthAttributeName].Value);
                        }

                        if (node.Attributes[ProtectWidthAttributeName] != null) {
                            ColumnProtect.Width = Convert.ToInt32(node.Attributes[ProtectWidthAttributeName].Value);
                        }
                    }
                }
            }
            catch (Exception exc) {
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, exc);
            }
        }

        void ISettingsSupport.SaveSettings(string fileName) {
            // Builds the whole document anew and overwrites the file; any failure, such as a
            // missing folder, is shown as an error rather than thrown.
            XmlDocument xmlDoc = new XmlDocument();

            try {
                // Записываем стандартную информацию в xml заголовок
                xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null));

                // Создадим корневой элемент
                XmlElement rootElement = xmlDoc.CreateElement(RootTagName);
                xmlDoc.AppendChild(rootElement);

                XmlNode node;
                XmlAttribute attribute;

                // Параметры формы
                node = xmlDoc.CreateElement(FormTagName);

                attribute = xmlDoc.CreateAttribute(FormWidthAttributeName);
                attribute.Value = Width.ToString();
                if (node.Attributes != null) {
                    node.Attributes.Append(attribute);
                }

                rootElement.AppendChild(node);

                // Параметры списка сигналов графика
                node = xmlDoc.CreateElement(ChanelGridTagName);
                attribute = xmlDoc.CreateAttribute(NoWidthAttributeName);
                attribute.Value = ColumnNo.Width.ToString();
                if (node.Attributes != null) {
                    node.Attributes.Append(attribute);
                }

                attribute = xmlDoc.CreateAttribute(NameWidthAttributeName);
                attribute.Value = ColumnName.Width.ToString();
                if (node.Attributes != null) {
                    node.Attributes.Append(attribute);
                }

                attribute = xmlDoc.CreateAttribute(ProtectWidthAttributeName);
                attribute.Value = ColumnProtect.Width.ToString();
                if (node.Attributes != null) {
                    node.Attributes.Append(attribute);
                }

                attribute = xmlDoc.CreateAttribute(GraphicNoWidthAttributeName);
                attribute.Value = ColumnNoGraph.Width.ToString();
                if (node.Attributes != null) {
                    node.Attributes.Append(attribute);
                }

                attribute = xmlDoc.CreateAttribute(ValueWidthAttributeName);
                attribute.Value = ColumnValue.Width.ToString();
                if (node.Attributes != null) {
                    node.Attributes.Append(attribute);
                }

                attribute = xmlDoc.CreateAttribute(AngleWidthAttributeName);
                attribute.Value = ColumnAngle.Width.ToString();
                if (node.Attributes != null) {
                    node.Attributes.Append(attribute);
                }

                rootElement.AppendChild(node);

                xmlDoc.Save(fileName);
            }
            catch (Exception exc) {
                Melrevio.Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, exc);
            }
        }

        private void dataGridViewChanells_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            // Only button clicks in the colour column of a real row with a vector act. The dialog
            // opens at the pen's colour; on OK with a different colour the vector gets a new
            // brush, the pen and row text take the colour, so all three stay matched. Cancel or
            // the same colour changes nothing.
            if ((e.ColumnIndex == ColumnColor.Index) && (e.RowIndex >= 0)) {
                DataGridViewRow row = dataGridViewChanells.Rows[e.RowIndex];
                VectorData2 vector = row.Tag as VectorData2;
                if (vector == null) { return; }

                colorDialog.Color = vector.Pen.Color;
                if ((colorDialog.ShowDialog() == DialogResult.OK) && (vector.Pen.Color != colorDialog.Color)) {
                    vector.Brush = new SolidBrush(colorDialog.Color);
                    vector.Pen.Color = colorDialog.Color;
                    row.DefaultCellStyle.ForeColor = colorDialog.Color;
                }
            }
        }
        #endregion

        private void dataGridViewChanells_SortCompare(object sender, DataGridViewSortCompareEventArgs e) {
            // Compares the number column as integers so 10 sorts after 9 rather than between 1 and
            // 2 as text would; other columns and non-integer text fall to the grid's own
            // comparison because Handled stays false.
            if ((e.Column == ColumnNo) && int.TryParse(e.CellValue1.ToString(), out int left)
                && int.TryParse(e.CellValue2.ToString(), out int right)) {
                if (left < right) {
                    e.SortResult = -1;
                }
                else {
                    if (left > right) {
                        e.SortResult = 1;
                    }
                    else {
                        e.SortResult = 0;
                    }
                }

                e.Handled = true;
            }
        }

        private void dataGridViewChanells_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            // Empty protection cells get the control background so they stand apart from the
            // LightGray default cells; the style is set on the cell itself and stays after
            // formatting.
            if (e.ColumnIndex == ColumnProtect.Index && (e.Value == null || string.IsNullOrEmpty(e.Value.ToString()))) {
                dataGridViewChanells[e.ColumnIndex, e.RowIndex].Style.BackColor = SystemColors.Control;
            }
        }

        #region public class GraphicChanellParamChangedEventArgs (класс параметров события GraphicChanellParamChanged)
        // Класс параметров события GraphicChanellParamChanged
        public class GraphicChanellParamChangedEventArgs : EventArgs {
            /// <summary>
            /// Both IDs are combo indexes: 0 means no graph and N means graph N.
            /// </summary>
            public int LastGraphicID;
            public int NewGraphicID;
            public VectorData2 Vector;

            public GraphicChanellParamChangedEventArgs(int lastgraphicid, int newgraphicid, VectorData2 vector) {
                this.LastGraphicID = lastgraphicid;
                this.NewGraphicID = newgraphicid;
                this.Vector = vector;
            }
        }
        #endregion

        public delegate void GraphicChanellParamChangedEventHandler(object sender, GraphicChanellParamChangedEventArgs e);
    }
}
