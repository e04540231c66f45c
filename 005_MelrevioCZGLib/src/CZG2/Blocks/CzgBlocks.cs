/*
 * Describes one digital signal (a bit) of a block and the output-signal variant built on it. The
 * base class creates its name, full name, threshold, impulse-voltage, current, settings-template
 * and relay settings as CZG parameters in its constructor, and every property reads and writes
 * them through GetCzgParameterValue and SetCzgParameterValue. Position values such as Index,
 * InputIndex, OutputIndex and GroupIndex are found by searching the Owner block's lists on each
 * read, so they need an Owner and follow any reordering of those lists. The IClientSignal members
 * expose the bit to data-set tables. The output class adds fixing, setting-change and belonging
 * parameters, and it replaces SignalType, GroupName and the interface Index.
 */
using System;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using static Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessingData;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Blocks {
    [Serializable]
    public abstract class CzgDigitalBlockCircuit : CZGObject<CzgDigitalBlock>, ICzgBlockCircuit, ICzgElement, IDataSetViewModel, IClientSignal {
        /// <summary>
        /// Name_Param is given OnNameChanged as its callback, so a rename reaches the owner block.
        /// The other parameters start at zero or false, and the bit starts allowed and with a name
        /// the user can edit.
        /// </summary>
        protected CzgDigitalBlockCircuit() {
            Name_Param = this.CreateLangStringParameter("", "", "", OnNameChanged);
            FullName_Param = this.CreateLangStringParameter("", "", "");
            ThresholdParam = this.CreateCzgParameter(0);
            ReleaseThresholdParam = this.CreateCzgParameter(0);
            StartImpulsVoltageParam = this.CreateCzgParameter(0);
            RestartImpulsVoltageParam = this.CreateCzgParameter(0);
            CurrentDurationParam = this.CreateCzgParameter(0);
            CurrentAmpParam = this.CreateCzgParameter(0);
            TriggeredCurrentParam = this.CreateCzgParameter(0.0);
            UnTriggeredCurrentParam = this.CreateCzgParameter(0.0);
            SettingsTemplateParam = this.CreateCzgParameter<CzgProgrammableValue>();
            Relay_Param = this.CreateCzgParameter(false);
            Allowed = true;
            AllowUserEditName = true;
        }

        public LangStringParameter Name_Param { get; set; }

        /// <summary>
        /// The setter returns early on an unchanged name. OldName takes the current name only when
        /// the new value differs from the stored OldName. For example, renaming "A" to "B" sets
        /// OldName to "A". Renaming "B" back to "A" leaves OldName at "A", because the value equals
        /// it.
        /// </summary>
        public override string Name
        {
            get { return GetCzgParameterValue(Name_Param); }
            set
            {
                if (Name == value) return;
                if (OldName != value) OldName = Name;
                SetCzgParameterValue(Name_Param, value);
                Name_Param.Owner = this;
            }
        }

        /// <summary>
        /// The owner block is told about the rename through OnBitNameChanged after the base
        /// handling runs. A bit with no owner skips that call.
        /// </summary>
        protected override void OnNameChanged() {
            base.OnNameChanged();
            if (Owner != null) {
                Owner.OnBitNameChanged(this);
            }
        }

        public LangStringParameter FullName_Param { get; set; }

        public string FullName
        {
            get { return GetCzgParameterValue(FullName_Param); }
            set { SetCzgParameterValue(FullName_Param, value); }
        }

        /// <summary>
        /// This is the component two levels up, the owner of the owning block. It dereferences
        /// Owner, so it needs the bit to be attached.
        /// </summary>
        public ICzgComponent CzgComponent
        {
            get { return Owner.Owner; }
        }

        /// <summary>
        /// Индекс в общем списке
        /// </summary>
        public int Index
        {
            // Each read searches the owner's list again, so the value follows any insertion or
            // removal in that list.
            get { return Owner.IndexOf(this); }
        }

        /// <summary>
        /// Индекс в списке выходных бит
        /// </summary>
        public int OutputIndex
        {
            get { return Owner.OutputBufferCircuits.IndexOf(this); }
        }

        /// <summary>
        /// Индекс в списке входных бит
        /// </summary>
        public int InputIndex
        {
            get { return Owner.InputBufferCircuits.IndexOf(this); }
        }

        ICzgBlock ICzgBlockCircuit.Block
        {
            get { return Owner; }
        }

        /// <summary>
        /// описание сигнала (отображается в таблицах)
        /// </summary>
        public string SignalDescription
        {
            get { return Name; }
        }

        /// <summary>
        /// Имя было изменено
        /// </summary>
        public bool NameIsChanged {
            // This reads the change flag kept by the name parameter itself, not a comparison with
            // OldName.
            get { return Name_Param.IsChanged; }
        }

        /// <summary>
        /// This get-only auto-property has no initializer, so it is null here unless a subclass
        /// overrides it, as the output class does.
        /// </summary>
        public virtual Type SignalType
        {
            get;
        }

        public ICzgParameter<int> ThresholdParam;

        public int Threshold
        {
            get { return this.GetCzgParameterValue(ThresholdParam); }
            set { this.SetCzgParameterValue(ThresholdParam, value); }
        }

        public ICzgParameter<int> ReleaseThresholdParam;

        public int ReleaseThreshold
        {
            get { return this.GetCzgParameterValue(ReleaseThresholdParam); }
            set { this.SetCzgParameterValue(ReleaseThresholdParam, value); }
        }

        public ICzgParameter<int> StartImpulsVoltageParam;

        public int StartImpulsVoltage
        {
            get { return this.GetCzgParameterValue(StartImpulsVoltageParam); }
            set { this.SetCzgParameterValue(StartImpulsVoltageParam, value); }
        }

        public ICzgParameter<int> RestartImpulsVoltageParam;

        public int RestartImpulsVoltage
        {
            get { return this.GetCzgParameterValue(RestartImpulsVoltageParam); }
            set { this.SetCzgParameterValue(RestartImpulsVoltageParam, value); }
        }

        public ICzgParameter<int> CurrentDurationParam;

        public int CurrentDuration
        {
            get { return this.GetCzgParameterValue(CurrentDurationParam); }
            set { this.SetCzgParameterValue(CurrentDurationParam, value); }
        }

        public ICzgParameter<int> CurrentAmpParam;

        public int CurrentAmp
        {
            get { return this.GetCzgParameterValue(CurrentAmpParam); }
            set { this.SetCzgParameterValue(CurrentAmpParam, value); }
        }

        public ICzgParameter<double> TriggeredCurrentParam;

        public double TriggeredCurrent
        {
            get { return this.GetCzgParameterValue(TriggeredCurrentParam); }
            set { this.SetCzgParameterValue(TriggeredCurrentParam, value); }
        }

        public ICzgParameter<double> UnTriggeredCurrentParam;

        public double UnTriggeredCurrent
        {
            get { return this.GetCzgParameterValue(UnTriggeredCurrentParam); }
            set { this.SetCzgParameterValue(UnTriggeredCurrentParam, value); }
        }

        public ICzgParameter<CzgProgrammableValue> SettingsTemplateParam;

        public CzgProgrammableValue SettingsTemplate
        {
            get { return this.GetCzgParameterValue(SettingsTemplateParam); }
            set { this.SetCzgParameterValue(SettingsTemplateParam, value); }
        }

        /// <summary>
        /// Срабатывание реле
        /// </summary>
        public ICzgParameter<bool> Relay_Param
        {
            get;
            private set;
        }

        public bool Relay
        {
            get { return this.GetCzgParameterValue(Relay_Param); }
            set { this.SetCzgParameterValue(Relay_Param, value); }
        }

        /// <summary>
        /// This holds the name from before the last rename, as set by the Name setter. It starts
        /// empty.
        /// </summary>
        public string OldName = string.Empty;

        /// <summary>
        /// Each circuit gets its own SyncDataSet instance from this initializer.
        /// </summary>
        public SyncDataSet SyncDataSet
        {
            get;
            set;
        } = new SyncDataSet();

        public override string ToString() {
            return Name;
        }

        /// <summary>
        /// The Index is made one-based in the path. For example, an owner path "B", Index 0 and
        /// name "X" give "B", the separator, then "1 X".
        /// </summary>
        public override string GetPath() {
            return Owner.GetPath() + Features.PathSeparationSymbol + (Index + 1) + " " + Name;
        }

        /// <summary>
        /// This replaces Name_Param with a new three-language parameter that keeps the
        /// OnNameChanged callback. Any value held by the previous parameter object is not carried
        /// over.
        /// </summary>
        public void CreateName_Param(string ru, string en, string es) {
            Name_Param = this.CreateLangStringParameter(ru, en, es, OnNameChanged);
        }

        #region IClientSignal

        public string Title
        {
            get { return Name; }
        }

        public bool Selected
        {
            get;
            set;
        }

        public bool Allowed
        {
            get;
            set;
        }

        public object Signal
        {
            get { return this; }
        }

        public int DataSetSignalsIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Отображаемый индекс
        /// </summary>
        public int DisplayIndex
        {
            // DataSetSignalsIndex is assigned from outside and is zero-based. This adds one for
            // display, so 0 shows as 1.
            get { return DataSetSignalsIndex + 1; }
        }

        /// <summary>
        /// Индекс сигнала в списке сигналов данных
        /// </summary>
        public int GroupIndex
        {
            // This is one-based from Index, so the third bit in the owner's list (Index 2) gives
            // 3. TitleWithNumber then reads "3: " followed by the name.
            get { return Index + 1; }
        }

        public virtual string GroupName
        {
            // virtual, т.к. в классе CzgDigitalOutputBlockCircuit тоже есть GroupName, с иным значением
            get { return Resources.DataSetSettingsViewModel_UpdateProperties_DiscreteInputs; }
        }

        public LZGUnit MeasuringUnit
        {
            get;
            set;
        }

        public Originator Originator
        {
            get;
            set;
        }

        /// <summary>
        /// Every digital circuit reports the Discrete data-set type.
        /// </summary>
        public IecDataSetType DataSetType
        {
            get { return IecDataSetType.Discrete; }
        }

        public string SourceSignal
        {
            get;
            set;
        }

        public IEC61850.CidEnums.ObjectTypesEnum TypeSourceSignal
        {
            get; set;
        }

        /// <summary>
        /// Номер + Название сигнала канала
        /// </summary>
        public string TitleWithNumber
        {
            get { return GroupIndex + ": " + Title; }
        }

        /// <summary>
        /// Доступно ли пользователю редактировать имя сигнала 
        /// </summary>
        public bool AllowUserEditName {
            get; set;
        }

        #endregion
    }

    /// <summary>
    /// An output bit that adds signal fixing, setting-change permission and protection-type
    /// belonging to the base settings.
    /// </summary>
    [Serializable]
    public abstract class CzgDigitalOutputBlockCircuit : CzgDigitalBlockCircuit, ICzgOutputBlockCircuit, ICzgBlockCircuit, IClientSignal {
        /// <summary>
        /// Signal setting changes are enabled by default, fixing is off, and Belonging starts at
        /// the default value of its type.
        /// </summary>
        protected CzgDigitalOutputBlockCircuit() {
            SignalFixing_Param = this.CreateCzgParameter(false);
            SignalSettingChangeEnabled_Param = this.CreateCzgParameter(true);
            Belonging_Param = this.CreateCzgParameter<Belonging>();
        }

        public ICzgParameter<bool> SignalFixing_Param
        {
            get;
            private set;
        }

        public ICzgParameter<bool> SignalSettingChangeEnabled_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Принадлежность к типу защиты
        /// </summary>
        public ICzgParameter<Belonging> Belonging_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Принадлежность к типу защиты
        /// </summary>
        public Belonging Belonging
        {
            get { return this.GetCzgParameterValue(Belonging_Param); }
            set { this.SetCzgParameterValue(Belonging_Param, value); }
        }

        public bool SignalFixing
        {
            get { return this.GetCzgParameterValue(SignalFixing_Param); }
            set { this.SetCzgParameterValue(SignalFixing_Param, value); }
        }

        public bool SignalSettingChangeEnabled
        {
            get { return this.GetCzgParameterValue(SignalSettingChangeEnabled_Param); }
            set { this.SetCzgParameterValue(SignalSettingChangeEnabled_Param, value); }
        }

        /// <summary>
        /// Always true here. Because it is virtual, a subclass can report a disabled output.
        /// </summary>
        public virtual bool OutputEnabled
        {
            get { return true; }
        }

        public ICZGRegistratorEvent RegistratratorEvent {
            get; internal set;
        }

        public override Type SignalType
        {
            get { return typeof(CzgDigitalOutputBlockCircuit); }
        }

        /// <summary>
        /// When the bit is reached through IClientSignal, its index is its position among the
        /// component's real digital output circuits. The public Index still means its position in
        /// the owner block.
        /// </summary>
        int IClientSignal.Index
        {
            get { return Owner.Owner.GetRealDigitalOutputCircuits.IndexOf(this); }
        }

        public override string GroupName {
            get { return Resources.IEC61850DataImporter_DiscreteOutputs; }
        }
    }
}
