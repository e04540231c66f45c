/*
 * Keeps the logic scheme in step with the configuration: handlers for block, protection, logic
 * element, off-circuit, mnemo scheme, switch and protection group events re-run the matching Sync
 * methods against the shared CZGConfig and LogicScheme. Most handlers return early while their
 * source list is in batch changing; the matching BatchChangingComplete handler then does one full
 * resync instead of many per-item ones. SyncValidityDetectorStateBuffer creates, trims or rebuilds
 * a single detector element that carries two discrete outputs for every sensor block. It sets
 * SchemeChanged when it had to create that element.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG.Switch;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;

namespace Melrevio.CZGForms
{
    public partial class LogicView2 : LogicViewForm
    {
        #region инициализация необходимой логической схемы

        #region синхронизация входов/выходов схемы при изменении кассет блоков

        /// <summary>
        /// Has no batch guard, unlike the add and remove handlers. A cassette move only affects the
        /// validity detector and matrix outputs. The flex matrix is resynced only when flex logic
        /// is enabled.
        /// </summary>
        private void BlockList_BlockCasseteChanged(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            SyncValidityDetectorStateBuffer();
            SyncMatrixOutputs();

            if (CZGConfig.UseFlexLogic)
                SyncFlexMatrixOutputs();
        }

        private void BlockList_BlockRemoved(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            // Per-item resync is skipped while the block list is being changed in a batch, so a
            // bulk edit does not rebuild every buffer once per block.
            if (CZGConfig.BlockList.InBatchChanging) return;

            SyncVirtualBufferReadyBits();
            SyncMatrixOutputs();

            if (CZGConfig.UseFlexLogic)
                SyncFlexMatrixOutputs();

            // Each of these buffers holds per-block connectors, so each one must be rebuilt
            // whenever the block set changes.
            SyncSmvInputPropertiesBuffer();
            SyncCpuSvInputPropertiesBuffer();
            SyncUpaskBuffer();
            SyncFirstLineInterfaceBuffer();
            SyncSecondLineInterfaceBuffer();
            SyncEckBufferReadyBits();
            SyncLcdEckBufferReadyBits();
            SyncValidityDetectorStateBuffer();
            SyncBlockStateDiagBuffer();
            SyncBlockExtStateBuffer();
        }

        /// <summary>
        /// Virtual so derived views can add their own buffers. It runs the same syncs as
        /// BlockList_BlockRemoved, with only the CPU SV buffer moved later.
        /// </summary>
        protected virtual void BlockList_BlockAdded(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            if (CZGConfig.BlockList.InBatchChanging) return;

            SyncVirtualBufferReadyBits();
            SyncMatrixOutputs();

            if (CZGConfig.UseFlexLogic)
                SyncFlexMatrixOutputs();

            SyncSmvInputPropertiesBuffer();
            SyncUpaskBuffer();
            SyncFirstLineInterfaceBuffer();
            SyncSecondLineInterfaceBuffer();
            SyncCpuSvInputPropertiesBuffer();
            SyncEckBufferReadyBits();
            SyncLcdEckBufferReadyBits();
            SyncValidityDetectorStateBuffer();
            SyncBlockStateDiagBuffer();
            SyncBlockExtStateBuffer();
        }

        #endregion

        #region синхронизация входов/выходов и расположения защит при изменении защит

        private void ProtectList_ProtectNameChanged(object sender, CzgElementEventArgs<CzgProtect2> e)
        {
            if (CZGConfig.ProtectList.InBatchChanging) return;

            // First requires the scheme to already hold an element wrapping this protection;
            // otherwise LINQ throws InvalidOperationException.
            var item = GetProtects().First(elem => elem.CzgProtect == e.Element);

            UpdateProtectElementFromCzgProtect(item, e.Element);
            SyncProtectsInputOutput();
        }

        private void ProtectList_ProtectRemoved(object sender, CzgElementEventArgs<CzgProtect2> e)
        {
            if (CZGConfig.ProtectList.InBatchChanging) return;

            // Removal, addition and reordering all rebuild the whole set of protect elements
            // first, then their inputs and outputs, because positions and connectors depend on the
            // full list.
            SyncProtects();
            SyncProtectsInputOutput();
        }

        private void ProtectList_ProtectAdded(object sender, CzgElementEventArgs<CzgProtect2> e)
        {
            // в общем случае те же действия
            ProtectList_ProtectRemoved(sender, e);
        }

        /// <summary>
        /// Only the affected protect element is refreshed. Unlike a protection rename, no
        /// SyncProtectsInputOutput follows, since the set of protections is unchanged.
        /// </summary>
        private void ProtectList_ProtectOutputUsingChanged(object sender, CzgObjectEventArgs<CzgProtectOutput2> e)
        {
            if (CZGConfig.ProtectList.InBatchChanging) return;

            var protect = GetProtects().First(item => item.CzgProtect == e.Element.Protect);

            UpdateProtectElementFromCzgProtect(protect, e.Element.Protect);
        }

        private void ProtectList_ProtectOutputNameChanged(object sender, CzgObjectEventArgs<CzgProtectOutput2> e)
        {
            // в общем случае те же действия
            ProtectList_ProtectOutputUsingChanged(sender, e);
        }

        /// <summary>
        /// An input binding change only needs the owning protect element redrawn from its
        /// protection.
        /// </summary>
        private void ProtectList_ProtectInputBindingChanged(object sender, CzgObjectEventArgs<CzgProtectInput2> e)
        {
            if (CZGConfig.ProtectList.InBatchChanging) return;

            var protect = GetProtects().First(item => item.CzgProtect == e.Element.Protect);

            UpdateProtectElementFromCzgProtect(protect, e.Element.Protect);
        }

        /// <summary>
        /// Passing null is harmless because ProtectList_ProtectRemoved never reads its event args.
        /// </summary>
        private void ProtectList_ProtectsOrderChanged(object sender, EventArgs e)
        {
            // в общем случае те же действия
            ProtectList_ProtectRemoved(sender, null);
        }

        /// <summary>
        /// Runs the full protection sync once after a batch, covering every per-item event that was
        /// skipped while InBatchChanging was set.
        /// </summary>
        private void ProtectList_BatchChangingComplete(object sender, CzgEventArgs e)
        {
            SyncProtects();
            SyncProtectsInputOutput();
        }

        #endregion

        #region синхронизация входов/выходов и содержимого схемы при изменении элементов/триггеров

        /// <summary>
        /// Both the regular and the flex logic elements are rebuilt, since a batch may touch either
        /// kind.
        /// </summary>
        private void LogicElements_BatchChangingComplete(object sender, CzgEventArgs e)
        {
            SyncLogicElements();
            SyncFlexLogicElements();
        }

        private void LogicElements_LogicElementFSNameChanged(object sender, CzgElementEventArgs<ICzgElement> e)
        {
            if (LogicElements.InBatchChanging) return;

            SyncLogicElements();
            SyncFlexLogicElements();
        }

        /// <summary>
        /// Only Delay elements are handled. DelayType.Repeating maps to DTType.Repeating and any
        /// other delay type maps to DTType.Single. If no DTElement wraps the delay, nothing
        /// happens.
        /// </summary>
        private void LogicElements_LogicElementTypeChanged(object sender, CzgElementEventArgs<CzgLogicElement2> e)
        {
            if (LogicElements.InBatchChanging) return;

            if (e.Element is Delay)
            {
                var logDT = e.Element as Delay;
                var dt = GetAllElementsOfType<DTElement>().FirstOrDefault(
                    logDT2 => logDT2.CzgLogicalElement == e.Element);
                if (dt != null)
                    dt.DTType = logDT.DelayType == DelayType.Repeating ? DTType.Repeating : DTType.Single;
            }
        }

        /// <summary>
        /// For a delay, the value and its changeable and visible flags are copied onto the matching
        /// DTElement. The other element kinds below are resynced for every element type, because
        /// their displayed settings are rebuilt wholesale rather than looked up individually.
        /// </summary>
        protected virtual void LogicElements_LogicElementSettingValueChanged(object sender, CzgElementEventArgs<CzgLogicElement2> e)
        {
            if (LogicElements.InBatchChanging) return;

            if (e.Element is Delay)
            {
                var dt =
                    GetAllElementsOfType<DTElement>()
                        .FirstOrDefault(logDT => logDT.CzgLogicalElement == e.Element);
                if (dt != null)
                {
                    dt.Ustavka = e.Element.SettingValue;
                    dt.SettingChangeable = e.Element.SettingChangeable;
                    dt.SettingVisible = e.Element.SettingVisible;
                }
            }

            SyncProgramLinings();
            SyncCounters();
            SyncTMOCs();
            SyncTMOIs();
            SyncPulseGenerators();
            SyncCHroms();
            SyncFlexLogicElements();
        }

        #endregion

        #region синхронизация входов матрицы при изменении добавлении/удалении ВЛС

        /// <summary>
        /// A rename only touches the flex matrix when the renamed circuit is itself flex. Add and
        /// remove instead check CZGConfig.UseFlexLogic.
        /// </summary>
        private void OffMatrix_OffCircuitShortNameChanged(object sender, CzgOffCircuitEventArgs e)
        {
            if (CZGConfig.OffMatrix.InBatchChanging) return;

            SyncMatrixOutputs();

            if(e.OffCircuit.IsFlex)
                SyncFlexMatrixOutputs();
        }

        private void OffMatrix_OffCircuitNameChanged(object sender, CzgOffCircuitEventArgs e)
        {
            // в общем случае те же действия
            OffMatrix_OffCircuitShortNameChanged(sender, e);
        }

        /// <summary>
        /// Adding or removing a circuit changes the matrix outputs, so the standard matrix is
        /// always resynced.
        /// </summary>
        private void OffMatrix_OffCircuitRemoved(object sender, CzgOffCircuitEventArgs e)
        {
            if (CZGConfig.OffMatrix.InBatchChanging) return;

            SyncMatrixOutputs();

            if (CZGConfig.UseFlexLogic)
                SyncFlexMatrixOutputs();
        }

        private void OffMatrix_OffCircuitAdded(object sender, CzgOffCircuitEventArgs e)
        {
            // в общем случае те же действия
            OffMatrix_OffCircuitRemoved(sender, e);
        }

        /// <summary>
        /// Performs the single resync that the per-circuit handlers skipped during the batch.
        /// </summary>
        private void OffMatrix_BatchChangingComplete(object sender, CzgEventArgs e)
        {
            SyncMatrixOutputs();

            if (CZGConfig.UseFlexLogic)
                SyncFlexMatrixOutputs();
        }

        #endregion



        #endregion 

        #region общие события

        /// <summary>
        /// Subscribed but does nothing, so restoring from a memento triggers no resync here.
        /// </summary>
        private void CZGConfig_RestoredFromMemento(object sender, CzgEventArgs e)
        {
        }

        #endregion

        #region Мнемосхема

        /// <summary>
        /// The mnemo scheme handlers have no batch guard; every name, add or remove event rebuilds
        /// the switch control element.
        /// </summary>
        private void MnemoSchemeElementsOnElementNameChanged(object sender, CzgElementEventArgs<ICzgElement> czgElementEventArgs)
        {
            SyncMnemoSwitchesControlElement();
        }

        private void MnemoSchemeElements_MnemoElementAdded(object sender, CzgElementEventArgs<MnemoSchemeElement> e)
        {
            SyncMnemoSwitchesControlElement();
        }

        private void MnemoSchemeElements_MnemoElementRemoved(object sender, CzgElementEventArgs<MnemoSchemeElement> e)
        {
            SyncMnemoSwitchesControlElement();
        }

        /// <summary>
        /// Any switch name, membership or table change rebuilds the switch resource element.
        /// </summary>
        private void SwitchList_ElementNameChanged(object sender, CzgElementEventArgs<ICzgElement> e)
        {
            SyncResourceOfSwitchesElement();
        }

        private void SwitchList_SwitchRemoved(object sender, CzgElementEventArgs<CZGSwitch> e)
        {
            SyncResourceOfSwitchesElement();
        }

        private void SwitchList_SwitchAdded(object sender, CzgElementEventArgs<CZGSwitch> e)
        {
            SyncResourceOfSwitchesElement();
        }

        private void SwitchList_SwitchTablesChanged(object sender, CzgElementEventArgs<CZGSwitch> e)
        {
            SyncResourceOfSwitchesElement();
        }
        #endregion

        #region Защиты
        /// <summary>
        /// A protection group change only redraws the group frames.
        /// </summary>
        private void ProtectGroupList_ProtectGroupChanged(object sender, CzgElementEventArgs<CzgProtectGroup> e)
        {
            SyncProtectGroupFrames();
        }
        #endregion

        #region Синхронизация выходов элемента признака достоверности

        /// <summary>
        /// Keeps exactly one detector element. Two outputs are made per sensor block, ordered by
        /// cassette bus address and then block address. When afterLoading is false, outputs are
        /// matched to blocks by CzgTag and only the differences are applied. When afterLoading is
        /// true, outputs are matched by position and all of them are rewritten.
        /// </summary>
        protected void SyncValidityDetectorStateBuffer(bool afterLoading = false)
        {
            if (CZGConfig == null) return;
            // Looks on the top-level scheme first; the element is found through ReceptionChain and
            // filtered by its element type.
            var ibList = LogicScheme.Elements.OfType<ReceptionChain>().Where(item => item.ReceptionChainElement == ReceptionChainElementType.InputDetectorState).OfType<InputBlockDetectorElement>().ToList();
            if (ibList.IsEmpty())
            {
                // Falls back to the first hidden container's subscheme. If that is missing as
                // well, an empty list lets creation proceed below.
                var hc = LogicScheme.Elements.OfType<HiddenContainer>().FirstOrDefault();
                ibList = hc?.Subscheme.Elements.OfType<InputBlockDetectorElement>().Where(item => item.ReceptionChainElement == ReceptionChainElementType.InputDetectorState).ToList() 
                    ?? new List<InputBlockDetectorElement>();
            }
            var blocks = CZGConfig.BlockList.OfType<CzgSensorBlock2>().Where(x => x.IsWithSensor == true).OrderBy(x => x.Cassette.BusAddress).ThenBy(x => x.BlockAddress).ToList();
            // When the configuration does not support incorrect measurement sensors, or no block
            // has a sensor, every detector element is deleted and nothing else is done.
            if (!CZGConfig.IncorrectMeasSensorSupported() || !blocks.Any())
            {
                ibList.ForEach(DeleteElement);
                return;
            }
            InputBlockDetectorElement ibBuffer = ibList.FirstOrDefault();
            // Extra copies beyond the first are deleted, so the scheme never holds more than one
            // detector.
            if (ibList.Count > 1) ibList.ExceptByIndexes(0).ToList().ForEach(DeleteElement);
            bool created = false;
            if (ibBuffer == null)
            {
                // The height reserves one divider height per output, two per block; for example, 3
                // blocks give six times Features.ImosDividerHeight.
                var size = new Size(200, Features.ImosDividerHeight * blocks.Count * 2);
                ibBuffer = new InputBlockDetectorElement(new Point(50, 50), size) { ReceptionChainElement = ReceptionChainElementType.InputDetectorState };
                AddElement(ibBuffer, true);
                // After being added at (50, 50), the element is pushed down until it no longer
                // overlaps non-flex elements.
                MoveElementDownToFreePosition(ibBuffer, LogicScheme.Elements.Where(element => !element.IsFlex), true);
                created = true;
            }
            if (!afterLoading)
            {
                // Outputs whose block is no longer a sensor block are removed first, so the insert
                // indexes below line up with the remaining outputs.
                var dels = ibBuffer.Outputs.Where(conn => !blocks.Contains(conn.CzgTag)).ToList();
                dels.ForEach(c => ibBuffer.RemoveOutput(c));
                var addBlocks = blocks.Where(blk => !ibBuffer.Outputs.Select(conn => conn.CzgTag).Contains(blk)).ToList();
                addBlocks.ForEach((CzgSensorBlock2 blk) =>
                {
                    // Each block takes slots index*2 and index*2+1. For example, the block at
                    // index 2 gets the _rare output at bit 4 (number 5) and the _freq output at
                    // bit 5 (number 6).
                    int num = blocks.IndexOf(blk) * 2;
                    var conn = ibBuffer.InsertOutput(num, false);
                    conn.CzgTag = blk;
                    conn.BitNumber = num;
                    conn.InOutNumber = num + 1;
                    conn.InOutName = $"{blk.Name}_rare";
                    conn.ConnectorType = ConnectorType.Discrete;
                    conn.SignalType = SchemeSignalType.Plain;
                    conn.NotUsedInCompile = true;
                    num++;
                    conn = ibBuffer.InsertOutput(num, true);
                    conn.CzgTag = blk;
                    conn.BitNumber = num;
                    conn.InOutNumber = num + 1;
                    conn.InOutName = $"{blk.Name}_freq";
                    conn.ConnectorType = ConnectorType.Discrete;
                    conn.SignalType = SchemeSignalType.Plain;
                    conn.NotUsedInCompile = true;
                });

            }
            else
            {
                while (ibBuffer.Outputs.Count > blocks.Count * 2) ibBuffer.RemoveOutputAt(ibBuffer.Outputs.Count - 1);
                while (ibBuffer.Outputs.Count < blocks.Count * 2) ibBuffer.AddOutput("", -1, "", -1);
                // Outputs are reused by position, and their tags and names are overwritten to
                // match the sorted blocks.
                for (int i = 0; i < blocks.Count; i++)
                {
                    var n = i * 2;
                    var conn = ibBuffer.Outputs[n];
                    conn.CzgTag = blocks[i];
                    conn.BitNumber = n;
                    conn.InOutNumber = n + 1;
                    conn.InOutName = $"{blocks[i].Name}_rare";
                    conn.ConnectorType = ConnectorType.Discrete;
                    conn.SignalType = SchemeSignalType.Plain;
                    n++;
                    conn = ibBuffer.Outputs[n];
                    conn.CzgTag = blocks[i];
                    conn.BitNumber = n;
                    conn.InOutNumber = n + 1;
                    conn.InOutName = $"{blocks[i].Name}_freq";
                    conn.ConnectorType = ConnectorType.Discrete;
                    conn.SignalType = SchemeSignalType.Plain;
                }
            }
            // The cast is valid because every output was tagged with a block above. Sorting by the
            // tag's cassette and address, then renumbering, repairs any bit gaps left by removals
            // or insertions. For example, with blocks A and B, the numbering becomes A_rare 0,
            // A_freq 1, B_rare 2, B_freq 3.
            var outputs = ibBuffer.Outputs.OrderBy(x => ((CzgBlock2)x.CzgTag).Cassette.BusAddress).ThenBy(x => ((CzgBlock2)x.CzgTag).BlockAddress).ToList();
            outputs.ForEach(x => { x.BitNumber = outputs.IndexOf(x); x.InOutNumber = outputs.IndexOf(x) + 1; });
            // Connector positions and the element height are recomputed from the final output
            // count, then lines left attached to deleted outputs are dropped.
            ibBuffer.RelocateConnectors();
            ibBuffer.AutoResizeHeight();
            DeleteUnusedLines();
            // The OR keeps any earlier true value; only creating the element marks the scheme as
            // changed here.
            SchemeChanged |= created;
        }

        #endregion

        #region Синхронизация состояния диагностической матрицы
        /// <summary>
        /// Empty in this class; a derived view can override it to build a diagnostic buffer. The
        /// block handlers call it after every block change.
        /// </summary>
        public virtual void SyncBlockStateDiagBuffer() { }
        

        #endregion

        #region Синхронизация состояния доп. диагностики
        /// <summary>
        /// Empty in this class; a derived view can override it. updateBounds is not read here.
        /// </summary>
        public virtual void SyncBlockExtStateBuffer(bool updateBounds = false) { }
        #endregion

        #region Инфо

        #region Designer

        /// <summary>
        /// Disposes the designer component container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogicView2));
            this.SuspendLayout();
            // 
            // LogicView2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LogicView2";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        #endregion
    }
}
