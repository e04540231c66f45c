/*
 * Compiles the editor's logic scheme into DSP logic and runs an in-editor emulation of it.
 * SaveAndCompileLogic checks connectors, relinks labelled connectors and compiles the scheme. It
 * then compares the compiled text with what the scheme already stores, writes it back when it
 * differs and shows the result. StartLogicSimulation compiles into an ordered list of functions
 * and sender lists, and DoLogicSimulationCycle walks that list once per call. The read-only
 * emulation relies on a memory map, which the SetLogicData and GetLogicData overloads use to turn
 * 16-bit words into connector signals bit by bit. When a parent editor exists, both the function
 * list and the memory map are read from it, so a subscheme editor sees the state of the editor
 * above it.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;

#endregion

namespace LogicEditor
{
    public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
    {
        /// <summary>
        ///     Сохранить и откомпилировать логику в схему
        /// </summary>
        /// <returns>true если компиляция прошла без ошибок</returns>
        public bool SaveAndCompileLogic(bool issave = true)
        {
            // _isSave stays raised for the compile and is cleared on the early connector-check
            // return and in the finally block, which also runs when the compiler-exception catch
            // returns false.
            _isSave = issave;
            // The scheme is saved once before compiling, with an empty result, so edits are stored
            // even if compilation later fails; the save after a successful compile passes the real
            // result.
            if (issave) SaveScheme(new LogicCompileResult());
            // A failing check has already shown its own message or connector panel, so here the
            // method only returns false.
            if (!CheckSchemeForUnusedConnectors())
            {
                _isSave = false;
                return false;
            }
            var mainLogicScheme = LogicScheme as MainLogicScheme;
            // Compilation needs the root scheme type; any other scheme type cannot be compiled and
            // raises InvalidOperationException.
            if (mainLogicScheme == null) throw new InvalidOperationException();

            toolStripStatusLabelText.Text = Resources.LogicCompilingInProgress;
            InitMainProgressBar();

            try
            {
                // The set is this editor's elements minus protect elements, united with the
                // protect elements gathered from the main scheme including its subsystems. Union
                // drops duplicates, and OfType<LogicalElement> keeps only logical elements.
                foreach (var logicalElement in
                    Elements.Where(element => !(element is ProtectElement))
                        .ToList()
                        .Union(
                            ((MainLogicScheme) LogicScheme).GetElementsWithSubsystemElements().OfType<ProtectElement>())
                        .OfType<LogicalElement>())
                {
                    // protectElem is null for elements that are not ProtectElement; the ?.
                    // operator below yields a null element list when no containing user element is
                    // returned.
                    var protectElem = logicalElement as ProtectElement;

                    foreach (BlockConnector blockConnector in logicalElement.Inputs.Union(logicalElement.Outputs))
                        blockConnector.UpdateProperties(blockConnector);

                    LogicScheme.LinkConnectorsOfElementByLabels(logicalElement);
                    // Child connectors of every output are linked by label within the subscheme of
                    // the user element holding the protect element. Distinct makes a connector
                    // reached from several outputs get linked only once.
                    logicalElement.Outputs
                        .SelectMany(x => x.GetChildConnectors())
                        .Distinct()
                        .ToList()
                        .Each(x =>
                              LogicScheme.LinkElementConnectorByLabel(
                            (BlockConnector) x,
                            LogicScheme.FindUserElementContainsElement(protectElem)?.Subscheme.Elements));
                }

                // Dangling lines are removed before the view is refreshed, and empty protect
                // groups are dropped from the main scheme before the compiler runs.
                DeleteUnusedLines();
                UpdateSchemeView();
                DeleteEmptyProtectGroup(mainLogicScheme);
                LogicCompileResult compileResult;

                try
                {
                    // Flex logic is compiled only when the editor enables it and the
                    // configuration, taken as CzgConfig2, reports UseFlexLogic.
                    mainLogicScheme.EnabledHardLogic = EnabledHardLogic;
                    mainLogicScheme.EnabledFlexLogic = EnabledFlexLogic &&
                                                       (CZGConfig as CzgConfig2).Maybe(x => x.UseFlexLogic);

                    compileResult = mainLogicScheme.CompileLogicScheme(_compileToLogFile,
                                                                       CZGConfig as
                                                                       CzgConfig2);
                }
                catch (LogicSchemeCompilerException ex)
                {
                    // Only LogicSchemeCompilerException is reported here as a false result; other
                    // exceptions propagate, with the finally block still resetting _isSave and the
                    // progress bar.
                    MessageHelper.ShowError(ex, Resources.LogicCompilingError);
                    return false;
                }

                mainLogicScheme.FunctionCount = compileResult.FunctionCount;

                int newLogicSize = compileResult.LogicSize;

                if (((MainLogicScheme) LogicScheme).LogicSchemeVersion == LogicSchemeVersion.Version_2_3_0_0
                    && !compileResult.GenerateAddressesForCalculatedProtectOutputs) {
                    MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.LogicBufferDiapasonOverflow,
                                                  compileResult.PreviousLogicSize), Resources.LogicSchemeEditor_Logic_Attention, MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }

                // CheckLogicSize only warns and never stops the save that follows.
                CheckLogicSize(newLogicSize);

                //Проводим только если компиляция прошла без ошибок
                if (issave) SaveScheme(compileResult);
                // Stored compiled texts start with "\r\n", so the new text gets the same prefix
                // before comparing. For example, stored "\r\nA" and new "A" compare equal, so
                // nothing counts as changed.
                bool compiledDSPLogicChanged = !mainLogicScheme.compiledDSPLogic.Equals("\r\n" + compileResult.DspFormattedLogic) ||
                                               !mainLogicScheme.compiledTempAdressMap.Equals("\r\n" + compileResult.TempAddressMap);
                // A real hard-logic change raises the project's edit counter only in the
                // standalone logic editor; under Aleph the counter is set to zero on every compile
                // that reaches this point.
                if (HostApplicationType == HostApplicationType.LogicEditor && compiledDSPLogicChanged)
                    CZGConfig.Project.IncrementEditHardLogicCouner();
                if (HostApplicationType == HostApplicationType.Aleph) CZGConfig.Project.EditHardLogicCounter = 0;
                // A null or empty stored flex address map is replaced by "\r\n", so the comparison
                // below sees an empty prefixed map.
                if (string.IsNullOrEmpty(mainLogicScheme.compiledTempAdressFlexMap))
                    mainLogicScheme.compiledTempAdressFlexMap = "\r\n";
                // Flex changes count only when flex logic is enabled for this compile; otherwise
                // the stored flex texts are left untouched.
                bool compiledDSPFlexLogicChanged = mainLogicScheme.EnabledFlexLogic
                                                   && (!mainLogicScheme.compiledDSPFlexLogic.Equals("\r\n" + compileResult.DspFormattedFlexLogic) ||
                                                       !mainLogicScheme.compiledTempAdressFlexMap.Equals("\r\n" +
                                                                                                         compileResult.TempAddressFlexMap));

                // compiledChanged picks the final message: "changed" text with a warning icon when
                // either part differs, "unchanged" text with an information icon otherwise.
                bool compiledChanged = compiledDSPLogicChanged || compiledDSPFlexLogicChanged;

                // Each stored logic text and its address map are overwritten together, and only
                // when that pair differs.
                if (compiledDSPLogicChanged)
                {
                    mainLogicScheme.compiledDSPLogic = "\r\n" + compileResult.DspFormattedLogic;
                    mainLogicScheme.compiledTempAdressMap = "\r\n" + compileResult.TempAddressMap;
                }

                if (compiledDSPFlexLogicChanged)
                {
                    mainLogicScheme.compiledDSPFlexLogic = "\r\n" + compileResult.DspFormattedFlexLogic;
                    mainLogicScheme.compiledTempAdressFlexMap = "\r\n" + compileResult.TempAddressFlexMap;
                }

                // Writing to a log file is a one-shot option: the dialog offers to save the
                // hard-logic DSP text in the system default encoding, and the flag is cleared
                // whether or not the user saved.
                if (_compileToLogFile)
                {
                    saveFileDialogSaveElement.FilterIndex = 2;
                    saveFileDialogSaveElement.FileName = Path.ChangeExtension(FileName, ".log");
                    if (saveFileDialogSaveElement.ShowDialog() == DialogResult.OK)
                    {
                        using (var sw = new StreamWriter(saveFileDialogSaveElement.FileName, false, Encoding.Default))
                        {
                            sw.Write(compileResult.DspFormattedLogic);
                            sw.Close();
                        }
                    }

                    _compileToLogFile = false;
                }

                toolStripStatusLabelText.Text = Resources.LogicSchemeEditor_SaveAndCompileLogic_Компиляция_завершена;
                // Errors counted by the compiler, rather than thrown, still go through the save
                // and stored-text update above; they show up only in this message and the false
                // result.
                if (compileResult.ErrorCount == 0)
                    MessageBox.Show(Resources.LogicSchemeEditor_Logic_Compile_successfully + "\n" +
                                    (compiledChanged
                                         ? Resources.LogicSchemeEditor_SaveAndCompileLogic__Скомпилированная_часть_была_изменена__
                                         : Resources.LogicSchemeEditor_SaveAndCompileLogic__Скомпилированная_часть_осталась_неизменной_),
                                    Resources.LogicSchemeEditor_SaveAndCompileLogic_Компиляция_завершена, MessageBoxButtons.OK,
                                    compiledChanged ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
                else
                    MessageHelper.ShowError(null, $"{Resources.LogicSchemeEditor_Logic_not_Compile_Count}{compileResult.ErrorCount}");
                return compileResult.ErrorCount == 0;
            }
            finally
            {
                _isSave = false;
                EndMainProgressBar();
            }
        }
        
        /// <summary>
        ///     Проверка схемы на наличие подключенных но не использованных при компиляции цепей
        /// </summary>
        protected bool CheckSchemeForUnusedConnectors()
        {
            // Connectors marked as connected but unused are only unmarked here; the result does
            // not depend on them.
            IEnumerable<PrimConnector> unused =
                GetConnectedNotUsedInCompileConnectors(LogicScheme.Elements.OfType<LogicalElement>());
            //Удаляем пометку
            foreach (PrimConnector x in unused)
                x.NotUsedInCompile = false;

            // Unconnected connectors needed by compilation block it. The info message appears only
            // for FP logic, but the chooser panel listing those connectors is shown for every
            // logic type.
            if (HasNotConnectedConnectors(LogicScheme))
            {
                if (LogicType == LogicType.FP) MessageHelper.ShowInfo(Resources.LogicSchemeEditor_Logic_not_Compile);
                ShowConnChoosePanel(GetNotConnectedUsedInCompileConnectors(LogicScheme));
                return false;
            }
            // Matrix connectors with no relay-block circuit assigned also block compilation.
            if (HasNotConnectedMatrixConnectors(LogicScheme))
            {
                MessageHelper.ShowInfo(
                    Resources.LogicSchemeEditor_CheckSchemeForUnusedConnectors_Ваша_схема_использует_цепи_матрицы_отключения__которым_не_назначены_цепи_блока_реле_);
                return false;
            }
            return true;
        }

        /// <summary>
        ///     Проверка размера логики
        /// </summary>
        /// <param name="logicSize">Размер логики</param>  
        protected virtual void CheckLogicSize(int logicSize)
        {
            // Only sizes strictly above the configured LogicLenVer_2_3 limit give a warning; a
            // size equal to it passes silently.
            if (logicSize > Settings.Default.LogicLenVer_2_3)
            {
                MessageBox.Show("Текущий размер логики " + logicSize + Environment.NewLine +
                                "Логика будет работать с программой DSP от 18.07.2006 17:00 (99984 байт) и позже. " +
                                Environment.NewLine +
                                "Для уточнения работоспособности логики обратитесь к разработчикам ПО." +
                                Environment.NewLine, Resources.LogicSchemeEditor_Logic_Attention, MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
            }
        }

        #region Emulation

        private IList<object> LogicFunctionsForSimulation
        {
            get
            {
                // A subscheme editor reads its parent's list, and so recursively the list of the
                // topmost editor.
                return ParentSchemeEditor == null ? _logicFunctionsForSimulation : ParentSchemeEditor.LogicFunctionsForSimulation;
            }
        }


        /// <summary>
        ///     Запуск симуляции алгоритма
        /// </summary>
        protected virtual void StartLogicSimulation()
        {
            // Simulation reuses the compile checks; when they fail nothing is compiled and the
            // editor state stays as it was.
            if (!CheckSchemeForUnusedConnectors()) return;
            var mainLogicScheme = LogicScheme as MainLogicScheme;
            if (mainLogicScheme == null) throw new InvalidOperationException();

            InitMainProgressBar();
            toolStripStatusLabelText.Text = Resources.LogicSchemeEditor_StartLogicSimulation_Text;
            toolStripStatusLabelText.Invalidate();

            try
            {
                mainLogicScheme.EnabledHardLogic = EnabledHardLogic;
                mainLogicScheme.EnabledFlexLogic = EnabledFlexLogic && (CZGConfig is CzgConfig2 &&
                                                                        (CZGConfig as CzgConfig2).UseFlexLogic);

                LogicCompileResult logicCompileResult = mainLogicScheme.CompileLogicScheme(_compileToLogFile,
                                                                                           CZGConfig as
                                                                                           CzgConfig2);

                // The list is built by prepending, so each InsertRange(0, ...) lands ahead of the
                // earlier ones. The final order is DT elements (when added), program linings,
                // constants, hard-logic functions and flex functions.
                _logicFunctionsForSimulation = logicCompileResult.CompiledLogic.Functions.ToList();
                _logicFunctionsForSimulation.AddRange(logicCompileResult.CompiledLogic.FunctionsFlexLogic.ToList());
                _logicFunctionsForSimulation.InsertRange(0, GetAllElementsOfType<LogicalConstantElement>());
                _logicFunctionsForSimulation.InsertRange(0, GetAllElementsOfType<Graph.LogicElements.ProgramLining>());
                if ((CZGConfig == null || CZGConfig.CzgVersion < (CZGVersion) "4.1.0.0") || mainLogicScheme.LogicSchemeVersion <= LogicSchemeVersion.Version_2_3_0_0) 
                    _logicFunctionsForSimulation.InsertRange(0, GetAllElementsOfType<DTElement>());

                // Logical functions that did not end up in the simulation list are flagged
                // DisabledInCompilation; StopLogicSimulation clears every such flag.
                GetAllElementsOfType<LogicalFunction>()
                    .Where(x => x.NotIn(_logicFunctionsForSimulation))
                    .Each(x => x.DisabledInCompilation = true);

                LogicScheme.StartEmulation();

                // The state is saved so that StopLogicSimulation can restore it.
                _beforeSimulationState = SchemeEditorState;
                SchemeEditorState = LogicSchemeEditorState.Simulation;
                UpdateSchemeView();
                UpdateSubschemesView();
                // The emulation timer is enabled last, after the state and both views are updated.
                timerEmulation.Enabled = true;
            }
            finally
            {
                // The status text is cleared on success and also when compilation throws, in which
                // case the exception propagates after this block.
                toolStripStatusLabelText.Text = string.Empty;
                EndMainProgressBar();
            }
        }

        /// <summary>
        ///     Состояние "Только для чтения"
        /// </summary>
        public bool ReadOnlyState
        {
            set
            {
                // Read-only mode turns flex logic on, turns hard logic on only when IsInArm is
                // true, and picks the hardware or software read-only state from IsInArm.
                if (value)
                {
                    EnabledFlexLogic = true;
                    EnabledHardLogic = IsInArm;
                    SchemeEditorState = IsInArm ? LogicSchemeEditorState.ReadOnlyHardware : LogicSchemeEditorState.ReadOnlySoftware;
                }
                else
                {
                    // Flex logic is enabled only when the license is neither of the two listed
                    // values.
                    var flexLogic = License.In(CzgGeneratorLicense.ManagementCompany, CzgGeneratorLicense.SubSt35);
                    EnabledFlexLogic = !flexLogic;
                    EnabledHardLogic = true;
                    // A running simulation keeps its state; otherwise leaving read-only mode
                    // returns the editor to Normal.
                    if (SchemeEditorState != LogicSchemeEditorState.Simulation) SchemeEditorState = LogicSchemeEditorState.Normal;
                }
                UpdateSchemeView();
                UpdateSubschemesView();
            }
        }

        /// <summary>
        ///     Остановка симуляции алгоритма
        /// </summary>
        protected virtual void StopLogicSimulation()
        {
            // The timer is stopped first, so no simulation cycle runs while the saved state is
            // restored and flags are cleared.
            timerEmulation.Enabled = false;
            SchemeEditorState = _beforeSimulationState;
            GetAllElementsOfType<LogicalFunction>()
                .Where(x => x.DisabledInCompilation)
                .Each(x => x.DisabledInCompilation = false);

            LogicScheme.StopEmulation();
            UpdateSchemeView();
            UpdateSubschemesView();                                                
        }

        protected void UpdateSubschemesView()
        {
            // Refreshes each open subscheme editor so its view shows the current signals.
            _elementSubschemeEditors.Values.Each(x => x.UpdateSchemeView());
        }

        protected void SetEmulationTimeEnabled(bool value)
        {
            // Lets the caller pause or resume the emulation timer without changing the editor
            // state.
            timerEmulation.Enabled = value;
        }

        /// <summary>
        ///     Запуск симуляции алгоритма на панели
        /// </summary>
        public void StartLogicReadOnlyEmulation()
        {
            // Unlike StartLogicSimulation, this skips the connector checks, passes an extra false
            // to the compiler and keeps only the hard-logic functions. It does not enable the
            // timer; values arrive later through SetLogicData.
            var mainLogicScheme = LogicScheme as MainLogicScheme;
            if (mainLogicScheme == null) throw new InvalidOperationException();

            InitMainProgressBar();
            toolStripStatusLabelText.Text = Resources.LogicSchemeEditor_StartLogicReadOnlyEmulation_LogicInit;
            toolStripStatusLabelText.Invalidate();

            try
            {
                mainLogicScheme.EnabledHardLogic = EnabledHardLogic;
                mainLogicScheme.EnabledFlexLogic = EnabledFlexLogic && (CZGConfig is CzgConfig2 &&
                                                                        (CZGConfig as CzgConfig2).UseFlexLogic);

                LogicCompileResult logicCompileResult = mainLogicScheme.CompileLogicScheme(_compileToLogFile,
                                                                                           CZGConfig as
                                                                                           CzgConfig2, false);

                _logicFunctionsForSimulation = logicCompileResult.CompiledLogic.Functions.ToList();
                LogicScheme.StartEmulation();
                // The memory map is built after emulation starts, and the get and set overloads
                // below depend on it.
                UpdateLogicMemoryMap();

                _beforeSimulationState = SchemeEditorState;
                SchemeEditorState = LogicSchemeEditorState.EmulationReadOnly;
            }
            finally
            {
                toolStripStatusLabelText.Text = string.Empty;
                EndMainProgressBar();
                // The view is redrawn in the finally block, so the display is refreshed even when
                // compilation throws.
                UpdateSchemeView();
            }
        }

        /// <summary>
        ///     Остановка симуляции алгоритма на панели
        /// </summary>
        public void StopLogicReadOnlyEmulation()
        {
            // The state is set straight to Normal, and the function list and memory map are
            // dropped afterwards.
            SchemeEditorState = LogicSchemeEditorState.Normal;
            LogicScheme.StopEmulation();
            ClearLogicMemoryMapAndFunctions();
            UpdateSchemeView();
        }

        /// <summary>
        /// Очистить внутренние структуры эмуляции 
        /// </summary>
        public void ClearLogicMemoryMapAndFunctions()
        {
            // Both fields are set to null, so the map lookups below must not be used until
            // emulation is started again.
            _logicFunctionsForSimulation = null;
            m_LogicMemoryMap = null;
        }

        /// <summary>
        ///     Вычисление состояния логики
        /// </summary>
        private void DoLogicSimulationCycle()
        {
            // Items in the list are either List<LogicSender> or LogicalElement. Any other item
            // fails the cast in the else branch.
            LogicalElement[] logicalElements =
                LogicFunctionsForSimulation.OfType<LogicalElement>().ToArray();
            IList<InOutElement> inOutElements = GetAllElementsOfType<InOutElement>();

            foreach (object element in LogicFunctionsForSimulation)
            {
                var senderList = element as List<LogicSender>;
                if (senderList != null)
                {
                    foreach (LogicSender logicSender in senderList)
                    {
                        // A sender copies its From signal to its To connector. The same signal
                        // also goes to every emulated input and every InOutElement connector whose
                        // buffer code, word address and mask match To, so the match is by memory
                        // location, not by line.
                        logicSender.To.SetSignalAndPropagate(logicSender.From.Signal);
                        foreach (LogicalElement el in logicalElements)
                        {
                            foreach (BlockConnector input in el.Inputs)
                            {
                                if (input.BufferCode == logicSender.To.BufferCode &&
                                    input.GetAddress(0) == logicSender.To.GetAddress(0) &&
                                    input.GetMask() == logicSender.To.GetMask())
                                    input.SetSignalAndPropagate(logicSender.From.Signal);
                            }
                        }
                        foreach (InOutElement inEl in inOutElements) {
                            if (inEl.Connector.BufferCode == logicSender.To.BufferCode &&
                                inEl.Connector.GetAddress (0) == logicSender.To.GetAddress (0) &&
                                inEl.Connector.GetMask () == logicSender.To.GetMask ())
                                inEl.Connector.SetSignalAndPropagate (logicSender.From.Signal);

                        }

                        // For scheme versions below 4, DT elements fed by the sender's source are
                        // emulated right away, so their outputs change within the same cycle.
                        if ((int) LogicSchemeVersion < 4)
                        {
                            foreach (var dt in logicSender.From.GetChildConnectors().Select(conn => conn.Parent).OfType<DTElement>())
                            {
                                dt.Emulate();
                            }
                        }
                    }
                }
                else
                {
                    var logicElement = (LogicalElement) element;
                    // Each element computes its outputs in list order, so elements placed earlier
                    // feed later ones within one cycle.
                    logicElement.Emulate();
                    //Есть исключение. Входной регистр времени
                    if ((int) LogicSchemeVersion < 4)
                    {
                        // The same immediate DT emulation applies to DT elements fed by the
                        // element's first output only.
                        foreach (DTElement dt in logicElement.Outputs[0].GetChildConnectors().Select(conn => conn.Parent).OfType<DTElement>())
                        {
                            dt.Emulate();
                        }
                    }
                }
            }
            // The view is redrawn once per cycle, after every item has been processed.
            UpdateSchemeView();
        }

        #endregion

        /// <summary>
        /// Таблица отображения буферов логики
        /// </summary>
        private Dictionary<LogicBufferType, Dictionary<int, Dictionary<long, List<BlockConnector>>>> LogicMemoryMap
        {
            get
            {
                // The map goes from buffer type to word address, then to a single-bit mask, then
                // to every connector sharing that bit; child editors read their parent's map.
                return ParentSchemeEditor == null ? m_LogicMemoryMap : ParentSchemeEditor.LogicMemoryMap;
            }
        }


        /// <summary>
        /// Запись данных в память логики
        /// </summary>
        /// <param name="bufferType">Тип буфера</param>
        /// <param name="address">Адрес</param>
        /// <param name="data">Значение</param>
        public void SetLogicData(LogicBufferType bufferType, int address, ushort data)
        {
            SetLogicData(bufferType, address, data, true);
        }


        /// <summary>
        /// Запись данных в память логики
        /// </summary>
        /// <param name="bufferType">Тип буфера</param>
        /// <param name="address">Адрес</param>
        /// <param name="data">Значение</param>
        /// <param name="invalidate">Нужно ли обновлять состояние схемы</param>
        private void SetLogicData(LogicBufferType bufferType, int address, ushort data, bool invalidate)
        {
            // Writes to an unknown buffer or unmapped address are silently ignored.
            if (!LogicMemoryMap.ContainsKey(bufferType) || !LogicMemoryMap[bufferType].ContainsKey(address))
                return;
            // The loop visits masks 1, 2, 4 up to 0x8000. Every connector under a present mask
            // gets 0 or 1. For example, data 0x0005 sets the connectors under masks 1 and 4 to 1,
            // and those under other present masks to 0.
            ushort power2N = 1;
            for (int i = 0; i < 16; i++)
            {
                if (LogicMemoryMap[bufferType][address].ContainsKey(power2N))
                {
                    var val = ((data & power2N) == 0) ? 0 : 1;
                    foreach (BlockConnector con in LogicMemoryMap[bufferType][address][power2N])
                    {
                        con.Signal = val;
                        // PinProtect connectors also pass the value to their connected line, so
                        // the drawn line matches the pin.
                        if (con.ConnectedLine != null && con.ConnectorType == ConnectorType.PinProtect)
                            con.ConnectedLine.Signal = val;
                    }
                }
                power2N = (ushort) (power2N << 1);
            }
            // The array overloads pass false here and redraw once after all words are written.
            if (true == invalidate)
                UpdateSchemeView();
        }


        /// <summary>
        /// Перезапись значением буфер целиком
        /// </summary>
        /// <param name="bufferType">Тип буфера</param>
        /// <param name="address">Адрес</param>
        /// <param name="data">Массив данных</param>
        public void SetLogicData(LogicBufferType bufferType, int address, ushort [] data)
        {
            // Words go to consecutive addresses starting at address; each unmapped address is
            // skipped on its own.
            if (!LogicMemoryMap.ContainsKey(bufferType))
                return;
            int currAddress = address;
            foreach (var d in data)
            {
                SetLogicData(bufferType, currAddress, d, false);
                currAddress++;
            }
            UpdateSchemeView();
        }

        /// <summary>
        /// Запись массива байт в память логики
        /// </summary>
        /// <param name="bufferType">Тип буфера</param>
        /// <param name="address">Адрес</param>
        /// <param name="data">Значение</param>
        public void SetLogicData(LogicBufferType bufferType, int address, byte[] data)
        {
            // An empty array returns before any lookup.
            if (data.Length == 0)
                return;

            if (!LogicMemoryMap.ContainsKey(bufferType))
                return;
            int currAddress = address;

            int j = 0;

            for (int i = 0; i < data.Length / 2; i++)
            {
                // Byte pairs become words in the machine's byte order, which is little-endian on
                // the usual Windows platforms. For example, bytes {0x34, 0x12, 0x78} write 0x1234
                // at address, and the odd trailing byte is then handled below.
                var val = BitConverter.ToUInt16(data, i*2);
                SetLogicData(bufferType, currAddress, val, false);
                currAddress++;
                j += 2;
            }
            if (data.Length % 2 == 1)
            {
                // For odd lengths the last byte replaces only the low byte of the next word. Its
                // current high byte is read back first, so the example writes 0xHH78 at address +
                // 1, where HH is the existing high byte.
                var val = GetLogicData(bufferType, currAddress);
                val = (ushort)((val & 0xFF00) | data[j]);
                SetLogicData(bufferType, currAddress, val, false);
            }
            UpdateSchemeView();
        }

        /// <summary>
        /// Чтение данных из памяти логики
        /// </summary>
        /// <param name="bufferType">Тип буфера</param>
        /// <param name="address">Адрес</param>
        public ushort GetLogicData(LogicBufferType bufferType, int address)
        {
            // Unknown buffers and unmapped addresses read as 0.
            if (!LogicMemoryMap.ContainsKey(bufferType))
                return 0;
            if (!LogicMemoryMap[bufferType].ContainsKey(address))
                return 0;
            ushort val = 0;
            ushort power2N = 1;
            for (int i = 0; i < 16; i++)
            {
                if (LogicMemoryMap[bufferType][address].ContainsKey(power2N))
                {
                    // Only the first connector under each mask is read; SetLogicData sets all
                    // connectors of a bit together. Any non-zero signal sets the bit.
                    var con = LogicMemoryMap[bufferType][address][power2N][0];
                    if (con.Signal != 0)
                        val |= power2N;
                }
                power2N = (ushort)(power2N << 1);
            }

            return val;
        }



        public byte[] GetLogicData(LogicBufferType bufferType, int address, int length)
        {
            // Words are returned low byte first. For example, length 3 gives the two bytes of the
            // word at address, then the low byte of the word at address + 1. Length 0 gives an
            // empty array, and unmapped words give zero bytes.
            var result = new byte[length];

            var n = 0;
            var currAddress = address;
            for (var i = 0; i < length/2; i++)
            {
                var b = GetLogicData(bufferType, currAddress);
                result[n++] = (byte) (b & 0xFF);
                result[n++] = (byte) (b >> 8);
                currAddress++;
            }

            if (length%2 == 1)
            {
                var b = GetLogicData(bufferType, currAddress);
                result[n] = (byte) (b & 0xFF);
            }

            return result;
        }

        /// <summary>
        /// Установить значения счётчикам
        /// </summary>
        public void SetCountersCurrentValues(IList<int> countersCurrentValues, bool isFlex)
        {
            // Counters are filtered by flex or hard logic and matched to values by position in
            // GetAllElementsOfType order. With 5 values and 3 counters, only the first 3 values
            // are used; missing values leave counters unchanged.
            if (countersCurrentValues == null) throw new ArgumentNullException("countersCurrentValues");

            var counters = GetAllElementsOfType<CounterElement>().Where(x => x.IsFlex == isFlex).ToList();

            var count = Math.Min(countersCurrentValues.Count, counters.Count);

            foreach (var i in Enumerable.Range(0, count))
            {
                counters[i].CurrentCountValue = countersCurrentValues[i];
            }
            UpdateSchemeView();
        }

        public void SetChromCurrentSteps(IList<int> chromSteps, bool isFlex)
        {
            // A null list raises ArgumentNullException before any element is touched.
            if (chromSteps == null) throw new ArgumentNullException("chromSteps");

            var cams = GetAllElementsOfType<Graph.LogicElements.ChRom>().Where(x => x.IsFlex == isFlex).ToList();

            // The count limits only which cams are updated. Each cam reads the value at its own
            // word offset rather than its position, so with 5 steps a cam at offset 7 gets step 0.
            var count = Math.Min(chromSteps.Count, cams.Count);

            foreach (var i in Enumerable.Range(0, count))
            {
                int regOffset = cams[i].TempVariableAddress.WordOffset;
                cams[i].CurrentStep = regOffset < chromSteps.Count ? chromSteps[regOffset] : 0;
            }
            UpdateSchemeView();
        }
    }
}
