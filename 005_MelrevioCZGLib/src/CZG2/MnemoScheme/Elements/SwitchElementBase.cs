/*
 * Forms the base for switch-like elements. Each has an initial open or closed state, a measuring
 * that reports its state and a signal influence setting, the last two kept as CZG parameters.
 * Setting InitState also sets StateIndex, which selects the image state to draw. Whether control
 * is offered depends on the constructor's controllable flag and on a measuring being assigned.
 */
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Базовый класс для динамических элементов
    /// </summary>
    [System.Serializable]
    public abstract class SwitchElementBase : SchemeElementWithImage
    {
        private readonly bool _controllable;

        private SwitchElementState _initState;

        public SwitchElementState InitState
        {
            get { return _initState; }
            set
            {
                _initState = value;
                // Closed maps to state index 1 and every other value to 0, so only a closed
                // initial state draws the second image state.
                StateIndex = (value == SwitchElementState.Closed) ? 1 : 0;
            }
        }

        public ICzgParameter<CalculatedMeasuring> CalculatedMeasuring_Param { get; private set; }
        /// <summary>
        /// Идентификатор параметра контроля состояния
        /// </summary>
        public CalculatedMeasuring CalculatedMeasuring 
        {
            get { return this.GetCzgParameterValue(CalculatedMeasuring_Param); }
            set { this.SetCzgParameterValue(CalculatedMeasuring_Param, value); }
        }

        public ICzgParameter<SwitchSignalInfluence> SignalInfluence_Param { get; private set; }
        public SwitchSignalInfluence SignalInfluence
        {
            get { return this.GetCzgParameterValue(SignalInfluence_Param); }
            set { this.SetCzgParameterValue(SignalInfluence_Param, value); }
        }
        /// <summary>
        /// Доступное для управления состояние
        /// </summary>
        public bool ControlEnabled
        {
            // Both conditions must hold: a controllable element with no measuring reports false,
            // and a non-controllable one reports false even when a measuring is assigned.
            get { return _controllable && CalculatedMeasuring != null; }
        }

        /// <summary>
        /// Has two slots, matching the two state indexes that InitState can produce.
        /// </summary>
        public string[] ImageNames = new string[2];

        protected SwitchElementBase(SchemeElementImage image, bool controllable = true)
            : base(image)
        {
            CalculatedMeasuring_Param = this.CreateCzgParameter<CalculatedMeasuring>();
            SignalInfluence_Param = this.CreateCzgParameter<SwitchSignalInfluence>();
            // _controllable is readonly and set only here, so it cannot change after construction.
            _controllable = controllable;
        }

        protected override void LoadPropertiesFrom(MnemoSchemeElement element)
        {
            base.LoadPropertiesFrom(element);

            var switchElementBase = element as SwitchElementBase;
            if (switchElementBase == null)
                return;

            // InitState is assigned through its setter, so the clone's StateIndex follows.
            // SignalInfluence is copied here as well.
            InitState = switchElementBase.InitState;
            CalculatedMeasuring = switchElementBase.CalculatedMeasuring;
            SignalInfluence = switchElementBase.SignalInfluence;
        }
    }
}
