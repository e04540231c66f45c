/*
 * Keeps the logic scheme diagram in step with the configuration model: it detaches the view's
 * handlers from the configuration's matrix, block, protect, logic element, switch, settings and
 * other collections, and reacts to matrix and block list changes by rebuilding the matching
 * diagram elements and buffers. Most handlers return at once while their collection reports
 * InBatchChanging. The BatchChangingComplete handlers then run the full set of Sync calls once, so
 * a batch of many edits causes one rebuild instead of one per edit. Matrix events drive SyncImos
 * and SyncSettlementCycleBuffer, and block list events drive SyncPrcList, the matrix output syncs
 * and the various buffer syncs.
 */
namespace Melrevio.CZGForms
{
    using System;
    using System.Windows.Forms;
    using System.Linq;
    using LogicEditor.Graph;
    using Crad.Windows.Forms.Actions;
    using LogicEditor.Graph.LogicElements;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CzgServices;
    using Melrevio.CZGLib.CZG2.Logic;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Protects;
    using Melrevio.CZGLib.CZG2.Measurings;
    using Melrevio.CZGLib.CZGConceptModel.Blocks;
    using Melrevio.CZGLib.CZGConceptModel;
    using System.Windows.Media;
    using Melrevio.CZGLib.CZG2.Switch;

