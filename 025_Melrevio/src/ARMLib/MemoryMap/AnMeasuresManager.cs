/*
 * Polls a terminal's memory for analogue vectors, calculated measures, frequency groups, analogue
 * inputs and protection measures, decodes the replies and passes them to registered subscribers.
 * AddSubscriber starts the reads through the terminal's MemoryReader when the first subscriber of
 * a kind arrives. Replies come back through Handle with the client id given when the read was
 * queued, and that id picks the decoder. Analogue inputs and protection measures can instead run
 * as a cycle: a timer writes the vector update flag, the write completion queues their reads, and
 * BeginUpdating, Current and WaitMeasures track when the cycle is done. The Terminal property must
 * be set before subscribing, because it resolves the memory blocks and sizes the measure lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARM.Classes;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Properties;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.Common;
using System.Threading;
using Timer = System.Threading.Timer;

namespace Melrevio.ARMLib.MemoryMap
{
    /// <summary>
    /// One instance serves one terminal. Reads and writes are queued with this object as the
    /// callback target, and the client id of each request comes back to choose the branch in Handle
    /// or HandleError.
    /// </summary>
    public class AnMeasuresManager : ISubscriber, ISubscriberWrite
    {
        #region ClientID constants

        /// <summary>
        /// Write client id. It shares the value 1 with CalcMeasuresClientID without clashing,
        /// because write completions arrive through the MemWriterInfo overloads of Handle and
        /// HandleError.
        /// </summary>
        private const int UpdateVectorsFlagWriteClientID = 1;
        /// <summary>
        /// Base id for the vector packet reads. Packet j is registered as 5 + j, and Handle folds
        /// every id of 5 or more back onto this case with Math.Min.
        /// </summary>
        private const int MeasuresClientID = 5;
        private const int CalcMeasuresClientID = 1;
        private const int FreqGroupsClientID = 2;
        private const int AnalogueInputsClientID = 3;
        private const int ProtectMeasuresClientID = 4;

        #endregion ClientID contants
                
        /// <summary>
        /// Set while a flag-write cycle is in progress, so timer ticks don't start another one. It
        /// is cleared when the awaited reads report, when the flag write fails, or 30 s after the
        /// cycle began.
        /// </summary>
        private bool BeginUpdating;
        private const int timeOutAfterBeginUpdateMs = 30*1000;
        /// <summary>
        /// Start of the current cycle, compared with the 30 s timeout on every timer tick.
        /// </summary>
        private DateTime BeginUpdatingTime;

        /// <summary>
        /// Each of the four subscriber lists drives its own reads, and one subscriber can sit in
        /// several of them.
        /// </summary>
        private readonly List<IAnMeasuresSubscriber> AnInputsSubscribers = new List<IAnMeasuresSubscriber>();
        private readonly List<IAnMeasuresSubscriber> AnSubscribers = new List<IAnMeasuresSubscriber>();

        private readonly List<AnalogueInputData> AnalogueInputs = new List<AnalogueInputData>();
        private readonly List<AnalogueInputData> ProtectMeasures = new List<AnalogueInputData>();
        /// <summary>
        /// One entry per chain of the configuration, in chain order. Handle fills them from
        /// consecutive 8-byte records of m_VectorData.
        /// </summary>
        private readonly List<AnalogueData> Analogues = new List<AnalogueData>();
        private readonly List<double> CalcMeasures = new List<double>();
        /// <summary>
        /// Slot 0 is the fallback frequency for chains with no frequency group. The further slots
        /// follow the configuration's frequency groups, and all start at 50.
        /// </summary>
        private readonly List<float> FreqGroupMeasures = new List<float>();
        /// <summary>
        /// Start address of each vector packet, kept parallel to m_PacketSizes and m_GetFlag. The
        /// first four bytes of a reply are matched against it to find which packet arrived.
        /// </summary>
        private readonly List<int> m_Adresses = new List<int>();
        /// <summary>
        /// Marks which vector packets have arrived since the last full set. The analogues are
        /// decoded only when every entry is true.
        /// </summary>
        private readonly List<bool> m_GetFlag = new List<bool>();
        /// <summary>
        /// MeasureType flags received in the current flag-write cycle, reset to None when a cycle
        /// starts.
        /// </summary>
        private MeasureType Current = MeasureType.None;
        /// <summary>
        /// MeasureType flags the cycle waits for. The first analogue-input or protection subscriber
        /// adds its flag and the last one removes it.
        /// </summary>
        private MeasureType WaitMeasures = MeasureType.None;
        /// <summary>
        /// Byte size of each vector packet, reassigned when the first analogue subscriber arrives.
        /// </summary>
        private List<int> m_PacketSizes = new List<int>();

        private readonly List<IAnMeasuresSubscriber> PowerSubscribers = new List<IAnMeasuresSubscriber>();
        private readonly List<IAnMeasuresSubscriber> ProtectMeasuresSubscribers = new List<IAnMeasuresSubscriber>();

        private LZGMemoryBlock lzgMemoryBlockAnalogueInputs;
        private LZGMemoryBlock lzgMemoryBlockCalcMeasures;
        private LZGMemoryBlock lzgMemoryBlockFreqGroups;
        private LZGMemoryBlock lzgMemoryBlockMeasures;
        private LZGMemoryBlock lzgMemoryBlockProtectMeasures;
        private LZGMemoryBlock lzgMemoryBlockVectorsUpdateFlag;

        private Terminal m_Terminal;
        /// <summary>
        /// Buffer assembled from all vector packets, sized to the sum of m_PacketSizes.
        /// </summary>
        private byte[] m_VectorData;

        /// <summary>
        /// Drives the flag-write cycle. It is created once, for analogue inputs or protection
        /// measures, with the period of whichever subscriber created it, and it is disposed when
        /// the last subscriber goes.
        /// </summary>
        private Timer UpdateVectorMeasuresTimer;

        public AnMeasuresManager(Terminal terminal)
        {
        }

        public Terminal Terminal
        {
            get { return m_Terminal; }
            set
            {
                // Re-assigning the same terminal returns early, so the lists below are not rebuilt
                // and their values survive.
                if (m_Terminal == value)
                    return;
                m_Terminal = value;

                if (m_Terminal != null)
                {
                    // Blocks are looked up by kind in the terminal's memory map. A block that is
                    // null or has size 0 is skipped later when reads are queued.
                    lzgMemoryBlockMeasures = m_Terminal.MemMapManager[LZGMemoryBlock.RG_Analogs];
                    lzgMemoryBlockFreqGroups = m_Terminal.MemMapManager[LZGMemoryBlock.RG_FrequencyGroups];
                    lzgMemoryBlockAnalogueInputs = m_Terminal.MemMapManager[LZGMemoryBlock.RG_AnalogInp_Values];
                    lzgMemoryBlockProtectMeasures = m_Terminal.MemMapManager[LZGMemoryBlock.RG_AnalogInp_PS];
                    lzgMemoryBlockVectorsUpdateFlag = m_Terminal.MemMapManager[LZGMemoryBlock.Vectors_Update_Flag];

                    if (m_Terminal.Config != null)
                    {
                        if (m_Terminal.Config.Versions[CZGVersionType.CZG] >= "4.1.0.0")
                        {
                            // If the config is not a CzgConfig2, the lists are cleared and left
                            // empty apart from the default frequency slot.
                            var config = m_Terminal.Config as CzgConfig2;
                            Analogues.Clear();
                            if (config != null)
                                foreach (
                                    var analogueData in config.ChainList.Select(phase => new AnalogueData(phase)))
                                    Analogues.Add(analogueData);

                            CalcMeasures.Clear();
                            if (config != null)
                                foreach (var _ in config.CalculatedMeasuringList)
                                    CalcMeasures.Add(0);

                            FreqGroupMeasures.Clear();
                            // Slot 0 is the default frequency for chains without a group, so the
                            // list holds one more entry than the configuration has groups. For
                            // example, 2 groups give 3 slots of 50.
                            FreqGroupMeasures.Add(50f);
                            if (config != null)
                                foreach (var _ in config.FrequecyGroupList)
                                    FreqGroupMeasures.Add(50f);
                        }
                        lzgMemoryBlockCalcMeasures = m_Terminal.MemMapManager[m_Terminal.Config.Versions[CZGVersionType.CZG] >= "4.5.0.5"
                                ? LZGMemoryBlock.CalculatedMeasures
                                : LZGMemoryBlock.CalculatedMeasures_v3];
                    }
                }
            }
        }

        #region ISubscriber Members

        /// <summary>
        /// Decodes a completed read. The client id chooses the decoder, and the branches start
        /// reading values after a 4-byte header at the front of data.
        /// </summary>
        public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            var i = 4; // по умолчанию смещение данных = 4 -> num = 00 00 00 00 ...
            // Vector packets are registered as 5, 6, 7 and so on, so capping at 5 routes all of
            // them to MeasuresClientID. Ids 1 to 4 pass through unchanged.
            switch (Math.Min(clientid, 5))
            {
                case MeasuresClientID:
                    // The first four bytes of a vector reply hold the address that was read, and
                    // comparing it with m_Adresses tells which packet arrived. If nothing matches,
                    // packetindex stays 0 and no flag is set.
                    var num = BitConverter.ToInt32(data.ToArray(), 0);
                    var packetindex = 0;
                    for (var j = 0; j < m_Adresses.Count; j++)
                    {
                        if (m_Adresses[j] != num) continue;
                        packetindex = j;
                        m_GetFlag[j] = true;
                        break;
                    }
                    // The returned value is used as this packet's starting byte offset in
                    // m_VectorData.
                    packetindex = CommFunc.GetPacketIndex(m_PacketSizes, packetindex);
                    // Subtracting 4 cancels the copy loop starting at j = 4, so data[4] lands at
                    // packetindex. For example, with packetindex 200, data[4] goes to
                    // m_VectorData[200] and data[5] to m_VectorData[201].
                    var index = packetindex - 4;

                    for (var j = 4; j < data.Count; j++)
                        m_VectorData[index + j] = data[j];

                    // The vectors are decoded only once every packet of the set has arrived. The
                    // flags are reset first, so the next set starts empty.
                    if (m_GetFlag.All(x => x))
                    {
                        for (var j = 0; j < m_GetFlag.Count; j++)
                            m_GetFlag[j] = false;

                        // аналоговые не зависят от частоты
                        i = 0;
                        // m_VectorData has no header, so decoding starts at 0. Chain k reads its
                        // amplitude at byte 8k and its angle at 8k + 4; the third chain, for
                        // example, uses bytes 16 and 20.
                        foreach (var analogueData in Analogues)
                        {
                            analogueData.SetAmpAngle(BitConverter.ToSingle(m_VectorData, i),
                                BitConverter.ToSingle(m_VectorData, i + 4));
                            i += 8;
                        }

                        // Callbacks run over an array snapshot taken under the lock, and each one
                        // receives the shared Analogues list itself.
                        lock (AnSubscribers)
                        {
                            var arr = AnSubscribers.ToArray();
                            foreach (var subscriber in arr)
                                subscriber.HandleMeasures(Analogues);
                        }
                    }
                    break;

                // Calculated measures go to the power subscribers.
                case CalcMeasuresClientID:

                    DebugManager.AppendDebugMessageWithLevel(
                        string.Format(Resources.AnMeasuresManager_Handle_Success, Terminal.GetCaption()),
                        DebugLevel.MeasuresMessage);
                    // The list is rebuilt from each reply, so its length follows the reply size
                    // rather than the configuration.
                    CalcMeasures.Clear();
                    var dataArr = data.ToArray();
                    
                    var resSize = m_Terminal.Config91.CzgVersion >= "4.5.0.5" ? (dataArr.Length - 4) / 8 : (dataArr.Length - 4) / 4;
                    for (var j = 0; j < resSize; j++)
                    {
                        if (m_Terminal.Config91.CzgVersion >= "4.5.0.5")
                        {
                            CalcMeasures.Add(BitConverter.ToDouble(dataArr, i));
                            i += 8;
                        }
                        else
                        {
                            CalcMeasures.Add(BitConverter.ToSingle(dataArr, i));
                            i += 4;
                        }
                    }

                    // Power subscribers are called on the list directly, with no snapshot or lock.
                    PowerSubscribers.ForEach(x => x.HandleCalcMeasures(CalcMeasures));
                    break;

                case FreqGroupsClientID:
                    // Reads one float per slot after the header. The slot count comes from the
                    // configuration, not from the reply length.
                    for (var j = 0; j < FreqGroupMeasures.Count; j++)
                    {
                        FreqGroupMeasures[j] = BitConverter.ToSingle(data.ToArray(), i);
                        i += 4;
                    }

                    // обновляем частоту в каналах
                    foreach (var analogueData in Analogues)
                        analogueData.F = analogueData.Phase.FrequencyGroup == null
                            ? FreqGroupMeasures[0]
                            : FreqGroupMeasures[analogueData.Phase.FrequencyGroup.Index];
                    break;

                case AnalogueInputsClientID:
                    {
                        DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.AnMeasuresManager_Handle_AnalogInputSuccess, Terminal.GetCaption()), DebugLevel.MeasuresMessage);
                        AnalogueInputs.Clear();
                        var bytes = data.ToArray();
                        // Each record is 12 bytes: three floats taken as value, angle and
                        // frequency. For example, 40 bytes of data give (40 - 4) / 12 = 3 inputs.
                        var nums = (data.Count - 4) / 12;
                        for (var j = 0; j < nums; j++)
                        {
                            AnalogueInputs.Add(new AnalogueInputData(BitConverter.ToSingle(bytes, i), BitConverter.ToSingle(bytes, i + 4), BitConverter.ToSingle(bytes, i + 8)));
                            i += 12;
                        }

                        lock (AnInputsSubscribers)
                        {
                            var arr = AnInputsSubscribers.ToArray();
                            foreach (var subscriber in arr)
                                subscriber.HandleAnalogueInputs(AnalogueInputs);
                        }
                        // Marks this kind as received for the current flag-write cycle.
                        Current |= MeasureType.AnalogueInputs;
                        break;
                    }

                case ProtectMeasuresClientID:
                    {
                        ProtectMeasures.Clear();
                        var bytes = data.ToArray();
                        // Uses the same 12-byte record layout as the analogue inputs.
                        var nums = (data.Count - 4) / 12;
                        for (var j = 0; j < nums; j++)
                        {
                            ProtectMeasures.Add(new AnalogueInputData(BitConverter.ToSingle(bytes, i), BitConverter.ToSingle(bytes, i + 4), BitConverter.ToSingle(bytes, i + 8)));
                            i += 12;
                        }

                        lock (ProtectMeasuresSubscribers)
                        {
                            var arr = ProtectMeasuresSubscribers.ToArray();
                            foreach (var subscriber in arr)
                                subscriber.HandleProtectMeasures(ProtectMeasures);
                        }
                        Current |= MeasureType.ProtectMeasures;
                        break;
                    }
            }

            // The enum flags are compared as numbers. Once Current's value reaches WaitMeasures,
            // the cycle counts as done and the next timer tick may write the flag again.
            if ((WaitMeasures <= Current))
                BeginUpdating = false;
        }

        /// <summary>
        /// Read failures are logged. For analogue inputs and protection measures the kind is still
        /// marked as received, so one failed read does not hold the cycle open until the 30 s
        /// timeout.
        /// </summary>
        public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            switch (clientid)
            {
                case MeasuresClientID:
                    DebugManager.AppendDebugMessageWithLevel(Resources.AnMeasuresManager_HandleError_AnalogMeasures,
                        DebugLevel.MeasuresMessage);
                    break;
                case CalcMeasuresClientID:
                    DebugManager.AppendDebugMessageWithLevel(
                        Resources.AnMeasuresManager_HandleError_CalculatedAnalogMeasures, DebugLevel.MeasuresMessage);
                    break;
                case FreqGroupsClientID:
                    DebugManager.AppendDebugMessageWithLevel(Resources.AnMeasuresManager_HandleError_FreqGroupsMeasures,
                        DebugLevel.MeasuresMessage);
                    break;
                case AnalogueInputsClientID:
                    Current |= MeasureType.AnalogueInputs;
                    DebugManager.AppendDebugMessageWithLevel(Resources.AnMeasuresManager_HandleError_AnalogInputs,
                        DebugLevel.MeasuresMessage);
                    break;
                case ProtectMeasuresClientID:
                    Current |= MeasureType.ProtectMeasures;
                    DebugManager.AppendDebugMessageWithLevel(Resources.AnMeasuresManager_HandleError_ProtectsMeasures,
                        DebugLevel.MeasuresMessage);
                    break;
            }

            // Unlike Handle, this check needs Current to equal WaitMeasures exactly.
            if (WaitMeasures == Current)
                BeginUpdating = false;
        }

        #endregion

        #region ISubscriberWrite Members

        /// <summary>
        /// Called when a queued write completes. A finished vector update flag write queues the
        /// reads of the cycle.
        /// </summary>
        public void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case UpdateVectorsFlagWriteClientID:
                    DebugManager.AppendDebugMessageWithLevel(
                        string.Format(Resources.AnMeasuresManager_Handle_VectorUpdateFlag, Terminal.GetCaption()),
                        DebugLevel.MeasuresMessage);

                    // Reads are queued only for kinds whose bit is still in WaitMeasures. They are
                    // queued with period 0, while the timer supplies the repetition by starting
                    // each new cycle.
                    if ((lzgMemoryBlockAnalogueInputs != null) && (lzgMemoryBlockAnalogueInputs.Size > 0) &&
                        ((WaitMeasures & MeasureType.AnalogueInputs) == MeasureType.AnalogueInputs))
                    {
                        DebugManager.AppendDebugMessageWithLevel(
                            string.Format(Resources.AnMeasuresManager_Handle_AnalogInputsRead, Terminal.GetCaption()),
                            DebugLevel.MeasuresMessage);
                        Terminal.MemoryReader.Add(
                            new MemReaderInfo(lzgMemoryBlockAnalogueInputs.Address, lzgMemoryBlockAnalogueInputs.Size, 0), this, AnalogueInputsClientID);
                    }

                    if ((lzgMemoryBlockProtectMeasures != null) && (lzgMemoryBlockProtectMeasures.Size > 0) &&
                        ((WaitMeasures & MeasureType.ProtectMeasures) == MeasureType.ProtectMeasures))
                    {
                        DebugManager.AppendDebugMessageWithLevel(
                            string.Format(Resources.AnMeasuresManager_Handle_ReadProtectVectors, Terminal.GetCaption()),
                            DebugLevel.MeasuresMessage);
                        Terminal.MemoryReader.Add(
                            new MemReaderInfo(lzgMemoryBlockProtectMeasures.Address, lzgMemoryBlockProtectMeasures.Size, 0), this, ProtectMeasuresClientID);
                    }

                    break;
            }
        }

        /// <summary>
        /// A failed flag write ends the cycle at once, so the next timer tick retries the write.
        /// </summary>
        public void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            var i = clientid;
            if (i != UpdateVectorsFlagWriteClientID) return;
            BeginUpdating = false;
            DebugManager.AppendDebugMessageWithLevel(Resources.AnMeasuresManager_HandleError_VectorUpdateFlag,
                DebugLevel.MeasuresMessage);
        }

        #endregion

        /// <summary>
        /// Timer callback, running on a thread-pool thread. stateInfo is the manager passed when
        /// the timer was created.
        /// </summary>
        private void UpdateVectorMeasuresTimerMethod(object stateInfo)
        {
            // A new cycle starts only if none is pending. Current is reset here, and the flag
            // write's completion in the MemWriterInfo Handle queues the reads.
            if (!BeginUpdating)
            {
                BeginUpdating = true;
                BeginUpdatingTime = DateTime.UtcNow;
                Current = MeasureType.None;

                // Sets the UI culture from the configured language so that the localized resource
                // strings on this thread use it.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(ResourceHelper.GetParameter(CommonParamType.Language).ToString());
                DebugManager.AppendDebugMessageWithLevel(
                    string.Format(Resources.AnMeasuresManager_UpdateVectorMeasuresTimerMethod_SettingVectorupdateFlag,
                        Terminal.GetCaption()), DebugLevel.MeasuresMessage);
                var manager = stateInfo as AnMeasuresManager;
                if (manager != null)
                    manager.Terminal.MemoryWriter.Add(
                        new MemWriterInfo(lzgMemoryBlockVectorsUpdateFlag.Address, lzgMemoryBlockVectorsUpdateFlag.Size,
                            new List<byte>(new byte[] { 0x1, 0x0 }), 0), this, UpdateVectorsFlagWriteClientID);
            }

            // This check runs on every tick, so a cycle whose replies never all arrive is
            // abandoned 30 s after it began, and the next tick writes the flag again.
            if ((DateTime.UtcNow - BeginUpdatingTime).TotalMilliseconds > timeOutAfterBeginUpdateMs)
                BeginUpdating = false;
        }

        #region AddSubscriber
        /// <summary>
        /// Registers a subscriber for one or more MeasureType flags. period is passed to the reads
        /// and to the timer, but only the first subscriber of a kind starts them, so the period of
        /// later subscribers is ignored.
        /// </summary>
        public void AddSubscriber(IAnMeasuresSubscriber subscriber, MeasureType type, int period = 2000)
        {
            // A Form is hooked to FormClosing only when it is new to all four lists, so each form
            // gets one handler, and closing it removes the form from every list.
            if (!AnSubscribers.Contains(subscriber) && !PowerSubscribers.Contains(subscriber) && !AnInputsSubscribers.Contains(subscriber) && !ProtectMeasuresSubscribers.Contains(subscriber))
                if (subscriber is Form)
                    (subscriber as Form).FormClosing += AnMeasuresManager_FormClosing;

            if ((type & MeasureType.Analogue) == MeasureType.Analogue)
            {
                AddAnalogueSubscriber(subscriber, period);
            }
            if ((type & MeasureType.Power) == MeasureType.Power)
            {
                AddPowerSubscriber(subscriber, period);
            }
            if ((type & MeasureType.AnalogueInputs) == MeasureType.AnalogueInputs)
            {
                AddAnalogueInputsSubscriber(subscriber, period);
            }
            if ((type & MeasureType.ProtectMeasures) == MeasureType.ProtectMeasures)
            {
                AddProtectMeasuresSubscriber(subscriber, period);
            }
        }

        /// <summary>
        /// The first analogue subscriber starts periodic reads of the frequency groups and of the
        /// vector area split into packets. Later subscribers only join the list.
        /// </summary>
        private void AddAnalogueSubscriber(IAnMeasuresSubscriber subscriber, int period)
        {
            if (!AnSubscribers.Contains(subscriber))
            {
                AnSubscribers.Add(subscriber);
                DebugManager.AppendDebugMessageWithLevel(
                    Resources.AnMeasuresManager_AddAnalogueSubscriber_AnalogMeasuresSubscriberAdded +
                    subscriber.GetType(), DebugLevel.MeasuresMessage);
                if ((AnSubscribers.Count == 1) && (Terminal != null))
                {
                    if ((lzgMemoryBlockFreqGroups != null) && (lzgMemoryBlockFreqGroups.Size > 0))
                        Terminal.MemoryReader.Add(
                            new MemReaderInfo(lzgMemoryBlockFreqGroups.Address, lzgMemoryBlockFreqGroups.Size, period), this, FreqGroupsClientID);

                    if ((lzgMemoryBlockMeasures != null) && (lzgMemoryBlockMeasures.Size > 0))
                    {
                        // The buffer, address list and flags are sized from the packet sizes
                        // before any read is queued, because replies index into all three.
                        m_PacketSizes = CommFunc.GetVectorModBusReadSizes2(Terminal.Config91);
                        var TotalSize = 0;
                        m_GetFlag.Clear();
                        foreach (var size in m_PacketSizes)
                        {
                            TotalSize += size;
                            m_GetFlag.Add(false);
                        }
                        m_VectorData = new byte[TotalSize];
                        m_Adresses.Clear();
                        var StartAddress = lzgMemoryBlockMeasures.Address;
                        // Each packet gets client id 5 + j and a read length of half its byte
                        // size, and the address advances by that length. For example, sizes 200
                        // and 120 at address A give reads (A, 100, id 5) and (A + 100, 60, id 6)
                        // into a 320-byte buffer.
                        for (var j = 0; j < m_PacketSizes.Count; j++)
                        {
                            m_Adresses.Add(StartAddress);
                            Terminal.MemoryReader.Add(
                                new MemReaderInfo(StartAddress, m_PacketSizes[j] / 2, period), this,
                                MeasuresClientID + j);
                            StartAddress += m_PacketSizes[j] / 2;
                        }
                    }
                }
            }
            else
            {
                DebugManager.AppendDebugMessageWithLevel(
                    Resources.AnMeasuresManager_AddAnalogueSubscriber_AlreadyExists + subscriber.GetType(),
                    DebugLevel.MeasuresMessage);
            }
        }

        /// <summary>
        /// The first power subscriber starts periodic reads of the calculated measures block chosen
        /// in the Terminal setter.
        /// </summary>
        private void AddPowerSubscriber(IAnMeasuresSubscriber subscriber, int period)
        {
            if (!PowerSubscribers.Contains(subscriber))
            {
                PowerSubscribers.Add(subscriber);
                DebugManager.AppendDebugMessageWithLevel(
                    Resources.AnMeasuresManager_AddPowerSubscriber_Success + subscriber.GetType(),
                    DebugLevel.MeasuresMessage);
                if ((PowerSubscribers.Count == 1) && (Terminal != null))
                {
                    DebugManager.AppendDebugMessageWithLevel(
                        string.Format(Resources.AnMeasuresManager_AddPowerSubscriber__Run + subscriber.GetType(),
                            Terminal.GetCaption()), DebugLevel.MeasuresMessage);
                    if ((lzgMemoryBlockCalcMeasures != null) && (lzgMemoryBlockCalcMeasures.Size > 0))
                        Terminal.MemoryReader.Add(
                            new MemReaderInfo(lzgMemoryBlockCalcMeasures.Address, lzgMemoryBlockCalcMeasures.Size, period), this, CalcMeasuresClientID);
                }
            }
            else
                DebugManager.AppendDebugMessageWithLevel(
                    Resources.AnMeasuresManager_AddPowerSubscriber_AlreadyExists + subscriber.GetType(),
                    DebugLevel.MeasuresMessage);
        }

        /// <summary>
        /// The first analogue-input subscriber adds its bit to WaitMeasures. It then uses the
        /// flag-write cycle when the terminal has a vector update flag block, and falls back to
        /// periodic reads otherwise.
        /// </summary>
        private void AddAnalogueInputsSubscriber(IAnMeasuresSubscriber subscriber, int period)
        {
            if (!AnInputsSubscribers.Contains(subscriber))
            {
                AnInputsSubscribers.Add(subscriber);
                DebugManager.AppendDebugMessageWithLevel(
                    Resources.AnMeasuresManager_AddAnalogueInputsSubscriber_Added + subscriber.GetType(),
                    DebugLevel.MeasuresMessage);
                if ((AnInputsSubscribers.Count == 1) && (Terminal != null))
                {
                    WaitMeasures |= MeasureType.AnalogueInputs;
                    if ((lzgMemoryBlockVectorsUpdateFlag != null) && (lzgMemoryBlockVectorsUpdateFlag.Size > 0))
                    {
                        // The timer is shared with protection measures and created only once. It
                        // fires immediately (due time 0) and then every period milliseconds.
                        if (UpdateVectorMeasuresTimer == null)
                            UpdateVectorMeasuresTimer = new Timer(UpdateVectorMeasuresTimerMethod, this, 0,
                                period);
                    }
                    else
                    {
                        if ((lzgMemoryBlockAnalogueInputs != null) && (lzgMemoryBlockAnalogueInputs.Size > 0))
                            Terminal.MemoryReader.Add(
                                new MemReaderInfo(lzgMemoryBlockAnalogueInputs.Address, lzgMemoryBlockAnalogueInputs.Size, period), this, AnalogueInputsClientID);
                    }
                }
            }
            else
                DebugManager.AppendDebugMessageWithLevel(
                    Resources.AnMeasuresManager_AddAnalogueInputsSubscriber_AlreadyExists + subscriber.GetType(),
                    DebugLevel.MeasuresMessage);
        }

        /// <summary>
        /// Works the same way as AddAnalogueInputsSubscriber, but for protection measures, sharing
        /// the same timer and cycle.
        /// </summary>
        private void AddProtectMeasuresSubscriber(IAnMeasuresSubscriber subscriber, int period)
        {
            if (!ProtectMeasuresSubscribers.Contains(subscriber))
            {
                ProtectMeasuresSubscribers.Add(subscriber);
                DebugManager.AppendDebugMessageWithLevel(
                    Resources.AnMeasuresManager_AddProtectMeasuresSubscriber_Added + subscriber.GetType(),
                    DebugLevel.MeasuresMessage);
                if ((ProtectMeasuresSubscribers.Count == 1) && (Terminal != null))
                {
                    WaitMeasures |= MeasureType.ProtectMeasures;
                    if ((lzgMemoryBlockVectorsUpdateFlag != null) && (lzgMemoryBlockVectorsUpdateFlag.Size > 0))
                    {
                        if (UpdateVectorMeasuresTimer == null)
                            UpdateVectorMeasuresTimer = new Timer(UpdateVectorMeasuresTimerMethod, this, 0,
                                period);
                    }
                    else
                    {
                        if ((lzgMemoryBlockProtectMeasures != null) && (lzgMemoryBlockProtectMeasures.Size > 0))
                            Terminal.MemoryReader.Add(
                                new MemReaderInfo(lzgMemoryBlockProtectMeasures.Address, lzgMemoryBlockProtectMeasures.Size, period), this, ProtectMeasuresClientID);
                    }
                }
            }
            else
                DebugManager.AppendDebugMessageWithLevel(
                    Resources.AnMeasuresManager_AddProtectMeasuresSubscriber_AlreadyExists + subscriber.GetType(),
                    DebugLevel.MeasuresMessage);
        }
        #endregion

        #region RemoveSubscriber

        /// <summary>
        /// Forms registered through AddSubscriber are dropped from all lists when they close.
        /// </summary>
        private void AnMeasuresManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            var iAnm = sender as IAnMeasuresSubscriber;
            if (iAnm != null)
                RemoveSubscriber(iAnm);
        }

        /// <summary>
        /// Removes the subscriber from every list it is in. Reads for analogues and calculated
        /// measures keep running until all four lists are empty, and then everything stops
        /// together.
        /// </summary>
        public void RemoveSubscriber(IAnMeasuresSubscriber subscriber)
        {
            if (!AnSubscribers.Contains(subscriber) && !PowerSubscribers.Contains(subscriber) &&
                !AnInputsSubscribers.Contains(subscriber) && !ProtectMeasuresSubscribers.Contains(subscriber))
                DebugManager.AppendDebugMessageWithLevel(Resources.AnMeasuresManager_RemoveSubscriber_Impossible + subscriber.GetType(), DebugLevel.MeasuresMessage);
            else
            {
                if (AnSubscribers.Contains(subscriber))
                {
                    AnSubscribers.Remove(subscriber);
                    DebugManager.AppendDebugMessageWithLevel(
                        Resources.AnMeasuresManager_RemoveSubscriber_Removed + subscriber.GetType(),
                        DebugLevel.MeasuresMessage);
                }
                if (PowerSubscribers.Contains(subscriber))
                {
                    PowerSubscribers.Remove(subscriber);
                    DebugManager.AppendDebugMessageWithLevel(
                        Resources.AnMeasuresManager_RemoveSubscriber_PSRemoved + subscriber.GetType(),
                        DebugLevel.MeasuresMessage);
                }
                if (AnInputsSubscribers.Contains(subscriber))
                {
                    AnInputsSubscribers.Remove(subscriber);
                    // The last analogue-input subscriber clears its WaitMeasures bit, so the cycle
                    // no longer waits for that kind.
                    if (AnInputsSubscribers.Count == 0)
                        WaitMeasures &= ~MeasureType.AnalogueInputs;
                    DebugManager.AppendDebugMessageWithLevel(
                        Resources.AnMeasuresManager_RemoveSubscriber_Removed2 + subscriber.GetType(),
                        DebugLevel.MeasuresMessage);
                }
                if (ProtectMeasuresSubscribers.Contains(subscriber))
                {
                    ProtectMeasuresSubscribers.Remove(subscriber);
                    if (ProtectMeasuresSubscribers.Count == 0)
                        WaitMeasures &= ~MeasureType.ProtectMeasures;
                    DebugManager.AppendDebugMessageWithLevel(
                        Resources.AnMeasuresManager_RemoveSubscriber_Removed3 + subscriber.GetType(),
                        DebugLevel.MeasuresMessage);
                }
                // With no subscribers left, the timer is disposed, the cycle flag is cleared and
                // this manager is handed to the reader's ExplicitRemove. Because every count is
                // back to 0, a later AddSubscriber takes the first-subscriber path again.
                if ((AnSubscribers.Count == 0) && (PowerSubscribers.Count == 0) && (AnInputsSubscribers.Count == 0) &&
                    (ProtectMeasuresSubscribers.Count == 0) && (Terminal != null))
                {
                    WaitMeasures = MeasureType.None;
                    if (UpdateVectorMeasuresTimer != null)
                        UpdateVectorMeasuresTimer.Dispose();
                    UpdateVectorMeasuresTimer = null;
                    BeginUpdating = false;
                    Terminal.MemoryReader.ExplicitRemove(this);
                }
            }
        }

        #endregion
    }
}
