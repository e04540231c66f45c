/*
 * Lets the user choose a logic-scheme point that drives a terminal's test relay, and optionally a
 * logic element to test, then writes that choice to the terminal's TestRelayManager and draws a
 * small diagram of the chain. Assigning Term fills the group combo boxes from the terminal's logic
 * points. Choosing a group fills the matching point list. The write button packs buffer codes and
 * bit positions into ushort words, and the manager's completion event reports the result in
 * labelStatus. Closing is deferred: the first close is cancelled, a zero reset is written, and the
 * completion handler closes the form. The panel's Paint handler rebuilds the diagram from the
 * current selections each time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Syrotec.AltFXtension;
using Melrevio.ARM.Properties;
using Melrevio.ARMForms;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using LogicEditor.Graph.LogicElements;

namespace Melrevio.ARM.Forms2
{
    public partial class LogicTestForm2 : BaseForm, ISettingsSupport, ARMLib.ITerminalSupport, IFontSupport
    {
        #region Поля

        /// <summary>
        /// Holds only the elements drawn for the current paint; pnLogicElement_Paint clears and
        /// refills it on every repaint.
        /// </summary>
        private readonly LogicEditor.Graph.LogicScheme _logicScheme = new LogicEditor.MainLogicScheme();
        /// <summary>
        /// Graphics the scheme elements point at outside a paint: created from the panel in Shown,
        /// swapped for e.Graphics during Paint and put back in its finally block.
        /// </summary>
        private Graphics _canvas;

        const string SettingsFileName = "LogicTestForm.xml";
        const string RootTagName = "LogicTestForm";

        /// <summary>
        /// Assigned only through the Term setter, which also runs InitializeConfig.
        /// </summary>
        Terminal _term;

        string m_FormSettingsFileName = string.Empty;

        Font m_UserFont;

        /// <summary>
        /// True between Reset and the next completion event. The completion handler uses it to pick
        /// reset or setup wording and, after a successful reset, to clear the selections.
        /// buttonWrite_Click and the completion handler set it back to false.
        /// </summary>
        bool IsReset = false;

        /// <summary>
        /// Set by the first FormClosing. Once it is true, the completion handler calls Close, and
        /// the second FormClosing lets the close go through.
        /// </summary>
        public bool IsFormClosing = false;

        /// <summary>
        /// Snapshot list of digital logic points, refreshed by InitializeConfig and by Enter. The
        /// group handlers enumerate it, so they can run only once it has been assigned.
        /// </summary>
        public IEnumerable<LogicPointInfo> connectors;

        /// <summary>
        /// Класс модели для комбобокса.
        /// </summary>
        class ComboBoxItemModel
        {
            /// <summary>
            /// Shown in the combo box through ToString.
            /// </summary>
            public string Text { get; private set; }

            /// <summary>
            /// Holds a boxed ElementType; the group handlers cast it back to ElementType, so any
            /// other value type would throw InvalidCastException there.
            /// </summary>
            public object Value { get; private set; }

            public ComboBoxItemModel(string text, object value)
            {
                Text = text;
                Value = value;
            }

            // Сделали так, чтобы каждый ComboBoxItemModel приводился к тексту при отображении в комбобоксе.
            public override string ToString()
            {
                return Text;
            }
        }

        #endregion


        #region Свойства

        public Font UserFont
        {
            get
            {
                return m_UserFont;
            }
            set
            {
                m_UserFont = value;
                // Assigning Font as well lets the child controls that inherit the form font pick
                // up the user's font.
                Font = value;
            }
        }

        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

        public Terminal Term
        {
            get { return _term; }

            set
            {
                // Assigning the same terminal again does nothing. A different non-null terminal is
                // stored first and then initialized, because InitializeConfig attaches its handler
                // through Term.
                if (_term != value)
                {
                    _term = value;
                    if (_term != null)
                    {
                        // Initialization reads the terminal's Config91 rather than the second
                        // argument.
                        InitializeConfig(_term, _term.Config91);
                    }
                }
            }
        }

        #endregion


        #region Конструкторы

        /// <summary>
        /// <para>Подпись и параметры страниц проверки логики.</para>
        /// </summary>
        public LogicTestForm2(string settingsprofile)
        {
            InitializeComponent();
            // The settings file is the profile folder plus the platform separator plus
            // LogicTestForm.xml.
            FormSettingsFileName = settingsprofile + System.IO.Path.DirectorySeparatorChar + SettingsFileName;
            LoadSettings(FormSettingsFileName);
        }

        #endregion


        #region ISettingsSupport Members

        /// <summary>
        /// Загрузка настроек из файла
        /// </summary>
        /// <param name="fileName">Путь к файлу с настройками</param>
        public void LoadSettings(string fileName)
        {
            // A missing settings file is not an error; the form keeps its designer defaults.
            if (!File.Exists(fileName))
                return;

            var xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(fileName);
            }
            catch (Exception ex)
            {
                // A malformed file only produces an error message; nothing is read from the
                // document.
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
        }

        /// <summary>
        /// Сохранение настроек в файл
        /// </summary>
        /// <param name="fileName">Путь к файлу с настройками</param>
        public void SaveSettings(string fileName)
        {
            // Writes an XML declaration and an empty root element named by RootTagName, replacing
            // any existing file. Failures such as a missing folder are shown through ShowError and
            // are not rethrown.
            var xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null));

                var eRoot = xmlDoc.CreateElement(RootTagName);
                xmlDoc.AppendChild(eRoot);

                xmlDoc.Save(fileName);
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }

        #endregion


        #region ITerminalSupport Members

        public void UpdateConfig(Terminal terminal, Melrevio.CZGLib.CZG.CzgConfigBase newconfig)
        {
            // The cast uses as, so a config of another type arrives as null. InitializeConfig
            // works from terminal.Config91, so the result does not depend on that argument.
            InitializeConfig(terminal, newconfig as Melrevio.CZGLib.CZG2.CzgConfig2);
        }

        private List<LogicPointInfo> GetNewConnectors()
        {
            // Keeps only points in the four digital buffers (DI subgroups and groups, DO with and
            // without zero) and orders them by the parent element's ElementType. Casting Connector
            // to PrimConnector throws if a point carries another connector type.
            return ARMStructureDataService.GetLogicPoints(_term).
               Where(con =>
                   (con.Buffer == LogicBufferType.DISubGroup) || 
                   (con.Buffer == LogicBufferType.DIGroup) ||
                   (con.Buffer == LogicBufferType.DOWithoutZero) || 
                   (con.Buffer == LogicBufferType.DOWithZero)
                   )
                       .OrderBy(c => ((PrimConnector)c.Connector).Parent.ElementType).ToList();
        }

        /// <summary>
        /// Folds MonostableConstantInterrupted into MonostableConstant so both kinds share one
        /// group entry. For example, Interrupted becomes MonostableConstant, and DT stays DT.
        /// </summary>
        private ElementType CorrectType(ElementType type)
        {
            if (type == ElementType.MonostableConstant || type == ElementType.MonostableConstantInterrupted)
            {
                type = ElementType.MonostableConstant;
            }
            return type;
        }

        /// <summary>
        /// Инизиализация окна.
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="config"></param>
        private void InitializeConfig(Terminal terminal, Melrevio.CZGLib.CZG2.CzgConfig2 config)
        {
            try
            {
                // The handler is detached and attached again each time a config is applied,
                // including through UpdateConfig, so it is held once. Term must already hold the
                // terminal at this point, because the handler is attached through Term rather than
                // the terminal parameter.
                Term.TestRelayManager.CompleteHandler -= TestRelayManager_CompleteHandler;
                Term.TestRelayManager.CompleteHandler += TestRelayManager_CompleteHandler;

                // With no test relay output configured, an error icon goes on the write button,
                // the diagram is hidden, and the method returns before the combo boxes are enabled
                // or filled.
                if (terminal.Config91.Soft.TestRelayDigitalCabinetOutput == null)
                {
                    errorProvider1.SetError(buttonWrite, Resources.LogicTestForm2_InitializeConfig_NoTestRelay);
                    errorProvider1.SetIconAlignment(buttonWrite, ErrorIconAlignment.TopRight);
                    errorProvider1.SetIconPadding(buttonWrite, 2);
                    gbLogicElement.Visible = false;

                    return;
                }

                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                buttonWrite.Enabled = true;

                // Connectors are refreshed before any combo box is filled, because the
                // SelectedIndexChanged handlers fired below read them.
                connectors = GetNewConnectors();

                // стираем предыдущние данные
                comboBoxFromTestRele.Items.Clear();
                comboBoxFromGroupRele.Items.Clear();
                comboBoxFromGroupSendAdd.Items.Clear();
                comboBoxToGroupSendAdd.Items.Clear();

                var model = new List<ComboBoxItemModel>();

                // получение всех возможных имен
                if (connectors.Any())
                {
                    // The first entry is the raw type of the first connector in ElementType order,
                    // taken without CorrectType, so the list starts with that type and then lists
                    // it again among the sorted distinct corrected types.
                    ElementType type = ((PrimConnector) connectors.First().Connector).Parent.ElementType;
                    model.Add(new ComboBoxItemModel(ElementTypeName.GetName(type), type));

                    var types = 
                        from typ 
                        in connectors.Select(conn => CorrectType(((PrimConnector)conn.Connector).Parent.ElementType)).Distinct()
                        orderby ElementTypeName.GetName(typ)
                        select typ;

                    foreach(var typ in types)
                    {
                        model.Add(new ComboBoxItemModel(ElementTypeName.GetName(typ), typ));
                    }

                    // One array feeds all three group combo boxes, so they hold the same model
                    // objects.
                    var searchResult = model.ToArray();

                    // для тестового реле
                    comboBoxFromGroupRele.Items.AddRange( searchResult);

                    // для дополнительной передачи
                    comboBoxFromGroupSendAdd.Items.AddRange(searchResult);
                    comboBoxToGroupSendAdd.Items.AddRange(searchResult);

                    // устанавливаем по умолчанию MonostableConstant или MonostableConstantInterrupted
                    SetIMOSToComboBox(comboBoxFromGroupRele);
                    SetIMOSToComboBox(comboBoxFromGroupSendAdd);
                    SetIMOSToComboBox(comboBoxToGroupSendAdd);
                }

                // логический элемент
                comboBoxLogicElements.Items.Clear();
                // Index 0 is the "no element" entry; buttonWrite_Click treats index 0 as a write
                // without a tested element.
                comboBoxLogicElements.Items.Add(Resources.LogicTestForm2_Term__No);

                // пишем только нужные элементы
                foreach (var connect in connectors.Where(con =>
                    ((PrimConnector)con.Connector).Parent != null
                    && (((PrimConnector)con.Connector).Parent is DTElement
                        || ((PrimConnector)con.Connector).Parent is MonostableConstant
                        || ((PrimConnector)con.Connector).Parent is MonostableConstantInterrupted)))
                {
                    comboBoxLogicElements.Items.Add(connect);
                }

                // This raises the shared SelectedIndexChanged handler, which clears the status and
                // repaints the diagram.
                comboBoxLogicElements.SelectedIndex = 0;
                // DisplayMember makes the LogicPointInfo items show their ElementName; the string
                // entry at index 0 shows as itself.
                comboBoxLogicElements.DisplayMember = "ElementName";
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user, and the form stays in whatever state it had
                // reached.
                Common.Common.ShowError(ex);
            }
        }

        /// <summary>
        /// Selects the first item whose Value is either monostable type, or index 0 if there is
        /// none. Callers run this only when connectors is not empty, so the list has at least one
        /// item and index 0 is valid.
        /// </summary>
        private void SetIMOSToComboBox(ComboBox comboBox)
        {
            // ищем MonostableConstant или MonostableConstantInterrupted
            int index = comboBox.Items.OfType<ComboBoxItemModel>().ToList().FindIndex
                (c => ((ElementType)c.Value).In(ElementType.MonostableConstant, ElementType.MonostableConstantInterrupted));

            // если таковой нет, то выбираем по умолчанию первый
            comboBox.SelectedIndex = index != -1 ? index : 0;
        }

        #endregion


        #region EventHandlers

        private void LogicTestForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The second pass through FormClosing comes from the Close call in the completion
            // handler and is let through.
            if (IsFormClosing)
                return;

            IsFormClosing = true;
            // The close is cancelled so the zero reset can be written first; the form closes only
            // after TestRelayManager reports completion.
            e.Cancel = true;
            Reset();
        }

        private void LogicTestForm2_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Detaches the handler so the terminal's manager no longer calls into this form, then
            // saves the settings.
            Term.TestRelayManager.CompleteHandler -= TestRelayManager_CompleteHandler;
            SaveSettings(FormSettingsFileName);
        }

        private void buttonWrite_Click(object sender, EventArgs e)
        {
            IsReset = false;

            // A test relay source must be chosen. It stays null after a group change, because
            // refilling the list leaves no item selected.
            if (comboBoxFromTestRele.SelectedItem == null)
            {
                Common.Common.ShowInfo(Resources.LogicTestForm2_buttonWrite_Click_TestRelayTransmitNotSelected);
                comboBoxFromTestRele.Focus();
                return;
            }
                
            // The additional transmission source and receiver must both be set or both be left at
            // the "no" entry at index 0. For example, source 2 with receiver 0 is rejected and
            // focus moves to the receiver.
            if (comboBoxFromSendAdd.SelectedIndex > 0 && comboBoxToSendAdd.SelectedIndex == 0)
            {
                Common.Common.ShowInfo(Resources.LogicTestForm2_buttonWrite_Click_AdditionalTransmissionRecieverNotSelected);
                comboBoxToSendAdd.Focus();
                return;
            }

            if (comboBoxFromSendAdd.SelectedIndex == 0 && comboBoxToSendAdd.SelectedIndex > 0)
            {
                Common.Common.ShowInfo(Resources.LogicTestForm2_buttonWrite_Click_AdditionalTransmissionSourceNotSelected);
                comboBoxFromSendAdd.Focus();
                return;
            }

            errorProvider1.Clear();

            try
            {
                // 1 means no tested element and leads to the two-word write; any other element
                // selection gives 3 and the four-word write.
                int selectedLogicElementIndex = comboBoxLogicElements.SelectedIndex == 0 ? 1 : 3;

                var fromTestRele = comboBoxFromTestRele.SelectedItem as LogicPointInfo;
                if (selectedLogicElementIndex == 1)
                {
                    if (fromTestRele != null)
                    {
                        // The first word is the DSP code of the point's buffer plus one. The
                        // second word packs the bit position as Address times 16 plus log2 of
                        // Mask. For example, Address 3 with Mask 8 gives 48 + 3 = 51; a Mask that
                        // is not a single power of two gives a fractional log that the ushort cast
                        // truncates.
                        Term.TestRelayManager.Write(
                            (ushort)(LogicEditor.DspLogicBufferCode.OfLogicBuffer(fromTestRele.Buffer) + 1),
                            // смещения из-за логических схем
                            (ushort)((fromTestRele.Address << 4) + Math.Log(fromTestRele.Mask, 2))
                            );
                    }
                }
                else
                {
                    // The tested element's buffer code and bit position follow the source pair,
                    // encoded the same way.
                    var toLogicElement = comboBoxLogicElements.SelectedItem as LogicPointInfo;
                    if (fromTestRele != null && toLogicElement != null)
                    {
                        Term.TestRelayManager.Write(
                            (ushort)(LogicEditor.DspLogicBufferCode.OfLogicBuffer(fromTestRele.Buffer) + 1),
                            // смещения из-за логических схем
                            (ushort)((fromTestRele.Address << 4) + Math.Log(fromTestRele.Mask, 2)),
                            (ushort)(LogicEditor.DspLogicBufferCode.OfLogicBuffer(toLogicElement.Buffer) + 1),
                            // смещения из-за логических схем
                            (ushort)((toLogicElement.Address << 4) + Math.Log(toLogicElement.Mask, 2))
                            );
                    }
                }
            }
            catch (Exception ex) 
            {
                // Write failures only reach the debug log; labelStatus is left unchanged.
                DebugManager.AppendDebugMessageWithLevel(Resources.LogicTestForm2_buttonWrite_Click__ErrorSetupTestRelay, ex, DebugLevel.ExceptionMessage);
            }
        }

        /// <summary>
        /// Обработка результата настройки тестового реле
        /// </summary>
        private void TestRelayManager_CompleteHandler(object sender, CompleteEventArgs e)
        {
            // States other than Ok and Error leave the status unchanged but still clear IsReset
            // and may close the form.
            switch (e.State)
            {
                case CompleteState.Ok:
                    errorProvider1.Clear();
                    if (IsReset)
                    {
                        // After a successful reset, the source selection is cleared, and the other
                        // lists return to their "no" entry when they have one.
                        comboBoxFromTestRele.SelectedIndex = -1;
                        comboBoxLogicElements.SelectedIndex = comboBoxLogicElements.Items.Count > 0 ? 0 : -1;
                        comboBoxFromSendAdd.SelectedIndex = comboBoxFromSendAdd.Items.Count > 0 ? 0 : -1;
                        comboBoxToSendAdd.SelectedIndex = comboBoxToSendAdd.Items.Count > 0 ? 0 : -1;
                    }
                    labelStatus.Text = IsReset ? Resources.ResetTestReleOk : Resources.LogicTestForm2_TestRelayManager_CompleteHandler_Настройка_тестового_реле_прошла_успешно;
                    // The ErrorProvider also serves as a status icon: its icon is switched to
                    // success or error, and the message becomes the tooltip next to labelStatus.
                    errorProvider1.Icon = Resources.SuccessIcon;
                    errorProvider1.SetError(labelStatus, labelStatus.Text);
                    break;

                case CompleteState.Error:
                    labelStatus.Text = IsReset ? Resources.ResetTestReleError : Resources.LogicTestForm2_TestRelayManager_CompleteHandler_Настройка_тестового_реле_не_удалась_;
                    errorProvider1.Icon = Resources.ErrorIcon;
                    errorProvider1.SetError(labelStatus, labelStatus.Text);
                    break;
            }

            // Cleared after every result, so the next completion uses setup wording unless Reset
            // runs again.
            IsReset = false;

            if (IsFormClosing)
                Close();
        }

        /// <summary>
        /// Обнуление всех настроек
        /// </summary>
        private void Reset()
        {
            // Set before the write so the completion handler treats the result as a reset; all six
            // words are zero.
            IsReset = true;
            labelStatus.Text = string.Empty;
            errorProvider1.Clear();
            Term.TestRelayManager.Write(0, 0, 0, 0, 0, 0);
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            Reset();
        }

        /// <summary>
        /// Shared by the source, tested-element and both additional transmission combo boxes. Any
        /// change clears the old result and redraws the diagram.
        /// </summary>
        private void comboBoxFromTestRele_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelStatus.Text = string.Empty;
            errorProvider1.Clear();
            pnLogicElement_Invalidate();
        }

        private void comboBoxGroupRele_SelectedIndexChanged(object sender, EventArgs e)
        {
            // получаем выбранный тип из комбобокса комбобокса comboBoxFromGroupRele
            var chosenType = (ElementType) ((ComboBoxItemModel) comboBoxFromGroupRele.SelectedItem).Value;

            // очищаем comboBoxFromTestRele
            comboBoxFromTestRele.Items.Clear();

            // добавляем все совпадения chosenType и Type
            foreach (var connector in connectors.Where(con => ((PrimConnector)con.Connector).Parent.ElementType == chosenType)
                .OrderBy(c => ((PrimConnector)c.Connector).Parent.Name).ToList())
            {
                comboBoxFromTestRele.Items.Add(connector);
            }

            // если выбрали MonostableConstant, добавляем также MonostableConstantInterrupted
            // в comboBoxFromTestRele
            if (chosenType == ElementType.MonostableConstant)
            {
                foreach (var connector in connectors.Where(con => ((PrimConnector)con.Connector).Parent.ElementType == ElementType.MonostableConstantInterrupted)
                    .OrderBy(c => ((PrimConnector)c.Connector).Parent.Name).ToList())
                {
                    comboBoxFromTestRele.Items.Add(connector);
                }
            }

            // When Enter calls this method, the sender is the form, so the repaint is skipped.
            if (sender is ComboBox)
            {
                pnLogicElement_Invalidate();
            }
        }

        private void pnLogicElement_Invalidate()
        {
            // The diagram is shown if a source is selected, a tested element is chosen, or the
            // terminal has a test relay output. Invalidate only queues a Paint. Term must be set,
            // because Config91 is read here.
            if (comboBoxFromTestRele.SelectedItem != null 
                || comboBoxLogicElements.SelectedIndex > 0 
                || Term.Config91.Soft.TestRelayDigitalCabinetOutput != null)
            {
                gbLogicElement.Visible = true; 
                pnLogicElement.Invalidate();
            }
            else 
            {
                gbLogicElement.Visible = false;
            }
        }

        private void comboBoxFromGroupSendAdd_SelectedIndexChanged(object sender, EventArgs e)
        {
            // получаем выбранный тип из комбобокса comboBoxFromGroupSendAdd
            var chosenType = (ElementType) ((ComboBoxItemModel) comboBoxFromGroupSendAdd.SelectedItem).Value;

            comboBoxFromSendAdd.Items.Clear();
            // The source list always starts with the "no" entry at index 0.
            comboBoxFromSendAdd.Items.Add(Resources.LogicTestForm2_Term__No);

            // добавляем все совпадения chosenType и Type
            foreach (var connector in connectors.Where(con => CorrectType(((PrimConnector)con.Connector).Parent.ElementType) == chosenType)
                .OrderBy(c => ((PrimConnector) c.Connector).Parent.Name).ToList())
            {
                comboBoxFromSendAdd.Items.Add(connector);
            }

            // Resetting to index 0 means a group change always leaves the additional transmission
            // source unset.
            comboBoxFromSendAdd.SelectedIndex = 0;
        }

        private void comboBoxToGroupSendAdd_SelectedIndexChanged(object sender, EventArgs e)
        {
            // получаем выбранный тип из комбобокса comboBoxToGroupSendAdd
            var chosenType = (ElementType) ((ComboBoxItemModel) comboBoxToGroupSendAdd.SelectedItem).Value;

            comboBoxToSendAdd.Items.Clear();
            // The receiver list mirrors the source list: it starts with the "no" entry and
            // includes both monostable kinds for the MonostableConstant group.
            comboBoxToSendAdd.Items.Add(Resources.LogicTestForm2_Term__No);

            // добавляем все совпадения chosenType и Type
            foreach (var connector in connectors.Where(con => CorrectType(((PrimConnector)con.Connector).Parent.ElementType) == chosenType)
                .OrderBy(c => ((PrimConnector)c.Connector).Parent.Name).ToList())
            {
                comboBoxToSendAdd.Items.Add(connector);
            }

            // Resetting to index 0 means a group change always leaves the additional transmission
            // receiver unset.
            comboBoxToSendAdd.SelectedIndex = 0;
        }

        private void pnLogicElement_Paint(object sender, PaintEventArgs e)
        {
            #region Установка графики

            // The paint Graphics is only valid during this call, so the previous canvas is saved
            // and restored in finally.
            var old = _canvas;
            _canvas = e.Graphics;
            foreach (var o in _logicScheme.Elements)
            {
                o.SetCanvas(e.Graphics);
            }

            #endregion

            try
            {
                // The scheme is rebuilt from scratch on every paint, so the element moves below
                // start from the copies' own coordinates.
                _logicScheme.Elements.Clear();

                #region Логические схемы

                LogicalElement fromEl = null;
                BlockConnector from = null;

                // Логический элемент куда подавать
                var cmbPoint = comboBoxFromTestRele.SelectedItem as LogicPointInfo;
                if (cmbPoint != null)
                {
                    // The element is drawn from the result of Copy(), so the moves and label
                    // changes below act on that result.
                    fromEl = cmbPoint.Connector.Parent.Copy() as LogicalElement;
                    // Only plain logical functions are drawn as the source. For a functional block
                    // or ChRom, fromEl is set to null and no source appears.
                    if (fromEl is LogicalFunction && !(fromEl is FunctionalBlockElement) && !(fromEl is ChRom))
                    {
                        foreach (var input in fromEl.Inputs)
                        {
                            input.Label = string.Empty;
                        }

                        fromEl.SetCanvas(e.Graphics);
                        _logicScheme.Elements.Add(fromEl);

                        Rectangle fromBounds = _logicScheme.GetBounds(fromEl);
                        // Shifts the element so its top-left corner sits at (10, 10). For example,
                        // bounds at (200, 50) give a move of (-190, -40).
                        fromEl.Move(-fromBounds.X + 10, -fromBounds.Y + 10);

                        if (fromEl.Outputs.Count > 0)
                            from = fromEl.Outputs.FirstOrDefault(x => x.InOutNumber == cmbPoint.Connector.InOutNumber);
                    }
                    else
                    {
                        fromEl = null;
                    }
                }

                var to = comboBoxLogicElements.SelectedItem as LogicPointInfo;
                LogicalFunction toEl = null;
                Frame frame = null;
                if (to != null)
                {
                    frame = new Frame {Name = Resources.LogicTestForm2_TestedElement};
                    frame.SetCanvas(e.Graphics);
                    // The as cast leaves toEl null when the parent is not a LogicalFunction, and
                    // then nothing is drawn for the tested element.
                    toEl = (to.Connector.Parent as LogicalFunction)?.Copy() as LogicalFunction;

                    if (toEl != null)
                    {
                        toEl.SetCanvas(e.Graphics);
                        _logicScheme.Elements.Add(toEl);
                        _logicScheme.Elements.Add(frame);

                        if (toEl.Outputs.Any())
                            toEl.Outputs.First().Label = string.Empty;

                        // The first input is labelled with the source connector's label, or the
                        // point name if that label is empty, so the input shows what drives it.
                        if (toEl.Inputs.Any())
                        {
                            var cmbInputPoint = comboBoxFromTestRele.SelectedItem as LogicPointInfo;
                            if (cmbInputPoint != null)
                            {
                                if (!string.IsNullOrEmpty(cmbInputPoint.Connector.Label))
                                {
                                    toEl.Inputs.First().Label = cmbInputPoint.Connector.Label;
                                }
                                else
                                {
                                    toEl.Inputs.First().Label = cmbInputPoint.Name;
                                }
                            }
                            else
                            {
                                toEl.Inputs.First().Label = string.Empty;
                            }
                        }

                        Rectangle toBounds = _logicScheme.GetBounds(toEl);

                        // The frame starts at the element's bounds, and both are then shifted so
                        // the element's corner lands at (10, 10).
                        frame.Location = toBounds.Location;
                        frame.EmulationLocation = toBounds.Location;

                        toEl.Move(-toBounds.X + 10, -toBounds.Y + 10);
                        frame.Move(-toBounds.X + 10, -toBounds.Y + 10);

                        // Makes room for the caption. The frame moves 15 left and grows by the
                        // caption height plus 15, and the element drops by the caption height plus
                        // 5. For example, an 80x40 element with a 14-pixel caption gives an 80x69
                        // frame and an element 19 lower.
                        SizeF textsize = e.Graphics.MeasureString(frame.Name, frame.CaptionFont);
                        frame.Move(-15, 0);
                        frame.Size = new Size(toBounds.Size.Width, toBounds.Size.Height + (int)textsize.Height + 15);
                        toEl.Move(0, (int)textsize.Height + 5);

                        // A caption wider than the element widens the frame to the caption width
                        // plus 4.
                        if ((textsize.Width + 4) > frame.Width)
                        {
                            frame.Width = (int) textsize.Width + 4;
                        }

                        // With a source, the element and frame move right by the source's right
                        // edge, and the source drops by the same caption offset so it stays level
                        // with the element.
                        if (fromEl != null)
                        {
                            Rectangle fromRect = _logicScheme.GetBounds(fromEl);
                            toEl.Move(fromRect.Right, 0);
                            frame.Move(fromRect.Right, 0);
                            fromEl.Move(0, (int) textsize.Height + 5);
                        }
                    }
                }

                RelayElement relow = null;
                if (Term.Config91.Soft.TestRelayDigitalCabinetOutput != null)
                {
                    // The relay caption is formatted from the configured output's input and output
                    // terminal names.
                    var rele = new RelayElement
                    {
                        Name = string.Format(System.Globalization.CultureInfo.CurrentCulture, 
                            Resources.LogicTestForm2_ControlOutput, 
                            Term.Config91.Soft.TestRelayDigitalCabinetOutput.Terminals.InputTerminalName, 
                            Term.Config91.Soft.TestRelayDigitalCabinetOutput.Terminals.OutputTerminalName)
                    };
                    relow = rele;

                    _logicScheme.Elements.Add(relow);
                    relow.SetCanvas(e.Graphics);

                    // The relay label is taken from the tested element's first output if there is
                    // one, otherwise from the source's label or name, otherwise left empty.
                    if (toEl != null && toEl.Outputs.Any())
                    {
                        relow.Connector.Label = toEl.Outputs.First().Label;
                    }
                    else if (comboBoxFromTestRele.SelectedItem != null && comboBoxFromTestRele.SelectedItem is LogicPointInfo)
                    {
                        var cmbPoint1 = (LogicPointInfo)comboBoxFromTestRele.SelectedItem;
                        relow.Connector.Label = !string.IsNullOrEmpty(cmbPoint1.Connector.Label) ? cmbPoint1.Connector.Label : cmbPoint1.Name;
                    }
                    else
                    {
                        relow.Connector.Label = string.Empty;
                    }

                    Rectangle relowBounds = _logicScheme.GetBounds(relow);

                    // The relay first moves to x = 0, y = 10. It then sits right of the frame with
                    // its connector level with the element's first output, or right of the source
                    // if there is no element.
                    relow.Move(-relowBounds.X, -relowBounds.Y + 10);

                    if (frame != null && toEl != null && toEl.Outputs.Any())
                    {
                        Rectangle frameBounds = _logicScheme.GetBounds(frame);

                        relow.Move(frameBounds.Right, 0);
                        relow.Move(0, toEl.Outputs.First().GetConnectionPoint().Y - relow.Connector.GetConnectionPoint().Y);
                    }
                    else if (fromEl != null)
                    {
                        Rectangle fromBounds = _logicScheme.GetBounds(fromEl);
                        relow.Move(fromBounds.Right, 0);
                    }
                }

                if (toEl != null)
                {
                    BlockConnector tof = toEl?.Inputs?.FirstOrDefault();
                    if (tof != null)
                    {
                        if (fromEl != null)
                        {
                            // A solid line links the source output to the element's first input.
                            // With no source, a stub runs from the element's left edge to that
                            // input.
                            var line = new ComplexLine(e.Graphics, from.GetConnectionPoint(), tof.GetConnectionPoint(), LineDirectionType.Horizontal);
                            line.ConnectionLineID = (int)ComplexLine.ConnectionLineIDs.LogicElement;
                            line.LinkToConnector(from);
                            line.LinkToConnector(tof);
                            line.Draw(e.ClipRectangle);
                        }
                        else
                        {
                            Point p = tof.GetConnectionPoint();
                            var line = new ComplexLine(e.Graphics,
                                                       new Point(toEl.Bounds.X, p.Y),
                                                       p,
                                                       LineDirectionType.Horizontal);
                            line.ConnectionLineID = (int)ComplexLine.ConnectionLineIDs.LogicElementAndFrame;
                            line.LinkToConnector(tof);
                            line.Draw(e.ClipRectangle);
                        }
                    }

                    BlockConnector tol = toEl != null ? toEl.Outputs.FirstOrDefault() : null;
                    // The element's first output is linked to the relay by a dashed dark green
                    // line.
                    if ((tol != null) && (relow != null))
                    {
                        var line = new ComplexLine(e.Graphics,
                                                   tol.GetConnectionPoint(),
                                                   relow.Connector.GetConnectionPoint(), LineDirectionType.Horizontal);
                        line.ConnectionLineID = (int)ComplexLine.ConnectionLineIDs.LogicElementAndRelow;
                        line.Color = Color.DarkGreen;
                        line.Pen.DashPattern = new[] {5f, 5f};
                        line.LinkToConnector(tol);
                        line.LinkToConnector(relow.Connector);
                        line.Draw(e.ClipRectangle);
                    }
                }

                // With no tested element, the source output is linked straight to the relay with
                // the same dashed style.
                if (fromEl != null && toEl == null && relow != null)
                {
                    var line = new ComplexLine(e.Graphics,
                                               from.GetConnectionPoint(),
                                               relow.Connector.GetConnectionPoint(),
                                               LineDirectionType.Horizontal);
                    line.ConnectionLineID = 2;
                    line.Pen.DashPattern = new[] {5f, 5f};
                    line.Color = Color.DarkGreen;
                    line.LinkToConnector(from);
                    line.LinkToConnector(relow.Connector);
                    line.Draw(e.ClipRectangle);
                }

                // With only the relay to draw, a source selection that is not drawable still gets
                // a dashed stub from the relay's left edge to its connector.
                if (fromEl == null && toEl == null && relow != null && comboBoxFromTestRele.SelectedItem != null)
                {
                    Point p = relow.Connector.GetConnectionPoint();
                    var line = new ComplexLine(e.Graphics,
                                               new Point(relow.Bounds.X, p.Y),
                                               p,
                                               LineDirectionType.Horizontal);
                    line.ConnectionLineID = (int)ComplexLine.ConnectionLineIDs.Relow;
                    line.Pen.DashPattern = new[] {5f, 5f};
                    line.Color = Color.DarkGreen;
                    line.LinkToConnector(relow.Connector);
                    line.Draw(e.ClipRectangle);
                }

                #endregion

                // Elements are drawn after the lines, so they paint over the line ends.
                foreach (var el in _logicScheme.Elements)
                {
                    el.Draw(e.ClipRectangle);
                }

                Rectangle totalBounds = _logicScheme.GetBounds(_logicScheme.Elements);

                // The group box is sized to the drawn bounds, plus one font height below, so the
                // whole diagram is visible.
                gbLogicElement.Height = (int)(totalBounds.Bottom + Font.Height);
                gbLogicElement.Width = totalBounds.Right;
            }
            finally
            {
                // Restores the saved canvas on the elements left in the scheme, because e.Graphics
                // must not be used after Paint returns.
                _canvas = old;

                foreach (var o in _logicScheme.Elements)
                {
                    o.SetCanvas(_canvas);
                }
            }
        }

        private void LogicTestForm2_Enter(object sender, EventArgs e)
        {
            // Refreshes the points each time the form is entered, so the point lists follow any
            // changes in the terminal's scheme.
            connectors = GetNewConnectors();

            // если объекты не переинициализируем, изменения не происходят
            int index = comboBoxFromTestRele.SelectedIndex;

            if (comboBoxFromGroupRele.Items.Count > 0)
            {
                comboBoxGroupRele_SelectedIndexChanged(sender, e);
            }

            if (index > 0)
            {
                comboBoxFromTestRele.SelectedIndex = index;
            }
        }

        private void LogicTestForm2_Shown(object sender, EventArgs e)
        {
            // Gives the scheme elements a panel Graphics outside Paint; the Paint handler restores
            // this canvas when it finishes.
            _canvas = pnLogicElement.CreateGraphics();

            foreach (var o in _logicScheme.Elements)
            {
                o.SetCanvas(_canvas);
            }
        }

        #endregion
    }
}
