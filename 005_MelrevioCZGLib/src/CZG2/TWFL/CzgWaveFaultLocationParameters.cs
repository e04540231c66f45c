/*
 * Holds the traveling-wave fault location section of a CzgConfig2: the oscillography model, the
 * monitored line list, and the Ethernet, serial, GSM and time sync settings. It also converts that
 * state to and from a "ServiceConfig" XML document. The constructor builds every child only when
 * the LZG version passes its gate; on an early return the children stay null. Save builds the XML
 * from the owning config and writes it as UTF-8 to a caller's stream. Load reads such a file back,
 * replacing child lists before refilling them. ClearSignUsedTwflOfLines and the two Update methods
 * clear and then set the UsedTwflParameters marks on discretes and chains, so they are meant to be
 * called in that order. FileNameConfigUpdate keeps each line's per-suite file name list the same
 * length as the settings suites that Save iterates over.
 */
namespace Melrevio.CZGLib.CZG2.TWFL
{
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2.Chains;
    using Melrevio.CZGLib.CZG2.Matrix;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using Syrotec.AltFXtension;
    using Melrevio.CZGLib.LZG;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.LZG2.Blocks;
    using Melrevio.Common;
    using Melrevio.Common.Properties;
    using Melrevio.CZGLib.LZG2;

    /// <summary>
    /// Класс Линии мониторинга волнового процесса и определениия места повреждения.
    /// </summary>
    public class CzgWaveFaultLocationParameters : CzgElementListComponent2<ParametersLinesModel>
    {
        #region Fields

        /// <summary>
        /// The component name.
        /// </summary>
        public const string SectionName = "TWFL";

        /// <summary>
        /// Сетевой интерфейс ГСМ.
        /// </summary>
        public GsmInterface GsmInterface;

        /// <summary>
        /// Выделенное имя Интерфейса для синхронизации
        /// </summary>
        private ICzgParameter<ParametersLinesModel> _paramLineSelectItem;

        /// <summary>
        /// Значение Нет по умолчанию 
        /// </summary>
        public const string noneLink = "0";

        /// <summary>
        /// Owning config, stored only when the constructor passes its version gate. Each method
        /// falls back to OwnerHelper.GetOwner when this is null.
        /// </summary>
        private CzgConfig2 czgConfig;

        #endregion

        #region Properties

        /// <summary>  
        /// Gets the component name.  
        /// </summary>  
        public override string ComponentName
        {
            get { return SectionName; }
        }

        /// <summary>
        /// Осцилография
        /// </summary>
        public WaveFaultLocationModel HFOscillography { get; private set; }
         
        /// <summary>
        /// Параметры линии мониторинга волнового процесса и определениия места повреждения.
        /// </summary>
        public CzgChildObjectList<ParametersLinesModel> ParametersLines { get; private set; }

        /// <summary>
        /// Индекс выделенной линии.
        /// </summary>
        public int LineParamSelectIndex 
        { 
            get; set; 
        }

        /// <summary>
        /// Сетевые интерфейсы имитатора.
        /// </summary>
        public CzgChildObjectList<NetWorkInterface> NetWorkInterfaces { get; private set; }

        /// <summary>
        /// Список интерфейсов.
        /// </summary>
        public CZGInterfaceList InterfaceList { get; set; }

        /// <summary>
        /// Список сетевых протоколов.
        /// </summary>
        public CzgEthernetProtocolList ProtocolList { get; set; }

        /// <summary>
        /// Список Последовательных портов
        /// </summary>
        public CzgSerialPorts Serials { get; private set; }

        /// <summary>
        /// Интерфейс синхронизации времени
        /// </summary>
        public CZGInterface SyncTimeInterface { get; set; }

        /// <summary>
        /// Протокол синхронизации времени
        /// </summary>
        public CzgEthernetProtocol SyncTimeProtocol { get; set; }

        /// <summary>
        /// Программная синхронизация времени
        /// </summary>
        public CzgSoftTimeSyncSettings2 SoftTimeSettings { get; set; }

        /// <summary>
        /// Переменная для хранения аппаратной синхронизации по времени.
        /// </summary>
        /// 
        public CzgHardTimeSyncSettings2 HardTimeSettings { get; set; }

