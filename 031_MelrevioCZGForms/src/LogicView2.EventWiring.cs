/*
 * Connects this logic view to change events from the CZG configuration model and from the view's
 * own logic-element collection, and sends each event to one or more resync methods of the view.
 * Most handlers ignore their arguments and rebuild a buffer. Several handlers do nothing while
 * their source list reports a batch change in progress, and the matching BatchChangingComplete
 * handler then does the same work, so a batch leads to one resync instead of one per item. A
 * canvas mouse-up also re-applies protect-group sync to the logic elements that are bound to model
 * objects.
 */
using System;
using System.Linq;
using Melrevio.ARMLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.TWFL;
using Melrevio.CZGLib.CZG2.UPASK;
using LogicEditor;
using LogicEditor.Properties;
using LogicEditor.Graph.LogicElements;
using Crad.Windows.Forms.Actions;
using System.Windows.Forms;

namespace Melrevio.CZGForms
{
	public partial class LogicView2 : LogicViewForm
	{
		/// <summary>
		/// Runs the base mouse-up handling first, so the protect-group sync below sees the elements
		/// as the base call leaves them.
		/// </summary>
		protected override void AfterCanvasMouseUp()
		{
			base.AfterCanvasMouseUp();
			// An element is kept if it has a CzgLogicalElement, is a UserLogicalElement, or is a
			// FunctionalBlockElement whose FunctionalBlock is set. For any other type the as-cast
			// yields null, so ?. gives null and that test is false; a FunctionalBlockElement with
			// a null FunctionalBlock and no CzgLogicalElement is dropped.
			var items = this.GetAllElementsOfType<LogicalElement>()
				.Where(x => x.CzgLogicalElement != null || (x is UserLogicalElement) || (x as FunctionalBlockElement)?.FunctionalBlock != null)
				.ToList();
			// ToList takes a snapshot of the filtered elements, so the protect-group sync receives
			// a fixed list and the query is not re-run during it.
			this.SyncElementsProtectGroup(items);
		}