    public partial class LogicView2 : LogicViewForm
    {
		/// <summary>
		/// Вызывается перед отписыванием от событий CZGConfig.
		/// </summary>
		protected override void OnUnwiringCzgEvents()
		{
            // With no configuration there is nothing to detach from, and every following line
            // would dereference a null CZGConfig.
            if (this.CZGConfig == null)
                return;
            (this.CZGConfig as CzgConfigBase).RestoredFromMemento -= new EventHandler<CzgEventArgs>(CZGConfig_RestoredFromMemento);
           // Each removal names the same handler method that was attached, because a delegate is
           // only removed when its target and method match; removing one that was never attached
           // does nothing.
           this.CZGConfig.Matrix.BatchChangingComplete -= new EventHandler<CzgEventArgs>(Matrix_BatchChangingComplete);
            this.CZGConfig.Matrix.ImosNameChanged -= new EventHandler<CzgObjectEventArgs<CzgImos2>>(Matrix_ImosNameChanged);
            this.CZGConfig.Matrix.ImosFSAddressChanged -= new EventHandler<ImosFSAddressChangedEventArgs>(Matrix_ImosFSAddressChanged);
            this.CZGConfig.Matrix.RowAdded -= new EventHandler<CzgElementEventArgs<CzgMatrixRow2>>(Matrix_RowAddedRemoved);
            this.CZGConfig.Matrix.RowRemoved -= new EventHandler<CzgElementEventArgs<CzgMatrixRow2>>(Matrix_RowAddedRemoved);
            this.CZGConfig.Matrix.RowMoved -= new EventHandler<CzgElementEventArgs<CzgMatrixRow2>>(Matrix_RowMoved);
            this.CZGConfig.BlockList.BlockBitNameChanged -= new EventHandler<CzgObjectEventArgs<CzgDigitalBlockCircuit>>(BlockList_BlockBitNameChanged);
            this.CZGConfig.BlockList.BatchChangingComplete -= new EventHandler<CzgEventArgs>(BlockList_BatchChangingComplete);
            this.CZGConfig.BlockList.ReceptCircuitListChanged -= new EventHandler(BlockList_ReceptCircuitListChanged);
            this.CZGConfig.BlockList.BlockAdded -= new EventHandler<CzgElementEventArgs<CzgBlock2>>(BlockList_BlockAdded);
            this.CZGConfig.BlockList.BlockRemoved -= new EventHandler<CzgElementEventArgs<CzgBlock2>>(BlockList_BlockRemoved);
            this.CZGConfig.BlockList.BlockNameChanged -= new EventHandler<CzgElementEventArgs<CzgBlock2>>(BlockList_BlockNameChanged);
            this.CZGConfig.BlockList.BlockAddressInTheBusChanged -= new EventHandler<CzgElementEventArgs<CzgBlock2>>(BlockList_BlockAddressChanged);
            this.CZGConfig.BlockList.BlockCassetteChanged -= new EventHandler<CzgElementEventArgs<CzgBlock2>>(BlockList_BlockCasseteChanged);
            this.CZGConfig.BlockList.SmvInputEnabledChanged -= BlockListOnSmvInputEnabledChanged;
            this.CZGConfig.BlockList.SmvInputDataSetChanged -= BlockList_SmvInputDataSetChanged;
            this.CZGConfig.BlockList.AddSvChanged -= BlockList_SmvAddChanged;
            this.CZGConfig.BlockList.DeleteSvChanged -= BlockList_SmvDeleteChanged;
            this.CZGConfig.BlockList.UpdateSvChanged -= BlockList_SmvUpdateChanged;
            this.CZGConfig.BlockList.NameChanged -= BlockList_NameChanged;
            // ESwitchKeyChanged has two handlers, one for the ECK buffer and one for the LCD ECK
            // buffer, so both must be removed.
            this.CZGConfig.BlockList.ESwitchKeyChanged -= UpdateESwitch;
            this.CZGConfig.BlockList.ESwitchKeyChanged -= UpdateLcdESwitch;
            this.CZGConfig.ProtectList.ProtectAdded -= new EventHandler<CzgElementEventArgs<CzgProtect2>>(ProtectList_ProtectAdded);
            this.CZGConfig.ProtectList.ProtectRemoved -= new EventHandler<CzgElementEventArgs<CzgProtect2>>(ProtectList_ProtectRemoved);
            this.CZGConfig.ProtectList.ProtectNameChanged -= new EventHandler<CzgElementEventArgs<CzgProtect2>>(ProtectList_ProtectNameChanged);
            this.CZGConfig.ProtectList.ProtectInputBindingChanged -= new EventHandler<CzgObjectEventArgs<CzgProtectInput2>>(ProtectList_ProtectInputBindingChanged);
            this.CZGConfig.ProtectList.ProtectOutputNameChanged -= new EventHandler<CzgObjectEventArgs<CzgProtectOutput2>>(ProtectList_ProtectOutputNameChanged);
            this.CZGConfig.ProtectList.ProtectOutputUsingChanged -= new EventHandler<CzgObjectEventArgs<CzgProtectOutput2>>(ProtectList_ProtectOutputUsingChanged);
            this.CZGConfig.ProtectList.ProtectsOrderChanged -= new EventHandler(ProtectList_ProtectsOrderChanged);
            this.CZGConfig.ProtectList.BatchChangingComplete -= new EventHandler<CzgEventArgs>(ProtectList_BatchChangingComplete);
            // LogicElements is a property of the view rather than of CZGConfig, so it is detached
            // here alongside the configuration's lists.
            this.LogicElements.BatchChangingComplete -= new EventHandler<CzgEventArgs>(LogicElements_BatchChangingComplete);
            this.LogicElements.ElementNameChanged -= new EventHandler<CzgElementEventArgs<ICzgElement>>(LogicElements_LogicElementFSNameChanged);
            this.LogicElements.LogicElementSettingValueChanged -= new EventHandler<CzgElementEventArgs<CzgLogicElement2>>(LogicElements_LogicElementSettingValueChanged);
            this.LogicElements.LogicElementTypeChanged -= new EventHandler<CzgElementEventArgs<CzgLogicElement2>>(LogicElements_LogicElementTypeChanged);
            this.CZGConfig.OffMatrix.BatchChangingComplete -= new EventHandler<CzgEventArgs>(OffMatrix_BatchChangingComplete);
            this.CZGConfig.OffMatrix.OffCircuitAdded -= new EventHandler<CzgOffCircuitEventArgs>(OffMatrix_OffCircuitAdded);
            this.CZGConfig.OffMatrix.OffCircuitRemoved -= new EventHandler<CzgOffCircuitEventArgs>(OffMatrix_OffCircuitRemoved);
            this.CZGConfig.OffMatrix.OffCircuitNameChanged -= new EventHandler<CzgOffCircuitEventArgs>(OffMatrix_OffCircuitNameChanged);
            this.CZGConfig.OffMatrix.OffCircuitShortNameChanged -= new EventHandler<CzgOffCircuitEventArgs>(OffMatrix_OffCircuitShortNameChanged);
            this.CZGConfig.MnemoSchemeElements.ElementNameChanged -= new EventHandler<CzgElementEventArgs<ICzgElement>>(MnemoSchemeElementsOnElementNameChanged);
            this.CZGConfig.MnemoSchemeElements.MnemoElementAdded -= new EventHandler<CzgElementEventArgs<Melrevio.CZGLib.CZG2.MnemoScheme.Elements.MnemoSchemeElement>>(MnemoSchemeElements_MnemoElementAdded);
               this.CZGConfig.MnemoSchemeElements.MnemoElementRemoved -= new EventHandler<CzgElementEventArgs<Melrevio.CZGLib.CZG2.MnemoScheme.Elements.MnemoSchemeElement>>(MnemoSchemeElements_MnemoElementRemoved);
            this.CZGConfig.SwitchList.ElementNameChanged -= new EventHandler<CzgElementEventArgs<ICzgElement>>(SwitchList_ElementNameChanged);
            this.CZGConfig.SwitchList.SwitchAdded -= SwitchList_SwitchAdded;
            this.CZGConfig.SwitchList.SwitchRemoved -= SwitchList_SwitchRemoved;
            this.CZGConfig.SwitchList.SwitchTablesChanged -= SwitchList_SwitchTablesChanged;
            // ProtectGroupList_ProtectGroupChanged serves the added, removed and element-renamed
            // events, so it is removed from each of the three.
            this.CZGConfig.ProtectGroupList.ProtectGroupAdded -= ProtectGroupList_ProtectGroupChanged;
            this.CZGConfig.ProtectGroupList.ProtectGroupRemoved -= ProtectGroupList_ProtectGroupChanged;
            this.CZGConfig.ProtectGroupList.ProtectGroupElementNameChanged -= ProtectGroupList_ProtectGroupChanged;
            this.CZGConfig.FlexLogicUsableChanged -= CzgConfigOnFlexLogicUsableChanged;

            // CalculatedMeasuringChanged is attached to the added, removed and changed events of
            // the calculated measuring list, and each subscription is removed separately.
            this.CZGConfig.CalculatedMeasuringList.CalculatedMeasuringAdded -= this.CalculatedMeasuringChanged;
            this.CZGConfig.CalculatedMeasuringList.CalculatedMeasuringRemoved -= this.CalculatedMeasuringChanged;
            this.CZGConfig.CalculatedMeasuringList.CalculatedMeasuringChanged -= this.CalculatedMeasuringChanged;
            this.CZGConfig.SettingSuiteList.SettingAdded -= SettingsGroupsListChanged;
            this.CZGConfig.SettingSuiteList.SettingRemoved -= SettingsGroupsListChanged;
            this.CZGConfig.SettingSuiteList.SettingChanged -= SettingsGroupsListChanged;
            this.CZGConfig.SettingSuiteList.ActiveSettingGroupChanged -= SettingSuiteListOnActiveSettingGroupChanged;
            this.CZGConfig.DspStates.DspStateSignalChanged -= DspStatesOnDspStateSignalChanged;
            this.CZGConfig.SSFStates.SsfStateSignalChanged -= SsfStatesOnSsfStateSignalChanged;
            this.CZGConfig.UpaskSettings.SettingsChanged -= UPASKSettingsChanged;
            // UPASKSettingsChanged listens on the settings object, on the receiver and transmitter
            // signal lists and on the batch event, so all four subscriptions are removed.
            this.CZGConfig.UpaskSettings.Receiver.Signals.SignalNameChangedEventHandler -= UPASKSettingsChanged;
            this.CZGConfig.UpaskSettings.Transmitter.Signals.SignalNameChangedEventHandler -= UPASKSettingsChanged;
            this.CZGConfig.UpaskSettings.BatchChangingComplete -= UPASKSettingsChanged;
            // ElementPropertiesChanged is an event of this view itself, not of the configuration.
            this.ElementPropertiesChanged -= LogicView2_OnElementPropertiesChanged;
            this.CZGConfig.SwitchControls.SwitchControlAdded -= OnSwitchCtrlAdded;
            this.CZGConfig.SwitchControls.SwitchControlRemoved -= OnSwitchCtrlRemoved;
            this.CZGConfig.SwitchControls.SwitchControlMoved -= OnSwitchCtrlMoved;
            this.CZGConfig.SwitchControls.SwitchControlNameChanged -= OnSwitchCtrlNameChanged;
            this.CZGConfig.SwitchControls.SwitchControlProtocolChanged -= OnSwitchCtrlProtocolChanged;
            this.CZGConfig.SwitchControls.SwitchControlSubTypeChanged -= OnSwitchCtrlSubTypeChanged;
            // The same handler, OnParametersLineAdded, is detached from both the lines-added and
            // the lines-removed events.
            this.CZGConfig.WaveFaultLocationParameters.ParametersLinesAdded -= OnParametersLineAdded;
            this.CZGConfig.WaveFaultLocationParameters.ParametersLinesRemoved -= OnParametersLineAdded;
            this.CZGConfig.Client.FunctionalityCodeEventHandler -= FunctionalityCodeChanged;
            this.CZGConfig.BlockStateDiagSignalList.BlockStateDiagSignalChanged -= this.BlockStateDiagSignalChanged;
            this.CZGConfig.BlockExtStateSignalList.BlockExtStateSignalChanged -= this.BlockExtStateSignalChanged;
            this.CZGConfig.BlockStateDiagSignalList.BatchChangingComplete -= this.BlockStateDiag_BatchChangingComplete;
            this.CZGConfig.BlockExtStateSignalList.BatchChangingComplete -= this.BlockExtStateSignal_BatchChangingComplete;
		}

