/*
 * Shows the analogue measurement vectors of a terminal configuration in an owner-drawn list, one
 * row per displayed vector, and refreshes the numbers from memory reads that arrive through
 * ISubscriber.Handle. InitializeConfig builds the rows, splits the vector area into read requests
 * and registers them with the terminal's memory reader. Handle assembles the replies into one byte
 * buffer and, once every request has answered, passes a copy to Handle_4_0_0_0 or Handle_4_0_2_0
 * according to the configuration's CZG version. Those handlers decode raw X/Y pairs and average
 * records, scale them into primary, secondary and relative values, angle and frequency, write them
 * into the row cells, and then rewrite every angle relative to the base vector. The Filtered and
 * AllShow properties rebuild or extend the rows while keeping the base vector on the same vector
 * object, and the mouse and selection handlers let a right click choose the base vector without
 * losing the user's selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Drawing;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.UUtils;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.ARM.Classes;
using Melrevio.CZGLib.LZG;
using Melrevio.ARM.Forms;
using Melrevio.ARMLib.Debug;
using Melrevio.ARM.FormsBaseClasses;

namespace Melrevio.ARM
{
    /// <summary>
    /// Аналоговые величины
    /// </summary>
    public partial class AnalogueMeasuresForm : AnalogueMeasuresFormBase, ISettingsSupport, ITerminalSupport, IToolStripMenuSupport, ISubscriber, IFontSupport
    {
        // Индекс базового вектора
        int _baseVectorIndex = -1;

        /// <summary>
        /// True while only the vectors in SelectedVectors are listed; set through Filtered and read
        /// by both packet handlers to skip vectors that are not selected.
        /// </summary>
        bool m_Filtered;

        // Шрифт пользователя
        Font m_UserFont;

        /// <summary>
        /// Terminal whose Config81 supplies the vectors and whose memory reader delivers the data;
        /// it stays null until Term is assigned, and the property setters check for that before
        /// rebuilding rows.
        /// </summary>
        Terminal m_Terminal;
        /// <summary>
        /// Number of decimal places used by the F format strings for the scaled values; the digit
        /// buttons keep it between 1 and 7, and LoadSettings can replace this default of 4 from the
        /// settings file.
        /// </summary>
        int m_Digits = 4;
        /// <summary>
        /// Backing value for AllShow; when true, vectors with ARMVisible false are listed as well,
        /// while average vectors still never get a row of their own.
        /// </summary>
        bool m_AllShow;
        /// <summary>
        /// Row currently painted as the base vector, kept in step by BaseVectorIndex and by the
        /// right-click branch of MouseDown; the left-click branch skips this row when it resets row
        /// colours.
        /// </summary>
        ListViewItem m_BaseItem;
        /// <summary>
        /// Set by a right click and cleared by a left click; while it is set, further right clicks
        /// do not copy the list's selection into m_SelectedItems again.
        /// </summary>
        bool m_BaseSelected;
        /// <summary>
        /// Whether Ctrl was held at the last key event in the list; a left click without it clears
        /// the whole selection and the row colours.
        /// </summary>
        bool m_CtrlKey;
        /// <summary>
        /// Font the list had when filtering was last switched on; switching filtering off assigns
        /// it back to the list.
        /// </summary>
        Font m_ListFont;
        #region Выбранные колонки

        // Имя файла настроек формы
        string m_FormSettingsFileName = string.Empty;

        List<int> m_SelectedColumns = new List<int>();
        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор формы
        /// </summary>
        public AnalogueMeasuresForm(string settingsprofile)
        {
            // The controls must exist before LoadSettings reads column widths and sets toolbar
            // buttons, so this call comes before the settings are loaded.
            InitializeComponent();
            // Загружаем настройки
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            (this as ISettingsSupport).LoadSettings(FormSettingsFileName);
            // Инициализируем форму
            InitializeForm();
            // Overrides the designer display style of the RC button; the Load handler assigns the
            // same style again.
            toolStripButtonUseRC.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // Turns on double buffering for the owner-drawn list, which the packet handlers and
            // the hover handler redraw in full.
            Common.SetControlDoubleBuffered.SetDoubleBufferedValue(this.listViewMeasures, true);
            TabText = Properties.Resources.AnalogueMeasuresForm2_InitializeComponent_Аналоговые_величины;
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Флаг отображения детальной информации
        /// </summary>
        public bool Filtered
        {
            get
            {
                return m_Filtered;
            }
            set
            {
                // The setter rebuilds the rows on every assignment, even when the value is
                // unchanged.
                m_Filtered = value;
                // The show-all button is only enabled while the list is not filtered.
                toolStripButtonAllShow.Enabled = !m_Filtered;

                // The base vector is remembered by its Tag object rather than its row number,
                // because the rebuild below clears and refills the rows and the row numbers
                // change.
                CZGVector _baseVector = null;
                // An index of -1 or one beyond the last row leaves _baseVector null, so no base
                // row is looked up after the rebuild.
                if (BaseVectorIndex < listViewMeasures.Items.Count && BaseVectorIndex >= 0)
                {
                    _baseVector = (CZGVector)listViewMeasures.Items[BaseVectorIndex].Tag;
                }

                if (m_Filtered)
                {
                    // Filtered mode lists each vector of Config81 that is contained in
                    // SelectedVectors, in VectorList order; this test does not exclude average
                    // vectors.
                    listViewMeasures.Items.Clear();
                    int _vectorInListNum = 1;
                    foreach (CZGVector _vector in m_Terminal.Config81.VectorList)
                    {
                        if (SelectedVectors.Contains(_vector))
                        {
                            // Row text is the 1-based vector number, the name parameter and the
                            // unit; e.g. a vector with Index 2, name Ua and unit V gives "3.Ua,
                            // V".
                            ListViewItem newItem = listViewMeasures.Items.Add(string.Format("{0}, {1}", (_vector.Index + 1) + "." + _vector.Name_Param.Value, _vector.MeasurandUnit.Name));
                            string zeroValue = string.Format("0{0}0", System.Windows.Forms.Application.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                            // Six subitems fill columns 1 to 6, so the handlers can write
                            // SubItems[1] to SubItems[6] of any row built here.
                            newItem.SubItems.Add(zeroValue);
                            newItem.SubItems.Add(zeroValue);
                            newItem.SubItems.Add(zeroValue);
                            newItem.SubItems.Add(zeroValue);
                            newItem.SubItems.Add(zeroValue);
                            newItem.SubItems.Add(zeroValue);
                            // Per-subitem colours must be on for the green frequency cell set on
                            // the next line to be drawn in its own colour.
                            newItem.UseItemStyleForSubItems = false;
                            newItem.SubItems[5].ForeColor = Color.Green;
                            // The Tag links the row to its vector; base-vector relocation and the
                            // cosine check in the angle pass read it.
                            newItem.Tag = _vector;
                            _vectorInListNum++;
                        }
                    }
                    // Saved when filtering starts; switching filtering off assigns this font back,
                    // so font changes made with the buttons while filtered are dropped.
                    m_ListFont = listViewMeasures.Font;
                }
                else
                {
                    listViewMeasures.Font = m_ListFont;
                    // Unfiltered mode rebuilds through ShowDefaultVectors, which lists the
                    // ARMVisible vectors, or every non-average vector when m_AllShow is set.
                    listViewMeasures.Items.Clear();
                    // Without a terminal or a configuration the list is left empty.
                    if (m_Terminal != null && m_Terminal.Config != null)
                        ShowDefaultVectors(m_Terminal.Config81);
                    if (m_AllShow)
                        AllShow = true;
                }
                // Looks for the row whose Tag is the same vector object; if that vector is no
                // longer listed, row 0 becomes the base.
                if (_baseVector != null)
                {
                    var item =
                        listViewMeasures.Items.Cast<ListViewItem>().FirstOrDefault(itm => itm.Tag == _baseVector);
                    BaseVectorIndex = item != null ? item.Index : 0;
                }
            }
        }

        /// <summary>
        /// Отображать все векторы
        /// </summary>
        public bool AllShow
        {
            get
            {
                return m_AllShow;
            }
            set
            {
                // Only a real change does anything, so assigning the current value neither adds
                // nor removes rows.
                if (m_AllShow != value)
                {
                    m_AllShow = value;
                    // Without a loaded configuration only the flag is stored; the rows are built
                    // from it later by ShowDefaultVectors.
                    if (m_Terminal != null && m_Terminal.Config != null)
                    {
                        CZGVector _baseVector = null;
                        // The base vector is captured by its Tag before rows are inserted or
                        // removed, because both shift the row numbers.
                        if (BaseVectorIndex < listViewMeasures.Items.Count && BaseVectorIndex >= 0)
                        {
                            _baseVector = (CZGVector)listViewMeasures.Items[BaseVectorIndex].Tag;
                        }

                        if (m_AllShow)
                        {
                            int _vectorInListNum = listViewMeasures.Items.Count + 1;
                            foreach (CZGVector _vector in m_Terminal.Config81.VectorList)
                            {
                                // Visible vectors are already in the list, and average vectors
                                // never get a row, so only hidden non-average vectors are added
                                // here.
                                if (!_vector.ARMVisible && !(_vector is CZGAverageVector))
                                {
                                    // Inserts at the vector's own Index when that lies inside the
                                    // list, otherwise appends; e.g. with rows for vectors 0, 1 and
                                    // 3, hidden vector 2 goes to row 2, before vector 3, while a
                                    // hidden vector with Index 7 is appended at the end.
                                    ListViewItem newItem = (_vector.Index < listViewMeasures.Items.Count) ? listViewMeasures.Items.Insert(_vector.Index, string.Format("{0}.{1}, {2}", _vector.Index + 1, _vector.Name_Param.Value, _vector.MeasurandUnit.Name)) : listViewMeasures.Items.Add(string.Format("{0}.{1}, {2}", _vector.Index + 1, _vector.Name_Param.Value, _vector.MeasurandUnit.Name));
                                    string zeroValue = string.Format("0{0}0", System.Windows.Forms.Application.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                    newItem.SubItems.Add(zeroValue);
                                    newItem.SubItems.Add(zeroValue);
                                    newItem.SubItems.Add(zeroValue);
                                    newItem.SubItems.Add(zeroValue);
                                    newItem.SubItems.Add(zeroValue);
                                    newItem.SubItems.Add(zeroValue);
                                    newItem.UseItemStyleForSubItems = false;
                                    // The frequency cell is green for inserted rows too, matching
                                    // rows built by ShowDefaultVectors.
                                    newItem.SubItems[5].ForeColor = Color.Green;
                                    newItem.Tag = _vector;
                                    _vectorInListNum++;
                                }
                            }
                        }
                        else
                        {
                            // The index advances only when nothing is removed, because RemoveAt
                            // shifts the next row into position i.
                            for (int i = 0; i < listViewMeasures.Items.Count;)
                            {
                                // Removes rows whose vector has ARMVisible false; rows whose Tag
                                // is not a CZGVector are kept.
                                if (listViewMeasures.Items[i].Tag is CZGVector && !(listViewMeasures.Items[i].Tag as CZGVector).ARMVisible)
                                    listViewMeasures.Items.RemoveAt(i);
                                else
                                    i++;
                            }
                            // Pulls the stored index back into the shortened list before the base
                            // vector is looked up again below.
                            if (BaseVectorIndex >= listViewMeasures.Items.Count && listViewMeasures.Items.Count > 0)
                                BaseVectorIndex = 0;
                        }
                        // The base moves to the row still holding the same vector object, or to
                        // row 0 if that vector's row was removed.
                        if (_baseVector != null)
                        {
                            var _baseitem =
                                listViewMeasures.Items.Cast<ListViewItem>().FirstOrDefault(itm => itm.Tag == _baseVector);
                            BaseVectorIndex = _baseitem != null ? _baseitem.Index : 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Индекс базового вектора
        /// </summary>
        public int BaseVectorIndex
        {
            get
            {
                return _baseVectorIndex;
            }
            set
            {
                // The setter also runs when the stored index lies beyond the current rows, as
                // after rows were removed, so a stale index is reset even when the same value is
                // assigned again.
                if (_baseVectorIndex != value || _baseVectorIndex >= listViewMeasures.Items.Count)
                {
                    // The old base row gets its normal colours back only if it still exists in the
                    // list.
                    if (_baseVectorIndex >= 0 && listViewMeasures.Items.Count > _baseVectorIndex)
                    {
                        ResetBaseVectorStyle(listViewMeasures.Items[_baseVectorIndex]);
                    }
                    _baseVectorIndex = value;
                    // Values past the end become -1; e.g. with 3 rows, assigning 5 stores -1 and
                    // shows the no-base-vector status text. Negative values are stored as given
                    // and also mean there is no base row.
                    if (_baseVectorIndex >= listViewMeasures.Items.Count)
                    {
                        _baseVectorIndex = -1;
                    }
                    if (_baseVectorIndex >= 0)
                    {
                        SetBaseVectorStyle(listViewMeasures.Items[_baseVectorIndex]);
                        // Status text is the base-vector resource prefix followed by the base
                        // row's label.
                        toolStripStatusLabel.Text = Common.Properties.Resources.Melrevio_ARM_BaseVector + listViewMeasures.Items[_baseVectorIndex].Text;
                        m_BaseItem = listViewMeasures.Items[_baseVectorIndex];
                    }
                    else
                    {
                        toolStripStatusLabel.Text = Common.Properties.Resources.Melrevio_ARM_BaseVectorNo;
                        m_BaseItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Red background and yellow text mark the base row; UseItemStyleForSubItems makes every
        /// cell take the item colours, covering the coloured frequency cell.
        /// </summary>
        private void SetBaseVectorStyle(ListViewItem item)
        {
            item.BackColor = Color.Red;
            item.ForeColor = Color.Yellow;
            item.UseItemStyleForSubItems = true;
        }

        /// <summary>
        /// Resets the row to the list colours and turns per-subitem styling back on, so cell
        /// colours such as the frequency colour apply again.
        /// </summary>
        private void ResetBaseVectorStyle(ListViewItem item)
        {
            item.BackColor = listViewMeasures.BackColor;
            item.ForeColor = listViewMeasures.ForeColor;
            item.UseItemStyleForSubItems = false;
        }

        /// <summary>
        /// Элементы меню Панели Инструментов формы, при нажатии на которые будет восстанавливаться окно
        /// </summary>
        public ToolStripItemCollection ToolStripItems
        {
            get
            {
                return this.toolStripAnMeas.Items;
            }
        }

        /// <summary>
        /// Элементы панели инструментов
        /// </summary>
        public ToolStripItem[] FormToolStripItems
        {
            get
            {
                // Returns the toolbar buttons and separators in a fixed order that differs from
                // their order on the toolbar; the save-measures button is not part of this array.
                return new ToolStripItem[] {    toolStripButtonAllShow,
                                                toolStripButtonDecrDig,
                                                toolStripButtonIncrDig,
                                                toolStripButtonUseRC,
                                                toolStripButtonShowSelected,
                                                toolStripButtonIncFont,
                                                toolStripButtonDecFont,
                                                toolStripButtonSelColumns,
                                                toolStripSeparator1,
                                                toolStripSeparator2};
            }
        }

        /// <summary>
        /// Шрифт для контрола внутри формы
        /// </summary>
        public Font UserFont
        {
            get
            {
                return m_UserFont;
            }
            set
            {
                // Assigning a user font also changes the form's Font.
                m_UserFont = value;
                Font = value;
            }
        }

        /// <summary>
        /// Файл настроек, связанный с окном
        /// </summary>
        public string FormSettingsFileName
        {
            get
            {
                return m_FormSettingsFileName;
            }
            set
            {
                m_FormSettingsFileName = value;
            }
        }

        /// <summary>
        /// Объект Терминал для окна
        /// </summary>
        public Terminal Term
        {
            get
            {
                return m_Terminal;
            }
            set
            {
                // Only a different terminal triggers a rebuild; assigning null stores it but keeps
                // the current rows and read requests.
                if (m_Terminal != value)
                {
                    m_Terminal = value;
                    if (m_Terminal != null)
                    {
                        // Rows and memory read requests are built from the new terminal's
                        // Config81.
                        InitializeConfig(m_Terminal, m_Terminal.Config81);
                    }
                }
            }
        }

        /// <summary>
        /// Панель инструментов формы
        /// </summary>
        public ToolStrip FormToolStrip
        {
            get
            {
                return toolStripAnMeas;
            }
        }

        #endregion


        /// <summary>
        /// Событие, возникающее при нажатии/отжатии кнопок вдоль всего приложения
        /// </summary>
        public event FormToolStateChangeEventHandler FormToolStateChangeHandler;

        /// <summary>
        /// Вызывает детектирование события нажатия/отжатия кнопок вдоль всего приложения
        /// </summary>
        /// <param name="e"></param>
        public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
        {
            // The event is raised only when at least one handler is attached.
            if (FormToolStateChangeHandler != null)
                FormToolStateChangeHandler(this, e);
        }

        #region Методы обработки пакетов команд

        /// <summary>
        /// Заполнение колонок вектора
        /// </summary>
        /// <param name="config">Конфигурация</param>
        private void ShowDefaultVectors(CZGConfig config)
        {
            // A null configuration is rejected with an ARMException instead of leaving an empty
            // list.
            if (config == null)
            {
                throw new ARMException("Configuration argument can not be null.");
            }

            int _vectorInListNum = 1;
            foreach (CZGVector _vector in config.VectorList)
            {
                // Average vectors never get a row; other vectors are listed when ARMVisible is set
                // or when show-all is on.
                if (!(_vector is CZGAverageVector) && (_vector.ARMVisible || m_AllShow))
                {
                    ListViewItem newItem = listViewMeasures.Items.Add(string.Format("{0}, {1}", _vector.Index + 1 + "." + _vector.Name_Param.Value, _vector.MeasurandUnit.Name));
                    string zeroValue = string.Format("0{0}0", System.Windows.Forms.Application.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    newItem.SubItems.Add(zeroValue);
                    newItem.SubItems.Add(zeroValue);
                    newItem.SubItems.Add(zeroValue);
                    newItem.SubItems.Add(zeroValue);
                    newItem.SubItems.Add(zeroValue);
                    newItem.SubItems.Add(zeroValue);
                    newItem.UseItemStyleForSubItems = false;
                    newItem.SubItems[5].ForeColor = Color.Green;
                    newItem.Tag = _vector;
                    _vectorInListNum++;
                    // Each listed vector is also appended to SelectedVectors, the list the
                    // select-vectors dialog starts from and the Filtered setter tests against.
                    SelectedVectors.Add(_vector);
                }
            }
        }

        #endregion

        #region Методы

        /// <summary>
        /// Инициализация формы
        /// </summary>
        private void InitializeForm()
        {
            // When the settings file supplied no column list, all seven columns 0 to 6 are made
            // visible.
            if (SelectedColumns.Count <= 0)
            {
                SelectedColumns.Add(0);
                SelectedColumns.Add(1);
                SelectedColumns.Add(2);
                SelectedColumns.Add(3);
                SelectedColumns.Add(4);
                SelectedColumns.Add(5);
                SelectedColumns.Add(6);
            }
            // Passing true skips the column auto-resize, which the digit buttons request after a
            // change.
            ValidateDigitsButtons(true);
        }

        /// <summary>
        /// Обработка обычного пакета обработчика векторов
        /// </summary>
        /// <param name="config">Конфигурация</param>
        /// <param name="data">Данные</param>
        private void Handle_4_0_0_0(CZGConfig config, List<byte> data)
        {
            // ReadData walks the buffer in VectorList order: 4 bytes for each vector that is
            // neither virtual nor average, 12 bytes for each average vector, and nothing for
            // virtual vectors, which reuse their source vector's bytes.
            int ReadData = 0;
            // VectorIndex is the row filled next; average vectors do not advance it because they
            // write into their source vector's row.
            int VectorIndex = 0;
            foreach (CZGVector _vector in config.VectorList)
            {
                ADC_XY _vectorPrimary = new ADC_XY(0, 0);
                ADC_NTTUU _vectorAverage = new ADC_NTTUU(0, 0, 0, 0);
                double Amplitude = 0, Angle = 0;
                CZGVirtualVector vvVector = _vector as CZGVirtualVector;
                if ((vvVector == null) && !(_vector is CZGAverageVector))
                {
                    // Two 16-bit values at the current offset are reinterpreted as signed X and Y,
                    // e.g. 0xFFFF becomes -1, before amplitude and angle are derived from them.
                    _vectorPrimary = new ADC_XY((short)Utils.ByteArrayToUShort(data, ReadData), (short)Utils.ByteArrayToUShort(data, ReadData + 2));
                    ReadData += 4;
                    //Рассчитываем амплитуду и угол
                    Amplitude = Common.Common.GetAmplitude(_vectorPrimary.X, _vectorPrimary.Y);
                    Angle = Common.Common.GetAngleAmplitude(_vectorPrimary.X, _vectorPrimary.Y);
                }
                else if (vvVector != null)
                {
                    // CalcXYIndex locates the source vector's X/Y pair in the same buffer, so a
                    // virtual vector shows its source's raw signal under its own scaling.
                    _vectorPrimary = new ADC_XY((short)Utils.ByteArrayToUShort(data, CommFunc.CalcXYIndex(config, 0, config.VectorList.Count, vvVector.SourceVector.Index)), (short)Utils.ByteArrayToUShort(data, CommFunc.CalcXYIndex(config, 0, config.VectorList.Count, vvVector.SourceVector.Index) + 2));
                    //Рассчитываем амплитуду и угол
                    Amplitude = Common.Common.GetAmplitude(_vectorPrimary.X, _vectorPrimary.Y);
                    Angle = Common.Common.GetAngleAmplitude(_vectorPrimary.X, _vectorPrimary.Y);
                }
                if (_vector is CZGAverageVector)
                {
                    // Average record layout: a 16-bit value at offset 0, 32-bit values at offsets
                    // 2 and 6, and a 16-bit value at offset 10, 12 bytes in all.
                    _vectorAverage = new ADC_NTTUU((ushort)Utils.ByteArrayToUShort(data, ReadData), (ulong)Utils.ByteArrayToInt(data, ReadData + 2), (ulong)Utils.ByteArrayToInt(data, ReadData + 6), (ushort)Utils.ByteArrayToUShort(data, ReadData + 10));
                    ReadData += 12;
                }
                string PrimaryString = string.Empty, SecondaryString = string.Empty, RelatedString = string.Empty, AngleString = string.Empty, AveryegeString = string.Empty, FreqString = string.Empty;
                // Vectors skipped here have already consumed their bytes above, so the read offset
                // stays in step with the buffer layout.
                if (m_AllShow || _vector.ARMVisible || _vector is CZGAverageVector)
                {
                    if (!Filtered || SelectedVectors.Contains(_vector))
                    {
                        // ARMVisibleIndex records the row this vector occupies; average vectors
                        // use their source vector's value to find the row to write into, and -1
                        // means the vector is not shown.
                        _vector.ARMVisibleIndex = VectorIndex;
                    }
                    else
                    {
                        _vector.ARMVisibleIndex = -1;
                        continue;
                    }

                    if (_vector is CZGRealVector)
                    {
                        CZGRealVector _vectorReal = _vector as CZGRealVector;
                        double _vectorSecondary = 0;
                        double _vectorRelated = 0;
                        if (_vectorReal != null)
                        {
                            // Nominal frequency is 50 times the harmonic number divided by the
                            // decimation count, e.g. harmonic 3 with decimation 1 gives 150.0; it
                            // selects the KAF factor from the configuration.
                            double _freq = 50.0 * _vectorReal.HarmonicNumber / _vectorReal.GetDecimationCount();
                            double KAF = CommFunc.GetKaf(config, _freq);
                            // A zero sensor output or zero nominal would divide by zero, so both
                            // values stay 0 and the cells show zeros.
                            if (_vectorReal.GetSensorOutputValue() != 0 && _vectorReal.Nominal != 0)
                            {
                                // The amplitude is scaled by KAF, a constant 16 and the sensor
                                // input/output ratio; column 2 shows this value, column 3 shows it
                                // divided by Nominal, and column 1 shows it multiplied by
                                // Transformation.
                                _vectorRelated = Amplitude * KAF * 16 * _vectorReal.GetSensorInputValue() / _vectorReal.GetSensorOutputValue();
                                _vectorSecondary = _vectorRelated / _vectorReal.Nominal;
                            }
                            // Column 1 is rounded to a whole number by Convert.ToInt64, which
                            // rounds halves to even, e.g. 2.5 becomes 2 and 3.5 becomes 4.
                            PrimaryString = Convert.ToInt64(_vectorRelated * _vectorReal.Transformation).ToString();
                            // Columns 2 and 3 use m_Digits decimals; with 4 digits, 1.23456 is
                            // shown as 1.2346 with the culture's separator.
                            SecondaryString = string.Format("{0:F" + m_Digits + "}", _vectorRelated);
                            RelatedString = string.Format("{0:F" + m_Digits + "}", _vectorSecondary);
                            // The absolute angle is stored with one decimal here and rewritten
                            // relative to the base vector after the loop.
                            AngleString = string.Format("{0:F1}", Angle);
                            AveryegeString = "-";
                            FreqString = string.Format("{0:F1}", _freq);
                        }
                    }
                    else if (_vector is CZGCalculatedVector)
                    {
                        CZGCalculatedVector _vectorCalculated = _vector as CZGCalculatedVector;
                        // The vector function's IndicationCoeff multiplies the amplitude before
                        // scaling; a null entry leaves the factor at 1.0.
                        LZGVectorFunction f = config.LZGConfig.VectorFunctionList[_vectorCalculated.Function.Index];
                        double FuncIndicCoeff = 1.0;
                        if (f != null)
                        {
                            FuncIndicCoeff = f.IndicationCoeff;
                        }

                        Amplitude = FuncIndicCoeff * Amplitude;

                        double _freq = 50.0 * _vectorCalculated.GetHarmonicNumber() / _vectorCalculated.GetDecimationCount();
                        double KAF = CommFunc.GetKaf(config, _freq);
                        double _vectorSecondary = 0;
                        double _vectorRelated = 0;
                        if (_vectorCalculated.GetSensorOutputValue() != 0 && _vectorCalculated.Nominal != 0)
                        {
                            _vectorRelated = Amplitude * KAF * 16 * _vectorCalculated.GetSensorInputValue() / _vectorCalculated.GetSensorOutputValue();
                            _vectorSecondary = _vectorRelated / _vectorCalculated.Nominal;
                        }
                        PrimaryString = Convert.ToInt64(_vectorRelated * _vectorCalculated.Transformation).ToString();
                        SecondaryString = string.Format("{0:F" + m_Digits + "}", _vectorRelated);
                        RelatedString = string.Format("{0:F" + m_Digits + "}", _vectorSecondary);
                        AngleString = string.Format("{0:F1}", Angle);
                        AveryegeString = "-";
                        FreqString = string.Format("{0:F1}", _freq);
                    }
                    else if (_vector is CZGProtectVector)
                    {
                        CZGProtectVector _vectorProtect = _vector as CZGProtectVector;
                        double _vectorSecondary = 0;
                        double _vectorRelated = 0;
                        // Protect vectors read harmonic, decimation and sensor values as
                        // properties and apply their own IndicationCoeff inside the formula.
                        double _freq = 50.0 * _vectorProtect.HarmonicNumber / _vectorProtect.DecimationCount;
                        double KAF = CommFunc.GetKaf(config, _freq);
                        if (_vectorProtect.SensorOutputValue != 0 && _vectorProtect.Nominal != 0)
                        {
                            _vectorRelated = Amplitude * KAF * 16 * _vectorProtect.SensorInputValue * _vectorProtect.IndicationCoeff / _vectorProtect.SensorOutputValue;
                            _vectorSecondary = _vectorRelated / _vectorProtect.Nominal;
                        }
                        PrimaryString = Convert.ToInt64(_vectorRelated * _vectorProtect.Transformation).ToString();
                        SecondaryString = string.Format("{0:F" + m_Digits + "}", _vectorRelated);
                        RelatedString = string.Format("{0:F" + m_Digits + "}", _vectorSecondary);
                        AngleString = string.Format("{0:F1}", Angle);
                        AveryegeString = "-";
                        FreqString = string.Format("{0:F1}", _freq);
                    }
                    else if (_vector is CZGVirtualVector)
                    {
                        CZGVirtualVector virtVector = _vector as CZGVirtualVector;
                        double _vectorSecondary;
                        double _vectorRelated = 0;
                        // Virtual vectors take harmonic, decimation and the sensor ratio from
                        // their source vector, but Nominal and Transformation from themselves.
                        double _freq = 50.0 * virtVector.SourceVector.GetHarmonicNumber() / virtVector.SourceVector.GetDecimationCount();
                        double KAF = CommFunc.GetKaf(config, _freq);
                        if (virtVector.SourceVector.GetSensorOutputValue() != 0)
                        {
                            _vectorRelated = Amplitude * KAF * 16 * virtVector.SourceVector.GetSensorInputValue() / virtVector.SourceVector.GetSensorOutputValue();
                        }
                        // Here a zero Nominal does not zero the result; column 3 then repeats the
                        // column 2 value.
                        if (virtVector.Nominal != 0)
                        {
                            _vectorSecondary = _vectorRelated / virtVector.Nominal;
                        }
                        else
                        {
                            _vectorSecondary = _vectorRelated;
                        }
                        PrimaryString = Convert.ToInt64(_vectorRelated * virtVector.Transformation).ToString();
                        SecondaryString = string.Format("{0:F" + m_Digits + "}", _vectorRelated);
                        RelatedString = string.Format("{0:F" + m_Digits + "}", _vectorSecondary);
                        AngleString = string.Format("{0:F1}", Angle);
                        AveryegeString = "-";
                        FreqString = string.Format("{0:F1}", _freq);
                    }
                    else if (_vector is CZGAverageVector && ((_vector as CZGAverageVector).SourceVector.ARMVisible || m_AllShow))
                    {
                        CZGAverageVector _averageVector = _vector as CZGAverageVector;
                        if (_averageVector != null)
                        {
                            // A nonzero TT field gives a frequency derived from the working
                            // frequency and that field; otherwise the nominal harmonic over
                            // decimation value is used, as for the other vectors.
                            double _freq = _vectorAverage.TT != 0
                                ? (Term.Config.WorkingFrequency.Frequency * 32768.0 / _vectorAverage.TT)
                                : 50.0 * _averageVector.GetHarmonicNumber() / _averageVector.GetDecimationCount();
                            // _bf becomes sqrt(1 + (2π f R C)²) with R and C from the LZG
                            // configuration; e.g. 2πfRC equal to 1 gives about 1.414.
                            double _bf = 2 * Math.PI * _freq * config.LZGConfig.C * config.LZGConfig.R;
                            _bf *= _bf;
                            _bf = Math.Sqrt(1 + _bf);
                            // in_value and other_value form a scale from the sensor ratio, √2 and
                            // Nominal; the indicated value is UU divided by (N1 + 2) times that
                            // scale over _bf, and stays 0 when N1 or the scale is 0.
                            double in_value = _averageVector.GetSensorOutputValue() / _averageVector.GetSensorInputValue() * Math.Sqrt(2) * _averageVector.Nominal;
                            double other_value = in_value * 2 / Math.PI / 0.0048828125;
                            double vectorIndicate = 0.0;
                            if (_vectorAverage.N1 != 0 && other_value != 0)
                            {
                                vectorIndicate = _vectorAverage.UU / ((_vectorAverage.N1 + 2) * other_value / _bf);
                            }
                            // This handler shows half of the computed value, with m_Digits
                            // decimals.
                            AveryegeString = "  " + string.Format("{0:F" + m_Digits + "}", vectorIndicate/2);
                            FreqString = "  " + string.Format("{0:F1}", _freq);

                            // The result goes into columns 6 and 5 of the source vector's row, and
                            // that row's frequency cell is coloured red the first time.
                            if (_averageVector.SourceVector.ARMVisibleIndex >= 0)
                            {
                                ListViewItem innerItem = listViewMeasures.Items[_averageVector.SourceVector.ARMVisibleIndex];
                                if (innerItem != null)
                                {
                                    innerItem.SubItems[6].Text = AveryegeString;
                                    innerItem.SubItems[5].Text = FreqString;
                                    if (innerItem.SubItems[5].ForeColor != Color.Red)
                                    {
                                        innerItem.UseItemStyleForSubItems = false;
                                        innerItem.SubItems[5].ForeColor = Color.Red;
                                    }
                                }
                            }
                        }
                    }
                    // Only non-average vectors own a row; each one fills the row at VectorIndex,
                    // or a row is added when the list is shorter.
                    if (!(_vector is CZGAverageVector))
                    {
                        // Получаем строку из ячейки списка (если она есть)
                        ListViewItem item = (listViewMeasures.Items.Count > VectorIndex) ? listViewMeasures.Items[VectorIndex++] : null;

                        // Если строка списка не найдена - создаем ее
                        if (item == null)
                        {
                            // New rows get the "number. Name" label and the computed cells, and
                            // row 0 is made the base vector when VectorIndex equals 1 at this
                            // point.
                            item = listViewMeasures.Items.Add((VectorIndex) + ". " + _vector.Name);
                            item.SubItems.Add(PrimaryString);
                            item.SubItems.Add(SecondaryString);
                            item.SubItems.Add(RelatedString);
                            item.SubItems.Add(AngleString);
                            item.SubItems.Add(AveryegeString);
                            item.SubItems.Add(FreqString);
                            item.Tag = _vector;
                            if (VectorIndex == 1)
                            {
                                BaseVectorIndex = 0;
                            }
                        }
                        // В противном случае только обновляем содержамое ячеек первой колонки (тег не меняем - номера векторов могут "перестановочничать" и надо обработать вектора в списке по-честному)
                        else
                        {
                            // Cells 6 and 5 are written here as well, so the average value shown
                            // in a row survives only when the average vector comes after its
                            // source in VectorList; otherwise this write puts "-" back into column
                            // 6.
                            item.SubItems[1].Text = PrimaryString;
                            item.SubItems[2].Text = SecondaryString;
                            item.SubItems[3].Text = RelatedString;
                            item.SubItems[4].Text = AngleString;
                            item.SubItems[6].Text = AveryegeString;
                            item.SubItems[5].Text = FreqString;
                        }
                    }
                }
            }

            // Разность фазовых углов базового и остальных векторов
            if (BaseVectorIndex >= 0)
            {
                // Базовый вектор
                double baseAngle = Convert.ToDouble(listViewMeasures.Items[BaseVectorIndex].SubItems[4].Text);
                // Every row, the base row included, has its angle replaced by the difference from
                // the base angle, so the base row shows 0.0.
                for (int i = 0; i < listViewMeasures.Items.Count; i++)
                {
                    double sourceAngle = Convert.ToDouble(listViewMeasures.Items[i].SubItems[4].Text);
                    // Для косинуса - это особый случай
                    if (!(listViewMeasures.Items[i].Tag is CZGCalculatedVector) || (listViewMeasures.Items[i].Tag as CZGCalculatedVector).Function.LZGFunction.Index != 16)
                    {
                        // The difference is wrapped into -180 to 180; e.g. base 30 and row -170
                        // give -200, which becomes 160.
                        sourceAngle = sourceAngle - baseAngle;
                        if (sourceAngle > 180)
                        {
                            sourceAngle -= 360;
                        }
                        else if (sourceAngle < -180)
                        {
                            sourceAngle += 360;
                        }
                    }
                    // Stored with one decimal in the current culture; the next decode writes a
                    // fresh absolute angle into each updated row before this pass runs again.
                    listViewMeasures.Items[i].SubItems[4].Text = Convert.ToString(string.Format("{0:F1}", sourceAngle));
                }
            }

            // Обновляем все
            if (listViewMeasures.Items.Count > 0)
                listViewMeasures.RedrawItems(0, listViewMeasures.Items.Count - 1, true);
        }

        /// <summary>
        /// Обработка пакета векторов, если версия выше 4.0.2.0
        /// </summary>
        /// <param name="config">Конфигурация</param>
        /// <param name="data">Данные</param>
        private void Handle_4_0_2_0(CZGConfig config, List<byte> data)
        {
            // Индекс строки в списке
            int VectorIndex = 0;

            // Смещение в буфере данных
            int dataOffset = 0;

            // Количество векторов в буфере, кроме усредненных
            int aveVectorCount = config.VectorList.Where(t => t.VectorType != CZGVectorType.Average).Count();

            // Смещение с частотами групп векторов
            int frequencyOffset = dataOffset + (aveVectorCount - 1) * 4;

            // Пробегаем по векторам
            bool IsAutoTuning = toolStripAnMeas.Visible && !toolStripButtonUseRC.Visible || toolStripButtonUseRC.Visible && toolStripButtonUseRC.Checked;
            // IsAutoTuning, computed just above, is true when the toolbar is visible and the RC
            // button hidden, or when the RC button is visible and checked; it makes KAF use the
            // frequency read from the packet instead of the nominal one.
            foreach (CZGVector _vector in config.VectorList)
            {
                // Frequency entries are read from byte aveVectorCount*4 onward, 4 bytes per
                // frequency group; e.g. with 10 non-average vectors, frequencyOffset is 36 and
                // group 2 is read from bytes 48 to 51.
                ADC_XY _vectorPrimary;
                ADC_NTTUU _vectorAverage = new ADC_NTTUU();
                double Amplitude = 0, Angle = 0;
                CZGVirtualVector vvVector = _vector as CZGVirtualVector;
                if ((vvVector == null) && !(_vector is CZGAverageVector))
                {
                    _vectorPrimary = new ADC_XY((short)Utils.ByteArrayToUShort(data, dataOffset),
                        (short)Utils.ByteArrayToUShort(data, dataOffset + 2));
                    // The same 4-byte X/Y step as in Handle_4_0_0_0 keeps the offset aligned with
                    // the next record.
                    dataOffset += 4;
                    //Рассчитываем амплитуду и угол
                    Amplitude = Common.Common.GetAmplitude(_vectorPrimary.X, _vectorPrimary.Y);
                    Angle = Common.Common.GetAngleAmplitude(_vectorPrimary.X, _vectorPrimary.Y);
                }
                else if (vvVector != null)
                {
                    // Virtual vectors read the source vector's pair through CalcXYIndex and do not
                    // move dataOffset.
                    _vectorPrimary = new ADC_XY(
                        (short)
                            Utils.ByteArrayToUShort(data,
                                Classes.CommFunc.CalcXYIndex(config, 0, config.VectorList.Count, vvVector.SourceVector.Index)),
                                (short)Utils.ByteArrayToUShort(data,
                                Classes.CommFunc.CalcXYIndex(config, 0, config.VectorList.Count, vvVector.SourceVector.Index) + 2));
                    //Рассчитываем амплитуду и угол
                    Amplitude = Common.Common.GetAmplitude(_vectorPrimary.X, _vectorPrimary.Y);
                    Angle = Common.Common.GetAngleAmplitude(_vectorPrimary.X, _vectorPrimary.Y);
                }
                if (_vector is CZGAverageVector)
                {
                    // Same 12-byte average record as in Handle_4_0_0_0.
                    _vectorAverage = new ADC_NTTUU((ushort)Utils.ByteArrayToUShort(data, dataOffset),
                        (ulong)Utils.ByteArrayToInt(data, dataOffset + 2),
                        (ulong)Utils.ByteArrayToInt(data, dataOffset + 6),
                        (ushort)Utils.ByteArrayToUShort(data, dataOffset + 10));
                    dataOffset += 12;
                }

                // Настройка
                int offsetFg = _vector.FrequencyGroup;

                // Частоты вектора
                FREQ_AB _frequencyAB = new FREQ_AB(
                    Utils.ByteArrayToUShort(data, frequencyOffset + offsetFg * 4 + 4),
                    Utils.ByteArrayToUShort(data, frequencyOffset + offsetFg * 4 + 4 + 2));

                // Частота
                double freq;
                // Frequency is 100 / (A/65536 + B); e.g. A = 32768 and B = 2 give 100 / 2.5 =
                // 40.0. If the calculation throws, 50 is used and the exception is logged at info
                // level.
                try
                {
                    freq = 100 / (_frequencyAB.A * 1.0 / 65536 + _frequencyAB.B);
                }
                catch (Exception ex)
                {
                    freq = 50;
                    DebugManager.AppendDebugMessageWithLevel(Properties.Resources.ProtectMeasuresForm2_FrequencyCalculationError, ex, DebugLevel.Info);
                }

                // Real and protect vectors scale the group frequency by harmonic over decimation,
                // e.g. 40.0 with harmonic 3 and decimation 1 becomes 120.0.
                CZGVector vec = _vector;
                CZGRealVector vectorCast = vec as CZGRealVector;
                if (vectorCast != null)
                    freq *= 1.0 * vectorCast.GetHarmonicNumber() / vectorCast.GetDecimationCount();
                CZGProtectVector vectorProtect = vec as CZGProtectVector;
                if (vectorProtect != null)
                    freq *= 1.0 * vectorProtect.HarmonicNumber / vectorProtect.DecimationCount;

                // Same visibility filter as Handle_4_0_0_0; vectors skipped here have already
                // consumed their bytes.
                if (m_AllShow || vec.ARMVisible || vec is CZGAverageVector)
                {
                    LZGConfig lzgConfig = config.LZGConfig;

                    #region Инициализация

                    string PrimaryString = string.Empty, SecondaryString = string.Empty, RelatedString = string.Empty, AngleString = string.Empty, AveryegeString = string.Empty, FreqString = string.Empty;
                    if (!Filtered || SelectedVectors.Contains(_vector))
                    {
                        _vector.ARMVisibleIndex = VectorIndex;
                    }
                    else
                    {
                        _vector.ARMVisibleIndex = -1;
                        continue;
                    }

                    #endregion

                    #region Вычисление событий
                    if (vec is CZGRealVector)
                    {
                        var vectorReal = vec as CZGRealVector;
                        double _vectorSecondary = 0;
                        double _vectorRelated = 0;
                        // With auto-tuning the measured frequency selects KAF; column 5 shows the
                        // measured frequency in both cases.
                        double _freq = (IsAutoTuning) ? freq : 50.0 * vectorReal.HarmonicNumber / vectorReal.GetDecimationCount();
                        double KAF = CommFunc.GetKaf(config, _freq);
                        if (vectorReal.GetSensorOutputValue() != 0 && vectorReal.Nominal != 0)
                        {
                            _vectorRelated = Amplitude * KAF * 16 * vectorReal.GetSensorInputValue() / vectorReal.GetSensorOutputValue();
                            _vectorSecondary = _vectorRelated / vectorReal.Nominal;
                        }
                        PrimaryString = string.Format("  {0:F" + m_Digits + "}", _vectorRelated * vectorReal.Transformation);
                        SecondaryString = string.Format("  {0:F" + m_Digits + "}", _vectorRelated);
                        RelatedString = string.Format("  {0:F" + m_Digits + "}", _vectorSecondary);
                        AngleString = string.Format("  {0:F1}", Angle);
                        AveryegeString = "-";
                        FreqString = string.Format("  {0:F1}", freq);
                    }
                    else if (vec is CZGCalculatedVector)
                    {
                        CZGCalculatedVector _vectorCalculated = vec as CZGCalculatedVector;
                        // Same function coefficient as in Handle_4_0_0_0, applied to the amplitude
                        // before scaling.
                        LZGVectorFunction f = lzgConfig.VectorFunctionList[_vectorCalculated.Function.Index];
                        double FuncIndicCoeff = 1.0;
                        if (f != null)
                        {
                            FuncIndicCoeff = f.IndicationCoeff;
                        }

                        Amplitude = FuncIndicCoeff * Amplitude;

                        double _freq = (IsAutoTuning) ? freq : 50.0 * _vectorCalculated.GetHarmonicNumber() / _vectorCalculated.GetDecimationCount();
                        double KAF = CommFunc.GetKaf(config, _freq);
                        double _vectorSecondary = 0;
                        double _vectorRelated = 0;
                        if (_vectorCalculated.GetSensorOutputValue() != 0 && _vectorCalculated.Nominal != 0)
                        {
                            _vectorRelated = Amplitude * KAF * 16 * _vectorCalculated.GetSensorInputValue() / _vectorCalculated.GetSensorOutputValue();
                            _vectorSecondary = _vectorRelated / _vectorCalculated.Nominal;
                        }
                        PrimaryString = string.Format("  {0:F" + m_Digits + "}", _vectorRelated * _vectorCalculated.Transformation);
                        SecondaryString = string.Format("  {0:F" + m_Digits + "}", _vectorRelated);
                        RelatedString = string.Format("  {0:F" + m_Digits + "}", _vectorSecondary);
                        AngleString = string.Format("  {0:F1}", Angle);
                        AveryegeString = "-";
                        FreqString = string.Format("  {0:F1}", freq);
                    }
                    else if (vec is CZGProtectVector)
                    {
                        CZGProtectVector _vectorProtect = vec as CZGProtectVector;
                        double _vectorSecondary = 0;
                        double _vectorRelated = 0;
                        // Auto-tuning replaces the nominal frequency for KAF; the formula itself
                        // matches Handle_4_0_0_0.
                        double _freq = (IsAutoTuning) ? freq : 50.0 * _vectorProtect.HarmonicNumber / _vectorProtect.DecimationCount;
                        double KAF = CommFunc.GetKaf(config, _freq);
                        if (_vectorProtect.SensorOutputValue != 0 && _vectorProtect.Nominal != 0)
                        {
                            _vectorRelated = Amplitude * KAF * 16 * _vectorProtect.SensorInputValue * _vectorProtect.IndicationCoeff / _vectorProtect.SensorOutputValue;
                            _vectorSecondary = _vectorRelated / _vectorProtect.Nominal;
                        }
                        PrimaryString = string.Format("  {0:F" + m_Digits + "}", _vectorRelated * _vectorProtect.Transformation);
                        SecondaryString = string.Format("  {0:F" + m_Digits + "}", _vectorRelated);
                        RelatedString = string.Format("  {0:F" + m_Digits + "}", _vectorSecondary);
                        AngleString = string.Format("  {0:F1}", Angle);
                        AveryegeString = "-";
                        FreqString = string.Format("  {0:F1}", freq);
                    }
                    else if (vec is CZGVirtualVector)
                    {
                        CZGVirtualVector vectorVirtual = vec as CZGVirtualVector;
                        double _vectorSecondary;
                        double _vectorRelated = 0;
                        // Harmonic, decimation and the sensor ratio come from the source vector;
                        // Nominal and Transformation from the virtual vector.
                        double _freq = (IsAutoTuning) ? freq : 50.0 * vectorVirtual.SourceVector.GetHarmonicNumber() / vectorVirtual.SourceVector.GetDecimationCount();
                        double KAF = CommFunc.GetKaf(config, _freq);
                        if (vectorVirtual.SourceVector.GetSensorOutputValue() != 0)
                        {
                            _vectorRelated = Amplitude * KAF * 16 * vectorVirtual.SourceVector.GetSensorInputValue() / vectorVirtual.SourceVector.GetSensorOutputValue();
                        }
                        // A zero Nominal makes column 3 repeat the column 2 value.
                        if (vectorVirtual.Nominal != 0)
                        {
                            _vectorSecondary = _vectorRelated / vectorVirtual.Nominal;
                        }
                        else
                        {
                            _vectorSecondary = _vectorRelated;
                        }
                        PrimaryString = string.Format("  {0:F" + m_Digits + "}", _vectorRelated * vectorVirtual.Transformation);
                        SecondaryString = string.Format("  {0:F" + m_Digits + "}", _vectorRelated);
                        RelatedString = string.Format("  {0:F" + m_Digits + "}", _vectorSecondary);
                        AngleString = string.Format("  {0:F1}", Angle);
                        AveryegeString = "-";
                        FreqString = string.Format("  {0:F1}", freq);
                    }
                    else if (vec is CZGAverageVector && ((vec as CZGAverageVector).SourceVector.ARMVisible || m_AllShow))
                    {
                        CZGAverageVector _averageVector = vec as CZGAverageVector;
                        if (_averageVector != null)
                        {
                            double _freq = _vectorAverage.TT != 0
                                ? (Term.Config.WorkingFrequency.Frequency * 32768.0 / _vectorAverage.TT)
                                : 50.0 * _averageVector.GetHarmonicNumber() / _averageVector.GetDecimationCount();
                            // Auto-tuning overrides even a frequency derived from the TT field.
                            if (IsAutoTuning)
                            {
                                _freq = freq;
                            }
                            double _bf = 2 * Math.PI * _freq * lzgConfig.C * lzgConfig.R;
                            _bf *= _bf;
                            _bf = Math.Sqrt(1 + _bf);
                            double in_value = _averageVector.GetSensorOutputValue() / _averageVector.GetSensorInputValue() * Math.Sqrt(2) * _averageVector.Nominal;
                            double other_value = in_value * 2 / Math.PI / 0.0048828125;
                            double vectorIndicate = 0.0;
                            if (_vectorAverage.N1 != 0 && other_value != 0)
                            {
                                vectorIndicate = _vectorAverage.UU / ((_vectorAverage.N1 + 2) * other_value / _bf);
                            }

                            // This handler shows the full computed value, and the frequency cell
                            // receives the group frequency freq, not _freq.
                            AveryegeString = "  " + string.Format("{0:F" + m_Digits + "}", vectorIndicate);
                            double _freqRes = freq;
                            FreqString = "  " + string.Format("{0:F1}", _freqRes);
                            // A source vector that is not shown has ARMVisibleIndex -1, so no row
                            // is found and the result is not displayed.
                            ListViewItem innerItem = _averageVector.SourceVector.ARMVisibleIndex >= 0 ? listViewMeasures.Items[_averageVector.SourceVector.ARMVisibleIndex] : null;
                            if (innerItem != null)
                            {
                                innerItem.SubItems[6].Text = AveryegeString;
                                innerItem.SubItems[5].Text = FreqString;
                            }

                        }
                    }
                    #endregion

                    #region Занесение результатов
                    if (!(vec is CZGAverageVector))
                    {
                        // Получаем строку из ячейки списка (если она есть) для 4.0.2.0
                        ListViewItem item = (listViewMeasures.Items.Count > VectorIndex) ? listViewMeasures.Items[VectorIndex++] : null;

                        // Если строка списка не найдена - создаем ее
                        if (item == null)
                        {
                            // New rows get the "number. Name" label and the computed cells, and
                            // row 0 is made the base vector when VectorIndex equals 1 at this
                            // point.
                            item = listViewMeasures.Items.Add((VectorIndex) + ". " + vec.Name);
                            item.SubItems.Add(PrimaryString);
                            item.SubItems.Add(SecondaryString);
                            item.SubItems.Add(RelatedString);
                            item.SubItems.Add(AngleString);
                            item.SubItems.Add(AveryegeString);
                            item.SubItems.Add(FreqString);
                            item.Tag = vec;
                            if (VectorIndex == 1)
                            {
                                BaseVectorIndex = 0;
                            }
                        }
                        // В противном случае только обновляем содержамое ячеек первой колонки (тег не меняем - номера векторов могут "перестановочничать" и надо обработать вектора в списке по-честному)
                        else
                        {
                            // As in Handle_4_0_0_0, these writes put "-" into column 6, so an
                            // average value survives only when its average vector comes later in
                            // VectorList.
                            item.SubItems[1].Text = PrimaryString;
                            item.SubItems[2].Text = SecondaryString;
                            item.SubItems[3].Text = RelatedString;
                            item.SubItems[4].Text = AngleString;
                            item.SubItems[6].Text = AveryegeString;
                            item.SubItems[5].Text = FreqString;
                        }
                        // The frequency cell colour follows the vector's frequency group: 0 green,
                        // 1 red, 2 maroon, 3 purple, 4 cyan; other group numbers keep the colour
                        // the cell already had.
                        switch (offsetFg)
                        {
                            case 0:
                                item.SubItems[5].ForeColor = Color.Green;
                                break;
                            case 1:
                                item.SubItems[5].ForeColor = Color.Red;
                                break;
                            case 2:
                                item.SubItems[5].ForeColor = Color.Maroon;
                                break;
                            case 3:
                                item.SubItems[5].ForeColor = Color.Purple;
                                break;
                            case 4:
                                item.SubItems[5].ForeColor = Color.Cyan;
                                break;
                        }
                    }
                    #endregion
                }
            }

            // Разность фазовых углов базового и остальных векторов
            if (BaseVectorIndex >= 0)
            {
                // Базовый вектор
                double baseAngle = Convert.ToDouble(listViewMeasures.Items[BaseVectorIndex].SubItems[4].Text);
                // Same relative-angle pass as in Handle_4_0_0_0, including the base row becoming
                // 0.0.
                for (int i = 0; i < listViewMeasures.Items.Count; i++)
                {
                    double sourceAngle = Convert.ToDouble(listViewMeasures.Items[i].SubItems[4].Text);
                    // Для косинуса - это особый случай
                    if (!(listViewMeasures.Items[i].Tag is CZGCalculatedVector) ||
                        (listViewMeasures.Items[i].Tag as CZGCalculatedVector).Function.LZGFunction.Index != 16)
                    {
                        // Wrapped into -180 to 180, e.g. base -150 and row 170 give 320, which
                        // becomes -40.
                        sourceAngle = sourceAngle - baseAngle;
                        if (sourceAngle > 180)
                        {
                            sourceAngle -= 360;
                        }
                        else if (sourceAngle < -180)
                        {
                            sourceAngle += 360;
                        }
                    }
                    listViewMeasures.Items[i].SubItems[4].Text = Convert.ToString(string.Format("{0:F1}", sourceAngle));
                }
            }

            // Обновляем все
            if (listViewMeasures.Items.Count > 0)
                listViewMeasures.RedrawItems(0, listViewMeasures.Items.Count - 1, true);
        }

        #endregion

        #region Методы ISettingsSupport

        /// <summary>
        /// Загрузка настроек формы
        /// </summary>
        /// <param name="fileName">Имя файла для загрузки</param>
        void ISettingsSupport.LoadSettings(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            // The dictionary is cleared before the existence check, so a missing file leaves it
            // empty and keeps the designer widths.
            DictColWidths.Clear();
            if (!File.Exists(fileName))
                return;
            try
            {
                // The designer widths of all seven columns are recorded before any of them is
                // overridden from the file.
                DictColWidths.Add(0, listViewMeasures.Columns[0].Width);
                DictColWidths.Add(1, listViewMeasures.Columns[1].Width);
                DictColWidths.Add(2, listViewMeasures.Columns[2].Width);
                DictColWidths.Add(3, listViewMeasures.Columns[3].Width);
                DictColWidths.Add(4, listViewMeasures.Columns[4].Width);
                DictColWidths.Add(5, listViewMeasures.Columns[5].Width);
                DictColWidths.Add(6, listViewMeasures.Columns[6].Width);
                doc.Load(fileName);
                XmlElement root = doc.DocumentElement;
                // Each attribute is optional; an absent one leaves the current value in place.
                if (root != null)
                {
                    if (root.Attributes[NameColumnWidthNameAttributeName] != null)
                       listViewMeasures.Columns[0].Width = Convert.ToInt32(root.Attributes[NameColumnWidthNameAttributeName].Value);
                    if (root.Attributes[PrimaryColumnWidthAttributeName] != null)
                       listViewMeasures.Columns[1].Width = Convert.ToInt32(root.Attributes[PrimaryColumnWidthAttributeName].Value);
                    if (root.Attributes[SecondaryColumnWidthAttributeName] != null)
                       listViewMeasures.Columns[2].Width = Convert.ToInt32(root.Attributes[SecondaryColumnWidthAttributeName].Value);
                    if (root.Attributes[RelatedColumnWidthAttributeName] != null)
                       listViewMeasures.Columns[3].Width = Convert.ToInt32(root.Attributes[RelatedColumnWidthAttributeName].Value);
                    if (root.Attributes[AngleColumnWidthAttributeName] != null)
                       listViewMeasures.Columns[4].Width = Convert.ToInt32(root.Attributes[AngleColumnWidthAttributeName].Value);
                    if (root.Attributes[FreqColumnWidthAttributeName] != null)
                       listViewMeasures.Columns[5].Width = Convert.ToInt32(root.Attributes[FreqColumnWidthAttributeName].Value);
                    if (root.Attributes[AverageColumnWidthAttributeName] != null)
                    {
                        // The seventh column's width is only applied when that column exists.
                        if (listViewMeasures.Columns.Count > 6)
                            listViewMeasures.Columns[6].Width = Convert.ToInt32(root.Attributes[AverageColumnWidthAttributeName].Value);
                    }
                    if (root.Attributes[AllShowAttributeName] != null)
                    {
                        toolStripButtonAllShow.Checked = Convert.ToBoolean(root.Attributes[AllShowAttributeName].Value);
                        // AllShow is applied here in the constructor, before any terminal is set,
                        // so only the flag changes and the rows follow it once a configuration is
                        // loaded.
                        AllShow = toolStripButtonAllShow.Checked;
                    }
                    if (root.Attributes[UseRCChainAttributeName] != null)
                    {
                        // Only the button state is restored; the handlers read it when they
                        // compute IsAutoTuning.
                        toolStripButtonUseRC.Checked = Convert.ToBoolean(root.Attributes[UseRCChainAttributeName].Value);
                    }
                    if (root.Attributes[DigitsAttributeName] != null)
                        m_Digits = Convert.ToInt32(root.Attributes[DigitsAttributeName].Value);
                    if (root.Attributes[SelectedColumnsIndexesAttributeName] != null)
                    {
                        string attrValue = root.Attributes[SelectedColumnsIndexesAttributeName].Value;
                        // Comma-separated column indexes, e.g. "0,1,2,4" shows those four columns;
                        // a non-numeric entry throws and is reported by the catch below.
                        string[] indexes = attrValue.Split(new string[]{","}, StringSplitOptions.None);
                        List<int> cols = indexes.Select(new Func<string, int>(t => Convert.ToInt32(t))).ToList();
                        SelectedColumns = cols;
                    }
                    // The toolbar position starts from its current location, so a file holding
                    // only X or only Y keeps the other coordinate.
                    System.Drawing.Point p = toolStripAnMeas.Location;
                    if (root.Attributes[ToolStripXAttributeName] != null)
                    {
                        p.X = Convert.ToInt32(root.Attributes[ToolStripXAttributeName].Value);
                    }
                    if (root.Attributes[ToolStripYAttributeName] != null)
                    {
                        p.Y = Convert.ToInt32(root.Attributes[ToolStripYAttributeName].Value);
                    }
                    toolStripAnMeas.Location = new System.Drawing.Point(p.X, p.Y);
                }
            }
            catch (Exception e)
            {
                // Any load or parse failure shows an error; settings applied before the failure
                // stay in place.
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, e);
            }
        }

        /// <summary>
        /// Сохранение настроек формы
        /// </summary>
        /// <param name="fileName">Имя файла для записи настроек</param>
        void ISettingsSupport.SaveSettings(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                // The file starts with an XML 1.0 UTF-8 declaration.
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));

                XmlElement root = doc.CreateElement(RootTagName);

                XmlAttribute atr = doc.CreateAttribute(NameColumnWidthNameAttributeName);
                // setValues receives the terminal and the show-all flag, and the attribute
                // returned by SaveUserSettings then receives the visible-column list.
                setValues(this.Term, this.AllShow);
                atr = SaveUserSettings(doc, root, atr);
                // Indexes are joined with commas and the trailing comma removed, e.g. columns 0, 1
                // and 3 become "0,1,3", the format LoadSettings splits.
                string cols = SelectedColumns.Aggregate(string.Empty, (current, t) => current + (t + ","));
                cols = cols.Remove(cols.Length - 1);
                atr.Value = cols;
                root.Attributes.Append(atr);
                // Toolbar X and Y are saved as separate attributes, matching the two optional
                // attributes LoadSettings reads.
                atr = doc.CreateAttribute(ToolStripXAttributeName);
                atr.Value = this.toolStripAnMeas.Location.X.ToString();
                root.Attributes.Append(atr);
                atr = doc.CreateAttribute(ToolStripYAttributeName);
                atr.Value = this.toolStripAnMeas.Location.Y.ToString();
                root.Attributes.Append(atr);

                doc.AppendChild(root);

                // Overwrites the file; any failure while building or saving is shown as a save
                // error.
                doc.Save(fileName);
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }

        }

        #endregion

        #region Обработчики событий

        /// <summary>
        /// Settings are written to the same file the constructor loaded, each time the form closes.
        /// </summary>
        private void AnalogueMeasuresForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            (this as ISettingsSupport).SaveSettings(FormSettingsFileName);
        }

        private void listViewMeasures_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The current selection is copied into m_SelectedItems only on the first right
                // click after a left click, so ItemSelectionChanged can restore it.
                if (!m_BaseSelected)
                {
                    foreach (ListViewItem item in listViewMeasures.SelectedItems)
                    {
                        if (!m_SelectedItems.Contains(item))
                        {
                            m_SelectedItems.Add(item);
                        }
                    }
                }
                                
                // Right-clicking the current base row clears the base, any other row becomes the
                // base; a click on empty space leaves BaseVectorIndex unchanged but sets
                // m_BaseItem to null.
                ListViewItem item2 = listViewMeasures.GetItemAt(e.X, e.Y);
                if (item2 != null)
                {
                    if (BaseVectorIndex == item2.Index)
                    {
                        BaseVectorIndex = -1;
                    }
                    else
                    {
                        BaseVectorIndex = item2.Index;
                    }
                }
                m_BaseItem = item2;
                // m_JustBaseSelected switches ItemSelectionChanged into restore mode until the
                // base row's own selection event arrives.
                m_JustBaseSelected = true;
                m_BaseSelected = true;
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Without Ctrl, a left click deselects every row, restores normal colours on all
                // rows but the base row and forgets the saved selection.
                if (!m_CtrlKey)
                {
                    foreach (ListViewItem item in listViewMeasures.Items)
                    {
                        item.Selected = false;
                        if (item != m_BaseItem)
                        {
                            item.BackColor = listViewMeasures.BackColor;
                            item.ForeColor = listViewMeasures.ForeColor;
                            item.UseItemStyleForSubItems = false;
                        }
                    }
                    m_SelectedItems.Clear();
                }
                m_BaseSelected = false;
            }
        }

        private void toolStripButtonAllShow_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already toggled the button, so its state is the new show-all value.
            this.AllShow = toolStripButtonAllShow.Checked;
        }

        private void toolStripButtonIncrDig_Click(object sender, EventArgs e)
        {
            m_Digits++;
            // The stored setting is incremented on its own, not copied from m_Digits as the
            // decrement handler does.
            Properties.Settings.Default.Digits++;
            Properties.Settings.Default.Save();
            ValidateDigitsButtons(false);
        }

        private void toolStripButtonDecrDig_Click(object sender, EventArgs e)
        {
            m_Digits--;
            // Never goes below 1 decimal; the clamped value is stored in the application settings.
            if (m_Digits < 1)
            {
                m_Digits = 1;
            }
            Properties.Settings.Default.Digits = m_Digits;
            Properties.Settings.Default.Save();
            ValidateDigitsButtons(false);
        }

        private void ValidateDigitsButtons(bool initialize)
        {
            // The increment button is enabled only below 7 and the decrement button only above 1,
            // so the buttons keep the digit count in 1 to 7.
            toolStripButtonIncrDig.Enabled = m_Digits < 7;
            toolStripButtonDecrDig.Enabled = m_Digits > 1;
            if (!initialize)
            {
                // After a digit change the third and fourth columns are resized to fit their
                // header text, not their contents.
                columnHeader3.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                columnHeader4.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            }

        }

        private void toolStripButtonShowSelected_Click(object sender, EventArgs e)
        {
            // The dialog starts from the show-all flag, Config81 and the current SelectedVectors
            // list.
            var selectedVectorsForm = new SelectVectorsForm();
            try
            {
                selectedVectorsForm.AllVisibility = this.AllShow;
                selectedVectorsForm.czgConfig = m_Terminal.Config81;
                selectedVectorsForm.CheckedVectors = SelectedVectors;
                if (selectedVectorsForm.ShowDialog() == DialogResult.OK)
                {
                    // On OK the list is replaced by the dialog's checked vectors; filtering is
                    // switched on only when not every vector is checked, and assigning Filtered
                    // rebuilds the rows.
                    SelectedVectors.Clear();
                    SelectedVectors.AddRange(selectedVectorsForm.CheckedVectors.ToArray());
                    toolStripButtonShowSelected.Checked = !selectedVectorsForm.AllChecked;
                    Filtered = toolStripButtonShowSelected.Checked;
                }
            }
            finally
            {
                // The dialog is disposed even if setting it up or showing it throws.
                selectedVectorsForm.Dispose();
            }
        }

        private void toolStripButtonIncFont_Click(object sender, EventArgs e)
        {
            // Grows by one point per click with no upper limit; each click creates a new Font
            // object.
            listViewMeasures.Font = new System.Drawing.Font(listViewMeasures.Font.FontFamily, listViewMeasures.Font.Size + 1);
        }

        private void toolStripButtonDecFont_Click(object sender, EventArgs e)
        {
            // Shrinking stops at a size of 1.
            if (listViewMeasures.Font.Size - 1 >= 1)
            {
                listViewMeasures.Font = new System.Drawing.Font(listViewMeasures.Font.FontFamily, listViewMeasures.Font.Size - 1);
            }
        }

        private void listViewMeasures_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Columns not in SelectedColumns cannot be resized by dragging.
            if (!SelectedColumns.Contains(e.ColumnIndex))
            {
                e.Cancel = true;
            }
        }

        private void listViewMeasures_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (!SelectedColumns.Contains(e.ColumnIndex))
            {
                // An unselected column is forced to zero width, which is how columns removed from
                // SelectedColumns are hidden.
                listViewMeasures.Columns[e.ColumnIndex].Width = 0;
            }
        }

        private void toolStripButtonSelColumns_Click(object sender, EventArgs e)
        {
            var selColsForm = new SelectColumnsForm();
            try
            {
                selColsForm.SelectedColumns = SelectedColumns;
                if ((Term != null) && Term.Config.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.0.2.0")
                {
                    selColsForm.HideAverageCoulumnCheckbox();
                }
                if (selColsForm.ShowDialog() == DialogResult.OK)
                {
                    // Only OK replaces the visible columns.
                    SelectedColumns = selColsForm.SelectedColumns;
                }
            }
            finally
            {
                selColsForm.Dispose();
            }
        }

        private void AnalogueMeasuresForm_Leave(object sender, EventArgs e)
        {
            // Reports this form as inactive under its FormID when focus leaves it, and active
            // again on Enter below.
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Inactive));
        }

        private void AnalogueMeasuresForm_Enter(object sender, EventArgs e)
        {
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Active));
        }

        #endregion

        #region Методы ISubscriber

        /// <summary>
        /// Обработчик (подписчик) приема ответного пакета от дочернего прибора
        /// </summary>
        /// <param name="data">Ответный пакет</param>
        /// <param name="memreaderinfo">Информация о запросе, получившем данный ответ</param>
        /// <param name="clientid">Идентификатор-метка данного подписчика</param>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // Replies are ignored while the terminal has no Config81.
            CZGConfig config = m_Terminal.Config81;
            if (config != null)
            {
                #region Отображение векторов
                // Each reply starts with the 4-byte start address of its request; matching it
                // against m_Adresses gives the request number and marks it received. An unknown
                // address leaves index 0 and sets no flag.
                int _adr = Utils.ByteArrayToInt(data, 0);
                int _adrIndex = 0;
                for (int n = 0; n < m_Adresses.Count; n++)
                {
                    if (m_Adresses[n] == _adr)
                    {
                        _adrIndex = n;
                        m_GetFlag[n] = true;
                        break;
                    }
                }
                // GetPacketIndex turns the request number into a byte position in m_VectorData;
                // copying from data[4] with offset position - 4 puts data[4] at that position,
                // e.g. a position of 120 puts data[4] at m_VectorData[120].
                _adrIndex = CommFunc.GetPacketIndex(m_PacketSizes, _adrIndex);
                int fileStartOffset = _adrIndex - 4;
                for (int _index = 4; _index < data.Count; ++_index)
                {
                    m_VectorData[fileStartOffset + _index] = data[_index];
                }

                // Decoding waits until every request has answered since the last decode; the flags
                // are then all reset for the next round.
                bool testFlag = m_GetFlag.Aggregate(true, (current, t) => current & t);
                if (testFlag)
                {
                    for (int n = 0; n < m_GetFlag.Count; ++n)
                    {
                        m_GetFlag[n] = false;
                    }
                    if ((config.Versions.GetVersion(CZGVersionType.CZG) < (CZGVersion)"4.0.0.0"))
                    {
                        Handle_4_0_0_0(config, new List<byte>(m_VectorData));
                    }
                    if (config.Versions.GetVersion(CZGVersionType.CZG) >= (CZGVersion)"4.0.0.0" && config.Versions.GetVersion(CZGVersionType.CZG) < (CZGVersion)"4.0.2.0")
                    {
                        Handle_4_0_0_0(config, new List<byte>(m_VectorData));
                    }
                    if (config.Versions.GetVersion(CZGVersionType.CZG) >= (CZGVersion)"4.0.2.0")
                    {
                        Handle_4_0_2_0(config, new List<byte>(m_VectorData));
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Обработчик (подписчик) приема ответного пакета от дочернего прибора, пришедшего с кодом ошибки
        /// </summary>
        /// <param name="data">Ответный пакет</param>
        /// <param name="memreaderinfo">Информация о запросе, получившем данный ответ</param>
        /// <param name="clientid">Идентификатор-метка данного подписчика</param>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        { }

        #endregion

        #region Методы ITerminalSupport

        /// <summary>
        /// Метод обновления конфигурации терминала
        /// </summary>
        /// <param name="terminal">Текущий терминал</param>
        /// <param name="newconfig">Новая конфигурация</param>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            if (m_Terminal != null)
            {
                // Unsubscribes this form from the current terminal's memory reader before
                // InitializeConfig registers requests for the new configuration.
                m_Terminal.MemoryReader.ExplicitRemove(this);
            }
            // A configuration that is not a CZGConfig becomes null, and InitializeConfig then
            // returns without changing the rows.
            InitializeConfig(terminal, newconfig as CZGConfig);
        }

        private void toolStripButtonSaveMeasures_Click(object sender, EventArgs e)
        {
            // The file goes next to the terminal's CZG file and is named from a resource prefix,
            // the client's delivery name and name, a timestamp to the second and the text
            // extension.
            string _filename = System.IO.Path.GetDirectoryName(Term.FullLocalCzgName) + System.IO.Path.DirectorySeparatorChar + Melrevio.Common.Properties.Resources.Melrevio_ARM_MeasuresMonitor + "_" + Term.Config.Client.DeliveryName + "_" + Term.Config.Client.Name + System.DateTime.Now.ToString("_yyyy.MM.dd_HH-mm-ss") + Melrevio.CZGLib.Features.TxtFileExtension;
            // Characters not allowed in paths, such as those in client names, are removed before
            // the file is created.
            _filename = Melrevio.Common.Common.RemoveInvalidPathChars(_filename);
            // Written in the system default encoding, replacing any file with the same name.
            using (TextWriter tw = new StreamWriter(_filename, false, System.Text.Encoding.Default))
            {
                tw.WriteLine(DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());
                // Each client report entry is written as "key: value" after the timestamp line.
                foreach (var keyValue in Term.Config.GetClientReport())
                {
                    tw.WriteLine("{0}: {1}", keyValue.Key, keyValue.Value);
                }
                tw.WriteLine("{0}: {1}", Melrevio.Common.Properties.Resources.Melrevio_ARM_MeasuresNetAddress, Term.Config81.Soft.TerminalAddress);
                // Headings use fixed widths, 30 characters for the name and 10 for each value
                // column, matching the row lines below.
                tw.WriteLine(Environment.NewLine + string.Format("{0,-30:s} {1,-10:s} {2,-10:s} {3,-10:s} {4,-10:s} {5,-10:s} {6,-10:s}",
                    Melrevio.Common.Properties.Resources.Melrevio_ARM_MeasuresName,
                    Melrevio.Common.Properties.Resources.Melrevio_ARM_MeasuresPrimary,
                    Melrevio.Common.Properties.Resources.Melrevio_ARM_MeasuresSecondary,
                    Melrevio.Common.Properties.Resources.Melrevio_ARM_MeasuresRelated,
                    Melrevio.Common.Properties.Resources.Melrevio_ARM_MeasuresAngle,
                    Melrevio.Common.Properties.Resources.Melrevio_ARM_MeasuresAverage,
                    Melrevio.Common.Properties.Resources.Melrevio_ARM_MeasuresFreq) + Environment.NewLine);
                for (int i = 0; i < listViewMeasures.Items.Count; i++)
                {
                    // Each row writes column 6 before column 5, following the heading order
                    // average then frequency, and ends with "*" on the base row.
                    tw.WriteLine("{0,-30:s} {1,-10:s} {2,-10:s} {3,-10:s} {4,-10:s} {5,-10:s} {6,-10:s} {7,-3:s}",
                    listViewMeasures.Items[i].SubItems[0].Text, 
                    listViewMeasures.Items[i].SubItems[1].Text, 
                    listViewMeasures.Items[i].SubItems[2].Text, 
                    listViewMeasures.Items[i].SubItems[3].Text, 
                    listViewMeasures.Items[i].SubItems[4].Text,
                    listViewMeasures.Items[i].SubItems[6].Text,
                    listViewMeasures.Items[i].SubItems[5].Text, 
                    (BaseVectorIndex == i) ? "*" : string.Empty);
                }
                tw.Close();
            }
        }

        private void InitializeConfig(Terminal terminal, CZGConfig config)
        {
            // A null configuration leaves the current rows and read requests unchanged.
            if (config == null)
            {
                return;
            }
            // Rows are rebuilt and row 0 becomes the base; with an empty list the setter turns 0
            // into -1 and shows no base vector.
            listViewMeasures.Items.Clear();
            ShowDefaultVectors(config);
            BaseVectorIndex = 0;
            toolStripButtonUseRC.Visible = config.Versions.GetVersion(CZGVersionType.CZG) >= (CZGVersion)"4.0.2.0";
            if (config.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.0.2.0")
            {
                // The average column is hidden for these versions by removing index 6 from the
                // visible columns.
                SelectedColumns.Remove(6);
            }
            // The read period comes from the application settings, and the memory block
            // MemMapManager[26] supplies the start address.
            var mtPeriod = Properties.Settings.Default.MeasurePeriod;
            var memblock = terminal.MemMapManager[26];
            // Packet sizes are in bytes and requests count 16-bit words; e.g. sizes 200 and 120
            // give a 320-byte buffer and requests of 100 words at the block address and 60 words
            // starting 100 words later.
            m_PacketSizes = Classes.CommFunc.GetVectorModBusReadSizes(config);
            int _size = 0;
            // One received flag per request, all false, so the first decode waits for every
            // request.
            m_GetFlag.Clear();
            foreach (int t in m_PacketSizes)
            {
                _size += t;
                m_GetFlag.Add(false);
            }
            m_VectorData = new byte[_size];
            m_Adresses.Clear();
            int _memblockAdr = memblock.Address;
            for (int n = 0; n < m_PacketSizes.Count; n++)
            {
                m_Adresses.Add(_memblockAdr);
                int memblocksize = m_PacketSizes[n] / 2;
                // Each request is registered with this form as subscriber and its packet number as
                // client id.
                terminal.MemoryReader.Add(new MemReaderInfo(
                    _memblockAdr,
                    memblocksize,
                    mtPeriod,
                    null),
                    this, n);
                _memblockAdr += memblocksize;
            }
        }

        #endregion

        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Every opening is cancelled, so the context menu never appears and right clicks are
            // left to MouseDown.
            e.Cancel = true;
        }

        private void listViewMeasures_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Normal mode: selected rows are painted blue with white text, and deselected rows get
            // the list colours back.
            if (!m_JustBaseSelected)
            {
                if (e.IsSelected)
                {
                    e.Item.BackColor = Color.Blue;
                    e.Item.ForeColor = Color.White;
                    e.Item.UseItemStyleForSubItems = true;
                }
                else
                {
                    e.Item.BackColor = listViewMeasures.BackColor;
                    e.Item.ForeColor = listViewMeasures.ForeColor;
                    e.Item.UseItemStyleForSubItems = false;
                }
            }
            else
            {
                // Restore mode after a right click: rows saved in m_SelectedItems are selected
                // again as their events arrive.
                if (m_SelectedItems.Contains(e.Item))
                {
                    e.Item.Selected = true;
                }
                else if (e.Item == m_BaseItem)
                {
                    // When the base row's event arrives it is deselected, each saved row is
                    // toggled off and on so it raises a fresh selected event and its highlight,
                    // and restore mode ends.
                    e.Item.Selected = false;
                    foreach (ListViewItem item in m_SelectedItems)
                    {
                        item.Selected = false;
                        item.Selected = true;
                    }
                    m_JustBaseSelected = false;
                }
            }
        }

        private void listViewMeasures_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyDown and KeyUp both store the Ctrl state, so releasing Ctrl clears the flag.
            m_CtrlKey = e.Control;
        }

        private void listViewMeasures_KeyUp(object sender, KeyEventArgs e)
        {
            m_CtrlKey = e.Control;
        }

        private void listViewMeasures_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Indexes outside the current rows fall back to default drawing.
            if (e.ItemIndex < 0 || e.ItemIndex >= listViewMeasures.Items.Count)
            {
                e.DrawDefault = true;
                return;
            }
            // Selected rows get a blue fill and white text; other cells draw only their text in
            // the cell's own colour.
            if ((e.ItemState & ListViewItemStates.Selected) == ListViewItemStates.Selected || e.Item.Selected)
            {
                e.Graphics.FillRectangle(Brushes.Blue, e.Bounds);
                e.Graphics.DrawString(e.SubItem.Text, e.Item.Font, Brushes.White, e.Bounds, StringFormat.GenericDefault);
            }
            else
            {
                using (Brush subItemForeBrush = new SolidBrush(e.SubItem.ForeColor))
                {
                    e.Graphics.DrawString(e.SubItem.Text, e.Item.Font, subItemForeBrush, e.Bounds, StringFormat.GenericDefault);
                }
            }
            // The base row is painted last, so its red and yellow cover the selection colours.
            if (e.Item.Index == BaseVectorIndex)
            {
                e.Graphics.FillRectangle(Brushes.Red, e.Bounds);
                e.Graphics.DrawString(e.SubItem.Text, e.Item.Font, Brushes.Yellow, e.Bounds, StringFormat.GenericDefault);
            }
        }

        private void listViewMeasures_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // Column headers are left to the system's default drawing.
            e.DrawDefault = true;
        }

        private void listViewMeasures_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            // Hovering an item repaints every row.
            listViewMeasures.RedrawItems(0, listViewMeasures.Items.Count - 1, true);
        }

        private void AnalogueMeasuresForm_Load(object sender, EventArgs e)
        {
            // Sets the same RC button style as the constructor.
            toolStripButtonUseRC.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        }
    }
}
