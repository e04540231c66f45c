/*
 * Reads the part of a terminal's OPC server memory block that covers the data types its
 * subscribers ask for, and exposes each section as a public byte array. AddRead and RemoveRead
 * keep OpcType as the union of requested flags. When that union changes, they stop the
 * memory-reader subscription, let ReInitMemoryReader recompute one contiguous range from the
 * lowest to the highest requested flag, and call Run to subscribe again. On each read, Handle
 * copies the sections into the arrays and raises DataReadHandler, which combines the handlers of
 * all registered subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.CZGLib.LZG;

namespace Melrevio.ARMLib.Discretes.OpcData
{
    /// <summary>
    /// Класс для хранения данных подписчика их типа данных.
    /// </summary>
    class SubscriberInfo
    {
        /// <summary>
        /// Matched with Equals in RemoveRead and IsSubscriberRegistered. OpcType is kept so the
        /// flags still needed can be recomputed after a removal.
        /// </summary>
        public Object Subscriber;
        public OpcDataType OpcType;
        public EventHandler Delegate;
        public SubscriberInfo(Object subscriber, OpcDataType opcType, EventHandler deleg)
        {
            Subscriber = subscriber;
            OpcType = opcType;
            Delegate = deleg;
        }
    }

    public class OpcDataReader : ISubscriber, IDisposable
    {
        /// <summary>
        /// Tag for read requests; Handle and HandleError act only on data carrying this ID.
        /// </summary>
        private const int OpcServerDataClientID = 1;
        
        private readonly List<SubscriberInfo> RegisteredSubscribers = new List<SubscriberInfo>();

        /// <summary>
        /// OpcType is the union of all requested flags. StartFrom and EndTo are its lowest and
        /// highest set flags, and Offset and Size are the matching range in the units of the
        /// MemMapManager sizes.
        /// </summary>
        private OpcDataType OpcType = OpcDataType.None;
        private OpcDataType StartFrom = OpcDataType.None;
        private OpcDataType EndTo = OpcDataType.None;
        private int Offset;
        private int Size;
        /// <summary>
        /// Entry i is the size of the section for flag 1&lt;&lt;i. ReInitMemoryReader sums entries
        /// by bit position, so the order has to follow both the flag bits and the section layout in
        /// memory.
        /// </summary>
        private int[] OpcDataSizes;
        
        #region Private fields wrappers
        private Melrevio.CZGLib.LZG.Memory.LZGMemoryBlock lzgMemoryBlock;

        private Melrevio.ARMLib.Terminals.TerminalE3.Terminal m_Terminal;
        private Melrevio.ARMLib.Terminals.TerminalE3.Terminal Terminal
        {
            get { return m_Terminal; }
            set
            {
                m_Terminal = value;
                // A null terminal returns early, leaving the memory block and the size table
                // unset.
                if (m_Terminal==null)
                    return;
                lzgMemoryBlock = m_Terminal.MemMapManager[36]; // Блок OPC сервера
                OpcDataSizes = new int[] {
                                            m_Terminal.MemMapManager.OPCServerIMOSBlockSize,
                                            m_Terminal.MemMapManager.OPCServerInOutZaBlockSize,
                                            m_Terminal.MemMapManager.OPCServerPrcBlockSize,
                                            m_Terminal.MemMapManager.OPCServerOutMatrSize,
                                            m_Terminal.MemMapManager.OPCServerPSWSize,
                                            m_Terminal.MemMapManager.OPCServerInOutZaUstSize };
            }
        }

        public event System.EventHandler DataReadHandler;

        #endregion
        #region Public fields
        /// <summary>
        /// Each array stays null until a Handle call reaches its section; FillData then refills the
        /// same array on later reads.
        /// </summary>
        public byte[] IMOSOpcData, InOutProtOpcData, ReceptOpcData, OutMatrOpcData, PSWOpcData, AllOpcData, InOutProtSettingOpcData;
        #endregion
        #region Constructor
        
        public OpcDataReader(Melrevio.ARMLib.Terminals.TerminalE3.Terminal terminal)
        {
            this.Terminal = terminal;
        }
        #endregion
        #region ISubscriber Members

        public void Dispose()
        {
            Stop();
            //Очищаем список событий, вызывающих OnDataRead
            if (DataReadHandler != null)
            {
                // Only the handlers of registered subscribers are detached, and the list is
                // emptied afterwards.
                foreach (SubscriberInfo si in RegisteredSubscribers)
                    DataReadHandler -= si.Delegate;
            }
            RegisteredSubscribers.Clear();
        }

        public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // Copying starts after a 4-byte header.
            int index = 4;//Дата, время
            switch (clientid)
            {
                case OpcServerDataClientID://event from OpcServerData
                    // Sections below StartFrom lie outside the requested range and are skipped.
                    // Each copied section advances index by its doubled size, and once the copied
                    // bytes reach Size*2 the remaining sections are skipped. Unrequested sections
                    // between StartFrom and EndTo are still copied because they fall inside the
                    // read.
                    if (OpcDataType.IMOS >= StartFrom)
                    {
                        //Массив с данными ОПК ИМПОС
                        FillData(data, index, m_Terminal.MemMapManager.OPCServerIMOSBlockSize * 2, ref IMOSOpcData);
                        index += m_Terminal.MemMapManager.OPCServerIMOSBlockSize * 2;
                        if (index - 4 >= Size * 2)
                            break;
                    }
                    if (OpcDataType.InOutProt >= StartFrom)
                    {
                        //Массив с данными ОПК ОКК
                        FillData(data, index, m_Terminal.MemMapManager.OPCServerInOutZaBlockSize * 2, ref InOutProtOpcData);
                        index += m_Terminal.MemMapManager.OPCServerInOutZaBlockSize * 2;
                        if (index - 4 >= Size * 2)
                            break;
                    }
                    if (OpcDataType.Recept >= StartFrom)
                    {
                        //Массив с данными ОПК приемных блоков
                        FillData(data, index, m_Terminal.MemMapManager.OPCServerPrcBlockSize * 2, ref ReceptOpcData);
                        index += m_Terminal.MemMapManager.OPCServerPrcBlockSize * 2;
                        if (index - 4 >= Size * 2)
                            break;
                    }
                    if (OpcDataType.OutMatrix >= StartFrom)
                    {
                        //Массив с данными ОПК выходной матрицы
                        FillData(data, index, m_Terminal.MemMapManager.OPCServerOutMatrSize * 2, ref OutMatrOpcData);
                        index += m_Terminal.MemMapManager.OPCServerOutMatrSize * 2;
                        if (index - 4 >= Size*2) 
                            break;
                    }
                    if (OpcDataType.PSWInformation >= StartFrom)
                    {
                        //Массив с данными ОПК сигнализаций ПРГ
                        FillData(data, index, m_Terminal.MemMapManager.OPCServerPSWSize * 2, ref PSWOpcData);
                        index += m_Terminal.MemMapManager.OPCServerPSWSize * 2;
                        if (index - 4 >= Size * 2)
                            break;
                    }
                    if (OpcDataType.OKKSetting >= StartFrom)
                    {
                        //Массив с данными ОПК ОКК
                        FillData(data, index, m_Terminal.MemMapManager.OPCServerInOutZaUstSize * 2, ref InOutProtSettingOpcData);
                        index += m_Terminal.MemMapManager.OPCServerInOutZaUstSize * 2;
                        if (index - 4 >= Size * 2)
                            break;
                    }

                    break;
            }
            // Raised after every callback to this reader, even for an unknown client ID.
            OnDataRead(EventArgs.Empty);
        }

        public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            switch (clientid)
            {
                case OpcServerDataClientID://reading events from OpcServerData
                    // A failed read is only logged; unlike Handle, this does not raise
                    // DataReadHandler.
                    DebugManager.AppendDebugMessageWithLevel(Melrevio.ARMLib.Properties.Resources.OpcDataReader_HandleError_Msg, DebugLevel.MeasuresMessage);
                    break;
            }
        }
        #endregion

        #region Protected members

        private void OnDataRead(EventArgs e)
        {
            var eh = DataReadHandler;
            if (eh != null)
            {
                eh(this, e);
            }
        }

        #endregion
        #region Public members
        /// <summary>
        /// Регистрация нового считываемого параметра, с последующей регистрации события. 
        /// </summary>
        /// <param name="subscriber">Подписчик</param>
        /// <param name="opcDataType">Тип данных, необходимых ему</param>
        /// <param name="handler">Обработчик, вызываемый при появлении новых данных</param>
        public void AddRead(object subscriber, OpcDataType opcDataType, EventHandler handler)
        {
            // Only a flag not yet in OpcType widens the range and restarts the subscription; a
            // repeated request just attaches the handler. Adding the same subscriber twice creates
            // two records and attaches its handler twice.
            if ((opcDataType & ~OpcType) != 0)
            {
                OpcType |= opcDataType;
                Stop();
                ReInitMemoryReader();
                Run();
            }
            DataReadHandler += handler;
            RegisteredSubscribers.Add(new SubscriberInfo(subscriber, opcDataType, handler));
        }
        /// <summary>
        /// Удаление подписки, вызываемой при появления новых данных.
        /// Если среди всех считываемых параметров больше нет требующих параметра, 
        /// указанного в этой подписке, то и этот параметр больше не считывается.
        /// </summary>
        /// <param name="subscriber"></param>
        public void RemoveRead(object subscriber)
        {
            // Only the first record that matches by Equals is removed, so a subscriber added twice
            // needs two calls.
            var sub = RegisteredSubscribers.FirstOrDefault(s => s.Subscriber.Equals(subscriber));
            if (sub != null)
            {
                DataReadHandler -= sub.Delegate;
                RegisteredSubscribers.Remove(sub);
                // Only the bits that no remaining subscriber asks for are cleared; when none
                // remain, reading stops and is not restarted.
                var stillNeeded = RegisteredSubscribers.Aggregate(OpcDataType.None, (acc, s) => acc | s.OpcType);
                if ((sub.OpcType & ~stillNeeded) != 0)
                {
                    OpcType &= ~(sub.OpcType & ~stillNeeded);
                    Stop();
                    if (RegisteredSubscribers.Any())
                    {
                        ReInitMemoryReader();
                        Run();
                    }
                }
            }
        }
        private void ReInitMemoryReader()
        {
            StartFrom = OpcDataType.None;
            // The bit positions scanned are bounded by the number of enum names minus two.
            // Example: with bits 1 and 2 set, StartFrom is 1<<1 and EndTo is 1<<2, Offset is the
            // date/time size plus OpcDataSizes[0], and Size is OpcDataSizes[1] plus
            // OpcDataSizes[2].
            int typesLen = Enum.GetNames(typeof(OpcDataType)).Length-2;
            for (int i = 0; i < typesLen; i++)
                if ((ushort)((1 << i) & (int)OpcType) > 0)
                {
                    StartFrom = (OpcDataType)(1 << i);
                    break;
                }
            EndTo = OpcDataType.None;
            for (int i = typesLen; i >=0; i--)
            {
                if ((ushort)((1 << i) & (int)OpcType) > 0)
                {
                    EndTo = (OpcDataType)(1 << i);
                    break;
                }
            }
            // With no flag found, Size becomes 0 so Run registers nothing; Offset keeps its old
            // value.
            if (StartFrom == OpcDataType.None)//ни одно поле данных ОПК не запрашивается
                Size = 0;
            else
            {
                // Offset skips the date/time section and every section below StartFrom. Size spans
                // every section from StartFrom to EndTo, including unrequested ones in between,
                // since the read is one contiguous range.
                int offset = m_Terminal.MemMapManager.OPCServerDateTimeBlockSize;//Дата, время
                int iteratorS = 0;
                while ((1 << iteratorS) != (int)StartFrom) iteratorS++;

                for (int it = 0; it < iteratorS; it++)
                    offset += OpcDataSizes[it];

                int size = 0;
                int iteratorE = 0;
                while ((1 << iteratorE) != (int)EndTo) iteratorE++;

                for (int it = iteratorS; it <= iteratorE; it++)
                    size += OpcDataSizes[it];

                Offset = offset;
                Size = size;
            }
        }
        public void Run()
        {
            // Size 0 means no data type is requested, so no read is registered.
            if (Size > 0)
                Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlock.Address + Offset, Size, Terminal.TerminalMeasuresPeriod), this, OpcServerDataClientID);
        }
        public void Stop()
        {
            Terminal.MemoryReader.ExplicitRemove(this);
        }
        private void FillData(List<byte> data, int index, int count, ref byte[] destination)
        {
            // The array is created on first use with count bytes and reused afterwards.
            // List.CopyTo throws ArgumentException if data holds fewer than index+count bytes or
            // the array is shorter than count.
            if (destination == null)
                destination = new byte[count];

            data.CopyTo(index, destination, 0, count);
        }
        public bool IsSubscriberRegistered(object subscriber)
        {
            return (RegisteredSubscribers.Any(s => s.Subscriber.Equals(subscriber)));
        }
        #endregion
    }
}