		/// <summary>
		/// Runs once after a matrix batch ends and does the work the per-edit matrix handlers
		/// skipped during the batch: resyncs all IMOS inputs, then the flex IMOS inputs, then the
		/// settlement cycle buffer. Matrix.OnImosListChanged is called last, after the diagram is
		/// already in sync.
		/// </summary>
		private void Matrix_BatchChangingComplete(object sender, CzgEventArgs e)
		{
			this.SyncImos(true);
            // Flex IMOS inputs are only synced when the configuration uses flex logic.
            if (this.CZGConfig != null && this.CZGConfig.UseFlexLogic)
                this.SyncFlexImos(true);
            this.SyncSettlementCycleBuffer();
			this.CZGConfig.Matrix.OnImosListChanged();
		}

		/// <summary>
		/// Updates the single diagram connector tagged with the renamed IMOS instead of resyncing
		/// everything. Settlement cycle signals live as outputs of the reception chain element;
		/// other IMOS live as inputs of the flex or ordinary matrix input element. If no connector
		/// is found, the method returns early, and that also skips the bounds recomputation at the
		/// end.
		/// </summary>
		private void Matrix_ImosNameChanged(object sender, CzgObjectEventArgs<CzgImos2> e)
		{
            // During a matrix batch the rename is ignored, because Matrix_BatchChangingComplete
            // resyncs every IMOS afterwards.
            if (this.CZGConfig.Matrix.InBatchChanging)
				return;
            if (e.Element.IsSettlementCycleSignal)
            {
                // Takes the first ReceptionChain element whose type is ЭЦ. If there is none, the
                // ?. on the next line yields null and the method returns.
                var reciveENCChain = LogicScheme.Elements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.ЭЦ);
                var concreteConnector = reciveENCChain?.Outputs.FirstOrDefault(item => item.CzgTag == e.Element);
                if (concreteConnector == null) return;
                UpdateLogicImosPropertiesByCzgImos(concreteConnector, e.Element);
            }
            else
            {
                // IsFlex picks which matrix input element holds this IMOS. A null element is
                // handled by the ?. below.
                var elem = e.Element.IsFlex ? GetFlexMatrixInputs() : GetMatrixInputs();
                var concreteConnector = elem?.Inputs.FirstOrDefault(item => item.CzgTag == e.Element);
                if (concreteConnector == null) return;

                UpdateLogicImosPropertiesByCzgImos(concreteConnector, e.Element);
                // Resizes the matrix input element after its connector properties change; the
                // reception chain branch does not resize.
                elem.CorrectSize();
            }
            // Bounds are recomputed only outside a block list batch.
            if (!(this.CZGConfig.BlockList).InBatchChanging)
                this.RecomputeBoundsUsedByLogicSchemeElements();
		}

