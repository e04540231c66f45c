/*
 * Holds the configurable settings of a transmitter as typed CZG parameters, and keeps its command
 * list and the configuration matrix's discrete rows in step with a transceiver block. The
 * constructor builds the signal list and then creates every parameter with its default through
 * InitData. Each property reads or writes its backing parameter, and some setters clamp or filter
 * the value first. OnSignalsCountChanged (also reached through OnFunctionChanged) runs inside a
 * matrix batch. Depending on the block's function bit and signal count, it adds or removes
 * commands together with their transmitted and received matrix rows. It then raises a settings
 * change on the owner's UPASK settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2;
using System.Globalization;

namespace Melrevio.CZGLib.CZG2.UPASK
{
    using Melrevio.CZGLib.Properties;

    /// <summary>
    /// Serializable, but the SettingsChanged delegate is excluded from serialization. After
    /// deserialization it is null until handlers are attached again.
    /// </summary>
    [Serializable]
    public class UpaskTransmitter : CzgComponent2
    {
        #region Signals

        /// <summary>
        /// Список сигналов передатчика УПАСК.
        /// Изменять этот список запрещено!
        /// </summary>
        public UpaskTransmitterSignalList Signals;

        #region ReceivedSignals

        /// <summary>
        /// Not assigned anywhere in this class. Whatever fills it must do so from outside.
        /// </summary>
        public IEnumerable<DigitalProcessUnitServiceSignal> DiscreteSignals;

        public IEnumerable<DigitalProcessUnitServiceSignal> DiscreteDigitalSignals;

        #endregion

        #endregion

        /// <summary>
        /// Same object as the owner passed to the constructor. LogicalSignalIndex reads the matrix
        /// through it.
        /// </summary>
        public CzgConfig2 config;


        public override string ComponentName
        {
            // Fixed component identifier. It does not depend on the block type chosen in the
            // constructor.
            get { return "TX_Config"; }
        }

        public string DigitalComponentName { get { return "DigitalProcessUnit_TX_Cmd"; } }

        public string DigitalInterfaceComponentName { get { return "DigitalInterface_TX_Cmd"; } }

        /// <summary>
        /// Creates fresh parameter objects and replaces any existing ones. Values here go straight
        /// into CreateCzgParameter, so the clamping and filtering in the property setters do not
        /// apply to them. For example, TelemechanicFreq starts at 3750 whatever FreqMin and FreqMax
        /// are.
        /// </summary>
        public void InitData(bool isUpask = true)
        {
            SecureSignalFreq_Param = CreateCzgParameter(1);
            IsOn_Param = CreateCzgParameter(true);
            NominalBandwidth_Param = CreateCzgParameter(4);
            SpectrumIsInverse_Param = CreateCzgParameter(false);

            CmdLevel_Param = CreateCzgParameter(20.0);

            Telemechanic_Param = CreateCzgParameter(0);
            DigitalReceive_Param = CreateCzgParameter(false);

            TrackingCmdWithoutLimit_Param = CreateCzgParameter(false);
            LowTrackingLevel_Param = CreateCzgParameter(0);
            TelemechanicFreq_Param = CreateCzgParameter(3750);
            SecureSignCmdLevel_Param = CreateCzgParameter(-9);
            OutLevelControl_Param = CreateCzgParameter(true);

            FaultSecureSignalLevel_Param = CreateCzgParameter(25.0);

            TrackingCommandTransferDuration_Param = CreateCzgParameter(15);
            TypePriority_Param = CreateCzgParameter(1);
            TransferDurationAllCommand_Param = CreateCzgParameter(50);

            // The default centre frequency depends on block type: 50.0 for a UPASK block and 500.0
            // for any other type.
            CentralFreq_Param = CreateCzgParameter(isUpask ? 50.0 : 500.0);

            AlarmSecureSignLevel_Param = CreateCzgParameter(30.0);

            CommandCount_Param = CreateCzgParameter(0);
            CommandMode_Param = CreateCzgParameter(1);
            DurationCommand_Param = CreateCzgParameter(50);
        }

        #region .ctor

        /// <summary>
        /// Конструктор объекта "передатчик".
        /// </summary>
        public UpaskTransmitter(CzgConfig2 owner, UPASKTypeBlock blockType = UPASKTypeBlock.Upask) : base(owner)
        {
            // Signals must exist before InitData runs, because parameter setters such as
            // SetDefault's call into Signals.
            config = owner;
            Signals = new UpaskTransmitterSignalList(owner, this, blockType);
            InitData(blockType == UPASKTypeBlock.Upask);
        }
        #endregion

        #region Events

        [field: NonSerialized]
        public event EventHandler SettingsChanged;

        #endregion

        #region Public Methods

        /// <summary>
        /// Group 0 is counted as priority A and group 1 as priority B. Signals in any other group
        /// are in neither count.
        /// </summary>
        public int CountAPriorities { get { return Signals.Count(x => x.Group == 0); } }
        public int CountBPriorities { get { return Signals.Count(x => x.Group == 1); } }

        /// <summary>
        /// Граница рабочей полосы в МГц.
        /// </summary>
        public int FreqMin
        {
            get
            {
                // Uses NominalBandwidth as the lookup key, so the current bandwidth value must be
                // a valid index into UpaskStaticData.FreqsMin.
                return UpaskStaticData.FreqsMin[NominalBandwidth]; 
            }
        }

        /// <summary>
        /// Граница рабочей полосы в МГц.
        /// </summary>
        public int FreqMax
        {
            get
            {
                // Must stay paired with FreqMin for the same bandwidth, because TelemechanicFreq
                // clamps between the two.
                return UpaskStaticData.FreqsMax[NominalBandwidth];
            }
        }

        public void OnSettingChanged()
        {
            // Raised with a null sender and null arguments, so handlers cannot tell which
            // transmitter changed. The null-conditional call covers the case after
            // deserialization, when no handler is attached.
            SettingsChanged?.Invoke(null, null);
        }

        public int LogicalSignalIndex
        {
            // Gives the matrix row index where logical signals begin. UPASK rows are inserted at
            // this position when no better anchor exists.
            get
            {
                // пытаемся найти первый логический сигнал
                var tempImos = CzgDiscreteSignal.GetListStartedByType(config.Matrix.ImosList, CzgDiscreteSignalType.LogicalSignal).FirstOrDefault();
                // Without a logical-signal row, falls back to the number of rows that are neither
                // flex nor CP. Example: 3 CP rows, 5 other discrete rows and 2 flex rows give 5.
                int result = tempImos != null
                    ? tempImos.Index
                    : config.Matrix.ImosList.Count(i => i.IsFlex == false && i.IsCPSignal == false);
                return result;
            }
        }

        /// <summary>
        /// Обработчик изменения числа пертедаваемых/принимаемых сигналов по УПАСК
        /// </summary>
        public void OnSignalsCountChanged(object sender, EventArgs e)
        {
            var cfg = CzgConfig as CzgConfig2;
            if (cfg == null || cfg.CzgVersion < (CZG.Version.CZGVersion)"4.5.0.9" || cfg.ConfigState == CzgConfigState.Loading) // Во время загрузки .cfg может производиться десериализация объекта!
                return;
            var blockObject = sender as CzgTransceiverBlock;
            if (blockObject == null)
                return;

            // All row insertions and removals below are grouped into one batch. The finally block
            // ends it even if a step throws.
            cfg.Matrix.BeginBatchChanging();

            try
            {
                // The block does not have the transmitter function. Every transmitter-related row
                // is removed, and so are the received-digital rows tied to transmitter commands.
                if ((blockObject.Function & UPASKFunction.Transmitter) == 0)
                {
                    // Удаляем из матрицы все строки с объектами типа CzgTransmitterDiscreteSignal (с телемеханикой и ИБВ)
                    var removingItems = cfg.Matrix.ImosList.Where(item => (item.DiscreteSignal != null) && (
                        item.DiscreteSignal.SignalType == CzgDiscreteSignalType.TransmitterUpaskSignal ||
                        item.DiscreteSignal.SignalType == CzgDiscreteSignalType.ServiceTransmitterUpaskSignal ||
                        item.DiscreteSignal.SignalType == CzgDiscreteSignalType.RecDigitalUpaskSignal)).ToList();
                    //Часть удаляемых строк также привязана к принимаемым сигналам
                    foreach (var ims in removingItems)
                        cfg.Matrix.RemoveRowAt(ims.Index);
                    //удаляем всеы команды
                    cfg.UpaskSettings.Transmitter.Signals.RemoveAll();
                }
                else
                {
                    // Target number of transmitter commands. The current Signals list is grown or
                    // shrunk to this size below.
                    int signalsCount = blockObject.SignalsCount;


                    // Создаем необходимое число дискретных строк, если строки не созданы ранее
                    var discreteImoses = cfg.Matrix.ImosList.Where(x => !x.IsFlex);
                    // проверяем наличие хотя бы одной команды типа ServiceTrasmiterSignal и создаем их при их отсутствии
                    if (!discreteImoses.Any(item =>
                        item.DiscreteSignal != null &&
                        item.DiscreteSignal.SignalType == CzgDiscreteSignalType.ServiceTransmitterUpaskSignal))
                    {
                        // Service rows are added only when no service-transmitter row exists yet.
                        // Calling this handler again therefore never duplicates them.
                        var serviceSignals = cfg.LZGConfig.TransceiverBlocks;
                        //вставлять сигналы следует или вначале (после сигналов ЦСП), или после последнего не flex сигнала
                        var insertIndex = CzgDiscreteSignal.GetListStartedByType(discreteImoses, CzgDiscreteSignalType.ReceiverUpaskSignal).FirstOrDefault()?.Index;
                        // Inserts at the start of the receiver UPASK rows if there are any,
                        // otherwise at the logical-signal position.
                        if (insertIndex == null)
                        {
                            insertIndex = LogicalSignalIndex;
                        }
                        // Не начала сигналов УПАСК
                        if(cfg.AddImosSignalsToEnd)
                        {
                            var lastImos = discreteImoses.LastOrDefault(item => !item.IsFlex && !item.IsCPSignal);
                            insertIndex = lastImos == null ? 0 : lastImos.Index + 1;
                        }

                        // Service rows get addresses numbered 1, 2, 3 and so on, counting only the
                        // enabled service signals that are actually inserted.
                        var fsAddressCounter = 1;

                        foreach (var signal in serviceSignals.TransmittedServiceSignals.Where(s => s.Enabled))
                        {
                            // Inserting shifts later rows down. The index is increased after each
                            // insertion so the service rows keep their source order.
                            var i = cfg.Matrix.InsertRow((int)insertIndex, false).Imos;
                            insertIndex++;
                            i.Name = signal.SignalName;
                            i.DiscreteSignal = new CzgTransmitterServiceDiscreteSignal(signal);
                            i.FSAddress = string.Format(
                                CultureInfo.CurrentCulture,
                                Resources.UpaskTransmitter_ST_FAddress,
                                fsAddressCounter++);
                        }
                    }


                    //обработаем повторное создание блока с удалением/добавлением сигналов
                    if (Signals.Count > signalsCount)
                    {
                        // Copies the tail before removing it, so the matrix rows that reference
                        // those commands can still be matched afterwards.
                        var removingSignals = Signals.ToList().GetRange(signalsCount, Signals.Count - signalsCount).ToList();
                        Enumerable.Range(0, Signals.Count - signalsCount).ToList().ForEach(x => Signals.RemoveLast());

                        // Удаляем строки матрицы с дискретными сигналами
                        // Необходимо использовать копию коллекции ImosList для перебора элементов
                        var removingList = discreteImoses.Where(ims =>
                            ims.DiscreteSignal is CzgTransmitterDiscreteSignal &&
                            removingSignals.Contains((ims.DiscreteSignal as CzgTransmitterDiscreteSignal).Signal)).ToList();
                        // Removes the transmitted row of each dropped command. The
                        // received-digital rows are matched and removed in a second pass.
                        removingList.ForEach(i => cfg.Matrix.RemoveRow(i));
                        removingList = discreteImoses.Where(ims =>
                            ims.DiscreteSignal is CzgRecDigitalSignal &&
                            removingSignals.Contains((ims.DiscreteSignal as CzgRecDigitalSignal).Signal)).ToList();
                        removingList.ForEach(i => cfg.Matrix.RemoveRow(i));
                    }

                    // Growing case. New commands are numbered from the old count plus one.
                    // Example: 3 existing and a target of 5 give two new commands addressed 4 and
                    // 5.
                    if (Signals.Count < signalsCount)
                    {
                        int curNum = Signals.Count + 1;
                        // If the list was empty, the defaults are applied, including group
                        // assignment. Otherwise only group priorities are recalculated, so
                        // settings on existing commands are kept.
                        bool needSetPriority = !Signals.Any(); 

                        // сигналы, которые надо добавить
                        var addingList = Enumerable.Range(0, signalsCount - Signals.Count).Select(x => new UpaskTransmitterSignal()).ToList();
                        Signals.AddRange(addingList);
                        if (needSetPriority)
                        {
                            Signals.SetDefaultSettings(); // это пеерносит группы А и В, определенные транспортом
                        }
                        else
                        {
                            Signals.SetSignalGroupPriority();
                        }
                        // Names are set inside a settings batch. Naming each new command then does
                        // not signal a separate change per command.
                        Owner.UpaskSettings.BeginBatchChanging();
                        // Names use the signal's Index plus one, so this assumes Index has already
                        // been set for the added signals.
                        addingList.ForEach(x => x.SignalName = string.Format(CultureInfo.CurrentCulture, Resources.UpaskTransmitter_SendCmd, x.Index + 1));
                        Owner.UpaskSettings.EndBatchChanging();

                        #region матрица строк в тоже количество, что и Сигналов Upask
                        // Создаем необходимое число дискретных строк
                        // вставлять сигналы следует или вначале (после сигналов ЦСП), или после последнего не flex сигнала

                        var ins = CzgDiscreteSignal.GetListStartedByType(discreteImoses, CzgDiscreteSignalType.TransDigitalUpaskSignal).FirstOrDefault()?.Index;
                        // Transmitted command rows go at the start of the transmitted-digital
                        // rows, else at the logical-signal position, unless end placement
                        // overrides it.
                        if (ins == null)
                        {
                            ins = LogicalSignalIndex;
                        }
                        if (cfg.AddImosSignalsToEnd)
                        {
                            var lastImos = discreteImoses.LastOrDefault(item => !item.IsFlex && !item.IsCPSignal);
                            ins = lastImos == null ? 0 : lastImos.Index + 1;
                        }

                        int fSAddressNumber = curNum;
                        foreach (var signal in addingList)
                        {
                            // Each added command gets one transmitted row. Its name matches the
                            // command name and its address continues the numbering from curNum.
                            var i = cfg.Matrix.InsertRow((int)ins, false).Imos;
                            ins++;
                            i.Name = signal.SignalName;
                            i.FSAddress = string.Format(CultureInfo.CurrentCulture, Resources.Imos_T_FAddress, fSAddressNumber++);
                            i.DiscreteSignal = new CzgTransmitterDiscreteSignal(signal);
                        }
                        #endregion

                        #region Матрица принимаемых сигналов по УПАСК    
                        // Recalculated after the transmitted rows were inserted, so received rows
                        // are placed relative to the updated matrix.
                        ins = LogicalSignalIndex;

                        if (cfg.AddImosSignalsToEnd)
                        {
                            var lastImos = discreteImoses.LastOrDefault(item => !item.IsFlex && !item.IsCPSignal);
                            ins = lastImos == null ? 0 : lastImos.Index + 1;
                        }
                        // Numbering restarts at curNum, so each received row carries the same
                        // number as the transmitted row of the same command.
                        fSAddressNumber = curNum;
                        foreach (var curSignal in addingList)
                        {
                            var i = cfg.Matrix.InsertRow((int)ins, false).Imos;
                            ins++;
                            i.Name = String.Format(CultureInfo.CurrentUICulture, Resources.UpaskTransmitter_DigitalCmdRec, fSAddressNumber);
                            i.FSAddress = String.Format(CultureInfo.CurrentUICulture, Resources.UpaskTransmitter_HF_T_RT_, fSAddressNumber++);
                            i.DiscreteSignal = new CzgRecDigitalSignal(curSignal);
                        }
                        #endregion
                    }
                }

                // Raised in both the remove and the resize branches, before the matrix batch ends.
                Owner.UpaskSettings.OnSettingChanged();
            }
            finally
            {
                cfg.Matrix.EndBatchChanging();
            }
        }

        /// <summary>
        /// Обработчик изменения текущего режима устройства "УВЧ связи".
        /// </summary>
        /// 
        public void OnTransferMethodChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Обработчик изменения параметра "Передача телеметрии".
        /// </summary>
        public void OnFunctionChanged(object sender, EventArgs e)
        {
            // Any non-block sender is ignored. OnSignalsCountChanged repeats this check and adds
            // the configuration guards.
            var blockObject = sender as CzgTransceiverBlock;

            if (blockObject != null)
            {
                OnSignalsCountChanged(sender, e);
            }
        }

        /// <summary>
        /// Resets only some settings. NominalBandwidth, CentralFreq, CmdLevel, the alarm and fault
        /// levels, telemechanics and the other parameters not assigned here keep their current
        /// values.
        /// </summary>
        public void SetDefault()
        {
            SecureSignalFreq = 4;
            // Sets the transfer duration on every command in the list through Signals, not on a
            // transmitter parameter.
            Signals.SetTransferDuration(0);
            IsOn = true;
            DigitalReceive = false;
            TrackingCmdWithoutLimit = false;
            // Assigned after TrackingCmdWithoutLimit is set to false. LowTrackingLevel is not
            // touched here, so it keeps its stored value.
            TrackingCommandTransferDuration = 15;
            TypePriority = 1;
            TransferDurationAllCommand = 50;
            CommandCount = 0;
            CommandMode = 1;
            DurationCommand = 50;
        }

        #endregion

        #region CZG Parameters

        #region SecureSignalFreq

        /// <summary>
        /// Each *_Param property holds the parameter object. The plain property beside it reads or
        /// writes the value through GetCzgParameterValue or SetCzgParameterValue.
        /// </summary>
        public ICzgParameter<int> SecureSignalFreq_Param { get; private set; }

        public int SecureSignalFreq
        {
            get { return GetCzgParameterValue(SecureSignalFreq_Param); }
            set { SetCzgParameterValue(SecureSignalFreq_Param, value); }
        }

        #endregion

        #region
        public ICzgParameter<bool> TrackingCmdWithoutLimit_Param { get; private set; }

        public bool TrackingCmdWithoutLimit
        {
            get { return GetCzgParameterValue(TrackingCmdWithoutLimit_Param); }
            set { SetCzgParameterValue(TrackingCmdWithoutLimit_Param, value); }
        }
        #endregion

        #region IsOn

        public ICzgParameter<bool> IsOn_Param { get; private set; }

        public bool IsOn
        {
            get { return GetCzgParameterValue(IsOn_Param); }
            set { SetCzgParameterValue(IsOn_Param, value); }
        }

        #endregion

        #region NominalBandwidth

        public ICzgParameter<int> NominalBandwidth_Param { get; private set; }

        public int NominalBandwidth
        {
            get { return GetCzgParameterValue(NominalBandwidth_Param); }
            set { SetCzgParameterValue(NominalBandwidth_Param, value); }
        }

        #endregion

        #region CentralFreq

        public ICzgParameter<double> CentralFreq_Param { get; private set; }

        public double CentralFreq
        {
            get { return GetCzgParameterValue(CentralFreq_Param); }
            set { SetCzgParameterValue(CentralFreq_Param, value); }
        }

        #endregion

        #region SpectrumIsInverse

        public ICzgParameter<bool> SpectrumIsInverse_Param { get; private set; }

        public bool SpectrumIsInverse
        {
            get { return GetCzgParameterValue(SpectrumIsInverse_Param); }
            set { SetCzgParameterValue(SpectrumIsInverse_Param, value); }
        }

        #endregion

        #region CmdLevel

        public ICzgParameter<double> CmdLevel_Param { get; private set; }

        public double CmdLevel
        {
            get { return GetCzgParameterValue(CmdLevel_Param); }
            // Clamped to 0..60 before storing. For example, 75 is stored as 60 and -5 as 0.
            set { SetCzgParameterValue(CmdLevel_Param, Math.Min(Math.Max(0, value), 60)); }
        }

        #endregion

        #region AlarmSecureSignLevel

        public ICzgParameter<double> AlarmSecureSignLevel_Param { get; private set; }

        public double AlarmSecureSignLevel
        {
            get { return GetCzgParameterValue(AlarmSecureSignLevel_Param); }
            // Clamped to 0..40, so a value of 55 is stored as 40.
            set { SetCzgParameterValue(AlarmSecureSignLevel_Param, Math.Min(Math.Max(0, value), 40)); }
        }

        #endregion

        #region DigitalReceive

        public ICzgParameter<bool> DigitalReceive_Param { get; private set; }

        public bool DigitalReceive
        {
            get { return GetCzgParameterValue(DigitalReceive_Param); }
            set { SetCzgParameterValue(DigitalReceive_Param, value); }
        }

        #endregion

        #region OutLevelControl

        public ICzgParameter<bool> OutLevelControl_Param { get; private set; }

        public bool OutLevelControl
        {
            get { return GetCzgParameterValue(OutLevelControl_Param); }
            set { SetCzgParameterValue(OutLevelControl_Param, value); }
        }

        #endregion

        #region Telemechanic

        public ICzgParameter<int> Telemechanic_Param { get; private set; }

        public int Telemechanic
        {
            get { return GetCzgParameterValue(Telemechanic_Param); }
            set { SetCzgParameterValue(Telemechanic_Param, value); }
        }

        #endregion

        #region SecureSignCmdLevel

        public ICzgParameter<int> SecureSignCmdLevel_Param { get; private set; }

        public int SecureSignCmdLevel
        {
            get { return GetCzgParameterValue(SecureSignCmdLevel_Param); }
            set
            {
                // Only -6, -9 or -12 are accepted. Any other value is ignored without error and
                // the previous value stays.
                int[] values = { -6, -9, -12 };
                if (!values.Contains(value))
                    return;

                SetCzgParameterValue(SecureSignCmdLevel_Param, value);
            }
        }

        #endregion

        #region LowTrackingLevel

        public ICzgParameter<int> LowTrackingLevel_Param { get; private set; }

        public int LowTrackingLevel
        {
            get { return GetCzgParameterValue(LowTrackingLevel_Param); }
            // Stored as 0 unless TrackingCmdWithoutLimit is already true. Set that flag first, or
            // the level written here is lost.
            set { SetCzgParameterValue(LowTrackingLevel_Param, TrackingCmdWithoutLimit ? value : 0); }
        }


        #endregion

        #region FaultSecureSignalLevel

        public ICzgParameter<double> FaultSecureSignalLevel_Param { get; private set; }

        public double FaultSecureSignalLevel
        {
            get { return GetCzgParameterValue(FaultSecureSignalLevel_Param); }
            set
            {
                // Same 0..40 clamp as the alarm level. For example, -3 is stored as 0.
                SetCzgParameterValue(FaultSecureSignalLevel_Param, Math.Min(Math.Max(0, value), 40));
            }
        }

        #endregion

        #region TelemechanicFreq

        public ICzgParameter<int> TelemechanicFreq_Param { get; private set; }

        public int TelemechanicFreq
        {
            get { return GetCzgParameterValue(TelemechanicFreq_Param); }
            // Clamped to the working band of the current NominalBandwidth, so set the bandwidth
            // first. Changing the bandwidth later does not re-clamp a value already stored. If
            // FreqMin were above FreqMax, the outer Math.Min would make FreqMax win.
            set { SetCzgParameterValue(TelemechanicFreq_Param, Math.Min(FreqMax, Math.Max(FreqMin, value))); }
        }

        #endregion


        #region TrackingCommandTransferDuration

        public ICzgParameter<int> TrackingCommandTransferDuration_Param { get; private set; }

        public int TrackingCommandTransferDuration
        {
            get { return GetCzgParameterValue(TrackingCommandTransferDuration_Param); }
            // Stored without range checks. SetDefault restores it to 15.
            set { SetCzgParameterValue(TrackingCommandTransferDuration_Param, value); }
        }

        #endregion


        #region TypePriority

        public ICzgParameter<int> TypePriority_Param { get; private set; }

        public int TypePriority
        {
            get { return GetCzgParameterValue(TypePriority_Param); }
            // Stored without range checks. InitData and SetDefault both use 1.
            set { SetCzgParameterValue(TypePriority_Param, value); }
        }

        #endregion

        #region TransferDurationAllCommand

        public ICzgParameter<int> TransferDurationAllCommand_Param { get; private set; }

        public int TransferDurationAllCommand
        {
            get { return GetCzgParameterValue(TransferDurationAllCommand_Param); }
            // Stored without range checks. InitData and SetDefault both use 50.
            set { SetCzgParameterValue(TransferDurationAllCommand_Param, value); }
        }

        #endregion

        #region CommandCount

        public ICzgParameter<int> CommandCount_Param { get; private set; }

        public int CommandCount
        {
            get { return GetCzgParameterValue(CommandCount_Param); }
            // Stored as given. It is separate from the length of the Signals list, which
            // OnSignalsCountChanged resizes from the block's signal count.
            set { SetCzgParameterValue(CommandCount_Param, value); }
        }

        #endregion

        #region CommandMode

        public ICzgParameter<int> CommandMode_Param { get; private set; }

        public int CommandMode
        {
            get { return GetCzgParameterValue(CommandMode_Param); }
            // Stored without checks. Both InitData and SetDefault use 1.
            set { SetCzgParameterValue(CommandMode_Param, value); }
        }

        #endregion

        #region DurationCommand

        public ICzgParameter<int> DurationCommand_Param { get; private set; }

        public int DurationCommand
        {
            get { return GetCzgParameterValue(DurationCommand_Param); }
            // Stored without range checks. InitData and SetDefault both use 50.
            set { SetCzgParameterValue(DurationCommand_Param, value); }
        }

        #endregion

        #endregion


    }
}
