/*
 * Keeps the service buffers on this logic page in step with the device configuration in CZGConfig;
 * the buffers are ReceptionChain elements whose output connectors carry configuration signals into
 * the scheme. Event handlers attached in OnWiringCzgEvents and detached in OnUnwiringCzgEvents
 * call the Sync methods when digital, interface, slow-logic or block-list settings change. Each
 * Sync method looks up its buffer by ReceptionChainElement type, deletes it when the feature is
 * off, or creates, renames and places it. It then hands the buffer and a signal list to
 * LinkServiceSignal, LinkConnectorsOfDiscreteSignals or LinkBlockStatusDiscreteSignals, which add
 * or remove outputs, relabel them and relink lines by label. Any structural change sets
 * SchemeChanged, and a HiddenContainer on the page holds chains taken off the page so they can be
 * restored later.
 */
namespace Melrevio.CZGForms
{
    using Syrotec.AltFXtension;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
    using Melrevio.CZGLib.CZG2.LogicOutputs;
    using Melrevio.CZGLib.LZG2.Blocks;
    using Melrevio.Common;
    using LogicEditor.Graph;
    using LogicEditor.Graph.LogicElements;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Melrevio.CZGLib.CZG2;
    using static Melrevio.CZGLib.Features;
    using static Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessBlockParams;

    /// <summary>
    /// Start-page variant of LogicView2: it overrides the base sync hooks for protection,
    /// receiver/transmitter, line-interface and block-state buffers and adds slow-logic and
    /// hidden-container handling of its own.
    /// </summary>
    public class LogicViewFP : LogicView2
    {
        /// <summary>
        /// Created in InitializeComponent and released in Dispose; null until the constructor runs.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Only runs the designer-style setup; configuration events are attached later through
        /// OnWiringCzgEvents, not here.
        /// </summary>
        public LogicViewFP()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The title is the resource prefix followed by the bare file name, since Path.GetFileName
        /// drops the directory; with no configuration loaded the previous TabText is left as it
        /// was.
        /// </summary>
        protected override void UpdateTabTitle()
        {
            if (CZGConfig != null)
                TabText = Properties.Resources.LogicViewFP_Title + Path.GetFileName(CZGConfig.FileName);
        }

        /// <summary>
        /// The base wiring runs first so the base class's own handlers are in place before the ones
        /// added here.
        /// </summary>
        protected override void OnWiringCzgEvents()
        {
            base.OnWiringCzgEvents();

            if (CZGConfig != null)
            {
                // Both the function change and the settings changes below end up in Sync methods;
                // the three settings events share one handler, DigitalSettingsChanged.
                CZGConfig.UpaskDigitalSettings.FunctionChanged += DigitalBlockFunctionChanged;
                CZGConfig.UpaskDigitalSettings.DigitalProcessParams.SettingsChanged += DigitalSettingsChanged;
                CZGConfig.UpaskDigitalSettings.Receiver.Signals.SignalNameChangedEventHandler += DigitalSettingsChanged;
                CZGConfig.UpaskDigitalSettings.Transmitter.Signals.SignalNameChangedEventHandler += DigitalSettingsChanged;
                // SlowLogicOutputs can be null, so its handlers are attached only when it exists.
                if (CZGConfig.SlowLogicOutputs != null)
                {
                    // Removing each handler before adding it keeps a single subscription even if
                    // wiring runs twice for the same configuration; the plain += subscriptions in
                    // this method depend on OnUnwiringCzgEvents running in between.
                    CZGConfig.SlowLogicOutputs.OutputListChanged -= OnOutputListChanged;
                    CZGConfig.SlowLogicOutputs.OutputListChanged += OnOutputListChanged;
                    CZGConfig.SlowLogicOutputs.OutputSendToFpChanged -= OnOutputListSendFPChanged;
                    CZGConfig.SlowLogicOutputs.OutputSendToFpChanged += OnOutputListSendFPChanged;
                }

                // Indexes 0 and 1 require LineInterfaces to hold at least two entries; each
                // interface gets its own handler so only its buffers are rebuilt.
                CZGConfig.UpaskInterfaceSettings.LineInterfaces[0].SfpModuleParams.DDMInOutFunctionChanged += OnFirstDDMInOutFunctionChanged;
                CZGConfig.UpaskInterfaceSettings.LineInterfaces[1].SfpModuleParams.DDMInOutFunctionChanged += OnSecondDDMInOutFunctionChanged;
                CZGConfig.UpaskInterfaceSettings.SettingsChanged += InterfaceSettingsChanged;

                // Same remove-then-add pattern as the slow logic outputs, so the client's
                // functionality-code event reaches this view once.
                CZGConfig.Client.FunctionalityCodeEventHandler -= FunctionalityCodeEventHandler;
                CZGConfig.Client.FunctionalityCodeEventHandler += FunctionalityCodeEventHandler;
            }
        }

        /// <summary>
        /// Must detach exactly the handlers attached in OnWiringCzgEvents, or the old configuration
        /// keeps calling into this view after it is replaced.
        /// </summary>
        protected override void OnUnwiringCzgEvents()
        {
            base.OnUnwiringCzgEvents();

            if (CZGConfig != null)
            {
                CZGConfig.UpaskDigitalSettings.FunctionChanged -= DigitalBlockFunctionChanged;
                CZGConfig.UpaskDigitalSettings.DigitalProcessParams.SettingsChanged -= DigitalSettingsChanged;
                CZGConfig.UpaskDigitalSettings.Receiver.Signals.SignalNameChangedEventHandler -= DigitalSettingsChanged;
                CZGConfig.UpaskDigitalSettings.Transmitter.Signals.SignalNameChangedEventHandler -= DigitalSettingsChanged;
                if (CZGConfig.SlowLogicOutputs != null)
                {
                    CZGConfig.SlowLogicOutputs.OutputListChanged -= OnOutputListChanged;
                    CZGConfig.SlowLogicOutputs.OutputSendToFpChanged -= OnOutputListSendFPChanged;
                }

                CZGConfig.UpaskInterfaceSettings.LineInterfaces[0].SfpModuleParams.DDMInOutFunctionChanged -= OnFirstDDMInOutFunctionChanged;
                CZGConfig.UpaskInterfaceSettings.LineInterfaces[1].SfpModuleParams.DDMInOutFunctionChanged -= OnSecondDDMInOutFunctionChanged;
                CZGConfig.UpaskInterfaceSettings.SettingsChanged -= InterfaceSettingsChanged;

                CZGConfig.Client.FunctionalityCodeEventHandler -= FunctionalityCodeEventHandler;
            }
        }

        #region Работа с буферами
        /// <summary>
        /// Moves the ИзмеренияУСТП chain between the page and the hidden container as the client's
        /// functionality code changes. It searches this view's Elements but deletes and adds
        /// through the document's LogicViewFP, and it does nothing when the document has no such
        /// view or the page has no HiddenContainer.
        /// </summary>
        private void FunctionalityCodeEventHandler(object sender, EventArgs e)
        {
            if (!(CzgDocument.LogicViewFP is LogicViewFP logicViewStartPage))
                return;

            // Codes 4 and 6 make the chain hidden; any other code brings it back.
            var isFreeMeasCount = CZGConfig.Client.FuncCode.In(4, 6);
            var hiddenContainer = Elements.OfType<HiddenContainer>().FirstOrDefault();

            if (hiddenContainer == null) return;

            // Hiding happens only when the chain is still on the page; if it is already hidden,
            // control goes to the else branch, whose inner test stops it from being restored.
            var cncBufferSSH = Elements.OfType<ReceptionChain>().FirstOrDefault(x => x.ReceptionChainElement == ReceptionChainElementType.ИзмеренияУСТП);
            if (cncBufferSSH != null && isFreeMeasCount)
            {
                // Removed from the page before it goes into the subscheme, so it is never in both
                // collections; its outputs are marked NotUsedInCompile while it is hidden.
                logicViewStartPage.DeleteElement(cncBufferSSH);
                cncBufferSSH.Outputs.Each(p => p.NotUsedInCompile = true);
                // добавить в скрываемый контейнер
                hiddenContainer.Subscheme.Elements.Add(cncBufferSSH);
            }
            else
            {
                // тогда при обратном изменении функции переносим сигнальный контейнер на стартовый лист
                var cncBufferFPP = hiddenContainer.Subscheme.Elements.OfType<ReceptionChain>().FirstOrDefault(x => x.ReceptionChainElement == ReceptionChainElementType.ИзмеренияУСТП);
                // Example: with code 4 the chain was hidden; when the code changes to, say, 3, no
                // chain is found on the page, this one is found in the subscheme, its outputs are
                // compiled again and it is put back on the start page.
                if (cncBufferFPP != null && !isFreeMeasCount)
                {
                    hiddenContainer.Subscheme.DeleteElement(cncBufferFPP);
                    cncBufferFPP.Outputs.Each(p => p.NotUsedInCompile = false);
                    logicViewStartPage.AddElement(cncBufferFPP, true);
                }
            }
        }