		/// <summary>
		/// Moves the new FS address onto the diagram connector tagged with this IMOS and then
		/// reconnects it. A matching matrix input is handled and the method returns. Only when none
		/// is found does it search the outputs of the CP signals element.
		/// </summary>
		private void Matrix_ImosFSAddressChanged(object sender, CzgObjectEventArgs<CzgImos2> e)
		{
            var matrixInputs = e.Element.IsFlex ? this.GetFlexMatrixInputs() : this.GetMatrixInputs();
            if (matrixInputs != null)
            {
                var logicInputImos = matrixInputs.Inputs.FirstOrDefault(item => item.CzgTag == e.Element);
                if (logicInputImos != null)
                {
                    // A flex input gets UpdateProperties with the new address while keeping its
                    // bit number, in/out name and in/out number; an ordinary input only has its
                    // Label replaced.
                    if (matrixInputs.IsFlex)
                        logicInputImos.UpdateProperties(e.Element.FSAddress, logicInputImos.BitNumber,
                            logicInputImos.InOutName, logicInputImos.InOutNumber, null);
                    else
                        logicInputImos.Label = e.Element.FSAddress;
                    // The connected output must be a BlockConnector or null, since the direct cast
                    // throws for any other connector type.
                    var ouputLinkWithCz =
                        (BlockConnector) logicInputImos.ConnectedOutputConnector();
                    // The existing wire is relabelled only if all three conditions hold. First, a
                    // source exists. Second, the source and the input are both flex or both
                    // ordinary, or the source is flex. Third, no LogicalElement output already
                    // carries the input's new label. Example: an ordinary input fed from a flex
                    // block keeps its wire. A flex input fed from an ordinary block fails the
                    // second test, so the input is instead relinked by label.
                    if (ouputLinkWithCz != null && (ouputLinkWithCz.Parent.IsFlex == logicInputImos.Parent.IsFlex ||
                                                    ouputLinkWithCz.Parent.IsFlex) && !this.Elements
                            .OfType<LogicalElement>().SelectMany(el => el.OutConnectors())
                            .Any(con => con.Label == logicInputImos.Label))
                        LogicScheme.SetConnectorLabel(ouputLinkWithCz, e.Element);
                    else
                        LogicScheme.LinkElementConnectorByLabel(logicInputImos, null);
                    // Returning here means the signals element below is searched only when no
                    // matrix input carries this IMOS.
                    return;
                }
            }
			// Fallback for IMOS shown as outputs of the CP signals element: the label becomes the
			// FS address and the connector is relinked by that label.
			var signal = this.GetSignalsFromCPElement();
            if (signal != null)
            {
                var logicInputSygnal = signal.Outputs.FirstOrDefault(item => item.CzgTag == e.Element);
                if (logicInputSygnal != null)
                {
                    logicInputSygnal.Label = e.Element.FSAddress;
                    LogicScheme.LinkElementConnectorByLabel(logicInputSygnal, null);
                }
            }
		}

