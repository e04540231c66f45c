/*
 * Keeps the event and counter data of a terminal's switching devices current by running a state
 * machine. Each step queues one read or write on the terminal's MemoryReader or MemoryWriter, with
 * this object receiving the reply. A pass starts at RefreshSwitches: reset the global pointer,
 * clear device events, read the header and compute resources, then read the new-event count, read
 * and dispatch the buffer and acknowledge it, repeating until the count is zero. A last header
 * read raises CompleteHandler. Each reply handler sets m_State and calls HandleStep; failures set
 * None, which stops the chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melrevio.ARMLib.Debug;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.Switch;
using Melrevio.UUtils;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.Common;
using Melrevio.CZGLib.CZG.Switch;

namespace Melrevio.ARMLib.Switch
{
    public class SwitchManager : ISubscriber, ISubscriberWrite
    {
        #region Fields
        /// <summary>
        /// Client IDs passed with read requests and echoed back to ISubscriber.Handle to tell which
        /// reply arrived. The write IDs below are a separate set for ISubscriberWrite, so the
        /// values 1 and 2 appear in both sets.
        /// </summary>
        private const int SwitchInfoID = 1;
        private const int ReadNewEventsID = 2;
        private const int ReadEventsBufferID = 3;

        private const int SetAcknowledgeReadID = 1;
        private const int SetResetGlobalPointerID = 2;

        private List<ArmDeviceSwitch> m_DeviceSwitches = new List<ArmDeviceSwitch>();
        /// <summary>
        /// Current step. HandleStep queues nothing in None, so the chain stays stopped until
        /// RefreshSwitches.
        /// </summary>
        private SwitchTaskState m_State = SwitchTaskState.None;

        /// <summary>
        /// Blocks of the terminal's memory map used by the steps; they are set only in the Terminal
        /// setter.
        /// </summary>
        private LZGMemoryBlock m_lzgMemoryBlockCountNewEvents = null;
        private LZGMemoryBlock m_lzgMemoryBlockEventsBuffer = null;
        private LZGMemoryBlock m_lzgMemoryBlockSwitchHeader = null;
        private LZGMemoryBlock m_lzgMemoryBlockGlobalPointer = null;
        /// <summary>
        /// Last parsed header. Its start counters feed the resource computation and
        /// SetStartSwitches.
        /// </summary>
        private SwitchHeaderInfo m_SwitchHeaderInfo = null;

        /// Количество считанных событий
        private Int32 m_CurrentLocalEventsPointer = 0;

        // Кол-во новых событий
        private Int32 m_CurrentNewEventsCount = 0;

        /// <summary>
        /// Counter points per switch in the header tables: 10, or 20 when the first switch is
        /// version Sw_1_1_0_0. The header byte layout depends on this value.
        /// </summary>
        private Int32 MaxCountPoints = 10;

        #endregion

        #region Properties
        public List<ArmDeviceSwitch> DeviceSwitches
        {
            get
            {
                return this.m_DeviceSwitches;
            }
        }

        private Terminal m_Terminal = null;

        private double[] m_TestModeSettings = { 100, 100, 100 };

        public double[] TestModeSettings
        {
            get { return this.m_TestModeSettings; }
            set { this.m_TestModeSettings = value; }
        }

        public Terminal Terminal
        {
            get
            {
                return this.m_Terminal;
            }
            set
            {
                // Assigning the same terminal does nothing; a different one rebuilds everything
                // below.
                if (this.m_Terminal != value)
                {
                    this.m_Terminal = value;
                    this.m_DeviceSwitches.Clear();
                    this.MaxCountPoints = 10;

                    // Drops every CompleteHandler subscriber, so listeners tied to the previous
                    // terminal are no longer notified.
                    if (this.CompleteHandler != null)
                    {
                        foreach (EventHandler handler in CompleteHandler.GetInvocationList())
                        {
                            CompleteHandler -= handler;
                        }
                    }

                    if (this.m_Terminal != null && this.m_Terminal.Config != null && this.m_Terminal.Config.Versions.GetVersion(CZGVersionType.CZG) >= (CZGVersion)"4.0.3.0" &&
                        this.m_Terminal.Config.SwitchList != null)
                    {
                        for (int i = 0; i < m_Terminal.Config.SwitchList.Count; i++)
                            this.m_DeviceSwitches.Add(new ArmDeviceSwitch(this.m_Terminal, this.m_Terminal.Config.SwitchList[i]));

                        // The four blocks are taken by fixed index only when the map holds more
                        // than 55 blocks, so that index 55 exists; otherwise the fields keep their
                        // earlier values.
                        if (m_Terminal.MemMapManager.CountBlocks > 55)
                        {
                            this.m_lzgMemoryBlockCountNewEvents = m_Terminal.MemMapManager[46];
                            this.m_lzgMemoryBlockEventsBuffer = m_Terminal.MemMapManager[47];
                            this.m_lzgMemoryBlockSwitchHeader = m_Terminal.MemMapManager[48];
                            this.m_lzgMemoryBlockGlobalPointer = m_Terminal.MemMapManager[55];
                        }

                        this.m_SwitchHeaderInfo = new SwitchHeaderInfo();

                        if (this.DeviceSwitches.Count > 0 && this.DeviceSwitches[0].Version == SwitchVersion.Sw_1_1_0_0 )
                        {
                            MaxCountPoints = 20;
                        }
                    }
                }
            }
        }
        #endregion

        #region Construct

        /// <summary>
        /// Runs the Terminal setter, so switches are built at once; with a null terminal nothing is
        /// built.
        /// </summary>
        public SwitchManager(Terminal terminal)
        {
            this.Terminal = terminal;
        }

        #endregion
        // Обрабатывает шаг выполнения программы
        private void HandleStep()
        {
            // Queues the request that belongs to m_State; each reply handler sets the next state
            // before calling this. States with no case here, such as None, queue nothing.
            switch (this.m_State)
            {
                case SwitchTaskState.ReadHeader:
                case SwitchTaskState.ReadHeaderAgain:
                case SwitchTaskState.ReadHeaderFix :
                    //Добавляем запрос в канал на чтение заголовка инфы о срабатываниях
                    DebugManager.AppendDebugMessageWithLevel( Melrevio.Common.Properties.Resources.Melrevio_ARM_DSGetSwInfoCmd, DebugLevel.RegistratorMessage);
                    // All three header states read the same block; they differ only in how
                    // ISubscriber.Handle treats the reply.
                    this.m_Terminal.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockSwitchHeader.Address, m_lzgMemoryBlockSwitchHeader.Size, 0, null), this, SwitchInfoID);
                    break;

                case SwitchTaskState.ResetGlobalPointer:
                    DebugManager.AppendDebugMessageWithLevel( Melrevio.Common.Properties.Resources.Melrevio_ARM_DSResetPointerCmd, DebugLevel.RegistratorMessage);
                    // Two zero bytes from a ushort 0 are written to the global pointer block; the
                    // reply goes to ISubscriberWrite.Handle with SetResetGlobalPointerID.
                    List<byte> data = new List<byte>();
                    data.AddRange(BitConverter.GetBytes((ushort)0));
                    this.m_Terminal.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockGlobalPointer.Address, m_lzgMemoryBlockGlobalPointer.Size, data, 0, null), this, SetResetGlobalPointerID);
                    break;

                case SwitchTaskState.ReadNewEvents:
                    // Добавляем запрос в канал на чтение новых событий
                    DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_DSGetNewEventsCmd, DebugLevel.RegistratorMessage);
                    this.m_Terminal.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockCountNewEvents.Address, m_lzgMemoryBlockCountNewEvents.Size, 0, null), this, ReadNewEventsID);
                    break;
                case SwitchTaskState.AcknowledgeRead:
                    // Добавляем запрос в канал на запись признака, что новые события прочитаны
                    DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_DSAcknowledgeRead, DebugLevel.RegistratorMessage);
                    // Writing zero into the new-events count block acknowledges the events just
                    // read. The write reply moves the state back to ReadNewEvents, so the count is
                    // read again.
                    List<byte> dataAcknowledgeRead = new List<byte>();
                    dataAcknowledgeRead.AddRange(BitConverter.GetBytes((ushort)0));
                    this.m_Terminal.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockCountNewEvents.Address, m_lzgMemoryBlockCountNewEvents.Size, dataAcknowledgeRead, 0, null), this, SetAcknowledgeReadID);
                    break;
                case SwitchTaskState.ReadDataBuffer:
                    // Добавляем запрос в канал на чтение буфера новых событий
                    DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_DSGetEventsBufferCmd, DebugLevel.RegistratorMessage);
                    this.m_Terminal.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockEventsBuffer.Address, m_lzgMemoryBlockEventsBuffer.Size, 0, null), this, ReadEventsBufferID);
                    break;
            }
        }

        #region Events
        private void OnTestModeChange(EventArgs e)
        {
            EventHandler handler = this.TestModeChangeHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Raised once per finished pass, when the ReadHeaderFix header reply has been handled.
        /// </summary>
        public event EventHandler CompleteHandler = null;

        public event EventHandler TestModeChangeHandler = null;

        private void OnComplete(EventArgs e)
        {
            EventHandler handler = this.CompleteHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region ISubscriber Members

        /// <summary>
        /// Acts only when the terminal has a config; otherwise the reply is dropped and no further
        /// request is queued. If the echoed address does not match the expected block, the state is
        /// left unchanged and the HandleStep call at the end queues the same request again.
        /// </summary>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
           CzgConfigBase config = this.m_Terminal.Config;

            // Если это ответ для нас
            if (config != null)
            {
                switch (clientid)
                {
                    case SwitchInfoID:
                        try
                        {
                            int address = Utils.ByteArrayToInt(data, 0);

                            if (address == m_lzgMemoryBlockSwitchHeader.Address)
                            {
                                // Header layout after the 4-byte address: Int32 UserReadedEvents,
                                // Int32 LostEventsCount, Int16 EventSize and Int16 NSwitch. Then
                                // come two rows of NSwitch bytes, then two tables of per-switch
                                // counters.
                                int offset = 4;
                                byte[] intdata = data.ToArray();

                                // Each switch entry holds MaxCountPoints off counters and then
                                // MaxCountPoints on counters, two bytes each. With MaxCountPoints
                                // 10, the on counters sit 20 bytes after the off ones and an entry
                                // spans 40 bytes.
                                int offSetCounts = MaxCountPoints * 2;
                                int offSetObject = offSetCounts * 2;

                                this.m_SwitchHeaderInfo.UserReadedEvents = BitConverter.ToInt32(intdata, offset); offset += 4;
                                this.m_SwitchHeaderInfo.LostEventsCount = BitConverter.ToInt32(intdata, offset); offset += 4;
                                this.m_SwitchHeaderInfo.EventSize = BitConverter.ToInt16(intdata, offset); offset += 2;
                                this.m_SwitchHeaderInfo.NSwitch = BitConverter.ToInt16(intdata, offset); offset += 2;

                                this.m_SwitchHeaderInfo.SwitchInfos.Clear();
                                for (int i = 0; i < this.m_SwitchHeaderInfo.NSwitch; i++)
                                {
                                    // Pairs byte i of the first row with byte i of the second row,
                                    // NSwitch bytes later. The loop advances only through the
                                    // first row, and the line after it skips the second.
                                    this.m_SwitchHeaderInfo.SwitchInfos.Add(new StateInfo(intdata[offset], intdata[offset + this.m_SwitchHeaderInfo.NSwitch]));
                                    offset += 1;
                                }
                                // Example: with NSwitch 2, the pairs are read from bytes 16 and
                                // 18, then 17 and 19, leaving offset at 20, where the first
                                // counter table starts.
                                offset += this.m_SwitchHeaderInfo.NSwitch;

                                this.m_SwitchHeaderInfo.StartSwitchesInfo.Clear();
                                for (int i = 0; i < this.m_SwitchHeaderInfo.NSwitch; i++)
                                {
                                    StartSwitchInfo startSwitch = new StartSwitchInfo();

                                    for (int j = 0; j < MaxCountPoints; j++)
                                    {

                                        int index = offset + j * 2;
                                        startSwitch.SwitchOffs.Add(BitConverter.ToUInt16(intdata, index));
                                        startSwitch.SwitchOns.Add(BitConverter.ToUInt16(intdata, index + offSetCounts));
                                    }

                                    // With NSwitch 2 and MaxCountPoints 10, switch 0 takes bytes
                                    // 20–59, switch 1 takes bytes 60–99, and the second table
                                    // starts at 100.
                                    offset += offSetObject;
                                    this.m_SwitchHeaderInfo.StartSwitchesInfo.Add(startSwitch);
                                }

                                // The second table has the same layout. Each of its values is
                                // subtracted from the matching counter of the first table, leaving
                                // the start values per switch.
                                for (int i = 0; i < this.m_SwitchHeaderInfo.NSwitch; i++)
                                {
                                    StartSwitchInfo startSwitch = this.m_SwitchHeaderInfo.StartSwitchesInfo[i];

                                    for (int j = 0; j < MaxCountPoints; j++)
                                    {
                                        int index = offset + j * 2;
                                        startSwitch.SwitchOffs[j] -= BitConverter.ToUInt16(intdata, index);
                                        startSwitch.SwitchOns[j] -= BitConverter.ToUInt16(intdata, index + offSetCounts);
                                    }

                                    offset += offSetObject;
                                }
                                // Resources are recomputed on ReadHeader and ReadHeaderAgain but
                                // not on ReadHeaderFix. Phase i is matched to header switch i.
                                if (this.m_State == SwitchTaskState.ReadHeader || this.m_State == SwitchTaskState.ReadHeaderAgain)
                                {
                                    for (int i = 0; i < config.SwitchPhaseList.Count; i++)
                                    {
                                        Melrevio.Switch.DeviceSwitch deviceSwitch;
                                        SwitchPhaseInfo switchPhaseInfo = GetSwitchPhaseInfo(m_DeviceSwitches, i, out deviceSwitch);
                                        // Thrown inside the try, so it reaches the caller wrapped
                                        // in ARMException.
                                        if (switchPhaseInfo == null)
                                            throw new ArgumentNullException("switchPhaseInfo");

                                        double resurs = 100.0;

                                        // Each off and on point lowers the resource by its share
                                        // of the table's SwitchesCount. With one off point,
                                        // counter 30, start 20 and SwitchesCount 1000, resurs is
                                        // 100 − 100·50/1000 = 95.
                                        for (int j = 0; j < switchPhaseInfo.SwitchOffCounts.Count; j++)
                                            resurs -= 100.0 * (switchPhaseInfo.SwitchOffCounts[j] + this.m_SwitchHeaderInfo.StartSwitchesInfo[i].SwitchOffs[j]) / deviceSwitch.CZGSwitch.SwitchTableOff[j].SwitchesCount;

                                        for (int j = 0; j < switchPhaseInfo.SwitchOnCounts.Count; j++)
                                            resurs -= 100.0 * (switchPhaseInfo.SwitchOnCounts[j] + this.m_SwitchHeaderInfo.StartSwitchesInfo[i].SwitchOns[j]) / deviceSwitch.CZGSwitch.SwitchTableOn[j].SwitchesCount;

                                        // StartResource and Resource get the same value.
                                        switchPhaseInfo.StartResource = switchPhaseInfo.Resource = resurs;
                                    }
                                }

                                // Ищем новые события
                                if (this.m_State == SwitchTaskState.ReadHeader)
                                {
                                    // считаем типа новые события
                                    if (this.m_SwitchHeaderInfo.UserReadedEvents != this.m_CurrentLocalEventsPointer)
                                        this.m_State = SwitchTaskState.ResetGlobalPointer;
                                    else
                                        this.m_State = SwitchTaskState.ReadNewEvents;
                                }
                                else
                                {
                                    // From ReadHeader, the code above went to ResetGlobalPointer
                                    // when UserReadedEvents differs from
                                    // m_CurrentLocalEventsPointer, and to ReadNewEvents otherwise.
                                    // ReadHeaderAgain always goes to ReadNewEvents.
                                    if (this.m_State == SwitchTaskState.ReadHeaderAgain)
                                    {
                                        this.m_State = SwitchTaskState.ReadNewEvents;
                                    }
                                    else
                                    {
                                        if (this.m_State == SwitchTaskState.ReadHeaderFix)
                                        {
                                            // Final header read of a pass: stores UserReadedEvents
                                            // and raises CompleteHandler while the state is still
                                            // ReadHeaderFix. It then sets None, so the HandleStep
                                            // call below queues nothing and the pass ends.
                                            m_CurrentNewEventsCount = this.m_SwitchHeaderInfo.UserReadedEvents;

                                            this.OnComplete(EventArgs.Empty );
                                            this.m_State = SwitchTaskState.None;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                           // Any parse error, including a reply too short for the layout, is
                           // rethrown as ARMException with the original as inner exception; the
                           // state is not reset here.
                           throw new Common.ARMException( Melrevio.Common.Properties.Resources.Melrevio_ARM_DSSwInfoHandleError, ex);
                        }
                    break;                    

                    case ReadNewEventsID:
                        try
                        {
                            int address = Utils.ByteArrayToInt(data, 0);
                            if (address == m_lzgMemoryBlockCountNewEvents.Address)
                            {
                                // The count is an Int16 right after the address. Nonzero leads to
                                // reading the buffer; zero ends the loop with a final header read.
                                m_CurrentNewEventsCount = BitConverter.ToInt16(data.ToArray(), 4);

                                if (m_CurrentNewEventsCount != 0)
                                    this.m_State = SwitchTaskState.ReadDataBuffer;
                                else
                                    this.m_State = SwitchTaskState.ReadHeaderFix;
                              
                            }
                        }
                        catch (Exception ex)
                        {
                           throw new Common.ARMException( Melrevio.Common.Properties.Resources.Melrevio_ARM_DSNewEvCountHandleError, ex);
                        }
                        break;
                    case ReadEventsBufferID:
                        try
                        {
                            int address = Utils.ByteArrayToInt(data, 0);
                            if (address == m_lzgMemoryBlockEventsBuffer.Address)
                            {
                                // Events start after the 4-byte address; once they are dispatched,
                                // the next step acknowledges them.
                                AppendEventsBuffer(data, 4);
                                this.m_State = SwitchTaskState.AcknowledgeRead;                                
                            }
                        }
                        catch (Exception ex)
                        {
                           throw new Common.ARMException( Melrevio.Common.Properties.Resources.Melrevio_ARM_DSEventsBufHandleError, ex);
                        }
                        break;
                }
                                
                // Runs after every handled reply and queues the next step for the new state.
                HandleStep();
            }

        }

        /// <summary>
        /// Returns the first phase, across all device switches, whose position in its owner's list
        /// equals index, with its device switch in the out parameter. Returns null, with
        /// deviceSwitch null, when nothing matches.
        /// </summary>
        private static SwitchPhaseInfo GetSwitchPhaseInfo(List<ArmDeviceSwitch> deviceSwitches, int index, out Melrevio.Switch.DeviceSwitch deviceSwitch)
        {
            deviceSwitch = null;
            foreach (ArmDeviceSwitch tm in deviceSwitches)
            {
                int count = tm.CZGSwitchPhases.Count;
                for (int i = 0; i < count; i++)
                    if (tm.CZGSwitchPhases[i].SwitchPhase.Owner.IndexOf(tm.CZGSwitchPhases[i].SwitchPhase) == index)
                    {
                        deviceSwitch = tm;
                        return tm.CZGSwitchPhases[i];
                    }
            }

            return null;
        }

        /// <summary>
        /// Read failures log a message and set None without calling HandleStep, so nothing more is
        /// queued until RefreshSwitches.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            CzgConfigBase config = this.m_Terminal.Config;

            if (config != null)
            {
                switch (clientid)
                {
                    case SwitchInfoID:
                    case ReadNewEventsID:
                    case ReadEventsBufferID:
                        DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_DSGetDataError + Environment.NewLine + Melrevio.Common.Properties.Resources.Melrevio_ARM_DSRestartProc, DebugLevel.RegistratorMessage);
                        // Перезапуск чтения
                        this.m_State = SwitchTaskState.None;
                        break;
                    default:
                        break;
                }
            }
        }


        void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            CzgConfigBase config = this.m_Terminal.Config;

            if (config != null)
            {
                switch (clientid)
                {
                    // Acknowledgement written: the count is read again, and the buffer loop
                    // repeats while it is nonzero.
                    case SetAcknowledgeReadID:
                        this.m_State = SwitchTaskState.ReadNewEvents;
                        break;
                    case SetResetGlobalPointerID:    
                        // Device events are cleared before the header is read again, so events
                        // read in this pass start from empty lists.
                        this.m_State = SwitchTaskState.ReadHeaderAgain;
                        // Чистим дескрипторы переключателей состояния
                        for (int i = 0; i < m_DeviceSwitches.Count; i++)
                            m_DeviceSwitches[i].ClearEvents();
                        break;
                }

                HandleStep();
            }

        }

        /// <summary>
        /// Write failures also stop the chain by setting None.
        /// </summary>
        void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            CzgConfigBase config = this.m_Terminal.Config;

            if (config != null)
            {
                switch (clientid)
                {
                    case SetAcknowledgeReadID:
                    case SetResetGlobalPointerID:
                    case ReadEventsBufferID:
                        DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_DSGetDataError + Environment.NewLine + Melrevio.Common.Properties.Resources.Melrevio_ARM_DSRestartProc, DebugLevel.RegistratorMessage);
                        // Перезапуск чтения
                        this.m_State = SwitchTaskState.None;
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion

        // Добавляет буфер событий в массив дескрипторов переключателей.
        private void AppendEventsBuffer(List<byte> data, int startIndex)
        {
            // Parses m_CurrentNewEventsCount events. Event i starts at startIndex + i·EventSize·2,
            // so EventSize counts two-byte words: with EventSize 6, event 0 is at byte 4 and event
            // 1 at byte 16.
            for (int i = 0; i < m_CurrentNewEventsCount; i++)
            {

                // The last argument tells ParseEvent whether the config's CzgVersion is at least
                // 4.5.0.3.
                SwitchEvent switchEvent = SwitchEvent.ParseEvent(data, startIndex + i * this.m_SwitchHeaderInfo.EventSize * 2, this.m_SwitchHeaderInfo.EventSize, Terminal.Config.CzgVersion >= (CZGVersion)"4.5.0.3");

                // Если номер выключателя больше кол-ва выключателей, то значит выключатели были переконфигурированы
                if (switchEvent.SwitchNo >= m_DeviceSwitches.Count)
                    throw new ArgumentOutOfRangeException("switchEvent.SwitchNo", Melrevio.Switch.Properties.Resources.DSSwIndexOutOfRange);

                // A switch number past the list throws before this line; events earlier in the
                // same buffer are already added, and the caller wraps the exception in
                // ARMException.
                m_DeviceSwitches[switchEvent.SwitchNo].AddEvent(switchEvent);
            }
        }

        /// <summary>
        /// Same lookup as the static overload, over DeviceSwitches and without returning the
        /// device.
        /// </summary>
        private SwitchPhaseInfo GetSwitchPhaseInfo(int index)
        {
            for (int i = 0; i < this.DeviceSwitches.Count; i++)
            {
                for (int j = 0; j < this.DeviceSwitches[i].CZGSwitchPhases.Count; j++)
                    if (this.DeviceSwitches[i].CZGSwitchPhases[j].SwitchPhase.Owner.IndexOf(this.DeviceSwitches[i].CZGSwitchPhases[j].SwitchPhase) == index)
                        return this.DeviceSwitches[i].CZGSwitchPhases[j];
            }
            return null;
        }

        /// <summary>
        /// Starts a new pass from ResetGlobalPointer, after calling ExplicitRemove with this
        /// subscriber on both the writer and reader queues.
        /// </summary>
        public void RefreshSwitches()
        {
            this.m_State = SwitchTaskState.ResetGlobalPointer;
            this.m_Terminal.MemoryWriter.ExplicitRemove(this);
            this.m_Terminal.MemoryReader.ExplicitRemove(this);

            HandleStep();
        }

        /// <summary>
        /// Adds the start counters of the last header into each phase's counters, and does nothing
        /// before a header exists. Each call adds them again, so two calls add the start values
        /// twice. Phases indexed past the header's switches are skipped, and a missing phase
        /// throws.
        /// </summary>
        public void SetStartSwitches()
        {
            if (m_SwitchHeaderInfo != null && Terminal != null)
            {
                for (int i = 0; i < Terminal.Config.SwitchPhaseList.Count; i++)
                {
                    SwitchPhaseInfo switchPhaseInfo = this.GetSwitchPhaseInfo(i);

                    if (switchPhaseInfo == null)
                        throw new ArgumentNullException("switchPhaseInfo is null at module DeviceSwitch.cs");

                    if (m_SwitchHeaderInfo.StartSwitchesInfo.Count <= i)
                        continue;

                    for (int j = 0; j < switchPhaseInfo.SwitchOffCounts.Count; j++)
                        switchPhaseInfo.SwitchOffCounts[j] += this.m_SwitchHeaderInfo.StartSwitchesInfo[i].SwitchOffs[j];

                    for (int j = 0; j < switchPhaseInfo.SwitchOnCounts.Count; j++)
                        switchPhaseInfo.SwitchOnCounts[j] += this.m_SwitchHeaderInfo.StartSwitchesInfo[i].SwitchOns[j];
                }
            }
        }

        /// <summary>
        /// True when any device switch reports test events.
        /// </summary>
        public bool ExistTestMode
        {
            get
            {
                foreach (DeviceSwitch deviceSwitch in this.DeviceSwitches)
                    if (deviceSwitch.ExistTestEvents)
                        return true;

                return false;
            }
        }

        private bool _testMode = false;

        /// <summary>
        /// TestModeChangeHandler fires only when the value actually changes.
        /// </summary>
        public bool TestMode
        {
            get { return _testMode; }
            set
            {
                if (_testMode != value)
                {
                    this._testMode = value;
                    this.OnTestModeChange(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Steps of a pass; HandleStep shows the request each one queues.
        /// </summary>
        private enum SwitchTaskState
        {
            None = 0,
            ReadHeader = 1,
            ResetGlobalPointer = 2,
            ReadHeaderAgain = 3,
            ReadNewEvents = 4,
            ReadDataBuffer = 5,
            AcknowledgeRead = 6,
            ReadHeaderFix = 7
        }
    }
}