        /// <summary>
        /// Guarantees the page has a HiddenContainer and reconciles the chains inside it with the
        /// page and with the block list. It is called after loading and after every block-list
        /// change, because whether a hidden chain may stay depends on which blocks are configured.
        /// </summary>
        public void SyncHiddenElements()
        {
            var hiddenContainer = Elements.OfType<HiddenContainer>().FirstOrDefault();

            // The container is created even when there is nothing to hide, so later code can
            // always find one on the page.
            if (hiddenContainer == null)
            {
                hiddenContainer = new HiddenContainer();
                AddElement(hiddenContainer, true);
            }

            // A snapshot is taken because the loop below deletes from the same subscheme, and the
            // sequence must not change while it is being walked.
            var receptionChains = hiddenContainer.Subscheme.Elements.OfType<ReceptionChain>().ToArray();
            // Returning here still leaves the newly created container on the page.
            if (receptionChains.IsEmpty()) return;


            // Maps a chain type to the block type that must be present in CZGConfig.BlockList for
            // a hidden chain of that type to be kept; types missing from this map, such as
            // ИзмеренияУСТП, are never removed by this method.
            var receptionChainConditions = new Dictionary<ReceptionChainElementType, Type>() {
                { ReceptionChainElementType.БИ,  typeof(CzgIndicationBlock) },
                { ReceptionChainElementType.BricksSensor2,  typeof(CzgSensorBlock2) },
                { ReceptionChainElementType.Vx,  typeof(CzgVirtualInputsBlock) },
            };

            // For each hidden chain, any chain of the same type on the page is deleted first, so a
            // type never shows both on the page and in the container.
            foreach (var receptionChain in receptionChains)
            {
                // удаляем существующий выход на стартовом листе
                var oldRC = Elements.OfType<ReceptionChain>().FirstOrDefault(x => x.ReceptionChainElement == receptionChain.ReceptionChainElement);
                if (oldRC != null)
                    DeleteElement(oldRC);

                // A mapped chain is dropped from the container when no block of its type exists.
                // BricksSensor2 is also dropped when IncorrectMeasSensorSupported is false or no
                // CzgSensorBlock2 has IsWithSensor. Example: a hidden Vx chain with no
                // CzgVirtualInputsBlock in the block list disappears from both the page and the
                // container.
                if (receptionChainConditions.TryGetValue(receptionChain.ReceptionChainElement, out var blockType))
                    if ((!CZGConfig.BlockList.Any(b => blockType.IsInstanceOfType(b))) || (receptionChain.ReceptionChainElement == ReceptionChainElementType.BricksSensor2 && (!CZGConfig.IncorrectMeasSensorSupported() || !CZGConfig.BlockList.OfType<CzgSensorBlock2>().Any(x => x.IsWithSensor))))
                    {
                        hiddenContainer.Subscheme.DeleteElement(receptionChain);
                    }
            }

        }

        /// <summary>
        /// Keeps one ИзмеренияСтанции2 buffer whose outputs mirror, in order, the slow logic
        /// outputs flagged SendToFP. With afterLoading set, outputs are neither added nor removed;
        /// they are matched to signals by position instead of by CzgTag, and that pass assigns the
        /// tags.
        /// </summary>
        public void SyncSlowLogicBuffer(bool afterLoading = false)
        {
            // Фильтруем сигналы CP передаваемые на ФП для дальнейшего использования
            var cpBuffers = LogicScheme.Elements.OfType<ReceptionChain>().Where(item => item.ReceptionChainElement == ReceptionChainElementType.ИзмеренияСтанции2).ToList();
            // The signal order here defines the bit numbers: the output for signals[i] gets
            // BitNumber i and InOutNumber i + 1.
            var signals = CZGConfig.SlowLogicOutputs.Where(x => x.SendToFP).ToList();
            // The buffer exists only when Is4511Not5000 is true and at least one output is sent;
            // otherwise every buffer of this type is deleted.
            if (!CZGConfig.Is4511Not5000 || !signals.Any())
            {
                cpBuffers.ForEach(DeleteElement);
                return;
            }

            // When several buffers of this type exist, the first one is kept and the rest are
            // deleted, so only one remains.
            var inSignalsBuffer = cpBuffers.FirstOrDefault();
            if (inSignalsBuffer != null)
            {
                cpBuffers.Except(new[] { inSignalsBuffer }).ToList().ForEach(DeleteElement);
            }
            else
            {
                // Добавляем буфер
                var size = new Size(200, (ImosDividerHeight * signals.Count));
                inSignalsBuffer = new SlowLogicSignalsBuffer(new Point(50, 50), size);
                inSignalsBuffer.ReceptionChainElement = ReceptionChainElementType.ИзмеренияСтанции2;
                AddElement(inSignalsBuffer, true);
                MoveElementDownToFreePosition(inSignalsBuffer, LogicScheme.Elements.Where(element => !element.IsFlex), true);
                SchemeChanged = true;
            }
            // The name is set on every call, so a kept buffer also receives the current resource
            // text.
            inSignalsBuffer.Name = Properties.Resources.LogicViewFP_SlowLogicOutputs;

            // Удаляем

            if (!afterLoading)
            {
                // Outputs whose CzgTag is no longer one of the flagged signals (compared by
                // reference) are removed first, so the insertion indexes below refer to a list
                // that holds only valid outputs.
                var outputsToRemove = inSignalsBuffer.Outputs.Where(conn => signals.FirstOrDefault(x => x == conn.CzgTag) == null).ToList();
                outputsToRemove.ForEach(c => inSignalsBuffer.RemoveOutput(c));

                // Добавляем
                var signalsToInsert = signals.Where(inp => inSignalsBuffer.Outputs.FirstOrDefault(conn => conn.CzgTag == inp) == null).ToList();
                // Signals are inserted in list order, so each index is valid when used. Example:
                // signals A, B, C, D with outputs tagged A and D: B is inserted at 1, giving A, B,
                // D, then C at 2, giving A, B, C, D.
                signalsToInsert.ForEach(inp =>
                {
                    var bitNumber = signals.IndexOf(inp);
                    var conn = inSignalsBuffer.InsertOutput(bitNumber, false, null);

                    conn.CzgTag = inp;
                    conn.BitNumber = bitNumber;
                    conn.InOutNumber = bitNumber + 1;
                    conn.InOutName = inp.Description;
                    conn.Label = inp.Address;
                    conn.ConnectorType = ConnectorType.Guid;
                    conn.SignalType = SchemeSignalType.Digital;
                }
                );
            }

            // Обноволение свойств
            for (int bitNumber = 0; bitNumber < signals.Count; bitNumber++)
            {
                var signal = signals[bitNumber];
                // Получаем связанный конектор
                var connector = afterLoading ? (( inSignalsBuffer.Outputs.Count > bitNumber) ? inSignalsBuffer.Outputs[bitNumber] : null)
                    : inSignalsBuffer.Outputs.FirstOrDefault(x => x.CzgTag == signal);
                if (connector != null)
                {
                    connector.CzgTag = signal;
                    connector.Name = signal.Description;
                    connector.BitNumber = bitNumber;
                    connector.InOutNumber = bitNumber + 1;
                    connector.UpdateProperties(signal.Address, bitNumber, ((CZGObject)signal).Name, bitNumber + 1);
                }
            }
            // Connectors are relocated and the height fitted after all changes, and lines left
            // without an end by removed outputs are then cleared by DeleteUnusedLines.
            inSignalsBuffer.RelocateConnectors();
            inSignalsBuffer.AutoResizeHeight();
            DeleteUnusedLines();
        }

        /// <summary>
        /// Any change to the output list triggers a full resync of the buffer rather than an
        /// incremental update.
        /// </summary>
        private void OnOutputListChanged(object sender, EventArgs e)
        {
            SyncSlowLogicBuffer();
        }

        /// <summary>
        /// Only an output that became sent to the page is handled. A null Element does not return
        /// here, because null compared with false is not equal.
        /// </summary>
        private void OnOutputListSendFPChanged(object sender, CzgObjectEventArgs<CzgSlowLogicOutputItem> e)
        {
            if (e.Element?.SendToFP == false)
                return;

            // Ищем буфер
            var inSignalsBuffer = GetSignalsFromCPElement();
            // The connector already tagged with this output is relinked by label, restoring its
            // link to the matching signal; if no buffer or connector exists, nothing happens.
            if (inSignalsBuffer != null)
            {
                var connector = inSignalsBuffer.Outputs.FirstOrDefault(item => (item.CzgTag as CzgSlowLogicOutputItem) == e.Element);
                // Добавляем связь конектора и сигнала после удаления соответсвующего блока
                if (connector != null)
                    LogicScheme.LinkElementConnectorByLabel(connector);
            }
        }

