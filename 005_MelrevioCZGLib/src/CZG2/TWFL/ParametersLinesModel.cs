/*
 * Models one monitored line: its name, the selected start and signal items, the selected analog
 * input groups, one configuration file name per settings suite, four input-function rows and a
 * ComInterface held as a parameter. The number-based constructor builds every part, sets the
 * interface owner and registers the lists and the interface as child entities. The name-based
 * constructor returns at once on a blank name or null config. Otherwise it sets no LineIndex or
 * analog selections, and its interface gets no owner and is not registered. The *Imos and
 * *AnalogInp properties are plain properties, separate from the string parameters of the same
 * topic.
 */
namespace Melrevio.CZGLib.CZG2.TWFL
{
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2.Chains;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.Common.Properties;

    public sealed class ParametersLinesModel : CZGElement<CzgWaveFaultLocationParameters>
    {
        #region fields

        #region параметры

        private ICzgParameter<string> _lineName;
        private ICzgParameter<string> _startVflSelectItem;
        private ICzgParameter<string> _signalRpvSelectItem;
        private ICzgParameter<ComInterface> _ethernetInterface;
        private ICzgParameter<string>  _threePhaseCurrSelectItem;
        private ICzgParameter<string> _threePhaseVoltSelectItem;
        private ICzgParameter<string> _zeroSeqquenceSelectAnalog;
        private ICzgParameter<string> _threePhaseParallCurrentSelectItem;
        #endregion параметры

        /// <summary>
        /// Кол-во групп входной функции
        /// </summary>
        private int _inpFuncRowCount = 4;
        /// <summary>
        /// Максимальное кол-во символов в имени Линии
        /// </summary>
        public int MaxLineName = 60;

        #endregion fields

        #region properties

        /// <summary>
        /// Zero-based line number; the default name shows it plus one.
        /// </summary>
        public int LineIndex { get; set; }

        /// <summary>
        /// One entry per settings suite, filled with empty strings by the constructors.
        /// </summary>
        public CzgList<string> FileNameConfigFlc { get; set; }

        public CzgChildObjectList<InputFunctionModel> InputFunction { get; set; }

        public string LineName
        {
            get { return this.GetCzgParameterValue(_lineName); }
            set { this.SetCzgParameterValue(_lineName, value); }
        }

        public CzgImos2 StartVFLSelectItemImos { get; set; }

        public string StartVFLSelectItem
        {
            get { return this.GetCzgParameterValue(_startVflSelectItem); }
            set { this.SetCzgParameterValue(_startVflSelectItem, value); }
        }

        public CzgImos2 SignalRPVSelectItemImos { get; set; }

        public string SignalRPVSelectItem
        {
            get { return this.GetCzgParameterValue(_signalRpvSelectItem); }
            set { this.SetCzgParameterValue(_signalRpvSelectItem, value); }
        }

        public CzgChainGroup ThreePhaseCurrSelectAnalogInp { get; set; }

        public string ThreePhaseCurrSelectAnalog
        {
            get { return this.GetCzgParameterValue(_threePhaseCurrSelectItem); }
            set { this.SetCzgParameterValue(_threePhaseCurrSelectItem, value); }
        }

        public CzgChainGroup ThreePhaseVoltSelectAnalogInp { get; set; }

        public string ThreePhaseVoltSelectAnalog
        {
            get { return this.GetCzgParameterValue(_threePhaseVoltSelectItem); }
            set { this.SetCzgParameterValue(_threePhaseVoltSelectItem, value); }
        }

        public CzgChainGroup ThreePhaseParallCurrentAnalogInp { get; set; }

        public string ThreePhaseParallCurrentAnalog
        {
            get => this.GetCzgParameterValue(_threePhaseParallCurrentSelectItem);
            set => this.SetCzgParameterValue(_threePhaseParallCurrentSelectItem, value);
        }


        public CzgChain2 ZeroSeqquenceSelectAnalogInp { get; set; }

        public string ZeroSeqquenceSelectAnalog
        {
            get { return this.GetCzgParameterValue(_zeroSeqquenceSelectAnalog); }
            set { this.SetCzgParameterValue(_zeroSeqquenceSelectAnalog, value); }
        }

        public ComInterface EthernetInterface {
            get { return this.GetCzgParameterValue(_ethernetInterface);}
            set { this.SetCzgParameterValue(_ethernetInterface, value); }
        }
        #endregion properties

        #region constructor

        public ParametersLinesModel(int lineNumber, CzgConfig2 config)
        {
            // Text default shared by all six selection parameters.
            var defoultImos = "none";
            // For lineNumber 0 the name is the Line resource text followed by " 1".
            this._lineName = this.CreateCzgParameter($"{Resources.Line} {lineNumber+1}");
            var inter = new ComInterface(config);
            // The interface is given the config's wave fault location parameters as owner before
            // being stored.
            inter.Owner = config.WaveFaultLocationParameters;
            this._ethernetInterface = this.CreateCzgParameter(inter);
            // Arguments are evaluated left to right, so both lists are assigned before the
            // EthernetInterface getter runs; that getter reads _ethernetInterface, which must
            // already be created above.
            this.RegisterChildEntities(this.InputFunction = new CzgChildObjectList<InputFunctionModel>(this),
                   this.FileNameConfigFlc = new CzgList<string>(this), EthernetInterface);
            // One empty slot per settings suite, for example three suites give three empty names.
            for (int i = 0; i < config.SettingSuiteList.Count; i++)
                this.FileNameConfigFlc.Add(string.Empty);
            for (int i = 0; i < this._inpFuncRowCount; i++)
                this.InputFunction.Add(new InputFunctionModel());
            this.LineIndex = lineNumber;
            this._startVflSelectItem = this.CreateCzgParameter(defoultImos);
            this._signalRpvSelectItem = this.CreateCzgParameter(defoultImos);
            this._threePhaseCurrSelectItem = this.CreateCzgParameter(defoultImos);
            this._threePhaseVoltSelectItem = this.CreateCzgParameter(defoultImos);
            this._zeroSeqquenceSelectAnalog = this.CreateCzgParameter(defoultImos);
            this._threePhaseParallCurrentSelectItem = this.CreateCzgParameter(defoultImos);
        }

        public ParametersLinesModel(string name, CzgConfig2 config)
        {
            // On a blank name or null config every parameter field and list stays null.
            if (string.IsNullOrWhiteSpace(name) || config == null) return;

            var defoultImos = "none";
            this._lineName = this.CreateCzgParameter(name);
            this.RegisterChildEntities(this.InputFunction = new CzgChildObjectList<InputFunctionModel>(this),
                this.FileNameConfigFlc = new CzgList<string>(this));
            for (int i = 0; i < config.SettingSuiteList.Count; i++)
                this.FileNameConfigFlc.Add(string.Empty);
            for (int i = 0; i < this._inpFuncRowCount; i++)
                this.InputFunction.Add(new InputFunctionModel());
            this._startVflSelectItem = this.CreateCzgParameter(defoultImos);
            this._signalRpvSelectItem = this.CreateCzgParameter(defoultImos);
            // Created after registration and without an owner, so this interface is not among the
            // child entities.
            this._ethernetInterface = this.CreateCzgParameter(new ComInterface(config));
        }

        #endregion constructor

        #region methods

        /// <summary>
        /// Replaces the name parameter object instead of setting its value, as the LineName setter
        /// does.
        /// </summary>
        public void CreateLineName(string name)
        {
            this._lineName = this.CreateCzgParameter(name);
        }
        #endregion methods
    }
}
