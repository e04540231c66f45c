/*
 * Keeps a slow-logic graphical scheme in step with the attached terminal configuration (CZGConfig)
 * and hosts compiling, simulating and archive saving for that scheme. Configuration events are
 * subscribed in OnWiringCzgEvents and removed in OnUnwiringCzgEvents, and their handlers call the
 * Sync methods that rebuild the input buffer, output buffer, analog constants and
 * operational-control elements from the configuration. OnRestoringCzgLogicIntegrity runs these
 * syncs in a fixed order, and its afterLoading flag switches each one from reconciling by
 * reference to binding loaded indices or positions. Compile and simulation choose a shaper class
 * by the features the configuration supports. Archive saving briefly adds calculation-block
 * containers built from settlement-cycle signals and removes them in a finally block, while
 * LinkCalculationBlocks moves loaded blocks back into those signals.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGForms.Properties;
using Melrevio.Common;
using Melrevio.CZGLib;
using LogicEditor;

using LogicEditor.Graph.LogicElements;

using LogicEditor.Graph.LogicElements.OperationalControl;
using LogicEditor.SlowLogic;
using Melrevio.CZGLib.CZG2.SettlementCycle;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Представляет окно графического редактора медленной логики АРМ контроллера присоединений.
    /// </summary>
    public class LogicViewCP : LogicView2
    {
        /// <summary>
        /// Designer container for child components; Dispose releases it when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructors

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="LogicViewCP"/>
        /// </summary>
        public LogicViewCP()
        {
            // Designer setup runs first, then the scheme core is switched to the ApplicLogic12
            // scheme version and the version is marked as already chosen.
            InitializeComponent();
            ((LogicEditor.Graph.MainLogicSchemeCore)LogicScheme).LogicSchemeVersion = LogicEditor.LogicSchemeVersion.ApplicLogic12;
            SchemeVersionSelected = true;
        }

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="LogicViewCP"/> с указанной конфигурацией.
        /// </summary>
        /// <param name="cfg">Конфигурация терминала.</param>
        public LogicViewCP(CzgConfig2 cfg)
            : this()
        {
            // The parameterless constructor has already run at this point, so the scheme version
            // is set before the configuration is attached.
            CZGConfig = cfg;
        }

        #endregion
        #region Overrides

        /// <summary>
        /// Возвращает список функциональных блоков.
        /// </summary>
        public override CzgFunctionalBlockList FunctionalBlocks
        {
            get
            {
                return CZGConfig.FunctionalBlocksSL;
            }
        }

        /// <summary>
        /// Возвращает список логических элементов.
        /// </summary>
        public override CzgLogicElementsList2 LogicElements
        {
            get
            {
                // The null-conditional makes this return null while no configuration is attached,
                // and both OnWiringCzgEvents and OnUnwiringCzgEvents check for that before
                // touching the list.
                return CZGConfig?.LogicElementsCP;
            }
        }

        /// <summary>
        /// Возвращает или задает тип логического редактора.
        /// </summary>
        public override LogicEditor.Graph.LogicElements.LogicType LogicType { get; protected set; }
            = LogicEditor.Graph.LogicElements.LogicType.LogicCP;

        /// <summary>
        /// Обновляет заголовок вкладки.
        /// </summary>
        protected override void UpdateTabTitle()
        {
            if (CZGConfig != null)
            {
                // In Scheme mode the resource format is filled with Text; otherwise only the
                // file-name part of the configuration path is appended, so "C:\cfg\a.czg" adds
                // "a.czg". Without a configuration the tab text is left as it is.
                TabText = Mode == LogicEditor.SchemeMode.Scheme ? String.Format(Resources.LogicSchemeEditor_Схема, Text) : Resources.SlowLogicTitle + Path.GetFileName(CZGConfig.FileName);
            }
        }

        /// <summary>
        /// Устанавливает enabled для GUI-элементов.
        /// </summary>
        protected override void SetGuiEnableds()
        {
            base.SetGuiEnableds();
        }

        /// <summary>
        /// Производит восстановление целосности конфигурации АРМ контроллера присоединений.
        /// Вызывается из метода <see cref="CreateLogicFromCZGData"/>.
        /// </summary>
        /// <param name="afterLoading">A value indicating whether it is processed after loading logic.</param>
        protected override void OnRestoringCzgLogicIntegrity(bool afterLoading = false)
        {
            // Order matters: the input buffer is built first, then logic elements, then the output
            // buffer, so later steps and DeleteUnusedLines see every buffer port. afterLoading is
            // passed on so that each step binds the indices read from the file instead of
            // reconciling by reference.
            SyncInputBuffer(afterLoading);
            SyncLogicElements();
            SyncOutputBuffer(afterLoading, true, true);
            // Only after loading, because LinkCalculationBlocks resolves the indices stored in the
            // file and then clears the calculation blocks from the scheme.
            if (afterLoading)
                LinkCalculationBlocks();
            SyncOcsElements(afterLoading);
        }

        /// <summary>
        /// Runs both syncs once when a batch ends, making up for the per-element name and type
        /// events that are ignored while InBatchChanging is true.
        /// </summary>
        private void LogicElements_BatchChangingComplete(object sender, CzgEventArgs e)
        {
            SyncLogicElements();
            SyncOcsElements();
        }

        /// <summary>
        /// Производит подписку на события, генерируемые компонентами АРМа контроллера присоединения.
        /// Вызывается из метода <see cref="CreateLogicFromCZGData"/>.
        /// </summary>
        protected override void OnWiringCzgEvents()
        {
            // Nothing is wired until both a configuration and its logic-element list exist.
            if (CZGConfig == null || LogicElements == null)
                return;
            if (CZGConfig.SlowLogicOutputs != null)
            {
                // Each handler is removed before it is added, so calling this method again still
                // leaves one subscription per event; in C# removing a handler that is not attached
                // does nothing.
                CZGConfig.SlowLogicOutputs.OutputListChanged -= OnOutputListChanged;
                CZGConfig.SlowLogicOutputs.OutputListChanged += OnOutputListChanged;
            }

            if (CZGConfig.SlowLogicInputs != null)
            {
                var inputs = CZGConfig.SlowLogicInputs;
                inputs.InputListChanged -= OnInputListChanged;
                inputs.InputListChanged += OnInputListChanged;
                // The same handler serves both list changes and batch completion;
                // OnInputListChanged rebuilds the buffer only when InBatchChanging is false, so
                // during a batch it only recomputes bounds.
                inputs.BatchChangingComplete -= OnInputListChanged;
                inputs.BatchChangingComplete += OnInputListChanged;
            }

            LogicElements.LogicElementSettingValueChanged -= LogicElements_LogicElementSettingValueChanged;
            LogicElements.LogicElementSettingValueChanged += LogicElements_LogicElementSettingValueChanged;
            LogicElements.BatchChangingComplete -= LogicElements_BatchChangingComplete;
            LogicElements.BatchChangingComplete += LogicElements_BatchChangingComplete;
            LogicElements.ElementNameChanged -= LogicElements_LogicElementFSNameChanged;
            LogicElements.ElementNameChanged += LogicElements_LogicElementFSNameChanged;
            LogicElements.LogicElementSettingValueChanged -= LogicElements_LogicElementSettingValueChanged;
            LogicElements.LogicElementSettingValueChanged += LogicElements_LogicElementSettingValueChanged;
            // A change of the active setting group re-syncs the analog constants through
            // OnActiveSettingGroupChanged.
            CZGConfig.SettingSuiteList.ActiveSettingGroupChanged -= OnActiveSettingGroupChanged;
            CZGConfig.SettingSuiteList.ActiveSettingGroupChanged += OnActiveSettingGroupChanged;
            LogicElements.LogicElementTypeChanged -= LogicElements_LogicElementTypeChanged;
            LogicElements.LogicElementTypeChanged += LogicElements_LogicElementTypeChanged;
            // Operational-control parameter changes re-sync the matrix, virtual-key and variable
            // elements through OnOcsParametersChanged.
            CZGConfig.OperationalControlSettings.OcsParametersChanged -= OnOcsParametersChanged;
            CZGConfig.OperationalControlSettings.OcsParametersChanged += OnOcsParametersChanged;
        }

        private void LogicElements_LogicElementFSNameChanged(object sender, CzgElementEventArgs<ICzgElement> e)
        {
            // Renames inside a batch are skipped here and handled once by
            // LogicElements_BatchChangingComplete.
            if (LogicElements.InBatchChanging)
                return;
            SyncLogicElements();
            SyncOcsElements();
        }

        /// <summary>
        /// Добавляет в логику логические элементы из <see cref="LogicElements"/>.
        /// Если количество элементов одного типа в логике невозможно синхронизировать с логическими элементами,
        /// то логические элементы из логики удалятся.
        /// </summary>
        public override void SyncLogicElements()
        {
            // Duplicate links are reset before any per-type sync runs; function blocks and analog
            // constants are synced last, after every flag-taking type sync has been called with
            // false.
            ResetLogicDuplicateLinks();
            SyncDTs(false);
            SyncProgramLinings(false);
            SyncCounters(false);
            SyncTMOCs(false);
            SyncTMOIs(false);
            SyncPulseGenerators(false);
            SyncCHroms(false);
            SyncFunctionalBlocks();
            SyncAnalogConstants();
        }

        /// <summary>
        /// Синхронизирует ОУ и ВЛС в логике с элементами ОУ в конфигурации.
        /// </summary>
        public void SyncOcsElements(bool afterLoading = false)
        {
            // The three lists are taken as snapshots with ToList before anything is deleted, so
            // deletions cannot change the sequences being processed.
            List<OpMatrixElement> matrixElements = GetAllElementsOfType<OpMatrixElement>().ToList();
            List<OpVKeyElement> vkeyElements = GetAllElementsOfType<OpVKeyElement>().ToList();
            List<OpVariableElement> varElements = GetAllElementsOfType<OpVariableElement>().ToList();

            // Without operational-control support every matrix, virtual-key and variable element
            // is removed from the scheme.
            if (!CZGConfig.OperationalControlSupported())
            {
                DeleteElementsRange(matrixElements);
                DeleteElementsRange(vkeyElements);
                DeleteElementsRange(varElements);
            }
            else
            {
                bool changed = false;
                var matrixList = CZGConfig.OperationalControlSettings.MatrixList;
                matrixElements.ForEach(
                    elem =>
                    {
                        // After loading, an element holds only the indices read from the file.
                        // Each index is resolved against the configuration list and set to null
                        // when out of range; for example, MatrixIndex 2 with two matrices gives
                        // null. The row is resolved only when the matrix was found.
                        if (afterLoading)
                        {
                            elem.Matrix = elem.MatrixIndex >= 0 && elem.MatrixIndex < matrixList.Count ? matrixList[elem.MatrixIndex] : null;
                            elem.Row = elem.Matrix != null && elem.RowIndex >= 0 && elem.RowIndex < elem.Matrix.RowCnt ? elem.Matrix.Rows[elem.RowIndex] : null;
                        }
                        else
                        {
                            // On a live change, an element whose matrix is no longer in the
                            // configuration is unlinked. UpdateElement results are OR-ed into
                            // changed, so one changed element is enough to mark the scheme.
                            if (!matrixList.Contains(elem.Matrix))
                                elem.Matrix = null;
                            changed |= elem.UpdateElement();
                        }
                    });
                var vKeyList = CZGConfig.OperationalControlSettings.VirtualKeys;
                vkeyElements.ForEach(
                    elem =>
                    {
                        if (afterLoading)
                        {
                            // Same index resolution as for matrices: an index outside the
                            // virtual-key list leaves the element without a key.
                            elem.VKey = elem.VKeyIndex >= 0 && elem.VKeyIndex < vKeyList.Count ? vKeyList[elem.VKeyIndex] : null;
                        }
                        else
                        {
                            // A key that was removed from the configuration is unlinked before
                            // UpdateElement refreshes the element.
                            if (!vKeyList.Contains(elem.VKey))
                                elem.VKey = null;
                            changed |= elem.UpdateElement();
                        }
                    });

                var varList = CZGConfig.OperationalControlSettings.Variables;
                varElements.ForEach(
                    elem =>
                    {
                        if (afterLoading)
                        {
                            // Loaded variable index is resolved the same way; a negative or too
                            // large index gives null.
                            elem.Variable = elem.VariableIndex >= 0 && elem.VariableIndex < varList.Count ? varList[elem.VariableIndex] : null;
                        }
                        else
                        {
                            if (!varList.Contains(elem.Variable))
                                elem.Variable = null;

                            changed |= elem.UpdateElement();
                        }

                    });
                DeleteUnusedLines();
                // Only the live-change path can set changed, so resolving loaded indices never
                // marks the scheme as modified.
                if (changed)
                {
                    SchemeChanged = true;
                }
            }
        }

        /// <summary>
        /// Синхронизирует аналоговые уставки в логике с аналоговыми уставками в конфигурации.
        /// </summary>
        public virtual void SyncAnalogConstants()
        {
            // Reconciles by count first. When the configuration has more constants than the
            // scheme, the configuration constants past the scheme count are removed and logged;
            // for example, 5 in the configuration and 3 in the scheme removes the constants at
            // positions 3 and 4.
            var czgAconsts = LogicElements.GetAnalogConstants();

            var czgAconstCount = czgAconsts.Count;
            var logicElements = GetAllElementsOfType<AnalogConstElement>().ToList();
            var logicAcCount = logicElements.Count;
            if (logicAcCount < czgAconstCount)
            {
                foreach (var czgAconst in czgAconsts.Skip(logicAcCount))
                {
                    LogError(String.Format(
                        CultureInfo.CurrentUICulture,
                        Resources.LogicView2_SyncDTs_Количество_элементов_в_конфигурации_превышает_количество_элементов_в_логике__Логический_элемент__0__будет_удален_из_конфигурации_,
                        czgAconst.Name));
                    LogicElements.Remove(czgAconst);
                }
            }

            // When the scheme has more constants than the configuration, elements are deleted from
            // the scheme. For example, with 4 scheme elements and 2 configuration constants, an
            // unlinked element at position 3 goes, and so does any linked element whose constant
            // is absent.
            if (logicAcCount > czgAconstCount)
            {
                // Linked constants are matched by reference; unlinked ones are kept by position
                // only while a configuration constant exists at that position.
                var acElementsToDel = logicElements.Where(logicAC => logicAC.CzgLogicalElement != null
                    ? !czgAconsts.Contains(logicAC.CzgLogicalElement)
                    : logicElements.IndexOf(logicAC) >= czgAconstCount).ToList();
                DeleteElementsRange(acElementsToDel);
                // Keeps logicElements aligned with the scheme so the loop below touches only
                // surviving elements.
                logicElements.RemoveAll(acElementsToDel.Contains);
                foreach (var delAC in acElementsToDel)
                {
                    LogError(string.Format(CultureInfo.CurrentUICulture,
                        Resources.LogicView2_SyncDTs_Количество_выдержек_времени_в_логичесакой_схеме_превышает_количество_выдержек_времени_в_конфигурации__Выдержка_времени__0__удалена_из_логической_схемы_,
                        delAC.Name));
                }
            }

            // Deleted elements were removed from logicElements above;
            // czgAconsts[i] is reached only when the loaded index does not point at an
            // AnalogConstant, and then assumes czgAconsts has at least i + 1 entries.
            for (var i = 0; i < logicElements.Count; i++)
            {
                var logicAc = logicElements[i];
                // An unlinked element first tries its loaded LogicElementIndex in the full element
                // list and takes that entry only if it is an AnalogConstant; otherwise it takes
                // the configuration constant at the same position, so an element at i = 1 with
                // index -1 gets czgAconsts[1].
                if (logicAc.CzgLogicalElement == null)
                    logicAc.CzgLogicalElement = logicAc.LogicElementIndex != -1 && logicAc.LogicElementIndex < LogicElements.Count && LogicElements[logicAc.LogicElementIndex] is AnalogConstant
                        ? LogicElements[logicAc.LogicElementIndex] // если устанока загружалась из arh-файла и в конфигурации уже есть такие
                        : czgAconsts[i];
                // Every element is refreshed from its constant, whether it was linked just now or
                // earlier.
                UpdateLogicACFromCzgAC(logicAc, logicAc.CzgLogicalElement);
            }
        }

        private void UpdateLogicACFromCzgAC(AnalogConstElement logicAC, CzgLogicElement2 czgAC)
        {
            // Both arguments are required; a null throws ArgumentNullException before anything is
            // changed.
            if (logicAC == null)
                throw new ArgumentNullException("logicAC");
            if (czgAC == null)
                throw new ArgumentNullException("czgAC");

            // Values that differ by more than Double.Epsilon count as changed, so 1.0 against 1.0
            // leaves the scheme clean while any visible difference marks it.
            if (Math.Abs(logicAC.Value - czgAC.SettingValue) > Double.Epsilon)
            {
                logicAC.Value = czgAC.SettingValue;
                SchemeChanged = true;
            }
            // Ordinal comparison is case-sensitive: "Ia" and "IA" count as different names and the
            // scheme is marked changed.
            if (String.CompareOrdinal(logicAC.Name, czgAC.Name) != 0)
            {
                logicAC.Name = czgAC.Name;
                SchemeChanged = true;
            }
            // Visibility is copied every time but never marks the scheme as changed.
            logicAC.SettingVisible = czgAC.SettingVisible;

        }

        private void LogicElements_LogicElementTypeChanged(object sender, CzgElementEventArgs<CzgLogicElement2> e)
        {
            // Type changes inside a batch are ignored; the batch-complete handler resyncs instead.
            if (LogicElements.InBatchChanging)
                return;
            if (e.Element is Delay )
            {
                var czgDt = (Delay)e.Element;
                // Casting both sides to object forces a reference comparison, which finds the
                // scheme element linked to exactly this delay.
                var logicDt = GetAllElementsOfType<DTElement>().FirstOrDefault(logDt => (object)logDt.CzgLogicalElement == (object)e.Element);
                if (logicDt != null)
                    logicDt.DTType = czgDt.DelayType == DelayType.Timer ? DTType.DT : DTType.CT;
            }
        }

        /// <summary>
        /// Вызывается при изменении свойств матричных входов.
        /// </summary>
        protected override void OnMatrixInputsPropertiesChanged()
        {
            // Does nothing when the scheme has no output buffer. Each port's CzgTag is cast to
            // CzgSlowLogicOutputItem, which is the tag SyncOutputBuffer assigns, and that item's
            // Imos is updated from the port.
            SlowLogicOutputsElement sigOutsBuffer = GetOutputsBuffer();
            if (sigOutsBuffer != null)
            {
                foreach (var output in sigOutsBuffer.Inputs)
                {
                    UpdateCzgImosPropertiesByLogicImos(((CzgSlowLogicOutputItem)output.CzgTag).Imos, output);
                }
            }
        }

        /// <summary>
        /// Производит отписку от событий, генерируемых компонентами АРМа контроллера присоединения.
        /// Вызывается из метода <see cref="CreateLogicFromCZGData"/>.
        /// </summary>
        protected override void OnUnwiringCzgEvents()
        {
            // Mirrors OnWiringCzgEvents but checks each source for null, because the configuration
            // or its parts may be missing when the view is torn down.
            if (CZGConfig != null)
            {
                CZGConfig.SettingSuiteList.ActiveSettingGroupChanged -= OnActiveSettingGroupChanged;
                if (CZGConfig.SlowLogicOutputs != null)
                    CZGConfig.SlowLogicOutputs.OutputListChanged -= OnOutputListChanged;

                if (CZGConfig.SlowLogicInputs != null)
                {
                    CZGConfig.SlowLogicInputs.InputListChanged -= OnInputListChanged;
                    CZGConfig.SlowLogicInputs.BatchChangingComplete -= OnInputListChanged;
                }

                if (CZGConfig.OperationalControlSettings != null)
                    CZGConfig.OperationalControlSettings.OcsParametersChanged -= OnOcsParametersChanged;
            }

            if (LogicElements != null)
            {
                LogicElements.ElementNameChanged -= LogicElements_LogicElementFSNameChanged;
                LogicElements.LogicElementSettingValueChanged -= LogicElements_LogicElementSettingValueChanged;
                LogicElements.LogicElementTypeChanged -= LogicElements_LogicElementTypeChanged;
                LogicElements.BatchChangingComplete -= LogicElements_BatchChangingComplete;
            }
        }

        /// <summary>
        /// Обновляет буфер выходов АРМ контроллера присоединений.
        /// </summary>
        private void OnOutputListChanged(object sender, EventArgs e)
        {
            // Any change to the output list reconciles the buffer in live mode, matching ports by
            // their tags.
            SyncOutputBuffer(false);
        }

        /// <summary>
        /// Обновляет буфер входов АРМ контроллера присоединений.
        /// </summary>
        private void OnInputListChanged(object sender, EventArgs e)
        {
            // The comparison with false is false both during a batch and when there is no input
            // list, so the buffer is rebuilt in neither case; bounds are recomputed in every case.
            if (CZGConfig.SlowLogicInputs?.InBatchChanging == false)
                SyncInputBuffer();
            RecomputeBoundsUsedByLogicSchemeElements();
        }

        /// <summary>
        /// Производит обновление буфера выходов.
        /// </summary>
        public void OnUseSlowLogicChanged(object sender, EventArgs e)
        {
            // Uses the defaults: live reconciliation with bounds and connectors updated.
            SyncOutputBuffer();
        }

        private SlowLogicOutputsElement GetOutputsBuffer()
        {
            // Returns only the first output buffer; SyncOutputBuffer creates at most one when none
            // exists.
            return Elements.OfType<SlowLogicOutputsElement>().FirstOrDefault();
        }

        private SlowLogicInputsElement GetInputsBuffer()
        {
            return Elements.OfType<SlowLogicInputsElement>().FirstOrDefault();
        }

        /// <summary>
        /// Maps configuration signal types to scheme port types and is shared by all instances.
        /// Only these three types have entries, so looking up any other type with the indexer
        /// throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<LogicSignalType, SchemeSignalType> logicInTypes = new Dictionary<LogicSignalType, SchemeSignalType>
        {
            { LogicSignalType.@float, SchemeSignalType.@float },
            { LogicSignalType.@bool, SchemeSignalType.@bool },
            { LogicSignalType.dp, SchemeSignalType.dp },
        };

        /// <summary>
        /// Синхронизировать буфер входов АРМ контроллера присоединения.
        /// </summary>
        /// <param name="afterLoading">Индикатор того, что метод вызывается после загрузки логики.</param>
        public void SyncInputBuffer(bool afterLoading = false)
        {
            bool addingInputsBuffer = false;
            // Input buffers are found as reception chains of the SlowLogicInputs kind, not by
            // class, so every chain of that kind takes part in the cleanup below.
            List<ReceptionChain> inSignalsBuffers = LogicScheme.Elements.OfType<ReceptionChain>()
                                                         .Where(item => item.ReceptionChainElement == ReceptionChainElementType.SlowLogicInputs)
                                                         .ToList();
            // Service inputs never get a port; the result is null when the configuration has no
            // input list.
            List<CzgSlowLogicInputItem> inputs = CZGConfig.SlowLogicInputs?.Where(x=>!x.IsService).ToList();
            if (CZGConfig.Versions[Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG] < (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.1.1" || inputs == null || !inputs.Any())
            {
                inSignalsBuffers.ForEach(DeleteElement);
                return;
            }
            // Only the first buffer is kept and any further ones are deleted.
            var inSignalsBuffer = inSignalsBuffers.FirstOrDefault();
            if (inSignalsBuffer != null)
                inSignalsBuffers.Except(new[] { inSignalsBuffer }).ToList().ForEach(DeleteElement);
            if (inSignalsBuffer == null)
            {
                // A new buffer is 300 wide and ImosDividerHeight high per input, so 4 inputs give
                // four divider heights. It is placed at (50, 50) and then moved down to a free
                // spot, and the scheme is marked changed at the end.
                Size sigInsBufferSize = new Size(300, Features.ImosDividerHeight * inputs.Count);
                inSignalsBuffer = new SlowLogicInputsElement(new Point(50, 50), sigInsBufferSize);
                AddElement(inSignalsBuffer);
                MoveElementDownToFreePosition(inSignalsBuffer, LogicScheme.Elements);
                addingInputsBuffer = true;
            }
            inSignalsBuffer.Name = Resources.SlowLogicInputs;
            // After loading, ports are matched to inputs by position: an input with Index 3 binds
            // Outputs[3] if there are at least four ports, and otherwise gets no port.
            if (afterLoading)
            {
                inputs.ForEach(inp =>
                {
                    var portFTP = inSignalsBuffer.Outputs.Count > inp.Index ? inSignalsBuffer.Outputs[inp.Index] : null;
                    if (portFTP != null)
                    {
                        portFTP.CzgTag = inp;
                        portFTP.UpdateProperties(inp.Address, inp.Index, inp.Name, inp.Index + 1, null, true);
                    }
                });
            }
            else
            {
                // In live mode a port is removed when its tag is no longer among the inputs or its
                // type no longer matches the mapped input type. For example, an input changed from
                // bool to float loses its bool port, and the step below inserts a float port for
                // it.
                var connectorsForDelete = inSignalsBuffer.Outputs.Where(conn =>
                { // Удаляем сигналы, тип которых не совпадает с типом сигнала порта.
                    CzgSlowLogicInputItem inp = inputs.FirstOrDefault(x => x == conn.CzgTag);
                    return inp == null || !(logicInTypes[inp.SignalType] == conn.SignalType);
                }).ToList();
                connectorsForDelete.ForEach(c => 
                   inSignalsBuffer.RemoveOutput(c));

                // Добавляем сигналы, не имеющие порта в буфере.
                var notFoundInputs = inputs.Where(
                    inp => inSignalsBuffer.Outputs.FirstOrDefault(conn => conn.CzgTag == inp) == null).ToList();
                notFoundInputs.ForEach(inp =>
                {
                    var port = inSignalsBuffer.InsertOutput(inp.Index);
                    port.CzgTag = inp;
                    port.InOutNumber = inp.Index;
                    port.InOutName = inp.Name;
                    port.Label = inp.Address;
                    port.ConnectorType = ConnectorType.In;
                    port.SignalType = logicInTypes[inp.SignalType];
                });
            }
            // Both paths finish by refreshing each bound port with the input's address, index,
            // name and Index + 1, so renames reach ports that already existed.
            inputs.ForEach(inp =>
            {
                var portFTP = inSignalsBuffer.Outputs.FirstOrDefault(x => x.CzgTag == inp);
                if (portFTP != null)
                {
                    portFTP.CzgTag = inp;
                    portFTP.UpdateProperties(inp.Address, inp.Index, inp.Name, inp.Index + 1, null, true);
                }
            });

            // The scheme is marked changed only when the buffer was created here; changes to ports
            // alone do not set it.
            inSignalsBuffer.RelocateConnectors();
            inSignalsBuffer.AutoResizeHeight();
            DeleteUnusedLines();
            if (addingInputsBuffer)
                SchemeChanged = true;
        }

        /// <summary>
        /// Синхронизирует буфер выходов АРМ контроллера присоединения.
        /// </summary>
        /// <param name="afterLoading">Индикатор того, что метод вызывается после загрузки логики.</param>
        /// <param name="updateBounds"><see cref="bool"/> значение, указывающее, нужно ли обновлять позицию элемента после split.</param>
        /// <param name="updateConnectors"> Значение bool, показывающее, необходимо ли обновлять соединители после split.</param>
        public virtual void SyncOutputBuffer(bool afterLoading = false, bool updateBounds = true, bool updateConnectors = true)
        {
            // Sync needs a matrix component that is also a CZGComponent; the buffer is left alone
            // while that component is missing or in a batch.
            var imosMatrix = CZGConfig.GetComponent<ICzgMatrix>();
            var mxr = imosMatrix as CZGComponent;
            if (mxr == null || mxr.InBatchChanging)
                return;

            // A deferred LINQ query, evaluated again at each Any and First; only Imoses whose
            // discrete signal is a slow-logic output count.
            var imoses = imosMatrix.Imoses.OfType<CzgImos2>().Where(x => x.DiscreteSignal?.IsSlowLogicOutput == true);
            var outs = CZGConfig.SlowLogicOutputs;
            var sigOutsBuffer = GetOutputsBuffer();
            // The output buffer exists only while at least one slow-logic output Imos exists:
            // without one it is deleted, or it is never created.
            if (sigOutsBuffer != null && !imoses.Any())
            {
                DeleteElement(sigOutsBuffer);
                SchemeChanged = true;
                return;
            }
            if (sigOutsBuffer == null && !imoses.Any())
                return;
            

            if (sigOutsBuffer == null)
            {
                // A new buffer is placed at x = max(right edge of the non-flex elements, 1200) and
                // y = 50; a right edge of 900 gives 1200 and one of 1500 gives 1500.
                sigOutsBuffer = new SlowLogicOutputsElement(new Point(650, 50), new Size(360, 16));
                AddElement(sigOutsBuffer);
                int w = LogicScheme.GetBoundsUsedByElementsWithoutFlexElements().Right, dw = 1200;
                sigOutsBuffer.MoveTo(new Point(w > dw ? w : dw, 50));
                SchemeChanged = true;
            }
            // After loading, ports and outputs are paired by position up to the shorter list.
            // Service outputs are hidden, cannot be connected and are left out of compiling.
            if (afterLoading)
            {
                // гарантируется совпадение в количестве и порядке
                for (int i = 0; i < outs.Count && i < sigOutsBuffer.Inputs.Count; i++)
                {
                    var output = sigOutsBuffer.Inputs[i];
                    output.CzgTag = outs[i];
                    if (outs[i].IsService)
                    {
                        output.NotUsedInCompile = output.ConnectionDisabled = true;
                        output.Visible = false;
                    }
                }


            }
            else
            {
                // Удаляем подключенные в логику входы, для которых не нашлось сигналов в конфигурации.
                var inputsForDelete = sigOutsBuffer.Inputs.Where(x => !outs.Contains(x.CzgTag)).ToList();
                inputsForDelete.ForEach(x => sigOutsBuffer.RemoveInput(x));
                if (inputsForDelete.Any())
                    LogInfo(string.Format(Resources.LogicViewCP_SlowLogicOutputsDeleted, string.Join(", ", inputsForDelete.Select(input => input.Label))));

                // Добавляем сигналы, не подключенные из конфигурации (и без свего входа).
                var tags = sigOutsBuffer.Inputs.Select(x => x.CzgTag).OfType<CzgSlowLogicOutputItem>();
                // The early returns above ensure imoses is not empty here. Positions are relative
                // to the first slow-logic Imos: first index 10 and an output's Imos index 13 give
                // position 3, limited to the current port count. This step assumes every output's
                // Imos is among the filtered Imoses.
                int startImosIndex = imoses.First().Index;
                var imosNotCreated = outs.Where(x => !tags.Contains(x)).OrderBy(x => x.Index).ToList();
                imosNotCreated.ForEach(x =>
                {
                    var iindex = imoses.First(i => i.Equals(x.Imos)).Index - startImosIndex;
                    var output = sigOutsBuffer.InsertInput(Math.Min(iindex, sigOutsBuffer.Inputs.Count), x.Name);
                    output.CzgTag = x;
                    output.ConnectorType = ConnectorType.Out;
                    output.SignalType = logicInTypes[x.SignalType];
                    output.Name = output.Label = x.Imos.FSAddress;
                    LogInfo(String.Format(Resources.LogicViewCP_SlowLogicOutputAdded, x.Imos.FSAddress));
                    output.NotUsedInCompile = output.ConnectionDisabled = x.IsService;
                    output.Visible = !x.IsService;
                    SchemeChanged = true;
                });
                
            }
            sigOutsBuffer.Name = Resources.LogicViewCP_SyncOutputBuffer_Outputs;
            // Keeps the buffer's per-port height. With height 160, ScaleY 1 and 10 ports,
            // unitHeight is 16 and the new height is 10 × max(16, ImosDividerHeight), so ports
            // never get shorter than the divider height. unitHeight is never less than 1.
            var unitHeight = sigOutsBuffer.Inputs.Count > 0 ? (((double)sigOutsBuffer.Height * sigOutsBuffer.ScaleY) / sigOutsBuffer.Inputs.Count) : Features.ImosDividerHeight;
            if (unitHeight < 1)
                unitHeight = 1;
            var inputs = sigOutsBuffer.Inputs;
            sigOutsBuffer.Height = (int)(inputs.Count > 0 ? inputs.Count * Math.Max(unitHeight, Features.ImosDividerHeight) / sigOutsBuffer.ScaleY : Features.ImosDividerHeight);
            if (updateConnectors)
                sigOutsBuffer.CorrectSize();
            if (updateBounds)
                RecomputeBoundsUsedByLogicSchemeElements();
            // After resizing, each port is refreshed from the Imos of its tagged output item; this
            // assumes every port carries a CzgSlowLogicOutputItem tag.
            foreach (var input in inputs)
                UpdateLogicImosPropertiesByCzgImos(input, ((CzgSlowLogicOutputItem)input.CzgTag).Imos);
            sigOutsBuffer.RelocateConnectors();
            sigOutsBuffer.AutoResizeHeight();
            DeleteUnusedLines();

        }

        /// <summary>
        /// A subscheme editor is another view over the same configuration that shares the document
        /// and command manager. With no current element, its name formats as empty text in the tab
        /// title.
        /// </summary>
        protected override LogicSchemeEditor CreateElementSubschemeEditor()
        {
            return new LogicViewCP(CZGConfig)
            {
                CzgDocument = CzgDocument,
                CommandManager = CommandManager,
                TabText = String.Format(Resources.LogicSchemeEditor_Схема, CurrentElement?.Name)
            };
        }

        protected override void Compile(bool isSave = true)
        {
            var scheme = LogicScheme;
            if (scheme == null)
                throw new InvalidOperationException();

            // The shaper is chosen by feature support: operational control gives 1_0_0_2, which
            // also receives the configuration; otherwise calculation-block support gives 1_0_0_1;
            // otherwise 1_0_0_0 is used. StartLogicSimulation makes the same choice.
            CPLogicShaper_1_0_0_0 shaper = CZGConfig.OperationalControlSupported()
                                                ? new CPLogicShaper_1_0_0_2(scheme, CZGConfig, SlowLogicSchemeType.Controlling, true)
                                                : CZGConfig.SlowLogicCalcBlockSupported()
                                                    ? new CPLogicShaper_1_0_0_1(scheme, SlowLogicSchemeType.Controlling, true)
                                                    : new CPLogicShaper_1_0_0_0(scheme, SlowLogicSchemeType.Controlling, true);

            List<string> messageList;
            // On success the message lines are written to the chosen XML file, but only if its
            // folder exists; on failure the same lines are shown to the user.
            if (shaper.Build(out messageList))
            {
                var dlgSave = new SaveFileDialog { Filter = "XML|*.xml" };
                using(dlgSave)
                {
                    if (dlgSave.ShowDialog() == DialogResult.OK)
                    {
                        if (Directory.Exists(Path.GetDirectoryName(dlgSave.FileName)))
                            File.WriteAllText(dlgSave.FileName, string.Join(Environment.NewLine, messageList));
                    }
                }
            }
            else
                Common.Common.ShowInfo(string.Join(Environment.NewLine, messageList));
        }

        protected override void OnSlowLogicInputsLabelsChanged()
        {
            // Service inputs are included here, unlike in SyncInputBuffer, so they too take the
            // address of a port bound to them.
            var inputs = CZGConfig?.SlowLogicInputs.ToList();
            var inputBuffer = GetInputsBuffer();
            if (inputBuffer == null || inputs == null)
                return;
            // Each input's address is copied from the output port bound to it; inputs without a
            // port keep their address.
            inputs.ForEach(inp =>
            {
                var port = inputBuffer.Outputs.FirstOrDefault(x => x.CzgTag == inp);
                if (port != null)
                    inp.Address = port.Label;
            });
        }

        protected override void StartLogicSimulation()
        {
            // Unused connectors are checked before the shaper is built; the finally block ends the
            // progress bar even when the scheme check fails and the method returns early.
            CheckSchemeForUnusedConnectors();
            var scheme = LogicScheme;
            if (scheme == null)
                throw new InvalidOperationException();

            InitMainProgressBar();
            AccuracyLabel.Visible = AccuracyComboBox.Visible = true;
            try
            {
                CPLogicShaper_1_0_0_0 shaper = CZGConfig.OperationalControlSupported()
                                                   ? new CPLogicShaper_1_0_0_2(scheme, CZGConfig, SlowLogicSchemeType.Controlling, true)
                                                   : CZGConfig.SlowLogicCalcBlockSupported()
                                                       ? new CPLogicShaper_1_0_0_1(scheme, SlowLogicSchemeType.Controlling, true)
                                                       : new CPLogicShaper_1_0_0_0(scheme, SlowLogicSchemeType.Controlling, true);
                string messageBuilder;
                if (!shaper.PrepareAndCheckScheme(out messageBuilder, false))
                {
                    Common.Common.ShowInfo(messageBuilder);
                    return;
                }
                var logicFuncs = shaper.GetFunctions();

                // The shaper's functions are kept as plain objects for the simulation, and every
                // logical element is told to ignore its address while emulating.
                _logicFunctionsForSimulation = logicFuncs.OfType<object>().ToList();
                scheme.Elements.OfType<LogicalElement>().ToList().ForEach(
                        e => e.IgnoreAddressWhenEmulate = true);
                LogicScheme.StartEmulation();

                // The current editor state is saved so StopLogicSimulation can restore it; that
                // method relies on this value, so it should run only after a successful start.
                _beforeSimulationState = SchemeEditorState;
                SchemeEditorState = LogicSchemeEditorState.Simulation;
                UpdateSchemeView();
                UpdateSubschemesView();

                SetEmulationTimeEnabled(true);
            }
            finally
            {
                EndMainProgressBar();
            }
        }

        protected override void StopLogicSimulation()
        {
            // Undoes the start steps: emulation time and the accuracy controls are turned off, the
            // saved editor state is restored, and emulation stops before the views are redrawn.
            SetEmulationTimeEnabled(false);
            AccuracyLabel.Visible = AccuracyComboBox.Visible = false;
            SchemeEditorState = _beforeSimulationState;
            LogicScheme.StopEmulation();
            UpdateSchemeView();
            UpdateSubschemesView();
        }

        private void OnActiveSettingGroupChanged(object sender, EventArgs e)
        {
            SyncAnalogConstants();
        }

        private void OnOcsParametersChanged(object sender, EventArgs e)
        {
            SyncOcsElements();
        }
        /// <summary>
        /// Производит обновление значений всех одноименных аналоговых констант.
        /// </summary>
        protected override void LogicElements_LogicElementSettingValueChanged(object sender, CzgElementEventArgs<CzgLogicElement2> e)
        {
            // The base handler always runs first. For analog constants only, the value is then
            // copied to the first scheme element linked to the changed constant; other elements
            // with the same name are not updated.
            base.LogicElements_LogicElementSettingValueChanged(sender, e);
            if (!(e.Element is AnalogConstant))
                return;
            var logicAC = GetAllElementsOfType<AnalogConstElement>().FirstOrDefault(ac => ac.CzgLogicalElement == e.Element);
            if (logicAC != null)
            {
                logicAC.Value = e.Element.SettingValue;
            }
        }

        #endregion

        #region Logic compile and load

        public override void SaveSchemeToArh(string arhFileName, LogicFileModel logicModel)
        {
            // If backups are enabled and the archive exists, it is copied to arhFileName plus
            // BakFileExtension, replacing any older backup.
            SetSchemeProperties(SchemeProperties.All);
            if (BackUpFileBeforSaving)
            {
                if (File.Exists(arhFileName))
                {
                    var backupFileName = arhFileName + Features.BakFileExtension;
                    if (File.Exists(backupFileName))
                        File.Delete(backupFileName);
                    File.Copy(arhFileName, backupFileName);
                }
            }
            FileName = arhFileName;
            LogicFileModelInArh = logicModel;
            OwnerProjectType = LogicSchemeOwnerProjectType.Arh;
            // Deferred query evaluated by AddRange: each settlement-cycle signal with scheme data
            // becomes a container keyed by the signal's index. For index 3 the name is the
            // assignment's enum name followed by "3". The data is cast to
            // List<LogicSchemeElement>, which it must hold.
            var signals =
                CZGConfig.SettlementCycle.SettlementCycleSignals.Where(x => x.Scheme?.Data != null).Select(input =>
                {
                    var cb = new CalculationBlockContainer()
                    {
                        Assignment = CalcBlockAssignment.PM_CBM_Q_H,
                        Key = input.Index,
                        Name = CalcBlockAssignment.PM_CBM_Q_H + input.Index.ToString(),
                        SlowLogicOutput = input.SlowLogicOutput,
                    };
                    cb.Subscheme.Elements.AddRange((List<LogicSchemeElement>)input.Scheme.Data);
                    return cb;
                }
                    );
            Elements.AddRange(signals);
            // The containers are in Elements only while compiling and saving; the finally block
            // removes them even if either step throws, and SchemeChanged is cleared only when both
            // succeed.
            try
            {
                CompileAndSaveSlowLogic();
                SaveSchemeOnly();
            }
            finally
            {
                // The matches are copied with ToList before removal so that Elements is not
                // changed while it is being enumerated.
                foreach (var cb in Elements.Where(e => e is CalculationBlockContainer).ToList())
                    Elements.Remove(cb);
            }

            SchemeChanged = false;
        }

        /// <summary>
        /// Runs after loading and rebinds the elements inside each calculation block's subscheme
        /// from their loaded indices. It then copies each subscheme into the settlement-cycle
        /// signal whose index equals the block Key and checks it there, and finally clears the
        /// blocks from the scheme; SaveSchemeToArh adds them back on the next save.
        /// </summary>
        protected void LinkCalculationBlocks()
        {
            var cbElements = LogicScheme?.CalculationBlocks;
            SettlementCycleSignalsList signals = CZGConfig?.SettlementCycle?.SettlementCycleSignals;
            if (CZGConfig == null || cbElements == null || signals == null)
                return;
            cbElements.SelectMany(x=>x.Subscheme.Elements.OfType<SignalElement>()).ToList().ForEach(x =>
            {
                // A signal element gets the Imos at its loaded index only when it needs
                // initialising and the index is in range; in every other case, including elements
                // that do not need initialising, its signal is set to null.
                if (x.NeedToInit && x.LoadedSignalIndex >= 0 && x.LoadedSignalIndex < CZGConfig.Matrix.ImosList.Count)
                {
                    x.Signal = CZGConfig.Matrix.ImosList[x.LoadedSignalIndex];
                }
                else
                {
                    x.Signal = null;
                }
            });
            cbElements.SelectMany(x => x.Subscheme.Elements.OfType<OpMatrixElement>()).ToList().ForEach(x =>
            {
                // Matrix and row are set together: if either index is out of range, both become
                // null.
                if (x.MatrixIndex < 0 || x.MatrixIndex >= CZGConfig.OperationalControlSettings.MatrixList.Count ||
                    x.RowIndex < 0 || x.RowIndex >= CZGConfig.OperationalControlSettings.MatrixList[x.MatrixIndex].RowCnt)
                {
                    x.Matrix = null;
                    x.Row = null;
                }
                else
                {
                    x.Matrix = CZGConfig.OperationalControlSettings.MatrixList[x.MatrixIndex];
                    x.Row = CZGConfig.OperationalControlSettings.MatrixList[x.MatrixIndex].Rows[x.RowIndex];
                }
            });
            cbElements.SelectMany(x => x.Subscheme.Elements.OfType<OpVKeyElement>()).ToList().ForEach(x =>
            {
                if (x.VKeyIndex < 0 || x.VKeyIndex >= CZGConfig.OperationalControlSettings.VirtualKeys.Count)
                {
                    x.VKey = null;
                }
                else
                {
                    x.VKey = CZGConfig.OperationalControlSettings.VirtualKeys[x.VKeyIndex];
                }
            });
            cbElements.SelectMany(x => x.Subscheme.Elements.OfType<OpVariableElement>()).ToList().ForEach(x =>
            {
                if (x.VariableIndex < 0 || x.VariableIndex >= CZGConfig.OperationalControlSettings.Variables.Count)
                {
                    x.Variable = null;
                }
                else
                {
                    x.Variable = CZGConfig.OperationalControlSettings.Variables[x.VariableIndex];
                }
            });

            cbElements.ForEach(
                cb =>
                {
                    // Blocks whose Key is outside the signal list are skipped and are still
                    // dropped by the Clear below.
                    if (cb.Key >= signals.Count || cb.Key < 0)
                        return;
                    var s = signals[cb.Key];
                    s.Scheme = new CalculationBlockDataFrame(cb.Subscheme.Elements.ToList());
                    string message;
                    if (signals[cb.Key].Scheme.Data as List<LogicSchemeElement> != null)
                    {
                        // The stored elements are checked as a main scheme, and the result and
                        // message are saved on the signal's data frame.
                        signals[cb.Key].Scheme.SchemeIsCorrect = SlowLogicSchemeChecker.CheckScheme(CZGConfig,
                            signals[cb.Key].Scheme.Data as List<LogicSchemeElement>, 
                            SlowLogicSchemeType.MainScheme, out message, false);
                        signals[cb.Key].Scheme.ErrorMessage = message;
                    }
                });

            cbElements.Clear();
        }

        protected override bool ElementsCanBeAddedIntoLogic(IList<LogicSchemeElement> elements, out string errorMsg, out List<LogicSchemeElement> newElements, bool editElements = false, bool considerLogicType = false)
        {
            string msg;
            // The base check always runs with considerLogicType set to true, whatever the caller
            // passed, and a failure returns its message unchanged.
            var result = base.ElementsCanBeAddedIntoLogic(elements, out msg, out newElements, editElements, true);
            if (!result)
            {
                errorMsg = msg;
                return false;
            }
            errorMsg = string.Empty;
            // Input and output buffers cannot be pasted or added; this rejection has an empty
            // error message and keeps the newElements produced by the base.
            if (elements.Any(x => x is SlowLogicInputsElement || x is SlowLogicOutputsElement))
                return false;
            // On success newElements becomes a plain copy of the given elements instead of the
            // list the base produced.
            newElements = elements.ToList();
            return true;
        }
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only during explicit disposal, and the base dispose
            // always runs afterwards.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes and font are set between SuspendLayout and ResumeLayout, so the layout is
        /// calculated once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            SchemeCanvas.Size = new Size(776, 426);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            Name = "LogicViewCP";
            Text = "LogicViewPC";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