        /// <summary>
        /// привязка сигналов к служебному ресиверу
        /// </summary>
        /// <param name="buffer">буффер к которому происходит привязка</param>
        /// <param name="changed">есть ли изменения</param>
        /// <param name="index">смещение в нумерации сигналов, используется для случая когда сигналов не все портянкой, а есть какой то разрыв</param>
        /// <param name="signals">сигналы из оборудования</param>
        public void LinkServiceSignal(ReceptionChain buffer, List<ServiceTranceiverSignal> signals, ref bool changed, int index = 0)
        {
            int count = buffer.Outputs.Count - signals.Count;
            // The per-output pitch is taken from the height and output count before any change, so
            // the resized buffer keeps its row spacing. Example: Height 100, ScaleY 1 and 5
            // outputs give a pitch of 20.
            var howHigh = (buffer.Height * buffer.ScaleY) / buffer.Outputs.Count;

            // Outputs are adjusted only when the counts differ; with equal counts the outputs stay
            // and are simply re-tagged below.
            if (count != 0)
            {
                // An output whose tag is not among the signals is removed, and its connected line
                // is deleted first so no dangling line remains.
                foreach (var output in buffer.Outputs.Where(output =>
                !signals.Contains(output.CzgTag)).ToList())
                {
                    if (output.ConnectedLine != null)
                        DeleteElement(output.ConnectedLine);
                    buffer.RemoveOutput(output);
                    changed = true;
                }
                // Each missing signal is inserted at its position in the signals list, so the
                // output order follows the signal order.
                if (buffer.Outputs.Count < signals.Count)
                {
                    foreach (var signal in signals.Where(signal => buffer.Outputs.FirstOrDefault(output => output.CzgTag == signal) == null).ToList())
                    {
                        buffer.InsertOutput(signals.IndexOf(signal), true, null);
                        changed = true;
                    }
                }
                // If outputs still outnumber signals, surplus outputs are cut from the end
                // together with their lines until the counts match.
                while (signals.Count < buffer.Outputs.Count)
                {
                    var output = buffer.Outputs.Last();
                    if (output == null) continue;
                    if (output.ConnectedLine != null)
                        DeleteElement(output.ConnectedLine);
                    buffer.RemoveOutput(output);
                    changed = true;
                }
            }
            // Only outputs that are currently visible receive signals, taken in order.
            var outputsShows = buffer.Outputs.Where(x => x.VisibleOutput).ToList();
            var idOut = 0;
            var signalsToTx = signals.Where(x => !x.SignalName.Equals(Properties.Resources.Reserv));

            // Take limits the pairing to the smaller of visible outputs and non-reserve signals,
            // so outputsShows is never indexed past its end; outputs beyond that keep their
            // previous settings.
            foreach (var signal in signalsToTx.Take(Math.Min(outputsShows.Count, signalsToTx.Count())))
            {
                var output = outputsShows[idOut++];
                // The bit number passed is the signal's position in the full list, reserves
                // included, while the label counter skips reserves.
                output.UpdateProperties(output.Label, signals.IndexOf(signal), signal.SignalName, output.InOutNumber);
                output.CzgTag = signal;
                output.Label = (signal.FsAddress) + (++index).ToString();
            }
            // настраиваем выход
            buffer.Outputs.Each(x =>
            {
                var usedOutput = !string.IsNullOrEmpty(x.InOutName) && !x.InOutName.Equals(Properties.Resources.Reserv);
                x.VisibleOutput = usedOutput;
                x.NotUsedInCompile = x.ConnectionDisabled = !usedOutput;
            });

            buffer.Word = 0;
            // The height covers only visible outputs, each at least ImosDividerHeight tall.
            // Example: a pitch of 20, 3 visible outputs and ScaleY 1 give 60 when 20 is not below
            // ImosDividerHeight.
            buffer.Height = (int)(buffer.Outputs.Count(x => x.VisibleOutput) * Math.Max(howHigh, ImosDividerHeight) / buffer.ScaleY);
            buffer.RelocateConnectors();
            // Relinking comes last because it works on the labels just assigned and the positions
            // set by RelocateConnectors.
            LogicScheme.LinkConnectorsOfElementByLabels(buffer);
        }

        /// <summary>
        /// Same add, remove and trim steps as LinkServiceSignal, but every signal, reserves
        /// included, gets the output at its own position. The label is the signal's FSAddress with
        /// no counter, the bit number is the position in the list, and visibility is not changed.
        /// </summary>
        public void LinkConnectorsOfDiscreteSignals(ReceptionChain buffer, List<DigitalProcessUnitServiceSignal> signals, ref bool changed)
        {
            var signalsCount = signals.Count;
            int count = buffer.Outputs.Count - signalsCount;
            var howHigh = (buffer.Height * buffer.ScaleY) / buffer.Outputs.Count;

            if (count != 0)
            {
                foreach (var output in buffer.Outputs.Where(output =>
                !signals.Contains(output.CzgTag)).ToList())
                {
                    if (output.ConnectedLine != null)
                        DeleteElement(output.ConnectedLine);
                    buffer.RemoveOutput(output);
                    changed = true;
                }
                if (buffer.Outputs.Count < signalsCount)
                {
                    foreach (var signal in signals.Where(signal => buffer.Outputs.FirstOrDefault(output => output.CzgTag == signal) == null).ToList())
                    {
                        buffer.InsertOutput(signals.IndexOf(signal), true, null);
                        changed = true;
                    }
                }
                // After this trim the output count equals the signal count, which the indexed loop
                // below depends on.
                while (signalsCount < buffer.Outputs.Count)
                {
                    var output = buffer.Outputs.Last();
                    if (output == null) continue;
                    if (output.ConnectedLine != null)
                        DeleteElement(output.ConnectedLine);
                    buffer.RemoveOutput(output);
                    changed = true;
                }
            }
            var idOut = 0;
            // Example: signals X and Y become outputs 0 and 1 with bit numbers 0 and 1 and labels
            // X.FSAddress and Y.FSAddress.
            foreach (var signal in signals)
            {
                var output = buffer.Outputs[idOut];
                output.UpdateProperties(output.Label, idOut++, signal.SignalName, output.InOutNumber);
                output.CzgTag = signal;
                output.Label = (signal.FSAddress);
            }

            buffer.Word = 0;
            // Unlike LinkServiceSignal, the height counts all outputs, since none are hidden here.
            buffer.Height = (int)(buffer.Outputs.Count * Math.Max(howHigh, ImosDividerHeight) / buffer.ScaleY);
            buffer.RelocateConnectors();
            LogicScheme.LinkConnectorsOfElementByLabels(buffer);
        }

        /// <summary>
        /// привязка сигналов состояния блоков к приёмной части
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="signals"></param>
        /// <param name="changed"></param>
        public void LinkBlockStatusDiscreteSignals(ReceptionChain buffer, List<IBlockStateSignal> signals, ref bool changed)
        {
            var signalsCount = signals.Count;
            int count = buffer.Outputs.Count - signalsCount;
            // The pitch is measured over visible outputs only, since hidden ones take no height.
            var howHigh = (buffer.Height * buffer.ScaleY) / buffer.Outputs.Count(x => x.VisibleOutput);
            // The label prefix depends on the buffer type: the BlockStateDiagBuffer prefix for the
            // diagnostics buffer, the extended-state prefix for anything else.
            var label = buffer.ReceptionChainElement == ReceptionChainElementType.BlockStateDiagBuffer ? Melrevio.CZGLib.CZG2.Matrix.CzgBlockStateDiagDiscreteSignal.Label : Melrevio.CZGLib.CZG2.Matrix.CzgBlockExtStateDiscreteSignal.Label;

            if (count != 0)
            {
                foreach (var output in buffer.Outputs.Where(output =>
                !signals.Contains(output.CzgTag)).ToList())
                {
                    if (output.ConnectedLine != null)
                        DeleteElement(output.ConnectedLine);
                    buffer.RemoveOutput(output);
                    changed = true;
                }
                if (buffer.Outputs.Count < signalsCount)
                {
                    foreach (var signal in signals.Where(signal => buffer.Outputs.FirstOrDefault(output => output.CzgTag == signal) == null).ToList())
                    {
                        var idSignal = signals.IndexOf(signal);
                        buffer.InsertOutput(idSignal, false, null);
                        changed = true;
                    }
                }
                while (signalsCount < buffer.Outputs.Count)
                {
                    var output = buffer.Outputs.Last();
                    if (output == null) continue;
                    if (output.ConnectedLine != null)
                        DeleteElement(output.ConnectedLine);
                    buffer.RemoveOutput(output);
                    changed = true;
                }
            }
            var idOut = 0;
            var idOutAll = 0;
            // Example: signals used, unused, used give InOutNumber 0, 1, 2; the two used ones get
            // bit numbers 0 and 1 and labels ending in 1 and 2; the middle output gets an empty
            // label and is hidden.
            foreach (var signal in signals)
            {
                var use = !string.IsNullOrEmpty(signal.Name) && signal.UseInLogic;
                var output = buffer.Outputs[idOutAll];
                // InOutNumber here is the zero-based position, whereas the other link methods
                // store a 1-based number.
                output.InOutNumber = idOutAll++;
                if (use)
                    output.UpdateProperties(output.Label, idOut++, signal.Name, output.InOutNumber, null, false);

                //Удаляем все связи привязанные к данному съигналу
                output.GetChildConnectors().Each(x => x.DetachLine(x.ConnectedLine));

                output.Label = use ? (label + (idOut)) : string.Empty;
                output.VisibleOutput = use;
                output.ConnectionDisabled = output.NotUsedInCompile = !use;
                output.CzgTag = signal;
            }

            buffer.Word = 0;
            buffer.Height = (int)(buffer.Outputs.Count(x => x.VisibleOutput) * Math.Max(howHigh, ImosDividerHeight) / buffer.ScaleY);
            buffer.RelocateConnectors();
            LogicScheme.LinkConnectorsOfElementByLabels(buffer);
        }

        /// <summary>
        /// Maintains the buffer built from ProtectServiceSignals with LogicBufferNumber 46. It
        /// exists only while HasProtect is set and a digital process block is configured, and it is
        /// deleted as soon as either is missing. An existing buffer of either remote-control type
        /// is reused and retyped to DPU_RemoteControlBuffer.
        /// </summary>
        public override void SyncRemoteControlElementsBuffer(bool updateBounds = false)
        {
            var changed = false;
            var elements = LogicScheme.Elements.OfType<ReceptionChain>();

            // ищем буфер
            var RemoteControlElement = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.DPU_RemoteControlBuffer || item.ReceptionChainElement == ReceptionChainElementType.DPU_RemoteControlBufferTwo);

            var needAddBuffer = CZGConfig.UpaskDigitalSettings.HasProtect;

            if (RemoteControlElement is null && !needAddBuffer)
            {
                // дипломат не включен, выходим, если буфер служебного не нужен
                return;
            }

            // дипломат был выключен, удаляем буфер
            if (CZGConfig.BlockList.DigitalProcessBlock == null || !needAddBuffer)
            {
                DeleteElement(RemoteControlElement);
                return;
            }

