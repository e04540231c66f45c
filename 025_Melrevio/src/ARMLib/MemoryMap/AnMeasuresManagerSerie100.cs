/*
 * Keeps one shared buffer of analogue vector data that the terminal's memory reader fills packet
 * by packet. It turns that buffer into per-vector values for subscribers, and it also sends an
 * identification record to the terminal. Setting Terminal picks up the measures memory block and,
 * for older configurations, builds Analogues in vector order. The first analogue subscriber then
 * splits the block into read packets, with one reader client id per packet starting at 5. Handle
 * copies each reply into _vectorData at its packet's place, and once all packets have arrived it
 * decodes the buffer and passes Analogues to the subscribers. ARMIdentificator writes login,
 * version, computer name and local IPv4 address to the command area, reads one unit back and
 * reports through CompleteHandler whether writing is allowed.
 */
using Melrevio.UUtils;
using System;
using Melrevio.ARM.Classes;
using System.Collections.Generic;
using Syrotec.AltFXtension;
using System.Linq;
using Melrevio.ARMLib.Debug;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG.Memory;
using static Melrevio.Common.Types;
using Melrevio.ARMLib.Properties;
using Melrevio.ARMLib.Terminals.TerminalE3;
using NLog;

namespace Melrevio.ARMLib.MemoryMap
{
    /// <summary>
    /// Implements ISubscriber so the terminal's memory reader calls Handle and HandleError with the
    /// replies for the client ids this class registered.
    /// </summary>
    public class AnMeasuresManagerSerie100 : ISubscriber
    {

        #region Статические параметры

        /// <summary>
        /// Client id of the first measures packet; packet j is registered as 5 + j, and Handle
        /// folds every id of 5 or above back onto this case.
        /// </summary>
        private const int MeasuresClientID = 5;

        #endregion

        #region Частные поля

        /// <summary>
        /// Список подписчиков на аналоговые измерения
        /// </summary>
        private readonly List<IAnMeasuresSeries100Subscriber> AnSubscribers = new List<IAnMeasuresSeries100Subscriber>();

        /// <summary>
        /// Список чистых аналогов. Используется для подписчиков
        /// </summary>
        private readonly List<AnalogueDataSerie100> Analogues = new List<AnalogueDataSerie100>();

        /// <summary>
        /// Start address of each packet, in packet order; Handle matches the leading address of a
        /// reply against this list.
        /// </summary>
        private readonly List<int> _adresses = new List<int>();
        /// <summary>
        /// One arrival flag per packet; decoding runs only when all flags are true, after which
        /// they are cleared for the next round.
        /// </summary>
        private readonly List<bool> _getFlag = new List<bool>();
        /// <summary>
        /// Byte size of each read packet, as CommFunc.GetVectorModBusReadSizes gives it for the
        /// terminal configuration.
        /// </summary>
        private List<int> _packetSizes = new List<int>();
        private LZGMemoryBlock lzgMemoryBlockMeasures;
        private Terminal m_Terminal;

        /// <summary>
        /// Concatenated payload of all packets, sized to the sum of _packetSizes; the Calculate
        /// methods read it by byte offset.
        /// </summary>
        private byte[] _vectorData;

        #endregion
        
        #region Конструкторы

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="terminal">Терминал для чтения измерений</param>
        public AnMeasuresManagerSerie100(Terminal terminal)
        {
        }

        #endregion

        #region Свойства
        
        /// <summary>
        /// Связанный терминал
        /// </summary>
        public Terminal Terminal
        {
            get { return m_Terminal; }
            set
            {
                // Assigning the same terminal again keeps the current block and analogue list.
                if (m_Terminal == value) return;

                m_Terminal = value;
                if (m_Terminal == null) return;

                // This block supplies the start address and size used when the first subscriber
                // sets up the reads.
                lzgMemoryBlockMeasures = m_Terminal.MemMapManager[ARMMemAdress.Measures];

                if (m_Terminal.Config == null ||
                    m_Terminal.Config.Versions[CZGVersionType.CZG] >= "4.1.0.0") return;

                var config = m_Terminal.Config as CZGConfig;

                //берем список векторов у тер
                Analogues.Clear();

                // One AnalogueDataSerie100 is created per vector, in VectorList order, and that
                // order fixes how the Calculate methods walk _vectorData. When Config is not a
                // CZGConfig the list stays empty.
                if (config != null)
                    foreach (var phase in config.VectorList.Select(phase =>
                                                                   new AnalogueDataSerie100(phase)))
                    {
                        Analogues.Add(phase);
                    }

            }
        }

