/*
 * Models one sample-values ASDU stream inside an SV block, keeping each setting in a CZG parameter
 * object behind a property. A reserve ASDU built from another ASDU reuses that ASDU's dataset,
 * mask, timing, sensor-output and owner-block parameters, and keeps its own identifiers, name,
 * VLAN, control-block and version parameters. Setting DataSetType rebuilds the sensor-output list
 * from the dataset names in the LZG config, resizes the external references and raises two events.
 * Setting either mask notifies the chains wired to this ASDU. The Verify methods check typed input
 * and return an error text through an out parameter; GenerateNewSvName assigns numbered names and
 * reserve suffixes.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks.SV;
using Melrevio.CZGLib.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melrevio.CZGLib.CZG2.Blocks.SV
{
    [Serializable]
    public class CzgSvBlockASDU : CZGObject<CzgSvBlock>, IDisposable
    {
        /// <summary>
        /// Наименование потока, присваиваемое по умолчанию 
        /// при добавлении потока в блок SMV
        /// </summary>
        ICzgParameter<string> NameOfAsdu_Param { get; set; }
        /// <summary>
        /// Идентификатор потока
        /// </summary>
        ICzgParameter<CzgSmvBlockAddressIdentifier> SVID_Param { get; set; }
        /// <summary>
        /// Идентификатор протокола (приложения), push AppId.
        /// </summary>
        ICzgParameter<string> AppIdHex_Param { get; set; }
        /// <summary>
        /// Decimal AppId; created with 32767, the upper bound that VerifyAsduAppDec accepts.
        /// </summary>
        ICzgParameter<int> AppIdDec_Param { get; set; }
        /// <summary>
        /// Вкл/откл Vlan (Virtual Local Network - виртуальная локальная сеть)
        /// </summary>
        ICzgParameter<bool> EnableVlan_Param { get; set; }
        /// <summary>
        /// Идентификатор Vlan
        /// </summary>
        ICzgParameter<int> IdVlan_Param { get; set; }
        /// <summary>
        /// Flag for a reserved stream. GenerateNewSvName reads it to choose the ".1" suffix or to
        /// strip the suffix.
        /// </summary>
        ICzgParameter<bool> ReservationSV_Param { get; set; }
        /// <summary>
        /// Delay before returning to the main stream; VerifyAsduDelayReturnToMainStream accepts 0
        /// to 1000.
        /// </summary>
        ICzgParameter<int> DelayReturnToMainStream_Param { get; set; }
        /// <summary>
        /// Возврат типа потока SV
        /// </summary>
        ICzgParameter<SVDataSetType> DataSetType_Param { get; set; }
        /// <summary>
        /// Маска из двух параметров Сurrent и Voltages
        /// </summary>
        ICzgParameter<ushort> CurrentMask_Param { get; set; }
        /// <summary>
        /// Маска из двух параметров Сurrent и Voltages
        /// </summary>
        ICzgParameter<ushort> VoltageMask_Param { get; set; }
        /// <summary>
        /// Частота среза
        /// </summary>
        ICzgParameter<int> SliceFrequency_Param { get; set; }
        /// <summary>
        /// Маска для отображения на главном экране терминала для 
        /// Current и Voltages
        /// </summary>
        ICzgParameter<ushort> TypeChannelMask_Param { get; set; }
        /// <summary>
        /// Маска включения потока на главном экране терминала для Current и Voltages
        /// </summary>
        ICzgParameter<ushort> TypeChannelMaskEnable_Param { get; set; }
        /// <summary>
        /// Маска используемого вторичного датчика в схеме
        /// </summary>
        ICzgParameter<ushort> ChainsUseSensorMask_Param { get; set; }
        /// <summary>
        /// Ценность МЗР для тока в амперах
        /// </summary>
        ICzgParameter<int> LsbI_Param { get; set; }
        /// <summary>
        /// Ценность МЗР для напряжения в вольтах
        /// </summary>
        ICzgParameter<int> LsbU_Param { get; set; }
        /// <summary>
        /// Маска для прохождения звена фильтра
        /// </summary>
        ICzgParameter<uint> FilterChannelMask_Param { get; set; }
        /// <summary>
        /// Блок управления
        /// </summary>
        CZGParameter<string> ControlBlock_Param { get; set; }
        /// <summary>
        /// Номер версии выборки
        /// </summary>
        CZGParameter<uint> SVConfigVersion_Param { get; set; }

        /// <summary>
        /// Owning SV block, stored as a parameter. A reserve copy reuses this object, so both ASDUs
        /// report the same block.
        /// </summary>
        ICzgParameter<CzgSvBlock> OwnerBlock_Param { get; set; }

        /// <summary>
        /// Дочерний ASDU резервируемого ASDU
        /// </summary>
        public ICzgParameter<CzgSvBlockASDU> ChildReservationSv_Param { get; set; }

        /// <summary>
        /// Родительский ASDU резервируемого ASDU
        /// </summary>
        public ICzgParameter<CzgSvBlockASDU> OwnerReservationSv_Param { get; set; }

        public CzgSvBlockASDU ChildReservationSv
        {
            get => GetCzgParameterValue(ChildReservationSv_Param);
            set => SetCzgParameterValue(ChildReservationSv_Param, value);
        }

        public CzgSvBlockASDU OwnerReservationSv
        {
            get => GetCzgParameterValue(OwnerReservationSv_Param);
            set => SetCzgParameterValue(OwnerReservationSv_Param, value);
        }

        public CzgSmvBlockAddressIdentifier SVID
        {
            get => GetCzgParameterValue(SVID_Param);
            set => SetCzgParameterValue(SVID_Param, value);
        }

        public string NameOfAsdu
        {
            get => GetCzgParameterValue(NameOfAsdu_Param);
            set => SetCzgParameterValue(NameOfAsdu_Param, value);
        }

        public string AppIdHex
        {
            get => GetCzgParameterValue(AppIdHex_Param);
            set => SetCzgParameterValue(AppIdHex_Param, value);
        }

        public int AppIdDec
        {
            get => GetCzgParameterValue(AppIdDec_Param);
            set => SetCzgParameterValue(AppIdDec_Param, value);
        }

        /// <summary>
        /// The setter stores the value first and then resynchronises outputs, chains and
        /// references, so OnChangeDataSetType reads the new type.
        /// </summary>
        public SVDataSetType DataSetType
        {
            get => GetCzgParameterValue(DataSetType_Param);
            set
            {
                SetCzgParameterValue(DataSetType_Param, value);
                OnChangeDataSetType();
            }
        }

        /// <summary>
        /// Вкл/откл Vlan (Virtual Local Network - виртуальная локальная сеть)
        /// </summary>
        public bool EnableVlan
        {
            get => GetCzgParameterValue(EnableVlan_Param);
            set => SetCzgParameterValue(EnableVlan_Param, value);
        }

        /// <summary>
        /// Идентификатор Vlan
        /// </summary>
        public int IdVlan
        {
            get => GetCzgParameterValue(IdVlan_Param);
            set => SetCzgParameterValue(IdVlan_Param, value);
        }

        public bool IsReservationSV
        {
            get => GetCzgParameterValue(ReservationSV_Param);
            set => SetCzgParameterValue(ReservationSV_Param, value);
        }

        public int DelayReturnToMainStream
        {
            get => GetCzgParameterValue(DelayReturnToMainStream_Param);
            set => SetCzgParameterValue(DelayReturnToMainStream_Param, value);
        }

        /// <summary>
        /// Each set calls OnMaskChanged. Chains that use this ASDU's outputs are told even when the
        /// value is unchanged.
        /// </summary>
        public ushort CurrentMask
        {
            get => GetCzgParameterValue(CurrentMask_Param);
            set
            {
                SetCzgParameterValue(CurrentMask_Param, value);
                OnMaskChanged();
            }
        }

        /// <summary>
        /// Climbs three owner levels to reach the chain list. It picks real chains whose SV sensor
        /// output belongs to this ASDU and calls OnSensorOutputChanged on each one. The chains are
        /// copied to a list first, so the callbacks run over a fixed snapshot.
        /// </summary>
        public void OnMaskChanged()
        {
            Owner.Owner.Owner.ChainList.OfType<CzgRealChain2>()
                .Where(chain => chain.ChainGroup.ChainType == CzgChainType2.Real && chain.SensorOutput is CzgSvSensorOutput && ((CzgSvSensorOutput)chain.SensorOutput).ASDU.Equals(this))
                    .ToList()
                        .ForEach(x => x.OnSensorOutputChanged());
        }

        public ushort VoltageMask
        {
            get => GetCzgParameterValue(VoltageMask_Param);
            set
            {
                SetCzgParameterValue(VoltageMask_Param, value);
                OnMaskChanged();
            }
        }

        /// <summary>
        /// Частота среза
        /// </summary>
        public int SliceFrequency
        {
            // The setter clamps to 1..4, so 0 is stored as 1 and 7 is stored as 4.
            get => GetCzgParameterValue(SliceFrequency_Param);
            set => SetCzgParameterValue(SliceFrequency_Param, Math.Max(1, Math.Min(4, value)));
        }

        /// <summary>
        /// Маска отображения I,U (на главном фоне)
        /// </summary>
        public ushort TypeChannelMask
        {
            get => GetCzgParameterValue(TypeChannelMask_Param);
            set => SetCzgParameterValue(TypeChannelMask_Param, value);
        }

        /// <summary>
        /// Маска включения потока на главном экране терминала для 
        /// Current и Voltages
        /// </summary>
        public ushort TypeChannelMaskEnable
        {
            get => GetCzgParameterValue(TypeChannelMaskEnable_Param);
            set => SetCzgParameterValue(TypeChannelMaskEnable_Param, value);
        }

        public int LsbI
        {
            get => GetCzgParameterValue(LsbI_Param);
            set => SetCzgParameterValue(LsbI_Param, value);
        }

        public int LsbU
        {
            get => GetCzgParameterValue(LsbU_Param);
            set => SetCzgParameterValue(LsbU_Param, value);
        }

        public uint FilterChannelMask
        {
            get => GetCzgParameterValue(FilterChannelMask_Param);
            set => SetCzgParameterValue(FilterChannelMask_Param, value);
        }

        private CzgChildObjectList<CzgSvSensorOutput> _sensorOutputs;
        /// <summary>
        /// ToList builds a new list on each read. Adding or removing items there does not change
        /// the ASDU's outputs.
        /// </summary>
        public List<CzgSvSensorOutput> SensorOutputs => _sensorOutputs.ToList();

        public string ControlBlock
        {
            get => GetCzgParameterValue(ControlBlock_Param);
            set => SetCzgParameterValue(ControlBlock_Param, value);
        }

        public uint SVConfigVersion
        {
            get => GetCzgParameterValue(SVConfigVersion_Param);
            set => SetCzgParameterValue(SVConfigVersion_Param, value);
        }

        public ushort ChainsUseSensorMask
        {
            get => GetCzgParameterValue(ChainsUseSensorMask_Param);
            set => SetCzgParameterValue(ChainsUseSensorMask_Param, value);
        }

        public CzgSvBlock OwnerBlock
        {
            get => GetCzgParameterValue(OwnerBlock_Param);
            set => SetCzgParameterValue(OwnerBlock_Param, value);
        }

        /// <summary>
        /// Combined channel mask. For IU the current bits stay low and the voltage bits move up
        /// four places: CurrentMask 0x07 with VoltageMask 0x03 gives 0x07 | 0x30 = 0x37.
        /// Single-type datasets return their own mask unchanged. Any other type gives 0.
        /// </summary>
        public ushort FullMask
        {
            get
            {
                switch (DataSetType)
                {
                    case SVDataSetType.IU:
                        return (ushort)(CurrentMask | (VoltageMask << 0x04));
                    case SVDataSetType.Four_I:
                    case SVDataSetType.Three_I:
                    case SVDataSetType.One_I:
                        return CurrentMask;
                    case SVDataSetType.Four_U:
                    case SVDataSetType.Three_U:
                    case SVDataSetType.One_U:
                        return VoltageMask;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// True for IU and for the three current-only dataset types. IU also makes HasVoltageType
        /// true, so both can hold at once.
        /// </summary>
        public bool HasCurrentType =>
            (DataSetType == SVDataSetType.IU) ||
            (DataSetType == SVDataSetType.Four_I) ||
            (DataSetType == SVDataSetType.One_I) ||
            (DataSetType == SVDataSetType.Three_I);

        public bool HasVoltageType =>
            (DataSetType == SVDataSetType.IU) ||
            (DataSetType == SVDataSetType.Four_U) || 
            (DataSetType == SVDataSetType.One_U) ||
            (DataSetType == SVDataSetType.Three_U);

        /// <summary>
        /// Position of this ASDU in the owner block's ASDU list, computed on each read.
        /// </summary>
        public int Index => Owner.ASDUs.IndexOf(this);

        /// <summary>
        /// Created and registered in both constructors, so a reserve copy has its own list. Only
        /// OnChangeDataSetExternalReferences resizes it.
        /// </summary>
        public CzgExternalReferenceList ExternalReferences { get; set; }

        /// <summary>
        /// Set from the owner chain in each constructor and left out of serialization.
        /// OnChangeDataSetType and OutputDelete dereference it.
        /// </summary>
        [NonSerialized]
        private CzgConfig2 _czgConfig2;

        /// <summary>
        /// The field target keeps the delegate out of serialization, so handlers must be attached
        /// again on a deserialized instance.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ChangeDataSetTypeHandler;

        [field: NonSerialized]
        public event EventHandler UpdateDataChange;

        #region Constructors

        /// <summary>
        /// _czgConfig2 must be found before OnChangeDataSetType runs. OwnerBlock can be set only
        /// after CreateParameters has created its parameter. The closing call builds outputs for
        /// the default dataset type.
        /// </summary>
        public CzgSvBlockASDU(CzgSvBlock owner) : base(owner)
        {
            _czgConfig2 = OwnerHelper.GetOwner<CzgConfig2>(this);
            CreateParameters();

            OwnerBlock = owner;
            OnChangeDataSetType();
        }

        /// <summary>
        /// Builds a reserve ASDU in the same block as the given one. It links itself as that ASDU's
        /// child before its own parameters exist, which works because the child parameter belongs
        /// to the other ASDU. OwnerReservationSv is set only after CreateParameters creates it.
        /// </summary>
        public CzgSvBlockASDU(CzgSvBlockASDU ownerSvBlockAsdu) : base(ownerSvBlockAsdu.Owner)
        {
            _czgConfig2 = OwnerHelper.GetOwner<CzgConfig2>(this);
            ownerSvBlockAsdu.ChildReservationSv = this;

            CreateParameters(ownerSvBlockAsdu);

            OwnerReservationSv = ownerSvBlockAsdu;
            OnChangeDataSetType();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Parameters created above the branch are always new per instance. Parameters in the else
        /// branch are the same objects as svBlockAsdu's, so a set through either ASDU is seen by
        /// both.
        /// </summary>
        void CreateParameters(CzgSvBlockASDU svBlockAsdu = null)
        {
            SVID_Param = CreateCzgParameter<CzgSmvBlockAddressIdentifier>();
            NameOfAsdu_Param = CreateCzgParameter(string.Empty);
            AppIdHex_Param = CreateCzgParameter(CzgFeaturesSv.DefaultAppIdHexSv);
            AppIdDec_Param = CreateCzgParameter(32767);
            EnableVlan_Param = CreateCzgParameter<bool>();
            IdVlan_Param = CreateCzgParameter<int>();
            ControlBlock_Param = CreateCzgParameter("SMV_out");
            SVConfigVersion_Param = CreateCzgParameter<uint>(1);
            OwnerReservationSv_Param = CreateCzgParameter<CzgSvBlockASDU>();
            ChildReservationSv_Param = CreateCzgParameter<CzgSvBlockASDU>();

            // Registered as a child entity in both cases, unlike the sensor outputs, which only
            // the non-reserve branch creates and registers.
            RegisterChildEntity(ExternalReferences = new CzgExternalReferenceList(this));

            if (svBlockAsdu == null)
            {
                CurrentMask_Param = CreateCzgParameter<ushort>();
                VoltageMask_Param = CreateCzgParameter<ushort>();
                DataSetType_Param = CreateCzgParameter<SVDataSetType>();
                ReservationSV_Param = CreateCzgParameter<bool>();
                DelayReturnToMainStream_Param = CreateCzgParameter<int>();
                SliceFrequency_Param = CreateCzgParameter<int>();

                RegisterChildEntity(_sensorOutputs = new CzgChildObjectList<CzgSvSensorOutput>(this));

                TypeChannelMask_Param = CreateCzgParameter<ushort>();
                // All sixteen bits set, so a new ASDU reports 16 from
                // GetSensorOutputsEnableCountByTypeChannelMaskEnable.
                TypeChannelMaskEnable_Param = CreateCzgParameter<ushort>(0xFFFF);
                FilterChannelMask_Param = CreateCzgParameter<uint>();
                LsbI_Param = CreateCzgParameter(1);
                LsbU_Param = CreateCzgParameter(1);
                ChainsUseSensorMask_Param = CreateCzgParameter<ushort>();
                OwnerBlock_Param = CreateCzgParameter<CzgSvBlock>();
            }
            else
            {
                // Shares the reserved ASDU's parameter objects and output list rather than
                // creating new ones.
                CurrentMask_Param = svBlockAsdu.CurrentMask_Param;
                VoltageMask_Param = svBlockAsdu.VoltageMask_Param;
                DataSetType_Param = svBlockAsdu.DataSetType_Param;
                ReservationSV_Param = svBlockAsdu.ReservationSV_Param;
                DelayReturnToMainStream_Param = svBlockAsdu.DelayReturnToMainStream_Param;
                SliceFrequency_Param = svBlockAsdu.SliceFrequency_Param;
                _sensorOutputs = svBlockAsdu._sensorOutputs;
                TypeChannelMask_Param = svBlockAsdu.TypeChannelMask_Param;
                TypeChannelMaskEnable_Param = svBlockAsdu.TypeChannelMaskEnable_Param;
                LsbI_Param = svBlockAsdu.LsbI_Param;
                LsbU_Param = svBlockAsdu.LsbU_Param;
                FilterChannelMask_Param = svBlockAsdu.FilterChannelMask_Param;
                ChainsUseSensorMask_Param = svBlockAsdu.ChainsUseSensorMask_Param;
                OwnerBlock_Param = svBlockAsdu.OwnerBlock_Param;
            }
        }

        /// <summary>
        /// Finds the LZG dataset entry for the current type. With no entry it changes nothing and
        /// still raises both events.
        /// </summary>
        void OnChangeDataSetType()
        {
            var dsTypeList =
                _czgConfig2.LZGConfig.SVDataSetValueList.FirstOrDefault(ds => ds.DataSetType == DataSetType);

            if (dsTypeList != null)
            {
                var count = dsTypeList.DataSetNames.Count;

                var dataSetNames = dsTypeList.DataSetNames;

                // Only an ASDU without a reserve owner edits the outputs. A reserve shares its
                // owner's list, so editing it here would change the owner too.
                if(OwnerReservationSv == null)
                {
                    _czgConfig2.ChainList
                        .Where((chain) => chain.ChainGroup.ChainType == CzgChainType2.Real)
                            .Each((chain) =>
                            {
                                // Real chains attached to one of this ASDU's outputs lose that
                                // output when its name is not in the new dataset. Chains on other
                                // ASDUs are left alone.
                                if (_sensorOutputs.Contains(chain.SensorOutput)) //проверка, принадлежит ли chain.Sensor текущему _sensorOutputs
                                {
                                    if (!dataSetNames.Contains(chain.SensorOutput?.Name))
                                        chain.SensorOutput = null;
                                }
                            }
                        );

                    // Walks a copy because items are removed from the live list during the loop.
                    foreach (var output in _sensorOutputs.ToArray())
                    {
                        if (!dataSetNames.Contains(output.Name))
                        {
                            _sensorOutputs.Remove(output);
                        }
                    }
                }

                // After pruning, the list holds only names from the dataset. Walking the dataset
                // names by position and inserting each missing one at its position keeps dataset
                // order.
                if (OwnerReservationSv == null)
                {
                    0.UpTo(count - 1).Each(num =>
                    {
                        string name = dataSetNames[num];
                        if (!_sensorOutputs.Select(x => x.Name).Contains(name))
                        {
                            var czgSensorOutputsSv = new CzgSvSensorOutput(OwnerBlock) { Name = name };
                            // The LZG outputs come from the CPU SV module when the block is that
                            // type; otherwise the block is cast to the SMV sensor type.
                            var lzgSensorOutputsList2 = Owner.LzgBlock.BlockType == LzgBlockType2.Module_CPU_SV ? ((LzgCpuSvBlock)Owner.LzgBlock).Outputs : ((LzgSensorSmv2)Owner.LzgBlock).Outputs;
                            // A dataset name starting with "I" is bound to LZG output 0. Every
                            // other name is bound to output 1.
                            czgSensorOutputsSv.LzgSensorOutput =
                                dataSetNames[num].StartsWith("I") ? lzgSensorOutputsList2[0] : lzgSensorOutputsList2[1];
                            czgSensorOutputsSv.ASDU = OwnerReservationSv ?? this;
                            // Example: dataset [A, B, C] with [A, C] kept. B is missing at
                            // position 1 and goes in at index 1, giving [A, B, C].
                            _sensorOutputs.Insert(num, czgSensorOutputsSv);
                        }
                    });

                    // Renumbers every output to its list position after the removals and
                    // insertions.
                    for (var i = 0; i < _sensorOutputs.Count; i++) _sensorOutputs[i].Index = i;
                }

                // External references follow the dataset size only when the config reports SV
                // version support.
                if (_czgConfig2.IsSVVersionSupported())  
                    OnChangeDataSetExternalReferences(count);
            }

            // Raised on every call, including from the constructors, although handlers can only
            // have been attached after construction.
            ChangeDataSetTypeHandler?.Invoke(this, EventArgs.Empty);
            UpdateDataChange?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Adds or removes entries at the end until the count matches. Example: 3 entries with
        /// count 5 adds two "SMV" references; count 1 removes the last two.
        /// </summary>
        private void OnChangeDataSetExternalReferences(int count)
        {
            while (ExternalReferences.Count < count)
                ExternalReferences.Add(new CzgExternalReference(this){ServiceType = "SMV"});

            while (ExternalReferences.Count > count)
                ExternalReferences.Remove(ExternalReferences.Last());
        }

        /// <summary>
        /// Searches real chains with an SV sensor output and clears the first one that holds this
        /// output.
        /// </summary>
        public void OutputDelete(CzgSvSensorOutput sensorOutput)
        {
            var chains = _czgConfig2.ChainList.OfType<CzgRealChain2>()
                .Where(c => c.SensorOutput is CzgSvSensorOutput).ToArray();

            var ch = chains.FirstOrDefault((x) => x.SensorOutput == sensorOutput);
            if (ch != null)
                ch.SensorOutput = null;
        }

        /// <summary>
        /// Returns null when the LZG config has no dataset entry for the current type.
        /// </summary>
        public List<string> GetASDUSensorOutputNames(LzgConfig2 lzg)
        {
            return lzg.SVDataSetValueList.FirstOrDefault((ds) => ds.DataSetType == DataSetType)?.DataSetNames;
        }

        /// <summary>
        /// Проверка поля ID SVID 
        /// </summary>
        public bool VerifyAsduSvId(string value, out string errorMessage, IEnumerable<CzgSvBlock> allBlocks = null)
        {
            // Empty text or any character outside ASCII letters, digits and underscore fails
            // first, with the format error.
            if (string.IsNullOrEmpty(value) || !new Regex("^[a-zA-Z0-9_]+$").IsMatch(value))
            {
                errorMessage = string.Format(CultureInfo.CurrentCulture, Resources.SVBlockView_SvIdContainEnglishCharactersAndNumbersExclusion, "'_'");
                return false;
            }

            // Uniqueness inside the owning block excludes this ASDU, so re-entering its current
            // SVID passes this check.
            if (Owner != null && Owner.ASDUs.Any(asdu => (this != asdu) && (asdu.SVID?.SMV_ID == value)))
            {
                errorMessage = Resources.SVBlockView_FlowIdentifierMustBeUnique;
                return false;
            }

            // The length check comes after the character and block checks: a 130-character valid
            // identifier that is also a duplicate reports the duplicate.
            if (value.Length > 129)
            {
                errorMessage =
                    string.Format(CultureInfo.CurrentCulture, Resources.SVBlockView_MaximumNumberCharactersSvID,
                    129);
                return false;
            }

            // With allBlocks null the cross-block check is skipped. Otherwise any ASDU in those
            // blocks whose SMV_ID equals the value fails.
            if (allBlocks?.Any((x) => x.ASDUs.Any((y) => y.SVID.SMV_ID == value)) ?? false)
            {
                errorMessage = Resources.SvIdMustHave;
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }
        
        /// <summary>
        /// Проверка поля ID Mac
        /// </summary>
        public bool VerifyAsduMac(string value, out string errorMessage, IEnumerable<CzgSvBlock> allBlocks = null)
        {
            // Checks the text against the shared MAC pattern before the numeric range test.
            if (!new Regex(Features.PatternMacAddress).IsMatch(value))
            {
                errorMessage = Resources.SVBlockView_MACAddressContainEnglishCharactersAndNumbers;
                return false;
            }

            // The text must also parse as a single hex number inside the fixed range, so a form
            // that needs separators or spaces between digits fails here. Example: "010CCD040001"
            // parses to 0x010CCD040001, which lies between the bounds.
            if (long.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var macAddressHex) &&
                macAddressHex >= 0x010CCD040000L && macAddressHex <= 0x010CCD0403FFL)
            {
            }
            else
            {
                errorMessage = Resources.MACMustBeInRange;
                return false;
            }

            // Compares against the MAC_Address text of every ASDU in allBlocks. A null allBlocks
            // skips the check.
            if (allBlocks?.Any(x => x.ASDUs.Any(y => y.SVID.MAC_Address == value)) ?? false)
            {
                errorMessage = Resources.MacAddressMustHave;
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }
        
        /// <summary>
        /// Проверка поля AppID HEX 
        /// </summary>
        public bool VerifyAsduAppHex(string value, out string errorMessage, IEnumerable<CzgSvBlock> allBlocks = null)
        {
            // The hex text must parse to 16384..32767 (0x4000..0x7FFF): "4000" passes, "3FFF" and
            // "8000" fail.
            if (int.TryParse(value, NumberStyles.HexNumber, null, out var appIdHex) &&
                appIdHex >= 16384 && appIdHex <= 32767)
            {
            }
            else
            {
                errorMessage = Resources.AppIdHexMustBeInRange;
                return false;
            }

            // Duplicates are found by comparing the stored text exactly as typed, not the parsed
            // number.
            if (allBlocks?.Any(x => x.ASDUs.Any(y => y.AppIdHex == value)) ?? false)
            {
                errorMessage = Resources.AppIdHexMustHave;
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }
        
        /// <summary>
        /// Проверка поля AppID DEC 
        /// </summary>
        public bool VerifyAsduAppDec(int value, out string errorMessage, IEnumerable<CzgSvBlock> allBlocks = null)
        {
            // Same 16384..32767 bounds as the hex form, applied directly to the number.
            if (value >= 16384 && value <= 32767)
            {
            }
            else
            {
                errorMessage = Resources.AppIdDecMustBeInRange;
                return false;
            }

            // Compares against the decimal AppId of every ASDU in allBlocks.
            if (allBlocks?.Any(x => x.ASDUs.Any(y => y.AppIdDec == value)) ?? false)
            {
                errorMessage = Resources.AppIdDecMustHave;
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }
        
        /// <summary>
        /// Проверка поля идентификатора Vlan
        /// </summary>
        public bool VerifyAsduIdVlan(int value, out string errorMessage)
        {
            // Inclusive bounds: 2 and 4094 pass, 1 and 4095 fail.
            if (value >= 2 && value <= 4094)
            {
                errorMessage = string.Empty;
                return true;
            }

            errorMessage = string.Format(Resources.MustBeInRange, 2, 4094);
            return false;
        }

        /// <summary>
        /// Проверка поля задержки перехода на рабочий поток (Только у резервных потоков)
        /// </summary>
        public bool VerifyAsduDelayReturnToMainStream(int value, out string errorMessage)
        {
            // Inclusive bounds: 0 and 1000 pass, -1 and 1001 fail.
            if (value >= 0 && value <= 1000)
            {
                errorMessage = string.Empty;
                return true;
            }

            errorMessage = string.Format(Resources.MustBeInRange, 0, 1000);
            return false;
        }

        /// <summary>
        /// Проверка поля Номер версии выборки
        /// </summary>
        public bool VerifyAsduConfigVersion(string value, out string errorMessage)
        {
            // Any text that parses as a uint under the current culture passes. Negative or
            // overflowing text fails with the 0..uint.MaxValue message.
            if (!uint.TryParse(value, out var result))
            {
                errorMessage = string.Format(Resources.MustBeInRange, 0, uint.MaxValue);
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }

        public bool VerifyAsduControlBlock(string value, out string errorMessage)
        {
            // Length is checked before the pattern, so a value over 64 characters reports length
            // even when the pattern would also fail.
            if (value.Length > 64)
            {
                errorMessage = string.Format(Resources.ErrorTextLengh, 0, 64);
                return false;
            }

            // Empty text skips the pattern test, so an empty control block is accepted.
            if (!string.IsNullOrEmpty(value) && !Regex.IsMatch(value, CzgFeaturesSv.PatternNameControlBlock))
            {
                errorMessage = Resources.ErrorPatternControlBlock;
                return false;
            }
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Генерация нового имени ASDU
        /// </summary>
        public void GenerateNewSvName(IEnumerable<CzgSvBlock> allBlocks, bool isChangeReservationSv = false)
        {
            // A fresh name is given only to an ASDU that is not a reserve copy and only when not
            // switching reservation mode.
            HashSet<int> indexAsduHashSet = new HashSet<int>();
            if(!isChangeReservationSv && OwnerReservationSv is null)
            {
                var indexAsdu = allBlocks.SelectMany(x => x.ASDUs);
                foreach (var val in indexAsdu)
                {
                    // The number after the prefix is taken from index 3 up to the first dot, or to
                    // the end when there is no dot. Example: a 6-character name with a dot at
                    // index 4 gives pointIndex 5 and length 1, so one character is parsed.
                    var pointIndex = val.NameOfAsdu.Contains('.') 
                        ? val.NameOfAsdu.IndexOf('.') + 1 
                        : val.NameOfAsdu.Length + 1;

                    var length = pointIndex - 4;
                    if(val.NameOfAsdu.StartsWith(CzgFeaturesSv.PrefixThreadSvName) && int.TryParse(val.NameOfAsdu.Substring(3, length), out var valInt))
                        indexAsduHashSet.Add(valInt);
                }
                // Picks the smallest positive number not in use. Used {1, 2, 4} tests 1..4 and
                // gives 3; used {1, 2, 3} gives 4.
                var index = Enumerable.Range(1, indexAsduHashSet.Count + 1).Except(indexAsduHashSet).First();
                NameOfAsdu = $"{CzgFeaturesSv.PrefixThreadSvName}{index}";
            }
            else if (isChangeReservationSv)
            {
                // Ending reservation on a main ASDU cuts its name at the first dot: "X.1" becomes
                // "X". A name without a dot is kept.
                if(!IsReservationSV && OwnerReservationSv is null)
                {
                    var indexIsReserve = NameOfAsdu.IndexOf('.');
                    NameOfAsdu = indexIsReserve > 0 ? NameOfAsdu.Substring(0, indexIsReserve) : NameOfAsdu;
                }
                else if(!IsReservationSV && OwnerReservationSv is not null)
                {
                    // With a reserve owner and the flag off, the owner's name is rewritten from
                    // this ASDU's name, cut where the owner's name has its first dot.
                    var indexIsReserve = OwnerReservationSv.NameOfAsdu.IndexOf('.');
                    OwnerReservationSv.NameOfAsdu = indexIsReserve > 0 ? NameOfAsdu.Substring(0, indexIsReserve) : NameOfAsdu;
                }
                else if(OwnerReservationSv is not null)
                {
                    // A reserve copy takes its owner's base name plus ".2": owner "X.1" gives
                    // "X.2".
                    var splitName = OwnerReservationSv.NameOfAsdu.Contains('.') ? OwnerReservationSv.NameOfAsdu.Split('.')[0] : OwnerReservationSv.NameOfAsdu;
                    NameOfAsdu = splitName + ".2";
                }
                else if(IsReservationSV && !NameOfAsdu.Contains('.'))
                {
                    // A main ASDU switched to reservation gets ".1" once. A name that already
                    // contains a dot is not extended again.
                    NameOfAsdu += ".1";
                }
            }
        }

        /// <summary>
        /// Кол-во к-ых включены для отображение на гл. фоне
        /// </summary>
        public int GetSensorOutputsEnableCountByTypeChannelMaskEnable()
        {
            // Counts set bits through the binary text: 0x0005 becomes "101", giving 2; 0xFFFF
            // gives 16.
            string binaryStr = Convert.ToString(TypeChannelMaskEnable, 2);
            return binaryStr.Count(c => c == '1');
        }

        /// <summary>
        /// The shared config found through the owner chain is not disposed here.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
