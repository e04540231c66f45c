/*
 * Keeps a signal matrix and UPASK digital settings in step with the chosen function and signal
 * count of a digital processing block, and holds the block's own parameters (central frequency,
 * transfer method, line type, module number, telemechanics flags). Every method reads the owning
 * CzgConfig2 stored in config at construction, and every signal update acts only when that
 * configuration supports HFPP and is in the Work state. Changing the function calls UpdateSignals
 * with a block-type change, and for Transceiver it then calls OnRemoteDeviceChanged. Changing the
 * signal count calls UpdateSignals alone. Each batch of matrix edits is wrapped in
 * BeginBatchChanging and EndBatchChanging, with the end call in a finally block.
 */
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;
using System;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
    /// <summary>
    /// Блок параметров блока дискретной обработки
    /// </summary>
    [Serializable]
    public class DigitalProcessBlockParams : CzgComponent2
    {
        /// <summary>
        /// Типы функциональных сигналов блока дискретной обработки
        /// </summary>
        public enum DPU_LogicSignals
        {
            /// <summary>
            /// Value 0 of the enum; the four members after it name the receiver, transmitter,
            /// digital receiver and digital transmitter signals.
            /// </summary>
            None,
            DPU_ReceiverSignal,        //!< Сигнал ПРМ
            DPU_TransmitterSignal,     //!< Сигнал ПРД
            DPU_DigitalReceiverSignal, //!< Сигнал ЦПР
            DPU_DigitalTransmitterSignal,//!< Сигнал ЦПД
        }

        /// <summary>
        /// Fixed name under which this component is identified as a configuration component.
        /// </summary>
        public override string ComponentName { get { return "DigitalProcessUnit_Config"; } }

        /// <summary>
        /// Центральная частота передачи дискретной информации и АКС в обоих направлениях
        /// (9.3 Параметры > Дискретная обработка > Общие > Центральная частота)
        /// </summary>
        public ICzgParameter<int> CentralFreq_Param { get; private set; }
        public int CentralFreq
        {
            get { return GetCzgParameterValue<int>(CentralFreq_Param); }
            set { SetCzgParameterValue(CentralFreq_Param, value); }
        }

        /// <summary>
        /// Способ передачи дискретной информации
        /// (9.3 Параметры > Дискретная обработка > Общие > Способ передачи)
        /// </summary>
        public ICzgParameter<int> TransferMethod_Param { get; private set; }
        public int TransferMethod
        {
            get { return GetCzgParameterValue<int>(TransferMethod_Param); }
            set { SetCzgParameterValue(TransferMethod_Param, value); }
        }

        /// <summary>
        /// (9.3 Параметры > Дискретная обработка > Общие > Способ сравнения)
        /// </summary>
        public ICzgParameter<DigitalProcessingData.LineType> LineType_Param { get; private set; }
        /// <summary>
        /// Defaults to DoubleEndSpiced in the constructor; OnDigitalBlockFunctionChanged switches
        /// DoubleEndCombine back to DoubleEndSpiced for HFT_K.
        /// </summary>
        public DigitalProcessingData.LineType LineType
        {
            get { return GetCzgParameterValue<DigitalProcessingData.LineType>(LineType_Param); }
            set { SetCzgParameterValue(LineType_Param, value); }
        }

        /// <summary>
        /// (9.3 Параметры > Дискретная обработка > Телемеханика > Модуль №)
        /// </summary>
        public ICzgParameter<int> DeviceNum_Param { get; private set; }
        public int DeviceNum
        {
            get { return GetCzgParameterValue<int>(DeviceNum_Param); }
            set { SetCzgParameterValue(DeviceNum_Param, value); }
        }

        public ICzgParameter<bool> ReceiverTelemechanic_Param { get; private set; }
        public bool ReceiverTelemechanic
        {
            get { return GetCzgParameterValue<bool>(ReceiverTelemechanic_Param); }
            set { SetCzgParameterValue(ReceiverTelemechanic_Param, value); }
        }

        public ICzgParameter<bool> TransfTelemechanic_Param { get; private set; }
        public bool TransfTelemechanic
        {
            get { return GetCzgParameterValue<bool>(TransfTelemechanic_Param); }
            set { SetCzgParameterValue(TransfTelemechanic_Param, value); }
        }
        public bool AnalogInputOsciilography { get; set; }
        public string AnalogInputControlSignalName { get; set; }

        /// <summary>
        /// Fixed name of the analog input section, exposed as a constant so callers can use it
        /// without an instance.
        /// </summary>
        public const string AnalogInputSectionName = "AI_1";

        /// <summary>
        /// Owning configuration, set from the constructor argument; every method below reads the
        /// matrix, block list and UPASK settings through it.
        /// </summary>
        public CzgConfig2 config;
        /// <summary>
        /// Written only by SetMaxEnabledSignalCount; OnRemoteDeviceChanged compares it with the
        /// block's signal count to decide whether to reset signal settings.
        /// </summary>
        public int MaxEnabledSignalsCount;

        public DigitalProcessBlockParams(CzgConfig2 owner) : base(owner)
        {
            // Int32.Parse with the current culture throws FormatException if the default central
            // frequency in the limits list is not an integer, so construction fails rather than
            // storing a bad value.
            int centralFreq = Int32.Parse(owner.LZGConfig.LimitsList.CentralFreq.DefaultValue, System.Globalization.CultureInfo.CurrentCulture);

            // Each parameter is created with its default here; the getter and setter pairs above
            // read and write the value through these parameter objects.
            CentralFreq_Param = CreateCzgParameter(centralFreq);
            TransferMethod_Param = CreateCzgParameter(0);
            LineType_Param = CreateCzgParameter(DigitalProcessingData.LineType.DoubleEndSpiced);
            DeviceNum_Param = CreateCzgParameter(1);
            ReceiverTelemechanic_Param = CreateCzgParameter(false);
            TransfTelemechanic_Param = CreateCzgParameter(false);

            config = owner;
        }

        [field: NonSerialized]
        public event EventHandler FunctionChanged;
        public event EventHandler SettingsChanged;
        /// <summary>
        /// Raises SettingsChanged with a null sender and null arguments; UpdateSignals calls this
        /// on the digital process parameters after its transmitter pass.
        /// </summary>
        public void OnSettingChanged()
        {
            if (SettingsChanged != null)
                SettingsChanged(null, null);
        }

        /// <summary>
        /// Position where new service and signal rows are inserted when no anchor row of a given
        /// type is found.
        /// </summary>
        public int LogicalSignalIndex
        {
            get
            {
                // Takes the first row returned by GetListStartedByType for logical signals; if
                // there is one, its Index is the answer.
                var firstLogicalSignalType = config.Matrix.ImosList.GetListStartedByType(CzgDiscreteSignalType.LogicalSignal)
                    .FirstOrDefault();

                // With no logical signal row, the index is the count of rows that are neither flex
                // nor CP signals. For example, 10 such rows give index 10, so insertion happens
                // after them.
                var index = firstLogicalSignalType == null
                    ? config.Matrix.ImosList.Count(i => !i.IsFlex && !i.IsCPSignal)
                    : firstLogicalSignalType.Index;

                return index;
            }
        }
        /// <summary>
        /// Обработчик события смены функции блока дискретной обработки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnDigitalBlockFunctionChanged(Object sender, EventArgs e)
        {
            // The null-conditional read lets the guard below test a null config without throwing.
            CzgDigitalProcessBlock digitalProcessBlock = config?.BlockList.DigitalProcessBlock;
            if (config == null || digitalProcessBlock == null || !config.HFPPSupported())
                return;

            // Chained assignment writes the block's function into the UPASK settings and keeps the
            // same value in a local for the checks that follow.
            var tempFunc = config.UpaskDigitalSettings.Function = digitalProcessBlock.Function;
            // Protection is enabled only for HFT and HFT_K; HFT_K is also counted as both receiver
            // and transmitter.
            bool hasProtect = tempFunc.In(UPASKFunction.HFT, UPASKFunction.HFT_K);
            config.UpaskDigitalSettings.HasReceiver = tempFunc.In(UPASKFunction.Receiver, UPASKFunction.Transceiver, UPASKFunction.HFT_K);
            config.UpaskDigitalSettings.HasTransmitter = tempFunc.In(UPASKFunction.Transmitter, UPASKFunction.Transceiver, UPASKFunction.HFT_K);
            config.UpaskDigitalSettings.HasProtect = hasProtect;

            // если блок уже добавлен в конфигурацию, то выполнить ряд дополнительных действий 
            if (config.ConfigState == CzgConfigState.Work)
            {
                // HFT_K cannot keep the DoubleEndCombine line type, so it is switched to
                // DoubleEndSpiced.
                if (tempFunc == UPASKFunction.HFT_K && LineType == DigitalProcessingData.LineType.DoubleEndCombine)
                    LineType = DigitalProcessingData.LineType.DoubleEndSpiced;

                // Auto period becomes 0 with protection and 1 without; the auto mode is always
                // reset to 0 here.
                config.UpaskDigitalSettings.DigitalProcessAutoParams.AutoPeriod = hasProtect ? 0 : 1;
                config.UpaskDigitalSettings.DigitalProcessAutoParams.AutoMode = 0;

                // STO_SOST needs at least 32 signals; with fewer the remote device falls back to
                // SYBENOR.
                if (config.UpaskDigitalSettings.Compatable.RemoteDevice == DigitalProcessingData.RemoteDevice.STO_SOST
                    && digitalProcessBlock.SignalsCount < 32)
                    config.UpaskDigitalSettings.Compatable.RemoteDevice = DigitalProcessingData.RemoteDevice.SYBENOR;

                var _dpuBlockLzgConfig = config.LZGConfig.DigitalProcessBlock;
                var imoses = config.Matrix.ImosList;
                var dpuParams = config.UpaskDigitalSettings.Settings;

                // Clears slots 0 through 10 (11 in all) of linked blocks, bit indexes and signal
                // imoses, so no link from the previous function survives.
                Enumerable.Range(0, 11).Each(ind =>
                {
                    dpuParams.SetCzgParameterValue(dpuParams.LinkedBlocks_Param[ind], default(CzgBlock2));
                    dpuParams.SetCzgParameterValue(dpuParams.BlockBitIndex_Param[ind], 0);
                    dpuParams.SetCzgParameterValue(dpuParams.SignalImoses_Param[ind], default(CzgImos2));
                });


                try
                {
                    // Chooses the new signal count. HFT gets 0, HFT_K gets MinSignalsCount, and
                    // any other function keeps SignalsCount unless it is at or below the minimum,
                    // in which case it becomes 16. For example, with a minimum of 8, a count of 8
                    // becomes 16 and a count of 24 stays 24.
                    int sCount = tempFunc == UPASKFunction.HFT ? 0 : tempFunc == UPASKFunction.HFT_K ? digitalProcessBlock.MinSignalsCount : (digitalProcessBlock.SignalsCount <= digitalProcessBlock.MinSignalsCount ? 16 : digitalProcessBlock.SignalsCount);
                    digitalProcessBlock.SetCzgParameterValue(digitalProcessBlock.SignalsCount_Param, sCount);

                    // Matrix edits from here to the finally block are grouped; EndBatchChanging
                    // runs even if an exception is thrown.
                    config.Matrix.BeginBatchChanging();
                    if (!config.UpaskDigitalSettings.HasProtect) // удалить сигналы из СОМ только в случае удаления возможности работы с ДЗ для ФПЛ
                    {
                        // Removal targets are collected with ToList first, so the matrix is not
                        // changed while it is being enumerated.
                        var imos = config.Matrix.ImosList
                            .Where(item => item.DiscreteSignal is CzgDigitalProtectServiceDiscreteSignal)
                            .ToList();

                        foreach (var itemImos in imos)
                            config.Matrix.RemoveRowAt(itemImos.Index);

                        config.UpaskDigitalSettings.OnFunctionChanged();
                    }

                    // Passing true makes UpdateSignals delete existing receiver and transmitter
                    // rows and rebuild them for the new function.
                    UpdateSignals(true);

                    // For Transceiver the remote-device rules run again, so signals above the
                    // enabled limit are reset.
                    if (tempFunc == UPASKFunction.Transceiver)
                        OnRemoteDeviceChanged(this, null);

                    #region Служебные сигналы

                    // Protect service rows are added only when protection is on and none exist
                    // yet, so repeated calls do not duplicate them.
                    if (config.UpaskDigitalSettings.HasProtect && !imoses.Any(item => item.DiscreteSignal is CzgDigitalProtectServiceDiscreteSignal))
                    {
                        var imos = config.Matrix.ImosList.GetListStartedByType(CzgDiscreteSignalType.ReceiverUpaskSignal).FirstOrDefault();

                        // New rows go in front of the first receiver row if there is one,
                        // otherwise at LogicalSignalIndex; index then advances so the rows keep
                        // the order of ProtectServiceSignals.
                        var initIndex = imos != null ? imos.Index : LogicalSignalIndex;
                        var index = initIndex;
                        var adr = 1;
                        foreach (var protectSignal in _dpuBlockLzgConfig.ProtectServiceSignals)
                        {
                            var imosX = config.Matrix.InsertRow(index++, false).Imos;
                            imosX.Name = protectSignal.SignalName;
                            imosX.DiscreteSignal = new CzgDigitalProtectServiceDiscreteSignal(protectSignal);
                            // Non-reserve signals get their FS address prefix plus a running
                            // number starting at 1, and reserve signals get an empty address. For
                            // example, three signals with the second one reserve get prefix1, an
                            // empty address and prefix2.
                            imosX.FSAddress = (!protectSignal.SignalName.Equals(Resources.Reserv)) ? protectSignal.FsAddress + (adr++).ToString() : string.Empty;
                        }
                    }

                    #endregion Служебные сигналы

                    #region Сготовленный дискретный аналоговый сигнал

                    // With protection, exactly one HFPP analog row is ensured; without it, every
                    // such row is removed, using a ToList snapshot.
                    if (hasProtect)
                    {
                        if (!imoses.Any(x => x.DiscreteSignal is CzgHFPPAnalogSignal))
                            config.Matrix.AddHfppAnalogSignalImos();
                    }
                    else
                        foreach (var item in config.Matrix.ImosList.Where(item => item.DiscreteSignal is CzgHFPPAnalogSignal).ToList())
                            config.Matrix.RemoveRowAt(item.Index);

                    #endregion Сготовленный дискретный аналоговый сигнал

                    // Notifies the UPASK settings that the function changed once all matrix rows
                    // are in place.
                    config.UpaskDigitalSettings.OnFunctionChanged();
                }
                finally
                {
                    // Closes the batch opened above even when an exception escapes the try block.
                    config.Matrix.EndBatchChanging();
                }
            }
        }

        /// <summary>
        /// Очистка сигналов в матрице
        /// </summary>
        /// <param name="removeImoses">Имосы для удаления</param>
        public void ClearSignals(System.Collections.Generic.List<CzgImos2> removeImoses)
        {
            // Removes each listed row by the Index it has at the moment of its own removal.
            removeImoses.Each(imos => config.Matrix.RemoveRowAt(imos.Index));
        }

        /// <summary>
        /// Handler for a change in signal count; it rebuilds rows without the block-type change
        /// path, so existing rows are kept and only the difference is added or removed.
        /// </summary>
        public void OnDigitalSignalsCountChanged(Object sender, EventArgs e)
        {
            UpdateSignals();
        }

        /// <summary>
        /// Обновление сигналов в матрице
        /// </summary>
        /// <param name="isBlockTypeChange"> признак изменения типа блока (ПРЦ/ПРД/ПРЦ+ПРД/ФПЛ/ФПЛ-К) в конфигурации </param>
        public void UpdateSignals(bool isBlockTypeChange = false)
        {
            // Returns early unless a config and a digital block exist, HFPP is supported and the
            // configuration is in the Work state.
            CzgDigitalProcessBlock digitalProcessBlock = config?.BlockList.DigitalProcessBlock;
            if (!(config != null && digitalProcessBlock != null && config.HFPPSupported() && config.ConfigState == CzgConfigState.Work))
                return;

            var function = digitalProcessBlock.Function;
            var hasReceiver = function.In(UPASKFunction.Receiver, UPASKFunction.Transceiver, UPASKFunction.HFT_K);
            var hasTransmitter = function.In(UPASKFunction.Transmitter, UPASKFunction.Transceiver, UPASKFunction.HFT_K);
            // HFT_K selects special insertion anchors, transmitter defaults and group handling
            // further down.
            var isHFPPK = function == UPASKFunction.HFT_K;

            // модификация сигналов в матрице
            var matrixSignals = config.Matrix.ImosList.Where(x => !x.IsFlex);

            int signalsCount = digitalProcessBlock.SignalsCount;

            var _dpuBlockLzgConfig = config.LZGConfig.DigitalProcessBlock;

            // Returns before any batch is opened, so there is no unmatched EndBatchChanging when
            // the matrix has no non-flex rows.
            if (!matrixSignals.Any()) return;

            var dpuReceiverSignals = config.UpaskDigitalSettings.Receiver.Signals;
            var dpuTransmitterSignals = config.UpaskDigitalSettings.Transmitter.Signals;

            try
            {
                config.Matrix.BeginBatchChanging();
                #region Сброс измеренных параметров при изменении количества сигналов ДПУ для ППУ ДПС

                // A count other than the default resets the remote device to SYBENOR, and command
                // counts above 3 go back to 0.
                if (signalsCount != config.BlockList.DigitalProcessBlock.DefaultSugnalsCount)
                {
                    // Applied on every call while the count differs from the default, not only
                    // when the count changes.
                    config.UpaskDigitalSettings.Compatable.RemoteDevice = DigitalProcessingData.RemoteDevice.SYBENOR;
                    if (config.UpaskDigitalSettings.Receiver.CommandCount > 3)
                        config.UpaskDigitalSettings.Receiver.CommandCount = 0;
                    if (config.UpaskDigitalSettings.Transmitter.CommandCount > 3)
                        config.UpaskDigitalSettings.Transmitter.CommandCount = 0;
                }
                #endregion Сброс измеренных параметров при изменении количества сигналов ДПУ для ППУ ДПС

                // если происходит изменение типа ДПУ (с ПРД на ПРЦ и т. д.), то удаление уже существующих сигналов ПРЦ и/или ПРД
                if (isBlockTypeChange)
                {
                    // Collects every receiver, transmitter and digital UPASK row, including
                    // receiver service rows, so the new function starts from an empty set.
                    var signals = config.Matrix.ImosList.Where(i => i.DiscreteSignal != null
                           && i.DiscreteSignal.SignalType.In(CzgDiscreteSignalType.ServiceReceiverUpaskSignal, CzgDiscreteSignalType.ReceiverUpaskSignal,
                          CzgDiscreteSignalType.TransmitterUpaskSignal, CzgDiscreteSignalType.RecDigitalUpaskSignal, CzgDiscreteSignalType.TransDigitalUpaskSignal));

                    if (signals.Any()) ClearSignals(signals.ToList());

                    // Both signal lists are emptied too, so the add branches below see a count of
                    // 0 and recreate every signal.
                    dpuReceiverSignals.RemoveAll();
                    dpuTransmitterSignals.RemoveAll();
                }

                #region ПРЦ
                if (hasReceiver)
                {
                    // Receiver service templates are kept if they are visible for all functions,
                    // or for Transceiver when the function is Transceiver, or for HFT_K when it is
                    // HFT_K.
                    var recServiceList = _dpuBlockLzgConfig.ReceiverServiceSignals.Where(x => ((function == UPASKFunction.Transceiver && x.IsTransceiverVisible) || (isHFPPK && x.IsHFPPKVisible)) || x.IsAllFunctionVisible).ToList();

                    var virtAdr = 1;
                    // служебные сигналы ПРЦ
                    if (!matrixSignals.Any(item => item.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ServiceReceiverUpaskSignal))
                    {
                        var imos = matrixSignals.GetListStartedByType(CzgDiscreteSignalType.ServiceTransmitterUpaskSignal).FirstOrDefault();

                        var initIndex = imos != null ? imos.Index : LogicalSignalIndex;
                        var index = initIndex;

                        foreach (var recService in recServiceList)
                        {
                            var imosX = config.Matrix.InsertRow(index++, false).Imos;
                            imosX.Name = recService.SignalName;
                            imosX.DiscreteSignal = new CzgReceiverServiceDiscreteSignal(recService);
                            // Service FS addresses get a running suffix starting at 1, for example
                            // prefix1 and prefix2 for two services.
                            imosX.FSAddress = recService.FsAddress + (virtAdr++).ToString();
                        }
                    }

                    // добавление/удаление сигналов приема
                    if (dpuReceiverSignals.Count > signalsCount)
                    {
                        // Keeps the first signalsCount signals. For example, 20 signals and a
                        // count of 16 give a removal range starting at 16 with length 4.
                        var removingSignals = dpuReceiverSignals.ToList().GetRange(signalsCount, dpuReceiverSignals.Count - signalsCount);

                        // Removes the surplus one at a time from the end, matching the range
                        // captured above.
                        Enumerable.Range(0, dpuReceiverSignals.Count - signalsCount).Each(x => dpuReceiverSignals.RemoveLast());

                        // удаление сигналов из матрицы
                        var imoses = matrixSignals.Where(ims =>
                        {
                            // A removed signal may appear in the matrix as a receiver row or as a
                            // digital transmit row; both kinds are deleted.
                            var discreteSignal = ims.DiscreteSignal as CzgReceiverDiscreteSignal;
                            var digitalDiscreteSignal = ims.DiscreteSignal as CzgTransDigitalSignal;
                            return (discreteSignal != null && removingSignals.Contains(discreteSignal.Signal)) ||
                                   (digitalDiscreteSignal != null && removingSignals.Contains(digitalDiscreteSignal.Signal));
                        }).ToList();

                        imoses.Each(i => config.Matrix.RemoveRow(i));

                        dpuReceiverSignals.Each(s =>
                        {
                            // Reassignment command numbers that point past the new count are reset
                            // to 0.
                            if (s.CommandNumForReassign > signalsCount)
                                s.CommandNumForReassign = 0;
                        });
                    }
                    else if (dpuReceiverSignals.Count < signalsCount)
                    {
                        // Both the insertion counter and the address counter start at the current
                        // signal count; a value of 0 means the list was empty before this call.
                        var index = virtAdr = dpuReceiverSignals.Count;
                        bool isClearSets = !dpuReceiverSignals.Any();

                        // Creates one new receiver signal for each missing slot. For example, 4
                        // existing and a count of 16 give 12 new signals.
                        var newSignals = Enumerable.Range(0, signalsCount - dpuReceiverSignals.Count)
                            .Select(x => new UpaskReceiverSignal(UPASKTypeBlock.DigitalProcessUnit)).ToList();

                        // HFT_K uses every receiver template; other functions use only the
                        // transceiver-visible ones.
                        var commonSignals = _dpuBlockLzgConfig.ReceiverSignals.Where(x => isHFPPK || x.IsTransceiverVisible);

                        var lastSignal = commonSignals.LastOrDefault();

                        foreach (var recSignal in commonSignals)
                        {
                            // The anchor is the first transmitter row, moved up by one if receiver
                            // signals already exist; with no transmitter row the lifted-null
                            // result falls back to LogicalSignalIndex.
                            var itemIdx = matrixSignals.GetListStartedByType(CzgDiscreteSignalType.TransmitterUpaskSignal).FirstOrDefault()?.Index - (dpuReceiverSignals.Any() ? 1 : 0)
                                    ?? LogicalSignalIndex;

                            // The last template inserts before the first digital receive row, or
                            // at LogicalSignalIndex if there is none.
                            var itemIdxHFPK = matrixSignals.GetListStartedByType(CzgDiscreteSignalType.RecDigitalUpaskSignal).FirstOrDefault()?.Index
                                    ?? LogicalSignalIndex;

                            var withoutDupl = recSignal == lastSignal; // последний сигнал ПРЦ не содержит дубликат к ПРД

                            // A non-duplicated template gets a single row, and only on a first
                            // fill (index 0), so later count increases do not add it again.
                            if (!recSignal.IsDuplicat && index == 0) // без дубликатов
                            {
                                var imos = config.Matrix.InsertRow(withoutDupl ? itemIdxHFPK : itemIdx + (withoutDupl ? 1 : 0), false).Imos;
                                imos.Name = recSignal.SignalName;
                                imos.DiscreteSignal = new CzgReceiverDiscreteSignal(new UpaskReceiverSignal(UPASKTypeBlock.DigitalProcessUnit));
                                imos.FSAddress = recSignal.FsAddress;
                            }
                            else if (recSignal.IsDuplicat) // содержит дубликаты (для некоторых приборов)
                            {
                                foreach (var sgn in newSignals)
                                {
                                    // The anchor index advances after each insert, so new rows
                                    // stay in signal order.
                                    var imos = config.Matrix.InsertRow(withoutDupl ? itemIdxHFPK++ : itemIdx++, false).Imos;
                                    // Numbering continues from the existing count. For example,
                                    // with 4 existing signals the new rows are numbered 5, 6 and
                                    // so on, and the same number fills the FS address format.
                                    imos.Name = recSignal.SignalName + " " + (++virtAdr);
                                    imos.FSAddress = string.Format(System.Globalization.CultureInfo.CurrentCulture, recSignal.FsAddress, virtAdr);
                                    if (withoutDupl)
                                        imos.DiscreteSignal = new CzgTransDigitalSignal(sgn);
                                    else
                                    {
                                        imos.DiscreteSignal = new CzgReceiverDiscreteSignal(sgn);
                                        // Templates not visible for Transceiver replace the name
                                        // with the HFPP receive-command text, numbered the same
                                        // way.
                                        if (!recSignal.IsTransceiverVisible)
                                            imos.Name = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.UpaskReciever_RecieveCmdHFPP, virtAdr);
                                    }
                                }
                                // Resets the counter, so the next duplicated template numbers its
                                // rows from the same starting count.
                                virtAdr = index;
                            }
                        }

                        // New signals join the settings list only after their matrix rows exist.
                        dpuReceiverSignals.AddRange(newSignals);

                        // Default settings are applied only when the list was empty before this
                        // call, so settings of existing signals are kept.
                        if (isClearSets)
                            dpuReceiverSignals.SetDefaultSettings(false);

                        Owner.UpaskDigitalSettings.BeginBatchChanging();
                        foreach (var newSignal in newSignals)
                        {
                            // Names are formatted from each signal's Index plus one, read after
                            // the signals have been added to the list.
                            newSignal.SignalName = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.UpaskReciever_RecieveCmd, newSignal.Index + 1);
                        }
                        Owner.UpaskDigitalSettings.EndBatchChanging();
                    }
                }

                #endregion ПРЦ

                // Rebuilds the receiver's discrete and digital signal views from the matrix rows,
                // each wrapped with its name parameter, FS address and true.
                config.UpaskDigitalSettings.Receiver.DiscreteSignals = config.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgReceiverDiscreteSignal)
                                                                               .Select(imos => new DigitalProcessUnitServiceSignal(imos.Name_Param, imos.FSAddress, true));
                config.UpaskDigitalSettings.Receiver.DiscreteDigitalSignals = config.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgTransDigitalSignal)
                                                                               .Select(imos => new DigitalProcessUnitServiceSignal(imos.Name_Param, imos.FSAddress, true));
            }
            finally
            {
                config.Matrix.EndBatchChanging();
            }

            // A second batch for the transmitter pass, opened after the receiver batch has been
            // closed.
            try
            {
                config.Matrix.BeginBatchChanging();

                #region ПРД нет

                // Without a transmitter, every transmitter service, transmitter and digital
                // receive row is removed and the transmitter list is emptied.
                if (!hasTransmitter)
                {
                    var imosList = config.Matrix.ImosList.Where(item => item.DiscreteSignal != null &&
                                                                        item.DiscreteSignal.SignalType.In(CzgDiscreteSignalType.ServiceTransmitterUpaskSignal,
                                                                        CzgDiscreteSignalType.TransmitterUpaskSignal, CzgDiscreteSignalType.RecDigitalUpaskSignal));

                    if (imosList.Any()) ClearSignals(imosList.ToList());

                    dpuTransmitterSignals.RemoveAll();
                }
                #endregion ПРД нет

                #region ПРД
                else
                {
                    // добавление/удаление сигналов передачи
                    if (dpuTransmitterSignals.Count > signalsCount)
                    {
                        // Mirrors the receiver trimming: the first signalsCount transmitter
                        // signals are kept and the rest are removed from the end.
                        var removingSignals = dpuTransmitterSignals.ToList().GetRange(signalsCount, dpuTransmitterSignals.Count - signalsCount);

                        Enumerable.Range(0, dpuTransmitterSignals.Count - signalsCount).ToList().ForEach(x => dpuTransmitterSignals.RemoveLast());

                        // удаление сигналов из матрицы
                        var imoses = matrixSignals.Where(ims =>
                        {
                            var discreteSignal = ims.DiscreteSignal as CzgTransmitterDiscreteSignal;
                            // Removed signals are looked up both as transmitter rows and as
                            // digital receive rows.
                            var digitalDiscreteSignal = ims.DiscreteSignal as CzgRecDigitalSignal;
                            return (discreteSignal != null && removingSignals.Contains(discreteSignal.Signal)) ||
                                   (digitalDiscreteSignal != null && removingSignals.Contains(digitalDiscreteSignal.Signal));
                        }).ToList();

                        imoses.Each(i => config.Matrix.RemoveRow(i));
                    }
                    else if (dpuTransmitterSignals.Count < signalsCount)
                    {
                        var virtAdr = dpuTransmitterSignals.Count;
                        var index = virtAdr;
                        // Defaults are applied when the list was empty or the function is not
                        // HFT_K; otherwise group and priority are assigned below.
                        bool isClearSets = !dpuTransmitterSignals.Any() || !isHFPPK;

                        var newSignals = Enumerable.Range(0, signalsCount - dpuTransmitterSignals.Count)
                            .Select(x => new UpaskTransmitterSignal()).ToList();

                        var commonSignals = _dpuBlockLzgConfig.TransmitterSignals;
                        var lastSignal = commonSignals.LastOrDefault();

                        foreach (var trnsSignal in commonSignals)
                        {
                            // Anchor before the first digital transmit row, moved up by one when
                            // transmitter signals exist; falls back to LogicalSignalIndex if there
                            // is none.
                            var itemIdx = matrixSignals.GetListStartedByType(CzgDiscreteSignalType.TransDigitalUpaskSignal).FirstOrDefault()?.Index - (dpuTransmitterSignals.Any() ? 1 : 0)
                                    ?? LogicalSignalIndex;

                            // The last transmitter template inserts before the first line
                            // interface 1 row, or at LogicalSignalIndex.
                            var itemIdxHFPK = matrixSignals.GetListStartedByType(CzgDiscreteSignalType.LineIface1UpaskSignal).FirstOrDefault()?.Index
                                    ?? LogicalSignalIndex;

                            var withoutDupl = trnsSignal == lastSignal; // последний сигнал ПРД не содержит дубликат к ПРЦ

                            if (!trnsSignal.IsDuplicat && index == 0) // без дубликатов
                            {
                                var imos = config.Matrix.InsertRow(withoutDupl ? itemIdxHFPK : itemIdx + (withoutDupl ? 1 : 0), false).Imos;
                                imos.Name = trnsSignal.SignalName;
                                imos.DiscreteSignal = new CzgTransmitterDiscreteSignal(new UpaskTransmitterSignal());
                                imos.FSAddress = trnsSignal.FsAddress;
                            }
                            else if (trnsSignal.IsDuplicat) // содержит дубликаты (для некоторых приборов)
                            {
                                foreach (var signal in newSignals)
                                {
                                    // Same numbering as the receiver pass: for example, with 0
                                    // existing signals the rows are numbered 1, 2 and so on, and
                                    // the counter is reset after each template.
                                    var imos = config.Matrix.InsertRow(withoutDupl ? itemIdxHFPK++ : itemIdx++, false).Imos;
                                    imos.Name = trnsSignal.SignalName + " " + (++virtAdr);
                                    imos.FSAddress = string.Format(System.Globalization.CultureInfo.CurrentCulture, trnsSignal.FsAddress, virtAdr);
                                    if (withoutDupl)
                                        imos.DiscreteSignal = new CzgRecDigitalSignal(signal);
                                    else
                                        imos.DiscreteSignal = new CzgTransmitterDiscreteSignal(signal);
                                }
                                virtAdr = index;
                            }
                        }
                        // Adding the signals to the list comes before the group and priority
                        // assignment, which reads each signal's Index.
                        dpuTransmitterSignals.AddRange(newSignals);

                        if (!isClearSets)
                            newSignals.Each(x =>
                            {
                                // Indexes 0 to 3 go to group 0 with priorities 1 to 4, and later
                                // indexes go to group 1 numbered from 1. For example, index 4 gets
                                // priority 1 and index 9 gets priority 6.
                                var isFirstGroup = x.Index < 4;
                                x.Group = isFirstGroup ? 0 : 1;
                                x.Priority = isFirstGroup ? x.Index + 1 : (x.Index - 3);
                            });

                        Owner.UpaskDigitalSettings.BeginBatchChanging();
                        foreach (var newSignal in newSignals)
                        {
                            newSignal.SignalName = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.UpaskTransmitter_SendCmd, newSignal.Index + 1);
                        }
                        Owner.UpaskDigitalSettings.EndBatchChanging();

                        // Defaults replace the settings when isClearSets is true; otherwise the
                        // group priorities are recalculated over the whole list.
                        if (isClearSets)
                            dpuTransmitterSignals.SetDefaultSettings(false);
                        else
                            dpuTransmitterSignals.SetSignalGroupPriority();
                    }
                } 
                #endregion ПРД

                #region Служебные сигналы

                // Runs only on a function change with protection enabled; both operands of the
                // operator are evaluated.
                if (config.UpaskDigitalSettings.HasProtect & isBlockTypeChange)
                {
                    var services = config.LZGConfig.DigitalProcessBlock.ProtectServiceSignals;
                    // Selects the protect service signals whose logic buffer number is 46.
                    var repl = services.Where(x => x.LogicBufferNumber == 46);

                    // Reorders the stored list so the buffer-46 signals come first, followed by
                    // the others in their original order; Union drops duplicates.
                    config.LZGConfig.DigitalProcessBlock.ProtectServiceSignals = services = repl.Union(services.Except(repl)).ToList();
                    // Rows without any discrete signal are removed together with the existing
                    // protect service rows before the rebuild.
                    var imoses = config.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgDigitalProtectServiceDiscreteSignal || x.DiscreteSignal == null).ToList();

                    ClearSignals(imoses);
                    // matrixSignals is evaluated again here, after the removal, to find an
                    // insertion anchor.
                    var imos = matrixSignals.GetListStartedByType(CzgDiscreteSignalType.DigitalProtectServiceSignal).FirstOrDefault();

                    var addIndex = imos != null ? imos.Index : LogicalSignalIndex;
                    var adr = 1;
                    foreach (var protectSignal in services)
                    {
                        var imosX = config.Matrix.InsertRow(addIndex++, false).Imos;
                        imosX.Name = protectSignal.SignalName;
                        imosX.DiscreteSignal = new CzgDigitalProtectServiceDiscreteSignal(protectSignal);
                        // Same addressing as in OnDigitalBlockFunctionChanged: a running suffix
                        // from 1, with reserve signals given an empty address.
                        imosX.FSAddress = (!protectSignal.SignalName.Equals(Resources.Reserv)) ? protectSignal.FsAddress + (adr++).ToString() : string.Empty;
                    }

                    config.UpaskDigitalSettings.OnFunctionChanged();
                }

                #endregion Служебные сигналы

                // For HFT_K, transmitter defaults are applied again after every update.
                if (isHFPPK)
                    dpuTransmitterSignals.SetDefaultSettings(false);

                // Rebuilds the transmitter's discrete and digital views from the current matrix
                // rows.
                config.UpaskDigitalSettings.Transmitter.DiscreteSignals = config.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgTransmitterDiscreteSignal)
                                                                                .Select(imos => new DigitalProcessUnitServiceSignal(imos.Name_Param, imos.FSAddress, true));
                config.UpaskDigitalSettings.Transmitter.DiscreteDigitalSignals = config.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgRecDigitalSignal)
                                                                                .Select(imos => new DigitalProcessUnitServiceSignal(imos.Name_Param, imos.FSAddress, true));
                // Notifies SettingsChanged subscribers of the digital process parameters once the
                // transmitter pass is complete.
                config.UpaskDigitalSettings.DigitalProcessParams.OnSettingChanged();
            }
            finally
            {
                config.Matrix.EndBatchChanging();
            }

        }

        /// <summary>
        /// Метод определяет максимально доступку для включения в сигналов дискрентной обработки для устройства
        /// в зависимости от выбранного опроса удаленного устройства
        /// </summary>
        public void SetMaxEnabledSignalCount()
        {
            // Three device checks decide the cap: STO_SOST alone, ANKA_AVPA or AKPA_B together,
            // and HFTO alone.
            bool isVisStoVzorValue = config.UpaskDigitalSettings.Compatable.RemoteDevice == DigitalProcessingData.RemoteDevice.STO_SOST;

            bool sto_K = config.UpaskDigitalSettings.Compatable.RemoteDevice.In(DigitalProcessingData.RemoteDevice.ANKA_AVPA, DigitalProcessingData.RemoteDevice.AKPA_B);

            bool hfto_a = config.UpaskDigitalSettings.Compatable.RemoteDevice == DigitalProcessingData.RemoteDevice.HFTO;

            // Because the operator that requires both conditions binds tighter, the cap applies
            // when an ANKA_AVPA, AKPA_B or HFTO device meets a function ordered before
            // Transceiver, or STO_SOST meets one ordered before HFPU_Kh300_Kc600. The cap is then
            // 14, 5 or 26; otherwise it equals the block's SignalsCount.
            MaxEnabledSignalsCount = !((sto_K || hfto_a) && config.BlockList.DigitalProcessBlock.Function < UPASKFunction.Transceiver ||
                                     (isVisStoVzorValue && config.BlockList.DigitalProcessBlock.Function < UPASKFunction.HFPU_Kh300_Kc600)) ? config.BlockList.DigitalProcessBlock.SignalsCount :
                                     sto_K ? 14 : hfto_a ? 5 : 26;
        }

        /// <summary>
        /// Обработка смены типа удаленного устройства
        /// </summary>
        public void OnRemoteDeviceChanged(Object sender, EventArgs e)
        {
            CzgDigitalProcessBlock digitalProcessBlock = config?.BlockList.DigitalProcessBlock;
            // Same Work-state and HFPP guard as UpdateSignals; config is used without its own null
            // check after the null-conditional read.
            if (!(digitalProcessBlock != null && config.HFPPSupported() && config.ConfigState == CzgConfigState.Work))
                return;

            var isReceiver = config.BlockList.DigitalProcessBlock.Function == UPASKFunction.Receiver;
            var isTransmitter = config.BlockList.DigitalProcessBlock.Function == UPASKFunction.Transmitter;

            // A PVZL remote device forces the DoubleEndCombine line type on the digital process
            // parameters.
            if (config.UpaskDigitalSettings.Compatable.RemoteDevice == DigitalProcessingData.RemoteDevice.PVZL)
                config.UpaskDigitalSettings.DigitalProcessParams.LineType = DigitalProcessingData.LineType.DoubleEndCombine;

            SetMaxEnabledSignalCount();
            // When no cap applies, the limit equals the signal count and nothing else is changed.
            if (MaxEnabledSignalsCount == digitalProcessBlock.SignalsCount)
                return;

            // With a cap in force, the transfer method becomes 0, the auto mode becomes 1 and both
            // telemechanics flags are switched on.
            TransferMethod = 0;

            Owner.UpaskDigitalSettings.DigitalProcessAutoParams.AutoMode = 1;

            TransfTelemechanic = ReceiverTelemechanic = true;

            #region Содержимое ДУ
            if (!isTransmitter)
            {
                // Receiver signals with Index at or above the cap get default settings and InOut
                // set to false. For example, a cap of 14 resets indexes 14 and up.
                config.UpaskDigitalSettings.Receiver.Signals.Where(x => x.Index >= MaxEnabledSignalsCount).Each(x =>
                {
                    x.SetDefaultSettings();
                    x.InOut = false;
                });

                // Digital transmission is turned off on every receiver signal, not only on those
                // above the cap.
                config.UpaskDigitalSettings.Receiver.Signals.Each(x => x.DigitalTransmission = false);
            }
            #endregion Содержимое ДУ


            #region Содержимое ДУ
            if (!isReceiver)
            {
                // Same cap reset for transmitter signals, skipped only when the function is
                // Receiver.
                config.UpaskDigitalSettings.Transmitter.Signals.Where(x => x.Index >= MaxEnabledSignalsCount).Each(x =>
                {
                    x.SetDefaultSettings();
                    x.InOut = false;
                });
                // Digital receive is turned off on every transmitter signal.
                config.UpaskDigitalSettings.Transmitter.Signals.Each(x => x.DigitalReceive = false);
            }
            #endregion Содержимое ДУ
        }
    }
}
