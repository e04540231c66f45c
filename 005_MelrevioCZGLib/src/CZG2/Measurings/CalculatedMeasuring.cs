/*
 * Models one user-defined calculated value and keeps every editable setting in its own typed
 * parameter object, created in the constructors; each property reads or writes through
 * GetCzgParameterValue and SetCzgParameterValue on that object. Some setters also reach the owning
 * list: MeasuringUnit, Name and PushToFP call OnCalculatedMeasuringChanged only when the value
 * differs, SmartFormula calls SyncMmsFcdaIntAddr on every assignment, and OutputFormat raises
 * OutputFormatChanged. The same instance also acts as a data-set entry and client signal. It
 * returns itself as the Signal and picks a discrete or analog data-set type from its unit.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.MeasurementLogger.Settings;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    [Serializable]
    public class CalculatedMeasuring : CZGElement<CalculatedMeasuringList>,
        IDataSetViewModel, ICalculatedValue, IClientSignal
    {
        public override string ToString() => Name;

        public ICzgParameter<LZGUnit> MeasuringUnit_Param { get; private set; }
        public LZGUnit MeasuringUnit
        {
            get => GetCzgParameterValue(MeasuringUnit_Param);
            set
            {
                // Skipping equal values keeps the owner from being notified for an assignment that
                // changes nothing; Name and PushToFP have the same guard, while the other setters
                // store unconditionally.
                if (MeasuringUnit == value) return;
                SetCzgParameterValue(MeasuringUnit_Param, value);
                Owner?.OnCalculatedMeasuringChanged(this);
            }
        }
        /// <summary>
        /// A null unit makes the null-conditional comparison false, so a measuring without a unit
        /// counts as non-logic and DataSetType reports Analog.
        /// </summary>
        public bool IsLogic => MeasuringUnit?.Unit == Unit.Logic;
        /// <summary>
        /// Built from the 0-based Index: Index 0 gives "CALC_1" and Index 4 gives "CALC_5".
        /// </summary>
        public string ImosGroupNumber => "CALC_" + (Index + 1);

        public ICzgParameter<UnitMode> MeasuringUnitMode_Param { get; private set; }
        public UnitMode MeasuringUnitMode
        {
            get => GetCzgParameterValue(MeasuringUnitMode_Param);
            set => SetCzgParameterValue(MeasuringUnitMode_Param, value);
        }

        public ICzgParameter<string> Formula_Param { get; private set; }
        public string Formula
        {
            get => GetCzgParameterValue(Formula_Param);
            set => SetCzgParameterValue(Formula_Param, value);
        }

        public ICzgParameter<string> SmartFormula_Param { get; private set; }
        public string SmartFormula
        {
            get => GetCzgParameterValue(SmartFormula_Param);
            set
            {
                SetCzgParameterValue(SmartFormula_Param, value);
                // There is no equality guard here, so the owner's SyncMmsFcdaIntAddr runs on every
                // assignment, even when the same formula is written again.
                Owner?.SyncMmsFcdaIntAddr();
            }
        }

        public ICzgParameter<string> DisplayFormula_Param { get; private set; }
        public string DisplayFormula
        {
            get => GetCzgParameterValue(DisplayFormula_Param);
            set => SetCzgParameterValue(DisplayFormula_Param, value);
        }

        public ICzgParameter<double> SmoothCoeff_Param { get; private set; }
        public double SmoothCoeff
        {
            get => GetCzgParameterValue(SmoothCoeff_Param);
            set => SetCzgParameterValue(SmoothCoeff_Param, value);
        }

        public ICzgParameter<string> OutputFormat_Param { get; private set; }
        public string OutputFormat
        {
            get => GetCzgParameterValue(OutputFormat_Param);
            set
            {
                SetCzgParameterValue(OutputFormat_Param, value);
                // Raised after the value is stored and on every assignment, so handlers that read
                // OutputFormat see the new value; handlers receive null event args rather than
                // EventArgs.Empty.
                OutputFormatChanged?.Invoke(this, null);
            }
        }

        public event EventHandler OutputFormatChanged;

        public LangStringParameter Name_Param { get; private set; }
        public string Name
        {
            get => GetCzgParameterValue(Name_Param);
            set
            {
                if (Name == value) return;
                SetCzgParameterValue(Name_Param, value);
                Owner?.OnCalculatedMeasuringChanged(this);
            }
        }

        public LangStringParameter MeasuringDescription_Param { get; private set; }
        public string MeasuringDescription
        {
            get => GetCzgParameterValue(MeasuringDescription_Param);
            set => SetCzgParameterValue(MeasuringDescription_Param, value);
        }

        public ICzgParameter<float> MaxValue_Param { get; private set; }
        public float MaxValue
        {
            get => GetCzgParameterValue(MaxValue_Param);
            set => SetCzgParameterValue(MaxValue_Param, value);
        }

        public ICzgParameter<bool> PushToFP_Param { get; private set; }
        public bool PushToFP
        {
            get => GetCzgParameterValue(PushToFP_Param);
            set
            {
                if (PushToFP == value) return;
                SetCzgParameterValue(PushToFP_Param, value);
                Owner?.OnCalculatedMeasuringChanged(this);
            }
        }

        public ICzgParameter<int> DeadBand_Param { get; private set; }
        public int DeadBand
        {
            get => GetCzgParameterValue(DeadBand_Param);
            set => SetCzgParameterValue(DeadBand_Param, value);
        }

        public ICzgParameter<bool> Oscillography_Param { get; private set; }
        public bool Oscillography
        {
            get => GetCzgParameterValue(Oscillography_Param);
            set => SetCzgParameterValue(Oscillography_Param, value);
        }

        public ICzgParameter<bool> ChangeOscillographyEnabled_Param { get; private set; }
        public bool ChangeOscillographyEnabled
        {
            get => GetCzgParameterValue(ChangeOscillographyEnabled_Param);
            set => SetCzgParameterValue(ChangeOscillographyEnabled_Param, value);
        }

        public ICzgParameter<int> Id_Param { get; private set; }
        public int Id
        {
            get => GetCzgParameterValue(Id_Param);
            set => SetCzgParameterValue(Id_Param, value);
        }

        public ICzgParameter<bool> IsVisible_Param { get; private set; }
        public bool IsVisible
        {
            get => GetCzgParameterValue(IsVisible_Param);
            set => SetCzgParameterValue(IsVisible_Param, value);
        }

        public ICzgParameter<bool> EnableInFree_Param{ get; private set; }

        public bool EnableInFree
        {
            get { return GetCzgParameterValue(EnableInFree_Param); }
            set { SetCzgParameterValue(EnableInFree_Param, value); }
        }

        /// <summary>
        /// Holds the limits behind RangeLimit1 to RangeLimit6, which index it at 0 to 5. The
        /// parameterless constructor creates exactly six entries and the copy constructor as many
        /// as the source has. With fewer than six, the higher accessors throw
        /// IndexOutOfRangeException.
        /// </summary>
        public ICzgParameter<double>[] RangeLimits_Params { get; private set; }

        public ICzgParameter<bool> RangeLimitsEnabled_Param { get; private set; }

        public double RangeLimit1
        {
            get => GetCzgParameterValue(RangeLimits_Params[0]);
            set => SetCzgParameterValue(RangeLimits_Params[0], value);
        }

        public double RangeLimit2
        {
            get => GetCzgParameterValue(RangeLimits_Params[1]);
            set => SetCzgParameterValue(RangeLimits_Params[1], value);

        }

        public double RangeLimit3
        {
            get => GetCzgParameterValue(RangeLimits_Params[2]);
            set => SetCzgParameterValue(RangeLimits_Params[2], value);

        }

        public double RangeLimit4
        {
            get => GetCzgParameterValue(RangeLimits_Params[3]);
            set => SetCzgParameterValue(RangeLimits_Params[3], value);

        }

        public double RangeLimit5
        {
            get => GetCzgParameterValue(RangeLimits_Params[4]);
            set => SetCzgParameterValue(RangeLimits_Params[4], value);

        }

        public double RangeLimit6
        {
            get => GetCzgParameterValue(RangeLimits_Params[5]);
            set => SetCzgParameterValue(RangeLimits_Params[5], value);
        }

        public bool RangeLimitsEnabled
        {
            get => GetCzgParameterValue(RangeLimitsEnabled_Param);
            set => SetCzgParameterValue(RangeLimitsEnabled_Param, value);
        }

        public LangStringParameter OscillChannelName_Param { get; private set; }

        public string OscillChannelName
        {
            get => GetCzgParameterValue(OscillChannelName_Param);
            set => SetCzgParameterValue(OscillChannelName_Param, value);
        }

        public ICZGRegistratorEvent RegistratratorEvent { get; internal set; }
        /// <summary>
        /// Each instance, including one built by the copy constructor, starts with its own new
        /// SyncDataSet from this initializer.
        /// </summary>
        public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();

        /// <summary>
        /// Creates a measuring with default settings: absolute unit mode, empty formulas, smoothing
        /// coefficient 1.0, deadband 100, visible, allowed, and oscillography off but changeable.
        /// </summary>
        public CalculatedMeasuring()
        {
            // Only the name parameter gets a change callback, OnNameChanged; the description and
            // oscillography channel name are created without one.
            Name_Param = CreateLangStringParameter("", "", "", OnNameChanged);

            MeasuringUnit_Param = CreateCzgParameter<LZGUnit>();
            MeasuringUnitMode_Param = CreateCzgParameter(UnitMode.Absolute);
            Formula_Param = CreateCzgParameter(string.Empty);
            SmartFormula_Param = CreateCzgParameter(string.Empty);
            DisplayFormula_Param = CreateCzgParameter(string.Empty);
            SmoothCoeff_Param = CreateCzgParameter(1.0);
            MeasuringDescription_Param = CreateLangStringParameter("", "", "", null);
            OutputFormat_Param = CreateCzgParameter(string.Empty);
            // The float maximum defaults to UInt16.MaxValue, that is 65535.0f.
            MaxValue_Param = CreateCzgParameter((float)UInt16.MaxValue);
            DeadBand_Param = CreateCzgParameter(100);
            PushToFP_Param = CreateCzgParameter(false);
            Oscillography_Param = CreateCzgParameter(false);
            ChangeOscillographyEnabled_Param = CreateCzgParameter(true);
            Id_Param = CreateCzgParameter(0);
            IsVisible_Param = CreateCzgParameter(true);
            EnableInFree_Param = CreateCzgParameter(false);
        
            // Select with ToArray creates six separate parameters, each starting at 0.0, rather
            // than one shared by every slot.
            RangeLimits_Params = Enumerable.Range(0, 6).Select(x => CreateCzgParameter(0.0)).ToArray();
            RangeLimitsEnabled_Param = CreateCzgParameter(false);
            OscillChannelName_Param = CreateLangStringParameter(string.Empty, "", "", null);
            // New measurings start allowed; the copy constructor instead keeps the source's
            // Allowed value.
            Allowed = true;
        }

        /// <summary>
        /// Builds a fresh set of parameter objects initialised from another measuring's current
        /// values, so edits to the copy do not go through the source's parameters. Members outside
        /// the parameters, such as Selected, Originator, SourceSignal, DataSetSignalsIndex and
        /// RegistratratorEvent, keep their defaults.
        /// </summary>
        public CalculatedMeasuring(CalculatedMeasuring cm)
        {
            Name_Param = CreateLangStringParameter("", "", "", OnNameChanged);
            // Each of the En, Es and Ru slots is copied separately, so all three language variants
            // of the name carry over.
            Name_Param.En = cm.Name_Param.En;
            Name_Param.Es = cm.Name_Param.Es;
            Name_Param.Ru = cm.Name_Param.Ru;

            MeasuringUnit_Param = CreateCzgParameter(cm.MeasuringUnit);
            MeasuringUnitMode_Param = CreateCzgParameter(cm.MeasuringUnitMode);
            Formula_Param = CreateCzgParameter(cm.Formula);
            SmartFormula_Param = CreateCzgParameter(cm.SmartFormula);
            DisplayFormula_Param = CreateCzgParameter(cm.DisplayFormula);
            
            SmoothCoeff_Param = CreateCzgParameter(cm.SmoothCoeff);

            // Here and for the channel name below, only the source's getter value is passed, as
            // the first argument, with the other two slots empty. Name, by contrast, carries every
            // language slot across.
            MeasuringDescription_Param = CreateLangStringParameter(cm.MeasuringDescription, "", "", null);
            OutputFormat_Param = CreateCzgParameter(cm.OutputFormat);

            MaxValue_Param = CreateCzgParameter(cm.MaxValue);
            DeadBand_Param = CreateCzgParameter(cm.DeadBand);
            PushToFP_Param = CreateCzgParameter(cm.PushToFP);
            Oscillography_Param = CreateCzgParameter(cm.Oscillography);
            ChangeOscillographyEnabled_Param = CreateCzgParameter(cm.ChangeOscillographyEnabled);
            // The copy's Id starts at 0 instead of the source's value.
            Id_Param = CreateCzgParameter(0);
            IsVisible_Param = CreateCzgParameter(cm.IsVisible);
            EnableInFree_Param = CreateCzgParameter(cm.EnableInFree);
            
            // Creates new range-limit parameters holding the source's values, so the copy and the
            // source can be edited independently.
            RangeLimits_Params = cm.RangeLimits_Params.Select(p => CreateCzgParameter(GetCzgParameterValue(p))).ToArray();
            RangeLimitsEnabled_Param = CreateCzgParameter(cm.RangeLimitsEnabled);
            OscillChannelName_Param = CreateLangStringParameter(cm.OscillChannelName, "", "", null);
            Allowed = cm.Allowed;
        }

        /// <summary>
        /// The path is just the name, with no owner prefix, unlike the indication measurings, whose
        /// GetPath prepends the owner's path and a section title.
        /// </summary>
        public override string GetPath()
        {
            return Name;
        }

        public string Title => Name;
        public bool Selected { get; set; }
        public bool Allowed { get; set; }
        /// <summary>
        /// The signal object is the measuring itself, matching SignalType below.
        /// </summary>
        public object Signal => this;
        public int DataSetSignalsIndex { get; set; }
        /// <summary>
        /// One-based counterpart of DataSetSignalsIndex: index 0 displays as 1.
        /// </summary>
        public int DisplayIndex => DataSetSignalsIndex + 1;
        public int GroupIndex => Index + 1;
        public string GroupName => Resources.DataSetSettingsViewModel_UpdateProperties_CalculatedValues;
        public Originator Originator { get; set; }
        /// <summary>
        /// Logic-unit measurings go into a data set as discrete signals; all others, including
        /// those without a unit, go in as analog.
        /// </summary>
        public IecDataSetType DataSetType => IsLogic ? IecDataSetType.Discrete : IecDataSetType.Analog;
        public string SourceSignal { get; set; }
        public IEC61850.CidEnums.ObjectTypesEnum TypeSourceSignal { get; set; }
        /// <summary>
        /// Uses the 1-based GroupIndex, so a measuring at Index 2 named "P" gives "3: P".
        /// </summary>
        public string TitleWithNumber => GroupIndex + ": " + Title;
        public string SignalDescription => Name;

        /// <summary>
        /// Read straight from the name parameter, so it covers changes made through Name or
        /// directly on Name_Param.
        /// </summary>
        public bool NameIsChanged => Name_Param.IsChanged;

        public Type SignalType => typeof(CalculatedMeasuring);
    }
}