        /// <summary>
        /// Источник внешней импульсной синхронизации
        /// </summary>
        public SyncSourcePps SyncSourcePps { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CzgWaveFaultLocationParameters" /> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public CzgWaveFaultLocationParameters(CzgConfig2 owner)
            : base(owner)
        {
            if (owner.LZGConfig.LZGVersion < (CZG.Version.CZGVersion)"4.1.1.2" ||
                (owner.LZGConfig.LZGVersion >= (CZG.Version.CZGVersion)"5.0.0.0" &&
                owner.LZGConfig.LZGVersion < (CZG.Version.CZGVersion)"5.0.0.3"))
                return;

                // Cached so that the instance methods can skip the owner lookup.
                this.czgConfig = owner;
            _paramLineSelectItem = new CZGParameter<ParametersLinesModel>();
            LineParamSelectIndex = 0;
            // Each property is assigned inside the argument list, so it is set and registered as a
            // child in one expression. InterfaceList must exist before InitNetWorkInterfaces runs
            // at the end of the constructor, because that method reads it.
            RegisterChildEntities(
                HFOscillography = new WaveFaultLocationModel(this),
                ParametersLines = new CzgChildObjectList<ParametersLinesModel>(this),
                InterfaceList = new CZGInterfaceList(owner, true),
                ProtocolList = new CzgEthernetProtocolList(owner, true),
                Serials = new CzgSerialPorts(owner, true),
                NetWorkInterfaces = new CzgChildObjectList<NetWorkInterface>(this), 
                SoftTimeSettings = new CzgSoftTimeSyncSettings2(owner.Soft), 
                HardTimeSettings = new CzgHardTimeSyncSettings2(owner.Soft));
            // Created outside RegisterChildEntities, so it is not registered as a child entity.
            GsmInterface = new GsmInterface();
            // Hardware time sync starts enabled and the PPS source starts as GPS. Load may later
            // override both.
            HardTimeSettings.SyncEnabled = true;
            SyncSourcePps = SyncSourcePps.GPS;
            // Fills NetWorkInterfaces from the InterfaceList built above. It must stay after the
            // RegisterChildEntities call.
            InitNetWorkInterfaces();
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when [parameters lines added].
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<ParametersLinesModel>> ParametersLinesAdded;

        /// <summary>
        /// Occurs when [parameters lines removed].
        /// </summary>
        public event EventHandler<CzgElementEventArgs<ParametersLinesModel>> ParametersLinesRemoved;

        /// <summary>
        /// Вызывает событие "ParametersLinesAdded"
        /// </summary>
        public virtual void OnParametersLinesAdded()
        {
            // Raised with Owner as the sender and null event args, so handlers must not read the
            // args.
            if (ParametersLinesAdded != null)
                ParametersLinesAdded(Owner, null);
        }

        /// <summary>
        /// Вызывает событие "ParametersLinesRemoved"
        /// </summary>
        /// 
        public virtual void OnParametersLinesRemoved()
        {
            // Raised the same way as the added event: Owner is the sender and the args are null.
            if (ParametersLinesRemoved != null)
                ParametersLinesRemoved(Owner, null);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Инициализация сетевых интерфейсов.
        /// </summary>
        public void InitNetWorkInterfaces()
        {
            // Returns without changes when no owning config can be resolved.
            var config = this.czgConfig ?? OwnerHelper.GetOwner<CzgConfig2>(this);
            if (config == null)
                return;

            // Only interfaces that are not serial and are in network mode get an entry. Each entry
            // is numbered Index + 1, so the interface at index 0 becomes number 1. Entries are
            // appended and the list is not cleared, so each call adds another set.
            var netInterfaces = InterfaceList.Where(x => !x.IsSerial && x.IsNetWorkMode).ToList();
            foreach (var inter in netInterfaces)
            {
                NetWorkInterface netWorkInterface = new NetWorkInterface(inter.Index + 1);
                this.NetWorkInterfaces.Add(netWorkInterface);
            }
        }

        /// <summary>
        /// Очистить "Используется в функции определения места повреждения" на дискретах и сигналах.
        /// </summary>
        public void ClearSignUsedTwflOfLines()
        {
            // Resets the mark across the whole config, not just the items this component's lines
            // refer to. Only items currently marked are changed.
            var config = this.czgConfig ?? OwnerHelper.GetOwner<CzgConfig2>(this);
            config.Matrix.ImosList.Where(imos => imos.UsedTwflParameters).Each(imos => imos.UsedTwflParameters = false);
            config.ChainList.Where(imos => imos.UsedTwflParameters).Each(ch => ch.UsedTwflParameters = false);
        }

        /// <summary>
        /// Обновить  "Используется в функции определения места повреждения" на дискретах и сигналах.
        /// </summary>
        public void UpdateImosOscillographyEnabled(bool initialization = false)
        {
            // When initialization is true, each discrete whose signal reports oscillography as
            // disabled also gets ChangeOscillographyEnabled cleared. A discrete without a
            // DiscreteSignal yields null, which is not equal to false, so it is skipped.
            var config = this.czgConfig ?? OwnerHelper.GetOwner<CzgConfig2>(this);
            if (initialization)
                config.Matrix.ImosList.Each(imos =>
                {
                    if (imos.DiscreteSignal?.OscillographyEnabled() == false)
                        imos.ChangeOscillographyEnabled = false;
                });
            // Runs only for RAS/RZA clients with at least one line; the "?.Any() == true" test
            // turns a null list into false. This step only sets marks and never clears them, so
            // ClearSignUsedTwflOfLines must run first to drop stale marks.
            if (config.Client.IsRASOrRZA && ParametersLines?.Any() == true)
                ParametersLines.Each(line =>
                {
                    if (line.SignalRPVSelectItemImos != null)
                        line.SignalRPVSelectItemImos.UsedTwflParameters = true;
                    if (line.StartVFLSelectItemImos != null)
                        line.StartVFLSelectItemImos.UsedTwflParameters = true;
                });
        }

        /// <summary>
        /// Обновить  "Используется в функции определения места повреждения" на токах и напряжениях.
        /// </summary>
        public void UpdateChainOscillographyEnabled()
        {
            // Same client and line conditions as for discretes.
            var config = this.czgConfig ?? OwnerHelper.GetOwner<CzgConfig2>(this);
            if (config.Client.IsRASOrRZA && ParametersLines?.Any() == true)
                ParametersLines.Each(line =>
                {
                    // Each three-phase selection is a chain group, so every chain in the group is
                    // marked. The zero-sequence selection is a single chain.
                    if (line.ThreePhaseParallCurrentAnalogInp != null)
                        line.ThreePhaseParallCurrentAnalogInp.Chains.ToList().ForEach(
                            x => x.UsedTwflParameters = true);
                    if (line.ThreePhaseVoltSelectAnalogInp != null)
                        line.ThreePhaseVoltSelectAnalogInp.Chains.ToList().ForEach(
                            x => x.UsedTwflParameters = true);
                    if (line.ThreePhaseCurrSelectAnalogInp != null)
                        line.ThreePhaseCurrSelectAnalogInp.Chains.ToList().ForEach(
                            x => x.UsedTwflParameters = true);
                    if (line.ZeroSeqquenceSelectAnalogInp != null)
                        line.ZeroSeqquenceSelectAnalogInp.UsedTwflParameters = true;
                });
        }

        /// <summary>
        /// Метод для формирования списка осцилографируемых каналов для координации ЛФЗ.
        /// </summary>
        /// <returns>Список каналов с идентификаторами.</returns>
        private List<XElement> GetChannelsForLines()
        {
            // Builds the line channel IDs from the line count N. The first address part is 25 -
            // adr, giving 24 for adr 1 and 23 for adr 2. Address 24 gets every number from 1 to
            // 2N+1, while 23 gets 1 and the even numbers. For N = 2, the output is 24:1 to 24:5,
            // then 23:1, 23:2 and 23:4, then PPS, nine channels in all. Fresh elements are built
            // on every call, so the LF and HF channel lists each get their own copies.
            var channels = new List<XElement>();
            CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(Owner);

            (from adr in Enumerable.Range(1, 2)
             from numLine in Enumerable.Range(1, config.WaveFaultLocationParameters.ParametersLines.Count * 2 + 1)
             where adr == 1 || numLine == 1 || numLine % 2 != 1
             select new XElement("Channel",
                 new XAttribute("ID", string.Format(CultureInfo.CurrentCulture, "{0}:{1}", 25 - adr, numLine)))).Each(channel => channels.Add(channel));
            channels.Add(new XElement("Channel", new XAttribute("ID", "PPS")));
            return channels;
        }

        /// <summary>
        /// Метод Save
        /// </summary>
        /// <param name="stream">Путь к сохранению</param>
        public void Save(Stream stream)
        {
            // Without an owning config, nothing is written to the stream.
            CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(Owner);
            if (config == null)
                return;
            XDocument doc = new XDocument();
            // Values are read through the config's own WaveFaultLocationParameters, not through
            // this instance's fields.
            CzgWaveFaultLocationParameters parameters = config.WaveFaultLocationParameters;
            doc.Declaration = new XDeclaration("1.0", "UTF-8", null);
            var root = new XElement("ServiceConfig");
            var generalSet = new XElement("GeneralSet");
            // The root Name is the config file name without its extension.
            root.SetAttributeValue("Name", Path.GetFileNameWithoutExtension(config.FileName));
            // GeneralSet, holding the oscillography, connection, PPS, sensor and discrete data, is
            // written only for wave fault clients. For other clients the root holds only PowerLine
            // elements.
            if (config.Client.IsWaveFault)
            {
                root.Add(generalSet);
                // LF times come from the soft oscillography settings, written as TimeSpan seconds.
                var oscSet = Owner.Soft.OscillographySettings;
                var oscXml = new XElement(
                    "LfConfig",
                    new XElement("FileVersion", "1.0.0.0"),
                    new XElement("PrereadTime", oscSet.TimeBeforeCrash.TotalSeconds),
                    new XElement("AccidentTime", oscSet.MaximumCrashTime.TotalSeconds),
                    new XElement("ReadTime", oscSet.TimeAfterCrash.TotalSeconds),
                    new XElement("FreqHz", Owner.Soft.GetOscillFrequencyValue),
                    new XElement("QuantityOsc", parameters.HFOscillography.QuantityOsc));
                // LF sensor channels are the non-calculated chains whose sensor block is flagged
                // as a TWFL sensor. The null-conditional comparison with true drops chains that
                // have no sensor output or sensor.
                var analogInputs = parameters.Owner.ChainList.Where(x => !(x is CzgCalculatedChain2) && x.SensorOutput?.Sensor?.LzgBlock.IsTwflSensor == true).ToList();
                var channelsMap = new XElement("Channels");
                foreach (var chain in analogInputs)
                {
                    // The ID is block address and 1-based output number; for example, output index
                    // 0 on the block at address 5 gives "5:1".
                    var map = new XElement(
                        "Channel", 
                        new XAttribute("ID", string.Format(CultureInfo.CurrentCulture, "{0}:{1}", chain.SensorOutput.Sensor.BlockAddress, chain.SensorOutput.Index + 1)));
                    channelsMap.Add(map);
                }

                // Line channels follow the sensor channels in the LF list.
                channelsMap.Add(GetChannelsForLines());
                oscXml.Add(channelsMap);
                generalSet.Add(oscXml);
                // HF settings come from the oscillography model. The frequency is fixed at
                // 1000000, and the time values go through DoubleToString so the decimal separator
                // is a dot.
                var hfOscXml = new XElement(
                   "HfConfig",
                   new XElement("FileVersion", "1.0.0.0"),
                   new XElement("PrereadTime", DoubleToString(
                       parameters.HFOscillography.PrereadTime)),
                   new XElement("AccidentTime", DoubleToString(
                       parameters.HFOscillography.FaultTime)),
                   new XElement("ReadTime", parameters.HFOscillography.AfterFaultTime),
                   new XElement("FreqHz", "1000000"),
                   new XElement("QuantityOsc", DoubleToString(
                       parameters.HFOscillography.QuantityOsc)));
                channelsMap = new XElement("Channels");

                // The LINQ that follows pairs each TWFL analog input block, in list order, with
                // the current-type analog input block at the highest address below it, or null if
                // there is none. Only the first output's input type is checked. For example, with
                // current blocks at addresses 2 and 6 and TWFL blocks at 4 and 8, the pairs are 2
                // and 6.
                var izmerBlocks = parameters.Owner.BlockList.WaveFaultIzmerBlocks;

                // Для каждого блока воздействия - ближайший предшествующий токовый аналоговый блок
                List<CzgWaveFaultIzmerBlock> hfAnalogLfBlocks = izmerBlocks
                    .Where(x => x.BlockType == LzgBlockType2.Module_AnalogInput_Twfl)
                    .Select(block => izmerBlocks
                        .Where(b => b.BlockType == LzgBlockType2.Module_AnalogInput
                            && b.BlockAddress < block.BlockAddress
                            && b.Outputs.First().LzgSensorOutput.Parameters.InputType == SensorInputType.Current)
                        .OrderByDescending(x => x.BlockAddress)
                        .FirstOrDefault())
                    .ToList();

                // HF channels use the chains on the paired current blocks, with the block address
                // raised by one. For example, output index 0 on a paired block at address 6 gives
                // "7:1".
                analogInputs.Where(x => !(x is CzgCalculatedChain2) && hfAnalogLfBlocks.Contains(x.SensorOutput.Sensor)).Each(chain =>
                {

                    var map = new XElement(
                        "Channel",
                        new XAttribute("ID", string.Format(CultureInfo.CurrentCulture, "{0}:{1}", chain.SensorOutput.Sensor.BlockAddress + 1, chain.SensorOutput.Index + 1)));
                    channelsMap.Add(map);
                });
                // Line channels are appended again, this time as fresh elements for the HF list.
                channelsMap.Add(GetChannelsForLines());
                hfOscXml.Add(channelsMap);
                generalSet.Add(hfOscXml);

                // The pilot timings come from the same oscillography model, formatted invariantly.
                var pilotOscXml = new XElement(
                   "PilotConfig",
                   new XElement("TimePRF", DoubleToString(
                       parameters.HFOscillography.TimePRF)),
                   new XElement("TimeF", DoubleToString(
                       parameters.HFOscillography.TimeF)));
                generalSet.Add(pilotOscXml);

                // The connection section holds GsmConfig (only when a GSM interface exists), then
                // Ethernets, then Serials. Load reads GsmConfig through its first child, the
                // Internet element built here.
                var commsXml = new XElement("ConnectionConfig");

                // Адреса сети Ethernet
                var ethernetsOsc = new XElement("Ethernets");
                var gsm = parameters.GsmInterface;
                if (gsm != null)
                {
                    var gsmConfig = new XElement("GsmConfig");
                    var internet = new XElement("Internet");
                    internet.Add(new XElement("APN", gsm.APN));
                    internet.Add(new XElement("User", gsm.User));
                    internet.Add(new XElement("Password", gsm.Password));
                    internet.Add(new XElement("Port", gsm.Port));
                    gsmConfig.Add(internet);
                    commsXml.Add(gsmConfig);
                }

                // Ethernet IDs count up from 1 in list order and do not use each interface's own
                // number.
                var countNetWorkInterface = 0;
                foreach (NetWorkInterface netWork in parameters.NetWorkInterfaces)
                {
                    XElement etherBlock = new XElement("Ethernet", new XAttribute("ID", ++countNetWorkInterface));

                    etherBlock.Add(new XElement(
                        "Address",
                        netWork.Address));
                    etherBlock.Add(new XElement(
                        "Mask",
                        netWork.Mask));
                    etherBlock.Add(new XElement(
                        "Gateway",
                        netWork.Gateway));
                    etherBlock.Add(new XElement(
                        "Port",
                        netWork.Port));
                    ethernetsOsc.Add(etherBlock);
                }

                commsXml.Add(ethernetsOsc);

                // Серийные порты.
                var serialsOsc = new XElement("Serials");
                // Serial IDs are the port index plus one.
                foreach (CzgSerialPort com in parameters.Serials)
                {
                    var comBlock = new XElement(
                        "Serial",
                        new XAttribute("ID", com.Index + 1));
                    comBlock.Add(new XElement(
                        "BaudRate",
                        com.PortSpeed));
                    // Parity is written as the member of the PortParity enum at the position of
                    // the current value within ParityLimit. Load reverses this by parsing the name
                    // and indexing back into ParityLimit.
                    comBlock.Add(new XElement(
                        "Parity",
                        (CzgSerialPort.PortParity)com.ParityLimit.Values.Select(x => x.Value).ToList().IndexOf(com.Parity)));
                    comBlock.Add(new XElement(
                        "DataBits",
                        com.DataBytes));
                    comBlock.Add(new XElement(
                        "StopBits",
                        com.StopBits));
                    serialsOsc.Add(comBlock);
                }

                commsXml.Add(serialsOsc);

                generalSet.Add(commsXml);
                var ppsXml = new XElement("PpsConfig");
                // Written as the enum member name. On load, only names defined in SyncSourcePps
                // are accepted.
                ppsXml.Add(new XElement("Source", config.WaveFaultLocationParameters.SyncSourcePps.ToString()));
                generalSet.Add(ppsXml);
                // Датчики
                var sensors = new XElement("Sensors");
                // outputIndex is reset per block and numbers channels from 1. impactIndex steps
                // through hfAnalogLfBlocks, one entry per TWFL block met in the sorted loop below.
                var outputIndex = 1;
                var impactIndex = 0;
                foreach (var block in izmerBlocks.OrderBy(x => x.LzgBlock.Type))
                {
                    // Sensors are emitted in order of block type. The ID uses LzgBlock.Id, while
                    // the DO and DI elements below use the block index plus one.
                    var sensor = new XElement(
                        "Sensor",
                        new XAttribute("Name", block.LzgBlock.Name),
                        new XAttribute("Type", (int)block.LzgBlock.BlockType),
                        new XAttribute("ID", block.LzgBlock.Id),
                        new XAttribute("Address", block.BlockAddress));

                    // Аналоги
                    outputIndex = 0;

                    //  2 * ПИ * 50 (частота сигнала)
                    double k1 = 2 * Math.PI * int.Parse(config.Soft.BaseFrequency);

                    // K1*R*C
                    double k2 = k1
                        * config.LZGConfig.R
                        * config.LZGConfig.C;

                    // k1 above is 2π times the base frequency parsed with int.Parse; for 50 it is
                    // about 314.159. k2 is k1·R·C from the LZG config and is used when an output
                    // has no RC value of its own.
                    sensor.SetAttributeValue("ADC_Capacity", 16);
                    
                    //Сконфигурирован аналоговый вход воздействия
                    bool isImpact = block.BlockType == LzgBlockType2.Module_AnalogInput_Twfl;
                    // A TWFL block takes its channel types from its paired current block. A
                    // non-TWFL block uses itself.
                    var currentBlock = isImpact
                        ? hfAnalogLfBlocks[impactIndex++]
                        : block;
                    block.Outputs.Each(output =>
                    {
                        // Every non-null output name gets the suffix "_HF", whatever the block
                        // type. A null name becomes an empty string.
                        var name = output?.Name == null ? String.Empty : $"{output.Name}_HF";

                        // Находим соответствующий канал/цепь первоначального входа осцилографа АС
                        CzgChain2 chain = analogInputs.FirstOrDefault(x => x.SensorOutput.Equals(output));

                        double nominal = output.DefaultDiapason.Maybe(x => x.InputValue, -1);
                        // With -1 as the fallback when no default range exists. Km, computed next,
                        // uses the range ratio input/output when no chain matches this output, and
                        // gives 0 when the output value rounds to zero. When a chain matches, Km
                        // is its sensor input/output ratio, or 0 when the output value is 0. For
                        // example, a range of 100 over 1 gives Km = 100.
                        double outputValue = output.DefaultDiapason.Maybe(x => x.OutputValue, -1);

                        //// Коэффициент трансформации
                        // Если каскад входных симуляторов не настроен, выбираем пропорцию из диапазона
                        // Если каскад входных симуляторов настроен, выбираем пропорцию из конфига
                        double koefKm = chain == null
                            ? Math.Round(Math.Abs(outputValue), Features.FormatDoubleDigit) > 0
                                ? nominal / outputValue // Пропорция из диапазона
                                : 0
                            : chain.SensorOutputValue != 0
                                ? chain.SensorInputValue / chain.SensorOutputValue // Пропорция из конфига
                                : 0;
                        // Гармоника для формирования вектора

                        int harmonic = Math.Max(chain?.HarmonicForCreatingVector ?? 1, 1);

                        // Средняя квадратическая относительная погрешность
                        // (k1 * RC)^2 + 1  
                        double p11 = k1 * output.LzgSensorOutput.RCValue?.RCValue * harmonic ?? k2 * harmonic;
                        // p11 is k1·RC·harmonic when the output has its own RC, otherwise
                        // k2·harmonic. The harmonic is at least 1. p22 is √(p11²+1). For example,
                        // k1 ≈ 314.159, RC = 0.001 and harmonic 1 give p11 ≈ 0.314 and p22 ≈
                        // 1.048.
                        double p22 = Math.Sqrt(p11 * p11 + 1);

                        // Коэффициент формата для БОИ-5
                        // 20 / 4096 * Km*P2*Uном
                        double koefA = 20 * koefKm / 4096 * p22;

                        // koefA above is 20·Km/4096·p22; for Km = 100 and p22 ≈ 1.048 it is about
                        // 0.5118. The type is read from the paired block's output at the same
                        // position before the ID is incremented, so the paired block needs at
                        // least as many outputs as this block.
                        var typeOutput = currentBlock?.Outputs[outputIndex];
                        var analog = new XElement(
                            "Channel",
                            new XAttribute("Name", name),
                            new XAttribute("ID", ++outputIndex));
                        // When there is no paired block, the value is null and SetAttributeValue
                        // leaves out the Type attribute.
                        analog.SetAttributeValue("Type", typeOutput?.LzgSensorOutput.Parameters.InputType);
                        analog.SetAttributeValue("KoeffA", koefA);
                        analog.SetAttributeValue("Nominal", nominal);
                        // Transformation is written only when a chain matches this output.
                        if (chain != null)
                            analog.SetAttributeValue("Transformation", chain.Transformation);

                        sensor.Add(analog);
                    });
                    sensors.Add(sensor);
                }

                // Sensors is added only when at least one measuring block exists.
                if (izmerBlocks.Any())
                    generalSet.Add(sensors);

                // Дискретные
                var blockList = parameters.Owner.BlockList.WaveFaultBlock;
                // The DO and DI sections come from the wave fault block's output and input blocks,
                // each optional. The Discret element is added even when both are absent.
                var discreteList = new XElement("Discret");

                // Драйверы
                if (blockList?.OutputBlock != null)
                {
                    // The block is cast to CzgDigitalBlock. Only circuits with a name become
                    // channels, and IDs are renumbered over those alone: circuits named "A", ""
                    // and "C" give IDs 1 and 2.
                    var outputXml = new XElement(
                        "DO",
                        new XAttribute("Name", blockList.OutputBlock.LzgBlock.Name),
                        new XAttribute("Type", (int)blockList.OutputBlock.LzgBlock.BlockType),
                        new XAttribute("ID", blockList.OutputBlock.LzgBlock.Index + 1),
                        new XAttribute("Address", blockList.OutputBlock.BlockAddress));

                    // Дискреты
                    outputIndex = 0;
                    ((CzgDigitalBlock)blockList.OutputBlock).Circuits.Where(x => !string.IsNullOrEmpty(x.Name)).Each(output =>
                    {
                        var channel = new XElement(
                            "Channel",
                            new XAttribute("Name", output.Name),
                            new XAttribute("ID", ++outputIndex),
                            new XAttribute("Type", string.Empty));
                        outputXml.Add(channel);
                    });
                    discreteList.Add(outputXml);
                }

                // Реле.
                if (blockList?.InputBlock != null)
                {
                    // Same rules as the DO section: cast to CzgDigitalBlock, named circuits only,
                    // consecutive IDs.
                    var inputXml = new XElement(
                        "DI",
                        new XAttribute("Name", blockList.InputBlock.LzgBlock.Name),
                        new XAttribute("Type", (int)blockList.InputBlock.LzgBlock.BlockType),
                        new XAttribute("ID", blockList.InputBlock.LzgBlock.Index + 1),
                        new XAttribute("Address", blockList.InputBlock.BlockAddress));

                    // Дискреты
                    outputIndex = 0;
                    ((CzgDigitalBlock)blockList.InputBlock).Circuits.Where(x => !string.IsNullOrEmpty(x.Name)).Each(output =>
                    {
                        var channel = new XElement(
                            "Channel",
                            new XAttribute("Name", output.Name),
                            new XAttribute("ID", ++outputIndex),
                            new XAttribute("Type", string.Empty));
                        inputXml.Add(channel);
                    });
                    discreteList.Add(inputXml);
                }

                generalSet.Add(discreteList);
            }

            // PowerLine elements are written for every client type, with IDs counting from 1 in
            // list order.
            var lineCount = 1;
            foreach (ParametersLinesModel line in parameters.ParametersLines)
            {
                var lineXml = new XElement(
                    "PowerLine",
                    new XAttribute("Name", line.LineName),
                    new XAttribute("ID", lineCount++));

                // Конфигурация осцилографа АС
                var acOcsConfig = new XElement("LineConfig");

                // Настройки осцилографа АС
                var acOscSettings = new XElement("Functions");
                // ImpSingle is always written, and the other three set points only for wave fault
                // clients. InputFunction therefore needs four entries in that case and one
                // otherwise. Load reads these children back by position.
                acOscSettings.Add(new XElement("ImpSingle", line.InputFunction[0].SetPoint));
                if (config.Client.IsWaveFault)
                {
                    acOscSettings.Add(new XElement("ImpDouble", line.InputFunction[1].SetPoint));
                    acOscSettings.Add(new XElement("TwSingle", line.InputFunction[2].SetPoint));
                    acOscSettings.Add(new XElement("TwDouble", line.InputFunction[3].SetPoint));
                }

                acOcsConfig.Add(acOscSettings);
                lineXml.Add(acOcsConfig);

                // Имя файла конфигурации устройтсва автоматики. Активный
                var activeConfigGroupName = line.FileNameConfigFlc[config.SettingSuiteList.ActiveSettingsIndex];

                // Имена всех файлов конфигурации устройтсва автоматики
                var settingsGroups = new XElement("SettingsGroups");
                // One LocatorConfig per settings suite, stripped to the file name.
                // FileNameConfigFlc must have an entry for every suite index, including the active
                // one read above; FileNameConfigUpdate keeps these lengths in step.
                for (var i = 0; i < config.SettingSuiteList.Count; i++)
                {
                    settingsGroups.Add(new XElement("LocatorConfig", Path.GetFileName(line.FileNameConfigFlc[i])));
                }

                lineXml.Add(settingsGroups);
                lineXml.Add(new XElement("ActiveSettingsGroup", Path.GetFileName(activeConfigGroupName)));

                // Wave fault lines store the device endpoint and interface. Other clients store
                // references to the oscillographed signals instead.
                if (config.Client.IsWaveFault)
                {
                    // EndPoint Сетевой адрес и порт прибора по протоколу Modbus TCP или IEC 61850 MMS
                    // (Если работаем по Ethernet). 
                    var endPoint = new XElement("EndPoint");
                    endPoint.Add(new XElement("Address", line.EthernetInterface.Address));
                    endPoint.Add(new XElement("Port", line.EthernetInterface.Port));
                    endPoint.Add(new XElement("Timeout", line.EthernetInterface.Timeout));
                    endPoint.Add(new XElement("Attempts", line.EthernetInterface.Attempts));
                    // new XElement(endPoint) adds a deep copy of the endpoint element.
                    lineXml.Add(new XElement(endPoint));
                    lineXml.Add(
                        new XElement("Interface", line.EthernetInterface.CommunicationInterface.ToString()));
                }
                else
                {
                    // Value attributes are 1-based positions in these filtered lists of
                    // oscillographed chains and discretes, with 0 meaning none. ChainNum and
                    // ImosNum are the item's own Index plus one. Load maps Value back through the
                    // same filtered lists, so their order must match between save and load.
                    var captions = Owner.ChainList.Where(x => x.Oscillography).ToList();
                    var discretes = Owner.Matrix.ImosList.Where(x => x.Oscillography).ToList();

                    var active =
                        new XElement("Structure", new XAttribute("Name", "Controlled"));

                    // The Trigger value is the start discrete's position; ImosNum falls back to 0
                    // when none is selected.
                    var imosIndex = discretes.IndexOf(line.StartVFLSelectItemImos);
                    var paramDu = new XElement(
                        "Elementary",
                        new XAttribute("Name", "Trigger"),
                        new XAttribute(
                            "Value",
                            (imosIndex >= 0
                                ? imosIndex + 1
                                : 0).ToString(CultureInfo.CurrentCulture)),

                        new XAttribute("ImosNum",
                            line.StartVFLSelectItemImos?.Index + 1 ?? 0));
                    active.Add(paramDu);

                    // Only the group's first chain is looked up. Phases B and C are written as the
                    // next two positions. For example, a first chain at list index 3 with Index 10
                    // gives Values 4, 5, 6 and ChainNum 11, 12, 13.
                    var imosCurrAind = captions.FirstOrDefault(x => x.Equals(line.ThreePhaseCurrSelectAnalogInp?.Chains.FirstOrDefault()));
                    var paramIa = new XElement(
                        "Structure",
                        new XAttribute("Name", "I1"));
                    var paramIA = new XElement("Elementary", new XAttribute("Name", "A"));
                    var paramIB = new XElement("Elementary", new XAttribute("Name", "B"));
                    var paramIC = new XElement("Elementary", new XAttribute("Name", "C"));
                    var index = captions.IndexOf(imosCurrAind);
                    if (index >= 0)
                    {
                        paramIA.SetAttributeValue("Value", index + 1);
                        paramIB.SetAttributeValue("Value", index + 2);
                        paramIC.SetAttributeValue("Value", index + 3);
                        paramIA.SetAttributeValue("ChainNum", imosCurrAind?.Index + 1);
                        paramIB.SetAttributeValue("ChainNum", imosCurrAind?.Index + 2);
                        paramIC.SetAttributeValue("ChainNum", imosCurrAind?.Index + 3);
                    }
                    else
                    {
                        // All zeros when no group is selected or its first chain is not
                        // oscillographed.
                        paramIA.SetAttributeValue("Value", "0");
                        paramIB.SetAttributeValue("Value", "0");
                        paramIC.SetAttributeValue("Value", "0");
                        paramIA.SetAttributeValue("ChainNum", "0");
                        paramIB.SetAttributeValue("ChainNum", "0");
                        paramIC.SetAttributeValue("ChainNum", "0");
                    }
                    paramIa.Add(paramIA);
                    paramIa.Add(paramIB);
                    paramIa.Add(paramIC);

                    // Voltage is handled the same way as current: the first chain's position, then
                    // two consecutive positions.
                    var chainIndAnalogUPm = line.ThreePhaseVoltSelectAnalogInp?.Chains;
                    var imosVoltAind = captions.FirstOrDefault(x => x.Equals(chainIndAnalogUPm?.FirstOrDefault()));
                    index = captions.IndexOf(imosVoltAind);
                    var paramU = new XElement(
                        "Structure",
                        new XAttribute("Name", "U"));
                    var paramUA = new XElement("Elementary", new XAttribute("Name", "A"));
                    var paramUB = new XElement("Elementary", new XAttribute("Name", "B"));
                    var paramUC = new XElement("Elementary", new XAttribute("Name", "C"));
                    if (index >= 0)
                    {
                        paramUA.SetAttributeValue("Value", index + 1);
                        paramUB.SetAttributeValue("Value", index + 2);
                        paramUC.SetAttributeValue("Value", index + 3);
                        paramUA.SetAttributeValue("ChainNum", imosVoltAind?.Index + 1);
                        paramUB.SetAttributeValue("ChainNum", imosVoltAind?.Index + 2);
                        paramUC.SetAttributeValue("ChainNum", imosVoltAind?.Index + 3);
                    }
                    else
                    {
                        paramUA.SetAttributeValue("Value", "0");
                        paramUB.SetAttributeValue("Value", "0");
                        paramUC.SetAttributeValue("Value", "0");
                        paramUA.SetAttributeValue("ChainNum", "0");
                        paramUB.SetAttributeValue("ChainNum", "0");
                        paramUC.SetAttributeValue("ChainNum", "0");
                    }

                    paramU.Add(paramUA);
                    paramU.Add(paramUB);
                    paramU.Add(paramUC);
                    active.Add(paramIa);
                    active.Add(paramU);

                    // The Parallel structure holds BrPos, then I, then Ip0. Load reads BrPos as
                    // the first child and Ip0 as the last child.
                    var reactive =
                        new XElement("Structure", new XAttribute("Name", "Parallel"));

                    var paramBrpos = new XElement(
                        "Elementary",
                        new XAttribute("Name", "BrPos"));
                    // Position of the RPV discrete, 0 when it is not selected or not
                    // oscillographed.
                    index = discretes.IndexOf(line.SignalRPVSelectItemImos);
                    paramBrpos.SetAttributeValue("Value", (index >= 0 ? index + 1 : 0).ToString(CultureInfo.CurrentCulture));
                    paramBrpos.SetAttributeValue("ImosNum", line.SignalRPVSelectItemImos?.Index + 1 ?? 0);
                    reactive.Add(paramBrpos);

                    // The parallel current group is encoded the same way as I1 and U.
                    var imosCurrParallInd =
                        captions.FirstOrDefault(
                            x => x.Equals(line.ThreePhaseParallCurrentAnalogInp?.Chains.FirstOrDefault()));
                    index = captions.IndexOf(imosCurrParallInd);

                    // I
                    var paramI = new XElement(
                        "Structure",
                        new XAttribute("Name", "I"));
                    var paramIA1 = new XElement("Elementary", new XAttribute("Name", "A"));
                    var paramIB1 = new XElement("Elementary", new XAttribute("Name", "B"));
                    var paramIC1 = new XElement("Elementary", new XAttribute("Name", "C"));
                    if (index >= 0)
                    {
                        paramIA1.SetAttributeValue("Value", index + 1);
                        paramIB1.SetAttributeValue("Value", index + 2);
                        paramIC1.SetAttributeValue("Value", index + 3);
                        paramIA1.SetAttributeValue("ChainNum", imosCurrParallInd?.Index + 1);
                        paramIB1.SetAttributeValue("ChainNum", imosCurrParallInd?.Index + 2);
                        paramIC1.SetAttributeValue("ChainNum", imosCurrParallInd?.Index + 3);
                    }
                    else
                    {
                        paramIA1.SetAttributeValue("Value", "0");
                        paramIB1.SetAttributeValue("Value", "0");
                        paramIC1.SetAttributeValue("Value", "0");
                        paramIA1.SetAttributeValue("ChainNum", "0");
                        paramIB1.SetAttributeValue("ChainNum", "0");
                        paramIC1.SetAttributeValue("ChainNum", "0");
                    }

                    paramI.Add(paramIA1);
                    paramI.Add(paramIB1);
                    paramI.Add(paramIC1);

                    // Ip0
                    var paramIp0 = new XElement(
                       "Elementary",
                       new XAttribute("Name", "Ip0"),
                       new XAttribute(
                           "Value",
                           (captions.IndexOf(line.ZeroSeqquenceSelectAnalogInp) + 1).ToString(
                               CultureInfo.CurrentCulture)),
                       new XAttribute("ChainNum", line.ZeroSeqquenceSelectAnalogInp?.Index + 1 ?? 0));
                    // The Ip0 Value above is the zero-sequence chain's position plus one, so it is
                    // 0 when the chain is unset or absent from the list.
                    reactive.Add(paramI);
                    reactive.Add(paramIp0);

                    // Controlled must come before Parallel; Load takes the first and second
                    // Structure children in that order.
                    lineXml.Add(active);
                    lineXml.Add(reactive);
                }

                root.Add(lineXml);
            }

            doc.Add(root);

            // A StringWriter makes the XML writer declare utf-16 whatever the settings say. The
            // text is therefore rewritten to utf-8 before being encoded as UTF-8 bytes.
            using (var str = new StringWriter(CultureInfo.CurrentCulture))
            using (var writer = XmlWriter.Create(str, new XmlWriterSettings() { Indent = true, Encoding = new UTF8Encoding() }))
            {
                doc.WriteTo(writer);
                writer.Flush();

                string czg = str.GetStringBuilder().ToString();
                czg = czg.Replace("utf-16", "utf-8");

                byte[] bytes = czg.GetBytes(Encoding.UTF8);

                // The caller's stream is written to but not closed.
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Метод Load
        /// </summary>
        /// <param name="xmlFile">Путь к файлу конфигурации, который нужно загрузить </param>
        /// <param name="arhFolderTemp">Временная папка, где лежит распакованный архив файла конфигурации </param>
        public void Load(string xmlFile, string arhFolderTemp)
        {
            // A missing file returns silently. Parse errors from LoadXml are thrown before the
            // logging try block.
            if (!File.Exists(xmlFile))
                return;
            string xml = File.ReadAllText(xmlFile);

            var document = new XmlDocument();
            document.LoadXml(xml);
            XmlElement root = document.DocumentElement;

            if (root == null)
                return;

            CzgWaveFaultLocationParameters parameters = Owner.WaveFaultLocationParameters;
            // The tag searches cover the whole document. The list indexer yields null when an
            // element is missing, so absent sections come out as null.
            XmlNode hfOscGeneral = root.GetElementsByTagName("HfConfig")?[0];
            XmlNode pilot = root.GetElementsByTagName("PilotConfig")?[0];
            XmlNode oscGeneral = root.GetElementsByTagName("LfConfig")?[0]; 
            XmlNodeList lines = root.GetElementsByTagName("PowerLine");
            XmlNodeList ethernetNodeList = root.GetElementsByTagName("Ethernets")?[0]?.ChildNodes;
            XmlNodeList serialNodeList = root.GetElementsByTagName("Serials")?[0]?.ChildNodes;
            XmlNodeList gsmList = root.GetElementsByTagName("GsmConfig")?[0]?.ChildNodes;
            XmlNode syncSource = root.GetElementsByTagName("PpsConfig")?[0];
            // Wave fault clients need the HF, LF and pilot sections, and all clients need at least
            // one PowerLine. Otherwise nothing is changed.
            if ((Owner.Client.IsWaveFault && (hfOscGeneral == null || oscGeneral == null || pilot == null)) || lines.Count == 0)
                return;
            // The interface names are captured before the list is replaced below; they come from
            // the list the constructor built from InterfaceList.
            var names = NetWorkInterfaces.Select(x => x.Name).ToList();

            try
            {
                // int.Parse on a missing or non-integer QuantityOsc throws, and the catch below
                // logs and rethrows it. NetWorkInterfaces is replaced only for wave fault clients.
                if (Owner.Client.IsWaveFault)
                {
                    RegisterChildEntities(
                        parameters.HFOscillography = new WaveFaultLocationModel(
                            this,
                            Melrevio.Common.Common.ParseStringToDouble(hfOscGeneral?.SelectSingleNode("PrereadTime")
                                ?.InnerText),
                            Melrevio.Common.Common.ParseStringToDouble(hfOscGeneral?.SelectSingleNode("AccidentTime")?.InnerText),
                            Melrevio.Common.Common.ParseStringToDouble(hfOscGeneral?.SelectSingleNode("ReadTime")?.InnerText),
                            int.Parse(
                                hfOscGeneral?.SelectSingleNode("QuantityOsc")?.InnerText ?? string.Empty,
                                CultureInfo.InvariantCulture),
                            Melrevio.Common.Common.ParseStringToDouble(pilot?.SelectSingleNode("TimePRF")?.InnerText),
                            Melrevio.Common.Common.ParseStringToDouble(pilot?.SelectSingleNode("TimeF")?.InnerText)),
                        parameters.NetWorkInterfaces = new CzgChildObjectList<NetWorkInterface>(this));
                }

                // These children are replaced with empty or default instances, which the rest of
                // the method refills. Anything replaced before a later failure stays replaced.
                RegisterChildEntities(
                    parameters.ParametersLines = new CzgChildObjectList<ParametersLinesModel>(this),
                    parameters.Serials = new CzgSerialPorts(Owner, true),
                    parameters.ProtocolList = new CzgEthernetProtocolList(Owner, true),
                    parameters.SoftTimeSettings = new CzgSoftTimeSyncSettings2(Owner.Soft),
                    parameters.HardTimeSettings = new CzgHardTimeSyncSettings2(Owner.Soft));
                // Hardware sync is forced on when the sync block exists and reports sync disabled.
                // With no sync block, the new instance's default stands.
                if (Owner.BlockList.SyncBlock?.IsSyncEnabled == false)
                    parameters.HardTimeSettings.SyncEnabled = true;

                // Источник внешней синхронизации
                if (syncSource?.ChildNodes.Count > 0)
                {
                    // Names are matched case-sensitively; an unknown name leaves the current
                    // source unchanged.
                    String syncSourceStr = syncSource.InnerText;
                    if (Enum.GetNames(typeof(SyncSourcePps)).Contains(syncSourceStr))
                        parameters.SyncSourcePps = (SyncSourcePps)Enum.Parse(typeof(SyncSourcePps), syncSourceStr);
                }

                if (Owner.Client.IsWaveFault)
                {
                    // Бросили имена сетевых интерфейсов
                    if (ethernetNodeList?.Count > 0)
                    {
                        // The restored count is the smaller of the XML entries and the captured
                        // names. For example, three Ethernet entries and two names restore two. A
                        // missing Port uses the default, and a non-numeric one throws.
                        var netItemsCount = Math.Min(ethernetNodeList.Count, names.Count);
                        for (int i = 0; i < netItemsCount; i++)
                        {
                            // Each entry is added and then read back at position i, which relies
                            // on the list having just been recreated empty.
                            parameters.NetWorkInterfaces.Add(new NetWorkInterface(i + 1));
                            NetWorkInterface netInter = parameters.NetWorkInterfaces[i];
                            netInter.Name = names[i];
                            netInter.CreateIpAddress(ethernetNodeList[i].SelectSingleNode("Address")?.InnerText);
                            netInter.CreateMask(ethernetNodeList[i].SelectSingleNode("Mask")?.InnerText);
                            netInter.CreateGateWay(ethernetNodeList[i].SelectSingleNode("Gateway")?.InnerText);
                            netInter.Port = int.Parse(
                                ethernetNodeList[i].SelectSingleNode("Port")?.InnerText
                                ?? netInter.DefaultPort.ToString());
                        }
                    }

                    if (gsmList?.Count > 0)
                    {
                        // GsmConfig's first child is the Internet element written by Save.
                        parameters.GsmInterface.APN = gsmList[0].SelectSingleNode("APN")?.InnerText;
                        parameters.GsmInterface.User = gsmList[0].SelectSingleNode("User")?.InnerText;
                        parameters.GsmInterface.Password = gsmList[0].SelectSingleNode("Password")?.InnerText;
                        parameters.GsmInterface.Port =
                            int.Parse(
                                gsmList[0].SelectSingleNode("Port")?.InnerText
                                ?? parameters.GsmInterface.DefaultPort.ToString());
                    }

                    // Какие порты
                    if (serialNodeList?.Count > 0)
                    {
                        // Ports beyond either count are left untouched. Each failed TryParse
                        // assigns 0, so a missing BaudRate sets the speed to 0.
                        var count = Math.Min(parameters.Serials.Count, serialNodeList.Count);
                        for (int i = 0; i < count; i++)
                        {
                            CzgSerialPort com = parameters.Serials[i];
                            int baud;
                            int.TryParse(serialNodeList[i].SelectSingleNode("BaudRate")?.InnerText, out baud);
                            com.PortSpeed = baud;
                            var parity = serialNodeList[i].SelectSingleNode("Parity")?.InnerText;
                            // Reverses Save: the parity name is parsed to its enum number, which
                            // indexes ParityLimit.Values.
                            if (Enum.GetNames(typeof(CzgSerialPort.PortParity)).Contains(parity))
                                com.Parity =
                                    com.ParityLimit.Values[(int)Enum.Parse(typeof(CzgSerialPort.PortParity), parity)]
                                        .Value;
                            int data;
                            int.TryParse(serialNodeList[i].SelectSingleNode("DataBits")?.InnerText, out data);
                            com.DataBytes = data;
                            int stop;
                            int.TryParse(serialNodeList[i].SelectSingleNode("StopBits")?.InnerText, out stop);
                            com.StopBits = stop;
                        }
                    }
                }

                // The FLC files are looked for in a named folder beside the temporary archive
                // folder. Returning here leaves the new ParametersLines empty.
                var arhFolderDirectory = Directory.GetParent(arhFolderTemp)?.FullName ?? string.Empty;
                var subdirectoryPath = Path.Combine(arhFolderDirectory, Features.FolderNameOmp);
                if (!Directory.Exists(arhFolderDirectory))
                    return;
                // Without the folder, the sequence holds a single null, so no stored file name
                // matches and each is cleared.
                IEnumerable<string> filesFlc = !Directory.Exists(subdirectoryPath) ? new string[1] : Directory.GetFiles(subdirectoryPath).Where(x => x.Contains(Features.FlcFileExtension));
                // The same oscillographed-only filters as Save, so the 1-based Values map back to
                // the same items.
                var analogInputs = parameters.Owner.ChainList.Where(x => x.Oscillography).ToList();
                var discretes = parameters.Owner.Matrix.ImosList.Where(x => x.Oscillography).ToList();

                if (lines.Count > 0)
                {
                    for (var i = 0; i < lines.Count; i++)
                    {
                        XmlNode ln = lines[i];
                        // The line is added and then read back at index i, which relies on the
                        // fresh list above.
                        parameters.ParametersLines.Add(new ParametersLinesModel(i, Owner));
                        ParametersLinesModel line = parameters.ParametersLines[i];

                        XmlNodeList paramXmlNodes = ln.SelectSingleNode("LineConfig/Functions")?.ChildNodes;
                        if (paramXmlNodes != null)
                        {
                            for (var k = 0; k < paramXmlNodes.Count; k++)
                            {
                                // The name is set inside the function loop, so a line with no
                                // Functions children keeps its default name.
                                line.CreateLineName(
                                    (string)CreateCzgParameter((ln.Attributes?["Name"]?.Value) ?? line.LineName));
                                // Each child's text must convert to a boolean. They are taken in
                                // the order Save writes them: ImpSingle, ImpDouble, TwSingle,
                                // TwDouble.
                                line.InputFunction[k].SetPoint_Param =
                                    CreateCzgParameter(Convert.ToBoolean(paramXmlNodes[k].InnerText, CultureInfo.InvariantCulture));
                            }
                        }

                        // Конфигурации устройства
                        XmlNodeList locator = ln.SelectSingleNode("SettingsGroups")?.ChildNodes;
                        if (locator?.Count > 0)
                        {
                            // A name is kept only if a file with exactly that name exists in the
                            // FLC folder; otherwise it becomes empty. The count is limited by the
                            // line's existing list length.
                            var countLocators = Math.Min(locator.Count, line.FileNameConfigFlc.Count);
                            for (var j = 0; j < countLocators; j++)
                                line.FileNameConfigFlc[j] = filesFlc.Any(x => !string.IsNullOrEmpty(x) && Path.GetFileName(x).Equals(locator[j].InnerText)) ? locator[j].InnerText : String.Empty;
                        }

                        // Wave fault lines require an EndPoint element. An unknown or missing
                        // Interface falls back to Ethernet1.
                        if (Owner.Client.IsWaveFault)
                        {
                            // Адреса и порты
                            XmlNode endPoint = ln.SelectSingleNode("EndPoint");
                            line.EthernetInterface.CreateIpAddress(endPoint.SelectSingleNode("Address")?.InnerText);
                            line.EthernetInterface.CreatePort(endPoint.SelectSingleNode("Port")?.InnerText);
                            line.EthernetInterface.Timeout =
                                line.EthernetInterface.GetValue(endPoint.SelectSingleNode("Timeout")?.InnerText);
                            line.EthernetInterface.Attempts =
                                line.EthernetInterface.GetValue(endPoint.SelectSingleNode("Attempts")?.InnerText);
                            parameters.Owner.BlockList.WaveFaultBlock?.UpdateReceptCircuits(false);
                            var comInterface = ln.SelectSingleNode("Interface")?.InnerText;
                            line.EthernetInterface.CommunicationInterface =
                                (comInterface != null && Enum.GetNames(typeof(CommunicationInterface))
                                    .Contains(comInterface))
                                    ? (CommunicationInterface)
                                        Enum.Parse(typeof(CommunicationInterface), comInterface)
                                    : CommunicationInterface.Ethernet1;
                        }
                        else
                        {
                            // Уставки
                            XmlNodeList structures = ln.SelectNodes("Structure");

                            // This return ends the whole Load, so later lines are not read; lines
                            // already added are kept.
                            if (structures.Count < 2)
                                return;

                            // Item(1) is the second attribute, which is Value in Save's layout.
                            // The first children of the two structures are Trigger and BrPos. The
                            // nested structures are I1, U and I, where only phase A is read. The
                            // last child of Parallel is Ip0.
                            var imosVFLBrPos = structures[0]?.FirstChild?.Attributes.Item(1)?.Value;
                            var imosRPVBRPos = structures[1]?.FirstChild?.Attributes.Item(1)?.Value;
                            var commonCurrAnal = structures[0].SelectNodes("Structure")?[0].SelectSingleNode("Elementary")?.Attributes.Item(1)?.Value;
                            var commonU1Anal = structures[0].SelectNodes("Structure")?[1].SelectSingleNode("Elementary")?.Attributes.Item(1)?.Value;
                            var commonI1Anal = structures[1].SelectNodes("Structure")?[0].SelectSingleNode("Elementary")?.Attributes.Item(1)?.Value;
                            var imosIP0 = structures[1].LastChild?.Attributes.Item(1)?.Value;

                            // "0" means no link. Otherwise Value minus one indexes the filtered
                            // discretes; for example, "3" selects discretes[2] when there are at
                            // least three.
                            if (!string.Equals(imosVFLBrPos, noneLink) && discretes.Count > Convert.ToInt32(imosVFLBrPos) - 1)
                                line.StartVFLSelectItemImos = discretes[Convert.ToInt32(imosVFLBrPos) - 1];
                            if (!string.Equals(imosRPVBRPos, noneLink) && discretes.Count > Convert.ToInt32(imosRPVBRPos) - 1)
                                line.SignalRPVSelectItemImos = discretes[Convert.ToInt32(imosRPVBRPos) - 1];

                            // The analog Values resolve to a chain, and the line keeps that
                            // chain's whole group. Ip0 keeps the single chain.
                            if (!string.Equals(commonCurrAnal, noneLink) && analogInputs.Count > Convert.ToInt32(commonCurrAnal) - 1)
                                line.ThreePhaseCurrSelectAnalogInp = analogInputs[Convert.ToInt32(commonCurrAnal) - 1].ChainGroup;
                            if (!string.Equals(commonU1Anal, noneLink) && analogInputs.Count > Convert.ToInt32(commonU1Anal) - 1)
                                line.ThreePhaseVoltSelectAnalogInp = analogInputs[Convert.ToInt32(commonU1Anal) - 1].ChainGroup;
                            if (!string.Equals(commonI1Anal, noneLink) && analogInputs.Count > Convert.ToInt32(commonI1Anal) - 1)
                                line.ThreePhaseParallCurrentAnalogInp = analogInputs[Convert.ToInt32(commonI1Anal) - 1].ChainGroup;
                            if (!string.Equals(imosIP0, noneLink) && analogInputs.Count > Convert.ToInt32(imosIP0) - 1)
                                line.ZeroSeqquenceSelectAnalogInp = analogInputs[Convert.ToInt32(imosIP0) - 1];

                            // The display names and strings are refreshed from the resolved
                            // selections, becoming null where nothing was resolved.
                            line.ThreePhaseCurrSelectAnalog = line.ThreePhaseCurrSelectAnalogInp?.Name;
                            line.ThreePhaseVoltSelectAnalog = line.ThreePhaseVoltSelectAnalogInp?.Name;
                            line.ThreePhaseParallCurrentAnalog = line.ThreePhaseParallCurrentAnalogInp?.Name;
                            line.ZeroSeqquenceSelectAnalog = line.ZeroSeqquenceSelectAnalogInp?.Name;
                            line.StartVFLSelectItem = line.StartVFLSelectItemImos?.ToString();
                            line.SignalRPVSelectItem = line.SignalRPVSelectItemImos?.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the inner exception's message when there is one and rethrows, so callers
                // still see the failure.
                Log.Error(Resources.WaveFaultLocationLoadError, (ex.InnerException ?? ex).Message);
                throw;
            }
        }

        /// <summary>
        /// Метод перевод Double в сторку.
        /// </summary>
        /// <param name="value">Преобразуемое значение.</param>
        /// <returns>System.String.</returns>
        public string DoubleToString(double value)
        {
            // Formats with the invariant culture, so for example 0.05 gives "0.05".
            return value.ToString(CultureInfo.InvariantCulture).Replace(',', '.');
        }

        /// <summary>
        /// Resizes each line's FLC file name list to the settings suite count. With 2 names and 4
        /// suites, two empty strings are appended. With 5 names and 3 suites, indices 4 and then 3
        /// are removed from the end, so the remaining names keep their suite indices.
        /// </summary>
        public void FileNameConfigUpdate(CzgConfig2 config)
        {
            foreach (var line in config.WaveFaultLocationParameters.ParametersLines)
            {
                if (line.FileNameConfigFlc.Count < config.SettingSuiteList.Count)
                {
                    for (var i = line.FileNameConfigFlc.Count; i < config.SettingSuiteList.Count; i++)
                        line.FileNameConfigFlc.Add(string.Empty);
                }
                else if (line.FileNameConfigFlc.Count > config.SettingSuiteList.Count)
                {
                    for (var i = line.FileNameConfigFlc.Count - 1;
                        i >= config.SettingSuiteList.Count;
                        i--)
                        line.FileNameConfigFlc.RemoveAt(i);
                }
            }
        }

        #endregion
    }
}