		/// <summary>
		/// Attaches every handler with +=. Calling this again for the same configuration attaches
		/// each handler a second time, and it would then run twice per event.
		/// </summary>
		protected override void OnWiringCzgEvents()
		{
			// Every subscription below reads members of CZGConfig, so a missing configuration
			// skips all wiring instead of throwing.
			if (CZGConfig == null)
				return;

			CZGConfig.RestoredFromMemento += CZGConfig_RestoredFromMemento;

			CZGConfig.Matrix.BatchChangingComplete += Matrix_BatchChangingComplete;
			CZGConfig.Matrix.ImosNameChanged += Matrix_ImosNameChanged;
			CZGConfig.Matrix.ImosFSAddressChanged += Matrix_ImosFSAddressChanged;
			// Row addition and row removal share one handler.
			CZGConfig.Matrix.RowAdded += Matrix_RowAddedRemoved;
			CZGConfig.Matrix.RowRemoved += Matrix_RowAddedRemoved;
			CZGConfig.Matrix.RowMoved += Matrix_RowMoved;
			CZGConfig.Matrix.ImosTransferToLogicChange += MatrixOnImosTransferToLogicChange;

			CZGConfig.BlockList.BlockBitNameChanged += BlockList_BlockBitNameChanged;
            CZGConfig.BlockList.BatchChangingComplete += this.BlockList_BatchChangingComplete;
            CZGConfig.BlockList.ReceptCircuitListChanged += BlockList_ReceptCircuitListChanged;
			CZGConfig.BlockList.BlockAdded += BlockList_BlockAdded;
            CZGConfig.BlockList.BlockRemoved += BlockList_BlockRemoved;
            CZGConfig.BlockList.BlockNameChanged += BlockList_BlockNameChanged;
            CZGConfig.BlockList.BlockAddressInTheBusChanged += BlockList_BlockAddressChanged;
			CZGConfig.BlockList.BlockCassetteChanged += BlockList_BlockCasseteChanged;
            CZGConfig.BlockList.SmvInputEnabledChanged += BlockListOnSmvInputEnabledChanged;
            CZGConfig.BlockList.SmvInputDataSetChanged += BlockList_SmvInputDataSetChanged;
            CZGConfig.BlockList.AddSvChanged += BlockList_SmvAddChanged;
            CZGConfig.BlockList.DeleteSvChanged += BlockList_SmvDeleteChanged;
            CZGConfig.BlockList.UpdateSvChanged += BlockList_SmvUpdateChanged;
            CZGConfig.BlockList.CpuSvInputDataSetChanged += this.BlockList_CpuSvInputDataSetChanged;

            CZGConfig.BlockList.NameChanged += BlockList_NameChanged;
            // Two handlers subscribe to ESwitchKeyChanged, and a multicast event calls them in
            // this order: UpdateESwitch, then UpdateLcdESwitch.
            CZGConfig.BlockList.ESwitchKeyChanged += this.UpdateESwitch;
            CZGConfig.BlockList.ESwitchKeyChanged += this.UpdateLcdESwitch;

            CZGConfig.ProtectList.ProtectAdded += ProtectList_ProtectAdded;
			CZGConfig.ProtectList.ProtectRemoved += ProtectList_ProtectRemoved;
			CZGConfig.ProtectList.ProtectNameChanged += ProtectList_ProtectNameChanged;

			CZGConfig.ProtectList.ProtectInputBindingChanged += ProtectList_ProtectInputBindingChanged;

			CZGConfig.ProtectList.ProtectOutputNameChanged += ProtectList_ProtectOutputNameChanged;
			CZGConfig.ProtectList.ProtectOutputUsingChanged += ProtectList_ProtectOutputUsingChanged;

			CZGConfig.ProtectList.ProtectsOrderChanged += ProtectList_ProtectsOrderChanged;

			CZGConfig.ProtectList.BatchChangingComplete += ProtectList_BatchChangingComplete;

			// These events come from the view's own LogicElements collection rather than from
			// CZGConfig.
			LogicElements.BatchChangingComplete += LogicElements_BatchChangingComplete;
			LogicElements.ElementNameChanged += LogicElements_LogicElementFSNameChanged;
			LogicElements.LogicElementSettingValueChanged += LogicElements_LogicElementSettingValueChanged;
			LogicElements.LogicElementTypeChanged += LogicElements_LogicElementTypeChanged;

			CZGConfig.OffMatrix.BatchChangingComplete += OffMatrix_BatchChangingComplete;
			CZGConfig.OffMatrix.OffCircuitAdded += OffMatrix_OffCircuitAdded;
			CZGConfig.OffMatrix.OffCircuitRemoved += OffMatrix_OffCircuitRemoved;
			CZGConfig.OffMatrix.OffCircuitNameChanged += OffMatrix_OffCircuitNameChanged;
			CZGConfig.OffMatrix.OffCircuitShortNameChanged += OffMatrix_OffCircuitShortNameChanged;

			CZGConfig.MnemoSchemeElements.ElementNameChanged += MnemoSchemeElementsOnElementNameChanged;
			CZGConfig.MnemoSchemeElements.MnemoElementAdded += MnemoSchemeElements_MnemoElementAdded;
			CZGConfig.MnemoSchemeElements.MnemoElementRemoved += MnemoSchemeElements_MnemoElementRemoved;

			CZGConfig.SwitchList.ElementNameChanged += SwitchList_ElementNameChanged;
			CZGConfig.SwitchList.SwitchAdded += SwitchList_SwitchAdded;
			CZGConfig.SwitchList.SwitchRemoved += SwitchList_SwitchRemoved;
			CZGConfig.SwitchList.SwitchTablesChanged += SwitchList_SwitchTablesChanged;

			// Added, removed and renamed protect groups all go to one handler.
			CZGConfig.ProtectGroupList.ProtectGroupAdded += this.ProtectGroupList_ProtectGroupChanged;
			CZGConfig.ProtectGroupList.ProtectGroupRemoved += this.ProtectGroupList_ProtectGroupChanged;
			CZGConfig.ProtectGroupList.ProtectGroupElementNameChanged += this.ProtectGroupList_ProtectGroupChanged;

			CZGConfig.FlexLogicUsableChanged += CzgConfigOnFlexLogicUsableChanged;

			// Adding, removing or changing a calculated measuring goes to the same resync. The
			// three setting-suite list events below also share one handler.
			CZGConfig.CalculatedMeasuringList.CalculatedMeasuringAdded += this.CalculatedMeasuringChanged;
			CZGConfig.CalculatedMeasuringList.CalculatedMeasuringRemoved += this.CalculatedMeasuringChanged;
			CZGConfig.CalculatedMeasuringList.CalculatedMeasuringChanged += this.CalculatedMeasuringChanged;
			CZGConfig.SettingSuiteList.SettingAdded += this.SettingsGroupsListChanged;
			CZGConfig.SettingSuiteList.SettingRemoved += this.SettingsGroupsListChanged;
			CZGConfig.SettingSuiteList.SettingChanged += this.SettingsGroupsListChanged;
			CZGConfig.SettingSuiteList.ActiveSettingGroupChanged += this.SettingSuiteListOnActiveSettingGroupChanged;

			CZGConfig.DspStates.DspStateSignalChanged += DspStatesOnDspStateSignalChanged;
			CZGConfig.SSFStates.SsfStateSignalChanged += SsfStatesOnSsfStateSignalChanged;

			// Four UPASK events share one handler: general settings, receiver signal renames,
			// transmitter signal renames and batch completion.
			CZGConfig.UpaskSettings.SettingsChanged += this.UPASKSettingsChanged;
			CZGConfig.UpaskSettings.Receiver.Signals.SignalNameChangedEventHandler += this.UPASKSettingsChanged;
			CZGConfig.UpaskSettings.Transmitter.Signals.SignalNameChangedEventHandler += this.UPASKSettingsChanged;
			CZGConfig.UpaskSettings.BatchChangingComplete += this.UPASKSettingsChanged;

			// Subscribes to an event on the view itself, so property edits on scheme elements also
			// trigger a bounds recompute.
			this.ElementPropertiesChanged += LogicView2_OnElementPropertiesChanged;

            CZGConfig.SwitchControls.SwitchControlAdded += this.OnSwitchCtrlAdded;
            CZGConfig.SwitchControls.SwitchControlRemoved += this.OnSwitchCtrlRemoved;
            CZGConfig.SwitchControls.SwitchControlMoved += this.OnSwitchCtrlMoved;
            CZGConfig.SwitchControls.SwitchControlNameChanged += this.OnSwitchCtrlNameChanged;
			CZGConfig.SwitchControls.SwitchControlProtocolChanged += this.OnSwitchCtrlProtocolChanged;
			CZGConfig.SwitchControls.SwitchControlSubTypeChanged += this.OnSwitchCtrlSubTypeChanged;

			CZGConfig.WaveFaultLocationParameters.ParametersLinesAdded += this.OnParametersLineAdded;
			// Removal of parameter lines uses the same handler as addition. That handler only
			// resyncs signals, so it does the same work for both events.
			CZGConfig.WaveFaultLocationParameters.ParametersLinesRemoved += this.OnParametersLineAdded;
			CZGConfig.Client.FunctionalityCodeEventHandler += this.FunctionalityCodeChanged;

		    CZGConfig.BlockStateDiagSignalList.BlockStateDiagSignalChanged += this.BlockStateDiagSignalChanged;
		    CZGConfig.BlockStateDiagSignalList.BatchChangingComplete += this.BlockStateDiag_BatchChangingComplete;
		    CZGConfig.BlockExtStateSignalList.BatchChangingComplete += this.BlockExtStateSignal_BatchChangingComplete;
		    CZGConfig.BlockExtStateSignalList.BlockExtStateSignalChanged += this.BlockExtStateSignalChanged;
		}

