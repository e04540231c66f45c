/*
 * Keeps a configuration's matrix rows for the digital line interfaces in step with the
 * line-interface block and its per-interface settings. The component owns a list of line-interface
 * settings and a matrix-command list, and listens to the owner's block list. When a line-interface
 * block is added or removed, it subscribes to or drops that block's signal-count event and
 * resynchronizes through UpdateSignals; removal also resets settings. UpdateSignals inserts
 * service, receiver and transmitter rows per interface, trims rows beyond the block's count,
 * prunes user commands and raises SettingsChanged. CheckDdmFunctionSignals rebuilds only the
 * service rows, and both methods bracket matrix edits in BeginBatchChanging/EndBatchChanging.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    /// <summary>
    /// Event fields below are marked NonSerialized so that serializing this component does not try
    /// to serialize its subscribers.
    /// </summary>
    [Serializable]
    public class UpaskDigitalInterfaceSettings : CzgComponent2
    {
        public const string RxComponentName = "DigitalInterfaceUnit_RX_Cmd";
        public const string TxComponentName = "DigitalInterfaceUnit_TX_Cmd";

        /// <summary>
        /// Reports the receiver name even though a transmitter name is also defined.
        /// </summary>
        public override string ComponentName
        {
            get { return RxComponentName; }
        }

        #region Constants

        /// <summary>
        /// Read by the constructor to decide how many LineInterfaceSettings entries to create;
        /// field initializers run before the constructor body, so the value 2 yields interfaces
        /// with indices 0 and 1.
        /// </summary>
        public int LineInterfaceCount = 2;
        public int MaxCountCommand = 96;

        public int SfpModuleCount = 5;
        public int MaxPartCount = 6;
        public int SfpElementsGroupCount = 6;

        #endregion

        #region Variables

        public int LoopTestTime = 31;
        public LineInterfaceSettingsList LineInterfaces;

        public LineInterfaceMatrixCommands MatrixCommand;

        /// <summary>
        /// Тип выбранной функции
        /// </summary>
        public UPASKFunction Function;

        #endregion

        #region Ctor

        /// <summary>
        /// Registers both child collections, creates one settings entry per line interface, then
        /// subscribes to the owner's block list so that later line-interface blocks drive signal
        /// synchronization.
        /// </summary>
        public UpaskDigitalInterfaceSettings(CzgConfig2 owner)
            : base(owner)
        {
            // The assignments inside the call both set the fields and pass the new objects to
            // RegisterChildEntities.
            RegisterChildEntities(
                LineInterfaces = new LineInterfaceSettingsList(owner),
                MatrixCommand = new LineInterfaceMatrixCommands(owner)
                );

            for (var i = 0; i < LineInterfaceCount; i++) LineInterfaces.Add(new LineInterfaceSettings(owner, i));

            var withBlockList = owner.BlockList;
            withBlockList.BlockAdded += BlockAdded;
            withBlockList.BlockRemoved += BlockRemoved;
        }

        #endregion

        #region Events

        /// <summary>
        /// Handlers are invoked with a null sender and null arguments by OnFunctionChanged.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler FunctionChanged;

        public void OnFunctionChanged()
        {
            if (FunctionChanged != null) FunctionChanged(null, null);
        }

        /// <summary>
        /// Ignores any block that is not a line-interface block; otherwise subscribes to its
        /// signal-count changes and immediately runs one synchronization so the matrix matches the
        /// new block's count.
        /// </summary>
        public void BlockAdded(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            var withUPASKBlock = (object) e.Element as CzgLineInterfaceBlock;
            if (withUPASKBlock == null)
                return;
            withUPASKBlock.SignalsCountChanged += OnSignalsCountChanged;
            OnSignalsCountChanged(withUPASKBlock, null);

        }
        /// <summary>
        /// Detaches from the removed line-interface block, resynchronizes the matrix, then resets
        /// user commands, time slots and SFP parameters and notifies SettingsChanged subscribers.
        /// </summary>
        public void BlockRemoved(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            var withUPASKBlock = (object) e.Element as CzgLineInterfaceBlock;
            if (withUPASKBlock == null)
                return;
            withUPASKBlock.SignalsCountChanged -= OnSignalsCountChanged;
            OnSignalsCountChanged(withUPASKBlock, null);

            ClearSettings();
            OnSettingChanged();

        }
        /// <summary>
        /// Raised with a null sender and null arguments; UpdateSignals fires it once after
        /// processing every interface.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler SettingsChanged;

        public void OnSettingChanged()
        {
            if (SettingsChanged != null) SettingsChanged(null ,null );
        }

        #endregion

        #region Services
        /// <summary>
        /// Fallback insertion position for new rows: the index of the first row holding a logical
        /// discrete signal, or, when none exists, the count of non-flex rows that are CP signals.
        /// </summary>
        public int LogicalSignalIndex => Owner.Matrix.ImosList.FirstOrDefault(x => x.DiscreteSignal is CzgLogicalDiscreteSignal)?.Index ??
                                         Owner.Matrix.ImosList.Count(n => !n.IsFlex && n.IsCPSignal);
        /// <summary>
        /// Проверить сигналы для функции Локализация неисправностей
        /// </summary>
        public void CheckDdmFunctionSignals()
        {
            // The matrix edits below need the CzgConfig2 view of the configuration; any other
            // configuration type leaves the matrix untouched.
            var withConfig = CzgConfig as CzgConfig2;
            if (withConfig == null)
                return;
            // A deferred query, so each later enumeration sees the matrix as it is after earlier
            // removals and insertions.
            var imosList = withConfig.Matrix.ImosList.Where(i => !i.IsFlex);
            var withMatrix = withConfig.Matrix;
            withMatrix.BeginBatchChanging();

            try
            {
                foreach (var lineInterface in withConfig.UpaskInterfaceSettings.LineInterfaces)
                {
                    var isFirstInterface = lineInterface.Index == 0;


                    // Existing non-flex rows whose line-interface signal belongs to this
                    // interface; materialized so the list stays fixed while rows are removed.
                    var ddmSignals = imosList.Where(
                        x =>
                            {
                                var res = x.DiscreteSignal as CzgLineInterfaceSignal;
                                return res != null && res.LineInterface == lineInterface.Index;
                            }).ToList();
                    var sfpModuleEnabled = lineInterface.SfpModuleParams.DDMInOutFunctionEnabled;
                    // Service signals flagged EnabledOnlySFPModule are kept only when the
                    // interface's DDM in/out function is enabled, so toggling that flag changes
                    // the expected row count.
                    var serviceSignals =
                        (isFirstInterface
                            ? withConfig.LZGConfig.LineInterfaceBlock.FirstLineInterfaceServiceSignals
                            : withConfig.LZGConfig.LineInterfaceBlock.SecondLineInterfaceServiceSignals).Where(
                                s => !s.EnabledOnlySFPModule || sfpModuleEnabled);

                    var count = ddmSignals.Count;
                    // When the row count already matches the filtered service list, the rows are
                    // left as they are; otherwise all of them are removed and rebuilt.
                    if (count == serviceSignals.Count())
                        continue;

                    //Удаляем несоотвествующее сигналы
                    ddmSignals.Each(x => withConfig.Matrix.RemoveRowAt(x.Index));
                    count = 0;

                    var disType = isFirstInterface
                        ? CzgDiscreteSignalType.LineIface1UpaskSignal
                        : CzgDiscreteSignalType.LineIface2UpaskSignal;
                    var fIndex = 1;

                    // New rows go where the first row of this interface's service type starts;
                    // with none left, they go at LogicalSignalIndex.
                    var startIndex = CzgDiscreteSignal.GetListStartedByType(imosList, disType).FirstOrDefault()?.Index ??
                                     LogicalSignalIndex;
                    foreach (var serviceSignal in serviceSignals)
                    {
                        var imosRow = withConfig.Matrix.InsertRow(startIndex++, false).Imos;
                        imosRow.Name = serviceSignal.SignalName;
                        imosRow.DiscreteSignal = isFirstInterface
                            ? new CzgLineInterface1DiscreteSignal(serviceSignal)
                            : (CzgDiscreteSignal) new CzgLineInterface2DiscreteSignal(serviceSignal);

                        // Appends the 1-based position within the filtered list to the signal's
                        // address, e.g. the third inserted row gets its address followed by 3.
                        imosRow.FSAddress = serviceSignal.FsAddress + fIndex++;
                    }

                    // Stores the filtered service list the rows were built from.
                    lineInterface.GeneralParams.LineInterfaceSignals = serviceSignals.ToList();
                }
            }
            finally
            {
                // Runs even if an insertion throws, so the batch started above is always closed.
                withConfig.Matrix.EndBatchChanging();
            }
        }

        /// <summary>
        /// Обновление сигналов
        /// </summary>
        public void UpdateSignals()
        {
            var withConfig = CzgConfig as CzgConfig2;
            var withBlock = withConfig?.BlockList.LineInterfaceBlock;
            // A null configuration makes the null-conditional comparison true, so it also returns
            // here, as does a configuration not in Work state, without DIU support or without a
            // line-interface block.
            if (withConfig?.ConfigState != CzgConfigState.Work || !withConfig.DIUSupported() || withBlock == null)
                return;
            // Target number of receiver/transmitter signal pairs per interface, taken from the
            // block.
            var signalCount = withBlock.SignalsCount;
            var imosList = withConfig.Matrix.ImosList.Where(i => !i.IsFlex);
            var withMatrix = withConfig.Matrix;
            withMatrix.BeginBatchChanging();


            try
            {
                // True when the matrix has no receiver line-interface rows at all; when true,
                // every signal gets a receiver row below, not just new ones.
                var interfaceCreated = !withConfig.Matrix.ImosList.Any(r => r.DiscreteSignal is CzgReceiverLineInterfaceSignal);
                // The same test for transmitter rows, which decides whether every signal gets a
                // transmitter row.
                var matrixChanged = !withConfig.Matrix.ImosList.Any(r => r.DiscreteSignal is CzgTransmitterLineInterfaceSignal);
                var initialInterfaceCreated = interfaceCreated;
                var initialMatrixChanged = matrixChanged;


                foreach (var lineInterface in LineInterfaces)
                {
                    var isFirstInterface = lineInterface.Index == 0;
                    // Both flags are reset from the matrix-wide values for each interface, because
                    // the insertion of service rows below sets them to true for the current
                    // interface only.
                    interfaceCreated = initialInterfaceCreated;
                    matrixChanged = initialMatrixChanged;
                    
                    var signals = lineInterface.GeneralParams.Signals;

                    var searchDisTypeMain = isFirstInterface
                        ? CzgDiscreteSignalType.LineIface1UpaskSignal
                        : CzgDiscreteSignalType.LineIface2UpaskSignal;


                    
                    var searchDisTypeReceiver = isFirstInterface
                        ? CzgDiscreteSignalType.ReceiverLineIface1UpaskSignal
                        : CzgDiscreteSignalType.ReceiverLineIface2UpaskSignal;


                    var searchDisTypeSender = isFirstInterface
                        ? CzgDiscreteSignalType.TransmitterLineIface1UpaskSignal
                        : CzgDiscreteSignalType.TransmitterLineIface2UpaskSignal;

                    #region Init or Update
                    var startIndex = CzgDiscreteSignal.GetListStartedByType(imosList, searchDisTypeMain).FirstOrDefault()?.Index ??
                                     LogicalSignalIndex;
                    var servicesSignals =
                        (isFirstInterface
                            ? withConfig.LZGConfig.LineInterfaceBlock.FirstLineInterfaceServiceSignals
                            : withConfig.LZGConfig.LineInterfaceBlock.SecondLineInterfaceServiceSignals).Where(s => !s.EnabledOnlySFPModule || lineInterface.SfpModuleParams.DDMInOutFunctionEnabled);
                    var allreadyInserted = false;
                    // No service rows of this interface's main type exist, so they are inserted
                    // first, with the same address suffixing as in CheckDdmFunctionSignals.
                    if (!imosList.Any(item => item.DiscreteSignal?.SignalType == searchDisTypeMain))
                    {
                        var fIndex = 1;
                        foreach (var serviceSignal in servicesSignals)
                        {
                            var imosRow = withConfig.Matrix.InsertRow(startIndex++, false).Imos;
                            imosRow.Name = serviceSignal.SignalName;
                            imosRow.DiscreteSignal = isFirstInterface
                                ? new CzgLineInterface1DiscreteSignal(serviceSignal)
                                : (CzgDiscreteSignal) new CzgLineInterface2DiscreteSignal(serviceSignal);
                            imosRow.FSAddress = serviceSignal.FsAddress + fIndex++;
                            
                        }
                        interfaceCreated = true;
                        matrixChanged = true;
                        
                        // If the interface already had signals, its existing receiver and
                        // transmitter rows are marked for full removal so the rows can be rebuilt
                        // beside the new service rows.
                        switch (signals.Any())
                        {
                            case false:
                                break;
                            default:
                                allreadyInserted = true;
                                break;
                        }
                    }

                    //Обновление
                    if (signals.Count > signalCount | allreadyInserted)
                    {
                        // Signals past signalCount are dropped, e.g. 8 signals with a count of 6
                        // gives GetRange(6, 2), the last two; in rebuild mode every signal's rows
                        // are removed instead.
                        var removingSignals = !allreadyInserted ? signals.ToList().GetRange(signalCount, signals.Count - signalCount) : signals.ToList();

                        
                        
                        // This trims the list down to signalCount. When the list is already
                        // shorter or equal, the range count is clamped to zero, so nothing is
                        // removed.
                        Enumerable.Range(0, Math.Max(0, signals.Count - signalCount)).ToList().ForEach(x => signals.RemoveLast());
                        // Selects rows whose receiver or transmitter signal belongs to the removed
                        // set, using the interface-1 or interface-2 signal classes for the current
                        // interface.
                        var deleteItems =
                            imosList.Where(
                                ims =>
                                    {
                                        if (isFirstInterface)
                                        {
                                            var receiver1 = ims.DiscreteSignal as CzgReceiverLineIface1DiscreteSignal;
                                            var transmitter1 = ims.DiscreteSignal as CzgTransmitterLineIface1DiscreteSignal;
                                            return receiver1 != null && removingSignals.Contains(receiver1.Signal) ||
                                                   transmitter1 != null && removingSignals.Contains(transmitter1.Signal);
                                        }
                                        var receiver2 = ims.DiscreteSignal as CzgReceiverLineIface2DiscreteSignal;
                                        var transmitter2 = ims.DiscreteSignal as CzgTransmitterLineIface2DiscreteSignal;
                                        return receiver2 != null && removingSignals.Contains(receiver2.Signal) ||
                                               transmitter2 != null && removingSignals.Contains(transmitter2.Signal);
                                    }).ToList();
                        deleteItems.ForEach(i => withConfig.Matrix.RemoveRow(i));
                    }
                    #endregion

                    // Adds rows when the block now has more signals than the interface or when
                    // receiver or transmitter rows must be created for all signals; the earlier
                    // trim guarantees signals.Count never exceeds signalCount here.
                    if (signals.Count < signalCount | interfaceCreated)
                    {
                       
                        var isNewInterfaces = !signals.Any();
                        // Creates only the missing signals, e.g. 4 existing with a count of 6
                        // gives two new ones; otherwise the range is empty.
                        var newSignals = Enumerable.Range(0, signalCount - signals.Count).Select(x => new LineInterfaceSignal()).ToList();
                        if (signals.Count < signalCount) signals.AddRange(newSignals);
                        // Defaults are applied only when the interface had no signals before, so
                        // existing signal settings survive a count increase.
                        if (isNewInterfaces) signals.SetDefaultSettings(false);
                        #region Init


                        var rStartIndex = CzgDiscreteSignal.GetListStartedByType(imosList, searchDisTypeReceiver).FirstOrDefault()?.Index ??
                                          LogicalSignalIndex;
                        
                        // In full-creation mode receiver rows are made for every signal; otherwise
                        // only for the signals just added.
                        var newRecievers = interfaceCreated ? signals.ToList() : newSignals;
                        foreach (var sgnlElement in newRecievers)
                        {
                            var imosRow = withConfig.Matrix.InsertRow(rStartIndex++, false).Imos;
                            // Row name and address use the 1-based signal number and 1-based
                            // interface number.
                            imosRow.Name = string.Format(CultureInfo.CurrentCulture,
                                Resources.LineInterfaceReciever_Cmd, sgnlElement.Index + 1,
                                lineInterface.Index + 1);

                            imosRow.FSAddress = String.Format(CultureInfo.CurrentCulture,
                                Resources.Imos_Line_OP_IR_FAddress,
                                lineInterface.Index + 1, sgnlElement.Index + 1);

                        imosRow.DiscreteSignal = isFirstInterface
                            ? new CzgReceiverLineIface1DiscreteSignal(sgnlElement)
                            : (CzgDiscreteSignal) new CzgReceiverLineIface2DiscreteSignal(sgnlElement);
                    }


                    var tStartIndex = CzgDiscreteSignal.GetListStartedByType(imosList, searchDisTypeSender).FirstOrDefault()?.Index ??
                                          LogicalSignalIndex;

                        // Transmitter rows follow the same rule with their own flag and start
                        // position, found after the receiver rows were inserted because imosList
                        // is re-queried.
                        var newSenders = matrixChanged ? signals.ToList() : newSignals;
                        foreach (var sgnlElement in newSenders)
                    {
                            var imosRow = withConfig.Matrix.InsertRow(tStartIndex++, false).Imos;
                            imosRow.Name = string.Format(CultureInfo.CurrentCulture,
                                            Resources.LineInterfaceTransmitter_SendCmd, sgnlElement.Index + 1,
                                            lineInterface.Index + 1);

                            imosRow.FSAddress = string.Format(CultureInfo.CurrentCulture,
                                Resources.Imos_Line_OP_IT_FAddress,
                                lineInterface.Index + 1, sgnlElement.Index + 1);

                        imosRow.DiscreteSignal = isFirstInterface
                            ? new CzgTransmitterLineIface1DiscreteSignal(sgnlElement)
                            : (CzgDiscreteSignal) new CzgTransmitterLineIface2DiscreteSignal(sgnlElement);

                        }
                        #endregion
                    }
                    // After rows are in place, the interface's type-changed notification runs and
                    // its time slots go back to defaults.
                    lineInterface.GeneralParams.OnTypeLineInterfaceChanged(this,null);
                    lineInterface.TimeSlotParams.SetDefaultSettings();
                    // Removes user commands that point past the new count, either by transmitter
                    // index or by a receiver signal index of signalCount or more.
                    withConfig.UpaskInterfaceSettings.MatrixCommand.UserCommands.RemoveItems(
                        withConfig.UpaskInterfaceSettings.MatrixCommand.UserCommands.Where(
                            (x) => {
                                if (x.TransmitterCommandIndex >= signalCount)
                                    return true;
                                var res = x.UserCommand.DiscreteSignal as CzgReceiverLineInterfaceSignal;
                                return res != null && !(res.Signal.Index < signalCount);
                            }).ToList());
                    
                    // Rebuilds this interface's receiver list from the matrix rows; the Select is
                    // not materialized here.
                    lineInterface.GeneralParams.ReceiverSignals =
                        withConfig.Matrix.ImosList.Where(x => { var res = x.DiscreteSignal as CzgReceiverLineInterfaceSignal; return res != null && res.LineInterface == lineInterface.Index; })
                            .Select(imos=> new DigitalProcessUnit.DigitalProcessUnitServiceSignal(imos.Name_Param, imos.FSAddress, true));
                    lineInterface.GeneralParams.TransmitterSignals =
                        withConfig.Matrix.ImosList.Where(x => { var res = x.DiscreteSignal as CzgTransmitterLineInterfaceSignal; return res != null && res.LineInterface == lineInterface.Index; })
                            .Select(imos => new DigitalProcessUnit.DigitalProcessUnitServiceSignal(imos.Name_Param, imos.FSAddress, true));

                    // Stores the filtered service list used when inserting the service rows.
                    lineInterface.GeneralParams.LineInterfaceSignals = servicesSignals.ToList();
                }


               

                withConfig.UpaskInterfaceSettings.OnSettingChanged();
                
               
            }
            finally
            {
                withConfig.Matrix.EndBatchChanging();
            }
            
        }

        /// <summary>
        /// Event handler for a block's signal-count change; any change, up or down, triggers a full
        /// resynchronization.
        /// </summary>
        public void OnSignalsCountChanged(object sender, EventArgs e)
        {
            UpdateSignals();
        }

        /// <summary>
        /// Resets settings derived from the block: all user matrix commands are cleared, and every
        /// line interface's time-slot and SFP-module parameters go back to defaults.
        /// </summary>
        public void ClearSettings()
        {
            var config = CzgConfig as CzgConfig2;
            if (config == null)
                return;
            config.UpaskInterfaceSettings.MatrixCommand.UserCommands.ClearAll();
            config.UpaskInterfaceSettings.LineInterfaces.Each(line => line.TimeSlotParams.SetDefaultSettings());
            config.UpaskInterfaceSettings.LineInterfaces.Each(line => line.SfpModuleParams.SetDefaultSettings());
        }
        #endregion
    }
}