        #endregion

        #region Члены ISubscriber

        /// <summary>
        /// Метод для обработки данных,считанных с терминала по адресу MemReaderInfo.Address
        /// </summary>
        /// <param name="data"> Список байт ответа терминала</param>
        /// <param name="memreaderinfo"> Информация о реквесте</param>
        /// <param name="clientid"> Сопоставленный подписчику идентификатор</param>
        public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // Ids of 5 and above all map to the measures case; ids below 5 match no case and the
            // reply is ignored.
            int clientIndex = clientid >= 5 ? 5 : clientid;
            switch (clientIndex)
            {
                case MeasuresClientID:
                    {

                        // The first four bytes of a reply hold the start address it was read from,
                        // and that address selects the packet by its position in _adresses.
                        var adr = BitConverter.ToInt32(data.ToArray(), 0);
                        int index = 0;
                        for (var i = 0; i < _adresses.Count; i++)
                        {
                            if (_adresses[i] == adr)
                            {
                                index = i;
                                _getFlag[i] = true;
                                break;
                            }
                        }
                        // The packet position is turned into the byte offset of that packet inside
                        // _vectorData, and the payload after the four address bytes is copied
                        // there.
                        index = CommFunc.GetPacketIndex(_packetSizes, index);
                        for (var i = 4; i < data.Count; i++)
                            _vectorData[index + i - 4] = data[i];

                        // Until every packet of the round has arrived, the buffer is only partly
                        // updated and nothing is decoded.
                        if (!_getFlag.All(x => x == true)) return;
                        for (var i = 0; i < _getFlag.Count; i++)
                            _getFlag[i] = false;
                        

                        if (Terminal.Config81.CzgVersion <"4.0.2.0")
                            CalculateAnalogues4000();
                        else if (Terminal.Config81.CzgVersion >= "4.0.2.0")
                            CalculateAnalogues4020(true);

                        // Subscribers are called on a copy of the list, so one that removes itself
                        // inside HandleMeasures does not change the list being walked. Each one
                        // receives the same Analogues list.
                        lock (AnSubscribers)
                        {
                            var subs = AnSubscribers.ToArray();
                            foreach (var sub in subs)
                                sub.HandleMeasures(Analogues);
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Метод для обработки ошибок при получении данных
        /// </summary>
        /// <param name="data"> Список байт ответа терминала</param>
        /// <param name="memreaderinfo"> Информация о реквесте</param>
        /// <param name="clientid"> Сопоставленный подписчику идентификатор</param>
        public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // Only id 5 itself logs the analogue read message; every other id logs the unknown
            // error message.
            var clientIndex = clientid;
            switch (clientIndex)
            {
                case MeasuresClientID:
                    {
                        DebugManager.AppendDebugMessageWithLevel(Resources.AnMeasuresManager_HandleError_AnalogMeasures, DebugLevel.MeasuresMessage);
                        break;
                    }
                default:
                    DebugManager.AppendDebugMessageWithLevel(Resources.ShConfigFile_Handle_UncknownError, DebugLevel.MeasuresMessage);
                    break;
            }
        }

        /// <summary>
        /// Подсчет аналогов
        /// </summary>
        private void CalculateAnalogues4000()
        {
            // j is the running byte offset into _vectorData; it moves only for vectors whose data
            // is stored in the buffer in their own right.
            var j = 0;
            var config = Terminal.Config81;
            foreach (var ph in Analogues)
            {
                var secondaryValue = new ADC_XY(0, 0);
                var primaryValue = new ADC_NTTUU(0, 0, 0, 0);

                // Ordinary vectors take two Int16 values, X and Y, which is 4 bytes.
                if (!(ph.Phase is CZGVirtualVector || ph.Phase is CZGAverageVector))
                {
                    secondaryValue = new ADC_XY(BitConverter.ToInt16(_vectorData, j),
                        BitConverter.ToInt16(_vectorData, j + 2));

                    j += 4;
                }
                else if (ph.Phase is CZGVirtualVector)
                {
                    // A virtual vector has no bytes of its own; it reuses the X and Y of its
                    // source vector at the offset CommFunc.CalcXYIndex gives, and j does not move.
                    secondaryValue = new ADC_XY(
                        BitConverter.ToInt16(_vectorData, CommFunc.CalcXYIndex(config, 0, config.VectorList.Count,
                            ((CZGVirtualVector) ph.Phase).SourceVector.Index)),
                        BitConverter.ToInt16(_vectorData,
                            CommFunc.CalcXYIndex(config, 0, config.VectorList.Count,
                                ((CZGVirtualVector) ph.Phase).SourceVector.Index) + 2));
                }

                //Доп. рассчет вектора со стобильной частотой
                if (ph.Phase is CZGAverageVector)
                {
                    // An average vector keeps a zero X/Y and instead takes 12 bytes: UInt16,
                    // Int32, Int32, UInt16. For example, vectors real, real, average are read at
                    // 0, at 4 and at 8 to 19, leaving j at 20.
                    primaryValue = new ADC_NTTUU(BitConverter.ToUInt16(_vectorData, j),
                        (ulong) BitConverter.ToInt32(_vectorData, j + 2),
                        (ulong) BitConverter.ToInt32(_vectorData, j + 6),
                        BitConverter.ToUInt16(_vectorData, j + 10));
                    j += 12;
                }
                ph.SetADCXY(secondaryValue, primaryValue);
            }
        }

        /// <summary>
        /// Подсчет аналогов 4020
        /// </summary>
        private void CalculateAnalogues4020(bool RCEnable)
        {
            // Walks the buffer the same way as CalculateAnalogues4000 and also derives a frequency
            // for each vector.
            var j = 0;
            var config = Terminal.Config81;
            foreach (var ph in Analogues)
            {
                var secondaryValue = new ADC_XY(0, 0);
                ADC_NTTUU primaryValue = new ADC_NTTUU(0, 0, 0, 0);

                if (!(ph.Phase is CZGVirtualVector || ph.Phase is CZGAverageVector))
                {
                    secondaryValue = new ADC_XY(BitConverter.ToInt16(_vectorData, j),
                        BitConverter.ToInt16(_vectorData, j + 2));

                    j += 4;
                }
                else if (ph.Phase is CZGVirtualVector)
                {
                    secondaryValue = new ADC_XY(
                        BitConverter.ToInt16(_vectorData, CommFunc.CalcXYIndex(config, 0, config.VectorList.Count,
                            ((CZGVirtualVector) ph.Phase).SourceVector.Index)),
                        BitConverter.ToInt16(_vectorData,
                            CommFunc.CalcXYIndex(config, 0, config.VectorList.Count,
                                ((CZGVirtualVector) ph.Phase).SourceVector.Index) + 2));
                }
                if (ph.Phase is CZGAverageVector)
                {
                    primaryValue = new ADC_NTTUU(BitConverter.ToUInt16(_vectorData, j),
                        (ulong) BitConverter.ToInt32(_vectorData, j + 2),
                        (ulong) BitConverter.ToInt32(_vectorData, j + 6),
                        BitConverter.ToUInt16(_vectorData, j + 10));
                    j += 12;
                }

                int freqGType = ph.Phase.FrequencyGroup;

                // vcount counts the non-virtual vectors in the configuration, and the frequency
                // pair for the vector's group is read 4 + group*4 bytes past a start built from
                // the current j. For example, with j = 8, vcount = 2 and group 1, the start is 12,
                // A is read at 20 and B at 22.
                var vcount = config.VectorList.Count(vector => vector.VectorType != CZGVectorType.Virtual);
                var startFreqValuesIndex = j + (vcount - 1)*4; 
                var freqValue = new FREQ_AB(BitConverter.ToUInt16(_vectorData, startFreqValuesIndex + freqGType*4 + 4),
                    BitConverter.ToUInt16(_vectorData, startFreqValuesIndex + freqGType*4 + 4 + 2));
                double freq;
                try
                {
                    // A is a 16-bit fraction added to the whole part B, and 100 is divided by that
                    // sum; A = 0 and B = 2 give 50.
                    freq = 100/((freqValue.A*1.0)/65536.0 + freqValue.B);
                }
                catch
                {
                    // Value used when the calculation throws.
                    freq = 50;
                }
                // With RCEnable false, the measured value is replaced by 50; Handle always passes
                // true.
                if (!RCEnable)
                    freq = 50;
                var phaseVector = ph.Phase;
                // The frequency is scaled by harmonic number over decimation count; harmonic 3
                // with decimation 1 turns 50 into 150.
                freq *= (1.0 * phaseVector.GetHarmonicNumber())/(phaseVector.GetDecimationCount());

                // Without RCEnable, an average vector takes its frequency as the working frequency
                // times 32768 over TT; when TT is 0 it falls back to 50 times harmonic over
                // decimation.
                if (!RCEnable && phaseVector is CZGAverageVector)
                    freq = primaryValue.TT != 0
                               ? (Convert.ToDouble(Terminal.Config.WorkingFrequency.Frequency)*32768)/primaryValue.TT
                               : (50*phaseVector.GetHarmonicNumber())/(1.0*phaseVector.GetDecimationCount());
                ph.SetADCXY(secondaryValue, primaryValue, freq);
            }
        }

        #endregion

        #region Реализация интерфейса IAnMeasuresManager

        /// <summary>
        /// Метод для добавления подписчика
        /// </summary>
        /// <param name="subscriber">Добавляемый подписчик</param>
        /// <param name="type">Тип измерений</param>
        /// <param name="period">Период опроса</param>
        public void AddSubscriber(IAnMeasuresSeries100Subscriber subscriber, MeasureTypeSerie100 type, int period = 2000)
        {
            // FormClosing is hooked only for a Form not yet in the list, so closing the form
            // removes it without an explicit call.
            var form = subscriber as System.Windows.Forms.Form;

            if (!AnSubscribers.Contains(subscriber) && form != null)
                form.FormClosing += AnMeasuresManager_FormClosing;

            // Only the Analogue flag leads to a subscription; other types add nothing here.
            if ((type & MeasureTypeSerie100.Analogue) == MeasureTypeSerie100.Analogue)
            {
                AddAnalogueSubscriber(subscriber, period);
            }
        }

        /// <summary>
        /// Метод добавляющий подписчика на аналоговые измерения
        /// </summary>
        /// <param name="subscriber">Добавляемый подписчик</param>
        /// <param name="period">Период опроса</param>
        private void AddAnalogueSubscriber(IAnMeasuresSeries100Subscriber subscriber,int period)
        {
            // A subscriber already present is logged and not added twice.
            if (!AnSubscribers.Contains(subscriber))
            {
                AnSubscribers.Add(subscriber);

                DebugManager.AppendDebugMessageWithLevel(Resources.AnMeasuresManager_AddAnalogueSubscriber_AnalogMeasuresSubscriberAdded + subscriber.GetType(), DebugLevel.MeasuresMessage);

                // Reads are set up only for the first subscriber, and later ones share the same
                // reads and period. Nothing is set up when Terminal is unset or the measures block
                // is missing or empty.
                if (AnSubscribers.Count == 1)
                    if (Terminal != null)
                    {

                        if (lzgMemoryBlockMeasures != null && lzgMemoryBlockMeasures.Size > 0)
                        {
                            // Buffer, flags and addresses are rebuilt together so that their
                            // lengths match the packet count.
                            _packetSizes = CommFunc.GetVectorModBusReadSizes(Terminal.Config81);
                            var tetalSize = _packetSizes.Sum();
                            _getFlag.Clear();
                            _packetSizes.Count.Times(() => _getFlag.Add(false));
                            _vectorData = new byte[tetalSize];
                            _adresses.Clear();
                            var address = lzgMemoryBlockMeasures.Address;
                            // Each packet is registered with its own client id 5 + j. Sizes are in
                            // bytes and the reader counts in two-byte units, so both the length
                            // and the next address use size/2; packets of 20 and 12 bytes starting
                            // at address A read 10 units at A and 6 at A + 10.
                            for (var j = 0; j < _packetSizes.Count; j++)
                            {
                                _adresses.Add(address);
                                Terminal.MemoryReader.Add(
                                    new MemReaderInfo(address, _packetSizes[j]/2, period), this, MeasuresClientID+j);
                                address += _packetSizes[j]/2;
                            }
                        }
                    }
            }
            else
            {
                DebugManager.AppendDebugMessageWithLevel(Resources.AnMeasuresManager_AddAnalogueSubscriber_AlreadyExists + subscriber.GetType(), DebugLevel.MeasuresMessage);
            }
        }

        /// <summary>
        /// Метод вызываемый при закрытии события подписчика
        /// </summary>
        /// <param name="sender">Объект подписчика</param>
        /// <param name="e"></param>
        private void AnMeasuresManager_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only a sender that is also a subscriber is removed.
            var armInterface = sender as IAnMeasuresSeries100Subscriber;
            if (armInterface != null)
                RemoveSubscriber(armInterface);
        }

        /// <summary>
        /// Метод для отключения подписчика
        /// </summary>
        /// <param name="subscriber">Отключаемый подписчик</param>
        public void RemoveSubscriber(IAnMeasuresSeries100Subscriber subscriber)
        {

            // Removing an unknown subscriber only logs a message.
            if (!AnSubscribers.Contains(subscriber))
            {
                DebugManager.AppendDebugMessageWithLevel(Resources.AnMeasuresManager_RemoveSubscriber_Impossible + subscriber.GetType(), DebugLevel.MeasuresMessage);
                return;
            }

            if (AnSubscribers.Contains(subscriber))
            {
                AnSubscribers.Remove(subscriber);
                DebugManager.AppendDebugMessageWithLevel(Resources.AnMeasuresManager_RemoveSubscriber_Removed + subscriber.GetType(), DebugLevel.MeasuresMessage);
            }

            // After the last subscriber is gone, all reads registered for this manager are
            // dropped; the next first subscriber registers them again.
            if (AnSubscribers.Count == 0)
                if (Terminal != null)
                {
                    Terminal.MemoryReader.ExplicitRemove(this);
                }
        }

        #endregion

    }