		/// <summary>
		/// A change to whether an IMOS is transferred to logic only affects the settlement cycle
		/// buffer. It is skipped during a matrix batch because the batch handler rebuilds that
		/// buffer anyway.
		/// </summary>
		private void MatrixOnImosTransferToLogicChange(object sender, CzgElementEventArgs<CzgImos2> e)
		{
            if (this.CZGConfig.Matrix.InBatchChanging)
				return;
			this.SyncSettlementCycleBuffer();
		}

		/// <summary>
		/// Shared by the row-added and row-removed events. Both change the IMOS set, so the inputs
		/// are resynced before the settlement cycle buffer.
		/// </summary>
		private void Matrix_RowAddedRemoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
		{
            if (this.CZGConfig.Matrix.InBatchChanging)
				return;
			this.SyncImos(true);
			this.SyncSettlementCycleBuffer();
		}

		/// <summary>
		/// A moved row keeps the same IMOS but changes their order, and SyncImos is called with a
		/// second true argument, unlike the add and remove handler. This handler also tolerates a
		/// null configuration.
		/// </summary>
		private void Matrix_RowMoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
		{
            if (this.CZGConfig == null || this.CZGConfig.Matrix.InBatchChanging)
				return;
			this.SyncImos(true, true);
            this.SyncSettlementCycleBuffer();
		}

