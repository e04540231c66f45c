/*
 * Models one configured protection on top of an optional library protect description. The
 * constructor creates each setting as a change-tracked parameter and builds the setting, input,
 * output, measuring and sample lists from the same library protect. It then accepts changes, so a
 * new protection starts unmodified. Name and library-protect changes are reported up to the owning
 * CZGProtectList. The class answers registrator-event queries with fixed flags and exposes inputs
 * and outputs through the ICzgProtect count, index and enumeration members. Static helpers
 * classify a protection by its library index and the configuration's CZG version, and return index
 * pairs for some library indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Protects
{
	/// <summary>
	/// Защита
	/// </summary>
	[Serializable]
	public class CZGProtect : CZGElement<CZGProtectList>, ICzgProtect, ICZGRegistratorEvent
	{
		/// <summary>
		/// Positions of particular protections in the library protect list, compared against
		/// LZGProtect.Index by the static classifiers at the end of the class; I2Index is public,
		/// while the rest are private constants usable as switch labels.
		/// </summary>
		private const int Uf2Index = 7;
		private const int I1Index = 8;
		private const int IpIndex = 10;
		private const int Re1Index = 20;
		private const int Re2Index = 21;
        private const int UfIndex = 27;
		private const int IDMT1Index = 40;
		private const int IDMT2Index = 41;
        private const int I_I0Index = 45;
        public static readonly int I2Index = 9;

		/// <summary>
        /// Разрешение индикации ВКЛ/ОТКЛ защиты
        /// </summary>
        public ICzgParameter<CZGOutputBlockCircuit> OnOffIndicationVD_Param { get; private set; }
        /// <summary>
        /// Each wrapper property reads and writes through its matching _Param object, so change
        /// tracking and AcceptChanges cover the value.
        /// </summary>
        public CZGOutputBlockCircuit OnOffIndicationVD
        {
            get { return GetCzgParameterValue(OnOffIndicationVD_Param); }
            set { SetCzgParameterValue(OnOffIndicationVD_Param, value); }
        }
        /// <summary>
        /// Разрешение отключения защитой
        /// </summary>
        public ICzgParameter<bool> OffEnable_Param { get; private set; }
        public bool OffEnable
        {
            get { return GetCzgParameterValue(OffEnable_Param); }
            set { SetCzgParameterValue(OffEnable_Param, value); }
        }
        /// <summary>
        /// Рабочая группа защиты
        /// </summary>
        public ICzgParameter<CZGProtectWorkState> WorkState_Param { get; private set; }
        public CZGProtectWorkState WorkState
        {
            get { return GetCzgParameterValue(WorkState_Param); }
            set { SetCzgParameterValue(WorkState_Param, value); }
        }
        /// <summary>
		/// Сигнал снятия защиты с работы
		/// </summary>
		public ICzgParameter<CZGReceptCircuit> OffReceptCircuit_Param { get; private set; }
		public CZGReceptCircuit OffReceptCircuit
		{
			get { return GetCzgParameterValue(OffReceptCircuit_Param); }
			set { SetCzgParameterValue(OffReceptCircuit_Param, value); }
		}
		/// <summary>
		/// Фронт вывода из действия
		/// </summary>
		public ICzgParameter<CZGProtectOffSignalEdge> OffSignalEdge_Param { get; private set; }
		public CZGProtectOffSignalEdge OffSignalEdge
		{
			get { return GetCzgParameterValue(OffSignalEdge_Param); }
			set { SetCzgParameterValue(OffSignalEdge_Param, value); }
		}
		/// <summary>
		/// Разрешение отключения по контакту выкл. к выкл.
		/// </summary>
		public ICzgParameter<bool> DisableFromReceptCircuitAllowed_Param { get; private set; }
		public bool DisableFromReceptCircuitAllowed
		{
			get { return GetCzgParameterValue(DisableFromReceptCircuitAllowed_Param); }
			set { SetCzgParameterValue(DisableFromReceptCircuitAllowed_Param, value); }
		}
		/// <summary>
		/// Признак защиты для защиты по току полного тока
		/// </summary>
		public ICzgParameter<bool> ForIp_Param { get; private set; }

		readonly LZGProtect m_LZGProtect;
		readonly CZGProtectType m_ProtectType;
		readonly CZGProtectInputList m_InputList;
		readonly CZGProtectUstavkaList m_UstavkaList;
		readonly CZGProtectOutputList m_OutputList;
		readonly CZGProtectMeasuringList m_MeasuringList;
		readonly CZGProtectSampleList m_SampleList;
        /// <summary>
        /// Отменяемая библиотечная защита
        /// </summary>
        public ICzgParameter<LibProtect> LibProtect_Param { get; private set; }

        public LZGProtect LZGProtect
        {
            get { return m_LZGProtect; }
        }

        public CZGProtectType ProtectType
        {
            get { return m_ProtectType; }
        }

        public string FullName
        {
            // Falls back to an empty string when the protection was built without a library
            // protect, which is also the case where the input list holds a single CZGROInput.
            get { return LZGProtect != null ? LZGProtect.FullName : string.Empty; }
        }

        public CZGProtectInputList InputList
        {
            get { return m_InputList; }
        }

        public CZGProtectUstavkaList UstavkaList
        {
            get { return m_UstavkaList; }
        }

        public CZGProtectOutputList OutputList
        {
            get { return m_OutputList; }
        }

        public CZGProtectMeasuringList MeasuringList
        {
            get { return m_MeasuringList; }
        }

        public CZGProtectSampleList SampleList
        {
            get { return m_SampleList; }
        }

        public bool ForIp
        {
            get { return GetCzgParameterValue(ForIp_Param); }
            set { SetCzgParameterValue(ForIp_Param, value); }
        }

        public LibProtect LibProtect
        {
            get { return GetCzgParameterValue(LibProtect_Param); }
            set 
            {
                // Compares against the raw parameter value first, so assigning the current value
                // neither touches the parameter nor raises Owner.OnProtectLibProtectChanged; a
                // protection with no owner list only stores the value.
                LibProtect oldLibProtect = LibProtect_Param.Value;   
                if (oldLibProtect != value)
                {
                    SetCzgParameterValue(LibProtect_Param, value);
                    if (Owner != null)
                        Owner.OnProtectLibProtectChanged(this);
                }
            }
        }

        /// <summary>
        /// Protected so derived types can supply their own CZGProtectType; the public constructor
        /// below always passes Protect.
        /// </summary>
        protected CZGProtect(CZGProtectList owner, CZGProtectType protectType, LZGProtect lzgProtect, string name)
            : base(owner)
        {
            m_ProtectType = protectType;
            m_LZGProtect = lzgProtect;

            OnOffIndicationVD_Param = CreateCzgParameter<CZGOutputBlockCircuit>();
            // Defaults: tripping allowed, work state On, falling edge for taking out of service,
            // and tripping from the recept circuit not allowed.
            OffEnable_Param = CreateCzgParameter(true);
            WorkState_Param = CreateCzgParameter(CZGProtectWorkState.On);
			OffReceptCircuit_Param = CreateCzgParameter<CZGReceptCircuit>();
			OffSignalEdge_Param = CreateCzgParameter(CZGProtectOffSignalEdge.Falling);
			DisableFromReceptCircuitAllowed_Param = CreateCzgParameter(false);
            ForIp_Param = CreateCzgParameter<bool>();
            LibProtect_Param = CreateCzgParameter<LibProtect>();

            // Arguments are evaluated left to right, so the readonly fields are assigned in this
            // order before registration. Every list is built from the same lzgProtect, which may
            // be null.
            RegisterChildEntities(
                m_UstavkaList = new CZGProtectUstavkaList(this, lzgProtect),
                m_InputList = new CZGProtectInputList(this, lzgProtect),
                m_OutputList = new CZGProtectOutputList(this, lzgProtect),
                m_MeasuringList = new CZGProtectMeasuringList(this, lzgProtect),
                m_SampleList = new CZGProtectSampleList(this, lzgProtect),
                m_RegistrationState = new CZGRegistratorEventRegistrationState(this, true, true, Owner)
            );

            Name = name;
            // Accepting changes after Name is set makes the freshly built parameters, including
            // the name, the unmodified baseline.
            AcceptChanges();
        }
        public CZGProtect(CZGProtectList owner, LZGProtect lzgProtect, string name)
            : this(owner, CZGProtectType.Protect, lzgProtect, name)
        {
        }

		public override string ToString()
		{
			return Name;
		}

        /// <summary>
        /// Linear scan over the outputs that returns at the first output whose SRAB_ZA_Bit equals
        /// srabBit; an empty output list or no match gives false.
        /// </summary>
        public bool ContainsSrabBit(int srabBit)
        {
        	foreach (CZGProtectOutput output in OutputList)
            {
                if (output.SRAB_ZA_Bit == srabBit)
                    return true;
            }
            return false;
        }

		protected override void OnNameChanged()
		{
			base.OnNameChanged();
            // The base handling runs first; a protection not yet placed in a list skips the owner
            // notification.
            if (Owner != null) Owner.OnProtectNameChanged(this);
        }

        //Записи состояния регистрации
        readonly CZGRegistratorEventRegistrationState m_RegistrationState;
        public CZGRegistratorEventRegistrationState RegistrationState { get { return m_RegistrationState; } }
        /// <summary>
        /// The registrator bit is the element's own Index, not a separately stored value.
        /// </summary>
        public int BitIndex { get { return Index; } }
        /// <summary>
        /// Walks from the protection to its list and then to the list's owner; the result is null
        /// when either link is missing.
        /// </summary>
        public CZGInterfaceList InterfacesList { get { return Owner == null ? null : Owner.Owner == null ? null : Owner.Owner.InterfaceList; } }

        /// <summary>
        /// These registrator flags are fixed to true for every protection, whatever its settings.
        /// </summary>
        public bool Enabled { get { return true; } }
        public bool RegistrationAllowed { get { return true; } }
        
        public bool ShowInARM
        {
            get { return true; }
        }

        public bool Registerable
        {
            get { return true; }
        }

        public bool EditingAllowed
        {
            // Editing is always allowed for a protect.
            get { return true; }
        }

        #region implements ICzgProtect

        public int OutputCount
        {
            get { return OutputList.Count; }
        }

        public ICzgProtectOutput GetOutput(int index)
        {
            // Validates before indexing, so callers get ArgumentOutOfRangeException for "index";
            // with 3 outputs, for example, -1 and 3 both throw.
            if (index < 0 || index >= OutputList.Count)
                throw new ArgumentOutOfRangeException("index");
            return OutputList[index];
        }

        public IEnumerable<ICzgProtectOutput> OutputEnumeration
        {
            // Cast is lazy, so the sequence reflects the output list at the time it is iterated.
            get { return OutputList.Cast<ICzgProtectOutput>(); }
        }

        public int InputCount
        {
            get { return InputList.Count; }
        }

        public ICzgProtectInput GetInput(int index)
        {
            if (index < 0 || index >= InputList.Count)
                throw new ArgumentOutOfRangeException("index");
            return InputList[index];
        }

        public IEnumerable<ICzgProtectInput> InputEnumeration
        {
            get { return InputList.Cast<ICzgProtectInput>(); }
        }

        /// <summary>
        /// Protections have no such label, and any read throws NotSupportedException.
        /// </summary>
        public string FSLabel { get { throw new NotSupportedException(); } }

        #endregion

        /// <summary>
        /// Возвращает True, если протект - интегральный
        /// </summary>
        public static bool IsIntegralProtect(CZGProtect czgProtect)
        {
            if (czgProtect.ProtectType == CZGProtectType.Protect
                && czgProtect.Owner.Owner.Versions.GetVersion(CZGVersionType.CZG) >= (CZGVersion)"4.0.3.0"
                && ((czgProtect.LZGProtect.Index != I1Index
                        && czgProtect.LZGProtect.Index != I2Index
                        && czgProtect.LZGProtect.Index != Uf2Index
                        && czgProtect.LZGProtect.Index != IpIndex
                        && czgProtect.LZGProtect.Index != UfIndex
                        && czgProtect.LZGProtect.Index != IDMT1Index
                        && czgProtect.LZGProtect.Index != IDMT2Index) 
                    || czgProtect.LZGProtect.Index == I_I0Index))
                return true;

            return false;
        }

        /// <summary>
        /// Возвращает True, если протект - дешунтнирующая защита
        /// </summary>
        public static bool IsReProtect(CZGProtect czgProtect)
        {
            // Uses the same type and version gates as IsIntegralProtect, then gives true only for
            // library indexes 20 and 21.
            if (czgProtect.ProtectType == CZGProtectType.Protect
                && czgProtect.Owner.Owner.Versions.GetVersion(CZGVersionType.CZG) >= (CZGVersion)"4.0.3.0"
                && (czgProtect.LZGProtect.Index == Re1Index || czgProtect.LZGProtect.Index == Re2Index))
                return true;
            return false;
        }

        /// <summary>
        /// Возвращает индексы защит, измерений и выходов интегральных защит
        /// </summary>
        public static void GetIntegralProtectIndexes(CZGProtect czgProtect, ref int NpointsIndex, ref int PointsFirstIndex)
        {
            // Both outputs start at -1, and that is what every index without a case returns,
            // including I2Index (9).
            NpointsIndex = -1;
            PointsFirstIndex = -1;
            // Indexes 7 and 27 give (5, 6); 40 and 41 give (5, 8); 8, 10 and 45 give (6, 7).
            // LZGProtect must be non-null.
            switch (czgProtect.LZGProtect.Index)
            {
                case Uf2Index:
                case UfIndex:
                    NpointsIndex = 5;
                    PointsFirstIndex = 6;
                    break;
                case IDMT1Index:
                case IDMT2Index:
                    NpointsIndex = 5;
                    PointsFirstIndex = 8;
                    break;
                case I1Index:
                case IpIndex:
                case I_I0Index:
                    NpointsIndex = 6;
                    PointsFirstIndex = 7;
                    break;
            }
        }
    }
}