    /// <summary>
    /// Result of an identification attempt: CanWrite says the terminal allows writing, and HasError
    /// says the write or the read-back failed.
    /// </summary>
    public class ARMIdentificatorEventArgs : EventArgs
    {
        public Terminal Terminal { get; set; }

        public bool CanWrite { get; set; }

        public bool HasError { get; set; }
    }

    /// <summary>
    /// Acts as both writer and reader subscriber, so the write reply and the read-back reply both
    /// arrive on this object.
    /// </summary>
    public class ARMIdentificator : ISubscriberWrite, ISubscriber
    {
        public Terminal Terminal { get; set; }
        /// <summary>
        /// Raised once per attempt with an ARMIdentificatorEventArgs.
        /// </summary>
        public EventHandler CompleteHandler = null;
        private readonly string version;
        private readonly string login;
        private readonly string compName;
        private readonly string ipAddress;
        private readonly Logger _log = LogManager.GetLogger("Melrevio.ARM");

        public ARMIdentificator(Terminal _terminal, string userName)
        {
            Terminal = _terminal;
            if (Terminal == null) return;
            login = userName;
            version = System.Windows.Forms.Application.ProductVersion;
            compName = Environment.MachineName;

            try
            {
                System.Net.IPAddress addr;
                ipAddress = "0.0.0.0";
                var ns = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

                // With a CzgConfig2, each terminal Ethernet port is tried in turn. The first local
                // interface with an IPv4 address in the same subnet as the port, both masked with
                // the port's mask, supplies the address and ends the search.
                var config2 = _terminal.Config as CZGLib.CZG2.CzgConfig2;
                if (config2 != null)
                {
                    // Ports are searched only if there is at least one enabled Ethernet interface
                    // and one configured port.
                    var connectionCount = Math.Min(config2.InterfaceList.Count(i => i.Name.Contains("Ethernet") && i.Enable),
                                                   config2.Soft.TerminalNetworkSettings.EthernetPorts.Count);
                    if (connectionCount > 0)
                    {
                        foreach (var ethernetPort in config2.Soft.TerminalNetworkSettings.EthernetPorts)
                        {
                            var ipAddrent = ethernetPort.Address;
                            var netMask = ethernetPort.NetworkMask;
                            var iface = ns.FirstOrDefault(networkInterface =>
                                networkInterface.GetIPProperties().UnicastAddresses.Select(x => x.Address).Any(
                                    x1 =>
                                    x1 != null && x1.AddressFamily ==
                                    System.Net.Sockets.AddressFamily.InterNetwork &&
                                    System.Net.IPAddress.TryParse(x1.ToString(), out addr) &&
                                    Equals(CZGLib.CZG2.VerificationRules.CzgConfigEthernetPortsVerificationRule.GetSubnet(ipAddrent, netMask), CZGLib.CZG2.VerificationRules.CzgConfigEthernetPortsVerificationRule.GetSubnet(addr, netMask))));
                            if (iface != null)
                            {
                                ipAddress = iface.GetIPProperties().UnicastAddresses.Select(x => x.Address).FirstOrDefault(x =>
                                                                               x != null && x.AddressFamily ==
                                                                               System.Net.Sockets.AddressFamily.InterNetwork &&
                                                                               System.Net.IPAddress.TryParse(x.ToString(), out addr) &&
                                                                               Equals(CZGLib.CZG2.VerificationRules.CzgConfigEthernetPortsVerificationRule.GetSubnet(ipAddrent, netMask), CZGLib.CZG2.VerificationRules.CzgConfigEthernetPortsVerificationRule.GetSubnet(addr, netMask)))?.ToString();
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // Other configurations take the first interface whose first unicast address
                    // parses.
                    var iface = ns.FirstOrDefault(networkInterface => System.Net.IPAddress.TryParse(networkInterface.GetIPProperties().UnicastAddresses[0].Address.ToString(), out addr));
                    if (iface != null)
                        ipAddress = iface.GetIPProperties().UnicastAddresses[0].Address.ToString();
                }
            }
            catch (Exception e)
            {
                _log.Info(e.Message);
            }
        }

        private MemWriterInfo GetMemWriterInfo(CommandType cmdType)
        {
            // Returns null when there is no terminal or memory map, and again below when the
            // command area is absent.
            if (Terminal == null || Terminal.MemMapManager == null) return null;
            var writeData = new List<byte>();

            // Record layout: a command type byte and a SetState byte, then version, login,
            // computer name and IP address, each as a length byte followed by the encoded bytes.
            writeData.Add((byte)cmdType);
            writeData.Add((byte)Command.SetState);

            writeData.Add((byte)EncodingHelper.GetLengthByteArrayOfString(version));
            writeData.AddRange(EncodingHelper.GetByteArrayFromWinString(version));

            writeData.Add((byte)EncodingHelper.GetLengthByteArrayOfString(login));
            writeData.AddRange(EncodingHelper.GetByteArrayFromWinString(login));

            writeData.Add((byte)EncodingHelper.GetLengthByteArrayOfString(compName));
            writeData.AddRange(EncodingHelper.GetByteArrayFromWinString(compName));

            writeData.Add((byte)EncodingHelper.GetLengthByteArrayOfString(ipAddress));
            writeData.AddRange(EncodingHelper.GetByteArrayFromWinString(ipAddress));

            // Padded to an even byte count because the length is given in two-byte units; 23 bytes
            // become 24, written as 12 units.
            if (writeData.Count % 2 == 1) 
                writeData.Add(0);

            if (Terminal.MemMapManager[ARMMemAdress.WriteCommand] == null) return null;
            return new MemWriterInfo(Terminal.MemMapManager[ARMMemAdress.WriteCommand].Address, writeData.Count / 2, writeData);

        }

        public void SendIdentificationCommand(CommandType cmdType)
        {
            var writeInfo = GetMemWriterInfo(cmdType);
            if (writeInfo != null && Terminal.Config is CZGLib.CZG2.CzgConfig2 && ((CZGLib.CZG2.CzgConfig2)Terminal.Config).Versions[CZGVersionType.CZG] >= "4.5.0.0")
                Terminal.MemoryWriter.Add(writeInfo, this);
            else
                OnComplete(new ARMIdentificatorEventArgs { Terminal = Terminal, CanWrite = true, HasError = false });
        }

        private void OnComplete(ARMIdentificatorEventArgs e)
        {
            // The field is read into a local once so that the null check and the call use the same
            // delegate.
            var handler = CompleteHandler;
            if (handler != null) handler(this, e);
        }

        #region ISubscriberWrite Members

        public void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            // A successful write is followed by reading one unit from the same command address,
            // and the answer arrives in the ISubscriber Handle.
            Terminal.MemoryReader.Add(new MemReaderInfo(Terminal.MemMapManager[ARMMemAdress.WriteCommand].Address, 1), this);
        }

        public void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            OnComplete(new ARMIdentificatorEventArgs { Terminal = Terminal, CanWrite = false, HasError = true });
        }

        #endregion

        #region ISubscriber Members

        public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // The first four bytes of a read reply hold the address, so data[4] is the first data
            // byte; a value of 1 means writing is allowed.
            OnComplete(new ARMIdentificatorEventArgs { Terminal = Terminal, CanWrite = data[4] == 1, HasError = false });
        }

        public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            OnComplete(new ARMIdentificatorEventArgs { Terminal = Terminal, CanWrite = false, HasError = true });
        }

        #endregion

    }
}