		/// <summary>
		/// Raised by the block list but guarded by the matrix batch flag. The ECK buffer ready bits
		/// are synced first, then the IMOS inputs, then the settlement cycle buffer.
		/// </summary>
		private void UpdateESwitch(object sender, ESwitchChangedEventArgs eSwitchChangedEventArgs)
		{
            if (this.CZGConfig.Matrix.InBatchChanging)
				return;

			this.SyncEckBufferReadyBits();
			this.SyncImos(true, true);
			this.SyncSettlementCycleBuffer();
		}

		/// <summary>
		/// Second handler on the same ESwitch key event, touching only the LCD ECK ready bits and
		/// likewise skipped during a matrix batch.
		/// </summary>
		private void UpdateLcdESwitch(object sender, ESwitchChangedEventArgs eSwitchChangedEventArgs)
		{
            if (this.CZGConfig.Matrix.InBatchChanging)
				return;

			this.SyncLcdEckBufferReadyBits();
		}

		/// <summary>
		/// A renamed digital block bit only needs the PRC list refreshed, and not during a block
		/// list batch, since BlockList_BatchChangingComplete calls SyncPrcList.
		/// </summary>
		private void BlockList_BlockBitNameChanged(object sender, CzgObjectEventArgs<CzgDigitalBlockCircuit> e)
		{
            if ((this.CZGConfig.BlockList).InBatchChanging)
				return;
			this.SyncPrcList();
		}

		/// <summary>
		/// A block list name change refreshes the PRC list, with the same batch guard.
		/// </summary>
		private void BlockList_NameChanged(object sender, CzgEventArgs e)
		{
            if ((this.CZGConfig.BlockList).InBatchChanging)
				return;
			this.SyncPrcList();
		}

		/// <summary>
		/// Runs once after a block list batch and redoes every block-dependent part of the diagram:
		/// PRC list, virtual buffer ready bits, matrix outputs (flex outputs only with flex logic),
		/// SV, UPASK, interface, ECK, validity detector and block state buffers. It is virtual, so
		/// a derived view can add to or change this sequence.
		/// </summary>
		protected virtual void BlockList_BatchChangingComplete(object sender, CzgEventArgs e)
		{
			this.SyncPrcList();
			this.SyncVirtualBufferReadyBits();
            this.SyncMatrixOutputs();
			if (this.CZGConfig.UseFlexLogic)
				this.SyncFlexMatrixOutputs();
			this.SyncSmvInputPropertiesBuffer();
            this.SyncCpuSvInputPropertiesBuffer();
			this.SyncUpaskBuffer();
			this.SyncFirstLineInterfaceBuffer();
			this.SyncSecondLineInterfaceBuffer();
			this.SyncEckBufferReadyBits();
			this.SyncLcdEckBufferReadyBits();
			this.SyncValidityDetectorStateBuffer();
		    this.SyncBlockStateDiagBuffer();
		    this.SyncBlockExtStateBuffer();
		}

		/// <summary>
		/// A change to the reception circuit list refreshes the PRC list outside a block list
		/// batch.
		/// </summary>
		private void BlockList_ReceptCircuitListChanged(object sender, EventArgs e)
		{
            if ((this.CZGConfig.BlockList).InBatchChanging)
				return;
			this.SyncPrcList();
		}

		/// <summary>
		/// A renamed block only changes the virtual buffer ready bits. Unlike the other block
		/// handlers, this one has no batch guard and runs on every rename.
		/// </summary>
		private void BlockList_BlockNameChanged(object sender, CzgElementEventArgs<CzgBlock2> e)
		{
			this.SyncVirtualBufferReadyBits();
		}

		/// <summary>
		/// A changed bus address affects the validity detector state buffer and the matrix outputs;
		/// flex matrix outputs are resynced only when the configuration uses flex logic. It is
		/// virtual and has no batch guard.
		/// </summary>
		protected virtual void BlockList_BlockAddressChanged(object sender, CzgElementEventArgs<CzgBlock2> e)
		{
			this.SyncValidityDetectorStateBuffer();
            this.SyncMatrixOutputs();
            if (this.CZGConfig.UseFlexLogic)
                this.SyncFlexMatrixOutputs();
		}
    }
}