		/// <summary>
		/// Does nothing while LogicElements is in a batch change. Otherwise it resyncs the ordinary
		/// logic elements first and the flex-logic elements after them.
		/// </summary>
		private void SettingSuiteListOnActiveSettingGroupChanged(object sender, EventArgs e)
		{
			if (LogicElements.InBatchChanging)
				return;

			this.SyncLogicElements();
			this.SyncFlexLogicElements();
		}

        /// <summary>
        /// Switch-control add, remove, move, rename, protocol change and subtype change each
        /// rebuild the switching-devices buffer. None of these handlers uses the element in the
        /// event args.
        /// </summary>
        private void OnSwitchCtrlAdded(object sender, CzgElementEventArgs<CzgSwitchControl> e)
        {
            this.SyncSwitchingDevicesBuffer();
        }

        private void OnSwitchCtrlRemoved(object sender, CzgElementEventArgs<CzgSwitchControl> e)
        {
            this.SyncSwitchingDevicesBuffer();
        }

        private void OnSwitchCtrlMoved(object sender, CzgElementEventArgs<CzgSwitchControl> e)
        {
			this.SyncSwitchingDevicesBuffer();
        }

		private void OnSwitchCtrlSubTypeChanged(object sender, CzgElementEventArgs<CzgSwitchControl> e)
		{
			this.SyncSwitchingDevicesBuffer();
		}

