/*
 * Shows live values for one protection chosen in the toolbar combo box: its settings grid, filter
 * vectors, calculated measures, analogue inputs, discrete outputs and logic inputs. Assigning
 * CzgConfig fills the combo box, and choosing an entry assigns CzgProtect. That setter clears the
 * views, drops this form's memory-reader subscription, rebuilds every row in
 * CreateProtectParams_4_x_x_x and raises ProtectChangeHandler with the old and new output bit
 * range. Incoming data arrives through HandleData, the ISubscriber callbacks, the OPC callback and
 * the internal Handle* methods, which write into rows by position, so they rely on the row order
 * built there. BaseNum marks a reference row whose angle is subtracted from the others, and a 3000
 * ms timer reruns the build on its second tick after a configuration change.
 */
namespace Melrevio.ARM.Forms2
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using Syrotec.AltFXtension;
    using Melrevio.ARM.ARMGraph2;
    using Melrevio.ARM.Classes;
    using Melrevio.ARM.FormsBaseClasses;
    using Melrevio.ARMLib.Debug;
    using Melrevio.ARMLib.MemoryMap;
    using Melrevio.ARMLib.Terminals;
    using Melrevio.ARMLib.Terminals.TerminalE3;
    using Melrevio.Common;
    using Melrevio.Common.AntiFlickerControls;
    using static Melrevio.Common.Types;
    using Melrevio.CZGForms.Controls;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Chains;
    using Melrevio.CZGLib.CZG2.Protects;
    using Melrevio.UUtils;
    using Settings = Melrevio.ARM.Properties.Settings;

    #endregion

    public partial class ProtectMeasuresForm2 : ProtectMeasuresFormBase, ISettingsSupport, IFontSupport, ISubscriber
    {
        #region Fields

        /// <summary>
        /// Pixels added to the font height to get the settings grid row height in
        /// collapsablePanelSettings_Resize; for example, a 13-pixel font gives 18-pixel rows.
        /// </summary>
        private int _extraSpace = 5;
        /// <summary>
        /// Lookup table for ISubscriber.Handle: each entry ties a memory block address to a
        /// listViewMeasure row (ID), a word offset and a value type. Incoming blocks are matched
        /// against it by address, and entries whose block is larger than the received payload are
        /// ignored.
        /// </summary>
        private readonly List<MemoryMeasureData> m_MemoryMeasures = new List<MemoryMeasureData>();

        /// <summary>
        /// Client id that HandleData checks to recognise the vector buffer. It is also passed out
        /// in ProtectChangeEventArgs so the event subscriber can use the same id when it sets up
        /// the read.
        /// </summary>
        public static int VectClientID = 3;
        /// <summary>
        /// Client id that HandleData checks to recognise the discrete-output buffer; it travels in
        /// ProtectChangeEventArgs together with the output bit range.
        /// </summary>
        public static int OutsClientID = 2;
        /// <summary>
        /// Deferred action stored by UpdateProtectMeasuresForm while a rebuild is pending.
        /// EndBatchChanging runs it after the timer has rebuilt the rows, so a restored base row
        /// exists before it is selected. The field is not cleared after it runs.
        /// </summary>
        private Action _beginBatchChanging;

        /// <summary>
        /// File name only; the constructor prefixes it with the settings profile directory.
        /// </summary>
        private const string SettingsFileName = "ProtectMeasuresForm.xml";

        /// <summary>
        /// Индекс столбца абсолютного значения в таблице измерений
        /// </summary>
        private const int MeasureAbsValueIndex = 1;

        /// <summary>
        /// Индекс столбца относительного значения в таблице измерений
        /// </summary>
        private const int MeasureRelValueIndex = 2;

        /// <summary>
        /// Индекс столбца угла в таблице измерений
        /// </summary>
        private const int MeasureAngleIndex = 3;

        /// <summary>
        /// Индекс столбца абсолютного значения в таблице входных сигналов
        /// </summary>
        private const int InputAbsValueIndex = 1;

        /// <summary>
        /// Индекс столбца относительного значения в таблице входных сигналов
        /// </summary>
        private const int InputRelValueIndex = 2;

        /// <summary>
        /// Индекс столбца угла в таблице входных сигналов
        /// </summary>
        private const int InputAngleIndex = 3;

        /// <summary>
        /// Индекс столбца среднего значения в таблице входных сигналов
        /// </summary>
        private const int InputAverageIndex = 4;

        /// <summary>
        /// Индекс столбца частоты в таблице входных сигналов
        /// </summary>
        private const int InputFreqIndex = 5;

        /// <summary>
        /// Индекс столбца состояния в таблице выходных сигналов
        /// </summary>
        private const int OutputStateIndex = 1;

        /// <summary>
        /// Client ids at or above this value are protection-measure reads. The error log reports
        /// them as a row number equal to the id minus 25, so id 27 is logged as row 2.
        /// </summary>
        private const int MeasureStartIndex = 25;

        /// <summary>
        /// Индекс клиента ImosBufferClientId
        /// </summary>
        public const int ImosBufferClientId = 4;

        /// <summary>
        /// Lowest output bit of the current protection, used as the origin when HandleData locates
        /// output words. The value 512 is only what the first ProtectChangeEventArgs reports as the
        /// previous minimum before any build has run.
        /// </summary>
        private int MinBitOut = 512;
        /// <summary>
        /// Highest output bit of the current protection. It starts at 0 and is recomputed in
        /// CreateProtectParams_4_x_x_x.
        /// </summary>
        private int MaxBitOut;

        /// <summary>
        /// Selected reference row: -1 means none, 0 to 999 is a listViewInput row index, and 1000
        /// or more is a listViewMeasure row index plus 1000 (for example, 1002 is the third measure
        /// row).
        /// </summary>
        private int m_BaseNum = -1;

        private string m_FormSettingsFileName = string.Empty;

        /// <summary>
        /// Counts timer ticks since the last restart. The rebuild runs when it reaches 2, so with
        /// the 3000 ms interval the build happens about six seconds after the timer starts.
        /// </summary>
        private int TimerCount;

        /// <summary>
        /// Set only when ProtectGraphFactory2 classifies the protection as the re-protect kind;
        /// output flags then replace the title of calculated-measure row 1.
        /// </summary>
        private ReProtectData _reProtectData;
        /// <summary>
        /// Set only for the Inf25 kind of protection; its output flag takes over calculated-measure
        /// row 1 in the same way.
        /// </summary>
        private Inf25ProtectData _inf25ProtectData;

        /// <summary>
        /// Memory-map description of the selected protection, assigned in
        /// CreateProtectParams_4_x_x_x. HandleAnalogueInputs, HandleProtectMeasures and
        /// HandleCalcMeasures read it afterwards, so it stays null until the first successful
        /// build.
        /// </summary>
        private ProtectDesc protectDesc;
        private Terminal m_Terminal;
        private Font m_UserFont;
        private CzgConfig2 _czgConfig;
        private CzgProtect2 _czgProtect;

        #endregion

        #region C'tor

        /// <summary>
        /// Builds the designer controls first, because LoadSettings restores layout into those
        /// control instances. It then loads from profile\ProtectMeasuresForm.xml; if that file is
        /// absent, the designer layout is kept.
        /// </summary>
        public ProtectMeasuresForm2(string settingsprofile)
        {
            InitializeComponent();
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
        }

        #endregion

        #region Event

        /// <summary>
        /// Raised on every CzgProtect change, including a change to null, with the previous and new
        /// output bit range.
        /// </summary>
        public event ProtectChangeEventHandler ProtectChangeHandler;

        #endregion

        #region Public Properties

        /// <summary>
        /// Disables the protection combo box while the base class reports an update in progress, so
        /// the selection cannot change halfway through an update.
        /// </summary>
        public override bool IsUpdating
        {
            get { return base.IsUpdating; }
            set
            {
                base.IsUpdating = value;
                toolStripComboBoxProtects.Enabled = !base.IsUpdating;
            }
        }

        public Terminal Terminal
        {
            get { return m_Terminal; }
            set { m_Terminal = value; }
        }

        /// <summary>
        /// Конфигурация
        /// </summary>
        public CzgConfig2 CzgConfig
        {
            // Returns the configuration last assigned through the setter, or null if none has been
            // assigned.
            get
            {
                return _czgConfig;
            }
            // Assigning the same instance does nothing. Assigning null only stores the null: the
            // combo box keeps its old entries and the timer is not restarted.
            set
            {
                if (_czgConfig == value)
                    return;

                _czgConfig = value;

                if (_czgConfig != null)
                {
                    // The previous protection's Index is read before CzgProtect is cleared and is
                    // reused as the combo position to select. With no previous protection,
                    // position 0 is used.
                    int selindex = CzgProtect == null ? 0 : CzgProtect.Index;
                    // Clearing first unsubscribes the old protection and raises the change event
                    // with a null protection. The combo selection below then starts from a known
                    // empty state, so the setter's equality check cannot skip the rebuild.
                    CzgProtect = null;

                    toolStripComboBoxProtects.Items.Clear();
                    for (int i = 0; i < _czgConfig.ProtectList.Count; i++)
                    {
                        // Entries are numbered from 1, so combo position i shows "i+1. Name" and
                        // SelectIndexProtect returns i+1.
                        toolStripComboBoxProtects.Items.Add(new ProtectItem(_czgConfig.ProtectList[i], i + 1));
                    }
                    // The RC button is shown only when the configuration's CZG version is at least
                    // 4.0.2.0.
                    toolStripButtonUseRC.Visible = _czgConfig.Versions.GetVersion(Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG) >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.0.2.0";
                    // Setting SelectedIndex raises SelectedIndexChanged, which assigns CzgProtect
                    // and builds the rows. If the list is shorter than the old index, nothing is
                    // selected and CzgProtect stays null.
                    if (_czgConfig.ProtectList.Count > selindex)
                    {
                        toolStripComboBoxProtects.SelectedIndex = selindex;
                    }

                    if (_czgConfig.Versions[Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG] >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.0.2.0")
                    {
                        // A zero width hides the average column for configurations at or above
                        // this version, while HandleData and the other writers still keep its
                        // subitem filled.
                        listViewInput.Columns[InputAverageIndex].Width = 0;
                    }

                    // The counter is reset and the timer restarted so that
                    // CreateProtectParams_4_x_x_x runs again on the second tick. EndBatchChanging
                    // follows it.
                    TimerCount = 0;
                    timerUpdate.Start();
                }
            }
        }

        private bool IsPrimaryDisplayMode
        {
            get
            {
                return (_czgConfig.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.8") &&
                       Convert.ToBoolean(ResourceHelper.GetParameter(CommonParamType.PrimaryDisplayMode));
            }
        }

        /// <summary>
        /// Получить выбранный индекс защиты в комбобоксе
        /// </summary>
        public int SelectIndexProtect
        {
            // Returns the 1-based number of the selected ProtectItem, or 0 when nothing is
            // selected or the selection is not a ProtectItem.
            get
            {
                ProtectItem protectItem = toolStripComboBoxProtects.SelectedItem as ProtectItem;
                if (protectItem != null)
                    return protectItem.Index;
                return 0;
            }
        }

        /// <summary>
        /// Протекция
        /// </summary>
        public CzgProtect2 CzgProtect
        {
            // Returns the protection currently shown, or null.
            get { return _czgProtect; }
            // Assigning the same instance is ignored. Otherwise five views are cleared (the
            // logic-input list is rebuilt separately), and the old existence flag and output bit
            // range are captured before CreateProtectParams_4_x_x_x overwrites MinBitOut and
            // MaxBitOut.
            set
            {
                if (_czgProtect == value) return;

                dataGridViewSettings.Rows.Clear();
                listViewOutput.Items.Clear();
                listViewInput.Items.Clear();
                listViewMeasure.Items.Clear();
                listViewCalcMeasures.Items.Clear();

                bool prevexist = _czgProtect != null;
                int prevminbitout = MinBitOut;
                int prevmaxbitout = MaxBitOut;

                if (_czgProtect != null)
                {
                    // Unsubscribes this form from the terminal memory reader so reads queued for
                    // the old protection, such as its IMOS block, stop arriving. Terminal must be
                    // set before a second protection is assigned.
                    Terminal.MemoryReader.ExplicitRemove(this);
                }
                _czgProtect = value;

                if (_czgProtect != null)
                {
                    // Both helpers are reset and recreated only for their kind of protection, so
                    // flags from the previous protection cannot alter the new calculated-measure
                    // rows. Each helper targets row 1.
                    _reProtectData = null;
                    _inf25ProtectData = null;
                    if (ProtectGraphFactory2.IsReProtect(_czgProtect))
                    {
                        _reProtectData = new ReProtectData(listViewCalcMeasures, 1);
                    }
                    if (ProtectGraphFactory2.IsInf25Protect(_czgProtect))
                    {
                        _inf25ProtectData = new Inf25ProtectData(listViewCalcMeasures, 1);
                    }
                    // Builds every view for the new protection. The calculated-measures panel is
                    // then shown only when the description lists at least one calculated measure.
                    CreateProtectParams_4_x_x_x(_czgProtect);
                    collapsablePanelCalcMeasures.Visible =
                        protectDesc.CalcMeasures != null && protectDesc.CalcMeasures.Any();
                }

                // The event carries the old and new bit ranges plus the client ids, so a
                // subscriber can move its output and vector reads. When the value is null, the new
                // range is whatever the last build left in MinBitOut and MaxBitOut.
                OnProtectChange(new ProtectChangeEventArgs(prevmaxbitout,
                                                                       prevminbitout,
                                                                       MaxBitOut,
                                                                       MinBitOut,
                                                                       _czgProtect,
                                                                       VectClientID,
                                                                       OutsClientID,
                                                                       prevexist));
            }
        }

        /// <summary>
        /// Runs the action stored by UpdateProtectMeasuresForm, if any. Because the delegate is
        /// kept, each later timer rebuild runs it again until UpdateProtectMeasuresForm replaces
        /// it.
        /// </summary>
        private void EndBatchChanging()
        {
            if (_beginBatchChanging != null)
                _beginBatchChanging();
        }

        public int BaseNum
        {
            // Returns the encoded reference row: -1 for none, a listViewInput row index, or a
            // listViewMeasure row index plus 1000.
            get { return m_BaseNum; }
            // Step one always restores the current base row's normal colours when that row still
            // exists. Step two highlights the new row in red and yellow and names it in the status
            // bar. An out-of-range value becomes -1. Assigning the current value again clears the
            // base: with BaseNum 2, assigning 2 leaves -1 and the "no base vector" text.
            private set
            {
                if (m_BaseNum != -1)
                    if (m_BaseNum >= 1000)
                    {
                        if (m_BaseNum - 1000 < listViewMeasure.Items.Count)
                        {
                            listViewMeasure.Items[m_BaseNum - 1000].BackColor = listViewMeasure.BackColor;
                            listViewMeasure.Items[m_BaseNum - 1000].ForeColor = listViewMeasure.ForeColor;
                        }
                    }
                    else if (m_BaseNum < listViewInput.Items.Count)
                    {
                        listViewInput.Items[m_BaseNum].BackColor = listViewInput.BackColor;
                        listViewInput.Items[m_BaseNum].ForeColor = listViewInput.ForeColor;
                        // Turning the row style off again lets per-subitem colours, such as the
                        // frequency colour written by HandleData, show once the row is no longer
                        // the base.
                        listViewInput.Items[m_BaseNum].UseItemStyleForSubItems = false;
                    }

                if (m_BaseNum != value)
                {
                    m_BaseNum = value;

                    if (m_BaseNum != -1)
                        if (m_BaseNum >= 1000)
                        {
                            if (m_BaseNum - 1000 < listViewMeasure.Items.Count)
                            {
                                listViewMeasure.Items[m_BaseNum - 1000].BackColor = Color.Red;
                                listViewMeasure.Items[m_BaseNum - 1000].ForeColor = Color.Yellow;
                                // Example: with two measure rows, 1001 highlights the second row,
                                // while 1003 fails the bounds check and falls to the branch below.
                                toolStripStatusLabel.Text = Melrevio.Common.Properties.Resources.Melrevio_ARM_BaseVector + listViewMeasure.Items[m_BaseNum - 1000].Text;
                            }
                            else
                            {
                                m_BaseNum = -1;
                                toolStripStatusLabel.Text = Melrevio.Common.Properties.Resources.Melrevio_ARM_BaseVectorNo;
                            }
                        }
                        else if (m_BaseNum < listViewInput.Items.Count)
                        {
                            listViewInput.Items[m_BaseNum].BackColor = Color.Red;
                            listViewInput.Items[m_BaseNum].ForeColor = Color.Yellow;
                            // Row style is applied to all subitems so the whole base row shows red
                            // and yellow, hiding the per-column frequency colour.
                            listViewInput.Items[m_BaseNum].UseItemStyleForSubItems = true;
                            toolStripStatusLabel.Text = Melrevio.Common.Properties.Resources.Melrevio_ARM_BaseVector + listViewInput.Items[m_BaseNum].Text;
                        }
                        else
                        {
                            m_BaseNum = -1;
                            toolStripStatusLabel.Text = Melrevio.Common.Properties.Resources.Melrevio_ARM_BaseVectorNo;
                        }
                }
                else
                {
                    // Reached when the new value equals the old one. This is the toggle-off path
                    // that UpdateBaseNum avoids by comparing first.
                    m_BaseNum = -1;
                    toolStripStatusLabel.Text = Melrevio.Common.Properties.Resources.Melrevio_ARM_BaseVectorNo;
                }
            }
        }

        /// <summary>
        /// Returns false when either analogue list has focus and the mouse pointer is inside either
        /// list's display area, because a right click there selects the base row instead of opening
        /// a context menu. In every other case it returns true.
        /// </summary>
        public bool CanOpenContext
        {
            get
            {
                bool result = true;
                if (listViewInput.Focused || listViewMeasure.Focused)
                {
                    Rectangle rect = listViewInput.RectangleToScreen(listViewInput.DisplayRectangle);
                    if (rect.Contains(MousePosition.X, MousePosition.Y))
                    {
                        result = false;
                    }
                    else
                    {
                        rect = listViewMeasure.RectangleToScreen(listViewMeasure.DisplayRectangle);
                        if (rect.Contains(MousePosition.X, MousePosition.Y))
                        {
                            result = false;
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Also assigns the form Font, which child controls that do not set their own font inherit.
        /// </summary>
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                Font = value;
            }
        }

        /// <summary>
        /// Full path used by the constructor to load layout and by FormClosing to save it.
        /// </summary>
        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

        #endregion

        #region Refresh Protect Parameters

        /// <summary>
        /// Builds all rows for a protection from the terminal's memory-map description, in this
        /// order: settings, vectors, calculated measures, analogue inputs, outputs, IMOS
        /// subscription, logic inputs and base row. The data handlers later fill these rows by
        /// position. A null argument returns at once.
        /// </summary>
        private void CreateProtectParams_4_x_x_x(CzgProtect2 czgprotect)
        {
            if (czgprotect == null)
                return;
            // SelectIndexProtect is 1-based, so selection 3 needs at least three protection
            // descriptions. When the description is not ready, the timer is re-enabled so the
            // build is retried two ticks later, and nothing else is built.
            if (SelectIndexProtect - 1 >= m_Terminal.MapMeasurements.ProtectsDescription.Protects.Count)
            {
                timerUpdate.Enabled = true;
                return;
            }
            //*** структура данных для проекта ***

            protectDesc = m_Terminal.MapMeasurements.ProtectsDescription.Protects[czgprotect.Index];
            // From buffer version 2 onwards, visibility comes from the memory-map description;
            // older versions take it from the protection's LZG configuration.
            var buffersVersion = m_Terminal.MapMeasurements.ConfigDescription.DescriptionBuffersVersion;

            UpdateSettingsView(czgprotect);

            //** векторы фильтров защит ***
            listViewMeasure.Items.Clear();
            collapsablePanelMeasures.Enabled = true;
            int index = 0;
            foreach (ProtectVectorInfo vect in protectDesc.ProtectVectors)
            {
                // The list of protection vectors from the configuration is recomputed on every
                // pass. If the memory description has more vectors than the configuration, an
                // exception is thrown before any row is added, and it propagates out of the
                // CzgProtect setter.
                var lzgvects = czgprotect.Vectors.Where(x => x.LzgVector.IsProtectVector).ToList();
                if (protectDesc.ProtectVectors.Count > lzgvects.Count)
                    throw new ArgumentOutOfRangeException(
                        Properties.Resources
                                  .ProtectMeasuresForm2_CreateProtectParams_4_x_x_x_protect_vectors_count_in_memory_more_than_in_lzg);

                // index counts every description entry, hidden ones included, so lzgvects[index]
                // stays aligned with the description position even when rows are skipped.
                var vectorVisible = buffersVersion >= 2 ? vect.VectorVisible : lzgvects[index].Visible;
                if (vectorVisible)
                {
                    ListViewItem item = listViewMeasure.Items.Add(vect.VectorName);
                    item.SubItems.Add("-");
                    item.SubItems.Add("-");
                    item.SubItems.Add("-");
                    // HandleProtectMeasures finds each row's data through this tag, so rows do not
                    // have to line up with measurement indexes.
                    item.Tag = vect;
                }
                index++;
            }
            if (listViewMeasure.Items.Count > 0)
            {
                // The height allows two extra row heights for the header and margin plus a
                // horizontal scroll bar. For example, 3 rows of 17 pixels with a 17-pixel scroll
                // bar give (3+2)×17+17 = 102 pixels.
                listViewMeasure.Height = (listViewMeasure.Items.Count + 2) *
                                         listViewMeasure.GetItemRect(0).Height +
                                         SystemInformation.HorizontalScrollBarHeight;
                collapsablePanelMeasures.CollapsableHeight =
                    collapsablePanelMeasures.PreferredSize.Height;
            }

            //*** показатели измерений защит***

            listViewCalcMeasures.Items.Clear();
            collapsablePanelCalcMeasures.Enabled = true;
            index = 0;
            foreach (ProtectCalcMeasuresInfo cm in protectDesc.CalcMeasures)
            {
                if (protectDesc.CalcMeasures.Count > czgprotect.CalculatedMeasurands.Count)
                    throw new ArgumentOutOfRangeException(
                        Properties.Resources.ProtectMeasuresForm2_CreateProtectParams_4_x_x_x_protect_calcMeasures_count_in_memory_more_than_in_lzg);

                // Same alignment rule as the vectors: index follows every calculated measure in
                // the description, so it points at the matching CalculatedMeasurands entry.
                var calcMeasuresVisible = buffersVersion >= 2 ? cm.Visible : czgprotect.CalculatedMeasurands[index].Visible;
                if (calcMeasuresVisible)
                {
                    ListViewItem item = listViewCalcMeasures.Items.Add(cm.Name);
                    item.SubItems.Add("-");
                    item.SubItems.Add("-");
                    // HandleCalcMeasures writes rows by counting visible entries in the same
                    // order, not through this tag.
                    item.Tag = cm;
                }
                index++;
            }
            if (listViewCalcMeasures.Items.Count > 0)
            {
                listViewCalcMeasures.Height = (listViewCalcMeasures.Items.Count + 2) *
                                              listViewCalcMeasures.GetItemRect(0).Height + SystemInformation.HorizontalScrollBarHeight;
                collapsablePanelCalcMeasures.CollapsableHeight =
                    collapsablePanelCalcMeasures.PreferredSize.Height;
            }

            //** входные аналоговые сигналы **
            listViewInput.Items.Clear();
            index = 0;
            foreach (ProtectAnalogueInput input in protectDesc.AnalogueInputs)
            {
                // Buffer versions below 2 show every input. Input.Number is 1-based into the
                // terminal's analogue list, and inputs whose number lies past that list are
                // skipped, so row n is the n-th input that passes both tests.
                var analogInputVisible = buffersVersion < 2 || input.Visible;
                if (analogInputVisible &&
                    m_Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs.Count > input.Number - 1)
                {
                    ListViewItem item = listViewInput.Items.Add(m_Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs[input.Number - 1].Name);
                    item.SubItems.Add("-");
                    item.SubItems.Add("-");
                    item.SubItems.Add("-");
                    item.SubItems.Add("-");
                    item.SubItems.Add("-");
                    // HandleAnalogueInputs later replaces this tag with the live data object for
                    // the row.
                    item.Tag = input;
                }
                index++;
            }
            if (listViewInput.Items.Count > 0)
            {
                listViewInput.Height = (listViewInput.Items.Count + 2) *
                                       listViewInput.GetItemRect(0).Height + SystemInformation.HorizontalScrollBarHeight;
                // The input panel height is taken from the list's preferred height plus a scroll
                // bar, unlike the other panels, which use the panel's own preferred height.
                collapsablePanelInputs.CollapsableHeight =
                    listViewInput.PreferredSize.Height + SystemInformation.HorizontalScrollBarHeight;
            }

            //** выходные дискретные сигналы**
            listViewOutput.Items.Clear();
            // MinBitOut starts at memory block 4's size shifted left by 4 (size × 16) and is
            // lowered to the smallest output bit. MaxBitOut starts at 0 and is raised to the
            // largest. For example, with a first bit of 40 and three outputs, the range is 40 to
            // 42.
            MinBitOut = Terminal.MemMapManager[4].Size << 4;
            MaxBitOut = 0;
            // Outputs occupy consecutive bits from the protection's first output bit. The bit
            // number is shown in the state column until HandleData writes the on/off text.
            index = CommFunc.GetOutputFirstBit(CzgConfig, czgprotect);
            foreach (var output in czgprotect.Outputs)
            {
                // The name language follows the UI culture: a culture starting with "ru" uses
                // NameRu, one starting with "es" uses NameEs, and any other culture uses NameEn.
                ListViewItem item = listViewOutput.Items.Add(Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ru")
                    ? output.NameRu
                    : Thread.CurrentThread.CurrentUICulture.Name.StartsWith("es")
                        ? output.NameEs
                        : output.NameEn);
                item.SubItems.Add(index.ToString());
                if (index < MinBitOut)
                    MinBitOut = index;
                if (index > MaxBitOut)
                    MaxBitOut = index;
                index++;
            }

            if (listViewOutput.Items.Count > 0)
            {
                listViewOutput.Height = (listViewOutput.Items.Count + 2)
                    *
                                        listViewOutput.GetItemRect(0).Height + SystemInformation.HorizontalScrollBarHeight;
                collapsablePanelOutputs.CollapsableHeight =
                    collapsablePanelOutputs.PreferredSize.Height;
            }

            if (Terminal.Config91.CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.8")
            {
                var imosblockold = Terminal.MemMapManager[36];
                if (imosblockold != null)
                    if (!Terminal.OpcDataReader.IsSubscriberRegistered(this))
                        Terminal.OpcDataReader.AddRead(this, Melrevio.ARMLib.Discretes.OpcData.OpcDataType.IMOS, (s, args) =>
                        {
                            // Each OPC update converts the IMOS bytes to bits and redraws the
                            // logic inputs of the protection current at callback time.
                            var opcDataReader = s as Melrevio.ARMLib.Discretes.OpcData.OpcDataReader;
                            if (opcDataReader != null)
                                UpdateProtectLogicInputs(CzgProtect, new BitArray(opcDataReader.IMOSOpcData.ToArray()));
                        });
            }
            else
            {
                // Newer configurations read memory block 5 through the memory reader at the
                // terminal measurement period. The replies arrive in ISubscriber.Handle under
                // ImosBufferClientId and are dropped again by ExplicitRemove in the CzgProtect
                // setter.
                var imosblock = Terminal.MemMapManager[5];
                // With a missing or zero-size block nothing is subscribed, so the logic-input rows
                // keep the blank values drawn below.
                if (imosblock != null && imosblock.Size != 0)
                    Terminal.MemoryReader.Add(new MemReaderInfo(imosblock.Address, imosblock.Size,
                                                                Terminal.TerminalMeasuresPeriod), this, ImosBufferClientId);
            }

            //** Инициализация логических входов защиты **
            UpdateProtectLogicInputs(czgprotect, null);

            // The field is reset directly, without the setter, because the input rows were just
            // recreated. Otherwise an old base of 0 would meet the setter's equal-value toggle and
            // end up as -1. The setter call then highlights the first input, or leaves no base
            // when the list is empty.
            m_BaseNum = -1;
            BaseNum = listViewInput.Items.Count > 0 ? 0 : -1;
        }

        /// <summary>
        /// Adds one grid row per setting in DisplayIndex order, hidden ones included. The grid row
        /// index therefore equals the display position that dataGridViewSettings_CellValueChanged
        /// passes to GetSettingByDisplayIndex.
        /// </summary>
        public void UpdateSettingsView(CzgProtect2 czgprotect)
        {
            dataGridViewSettings.Rows.Clear();
            foreach (var setting in czgprotect.Settings.OrderBy(x => x.DisplayIndex))
            {
                int rowIndex = dataGridViewSettings.Rows.Add();

                double transformation = setting.TransFormation;

                // A hidden row is kept rather than skipped so row indexes stay aligned with
                // display indexes.
                dataGridViewSettings.Rows[rowIndex].Visible = setting.VisibleForClient;
                DataGridViewTextBoxCell textBoxCell =
                    (DataGridViewTextBoxCell)dataGridViewSettings.Rows[rowIndex].Cells[0];
                textBoxCell.Value = setting.Name;

                // A lookup happens only when the setting names a limit and that limit is an
                // enum-with-values list. Any other limit type gives null, and the value is then
                // shown as a number.
                Melrevio.CZGLib.LZG2.LzgLimitEnumWithValue limitEnumWithValue = string.IsNullOrEmpty(setting.LzgSetting.SettingsLimitName)
                                                 ? null
                                                 : CzgConfig.LZGConfig.LimitsList[setting.LzgSetting.SettingsLimitName] as Melrevio.CZGLib.LZG2.LzgLimitEnumWithValue;

                var number = IsPrimaryDisplayMode
                                ? setting.Value * transformation
                                : setting.Value;

                textBoxCell = (DataGridViewTextBoxCell)dataGridViewSettings.Rows[rowIndex].Cells[1];
                // Enum matching compares the text of the number with each entry's value text. For
                // example, 2.0 prints as "2" and would show the matching entry's name; a value
                // with no match, such as 0.5, prints as "0.5000" in the current culture.
                textBoxCell.Value = limitEnumWithValue != null && (limitEnumWithValue.Values?.Any(a => a.Value.Equals(number.ToString())) ?? false)
                            ? string.Format(limitEnumWithValue.Values.FirstOrDefault(a => a.Value.Equals(number.ToString()))?.Name)
                            : string.Format("{0:F4}", number);

                // Unit choices are rebuilt for every row. For NominalOrAbsolute, item 0 is the
                // nominal unit and item 1 the absolute unit; the unit-change handler relies on
                // that order.
                var comboBoxCell = (DataGridViewComboBoxCell)dataGridViewSettings.Rows[rowIndex].Cells[2];
                comboBoxCell.Items.Clear();

                switch (setting.LzgSetting.AvailableUnitModes)
                {
                    case Melrevio.CZGLib.LZG.Units.UnitMode.NominalOrAbsolute:
                        comboBoxCell.Items.Add(setting.Unit.NominalName);
                        comboBoxCell.Items.Add(setting.Unit.Name);
                        if (setting.UnitMode == Melrevio.CZGLib.LZG.Units.UnitMode.Nominal)
                        {
                            comboBoxCell.Value = comboBoxCell.Items[0];
                        }
                        else
                        {
                            comboBoxCell.Value = comboBoxCell.Items[1];
                        }
                        break;
                    case Melrevio.CZGLib.LZG.Units.UnitMode.Absolute:
                        comboBoxCell.Items.Add(setting.Unit.Name);
                        comboBoxCell.Value = comboBoxCell.Items[0];
                        break;
                    case Melrevio.CZGLib.LZG.Units.UnitMode.Nominal:
                        comboBoxCell.Items.Add(setting.Unit.NominalName);
                        comboBoxCell.Value = comboBoxCell.Items[0];
                        break;
                }

                // A cell with a single unit is read-only. DisplayStyle Nothing hides the drop-down
                // button, so the cell looks like plain text until it is edited.
                comboBoxCell.ReadOnly = comboBoxCell.Items.Count < 2;
                comboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            }

            if (dataGridViewSettings.Rows.Count > 0)
            {
                // The grid is sized to fit all rows, plus room for a vertical scroll bar in its
                // width, and the panel's collapsed height follows the grid.
                dataGridViewSettings.Height = dataGridViewSettings.PreferredSize.Height;
                dataGridViewSettings.Width = dataGridViewSettings.PreferredSize.Width + SystemInformation.VerticalScrollBarWidth;
                collapsablePanelSettings.CollapsableHeight = collapsablePanelSettings.PreferredSize.Height;
            }
        }

        /// <summary>
        /// Rebuilds the logic-input list from scratch. The first row is the protection-enable
        /// signal; the rest pair czgprotect.LogicalInputs with LzgProtect.LogicInputs starting at
        /// position 3. With null bits every value is blank on white, which is used for the initial
        /// build and after a read error.
        /// </summary>
        private void UpdateProtectLogicInputs(CzgProtect2 czgprotect, BitArray imosesValues)
        {
            string value = string.Empty;
            Color backcolor = Color.White;

            listViewLogicInputs.Items.Clear();

            if (imosesValues != null)
            {
                if (czgprotect.ProtectEnableLogicalSignal != null)
                {
                    // The IMOS index is the bit position in the received bytes, using BitArray
                    // order (bit 0 of the first byte is index 0), so byte 1 bit 2 is index 10.
                    var iflag = imosesValues[czgprotect.ProtectEnableLogicalSignal.Index];
                    string name = CzgConfig.Matrix.ImosList[czgprotect.ProtectEnableLogicalSignal.Index].Name;
                    value = string.Format("{0} [ {1} ]", iflag ? "+" : "-", name);
                    // A set bit shows as "+ [name]" on light pink and a clear bit as "- [name]" on
                    // white. A signal with no IMOS binding shows the resource text on light grey.
                    backcolor = iflag ? Color.LightPink : Color.White;
                }
                else
                {
                    value = Properties.Resources.ProtectMeasuresForm2_UpdateProtectLogicInputs_no_imos;
                    backcolor = Color.LightGray;
                }
            }

            int itemIndex = 0;
            // This row uses the value and colour prepared above; without bit data they stay empty
            // and white.
            listViewLogicInputs.Items.Add(new ListViewItem(new string[] {czgprotect.LzgProtect.LogicInputs[0].Name, value}));
            listViewLogicInputs.Items[itemIndex].BackColor = backcolor;
            ++itemIndex;

            // LzgProtect.LogicInputs positions 1 and 2 are not used: the second row is named from
            // position 3, the third from position 4, and so on.
            int logicinpnumber = 4;
            foreach (var protectLogicalInput in czgprotect.LogicalInputs)
            {
                if (imosesValues != null)
                {
                    if (protectLogicalInput.IMOS != null)
                    {
                        var iflag = imosesValues[protectLogicalInput.IMOS.Index];
                        string name = CzgConfig.Matrix.ImosList[protectLogicalInput.IMOS.Index].Name;
                        value = string.Format("{0} [ {1} ]", iflag ? "+" : "-", name);
                        backcolor = iflag ? Color.LightPink : Color.White;
                    }
                    else
                    {
                        value = Properties.Resources.ProtectMeasuresForm2_UpdateProtectLogicInputs_no_imos;
                        backcolor = Color.LightGray;
                    }
                }
                else
                {
                    value = string.Empty;
                    backcolor = Color.White;
                }

                listViewLogicInputs.Items.Add(new ListViewItem(new string[] { czgprotect.LzgProtect.LogicInputs[logicinpnumber - 1].Name, value }));
                listViewLogicInputs.Items[itemIndex].BackColor = backcolor;
                ++itemIndex;
                ++logicinpnumber;
            }

            // GetItemRect(0) always has a row to measure, because the enable-signal row is added
            // unconditionally.
            listViewLogicInputs.Height = (listViewLogicInputs.Items.Count + 2) * listViewLogicInputs.GetItemRect(0).Height + SystemInformation.HorizontalScrollBarHeight;

            collapsablePanelLogicInputs.CollapsableHeight = collapsablePanelLogicInputs.PreferredSize.Height;
        }

        #endregion

        #region IMemoryHandler implementation

        /// <summary>
        /// Decodes the raw vector and output buffers, selected by client id. In the vector buffer,
        /// bytes 0–3 are a header, then each chain has two Int16 values (X, Y) in ChainList order,
        /// followed by an (A, B) UInt16 pair per frequency group. Values are written into the
        /// existing rows.
        /// </summary>
        public void HandleData(int clientid, List<byte> data)
        {
            if (clientid == VectClientID)
            {
                string val = "";
                int indexChain = 0;
                // Chains of the Backlash type are excluded from the count of vector slots. For
                // example, with 6 such chains, frAbOffs is 4+5×4 = 24, and frequency group 1 is
                // read at byte 4+24+4 = 32.
                int cnt = _czgConfig.ChainList.Count(t => t.ChainGroup.ChainType != Melrevio.CZGLib.CZG2.Chains.CzgChainType2.Backlash);
                int frAbOffs = 4 + ((cnt - 1) * 4);

                foreach (var input in _czgProtect.Inputs)
                {
                    if (input.Binding == null)
                    {
                        DebugManager.AppendDebugMessageWithLevel(
                            Melrevio.Common.Properties.Resources.Melrevio_ARM_ParmaIsNull +
                            string.Format(Melrevio.Common.Properties.Resources.Core_ModuleMethod,
                                          "ProtectMeasuresForm2.cs",
                                          "HandleData()"),
                            Melrevio.ARMLib.Debug.DebugLevel.E3_ARM_EXCEPTION);
                        continue;
                    }


                    var phChainGr = input.Binding.ChainGroup;

                    int frGrInd = phChainGr.FrequencyGroup.Index;

                    FREQ_AB freqAB = new FREQ_AB(
                        Utils.ByteArrayToUShort(data, 4 + frAbOffs + frGrInd * 4),
                        Utils.ByteArrayToUShort(data, 4 + frAbOffs + frGrInd * 4 + 2));
                    double freq;
                    try
                    {
                        // Frequency is 100 divided by (A/65536 + B). For example, A=0 and B=2 give
                        // 50.0, while A=32768 and B=1 give 100/1.5 ≈ 66.7. If the calculation
                        // throws, 50.0 is shown and the error is logged.
                        freq = 100.0 / ((freqAB.A * 1.0 / 65536.0) + freqAB.B);
                    }
                    catch (Exception e)
                    {
                        freq = 50.0;
                        DebugManager.AppendDebugMessageWithLevel(
                            Properties.Resources.ProtectMeasuresForm2_FrequencyCalculationError,
                            e,
                            Melrevio.ARMLib.Debug.DebugLevel.E3_ARM_EXCEPTION);
                    }

                    foreach (var phChain in phChainGr.Chains)
                    {
                        double amp = 0;
                        double ampAngle = 0.0;

                        // Backlash chains have no X/Y slot, so their amplitude and angle stay 0.
                        if (phChainGr.ChainType != Melrevio.CZGLib.CZG2.Chains.CzgChainType2.Backlash)
                        {
                            // The slot offset uses the chain's position in the full ChainList. For
                            // example, position 2 reads X at bytes 12–13 and Y at bytes 14–15.
                            int offset = 4 + _czgConfig.ChainList.IndexOf(phChain) * 4;
                            var xy = new ADC_XY(BitConverter.ToInt16(data.ToArray(), offset),
                                                BitConverter.ToInt16(data.ToArray(), offset + 2));
                            amp = Melrevio.Common.Common.GetAmplitude(xy.X, xy.Y);
                            ampAngle = Melrevio.Common.Common.GetAngleAmplitude(xy.X, xy.Y);
                        }


                        double percent = 0;
                        double value = 0;

                        var realphasechain = phChain as Melrevio.CZGLib.CZG2.Chains.CzgRealChain2;
                        if (realphasechain != null)
                        {
                            // Absolute value is the amplitude times this factor, times 16, times
                            // the sensor input/output ratio; the relative value divides that by
                            // the chain nominal. Both stay 0 when the sensor output or nominal is
                            // 0, which avoids dividing by zero.
                            double realamp_1 = (1.0 /
                                              (0.00625 * _czgConfig.WorkingFrequency.CountSamples / 2.0 * 32768.0 *
                                               Math.Sqrt(2)));
                            if (realphasechain.SensorOutputValue != 0.0 &&
                                realphasechain.Nominal != 0.0)
                            {
                                value = amp * realamp_1 * 16.0 *
                                        realphasechain.SensorInputValue / realphasechain.SensorOutputValue;
                                percent = value / realphasechain.Nominal;
                            }
                            // The frequency text is updated only for real chains; any other chain
                            // shows the text left by the previous chain.
                            val = "  " + string.Format("{0:F1}", freq);
                        }

                        // Settings.Default.Digits sets the number of decimals; for example, with
                        // 3, the value 1.23456 becomes "  1.235".
                        string abs = "  " + string.Format("{0:F" + Settings.Default.Digits + "}", value);
                        string rel = "  " + string.Format("{0:F" + Settings.Default.Digits + "}", percent);
                        string ang = "  " + string.Format("{0:F1}", ampAngle);

                        // The n-th chain processed writes row n of listViewInput, so values depend
                        // on chains and rows being in the same order. Chains past the last row are
                        // counted but not shown.
                        if (indexChain < listViewInput.Items.Count)
                        {
                            listViewInput.Items[indexChain].SubItems[InputAbsValueIndex].Text =
                                abs;
                            listViewInput.Items[indexChain].SubItems[InputRelValueIndex].Text =
                                rel;
                            listViewInput.Items[indexChain].SubItems[InputAngleIndex].Text =
                                ang;
                            listViewInput.Items[indexChain].SubItems[InputAverageIndex].Text =
                                "";
                            listViewInput.Items[indexChain].SubItems[InputFreqIndex].Text =
                                val;
                            // The frequency column colour identifies the frequency group (0 to 4);
                            // other group indexes keep whatever colour the cell already had.
                            switch (frGrInd)
                            {
                                case 0:
                                    listViewInput.Items[indexChain].SubItems[InputFreqIndex].ForeColor =
                                        Color.Green;
                                    break;
                                case 1:
                                    listViewInput.Items[indexChain].SubItems[InputFreqIndex].ForeColor = Color.Red;
                                    break;
                                case 2:
                                    listViewInput.Items[indexChain].SubItems[InputFreqIndex].ForeColor =
                                        Color.Maroon;
                                    break;
                                case 3:
                                    listViewInput.Items[indexChain].SubItems[InputFreqIndex].ForeColor =
                                        Color.Purple;
                                    break;
                                case 4:
                                    listViewInput.Items[indexChain].SubItems[InputFreqIndex].ForeColor =
                                        Color.Cyan;
                                    break;
                            }
                        }
                        ++indexChain;
                    }
                }

                try
                {
                    // The base angle is read from the displayed text before any row is shifted, so
                    // the base row itself becomes 0.0. Leading spaces in the text are accepted by
                    // the number parse.
                    double baseValue = BaseNum != -1
                                           ? Convert.ToDouble(
                                               BaseNum >= 1000
                                                   ? listViewMeasure.Items[BaseNum - 1000].SubItems[MeasureAngleIndex].Text
                                                   : listViewInput.Items[BaseNum].SubItems[InputAngleIndex].Text)
                                           : 0.0;

                    int i;
                    for (i = 0; i < listViewInput.Items.Count; i++)
                    {
                        double angle = Convert.ToDouble(listViewInput.Items[i].SubItems[InputAngleIndex].Text);
                        // Shifted angles are wrapped into the −180 to 180 range. For example, with
                        // a base of 30, an angle of −170 becomes −200 and then +160.
                        angle -= baseValue;
                        if (angle > 180)
                            angle -= 360;
                        else if (angle < -180)
                            angle += 360;
                        listViewInput.Items[i].SubItems[InputAngleIndex].Text = string.Format("{0:F1}", angle);
                    }

                    for (i = 0; i < listViewMeasure.Items.Count; i++)
                    {
                        // Measure rows that still show the placeholder resource text are not
                        // shifted. A row whose text cannot be parsed throws, which is logged and
                        // leaves the remaining rows unshifted.
                        if (listViewMeasure.Items[i].SubItems[MeasureAbsValueIndex].Text != Properties.Resources.ProtectMeasuresForm2_HandleData__)
                        {
                            double angle = Convert.ToDouble(listViewMeasure.Items[i].SubItems[MeasureAngleIndex].Text);
                            angle -= baseValue;
                            if (angle > 180)
                                angle -= 360;
                            else if (angle < -180)
                                angle += 360;
                            listViewMeasure.Items[i].SubItems[MeasureAngleIndex].Text = string.Format("{0:F1}", angle);
                        }
                    }
                }
                catch (Exception exc)
                {
                    DebugManager.AppendDebugMessageWithLevel(Properties.Resources.ProtectMeasuresForm2_ErrorAngleCorrecting, exc, Melrevio.ARMLib.Debug.DebugLevel.E3_ARM_EXCEPTION);
                }
            }
            else if (clientid == OutsClientID)
            {
                int i = 0;
                // Output bits are consecutive, starting at the protection's first output bit, in
                // the same order as the rows built in CreateProtectParams_4_x_x_x.
                int index = CommFunc.GetOutputFirstBit(CzgConfig, _czgProtect);

                foreach (CzgProtectOutput2 output in _czgProtect.Outputs)
                {
                    // Any extra outputs beyond the rows are ignored by returning early.
                    if (i >= listViewOutput.Items.Count)
                        return;
                    // The 16-bit word is located relative to the word holding MinBitOut, after the
                    // 4-byte header. For example, with MinBitOut 40 and bit 50, the word is 3−2 =
                    // 1 at bytes 6–7, and the tested bit is 50 % 16 = 2.
                    var bytes = (index / 16) - (MinBitOut / 16);
                    ushort value = BitConverter.ToUInt16(data.ToArray(), 4 + bytes * 2);
                    bool oflag = (value & (1 << (index % 16))) != 0;
                    // For the re-protect kind, outputs 3 and 6 raise flags that replace
                    // calculated-measure row 1 with a fault title. For the Inf25 kind, output 2
                    // does the same.
                    if (_reProtectData != null)
                    {
                        switch (output.Index)
                        {
                            case 3:
                                _reProtectData.Error17Hz = oflag;
                                break;
                            case 6:
                                _reProtectData.MotskRe = oflag;
                                break;
                        }
                    }
                    if (_inf25ProtectData != null)
                    {
                        int indOutsList = output.Index;
                        if (indOutsList == 2)
                        {
                            _inf25ProtectData.Error25Hz = oflag;
                        }
                    }
                    if (oflag)
                    {
                        listViewOutput.Items[i].SubItems[OutputStateIndex].Text = Properties.Resources.ProtectMeasuresForm2_HandleData__1;
                        // Row style is switched off so the subitem's own red background and yellow
                        // text are drawn.
                        listViewOutput.Items[i].UseItemStyleForSubItems = false;
                        listViewOutput.Items[i].SubItems[OutputStateIndex].BackColor = Color.Red;
                        // The post-increment moves to the next row only after both colours are
                        // set.
                        listViewOutput.Items[i++].SubItems[OutputStateIndex].ForeColor = Color.Yellow;
                    }
                    else
                    {
                        listViewOutput.Items[i].SubItems[OutputStateIndex].Text = Properties.Resources.ProtectMeasuresForm2_HandleData__0;
                        listViewOutput.Items[i].UseItemStyleForSubItems = true;
                        listViewOutput.Items[i].SubItems[OutputStateIndex].BackColor = Color.White;
                        listViewOutput.Items[i++].SubItems[OutputStateIndex].ForeColor = Color.Black;
                    }
                    ++index;
                }
            }
        }

        #endregion

        #region EventHandlers

        #region Form events

        /// <summary>
        /// Switching entries reassigns CzgProtect, which clears, rebuilds and raises
        /// ProtectChangeHandler.
        /// </summary>
        private void toolStripComboBoxProtects_SelectedIndexChanged(object sender, EventArgs e)
        {
            CzgProtect = ((ProtectItem)toolStripComboBoxProtects.SelectedItem).Protect;
        }

        /// <summary>
        /// Clearing CzgProtect first drops the memory-reader subscription and tells subscribers
        /// that no protection is shown. The OPC read is then removed and the layout is saved to the
        /// profile file.
        /// </summary>
        private void ProtectMeasuresForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            CzgProtect = null;
            Terminal.OpcDataReader.RemoveRead(this);

            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
        }

        #endregion

        /// <summary>
        /// Rows use default drawing; the subitem handler below draws the text.
        /// </summary>
        private void listViewInput_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Custom drawing: an out-of-range index falls back to default drawing. A selected row is
        /// drawn white on blue and other rows in the subitem's own colour, so frequency colours
        /// stay visible. The base row is drawn last in yellow on red, so it keeps its highlight
        /// even when selected.
        /// </summary>
        private void listViewInput_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (e.ItemIndex < 0 || e.ItemIndex >= listViewInput.Items.Count)
            {
                e.DrawDefault = true;
                return;
            }

            if ((e.ItemState & ListViewItemStates.Selected) == ListViewItemStates.Selected ||
                e.Item.Selected)
            {
                e.Graphics.FillRectangle(Brushes.Blue, e.Bounds);
                e.Graphics.DrawString(e.SubItem.Text,
                                      e.Item.Font,
                                      Brushes.White,
                                      e.Bounds, StringFormat.GenericDefault);
            }
            else
            {
                using (Brush br = new SolidBrush(e.SubItem.ForeColor))
                    e.Graphics.DrawString(e.SubItem.Text,
                                          e.Item.Font,
                                          br,
                                          e.Bounds, StringFormat.GenericDefault);
            }
            if (e.Item.Index == BaseNum)
            {
                e.Graphics.FillRectangle(Brushes.Red, e.Bounds);
                e.Graphics.DrawString(e.SubItem.Text,
                                      e.Item.Font,
                                      Brushes.Yellow,
                                      e.Bounds, StringFormat.GenericDefault);
            }
        }

        private void listViewInput_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// The list fills the panel except for 20 pixels at the top, and the splitter cannot shrink
        /// the panel below its collapsed height.
        /// </summary>
        private void collapsablePanelInputs_Resize(object sender, EventArgs e)
        {
            listViewInput.Height = collapsablePanelInputs.Height - 20;
            splitter1.MinSize = collapsablePanelInputs.CollapsableHeight;
        }

        /// <summary>
        /// The grid reuses its editing control, so the handler is removed before it is added. This
        /// keeps exactly one subscription no matter how many times editing starts.
        /// </summary>
        private void dataGridViewSettings_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var combo = e.Control as ComboBox;
            if (combo != null)
            {
                combo.SelectedIndexChanged -= cmbBxMeasurand_SelectedIndexChanged;
                combo.SelectedIndexChanged += cmbBxMeasurand_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// Writes the chosen item into the cell as soon as the drop-down selection changes. This
        /// raises CellValueChanged at once, without waiting for the user to leave the cell.
        /// </summary>
        private void cmbBxMeasurand_SelectedIndexChanged(object sender, EventArgs e)
        {
            var combo = sender as DataGridViewComboBoxEditingControl;
            var currentCell = dataGridViewSettings.CurrentCell as DataGridViewComboBoxCell;
            if (combo == null || currentCell == null)
                return;

            currentCell.Value = currentCell.Items[combo.SelectedIndex];
        }

        private void listViewMeasure_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void listViewMeasure_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Same drawing rules as the input list, except that the base check subtracts 1000, because
        /// measure rows are encoded that way in BaseNum.
        /// </summary>
        private void listViewMeasure_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (e.ItemIndex < 0 || e.ItemIndex >= listViewMeasure.Items.Count)
            {
                e.DrawDefault = true;
                return;
            }

            if ((e.ItemState & ListViewItemStates.Selected) == ListViewItemStates.Selected ||
                e.Item.Selected)
            {
                e.Graphics.FillRectangle(Brushes.Blue, e.Bounds);
                e.Graphics.DrawString(e.SubItem.Text,
                                      e.Item.Font,
                                      Brushes.White,
                                      e.Bounds,
                                      StringFormat.GenericDefault);
            }
            else
            {
                using (Brush br = new SolidBrush(e.SubItem.ForeColor))
                    e.Graphics.DrawString(e.SubItem.Text,
                                          e.Item.Font,
                                          br,
                                          e.Bounds,
                                          StringFormat.GenericDefault);
            }
            if (e.Item.Index == BaseNum - 1000)
            {
                e.Graphics.FillRectangle(Brushes.Red, e.Bounds);
                e.Graphics.DrawString(e.SubItem.Text,
                                      e.Item.Font,
                                      Brushes.Yellow,
                                      e.Bounds,
                                      StringFormat.GenericDefault);
            }
        }

        /// <summary>
        /// All settings rows are resized to font height plus _extraSpace, but only when row 0
        /// differs, so an unchanged font costs nothing. After such a resize, a left panel as wide
        /// as the form is cut to half its width.
        /// </summary>
        private void collapsablePanelSettings_Resize(object sender, EventArgs e)
        {
            int rowHeight = Font.Height + _extraSpace;
            if (dataGridViewSettings.Rows.Count > 0 && dataGridViewSettings.Rows[0].Height != rowHeight)
            {
                for (int i = 0; i < dataGridViewSettings.Rows.Count; i++)
                {
                    dataGridViewSettings.Rows[i].Height = rowHeight;
                }
                if (panelLeft.Width >= Width)
                {
                    panelLeft.Width = Width / 2;
                }
            }
            dataGridViewSettings.Height = collapsablePanelSettings.Height - 20;
            splitter4.MinSize = collapsablePanelSettings.CollapsableHeight;
        }

        /// <summary>
        /// Recomputes the value column when the unit cell of an editable row changes; other
        /// columns, header rows and read-only cells are ignored. Item 0 shows nominal units: a
        /// value of 2 stored in absolute units with nominal 5 becomes 0.4000. Item 1 shows absolute
        /// units: 0.4 stored as nominal with nominal 5 becomes 2.0000 (transformation 1).
        /// </summary>
        private void dataGridViewSettings_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 2 || e.RowIndex <= -1 || e.RowIndex >= dataGridViewSettings.Rows.Count || dataGridViewSettings.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly)
                return;

            int valueRowIndex = e.RowIndex;

            // The grid row index is used as the display index, which holds because
            // UpdateSettingsView adds rows in DisplayIndex order and keeps hidden ones.
            CzgProtectSetting2 tsetting = CzgProtect.GetSettingByDisplayIndex(valueRowIndex);

            var cell = (DataGridViewComboBoxCell)dataGridViewSettings.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell.Items.Count < 2)
                return;

            if (cell.Value == null)
                return;

            if (cell.Items.IndexOf(cell.Value) == 0)
            {
                // A zero nominal, or a value already stored in nominal units, is shown unchanged.
                if (tsetting.UnitMode != Melrevio.CZGLib.LZG.Units.UnitMode.Nominal && tsetting.Nominal != 0)
                    dataGridViewSettings.Rows[e.RowIndex].Cells[1].Value = string.Format("{0:F4}", tsetting.Value / tsetting.Nominal);
                else dataGridViewSettings.Rows[e.RowIndex].Cells[1].Value = string.Format("{0:F4}", tsetting.Value);
            }
            else if (cell.Items.IndexOf(cell.Value) == 1)
            {
                // The primary-display transformation is applied only on the absolute branch.
                double value = IsPrimaryDisplayMode ? tsetting.Value * tsetting.TransFormation : tsetting.Value;

                if (tsetting.UnitMode == Melrevio.CZGLib.LZG.Units.UnitMode.Nominal)
                    dataGridViewSettings.Rows[e.RowIndex].Cells[1].Value = string.Format("{0:F4}", value * tsetting.Nominal);
                else dataGridViewSettings.Rows[e.RowIndex].Cells[1].Value = string.Format("{0:F4}", value);
            }
        }

        /// <summary>
        /// A right click on an input row makes that row the base. Because the BaseNum setter
        /// toggles on an equal value, right-clicking the current base clears it.
        /// </summary>
        private void listViewInput_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                listViewInput.GetItemAt(e.X, e.Y)
                    .IfNotNull(item => BaseNum = item.Index, 0);
            }
        }

        private void listViewMeasure_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Adding 1000 encodes the row as a measure row in BaseNum.
                listViewMeasure.GetItemAt(e.X, e.Y)
                    .IfNotNull(item => BaseNum = item.Index + 1000, 0);
            }
        }

        #endregion

        #region ISettingsSupport Members

        /// <summary>
        /// Restores the saved layout for each panel, grid and list. A missing file is skipped
        /// silently; a failure during loading is reported to the user, and controls not yet
        /// restored keep their designer values.
        /// </summary>
        void ISettingsSupport.LoadSettings(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return;
            }

            try
            {
                Initialize(fileName);

                LoadSetting(ref collapsablePanelSettings);
                LoadSetting(ref collapsablePanelInputs);
                LoadSetting(ref collapsablePanelOutputs);
                LoadSetting(ref collapsablePanelMeasures);
                LoadSetting(ref collapsablePanelCalcMeasures);
                LoadSetting(ref collapsablePanelLogicInputs);
                LoadSetting(ref dataGridViewSettings);
                LoadSetting(ref listViewInput);
                LoadSetting(ref listViewOutput);
                LoadSetting(ref listViewMeasure);
                LoadSetting(ref listViewCalcMeasures);
                LoadSetting(ref listViewLogicInputs);
                LoadSetting(ref panelLeft);
            }
            catch (Exception e)
            {
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, e);
            }
        }

        /// <summary>
        /// Saves every control of these four types through the base class; a failure is shown to
        /// the user instead of being thrown.
        /// </summary>
        void ISettingsSupport.SaveSettings(string fileName)
        {
            List<Type> controlsTypes = new List<Type>
                                           {
                                               typeof (DataGridView),
                                               typeof (ListViewNf),
                                               typeof (Panel),
                                               typeof (CollapsablePanel)
                                           };
            try
            {
                SaveSettings(controlsTypes, fileName);
            }
            catch (Exception e)
            {
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, e);
            }
        }

        #endregion

        /// <summary>
        /// Selects the protection with the given 1-based number, or the first entry when there is
        /// no match, which triggers a rebuild. While the timer is running, the base row does not
        /// exist yet, so the base change is stored and applied after the timed rebuild; otherwise
        /// it is applied immediately.
        /// </summary>
        public void UpdateProtectMeasuresForm(ProtectMeasures protectMeasures)
        {
            var protectitems = toolStripComboBoxProtects.Items.OfType<ProtectItem>().ToList();
            var selectedprotect = protectitems.FirstOrDefault(a => a.Index == protectMeasures.IndexProtect);
            toolStripComboBoxProtects.SelectedIndex = selectedprotect != null ? protectitems.IndexOf(selectedprotect) : 0;

            if (!timerUpdate.Enabled)
            {
                UpdateBaseNum(protectMeasures.BaseNum);
            }
            else
            {
                _beginBatchChanging = () => { UpdateBaseNum(protectMeasures.BaseNum); };
            }
        }

        /// <summary>
        /// On load, the left panel is made at least a fifth of the form width.
        /// </summary>
        private void ProtectMeasuresForm2_Load(object sender, EventArgs e)
        {
            panelLeft.Width = Math.Max(Width / 5, panelLeft.Width);
        }

        /// <summary>
        /// Every tick increments the counter. On the second tick the timer stops, the counter
        /// resets, the rows are rebuilt for the current protection and the deferred base change
        /// runs.
        /// </summary>
        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            ++TimerCount;
            if (TimerCount >= 2)
            {
                timerUpdate.Enabled = false;
                TimerCount = 0;
                CreateProtectParams_4_x_x_x(CzgProtect);

                EndBatchChanging();
            }
        }

        public void UpdateBaseNum(int baseNum)
        {
            // An equal value would toggle the base off, so a restored base is only set when it differs.
            if (BaseNum != baseNum)
                BaseNum = baseNum;
        }

        /// <summary>
        /// Handlers are invoked only when at least one is attached.
        /// </summary>
        private void OnProtectChange(ProtectChangeEventArgs e)
        {
            ProtectChangeHandler?.Invoke(this, e);
        }

        #region Memories

        /// <summary>
        /// Selects how ISubscriber.Handle reads a value: Double reads 8 bytes as a double, and Word
        /// reads 2 bytes as a signed Int16.
        /// </summary>
        private enum MemDataType
        {
            Double,
            Word
        }

        /// <summary>
        /// Offset is in 16-bit words from the start of the whole memory buffer. The block's
        /// OffsetInBuffer is subtracted to find the value inside a received block, and ID is the
        /// listViewMeasure row to write.
        /// </summary>
        private class MemoryMeasureData
        {
            public readonly int Offset;
            public readonly int ID;
            public readonly Melrevio.CZGLib.LZG.Memory.LZGMemoryBlock DataLzgMemoryBlock;
            public readonly MemDataType DataType;

            public MemoryMeasureData(int offset,
                                     int id,
                                     Melrevio.CZGLib.LZG.Memory.LZGMemoryBlock dataLzgMemoryBlock,
                                     MemDataType dataType)
            {
                Offset = offset;
                ID = id;
                DataLzgMemoryBlock = dataLzgMemoryBlock;
                DataType = dataType;
            }
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Combo-box entry pairing a protection with its 1-based number. ToString gives "N. Name",
        /// for example "2. Name", or an empty string when Protect is null.
        /// </summary>
        private class ProtectItem
        {
            public readonly CzgProtect2 Protect;
            public readonly int Index = -1;

            public ProtectItem(CzgProtect2 protect, int index)
            {
                Protect = protect;
                Index = index;
            }

            public override string ToString()
            {
                if (Protect == null)
                    return string.Empty;
                return string.Format("{0}. {1}", Index, Protect.Name);
            }
        }

        /// <summary>
        /// Tracks two output flags for the re-protect kind. Setting a flag to true blanks row
        /// RIndex of the calculated-measure list and writes a fault title there; setting it to
        /// false only stores the flag.
        /// </summary>
        private class ReProtectData
        {
            private readonly ListView listView;
            private bool m_Error17Hz;
            private bool m_MotskRe;
            public readonly int RIndex = 1;

            public ReProtectData(ListView list, int index)
            {
                listView = list;
                RIndex = index;
            }

            public bool MotskRe
            {
                get { return m_MotskRe; }
                set
                {
                    m_MotskRe = value;
                    if (m_MotskRe && RIndex > -1 && listView != null && listView.Items.Count > RIndex)
                    {
                        for (int i = 0; i < listView.Items[RIndex].SubItems.Count; i++)
                        {
                            listView.Items[RIndex].SubItems[i].Text = string.Empty;
                        }
                        listView.Items[RIndex].Text = Properties.Resources.ReProtectData_MotskRe_Отскок_щетки;
                    }
                }
            }

            public bool Error17Hz
            {
                get { return m_Error17Hz; }
                set
                {
                    m_Error17Hz = value;
                    if (m_Error17Hz && RIndex > -1 && listView != null && listView.Items.Count > RIndex)
                    {
                        for (int i = 0; i < listView.Items[RIndex].SubItems.Count; i++)
                        {
                            listView.Items[RIndex].SubItems[i].Text = string.Empty;
                        }
                        listView.Items[RIndex].Text = Properties.Resources.ReProtectData_Error17Hz_Неисправность_U17Гц;
                    }
                }
            }

            /// <summary>
            /// While this is true, HandleCalcMeasures leaves row RIndex alone, so the fault title
            /// is not overwritten.
            /// </summary>
            public bool IsSpecificTitle
            {
                get { return m_Error17Hz || m_MotskRe; }
            }
        }

        /// <summary>
        /// Inf25 counterpart of ReProtectData with a single flag, handled the same way for row
        /// RIndex.
        /// </summary>
        private class Inf25ProtectData
        {
            private readonly ListView listView;
            private bool _error25Hz;
            public readonly int RIndex = 1;

            public Inf25ProtectData(ListView list, int index)
            {
                listView = list;
                RIndex = index;
            }

            public bool Error25Hz
            {
                get { return _error25Hz; }
                set
                {
                    _error25Hz = value;
                    if (_error25Hz && RIndex > -1 && listView != null && listView.Items.Count > RIndex)
                    {
                        for (int i = 0; i < listView.Items[RIndex].SubItems.Count; i++)
                        {
                            listView.Items[RIndex].SubItems[i].Text = string.Empty;
                        }
                        listView.Items[RIndex].Text = Properties.Resources.Inf25ProtectData_Error25Hz_Неисправно_U25Гц;
                    }
                }
            }

            public bool IsSpecificTitle
            {
                // Checked by HandleCalcMeasures to decide whether to leave row RIndex as written
                // by Error25Hz.
                get { return _error25Hz; }
            }
        }

        /// <summary>
        /// Carries the previous and new output bit ranges, the new protection, both client ids, and
        /// whether a protection existed before the change.
        /// </summary>
        public class ProtectChangeEventArgs : EventArgs
        {
            public CzgProtect2 NewCZGProtect;
            public int NewMaxBitOut;
            public int NewMinBitOut;
            public bool OldExist;
            public int OldMaxBitOut;
            public int OldMinBitOut;
            public int OutsClientID;
            public int VectClientID;

            public ProtectChangeEventArgs(int oldmaxbitout,
                                          int oldminbitout,
                                          int newmaxbitout,
                                          int newminbitout,
                                          CzgProtect2 czgprotect,
                                          int vectclientid,
                                          int outsclientid,
                                          bool oldexist)
            {
                OldMaxBitOut = oldmaxbitout;
                OldMinBitOut = oldminbitout;
                NewMaxBitOut = newmaxbitout;
                NewMinBitOut = newminbitout;
                NewCZGProtect = czgprotect;
                VectClientID = vectclientid;
                OutsClientID = outsclientid;
                OldExist = oldexist;
            }
        }

        public delegate void ProtectChangeEventHandler(object sender, ProtectChangeEventArgs e);

        #endregion

        #region ISubscriber Members

        /// <summary>
        /// For IMOS replies, the 4-byte header is removed from the caller's list and the rest
        /// becomes logic-input bits. For measure replies (id 25 or more), the first 4 bytes hold
        /// the block address. Every table entry with that address whose block fits in the payload
        /// writes its value into the row given by its ID, replacing the row derived from the client
        /// id.
        /// </summary>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            if (clientid == ImosBufferClientId)
            {
                // RemoveRange modifies the list passed in, so any further use of data by the
                // caller sees it without the header.
                data.RemoveRange(0, 4);
                UpdateProtectLogicInputs(CzgProtect, new BitArray(data.ToArray()));
            }
            else if (clientid >= MeasureStartIndex)
            {
                int clmnindex = clientid - MeasureStartIndex;
                if (clmnindex < listViewMeasure.Items.Count)
                {
                    var addr = BitConverter.ToInt32(data.ToArray(), 0);
                    // Entries are kept only when the payload after the 4-byte header is at least
                    // as large as their block.
                    var memmeasures = m_MemoryMeasures.Where(t => t.DataLzgMemoryBlock.Address == addr && !((data.Count - 4) < t.DataLzgMemoryBlock.Size)).ToList();
                    MemoryMeasureData currmemmeasure;

                    foreach (var memmeasure in memmeasures)
                    {
                        currmemmeasure = memmeasure;
                        clmnindex = currmemmeasure.ID;
                        if (currmemmeasure.DataLzgMemoryBlock.Address == addr)
                        {
                            double val = 0.0;
                            switch (currmemmeasure.DataType)
                            {
                                case MemDataType.Double:
                                    // Byte position is 4 + 2 × (Offset − OffsetInBuffer). For
                                    // example, Offset 10 in a block starting at word 8 is read
                                    // from byte 8.
                                    val = BitConverter.ToDouble(data.ToArray(), 4 + currmemmeasure.Offset * 2 -
                                                                     currmemmeasure.DataLzgMemoryBlock.OffsetInBuffer * 2);
                                    break;
                                case MemDataType.Word:
                                    val = BitConverter.ToInt16(data.ToArray(), 4 + currmemmeasure.Offset * 2 -
                                                                     currmemmeasure.DataLzgMemoryBlock.OffsetInBuffer * 2);
                                    break;
                            }
                            listViewMeasure.Items[clmnindex].SubItems[MeasureAbsValueIndex].Text =
                                string.Format("{0:F4}", val);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An IMOS read error blanks the logic-input values and logs the error; a measure read
        /// error is only logged, together with the protection name.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            if (clientid == ImosBufferClientId)
            {
                UpdateProtectLogicInputs(CzgProtect, null);
                DebugManager.AppendDebugMessageWithLevel(
                    string.Format(Properties.Resources.ProtectMeasuresForm2_ErrorReadingProtectionMeasurementData,
                                  CzgProtect.Name,
                                  clientid - MeasureStartIndex),
                    Melrevio.ARMLib.Debug.DebugLevel.E3_ARM_EXCEPTION);
            }
            else if (clientid >= MeasureStartIndex)
            {
                DebugManager.AppendDebugMessageWithLevel(
                    string.Format(Properties.Resources.ProtectMeasuresForm2_ErrorReadingProtectionMeasurementData,
                                  CzgProtect.Name,
                                  clientid - MeasureStartIndex),
                    Melrevio.ARMLib.Debug.DebugLevel.E3_ARM_EXCEPTION);
            }
        }

        #endregion

        #region Analogue Inputs by Memory

        /// <summary>
        /// Fills the input rows from phase data, matched to chains by reference. Three-phase inputs
        /// write one row per chain; any other input writes only its first chain. Rows are filled in
        /// order, and then every input angle is shifted by the base angle, as in HandleData.
        /// </summary>
        internal void HandleAnalogueMeasures(List<AnalogueData> analogueDataList)
        {
            if (_czgProtect == null)
                return;

            string val = string.Empty;
            int ind = 0;

            // A protection with no inputs leaves the rows untouched and skips angle rebasing.
            if (_czgProtect.InputCount <= 0) return;
            foreach (CzgProtectInput2 input in _czgProtect.Inputs)
            {
                if (input.Binding == null)
                {
                    DebugManager.AppendDebugMessageWithLevel(
                        Melrevio.Common.Properties.Resources.Melrevio_ARM_ParmaIsNull +
                        string.Format(Melrevio.Common.Properties.Resources.Core_ModuleMethod,
                                      "ProtectMeasuresForm2.cs",
                                      "HandleAnalogueMeasures()"),
                        Melrevio.ARMLib.Debug.DebugLevel.E3_ARM_EXCEPTION);
                    continue;
                }

                bool ifConnected = (input.LzgInput.PhaseUsing == Melrevio.CZGLib.LZG.Protects.ProtectInputPhaseUsingType.Three);
                var phChainGr = input.Binding.ChainGroup;
                foreach (CzgChain2 phaseChain in phChainGr.Chains)
                {
                    // Rows advance only when a chain has data and a row is free, so a chain
                    // missing from the list does not leave a gap.
                    AnalogueData currData = analogueDataList.FirstOrDefault(anData => anData.Phase == phaseChain);
                    if (currData != null && ind < listViewInput.Items.Count)
                    {
                        string abs = "  " + string.Format("{0:F" + Settings.Default.Digits + "}", currData.Ch_amp_abs);
                        string rel = "  " + string.Format("{0:F" + Settings.Default.Digits + "}", currData.Ch_amp);
                        string ang = "  " + string.Format("{0:F1}", currData.Angle);
                        string f = string.Format("{0:F1}", currData.F);

                        listViewInput.Items[ind].SubItems[InputAbsValueIndex].Text = abs;
                        listViewInput.Items[ind].SubItems[InputRelValueIndex].Text = rel;
                        listViewInput.Items[ind].SubItems[InputAngleIndex].Text = ang;
                        listViewInput.Items[ind].SubItems[InputAverageIndex].Text = val;
                        listViewInput.Items[ind++].SubItems[InputFreqIndex].Text = f;

                        // A chain without a frequency group is coloured green, the same colour as
                        // group 0.
                        if (phaseChain.FrequencyGroup != null)
                            switch (phaseChain.FrequencyGroup.Index)
                            {
                                case 0:
                                    listViewInput.Items[ind - 1].SubItems[InputFreqIndex].ForeColor =
                                        Color.Green;
                                    break;
                                case 1:
                                    listViewInput.Items[ind - 1].SubItems[InputFreqIndex].ForeColor =
                                        Color.Red;
                                    break;
                                case 2:
                                    listViewInput.Items[ind - 1].SubItems[InputFreqIndex].ForeColor =
                                        Color.Maroon;
                                    break;
                                case 3:
                                    listViewInput.Items[ind - 1].SubItems[InputFreqIndex].ForeColor =
                                        Color.Purple;
                                    break;
                                case 4:
                                    listViewInput.Items[ind - 1].SubItems[InputFreqIndex].ForeColor =
                                        Color.Cyan;
                                    break;
                            }
                        else
                            listViewInput.Items[ind - 1].SubItems[InputFreqIndex].ForeColor = Color.Green;
                    }

                    if (!ifConnected)
                        break;
                }
            }

            try
            {
                double baseValue;
                if (BaseNum != -1)
                    baseValue = Convert.ToDouble(
                        BaseNum >= 1000
                            ? listViewMeasure.Items[BaseNum - 1000].SubItems[MeasureAngleIndex].Text
                            : listViewInput.Items[BaseNum].SubItems[InputAngleIndex].Text);
                else
                    baseValue = 0.0;

                for (int i = 0; i < listViewInput.Items.Count; i++)
                {
                    // Column 3 is InputAngleIndex. Measure rows are not rebased here.
                    double angle = Convert.ToDouble(listViewInput.Items[i].SubItems[3].Text);
                    angle -= baseValue;
                    if (angle > 180)
                        angle -= 360;
                    else if (angle < -180)
                        angle += 360;
                    listViewInput.Items[i].SubItems[3].Text = string.Format("{0:F1}", angle);
                }
            }
            catch (Exception exc)
            {
                DebugManager.AppendDebugMessageWithLevel(Properties.Resources.ProtectMeasuresForm2_ErrorAngleCorrecting, exc, Melrevio.ARMLib.Debug.DebugLevel.E3_ARM_EXCEPTION);
            }
        }

        /// <summary>
        /// Writes the analogue-input rows from per-input data indexed by input number minus 1.
        /// Inputs are filtered in the same way as in CreateProtectParams_4_x_x_x, with the extra
        /// condition that the number is within the data list, so the n-th row matches the n-th
        /// qualifying input. Missing rows are added, and each row's tag is set to its data.
        /// </summary>
        internal void HandleAnalogueInputs(List<AnalogueInputData> analogueInputs)
        {
            // Returns without writing when there is no protection or description, or when the
            // combo position lies past the descriptions.
            if (_czgProtect == null || m_Terminal.MapMeasurements.ProtectsDescription == null ||
                m_Terminal.MapMeasurements.ProtectsDescription.Protects.Count <= 0 ||
                m_Terminal.MapMeasurements.ProtectsDescription.Protects.Count <=
                toolStripComboBoxProtects.SelectedIndex || protectDesc.AnalogueInputs == null)
                return;


            double baseValue = 0.0;
            if (BaseNum != -1 && BaseNum < 1000)
            {
                // Only an input row can be the base here. For example, BaseNum 1 picks the second
                // input that passes the same visibility filter as the rows and reads its raw
                // angle; a measure-row base leaves the base angle at 0.
                var baseInput = protectDesc.AnalogueInputs.Where(input => input.Number >= 1 && input.Number <= analogueInputs.Count &&
                    (m_Terminal.MapMeasurements.ConfigDescription.DescriptionBuffersVersion < 2 || input.Visible) &&
                    m_Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs.Count > input.Number - 1).ElementAtOrDefault(BaseNum);
                if (baseInput != null)
                    baseValue = analogueInputs[baseInput.Number - 1].Angle;
            }

            string val = string.Empty;
            int ind = 0;
            int index = 0;
            var buffersVersion = m_Terminal.MapMeasurements.ConfigDescription.DescriptionBuffersVersion;
            foreach (var input in protectDesc.AnalogueInputs.Where(input => input.Number >= 1 && (input.Number <= analogueInputs.Count)))
            {
                var analogInputVisible = buffersVersion < 2 || input.Visible;
                if (analogInputVisible && m_Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs.Count > input.Number - 1)
                {
                    short type =
                        m_Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs[input.Number - 1].MeasureType;
                    // In primary display mode, the absolute value is multiplied by the input's
                    // transformation; otherwise the coefficient is 1.
                    float coeff = IsPrimaryDisplayMode
                                    ? m_Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs[input.Number - 1]
                                             .Transformation
                                    : 1;

                    double angle = analogueInputs[input.Number - 1].Angle;
                    // Only inputs of measure type 1 or 2 are shifted by the base angle and wrapped
                    // into −180 to 180; other types keep their raw angle.
                    if ((type == 1) || (type == 2))
                    {
                        angle -= baseValue;
                        if (angle > 180)
                            angle -= 360;
                        else if (angle < -180)
                            angle += 360;
                    }
                    if (listViewInput.Items.Count <= ind)
                    {
                        ListViewItem item =
                            listViewInput.Items.Add(m_Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs[input.Number - 1].Name);
                        item.SubItems.Add("");
                        item.SubItems.Add("");
                        item.SubItems.Add("");
                        item.SubItems.Add("");
                        item.SubItems.Add("");
                    }
                    string abs = "  " +
                                 string.Format("{0:F" + Settings.Default.Digits + "}",
                                               (analogueInputs[input.Number - 1].Value * coeff));
                    // The relative value divides the raw value, before any transformation, by the
                    // input's nominal, so it does not depend on the display mode.
                    string rel = "  " +
                                 (m_Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs.Count >= input.Number
                                     ? string.Format("{0:F" + Settings.Default.Digits + "}",
                                                 (analogueInputs[input.Number - 1].Value /
                                                  m_Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs[
                                                      input.Number - 1]
                                                      .Nominal))
                                     : "");
                    string ang = string.Format("{0:F1}", angle);
                    string f = string.Format("{0:F1}", analogueInputs[input.Number - 1].Freq);

                    listViewInput.Items[ind].Tag = analogueInputs[input.Number - 1];
                    listViewInput.Items[ind].SubItems[InputAbsValueIndex].Text = abs;
                    listViewInput.Items[ind].SubItems[InputRelValueIndex].Text = rel;
                    listViewInput.Items[ind].SubItems[InputAngleIndex].Text = ang;
                    listViewInput.Items[ind].SubItems[InputAverageIndex].Text = val;
                    listViewInput.Items[ind++].SubItems[InputFreqIndex].Text = f;
                }

                ++index;
            }
        }

        /// <summary>
        /// Fills the rows of the protection's filter vectors (listViewMeasure, each tagged with its
        /// ProtectVectorInfo) from the protection measures: value (times the vector's transformation in
        /// primary mode), value over the vector's nominal, and angle. Vectors past the list are skipped.
        /// </summary>
        internal void HandleProtectMeasures(List<AnalogueInputData> protectMeasures)
        {
            if (_czgProtect == null || protectMeasures == null)
                return;
            foreach (ListViewItem item in listViewMeasure.Items)
            {
                if (!(item.Tag is ProtectVectorInfo))
                    continue;
                var vect = (ProtectVectorInfo)item.Tag;
                if (vect.VectorIndex < 0 || vect.VectorIndex >= protectMeasures.Count)
                    continue;
                var data = protectMeasures[vect.VectorIndex];
                float coeff = IsPrimaryDisplayMode ? vect.VectorTransformation : 1;
                item.SubItems[MeasureAbsValueIndex].Text = "  " + string.Format("{0:F" + Settings.Default.Digits + "}", data.Value * coeff);
                // The relative column divides the raw value, not the transformed one, so it is the
                // same in both display modes.
                item.SubItems[MeasureRelValueIndex].Text = "  " + string.Format("{0:F" + Settings.Default.Digits + "}", data.Value / vect.VectorNominal);
                item.SubItems[MeasureAngleIndex].Text = string.Format("{0:F1}", data.Angle);
            }
        }

        /// <summary>
        /// Fills the calculated-measure rows in the order of visible description entries, adding
        /// rows if needed. Each value comes from calcMeasures at the entry's ValueIndex. The unit
        /// column shows the nominal or absolute unit name, taken from the configuration's unit list
        /// by MeasureType.
        /// </summary>
        internal void HandleCalcMeasures(List<double> calcMeasures)
        {
            if (_czgProtect == null || m_Terminal.MapMeasurements.ProtectsDescription == null ||
                m_Terminal.MapMeasurements.ProtectsDescription.Protects.Count <= 0 ||
                m_Terminal.MapMeasurements.ProtectsDescription.Protects.Count <=
                toolStripComboBoxProtects.SelectedIndex || protectDesc.CalcMeasures == null)
                return;

            int ind = 0;
            int index = 0;
            var buffersVersion = m_Terminal.MapMeasurements.ConfigDescription.DescriptionBuffersVersion;
            foreach (var cm in protectDesc.CalcMeasures)
            {
                var calcMeasuresVisible = buffersVersion >= 2 ? cm.Visible : _czgProtect.CalculatedMeasurands[index].Visible;
                if (calcMeasuresVisible)
                {
                    if (listViewCalcMeasures.Items.Count <= ind)
                    {
                        ListViewItem item = listViewCalcMeasures.Items.Add(string.Empty);
                        item.SubItems.Add(string.Empty);
                        item.SubItems.Add(string.Empty);
                    }
                    var measure = calcMeasures[(int)cm.ValueIndex];

                    var limit =
                        measure > cm.MaximumValue ? ">" : (measure < cm.MinimumValue ? "<" : string.Empty);
                    // DiapasonUsingMode 0 shows the plain value. Mode 1 clamps at the maximum and
                    // marks ">"; mode 2 clamps at the minimum and marks "<"; mode 3 clamps at both
                    // ends and keeps either mark. For example, with maximum 100 and Digits 2, the
                    // value 120 shows "  >100.00" in modes 1 and 3, and "  >120.00" for any other
                    // mode value.
                    switch (cm.DiapasonUsingMode)
                    {
                        case 0:
                            limit = string.Empty;
                            break;
                        case 1:
                            {
                                if (limit != ">")
                                    limit = string.Empty;
                                if (measure > cm.MaximumValue)
                                    measure = cm.MaximumValue;
                                break;
                            }
                        case 2:
                            {
                                if (limit != "<")
                                    limit = string.Empty;
                                if (measure < cm.MinimumValue)
                                    measure = cm.MinimumValue;
                                break;
                            }
                        case 3:
                            measure = measure > cm.MaximumValue ? cm.MaximumValue : (measure < cm.MinimumValue ? cm.MinimumValue : measure);
                            break;
                    }
                    string abs = "  " + limit + string.Format("{0:F" + Settings.Default.Digits + "}", measure);
                    string rel = "  " +
                                 string.Format("{0:F" + Settings.Default.Digits + "}",
                                               (cm.IsNominal
                                                    ? m_Terminal.Config91.LZGConfig.UnitList[(int)cm.MeasureType]
                                                               .NominalName
                                                    : m_Terminal.Config91.LZGConfig.UnitList[(int)cm.MeasureType]
                                                               .Name));

                    // The flagged re-protect row is skipped so its fault title stays. On the Inf25
                    // row, a raised flag also skips the row, and a value of exactly 0 shows ">"
                    // plus the maximum, for example ">5.00", instead of the measurement.
                    if (_reProtectData == null || !_reProtectData.IsSpecificTitle || !ProtectGraphFactory2.IsReProtect(_czgProtect) || ind != _reProtectData.RIndex)
                    {
                        if (_inf25ProtectData != null && ProtectGraphFactory2.IsInf25Protect(_czgProtect) && ind == _inf25ProtectData.RIndex &&
                            (_inf25ProtectData.IsSpecificTitle || measure == 0))
                        {
                            if (!_inf25ProtectData.IsSpecificTitle)
                            {
                                listViewCalcMeasures.Items[ind].Text = cm.Name;
                                listViewCalcMeasures.Items[ind].SubItems[1].Text = string.Format(">{0:F" + Settings.Default.Digits + "}", cm.MaximumValue);
                                listViewCalcMeasures.Items[ind].SubItems[2].Text = rel;
                            }
                        }
                        else
                        {
                            listViewCalcMeasures.Items[ind].Text = cm.Name;
                            listViewCalcMeasures.Items[ind].SubItems[1].Text = abs;
                            listViewCalcMeasures.Items[ind].SubItems[2].Text = rel;
                        }
                    }
                    ind++;
                }
                ++index;
            }
        }
        #endregion
    }
}
