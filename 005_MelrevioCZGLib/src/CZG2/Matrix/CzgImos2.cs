/*
 * Represents one input signal of a matrix owned by a CzgMatrix2, holding its settings in parameter
 * objects that the constructor creates and that properties read and write through
 * GetCzgParameterValue and SetCzgParameterValue. Name and address changes are reported back to the
 * owning matrix. The matrix and its owning configuration are also consulted for this input's
 * position (Index), version and license checks, and lookups in indication measurings, slow logic
 * inputs and block lists. Many derived properties, such as the preferred name, seriousness, group
 * number and settlement cycle name, branch on the concrete class and SignalType of the attached
 * DiscreteSignal. The same object also serves as a data-set entry, a switch control source, an
 * addressable item and a settlement cycle input through the interfaces it implements.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.Properties;
using System.Globalization;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Blocks;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CZG2.SlowLogic;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using static IEC61850.CidEnums;
using IEC61850TreeModel;
using Melrevio.Common;


namespace Melrevio.CZGLib.CZG2.Matrix
{
    /// <summary>
    /// Дискретный сигнал (входной сигнал матрицы)
    /// </summary>
    [Serializable]
    public class CzgImos2 : CZGObject<CzgMatrix2>, ICzgImos, IDataSetViewModel, ISwitchControlSignalSource, IAddressable,
        ISettlementCycleSignalInput, IClientSignal
    {
       

        /// <summary>
        /// Creates every parameter object before any property can be read, since each property
        /// getter and setter goes through its parameter. Only the name parameter gets a change
        /// callback (OnNameChanged). The default imosIndex of -1 makes ImosIndex fall back to the
        /// position in the owning matrix.
        /// </summary>
        public CzgImos2(int imosIndex = -1)
        {
            Name_Param = CreateLangStringParameter("", "", "", OnNameChanged);
            FSAddress_Param = CreateLangStringParameter("", "", "", null);

            UsedByOffMatrix_Param = CreateCzgParameter<bool>();
            Oscillography_Param = CreateCzgParameter(false);
            ChangeOscillographyEnabled_Param = CreateCzgParameter(true);
            OscillographyStartEnabled_Param = CreateCzgParameter(true);
            OscillographyStart0to1_Param = CreateCzgParameter(false);
            OscillographyStart1to0_Param = CreateCzgParameter(false);
            OscillographyControlSignalName_Param = CreateLangStringParameter(string.Empty, "", "", null);
            TransferingToAsu_Param = CreateCzgParameter(false);
            FixingInAsu_Param = CreateCzgParameter(false);
            StartRecordEthernetTrafficEnabled_Param = CreateCzgParameter(false);
            RegistratorJournal_Param = CreateCzgParameter(false);
            UseInCalc_Param = CreateCzgParameter(false);
            DiscreteSignal_Param = CreateCzgParameter<CzgDiscreteSignal>();
            ProtectSubObject_Param = CreateCzgParameter<Melrevio.CZGLib.CZG.CzgProtectSubObject>();
            ExternalSignalization_Param = CreateCzgParameter<bool>();
            WarningSignalization_Param = CreateCzgParameter<bool>();
            ProtectionGroup_Param = CreateCzgParameter<CzgProtectGroup>();
            Iec61860Name_Param = CreateCzgParameter<string>(string.Empty);
            Id_Param = CreateCzgParameter<int>(0);
            UsedByIndicationMeasuring_Param = CreateCzgParameter(false);
            UsedByMatrixCommand_Param = CreateCzgParameter(false);
            TransferToLogic_Param = CreateCzgParameter<bool>();
            Allowed = true;

            _imosIndex = imosIndex;
        }

        /// <summary>
        /// Raises the name-changed notification without altering Name, so the owner reacts as if
        /// the input had been renamed.
        /// </summary>
        public void ChangeName()
        {
            OnNameChanged();
        }

        /// <summary>
        /// Empties this input's name. When the attached signal is a CzgReceptCircuitDiscreteSignal,
        /// its circuit's name is emptied too; other signal kinds keep their names.
        /// </summary>
        public void ClearReceptCircuit()
        {
            Name = string.Empty;
            var receptDiscreteSignal = DiscreteSignal as CzgReceptCircuitDiscreteSignal;
            if (receptDiscreteSignal != null)
            {
                receptDiscreteSignal.ReceptCircuit.Name = string.Empty;
            }
        }

        /// <summary>
        /// Pushes the flag down to the underlying source before storing it here. Analog input
        /// signals other than CzgAngAnalogInputSignal get it on their Chain, and a
        /// CzgCalcMeasFloatSignal gets it on its wrapped Signal. Any other signal type, or no
        /// signal, only gets the local flag.
        /// </summary>
        public void SetOscillography(bool osc)
        {
            var analogSignal = DiscreteSignal as CzgBaseAnalogInputSignal;
            if (analogSignal != null && !(analogSignal is CzgAngAnalogInputSignal))
            {
                analogSignal.Chain.Oscillography = osc;
            }
            else
            {
                var calcMeasSignal = DiscreteSignal as CzgCalcMeasFloatSignal;
                if (calcMeasSignal != null)
                    calcMeasSignal.Signal.Oscillography = osc;
            }

            Oscillography = osc;
        }

        /// <summary>
        /// Runs the base notification first, then lets the owning matrix react; with no owner only
        /// the base part runs.
        /// </summary>
        protected override void OnNameChanged()
        {
            base.OnNameChanged();
            if (Owner != null)
                Owner.OnImosNameChanged(this);
        }

        /// <summary>
        /// Called from the FSAddress setter only after a real change, passing the value from before
        /// the change to the matrix.
        /// </summary>
        private void OnFSAddressChanged(string prevValue)
        {
            if (Owner != null)
                Owner.OnImosFSAddressChanged(this, prevValue);
        }

        /// <summary>
        /// Delegates to the matrix entry at this input's position, so it needs an owner.
        /// </summary>
        public bool HasActiveLinks(CzgDigitalBlock block) => Owner[Index].HasActiveLinks(block);

        /// <summary>
        /// Produces a one-based label: Index 0 and Name "Trip" give "1:Trip". DisplayText returns
        /// the same text.
        /// </summary>
        public override string ToString()
        {
            return $"{Index + 1}:{Name}";
        }

        [SerializeIgnore] public ICzgParameter<bool> UsedByOffMatrix_Param { get; private set; }

        /// <summary>
        /// Используется в выключателе
        /// </summary>
        public bool UsedByOffMatrix
        {
            get { return GetCzgParameterValue<bool>(UsedByOffMatrix_Param); }
            set { SetCzgParameterValue(UsedByOffMatrix_Param, value); }
        }

        [SerializeIgnore] public ICzgParameter<bool> Oscillography_Param { get; private set; }

        /// <summary>
        /// Включение сигнала в файл осциллограммы (8508)
        /// </summary>
        public bool Oscillography
        {
            get { return GetCzgParameterValue(Oscillography_Param); }
            set { SetCzgParameterValue(Oscillography_Param, value); }
        }

        [SerializeIgnore] public ICzgParameter<bool> ChangeOscillographyEnabled_Param { get; private set; }

        public bool ChangeOscillographyEnabled
        {
            get { return GetCzgParameterValue(ChangeOscillographyEnabled_Param); }
            set { SetCzgParameterValue(ChangeOscillographyEnabled_Param, value); }
        }

        [SerializeIgnore] public ICzgParameter<bool> OscillographyStartEnabled_Param { get; private set; }

        /// <summary>
        /// Разрешен пуск по осциллографу
        /// </summary>
        public bool OscillographyStartEnabled
        {
            get { return GetCzgParameterValue(OscillographyStartEnabled_Param); }
            set { SetCzgParameterValue(OscillographyStartEnabled_Param, value); }
        }

        [SerializeIgnore] public ICzgParameter<bool> OscillographyStart0to1_Param { get; private set; }

        /// <summary>
        /// Пуск по переднему фронту
        /// </summary>
        public bool OscillographyStart0to1
        {
            get { return GetCzgParameterValue(OscillographyStart0to1_Param); }
            set { SetCzgParameterValue(OscillographyStart0to1_Param, value); }
        }

        [SerializeIgnore] public ICzgParameter<bool> OscillographyStart1to0_Param { get; private set; }

        /// <summary>
        /// Пуск по заднему фронту
        /// </summary>
        public bool OscillographyStart1to0
        {
            get { return GetCzgParameterValue(OscillographyStart1to0_Param); }
            set { SetCzgParameterValue(OscillographyStart1to0_Param, value); }
        }

        [SerializeIgnore] public LangStringParameter OscillographyControlSignalName_Param { get; private set; }

        /// <summary>
        /// Наименование управляемого осциллографом сигнала
        /// </summary>
        public string OscillographyControlSignalName
        {
            get { return GetCzgParameterValue(OscillographyControlSignalName_Param); }
            set { SetCzgParameterValue(OscillographyControlSignalName_Param, value); }
        }

        [SerializeIgnore] public ICzgParameter<bool> TransferingToAsu_Param { get; private set; }

        /// <summary>
        /// ПЕРЕДАВАТЬ В АСУ ТП = Предупредительная сигнализация
        /// </summary>
        public bool TransferingToAsu
        {
            get { return GetCzgParameterValue(TransferingToAsu_Param); }
            set { SetCzgParameterValue(TransferingToAsu_Param, value); }
        }

        [SerializeIgnore] public ICzgParameter<bool> FixingInAsu_Param { get; private set; }

        /// <summary>
        /// Запрещенные действия! В АСУ ТП = Аварийная сигнализация
        /// </summary>
        public bool FixingInAsu
        {
            get { return GetCzgParameterValue(FixingInAsu_Param); }
            set { SetCzgParameterValue(FixingInAsu_Param, value); }
        }

        [SerializeIgnore] public ICzgParameter<CzgDiscreteSignal> DiscreteSignal_Param { get; private set; }

        public CzgDiscreteSignal DiscreteSignal
        {
            get { return GetCzgParameterValue(DiscreteSignal_Param); }
            set { SetCzgParameterValue(DiscreteSignal_Param, value); }
        }

        [SerializeIgnore] public ICzgParameter<Melrevio.CZGLib.CZG.CzgProtectSubObject> ProtectSubObject_Param { get; private set; }

        public Melrevio.CZGLib.CZG.CzgProtectSubObject ProtectSubObject
        {
            get { return GetCzgParameterValue(ProtectSubObject_Param); }
            set { SetCzgParameterValue(ProtectSubObject_Param, value); }
        }

        /// <summary>
        /// Seriousness is not stored; it is derived from TransferingToAsu and FixingInAsu and
        /// written back into them.
        /// </summary>
        public ImosSignalSeriousness ImosSignalSeriousness
        {
            get
            {
                bool existTransferingToAsuParam = Owner?.Owner?.ExistTransferingToAsuParam() ?? false;

                // The signal counts only when it is present, eligible per
                // TransferringToAsuEnabled, not a service signal, and has TransferingToAsu set.
                // Otherwise the result is Warning when the configuration reports the transferring
                // parameter, and None when it does not or there is no configuration.
                if (!(DiscreteSignal != null && TransferringToAsuEnabled && DiscreteSignal.SignalType != CzgDiscreteSignalType.ServiceSignal) || !TransferingToAsu)
                    return existTransferingToAsuParam ? ImosSignalSeriousness.Warning : ImosSignalSeriousness.None;

                // For an eligible, transferred signal, FixingInAsu selects Abnormal over Warning.
                return FixingInAsu ? ImosSignalSeriousness.Abnormal : ImosSignalSeriousness.Warning;
            }
            set
            {
                bool existTransferingToAsuParam = Owner?.Owner?.ExistTransferingToAsuParam() ?? false;

                // Writes are dropped for missing, ineligible or service signals. A null
                // DiscreteSignal is caught by the first check before SignalType is read.
                if (!(DiscreteSignal != null && TransferringToAsuEnabled) || DiscreteSignal.SignalType == CzgDiscreteSignalType.ServiceSignal)
                    return;

                // When the configuration has the transferring parameter, only FixingInAsu changes
                // and TransferingToAsu is left as it is. Otherwise Warning and Abnormal switch
                // TransferingToAsu on and None switches it off. Other enum values change nothing.
                switch (value)
                {
                    case ImosSignalSeriousness.Warning:
                        if (!existTransferingToAsuParam)
                            TransferingToAsu = true;
                        FixingInAsu = false;
                        break;
                    case ImosSignalSeriousness.Abnormal:
                        if (!existTransferingToAsuParam)
                            TransferingToAsu = true;
                        FixingInAsu = true;
                        break;
                    case ImosSignalSeriousness.None:
                        if (!existTransferingToAsuParam)
                            TransferingToAsu = false;
                        FixingInAsu = false;
                        break;
                }
            }
        }

        [SerializeIgnore] public ICzgParameter<bool> ExternalSignalization_Param { get; private set; }

        /// <summary>
		/// Внешняя сигнализация
		/// </summary>
		public bool ExternalSignalization
        {
            get { return GetCzgParameterValue(ExternalSignalization_Param); }
            set { SetCzgParameterValue(ExternalSignalization_Param, value); }
        }

        /// <summary>
        /// Gives false with no signal, for CP signals and for instrument movement outputs. A
        /// CzgProtectOutputDiscreteSignal follows RegistrationAndStartOscillographyEnabled of its
        /// protect output. Every other signal gives true, including one typed ProtectOutput that is
        /// not a CzgProtectOutputDiscreteSignal.
        /// </summary>
        public bool TransferringToAsuEnabled
        {
            get
            {
                if (DiscreteSignal == null)
                    return false;

                if (DiscreteSignal.IsCPSignal || DiscreteSignal.SignalType == CzgDiscreteSignalType.InstrumentMovementOutput)
                    return false;

                var protectOutputSignal = DiscreteSignal as CzgProtectOutputDiscreteSignal;
                if (DiscreteSignal.SignalType == CzgDiscreteSignalType.ProtectOutput && protectOutputSignal != null)
                    return protectOutputSignal.ProtectOutput.RegistrationAndStartOscillographyEnabled;

                return true;
            }
        }

        /// <summary>
        /// Builds a name from the attached signal for five signal types, and falls back to Name for
        /// other types or when no signal is attached.
        /// </summary>
        public string PreferredName
        {
            get
            {
                if (DiscreteSignal != null)
                {
                    // Each case casts directly, so a signal whose SignalType does not match its
                    // concrete class throws InvalidCastException here.
                    switch (DiscreteSignal.SignalType)
                    {
                        case CzgDiscreteSignalType.ServiceSignal:
                            var serviceSignal = (CzgServiceSignalDiscreteSignal)DiscreteSignal;
                            return serviceSignal.ServiceSignal.Name;
                        case CzgDiscreteSignalType.InstrumentMovementOutput:
                            var instrumentSignal = (CzgInstrumentMovementOutputDiscreteSignal)DiscreteSignal;
                            // Appends the one-based output number to a resource prefix:
                            // InstrumentMovementOutputIndex 2 gives "<prefix> 3".
                            return string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.CzgImos2_PreferredName_Б, instrumentSignal.InstrumentMovementOutputIndex + 1);
                        case CzgDiscreteSignalType.ProtectOnOff:
                            var protectSignal = (CzgProtectDiscreteSignal)DiscreteSignal;
                            return string.Format(CultureInfo.InvariantCulture, "{0} {1}", protectSignal.Protect.Name, Resources.CzgImos2_PreferredName_Ввод);
                        case CzgDiscreteSignalType.ProtectOutput:
                            var protectOutputSignal = (CzgProtectOutputDiscreteSignal)DiscreteSignal;
                            return string.Format(CultureInfo.InvariantCulture, "{0} {1}", protectOutputSignal.Protect.Name, protectOutputSignal.ProtectOutput.Name);
                        case CzgDiscreteSignalType.ReceptCircuit:
                            var receptSignal = (CzgReceptCircuitDirectDiscreteSignal)DiscreteSignal;
                            return receptSignal.ReceptCircuit.Name;
                    }
                }

                return Name;
            }
        }

		[SerializeIgnore] public ICzgParameter<bool> WarningSignalization_Param { get; private set; }

		/// <summary>
		/// Предупредительная сигнализация
		/// </summary>
		public bool WarningSignalization
		{
			get { return GetCzgParameterValue(WarningSignalization_Param); }
			set { SetCzgParameterValue(WarningSignalization_Param, value); }
		}

        /// <summary>
        /// Флаг использования в подсчетах
        /// </summary>
        public bool IsUsedInLogicBlockState { get; set; } = true;

        /// <summary>
        /// Старое имя
        /// </summary>
        public string OldName = string.Empty;

        [SerializeIgnore]
        public ICzgParameter<Melrevio.CZGLib.CZG2.Protects.CzgProtectGroup> ProtectionGroup_Param { get; private set; }

        public Melrevio.CZGLib.CZG2.Protects.CzgProtectGroup ProtectionGroup
        {
            get { return GetCzgParameterValue(ProtectionGroup_Param); }
            set { SetCzgParameterValue(ProtectionGroup_Param, value); }
        }

        /// <summary>
        /// Строка в матрице
        /// </summary>
        public CzgMatrixRow2 MatrixRow => Owner.Maybe(matrix => matrix.Rows[Index]);

        [SerializeIgnore] public ICzgParameter<string> Iec61860Name_Param { get; private set; }

        /// <summary>
        /// For protect output signals, the getter reads the name from the protect output's
        /// Iec61850Name. The setter always writes the stored parameter, which the getter returns
        /// only for other signal types.
        /// </summary>
        public string Iec61860Name
        {
            get
            {
                // Maybe with a false default treats a null signal as not being a protect output.
                return DiscreteSignal.Maybe(x => x.SignalType == CzgDiscreteSignalType.ProtectOutput, false)
                    ? DiscreteSignal?.As<CzgProtectOutputDiscreteSignal>().ProtectOutput.Iec61850Name
                    : GetCzgParameterValue(Iec61860Name_Param);
            }
            set { SetCzgParameterValue(Iec61860Name_Param, value); }
        }

        /// <summary>
        /// Each instance starts with its own SyncDataSet, which is excluded from serialization.
        /// </summary>
        [SerializeIgnore] public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();
        /// <summary>
        /// Consulted by ImosNameCanBeChangedByUser to decide whether renaming is allowed under the
        /// Tsvp and DesignerLogic host types.
        /// </summary>
        public bool IsFlex { get; set; }

        public bool IsCPSignal => DiscreteSignal?.IsCPSignal ?? false;

        public bool IsSlowLogicOutput => DiscreteSignal?.IsSlowLogicOutput ?? false;

        /// <summary>
        /// True only for a service signal placed at zero-based position 15 in the matrix.
        /// </summary>
        public bool IsDiagnosticLEDs => DiscreteSignal?.SignalType == CzgDiscreteSignalType.ServiceSignal && Index == 15;

        public bool IsSettlementCycleSignal => DiscreteSignal is CzgSettlementDiscreteSignal;

        [SerializeIgnore] public ICzgParameter<int> Id_Param { get; private set; }

        /// <summary>
        /// Id-ся используются для индексации в ТСВ-схеме. Начинаются с 1.
        /// </summary>
        public int Id
        {
            // The constructor's default of 0 lies outside the one-based range until an Id is
            // assigned.
            get { return GetCzgParameterValue(Id_Param); }
            set { SetCzgParameterValue(Id_Param, value); }
        }

        [SerializeIgnore] public ICzgParameter<bool> StartRecordEthernetTrafficEnabled_Param { get; private set; }

        [SerializeIgnore] public ICzgParameter<bool> RegistratorJournal_Param { get; private set; }

        public bool StartRecordEthernetTrafficEnabled
        {
            get { return GetCzgParameterValue(StartRecordEthernetTrafficEnabled_Param); }
            set { SetCzgParameterValue(StartRecordEthernetTrafficEnabled_Param, value); }
        }

        [SerializeIgnore] public ICzgParameter<bool> UsedByIndicationMeasuring_Param { get; private set; }

        public bool UsedByIndicationMeasuring
        {
            get
            {
                // A reference from any indication measuring in the configuration makes this true,
                // whatever the stored flag says. Reference equality is used, so an equal but
                // distinct object does not count.
                bool existToMatrix = Owner?.Owner?.IndicationMeasurings?.Any(x => ReferenceEquals(x.Imos, this)) == true;
                if (existToMatrix)
                    return true;

                return GetCzgParameterValue(UsedByIndicationMeasuring_Param);
            }
            set { SetCzgParameterValue(UsedByIndicationMeasuring_Param, value); }
        }

        [SerializeIgnore] public ICzgParameter<bool> UsedByMatrixCommand_Param { get; private set; }

        public bool UsedByMatrixCommand
        {
            get { return GetCzgParameterValue(UsedByMatrixCommand_Param); }
            set { SetCzgParameterValue(UsedByMatrixCommand_Param, value); }
        }

        /// <summary>
        /// Backing field kept outside the parameter set created in the constructor.
        /// </summary>
        private bool _usedTwflParameters;

        /// <summary>
        /// Turning this on locks the oscillography choice and forces Oscillography on. Turning it
        /// off only unlocks the choice and leaves Oscillography as it was.
        /// </summary>
        public bool UsedTwflParameters
        {
            get { return _usedTwflParameters; }
            set
            {
                _usedTwflParameters = value;
                ChangeOscillographyEnabled = !value;
                if (value)
                    Oscillography = true;
            }
        }

        /// <summary>
        /// Включение в журнал записи пуска
        /// </summary>
        public bool RegistratorJournalEnabled
        {
            get { return GetCzgParameterValue(RegistratorJournal_Param); }
            set { SetCzgParameterValue(RegistratorJournal_Param, value); }
        }

        [SerializeIgnore] public ICzgParameter<bool> UseInCalc_Param { get; private set; }

        public bool UseInCalcEnabled
        {
            get { return GetCzgParameterValue(UseInCalc_Param); }
            set { SetCzgParameterValue(UseInCalc_Param, value); }
        }

        public CZGParameter<bool> TransferToLogic_Param;

		public bool TransferToLogic
		{
			get { return GetCzgParameterValue(TransferToLogic_Param); }
			// Returns early on an unchanged value, so the owner is notified only of real changes.
			// The notification needs an owner.
			set
			{
				if (TransferToLogic == value)
					return;

				SetCzgParameterValue(TransferToLogic_Param, value);
				Owner.OnImosTransferToLogicChange(this);
			}
		}

        /// <summary>
        /// Регистратор событий
        /// </summary>
        public ICZGRegistratorEvent RegistratorEvent { get; set; }

        /// <summary>
        /// Exposes the owning matrix as this input's component.
        /// </summary>
        public ICzgComponent CzgComponent { get { return Owner; } }

        /// <summary>
        /// Computed by asking the owner on every read, so it requires an owner.
        /// </summary>
        public int Index { get { return Owner.IndexOf(this); } }

        /// <summary>
        /// -1 means no fixed index was given at construction.
        /// </summary>
        private int _imosIndex;
        public int ImosIndex
        {
            // Constructed with the default -1 and sitting at matrix position 4, this gives 4;
            // constructed with 7, it gives 7 wherever the input sits. The setter is private, so
            // only the constructor fixes the value.
            get { return _imosIndex == -1 ? Index : _imosIndex; }
            private set { _imosIndex = value; }
        }

	    /// <summary>
	    /// Входной сигнал
	    /// </summary>
	    public string GroupNumber
	    {
		    get
		    {
			    // Without the Is4511Not5000 flag on the configuration (this includes having no
			    // owner), the group number is the one-based index: Index 2 gives "3".
			    if (Owner?.Owner?.Is4511Not5000 != true)
				    return (Index + 1).ToString();

			    // Non-CP signals get "FL_" plus the one-based index. A null signal does not
			    // compare equal to false here, so it falls through to the empty string below.
			    if (DiscreteSignal?.IsCPSignal == false)
				    return String.Format(CultureInfo.CurrentUICulture, "FL_{0}", Index + 1);

			    return DiscreteSignal?.GroupNumber ?? String.Empty;
		    }
	    }

        /// <summary>
        /// Reports "bool" when no signal is attached.
        /// </summary>
        public string SignalTypeCaption => DiscreteSignal?.SignalTypeCaption ?? "bool";

        [SerializeIgnore] public LangStringParameter FSAddress_Param { get; private set; }

        public string FSAddress
        {
            get { return GetCzgParameterValue(FSAddress_Param); }
            set
            {
                string prevValue;

                if (Is4508)
                {
                    if (FSAddress_Param.Ru == value && FSAddress_Param.En == value && FSAddress_Param.Es == value)
                        return;
                    prevValue = FSAddress_Param.En;
                    FSAddress_Param.Ru = FSAddress_Param.En = FSAddress_Param.Es = value;
                }
                else
                {
                    // Older configurations compare and write through the parameter accessors,
                    // returning early when nothing changes.
                    prevValue = GetCzgParameterValue(FSAddress_Param);
                    if (prevValue == value)
                        return;
                    SetCzgParameterValue(FSAddress_Param, value);
                }
                
                // Reached only on a real change, so the matrix sees each change once, together
                // with the old value.
                OnFSAddressChanged(prevValue);
            }
        }

        /// <summary>
        /// False when there is no owner or configuration, since the lifted comparison against null
        /// yields false.
        /// </summary>
        private bool Is4508 => Owner?.Owner?.CzgVersion >= (CZGVersion)"4.5.0.8";

        [SerializeIgnore]
        public LangStringParameter Name_Param { get; set; }

        #region Переопределенные Properties

        public override string Name
        {
            get { return GetCzgParameterValue(Name_Param); }
            set
            {
                // Assigning the current name returns here, leaving OldName untouched.
                if (Name == value) return;
                // записываем старое имя, если это необходимо

                if (OldName != value)
                    OldName = Name;

                // Renaming "A" to "B" stores "A" in OldName. Renaming back to "A" leaves OldName
                // as "A", because it already equals the new value. The parameter's Owner is
                // reassigned after every write.
                SetCzgParameterValue(Name_Param, value);
                Name_Param.Owner = this;
            }
        }

        #endregion

        /// <summary>
        /// Сигнал в виде строки: можно непосредственно вставлять в ЛЗГ-схему
        /// </summary>
        public string DisplayText
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Сигнал используемый в логике
        /// </summary>
        public bool IsVisibleOutput
        {
            get
            {
                // && binds tighter than ||. The result is true when the name is not the reserve
                // resource string and the input is used in logic block state, or when the signal
                // is neither a CzgDigitalProtectServiceDiscreteSignal nor a CzgBlockStatusSignal.
                return !(Name.Equals(Melrevio.CZGLib.Properties.Resources.Reserv)
                        || !IsUsedInLogicBlockState)
                       || !(DiscreteSignal is CzgDigitalProtectServiceDiscreteSignal)
                       && !(DiscreteSignal is CzgBlockStatusSignal);
            }
        }

        public bool IsHFPPAnalogSignal => DiscreteSignal is CzgHFPPAnalogSignal;

        public bool IsDigitalProtectSignal => DiscreteSignal is CzgDigitalProtectServiceDiscreteSignal;

        public bool ImosNameCanBeChangedByUser
        {
            get
            {
                var config = Owner?.Owner;

                // Renaming needs both a configuration and an attached signal.
                if (config == null || DiscreteSignal == null)
                    return false;

                int varGenerator;
                // The host application type is read from the configuration as an int and cast to
                // CzgGeneratorLicense.
                CzgConfigBase.GetHostAppType(config, out varGenerator);
                var varGen = (CzgGeneratorLicense)varGenerator;

                // Five host types always pass. Tsvp passes only for flex inputs. DesignerLogic
                // passes for flex inputs, or for non-flex ones when the project allows editing
                // hard logic. Any other host refuses.
                if (!(new[] {CzgGeneratorLicense.Fing, CzgGeneratorLicense.Host, CzgGeneratorLicense.CzgTester, CzgGeneratorLicense.Monitoring, CzgGeneratorLicense.MonitoringSMSV}).Contains(varGen) &&
                    !(varGen == CzgGeneratorLicense.Tsvp && IsFlex) &&
                    !(varGen == CzgGeneratorLicense.DesignerLogic && IsFlex) &&
                    !(varGen == CzgGeneratorLicense.DesignerLogic && !IsFlex && config.Project.EditHardLogic))
                    return false;

                // Even on a permitted host, only the seven listed signal types allow renaming.
                if (!(new[]
                {
                    CzgDiscreteSignalType.None, CzgDiscreteSignalType.ProtectCalculatedSignal, CzgDiscreteSignalType.ReceptCircuitCalculatedSignal, CzgDiscreteSignalType.ProtectOutput,
                    CzgDiscreteSignalType.LogicalSignal, CzgDiscreteSignalType.SettlementCycleSignal, CzgDiscreteSignalType.ServiceSettlementCycleSignal
                }).Contains(DiscreteSignal.SignalType))
                    return false;

                return true;
            }
        }

        public override string GetPath()
        {
            // Joins a resource prefix with the one-based index and the name.
            return Resources.MatrixInput + $"{Index + 1} {Name}";
        }

        public int GetSlowLogicInputIndex()
        {
            var config = OwnerHelper.GetOwner<CzgConfig2>(this);
            // Finds the configuration's slow logic input bound to this exact instance. Returns -1
            // when there is no CzgConfig2 owner or no match.
            return config?.SlowLogicInputs.FirstOrDefault(x => x.Imos == this)?.Index ?? -1;
        }

        #region IIEC61850Signal

        public string Title => Name;

        public bool Selected { get; set; }

        public bool Allowed
        {
            get
            {
                // An input backed by a CzgProtectOutputDiscreteSignal is allowed only when
                // registration is enabled for that signal; every other input is allowed. The
                // computed result is stored in the field on every read.
                allowed = !(DiscreteSignal is CzgProtectOutputDiscreteSignal) || DiscreteSignal.RegistrationEnabled();
                return allowed;
            }
            set { allowed = value; }
        }

        private bool allowed = false;

        public object Signal => this;

        public int DataSetSignalsIndex { get; set; }

        /// <summary>
        /// One-based display position: DataSetSignalsIndex 0 shows as 1.
        /// </summary>
        public int DisplayIndex => DataSetSignalsIndex + 1;

        public int GroupIndex => Index + 1;

        public string GroupName => Resources.DataSetSettingsViewModel_UpdateProperties_LogicalSignals;

        public LZGUnit MeasuringUnit { get; set; }

        public Originator Originator { get; set; }

        public IecDataSetType DataSetType { get { return IecDataSetType.Discrete; } }

        public string SourceSignal { get; set; }

        public ObjectTypesEnum TypeSourceSignal { get; set; }

        /// <summary>
        /// GroupIndex 3 and Title "Trip" give "3: Trip".
        /// </summary>
        public string TitleWithNumber => $"{GroupIndex}: {Title}";

        #endregion IIEC61850Signal
        public string Address
        {
            get => FSAddress;
            set => SetAddress(value);
        }

        public void SetAddress(string value)
        {
            // Assigns FSAddress only when the value differs, so unchanged addresses cause no write
            // or notification.
            if (FSAddress != value)
                FSAddress = value;
        }

        #region ISwitchControlSignalSource

        public string SignalDescription => Name;

        /// <summary>
        /// Reflects only the name parameter's own change state.
        /// </summary>
        public bool NameIsChanged => Name_Param.IsChanged;
        
        #endregion ISwitchControlSignalSource

        #region IClientSignal Member

        /// <summary>
        /// Reports this class, not the type of the attached discrete signal.
        /// </summary>
        public Type SignalType => typeof(CzgImos2);

        #endregion 

        #region ISettlementCycleSignalInput

        public string SettlementCycleInputName
        {
            get
            {
                var config = OwnerHelper.GetOwner<CzgConfig2>(this);
                var receptOutput = DiscreteSignal as CzgReceptCircuitDiscreteSignal;

                // Falls back to ToString when this input is not inside a CzgConfig2 or when its
                // signal is not a CzgReceptCircuitDiscreteSignal.
                if (config == null || receptOutput==null)
                    return ToString();

                // When the circuit's block has an extended parent block, that parent supplies the
                // name and numbering; otherwise the circuit's own block does. The cassette falls
                // back the same way.
                var extBlock = config.BlockList.GetParentExtendedBlock(receptOutput.ReceptCircuit.Owner as CzgDigitalInputsBlock);
                var cassette = extBlock?.Cassette ?? receptOutput.ReceptCircuit.Owner.Cassette;

                // Inputs under a CzgDigitalBlock parent are numbered in groups of 16 by their
                // block's position among its extended blocks: position 1 with InputIndex 3 gives
                // (1+1)*16+3+1 = 36. Otherwise InputIndex 3 gives 4. A cassette adds a "<cassette
                // name>-" prefix.
                return string.Format(CultureInfo.CurrentCulture, "{0}{1}: {2}",
                    cassette != null ? string.Format("{0}-", cassette.Name) : string.Empty,
                    // в ресурсы не выделяется
                    extBlock?.Name ?? receptOutput.ReceptCircuit.Owner.Name,
                    extBlock is CzgDigitalBlock ? (extBlock.ExtendedBlocks.IndexOf(receptOutput.ReceptCircuit.Owner) + 1) * 16 + receptOutput.ReceptCircuit.InputIndex + 1 : receptOutput.ReceptCircuit.InputIndex + 1);
            }
        }

        /// <summary>
        /// Settlement cycle inputs built from this object are always discrete.
        /// </summary>
        public TypeSignal SettlementCycleTypeSignal => TypeSignal.Discrete;

        #endregion

        /// <summary>
        /// What the recorder uses this input for (the switch editor of 031 reads it).
        /// </summary>
        public RegistratorPurpose RegistratorPurpose { get; set; }
    }
}