		private void OnSwitchCtrlProtocolChanged(object sender, CzgElementEventArgs<CzgSwitchControl> e)
		{
			this.SyncSwitchingDevicesBuffer();
		}

		private void OnSwitchCtrlNameChanged(object sender, CzgElementEventArgs<CzgSwitchControl> e)
        {
			this.SyncSwitchingDevicesBuffer();
        }

		private void LogicView2_OnElementPropertiesChanged(LogicSchemeEditor logicScheme, LogicSchemeObject element)
		{
			this.RecomputeBoundsUsedByLogicSchemeElements();
		}

		/// <summary>
		/// Both SMV input events call the same buffer sync with the argument false.
		/// </summary>
		private void BlockList_SmvInputDataSetChanged(object sender, EventArgs e)
		{
			this.SyncSmvInputPropertiesBuffer(false);
		}

        private void BlockListOnSmvInputEnabledChanged(object sender, EventArgs eventArgs)
		{
            this.SyncSmvInputPropertiesBuffer(false);
		}

        /// <summary>
        /// SV add, delete and update each map to their own buffer operation, not to a full resync.
        /// </summary>
        private void BlockList_SmvAddChanged(object sender, EventArgs e)
        {
            this.AddSvOutPropertiesBuffer();
        }

        private void BlockList_SmvDeleteChanged(object sender, EventArgs e)
        {
            this.DeleteSvOutPropertiesBuffer();
        }

        private void BlockList_SmvUpdateChanged(object sender, EventArgs e)
        {
            this.UpdateSvOutPropertiesBuffer();
        }

		private void BlockList_CpuSvInputDataSetChanged(object sender, EventArgs e)
		{
			this.SyncCpuSvInputPropertiesBuffer();
		}

		/// <summary>
		/// The SSF and DSP state-signal handlers ignore which signal changed and resync their whole
		/// buffer.
		/// </summary>
		private void SsfStatesOnSsfStateSignalChanged(object sender, CzgElementEventArgs<CzgSSFStateSignal> czgElementEventArgs)
		{
			SyncSsfStatesBuffer();
		}

		private void DspStatesOnDspStateSignalChanged(object sender, CzgElementEventArgs<CzgDspStateSignal> czgElementEventArgs)
		{
			SyncDspStatesBuffer();
		}