            // нашли буфер, удаляем лишние
            var schemeBuffers = elements.Where(item => item.ReceptionChainElement.In(ReceptionChainElementType.ПродолжительнаяПротектора2, ReceptionChainElementType.ПротекторДвухчастотныхРазногабаритныхМультиРеле)).ToList();
            if (schemeBuffers.Any()) schemeBuffers.Each(x => DeleteElement(x));


            // управление дискретными из буфера старта
            var buffStartState = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.DPU_TransmitterSignalLogicBuffer || item.DPU_LogicSignal == DPU_LogicSignals.DPU_TransmitterSignal);
            var pt = new Point(buffStartState?.X ?? 0, buffStartState?.Y ?? 0);

            // обновляем список сигналов
            var cncPaskDigitalInputs = CZGConfig.LZGConfig.DigitalProcessBlock;
            // With updateBounds, ProtectServiceSignals is reordered so all LogicBufferNumber 46
            // entries come first and the rest follow in their old order. Union drops duplicates,
            // so the list keeps the same entries. The following buffers count their label offsets
            // from this ordering.
            if (updateBounds)
            {
                var serviceSignalsRest = cncPaskDigitalInputs.ProtectServiceSignals.Where(x => x.LogicBufferNumber == 46);
                cncPaskDigitalInputs.ProtectServiceSignals = serviceSignalsRest.Union(cncPaskDigitalInputs.ProtectServiceSignals.Except(serviceSignalsRest)).ToList();
            }

            var protectElements = elements.Where(item => item.ReceptionChainElement.In(ReceptionChainElementType.DPU_RemoteControlBuffer, ReceptionChainElementType.DPU_MeasureIndicationBuffer, ReceptionChainElementType.DPU_StateAkBuffer, ReceptionChainElementType.DPU_RemoteControlBufferTwo, ReceptionChainElementType.ПротекторДвухчастотныхРазногабаритныхМультиРеле, ReceptionChainElementType.DPU_StateLogicBuffer)
                                                                                              && item.DPU_LogicSignal.NotIn(DPU_LogicSignals.DPU_ReceiverSignal, DPU_LogicSignals.DPU_TransmitterSignal));

            // добавляем к элементу буфера связи сигналов
            if (needAddBuffer)
            {
                var servDiscreteSignalsBlock46 = cncPaskDigitalInputs.ProtectServiceSignals.Where(x => x.LogicBufferNumber == 46).ToList();
                if (servDiscreteSignalsBlock46.Any())
                {
                    if (RemoteControlElement == null)
                    {
                        var size = new Size(300, ImosDividerHeight);
                        // A new buffer starts one row high at (50, 50); LinkServiceSignal then
                        // sets its real height.
                        RemoteControlElement = new ReceptionChain(new Point(50, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.DPU_RemoteControlBuffer };
                        AddElement(RemoteControlElement, false);
                        // The list handed to MoveElementDownToFreePosition leaves out flexible
                        // elements and the other protection buffers.
                        MoveElementDownToFreePosition(RemoteControlElement, LogicScheme.Elements.Where(element => !element.IsFlex && !protectElements.Contains(element)), true);
                        changed = true;
                    }
                    else
                    {
                        RemoteControlElement.ReceptionChainElement = ReceptionChainElementType.DPU_RemoteControlBuffer;
                        if (buffStartState != null)
                            RemoteControlElement.MoveTo(new Point(buffStartState.X, buffStartState.Y + buffStartState.EmulationSize.Height + 30));
                        else if (pt.X > 0)
                            RemoteControlElement.MoveTo(pt);
                    }
                    RemoteControlElement.Name = Melrevio.Common.Properties.Resources.LogicView2_RemoteControlElement;
                    // Index 0 is passed, so this buffer's labels start at 1.
                    LinkServiceSignal(RemoteControlElement, servDiscreteSignalsBlock46, ref changed);
                }
            }
            // Deleting buffers does not set changed; only creation and output changes flag the
            // scheme.
            if (changed) SchemeChanged = true;
        }

        /// <summary>
        /// Буфер изм. входных/выходных аналоговых сигналов
        /// </summary>
        public override void SyncIndicationMeasureBuffer()
        {
            bool changed = false;
            var elements = LogicScheme.Elements.OfType<ReceptionChain>();
            // ищем буфер
            var IndicationMeasureElement = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.DPU_MeasureIndicationBuffer);


            var needAddBuffer = CZGConfig.UpaskDigitalSettings.HasProtect;

            if (IndicationMeasureElement is null && !needAddBuffer)
            {
                // дипломат не включен, выходим, если буфер служебного не нужен
                return;
            }

            // дипломат был выключен, удаляем буфер
            if (CZGConfig.BlockList.DigitalProcessBlock == null || !needAddBuffer)
            {
                DeleteElement(IndicationMeasureElement);
                return;
            }