		private void CalculatedMeasuringChanged(object sender, CzgElementEventArgs<CalculatedMeasuring> e)
		{
			this.SyncCalculationResultBuffer(false);
		}

		/// <summary>
		/// After the setting-groups buffer is rebuilt, the bounds used by scheme elements are
		/// recomputed, because a change to a setting group can affect them.
		/// </summary>
		private void SettingsGroupsListChanged(object sender, CzgElementEventArgs<CZGSettingSuite> e)
		{
			this.SyncSettingGroupsBuffer();
			this.RecomputeBoundsUsedByLogicSchemeElements();
		}
		/// <summary>
		/// Returns early during an UPASK batch. BatchChangingComplete is also routed to this
		/// method, so the resync happens when that event fires, provided InBatchChanging is false
		/// at that point. The analog and digital transceiver buffers are synced in that order.
		/// </summary>
		private void UPASKSettingsChanged(object sender, EventArgs e)
		{
			if (this.CZGConfig.UpaskSettings.InBatchChanging)
				return;
			this.SyncTrancieverBuffer();
			this.SyncTrancieverDigitalBuffer();
		}

		/// <summary>
		/// The argument true is passed whenever the flex-logic usable flag changes.
		/// </summary>
		private void CzgConfigOnFlexLogicUsableChanged(object sender, EventArgs eventArgs)
		{
			this.SyncFlexLogic(true);
		}

		private void OnParametersLineAdded(object sender, CzgElementEventArgs<ParametersLinesModel> e)
		{
			this.SyncSignalsRasOmp();
		}

		/// <summary>
		/// A change to the client's functionality code and a change to the parameter lines both
		/// lead to the same signal resync.
		/// </summary>
		private void FunctionalityCodeChanged(object sender, EventArgs args)
		{
			this.SyncSignalsRasOmp();
		}

		/// <summary>
		/// Single-signal changes are ignored while the list is in a batch change, and the
		/// batch-complete handler below does the same work once. The buffer is resynced before
		/// SyncImos, which is called with both the matrix and state flags set.
		/// </summary>
		private void BlockStateDiagSignalChanged(object sender, CzgElementEventArgs<CzgBlockStateDiagSignal> item)
		{
			if (!this.CZGConfig.BlockStateDiagSignalList.InBatchChanging)
			{
				this.SyncBlockStateDiagBuffer();
				this.SyncImos(syncImosWithMatrix: true, syncImosState: true);
			}
		}

		/// <summary>
		/// Works like the diagnostic-signal handler, but for the external-state list. The buffer
		/// sync receives false.
		/// </summary>
		private void BlockExtStateSignalChanged(object sender, CzgElementEventArgs<CzgBlockExtStateSignal> item)
		{
			if (!this.CZGConfig.BlockExtStateSignalList.InBatchChanging)
			{
				this.SyncBlockExtStateBuffer(false);
				this.SyncImos(syncImosWithMatrix: true, syncImosState: true);
			}
		}

		/// <summary>
		/// This is the single resync after a diagnostic-signal batch ends. It matches the non-batch
		/// path of the per-item handler, and it runs with no InBatchChanging check.
		/// </summary>
		private void BlockStateDiag_BatchChangingComplete(object sender, CzgEventArgs e)
		{
			this.SyncBlockStateDiagBuffer();
			this.SyncImos(syncImosWithMatrix: true, syncImosState: true);
		}

		/// <summary>
		/// This is the single resync after an external-state batch ends, with the same calls in the
		/// same order as the per-item handler.
		/// </summary>
		private void BlockExtStateSignal_BatchChangingComplete(object sender, CzgEventArgs e)
		{
			this.SyncBlockExtStateBuffer(false);
			this.SyncImos(syncImosWithMatrix: true, syncImosState: true);
		}
    }
}