            var RemoteControlElement = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.DPU_RemoteControlBuffer);
            var pt = new Point(RemoteControlElement?.X ?? 0, RemoteControlElement?.Y ?? 0);

            var inputsAnalogDiscreteBuffer = CZGConfig.LZGConfig.DigitalProcessBlock;

            var protectElements = elements.Where(item => item.ReceptionChainElement.In(ReceptionChainElementType.DPU_RemoteControlBuffer, ReceptionChainElementType.DPU_MeasureIndicationBuffer, ReceptionChainElementType.DPU_StateAkBuffer, ReceptionChainElementType.DPU_RemoteControlBufferTwo, ReceptionChainElementType.ПротекторДвухчастотныхРазногабаритныхМультиРеле, ReceptionChainElementType.DPU_StateLogicBuffer)
                                                                                                && item.DPU_LogicSignal.NotIn(DPU_LogicSignals.DPU_ReceiverSignal, DPU_LogicSignals.DPU_TransmitterSignal));

            // добавляем к буферу сигналы
            if (needAddBuffer)
            {
                // указатель до последнего сигнала в буфере соответствующего блока
                var lastIdOnBlock = inputsAnalogDiscreteBuffer.ProtectServiceSignals.FindIndex(x => x.LogicBufferNumber == 48);
                var servDiscreteSignalsBlock48 = inputsAnalogDiscreteBuffer.ProtectServiceSignals.Skip(lastIdOnBlock).TakeWhile(x => x.LogicBufferNumber == 48).ToList();
                // The label offset is the run's start minus the reserve entries of buffer 46, so
                // numbering continues from the non-reserve count of buffer 46. Example: 10
                // buffer-46 entries, 2 of them reserve, and the run starting at 10 give offset 8,
                // so labels start at 9. This relies on buffer 46 entries coming first.
                lastIdOnBlock -= inputsAnalogDiscreteBuffer.ProtectServiceSignals.Count(x => x.SignalName.Equals(Properties.Resources.Reserv) && x.LogicBufferNumber == 46);

                if (servDiscreteSignalsBlock48.Any())
                {
                    if (IndicationMeasureElement == null)
                    {
                        var size = new Size(300, ImosDividerHeight);
                        IndicationMeasureElement = new ReceptionChain(new Point(50, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.DPU_MeasureIndicationBuffer };
                        AddElement(IndicationMeasureElement, false);
                        // Flexible elements and the other protection buffers are left out of the
                        // list passed to MoveElementDownToFreePosition, except the remote-control
                        // buffer, which stays in it so the new buffer is placed with respect to
                        // it.
                        MoveElementDownToFreePosition(IndicationMeasureElement, LogicScheme.Elements.Where(element => !element.IsFlex && (!protectElements.Contains(element) || element == RemoteControlElement)), true);
                        changed = true;
                    }
                    else
                    {
                        if (RemoteControlElement != null)
                            IndicationMeasureElement.MoveTo(new Point(RemoteControlElement.X, RemoteControlElement.Y + RemoteControlElement.EmulationSize.Height + 30));
                        else if (pt.X > 0)
                            IndicationMeasureElement.MoveTo(pt);
                    }
                    IndicationMeasureElement.Name = Melrevio.Common.Properties.Resources.LogicView2_IndicationMeasuring;
                    LinkServiceSignal(IndicationMeasureElement, servDiscreteSignalsBlock48, ref changed, lastIdOnBlock);
                }
            }
            if (changed) SchemeChanged = true;
        }

        /// <summary>
        /// Буфер сигналов о состояния А_КБК.
        /// </summary>
        public override void SyncStateAkBuffer()
        {
            bool changed = false;
            var elements = LogicScheme.Elements.OfType<ReceptionChain>();

            // ищем буфер
            var StateAkElementBuffer = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.DPU_StateAkBuffer);

            var needAddBuffer = CZGConfig.UpaskDigitalSettings.HasProtect;

            if (StateAkElementBuffer is null && !needAddBuffer)
            {
                // дипломат не включен, выходим, если буфер служебного не нужен
                return;
            }

            // дипломат был выключен, удаляем буфер
            if (CZGConfig.BlockList.DigitalProcessBlock == null || !needAddBuffer)
            {
                DeleteElement(StateAkElementBuffer);
                return;
            }

            var buffIndicationMeasure = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.DPU_MeasureIndicationBuffer);
            var LogicStateElementBuffer = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.DPU_StateLogicBuffer);
            var remoteControlElement = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.DPU_RemoteControlBuffer);
            var pt = new Point(buffIndicationMeasure?.X ?? 0, buffIndicationMeasure?.Y ?? 0);

            var DiscreteSignalsBlock = CZGConfig.LZGConfig.DigitalProcessBlock;

            if (needAddBuffer)
            {
                var lastIdOnBlock = DiscreteSignalsBlock.ProtectServiceSignals.FindIndex(x => x.LogicBufferNumber == 45);
                var servDiscreteSignalsBlock45 = DiscreteSignalsBlock.ProtectServiceSignals.Skip(lastIdOnBlock).TakeWhile(x => x.LogicBufferNumber == 45).ToList();
                // The offset is the run's start minus every reserve entry outside buffer 43,
                // wherever it sits in the list. Example: a first 45 entry at index 20 with 3 such
                // reserves gives offset 17, so labels start at 18.
                lastIdOnBlock -= DiscreteSignalsBlock.ProtectServiceSignals.Count(x => x.SignalName.Equals(Properties.Resources.Reserv) && !(x.LogicBufferNumber == 43));

                if (servDiscreteSignalsBlock45.Any())
                {
                    if (StateAkElementBuffer == null)
                    {
                        var size = new Size(300, ImosDividerHeight);
                        StateAkElementBuffer = new ReceptionChain(new Point(50, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.DPU_StateAkBuffer };
                        AddElement(StateAkElementBuffer, false);
                        // The logic-state and remote-control buffers are left out of the elements
                        // passed when placing a new buffer.
                        MoveElementDownToFreePosition(StateAkElementBuffer, LogicScheme.Elements.Where(element => !element.IsFlex && element != LogicStateElementBuffer && element != remoteControlElement), true);
                        changed = true;
                    }
                    else
                    {
                        if (buffIndicationMeasure != null)
                            StateAkElementBuffer.MoveTo(new Point(buffIndicationMeasure.X, buffIndicationMeasure.Y + buffIndicationMeasure.EmulationSize.Height + 30));
                        else if (pt.X > 0)
                            StateAkElementBuffer.MoveTo(pt);
                    }
                    StateAkElementBuffer.Name = Melrevio.Common.Properties.Resources.LogicView2_StateAkBuffer;
                    LinkServiceSignal(StateAkElementBuffer, servDiscreteSignalsBlock45, ref changed, lastIdOnBlock);
                }
            }

            if (changed) SchemeChanged = true;
        }

        /// <summary>
        /// Буфер служебных сигналов о состоянии блоков
        /// </summary>
        public override void SyncLogicStateBuffer()
        {
            var changed = false;

            var elements = LogicScheme.Elements.OfType<ReceptionChain>();
            // ищем буфер
            var LogicStateElementBuffer = elements.FirstOrDefault(item => item.Name?.Equals(Melrevio.Common.Properties.Resources.LogicView2_StateLogicBuffer) ?? false);

            var needAddBuffer = CZGConfig.UpaskDigitalSettings.HasProtect;

            if (LogicStateElementBuffer is null && !needAddBuffer)
            {
                // дипломат не включен, выходим, если буфер служебного не нужен
                return;
            }

            // дипломат был выключен, удаляем буфер
            if (CZGConfig.BlockList.DigitalProcessBlock == null || !needAddBuffer)
            {
                DeleteElement(LogicStateElementBuffer);
                return;
            }

            var buffStateAkElement = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.DPU_StateAkBuffer);
            // The Ak state buffer is the anchor: an existing logic-state buffer is moved 30 units
            // below it.
            var pt = new Point(buffStateAkElement?.X ?? 0, buffStateAkElement?.Y ?? 0);

            var DiscreteSignalsBlock = CZGConfig.LZGConfig.DigitalProcessBlock;

            // добавляем к буферу сигналы
            if (needAddBuffer)
            {
                var lastIdOnBlock = DiscreteSignalsBlock.ProtectServiceSignals.FindIndex(x => x.LogicBufferNumber == 43);
                var servDiscreteSignalsBlock43 = DiscreteSignalsBlock.ProtectServiceSignals.Skip(lastIdOnBlock).TakeWhile(x => x.LogicBufferNumber == 43).ToList();
                // Uses the same offset formula as the Ak state buffer: reserve entries outside
                // buffer 43 are subtracted from the run's start.
                lastIdOnBlock -= DiscreteSignalsBlock.ProtectServiceSignals.Count(x => x.SignalName.Equals(Properties.Resources.Reserv) && !(x.LogicBufferNumber == 43));

                if (servDiscreteSignalsBlock43.Any())
                {
                    if (LogicStateElementBuffer == null)
                    {
                        var size = new Size(300, ImosDividerHeight);
                        LogicStateElementBuffer = new ReceptionChain(new Point(50, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.DPU_StateLogicBuffer };
                        AddElement(LogicStateElementBuffer, false);
                        MoveElementDownToFreePosition(LogicStateElementBuffer, LogicScheme.Elements.Where(element => !element.IsFlex), true);
                        changed = true;
                    }
                    else
                    {
                        if (buffStateAkElement != null)
                            LogicStateElementBuffer.MoveTo(new Point(buffStateAkElement.X, buffStateAkElement.Y + buffStateAkElement.EmulationSize.Height + 30));
                        else if (pt.X > 0)
                            LogicStateElementBuffer.MoveTo(pt);
                    }
                    LogicStateElementBuffer.Name = Melrevio.Common.Properties.Resources.LogicView2_StateLogicBuffer;
                    LinkServiceSignal(LogicStateElementBuffer, servDiscreteSignalsBlock43, ref changed, lastIdOnBlock);
                }
            }

            if (changed) SchemeChanged = true;
        }

        /// <summary>
        /// Буфера приёмника дискретов/аналогов и передатчика дискретов/аналогов
        /// </summary>
        public override void SyncDigitalReceiverTransmitterBuffer(bool isUpdateSignals = true)
        {
            if (!CZGConfig.HFPPSupported())
                return;
            var elements = LogicScheme.Elements.OfType<ReceptionChain>();
            var changed = false;

            // ищем буфера
            var ReceiverServiceElementOne = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.СлужебныеИзмеренияУПАСКПФП || item.ReceptionChainElement == ReceptionChainElementType.СлужебныеИзмеренияDIUPFP);

            var ReceiverServiceElementTwo = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.ЗащитаКанала1);

            var ReceiverSignalsElement = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.DPU_ReceiverSignalLogicBuffer || item.DPU_LogicSignal == DPU_LogicSignals.DPU_ReceiverSignal || item.ReceptionChainElement == ReceptionChainElementType.ВходыDIUPFP);

            var ReceiverDigitalElement = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.DPU_ReceiverDigSignalLogicBuffer || item.DPU_LogicSignal == DPU_LogicSignals.DPU_DigitalReceiverSignal || item.ReceptionChainElement == ReceptionChainElementType.ВходыDIUDPFP);

            var TransmitterSignalsElement = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.DPU_TransmitterSignalLogicBuffer || item.DPU_LogicSignal == DPU_LogicSignals.DPU_TransmitterSignal || item.ReceptionChainElement == ReceptionChainElementType.ВыходыDIUPFP);

            var TransmitterDigitalElement = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.DPU_TransmitterDigSignalLogicBuffer || item.DPU_LogicSignal == DPU_LogicSignals.DPU_DigitalTransmitterSignal || item.ReceptionChainElement == ReceptionChainElementType.ВыходыDIUDPFP);


            var protectElements = elements.Where(item => item.ReceptionChainElement.In(ReceptionChainElementType.DPU_RemoteControlBuffer, ReceptionChainElementType.DPU_MeasureIndicationBuffer, ReceptionChainElementType.DPU_StateAkBuffer, ReceptionChainElementType.DPU_RemoteControlBufferTwo, ReceptionChainElementType.ПротекторДвухчастотныхРазногабаритныхМультиРеле, ReceptionChainElementType.DPU_StateLogicBuffer)
                                                                                                && item.DPU_LogicSignal.NotIn(DPU_LogicSignals.DPU_ReceiverSignal, DPU_LogicSignals.DPU_TransmitterSignal));
            // работа с буферами приёмника
            // определяем позицию фиктивного буфера
            var pt = new Point(ReceiverSignalsElement?.X ?? 0, ReceiverSignalsElement?.Y ?? 0);
            var pt_sec = new Point(ReceiverDigitalElement?.X ?? 0, ReceiverDigitalElement?.Y ?? 0);

            // настраиваем буфера
            var cncUpaskBlock = CZGConfig.BlockList.DigitalProcessBlock;
            var cncUpaskLzgList = CZGConfig.LZGConfig.DigitalProcessBlock;
            var function = cncUpaskBlock?.Function;

            // дипломат был выключен, причём давно, так как сохранять единичные UPASK1 нельзя, проверять не обязательно пару блоков
            if (!CZGConfig.UpaskDigitalSettings.HasReceiver || cncUpaskBlock == null)
            {
                DeleteElement(ReceiverServiceElementOne);
                DeleteElement(ReceiverSignalsElement);
                DeleteElement(ReceiverDigitalElement);
                DeleteElement(ReceiverServiceElementTwo);
            }
            else if (isUpdateSignals)
            {
                // The first service buffer takes transceiver-visible signals that either apply to
                // every function or fit the current function: all such signals for Дипломат, only
                // IsHFPPKVisible ones for АПВ.
                var servDiscreteSignals1 = cncUpaskLzgList.ReceiverServiceSignals.Where(x => x.IsTransceiverVisible
                    && (function == UPASKFunction.Дипломат || (function == UPASKFunction.АПВ && x.IsHFPPKVisible) || x.IsAllFunctionVisible)).ToList();
                if (servDiscreteSignals1.Any())
                {
                    if (ReceiverServiceElementOne == null)
                    {
                        var size = new Size(300, ImosDividerHeight);
                        ReceiverServiceElementOne = new ReceptionChain(new Point(50, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.СлужебныеИзмеренияУПАСКПФП };
                        AddElement(ReceiverServiceElementOne, false);
                        // The new buffer is placed ignoring flexible elements, the protection
                        // buffers and the receiver, second service and transmitter buffers.
                        MoveElementDownToFreePosition(ReceiverServiceElementOne, LogicScheme.Elements.Where(element => !element.IsFlex && element.NotIn(ReceiverSignalsElement, ReceiverServiceElementTwo, TransmitterSignalsElement) && !protectElements.Contains(element)), false);
                        changed = true;
                    }
                    ReceiverServiceElementOne.Name = Properties.Resources.LogicView2_ReceiverState;
                    ReceiverServiceElementOne.ReceptionChainElement = ReceptionChainElementType.СлужебныеИзмеренияУПАСКПФП;
                    LinkServiceSignal(ReceiverServiceElementOne, servDiscreteSignals1, ref changed);
                }

                // The second service buffer exists only for АПВ and is deleted for any other
                // function.
                if (function != UPASKFunction.АПВ)
                    DeleteElement(ReceiverServiceElementTwo);
                else
                {
                    var servDiscreteSignals2 = cncUpaskLzgList.ReceiverServiceSignals.Where(x => !x.IsTransceiverVisible && function == UPASKFunction.АПВ).ToList();

                    if (servDiscreteSignals2.Any())
                    {
                        if (ReceiverServiceElementTwo == null)
                        {
                            var size = new Size(300, ImosDividerHeight);
                            ReceiverServiceElementTwo = new ReceptionChain(new Point(50, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.ЗащитаКанала1 };
                            AddElement(ReceiverServiceElementTwo, false);
                            MoveElementDownToFreePosition(ReceiverServiceElementTwo, LogicScheme.Elements.Where(element => !element.IsFlex && element.NotIn(ReceiverSignalsElement, TransmitterSignalsElement) && !protectElements.Contains(element)), false);
                            changed = true;
                        }
                        else
                        {
                            ReceiverServiceElementTwo.ReceptionChainElement = ReceptionChainElementType.ЗащитаКанала1;
                            if (ReceiverServiceElementOne != null)
                                ReceiverServiceElementTwo.MoveTo(new Point(ReceiverServiceElementOne.X, ReceiverServiceElementOne.Y + ReceiverServiceElementOne.EmulationSize.Height + 30));
                        }
                        ReceiverServiceElementTwo.Name = Properties.Resources.LogicView2_ReceiverStateTwo;
                        // Numbering continues after the first service buffer: the offset is the
                        // full count of the first list, reserve entries included.
                        LinkServiceSignal(ReceiverServiceElementTwo, servDiscreteSignals2, ref changed, servDiscreteSignals1.Count);
                    }
                }

                var sigReceiver = CZGConfig.UpaskDigitalSettings.Receiver.DiscreteSignals.ToList();
                if (sigReceiver.Any())
                {
                    if (ReceiverSignalsElement == null)
                    {
                        var size = new Size(200, ImosDividerHeight);
                        ReceiverSignalsElement = new ReceptionChain(new Point(50, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.DPU_ReceiverSignalLogicBuffer };
                        AddElement(ReceiverSignalsElement, false);
                        MoveElementDownToFreePosition(ReceiverSignalsElement, LogicScheme.Elements.Where(element => !element.IsFlex && !protectElements.Contains(element) && element != TransmitterSignalsElement), false);
                        changed = true;
                    }
                    else
                    {
                        ReceiverSignalsElement.ReceptionChainElement = ReceptionChainElementType.DPU_ReceiverSignalLogicBuffer;
                        // An existing receiver signal buffer is moved below the second service
                        // buffer only when that buffer exists.
                        if (ReceiverServiceElementTwo != null)
                            ReceiverSignalsElement.MoveTo(new Point(ReceiverServiceElementTwo.X, ReceiverServiceElementTwo.Y + ReceiverServiceElementTwo.EmulationSize.Height + 30));
                    }
                    ReceiverSignalsElement.Name = Properties.Resources.LogicView2_ReceiverSignals;
                    LinkConnectorsOfDiscreteSignals(ReceiverSignalsElement, sigReceiver, ref changed);
                }

                var transcieverDiscreteSignal = CZGConfig.UpaskDigitalSettings.Receiver.DiscreteDigitalSignals.ToList();
                if (transcieverDiscreteSignal.Any())
                {
                    if (ReceiverDigitalElement == null)
                    {
                        var size = new Size(200, ImosDividerHeight);
                        // Digital buffers start at x = 550, in a second column beside the discrete
                        // buffers at x = 50.
                        ReceiverDigitalElement = new ReceptionChain(new Point(550, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.DPU_ReceiverDigSignalLogicBuffer };
                        AddElement(ReceiverDigitalElement, false);
                        MoveElementDownToFreePosition(ReceiverDigitalElement, LogicScheme.Elements.Where(element => !element.IsFlex && element != TransmitterDigitalElement), false);
                        changed = true;
                    }
                    else
                        ReceiverDigitalElement.ReceptionChainElement = ReceptionChainElementType.DPU_ReceiverDigSignalLogicBuffer;

                    ReceiverDigitalElement.Name = Properties.Resources.LogicView2_DigitalUpaskTransmit;
                    LinkConnectorsOfDiscreteSignals(ReceiverDigitalElement, transcieverDiscreteSignal, ref changed);
                }
            }

            // работа с буферами передатчика
            if (!CZGConfig.UpaskDigitalSettings.HasTransmitter || cncUpaskBlock == null)
            {
                DeleteElement(TransmitterSignalsElement);
                DeleteElement(TransmitterDigitalElement);
            }
            else
            {
                // Returning here loses no flag: with isUpdateSignals false the receiver part only
                // deletes, and deletion never sets changed.
                if (!isUpdateSignals)
                    return;

                var dataOut = CZGConfig.UpaskDigitalSettings.Transmitter.DiscreteSignals.ToList();
                if (dataOut.Any())
                {
                    // буфер выходов дискретных еще не найден
                    if (TransmitterSignalsElement == null)
                    {
                        var size = new Size(200, ImosDividerHeight);
                        TransmitterSignalsElement = new ReceptionChain(new Point(50, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.DPU_TransmitterSignalLogicBuffer };
                        AddElement(TransmitterSignalsElement, false);
                        // A new transmitter buffer goes directly below the receiver signal buffer
                        // when one exists and is placed in free space otherwise.
                        if (ReceiverSignalsElement != null)
                            TransmitterSignalsElement.MoveTo(new Point(ReceiverSignalsElement.X, ReceiverSignalsElement.Y + ReceiverSignalsElement.EmulationSize.Height + 30));
                        else
                            MoveElementDownToFreePosition(TransmitterSignalsElement, LogicScheme.Elements.Where(element => !element.IsFlex && !protectElements.Contains(element)), false);
                        changed = true;
                    }
                    else
                    {
                        TransmitterSignalsElement.ReceptionChainElement = ReceptionChainElementType.DPU_TransmitterSignalLogicBuffer;
                        if (ReceiverSignalsElement != null)
                            TransmitterSignalsElement.MoveTo(new Point(ReceiverSignalsElement.X, ReceiverSignalsElement.Y + ReceiverSignalsElement.EmulationSize.Height + 30));
                        else if (pt.X > 0)
                            TransmitterSignalsElement.MoveTo(pt);
                    }

                    TransmitterSignalsElement.Name = Properties.Resources.LogicView2_TransmitterSignals;
                    LinkConnectorsOfDiscreteSignals(TransmitterSignalsElement, dataOut, ref changed);
                }

                var dataOutDiscrete = CZGConfig.UpaskDigitalSettings.Transmitter.DiscreteDigitalSignals.ToList();

                if (dataOutDiscrete.Any())
                {
                    // буфер выходов аналоговых дискретных еще не найден
                    if (TransmitterDigitalElement == null)
                    {
                        var size = new Size(200, ImosDividerHeight);
                        TransmitterDigitalElement = new ReceptionChain(new Point(550, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.DPU_TransmitterDigSignalLogicBuffer };
                        AddElement(TransmitterDigitalElement, false);
                        MoveElementDownToFreePosition(TransmitterDigitalElement, LogicScheme.Elements.Where(element => !element.IsFlex), true);
                        changed = true;
                    }
                    else
                    {
                        TransmitterDigitalElement.ReceptionChainElement = ReceptionChainElementType.DPU_TransmitterDigSignalLogicBuffer;
                        // Existing digital transmitter buffers are stacked 30 units below the
                        // digital receiver buffer, or moved to its position when only that
                        // position is known.
                        if (ReceiverDigitalElement != null)
                            TransmitterDigitalElement.MoveTo(new Point(ReceiverDigitalElement.X, ReceiverDigitalElement.Y + ReceiverDigitalElement.EmulationSize.Height + 30));
                        else if (pt_sec.X > 0)
                            TransmitterDigitalElement.MoveTo(pt_sec);
                    }

                    TransmitterDigitalElement.Name = Properties.Resources.LogicView2_DigitalUpaskReceiver;
                    LinkConnectorsOfDiscreteSignals(TransmitterDigitalElement, dataOutDiscrete, ref changed);
                }
            }

            if (changed)
                SchemeChanged = true;
        }

        /// <summary>
        /// 1 линейный интерфейс
        /// </summary>
        /// <param name="updateLineInterfaceSignals"></param>
        /// <param name="updateSignals"></param>
        /// <param name="updateBounds"></param>
        public override void SyncFirstLineInterfaceBuffer(bool updateLineInterfaceSignals = false, bool updateSignals = false, bool updateBounds = false)
        {
            if (!CZGConfig.DIUSupported())
                return;
            bool changed = false;

            var elements = LogicScheme.Elements.OfType<ReceptionChain>();
            // ищем буфера
            var LineInterfaceFirst = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.LineInterface1States);
            var LineInterfaceSecond = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.LineInterface2States);
            var ReceiverSignalsElementLineInterfaceFirst = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.ReceiverSignalInterface1Buffer);
            var TransmitterSignalsElementLineInterfaceFirst = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.TransmitterSignalInterface1Buffer);


            if (CZGConfig.BlockList.LineInterfaceBlock != null)
            {
                // ТЧБ новое
                var settings = CZGConfig.UpaskInterfaceSettings.LineInterfaces[0];
                if (updateLineInterfaceSignals)
                {
                    var srvCncVLfbSignals = settings.GeneralParams.LineInterfaceSignals;
                    if (srvCncVLfbSignals != null && srvCncVLfbSignals.Any())
                    {
                        if (LineInterfaceFirst is null)
                        {
                            var size = new Size(400, ImosDividerHeight);
                            LineInterfaceFirst = new ReceptionChain(new Point(50, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.LineInterface1States };
                            AddElement(LineInterfaceFirst, false);
                            // A new state buffer is linked before it is placed, so it already has
                            // its final height when the free position is searched.
                            LinkServiceSignal(LineInterfaceFirst, srvCncVLfbSignals, ref changed);
                            MoveElementDownToFreePosition(LineInterfaceFirst, LogicScheme.Elements.Where(element => !element.IsFlex), true);
                            changed = true;
                        }
                        else
                            LinkServiceSignal(LineInterfaceFirst, srvCncVLfbSignals, ref changed);
                        LineInterfaceFirst.Name = string.Format(CultureInfo.CurrentCulture, Properties.Resources.LogicView2_LineInterfaceState, 1);
                    }
                }
                if (updateSignals)
                {
                    // приёмник
                    var receiver = settings.GeneralParams.ReceiverSignals?.ToList();
                    if (receiver != null && receiver.Any())
                    {
                        if (ReceiverSignalsElementLineInterfaceFirst is null)
                        {
                            var size = new Size(200, ImosDividerHeight);
                            ReceiverSignalsElementLineInterfaceFirst = new ReceptionChain(new Point(50, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.ReceiverSignalInterface1Buffer };
                            AddElement(ReceiverSignalsElementLineInterfaceFirst, false);
                            MoveElementDownToFreePosition(ReceiverSignalsElementLineInterfaceFirst, LogicScheme.Elements.Where(element => !element.IsFlex), true);
                            LinkConnectorsOfDiscreteSignals(ReceiverSignalsElementLineInterfaceFirst, receiver, ref changed);
                            changed = true;
                        }
                        else
                        {
                            LinkConnectorsOfDiscreteSignals(ReceiverSignalsElementLineInterfaceFirst, receiver, ref changed);
                            // An existing receiver buffer is moved 30 units below interface 2's
                            // state buffer.
                            if (LineInterfaceSecond != null)
                                ReceiverSignalsElementLineInterfaceFirst.MoveTo(new Point(LineInterfaceSecond.X, LineInterfaceSecond.Y + LineInterfaceSecond.EmulationSize.Height + 30));
                        }
                        ReceiverSignalsElementLineInterfaceFirst.Name = string.Format(CultureInfo.CurrentCulture, Properties.Resources.LogicView2_ReceiverInterfaceSignals, 1);
                    }

                    // передатчик
                    var transmitter = settings.GeneralParams.TransmitterSignals?.ToList();
                    if (transmitter != null && transmitter.Any())
                    {
                        if (TransmitterSignalsElementLineInterfaceFirst is null)
                        {
                            var size = new Size(200, ImosDividerHeight);
                            // The transmitter buffer starts at x = 620, a column to the right of
                            // the receiver buffer at x = 50.
                            TransmitterSignalsElementLineInterfaceFirst = new ReceptionChain(new Point(50 + 570, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.TransmitterSignalInterface1Buffer };
                            AddElement(TransmitterSignalsElementLineInterfaceFirst, false);
                            MoveElementDownToFreePosition(TransmitterSignalsElementLineInterfaceFirst, LogicScheme.Elements.Where(element => !element.IsFlex), true);
                            LinkConnectorsOfDiscreteSignals(TransmitterSignalsElementLineInterfaceFirst, transmitter, ref changed);
                            changed = true;
                        }
                        else
                            LinkConnectorsOfDiscreteSignals(TransmitterSignalsElementLineInterfaceFirst, transmitter, ref changed);
                        TransmitterSignalsElementLineInterfaceFirst.Name = string.Format(CultureInfo.CurrentCulture, Properties.Resources.LogicView2_TransmitterInterfaceSignals, 1);
                    }
                }

            }
            if (changed) SchemeChanged = true;
            // Bounds are recomputed on request even when nothing changed.
            if (updateBounds) RecomputeBoundsUsedByLogicSchemeElements();
        }

        /// <summary>
        /// 2 линейный интерфейс
        /// </summary>
        /// <param name="updateLineInterfaceSignals"></param>
        /// <param name="updateSignals"></param>
        /// <param name="updateBounds"></param>
        public override void SyncSecondLineInterfaceBuffer(bool updateLineInterfaceSignals = false, bool updateSignals = false, bool updateBounds = false)
        {
            if (!CZGConfig.DIUSupported())
                return;
            bool changed = false;

            var elements = LogicScheme.Elements.OfType<ReceptionChain>();
            // ищем буфера
            var LineInterfaceFirst = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.LineInterface1States);
            var LineInterfaceSecond = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.LineInterface2States);
            var ReceiverSignalsElementLineInterfaceFirst = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.ReceiverSignalInterface1Buffer);
            var ReceiverSignalsElementLineInterfaceSecond = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.ReceiverSignalInterface2Buffer);
            var TransmitterSignalsElementLineInterfaceFirst = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.TransmitterSignalInterface1Buffer);
            var TransmitterSignalsElementLineInterfaceSecond = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.TransmitterSignalInterface2Buffer);

            var cncUpaskLineInterfaceBlock = CZGConfig.BlockList.LineInterfaceBlock;

            if (cncUpaskLineInterfaceBlock is null)
            {
                DeleteElement(LineInterfaceFirst);
                DeleteElement(ReceiverSignalsElementLineInterfaceFirst);
                DeleteElement(TransmitterSignalsElementLineInterfaceFirst);

                DeleteElement(LineInterfaceSecond);
                DeleteElement(ReceiverSignalsElementLineInterfaceSecond);
                DeleteElement(TransmitterSignalsElementLineInterfaceSecond);
            }
            else
            {
                // ТЧБ-2 новое
                var settings2 = CZGConfig.UpaskInterfaceSettings.LineInterfaces[1];
                if (updateLineInterfaceSignals)
                {
                    var srvCncVLfbSignals1 = settings2.GeneralParams.LineInterfaceSignals;
                    // Unlike interface 1, the signal lists here are used without a null check, so
                    // they must be non-null whenever their flag is set.
                    if (srvCncVLfbSignals1.Any())
                    {
                        if (LineInterfaceSecond == null)
                        {
                            var size = new Size(400, ImosDividerHeight);
                            LineInterfaceSecond = new ReceptionChain(new Point(50, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.LineInterface2States };
                            AddElement(LineInterfaceSecond, false);
                            MoveElementDownToFreePosition(LineInterfaceSecond, LogicScheme.Elements.Where(element => !element.IsFlex), true);
                            changed = true;
                        }
                        else if (LineInterfaceFirst != null)
                        {
                            // An existing state buffer is moved below interface 1's state buffer;
                            // here the new one is placed first and linked after, in the reverse
                            // order of interface 1.
                            LineInterfaceSecond.MoveTo(new Point(LineInterfaceFirst.X, LineInterfaceFirst.Y + LineInterfaceFirst.EmulationSize.Height + 30));
                        }

                        LinkServiceSignal(LineInterfaceSecond, srvCncVLfbSignals1, ref changed);

                        LineInterfaceSecond.Name = string.Format(CultureInfo.CurrentCulture, Properties.Resources.LogicView2_LineInterfaceState, 2);
                    }
                }

                if (updateSignals)
                {
                    // приёмник
                    var receiver1 = settings2.GeneralParams.ReceiverSignals.ToList();
                    if (receiver1.Any())
                    {
                        if (ReceiverSignalsElementLineInterfaceSecond == null)
                        {
                            var size = new Size(200, ImosDividerHeight);
                            ReceiverSignalsElementLineInterfaceSecond = new ReceptionChain(new Point(50, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.ReceiverSignalInterface2Buffer };
                            AddElement(ReceiverSignalsElementLineInterfaceSecond, false);
                            MoveElementDownToFreePosition(ReceiverSignalsElementLineInterfaceSecond, LogicScheme.Elements.Where(element => !element.IsFlex), true);
                            LinkConnectorsOfDiscreteSignals(ReceiverSignalsElementLineInterfaceSecond, receiver1, ref changed);
                            changed = true;
                        }
                        else
                        {
                            LinkConnectorsOfDiscreteSignals(ReceiverSignalsElementLineInterfaceSecond, receiver1, ref changed);
                            // Each interface 2 buffer is stacked 30 units below its interface 1
                            // counterpart when that counterpart exists.
                            if (ReceiverSignalsElementLineInterfaceFirst != null)
                                ReceiverSignalsElementLineInterfaceSecond.MoveTo(new Point(ReceiverSignalsElementLineInterfaceFirst.X, ReceiverSignalsElementLineInterfaceFirst.Y + ReceiverSignalsElementLineInterfaceFirst.EmulationSize.Height + 30));
                        }
                        ReceiverSignalsElementLineInterfaceSecond.Name = string.Format(CultureInfo.CurrentCulture, Properties.Resources.LogicView2_ReceiverInterfaceSignals, 2);
                    }
                    // передатчик
                    var transmitter1 = settings2.GeneralParams.TransmitterSignals.ToList();
                    if (transmitter1.Any())
                    {
                        if (TransmitterSignalsElementLineInterfaceSecond == null)
                        {
                            var size = new Size(200, ImosDividerHeight);
                            TransmitterSignalsElementLineInterfaceSecond = new ReceptionChain(new Point(50 + 570, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.TransmitterSignalInterface2Buffer };
                            AddElement(TransmitterSignalsElementLineInterfaceSecond, false);
                            MoveElementDownToFreePosition(TransmitterSignalsElementLineInterfaceSecond, LogicScheme.Elements.Where(element => !element.IsFlex), true);
                            changed = true;
                        }
                        else if (TransmitterSignalsElementLineInterfaceFirst != null)
                        {
                            TransmitterSignalsElementLineInterfaceSecond.MoveTo(new Point(TransmitterSignalsElementLineInterfaceFirst.X, TransmitterSignalsElementLineInterfaceFirst.Y + TransmitterSignalsElementLineInterfaceFirst.EmulationSize.Height + 30));
                        }
                        LinkConnectorsOfDiscreteSignals(TransmitterSignalsElementLineInterfaceSecond, transmitter1, ref changed);
                        TransmitterSignalsElementLineInterfaceSecond.Name = string.Format(CultureInfo.CurrentCulture, Properties.Resources.LogicView2_TransmitterInterfaceSignals, 2);
                    }
                }

                if (changed) SchemeChanged = true;
                if (updateBounds) RecomputeBoundsUsedByLogicSchemeElements();
            }
        }

        /// <summary>
        /// Shows block diagnostics signals marked UseInLogic in a buffer created at (500, 50), and
        /// deletes the buffer when none are marked. It runs only when
        /// IsBlockDiagnosticsRegistrationSupported is true.
        /// </summary>
        public override void SyncBlockStateDiagBuffer()
        {
            if (!CZGConfig.IsBlockDiagnosticsRegistrationSupported())
                return;
            var changed = false;

            var elements = LogicScheme.Elements.OfType<ReceptionChain>();
            // ищем буферы
            var BlockStateElement = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.BlockStateDiagBuffer);

            var needAddServe = CZGConfig.BlockStateDiagSignalList.Where(x => x.UseInLogic).ToList();

            if (needAddServe.Any())
            {
                if (BlockStateElement == null)
                {
                    var size = new Size(300, ImosDividerHeight);
                    BlockStateElement = new ReceptionChain(new Point(500, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.BlockStateDiagBuffer };
                    AddElement(BlockStateElement, false);
                    MoveElementDownToFreePosition(BlockStateElement, LogicScheme.Elements.Where(element => !element.IsFlex), true);
                    changed = true;
                }

                BlockStateElement.Name = Melrevio.Common.Properties.Resources.LogicView2_DiagErrorBlockElement;

                // Because only UseInLogic signals are passed, the link step hides an output only
                // when its signal has no name.
                LinkBlockStatusDiscreteSignals(BlockStateElement, needAddServe.Select(x => x).ToList<IBlockStateSignal>(), ref changed);
            }
            else
                DeleteElement(BlockStateElement);

            if (changed)
                SchemeChanged = true;
        }

        /// <summary>
        /// Same scheme for extended block-state signals, except that the buffer needs at least one
        /// used signal with a non-empty name, and an existing buffer is placed 30 units below the
        /// diagnostics buffer.
        /// </summary>
        public override void SyncBlockExtStateBuffer(bool updateBounds = false)
        {
            if (!CZGConfig.IsBlockDiagnosticsRegistrationSupported())
                return;
            var changed = false;

            // The lookup list is built once with ToList, so both buffers are found in a single
            // pass over the scheme.
            var elements = LogicScheme.Elements.OfType<ReceptionChain>().ToList();
            // ищем буферы
            var BlockStateElement = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.BlockStateDiagBuffer);
            var BlockStateExtElement = elements.FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.BlockExtStateBuffer);

            var needAddServe = CZGConfig.BlockExtStateSignalList.Where(x => x.UseInLogic).ToList();

            if (needAddServe.Any(x => !string.IsNullOrEmpty(x.Name)))
            {
                if (BlockStateExtElement == null)
                {
                    var size = new Size(300, ImosDividerHeight);
                    BlockStateExtElement = new ReceptionChain(new Point(500, 50), size, true) { ReceptionChainElement = ReceptionChainElementType.BlockExtStateBuffer };
                    AddElement(BlockStateExtElement, false);
                    MoveElementDownToFreePosition(BlockStateExtElement, LogicScheme.Elements.Where(element => !element.IsFlex), true);
                    changed = true;
                }
                else
                {
                    if (BlockStateElement != null)
                        BlockStateExtElement.MoveTo(new Point(BlockStateElement.X, BlockStateElement.Y + BlockStateElement.EmulationSize.Height + 30));
                }

                BlockStateExtElement.Name = Melrevio.Common.Properties.Resources.LogicView2_ExtStatusBlockElement;

                LinkBlockStatusDiscreteSignals(BlockStateExtElement, needAddServe.Select(x => x).ToList<IBlockStateSignal>(), ref changed);
            }
            else
                DeleteElement(BlockStateExtElement);

            if (changed)
                SchemeChanged = true;
            if (updateBounds)
                RecomputeBoundsUsedByLogicSchemeElements();
        }

        #endregion

        #region Обработчики событий по изменению 
        /// <summary>
        /// The order matters: measure indication moves below remote control, Ak state below measure
        /// indication and logic state below Ak state, so each buffer must be synced before the next
        /// one looks it up.
        /// </summary>
        private void DigitalBlockFunctionChanged(object sender, EventArgs e)
        {
            // Режим работы УПАСК
            SyncRemoteControlElementsBuffer();
            SyncTwoRemoteControlElementsBuffer();
            SyncIndicationMeasureBuffer();
            SyncStateAkBuffer();
            SyncLogicStateBuffer();
        }

        private void DigitalSettingsChanged(object sender, EventArgs e)
        {
            // Events raised during a batch change are ignored, so the buffers are not rebuilt for
            // each single setting.
            if (CZGConfig.UpaskDigitalSettings.InBatchChanging)
                return;
            SyncDigitalReceiverTransmitterBuffer();
        }

        private void OnFirstDDMInOutFunctionChanged(object sender, EventArgs e)
        {
            // A DDM function change rebuilds every part of that interface's buffers and recomputes
            // the scheme bounds.
            SyncFirstLineInterfaceBuffer(true, true, true);
        }

        private void OnSecondDDMInOutFunctionChanged(object sender, EventArgs e)
        {
            SyncSecondLineInterfaceBuffer(true, true, true);
        }

        private void InterfaceSettingsChanged(object sender, EventArgs e)
        {
            if (CZGConfig.UpaskInterfaceSettings.InBatchChanging)
                return;

            // Both interfaces are rebuilt because the event covers all interface settings; bounds
            // are not recomputed here.
            SyncFirstLineInterfaceBuffer(true, true);
            SyncSecondLineInterfaceBuffer(true, true);
        }

        /// <summary>
        /// After the base restore, the slow-logic buffer is rebuilt, then hidden chains are
        /// reconciled; afterLoading makes the slow-logic sync match outputs by position.
        /// </summary>
        protected override void OnRestoringCzgLogicIntegrity(bool afterLoading = false)
        {
            base.OnRestoringCzgLogicIntegrity(afterLoading);
            SyncSlowLogicBuffer(afterLoading);
            SyncHiddenElements();
        }

        /// <summary>
        /// Each block-list handler lets the base class react first, then re-checks which hidden
        /// chains may stay, since they depend on which blocks exist.
        /// </summary>
        protected override void BlockList_BatchChangingComplete(object sender, CzgEventArgs e)
        {
            base.BlockList_BatchChangingComplete(sender, e);
            SyncHiddenElements();
        }

        protected override void BlockList_BlockAdded(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            base.BlockList_BlockAdded(sender, e);
            SyncHiddenElements();
        }

        protected override void BlockList_BlockAddressChanged(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            base.BlockList_BlockAddressChanged(sender, e);
            SyncHiddenElements();
        }
        #endregion

        /// <summary>
        /// Pairs each selectable chain with its visibility: chains on the page of the five listed
        /// types get true unless the hidden list also holds them, and every element in the hidden
        /// container is added with false whatever its type. Example: an on-page Vx and a hidden
        /// ИзмеренияУСТП give (Vx, true) and (ИзмеренияУСТП, false).
        /// </summary>
        public List<Tuple<LogicSchemeElement, bool>> GetElementsVisibility()
        {
            var validTypes = new[]
            {
                ReceptionChainElementType.LocRem,
                ReceptionChainElementType.ИзмеренияУСТП,
                ReceptionChainElementType.BricksSensor2,
                ReceptionChainElementType.БИ,
                ReceptionChainElementType.Vx
            };

            // Without a HiddenContainer an empty list is used, so every listed chain on the page
            // is reported as visible.
            var hiddenElements = (Elements.OfType<HiddenContainer>().FirstOrDefault()?.Subscheme)?.Elements ?? new List<LogicSchemeElement>();

            return Elements.OfType<ReceptionChain>().Where(x => x.ReceptionChainElement.In(validTypes)).Select(x => new Tuple<LogicSchemeElement, bool>(x, !hiddenElements.Contains(x)))
                .Concat(hiddenElements.Select(x => new Tuple<LogicSchemeElement, bool>(x, false)))
                .ToList();
        }

        /// <summary>
        /// Releases the designer components only on explicit disposal, then lets the base class
        /// dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup: creates the components container and sets the font scaling,
        /// default size and window text.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            Text = "LogicViewFPcs";
        }
    }
}
