/*
 * Keeps a registrar's discrete-signal events both in memory and in a binary file. The file is a
 * fixed header followed by a ring of 14-byte event records. The header holds the read counter at
 * offset 0 and the next write slot at 4. It holds the group count and 16-bit group sizes from 8,
 * and the oldest-slice length and bytes from 32. The RegistratorParser constructor loads the
 * slice, then derives the event count from the file length, then reads the header and events; this
 * order matters because the header size depends on the slice length. When the in-memory list
 * overflows, the dropped event's value is folded into the oldest-slice bitmap, which is written
 * straight back to the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Melrevio.Registrator.TermainalRegistratorReader;
using NLog;
using Melrevio.ARMLib.Properties;

namespace Melrevio.ARMLib.Registrator.RegParser
{
    /// <summary>
    /// Fixed 18-byte command layout with explicit offsets, so marshalling it yields exactly this
    /// byte sequence; Init zeroes every field.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public struct RegCommand
    {
        /// <summary>
        /// Total size in bytes: the last field sits at offset 16 and takes 2 bytes.
        /// </summary>
        public const int length = 18;

        [FieldOffset(00)]
        public byte term_addr;
        [FieldOffset(01)]
        public byte command;

        [FieldOffset(02)]
        public ushort reg_global_pointer;
        [FieldOffset(04)]
        public ushort reg_begin_addr;
        [FieldOffset(06)]
        public ushort new_slice_count_addr;
        [FieldOffset(08)]
        public uint slice_pos;
        [FieldOffset(12)]
        public ushort get_all_slices;
        [FieldOffset(14)]
        public ushort reg_info;
        [FieldOffset(16)]
        public ushort reg_info_size;

        public void Init()
        {
            term_addr = 0x00;
            //Второй байт содержит команду прибору
            command = 0x00;
            reg_global_pointer = 0x00;
            reg_begin_addr = 0x00;
            new_slice_count_addr = 0x00;
            slice_pos = 0x00;
            get_all_slices = 0x00;
            reg_info = 0x00;
            reg_info_size = 0x00;
        }
    }

    /// <summary>
    /// Wider variant of RegCommand with 32-bit pointers and an extra maxSliceSize field at offset
    /// 26; its 28 bytes end right after that field.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public struct RegCommand3001
    {
        public const int length = 28;

        [FieldOffset(00)]
        public byte term_addr;
        [FieldOffset(01)]
        public byte command;

        [FieldOffset(02)]
        public int reg_global_pointer;
        [FieldOffset(06)]
        public int reg_begin_addr;
        [FieldOffset(10)]
        public int new_slice_count_addr;
        [FieldOffset(14)]
        public uint slice_pos;
        [FieldOffset(18)]
        public ushort get_all_slices;
        [FieldOffset(20)]
        public int reg_info;
        [FieldOffset(24)]
        public ushort reg_info_size;
        [FieldOffset(26)]
        public ushort maxSliceSize;
        public void Init()
        {
            term_addr = 0x00;
            //Второй байт содержит команду прибору
            command = 0x00;
            reg_global_pointer = 0x00;
            reg_begin_addr = 0x00;
            new_slice_count_addr = 0x00;
            slice_pos = 0x00;
            get_all_slices = 0x00;
            reg_info = 0x00;
            reg_info_size = 0x00;
            maxSliceSize = 0x00;
        }
    }

    /// <summary>
    /// One 14-byte event record as stored in the registrar file: three packed date words,
    /// milliseconds, group, offset within the group and value.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public struct RegEventStruct
    {
        /// <summary>
        /// Record size; SetEventData rejects shorter buffers and reads only this many bytes.
        /// </summary>
        public static int RegEventSize = 14;
        [FieldOffset(00)]
        public ushort us_secmin;
        [FieldOffset(02)]
        public ushort us_hourday;
        [FieldOffset(04)]
        public ushort us_monthyear;
        [FieldOffset(06)]
        public ushort thousand_sec;
        [FieldOffset(08)]
        public ushort group_no;
        [FieldOffset(10)]
        public ushort offset;
        [FieldOffset(12)]
        public ushort value;

        public void Init()
        {
            us_secmin = 0;
            us_hourday = 0;
            us_monthyear = 0;
            thousand_sec = 0;
            group_no = 0;
            offset = 0;
            value = 0;
        }
        /// <summary>
        /// Fills the fields from the first 14 bytes of data in BitConverter's machine byte order;
        /// extra bytes are ignored and fewer than 14 throw.
        /// </summary>
        public void SetEventData(byte[] data)
        {
            if (data.Length < RegEventSize) throw new Exception(Resources.RegEventStruct_SetEventData__Error);
            var buffer_ = data.ToArray();

            us_secmin = BitConverter.ToUInt16(buffer_, 0);
            us_hourday = BitConverter.ToUInt16(buffer_, 2);
            us_monthyear = BitConverter.ToUInt16(buffer_, 4);

            thousand_sec = BitConverter.ToUInt16(buffer_, 6);
            group_no = BitConverter.ToUInt16(buffer_, 8);
            offset = BitConverter.ToUInt16(buffer_, 10);
            value = BitConverter.ToUInt16(buffer_, 12);
        }
    }

    /// <summary>
    /// In-memory copy of the first two header words of the file; Init leaves reserve untouched.
    /// </summary>
    public struct RegHead
    {
        /// <summary>
        /// Ring slot, 0..MAX_MEM_EVENTS-1, where the next record is written; it is read from file
        /// offset 4.
        /// </summary>
        public int next_pos;
        // Количество считанных событий
        public Int32 readed_events_count;
        public byte[] reserve;

        public void Init()
        {
            readed_events_count = 0;
            next_pos = 0;
        }
    }

    /// <summary>
    /// Wraps a RegEventStruct and exposes its BCD-packed date bytes as decimal numbers; each date
    /// setter rewrites only its own byte of the shared word.
    /// </summary>
    public class TerminalRegEvent
    {
        public Registrator_3_0_x_x Owner;
        private RegEventStruct RegEvent;
        public List<List<byte>> Slices;//список отрезков для каждой группы

        /// <summary>
        /// Builds the timestamp with Year as years after 2000 and Thousands as milliseconds.
        /// </summary>
        public DateTime Date
        {
            get
            {
                // Any out-of-range part, such as month 0 or Thousands 1000, is logged and yields
                // the default DateTime instead of throwing.
                try
                {
                    return new DateTime(2000 + Year, Month, Day, Hour, Minute, Second, Thousands);
                }
                catch (Exception e)
                {
                    Log.Info(Melrevio.Common.Properties.Resources.IncorrectEventFormat + " " + e.Message);
                    return new DateTime();
                }
            }
        }

        private static readonly Logger Log = LogManager.GetLogger("Melrevio.ARM");
        /// <summary>
        /// Record size used for file offsets; equals RegEventStruct.RegEventSize.
        /// </summary>
        public static int EventSize = 14;

        /// <summary>
        /// Owner stays null with this constructor.
        /// </summary>
        public TerminalRegEvent(RegEventStruct event_)
        {
            RegEvent = event_;
        }

        /// <summary>
        /// Values are decimal and each setter encodes them as BCD, so only 0..99 fit the byte
        /// fields as two digits.
        /// </summary>
        public TerminalRegEvent(byte sec, byte min, byte hour, byte day, byte month, byte year, ushort thousands, ushort groupno, ushort offset, ushort value, Registrator_3_0_x_x owner)
        {
            Second = sec;
            Minute = min;
            Hour = hour;
            Day = day;
            Month = month;
            Year = year;
            Thousands = thousands;
            GroupNo = groupno;
            Offset = offset;
            Year = year;
            Value = value;

            Owner = owner;
        }

        /// <summary>
        /// The low byte of us_secmin holds seconds as BCD: 0x45 decodes as 4*10+5 = 45. The setter
        /// turns 37 into 0x37 and keeps the high byte, which holds the minutes.
        /// </summary>
        public byte Second
        {
            get
            {
                var val = (byte)(RegEvent.us_secmin & 0xFF);
                return (byte)(((val & 0xF0) >> 4) * 10 + (val & 0x0F));
            }
            set { RegEvent.us_secmin = (ushort)((RegEvent.us_secmin & 0xFF00) | ((value / 10 << 4) | (value % 10))); }
        }

        /// <summary>
        /// High byte of us_secmin, decoded and encoded the same way as Second.
        /// </summary>
        public byte Minute
        {
            get
            {
                var val = (byte)((RegEvent.us_secmin & 0xFF00) >> 8);
                return (byte)(((val & 0xF0) >> 4) * 10 + (val & 0x0F));
            }
            set
            {
                RegEvent.us_secmin = (ushort)((RegEvent.us_secmin & 0xFF) | ((value / 10 << 4) | (value % 10)) << 8);
            }
        }

        /// <summary>
        /// Low byte of us_hourday; Day uses the high byte of the same word.
        /// </summary>
        public byte Hour
        {
            get
            {

                var val = (byte)(RegEvent.us_hourday & 0xFF);
                return (byte)(((val & 0xF0) >> 4) * 10 + (val & 0x0F));
            }
            set
            {
                RegEvent.us_hourday = (ushort)((RegEvent.us_hourday & 0xFF00) | ((value / 10 << 4) | (value % 10)));
            }

        }

        public byte Day
        {
            get
            {
                var val = (byte)((RegEvent.us_hourday & 0xFF00) >> 8);
                return (byte)(((val & 0xF0) >> 4) * 10 + (val & 0x0F));
            }
            set
            {
                RegEvent.us_hourday = (ushort)((RegEvent.us_hourday & 0xFF) | ((value / 10 << 4) | (value % 10)) << 8);
            }
        }

        /// <summary>
        /// Low byte of us_monthyear; Year is the high byte and counts years from 2000 in Date.
        /// </summary>
        public byte Month
        {
            get
            {
                var val = (byte)(RegEvent.us_monthyear & 0xFF);
                return (byte)(((val & 0xF0) >> 4) * 10 + (val & 0x0F));
            }
            set
            {
                RegEvent.us_monthyear = (ushort)((RegEvent.us_monthyear & 0xFF00) | ((value / 10 << 4) | (value % 10)));
            }
        }

        public byte Year
        {
            get
            {
                var val = (byte)((RegEvent.us_monthyear & 0xFF00) >> 8);
                return (byte)(((val & 0xF0) >> 4) * 10 + (val & 0x0F));
            }
            set
            {
                RegEvent.us_monthyear = (ushort)((RegEvent.us_monthyear & 0xFF) | ((value / 10 << 4) | (value % 10)) << 8);
            }
        }

        /// <summary>
        /// Milliseconds within the second, stored as a plain binary word, not as BCD.
        /// </summary>
        public ushort Thousands
        {
            get { return RegEvent.thousand_sec; }
            set { RegEvent.thousand_sec = value; }
        }

        /// <summary>
        /// GetEventGroupBaseIndex treats group 1 as the first group.
        /// </summary>
        public ushort GroupNo
        {
            get { return RegEvent.group_no; }
            set { RegEvent.group_no = value; }
        }

        /// <summary>
        /// Signal index within the group; it is added to the group base to locate a bit in the
        /// oldest slice.
        /// </summary>
        public ushort Offset
        {
            get { return RegEvent.offset; }
            set { RegEvent.offset = value; }
        }

        /// <summary>
        /// When the event is dropped from memory, a non-zero value sets that signal's bit in the
        /// oldest slice and zero clears it.
        /// </summary>
        public ushort Value
        {
            get { return RegEvent.value; }
            set { RegEvent.value = value; }
        }

        /// <summary>
        /// Returns a copy of the struct, since RegEventStruct is a value type.
        /// </summary>
        public RegEventStruct Event
        {
            get { return RegEvent; }
        }

        /// <summary>
        /// Serialises the record back into 14 bytes in the same field order SetEventData reads, so
        /// a written record reloads unchanged.
        /// </summary>
        public List<byte> getEventVctor()
        {
            var res = new List<byte>();
            res.AddRange(BitConverter.GetBytes(RegEvent.us_secmin));
            res.AddRange(BitConverter.GetBytes(RegEvent.us_hourday));
            res.AddRange(BitConverter.GetBytes(RegEvent.us_monthyear));
            res.AddRange(BitConverter.GetBytes(RegEvent.thousand_sec));
            res.AddRange(BitConverter.GetBytes(RegEvent.group_no));
            res.AddRange(BitConverter.GetBytes(RegEvent.offset));
            res.AddRange(BitConverter.GetBytes(RegEvent.value));
            return res;
        }
    }

    /// <summary>
    /// List wrapper whose indexer and RemoveAt tolerate out-of-range indexes instead of throwing.
    /// </summary>
    public class RegEventList : IEnumerable<TerminalRegEvent>
    {
        #region IEnumerable<TerminalRegEvent> Members
        private readonly List<TerminalRegEvent> regEventList;

        public RegEventList()
        {
            regEventList = new List<TerminalRegEvent>();
        }

        public TerminalRegEvent this[int index]
        {
            // Returns null for an index outside 0..Count-1.
            get { return (regEventList.Count > index && index >= 0) ? regEventList[index] : null; }
        }

        public int Count
        {
            get { return regEventList.Count; }
        }

        public void Add(TerminalRegEvent regevent)
        {
            regEventList.Add(regevent);
        }

        /// <summary>
        /// Parses the first 14 bytes of data into a new event; SetEventData throws if data is
        /// shorter.
        /// </summary>
        public void Add(byte[] data, int len)
        {
            RegEventStruct regstruct = new RegEventStruct();
            regstruct.Init();
            regstruct.SetEventData(data);
            TerminalRegEvent regEvent = new TerminalRegEvent(regstruct);
            regEventList.Add(regEvent);
        }

        public void AddRange(List<TerminalRegEvent> regevents)
        {
            regEventList.AddRange(regevents.ToArray());
        }

        /// <summary>
        /// Returns 1 when an element was removed and 0 for an out-of-range index.
        /// </summary>
        public int RemoveAt(int index)
        {
            if (regEventList.Count > index && index >= 0)
            {
                regEventList.RemoveAt(index);
                return 1;
            }
            return 0;
        }

        public void Clear()
        {
            regEventList.Clear();
        }

        public IEnumerator<TerminalRegEvent> GetEnumerator()
        {
            return regEventList.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return regEventList.GetEnumerator();
        }
        #endregion
    }

    /// <summary>
    /// Every member that touches the registrar file opens and closes its own FileStream, so no
    /// handle is held between calls.
    /// </summary>
    public class RegistratorParser
    {
        private static readonly Logger Log = LogManager.GetLogger("Melrevio.ARM");
        /// <summary>
        /// Capacity of both the event ring in the file and the in-memory list; ring positions wrap
        /// modulo this value.
        /// </summary>
        public const int MAX_MEM_EVENTS = 85000;
        // индексы в массиве для KEvent
        public const byte REG_BEGIN_ADDR_INDEX = 0x00;
        public const byte NEW_SLICE_COUNT_ADDR_INDEX = 0x02;
        public const byte SLICE_FROM_INDEX = 0x04;
        public const byte REG_GLOBAL_POINTER_INDEX = 0x08;
        public const byte CLEAR_GLOBAL_POINTER_INDEX = 10;
        public const byte REG_INFO_INDEX = 12;
        public const byte REG_INFO_SIZE_INDEX = 14;
        /// <summary>
        /// Length of the read counter at file offset 0.
        /// </summary>
        private const int CONST_USER_COUNTER_LEN = 4;
        private const int CONST_GROUP_SIZE_POS = 8;                                                 // смещение размера группы регистратора
        private const int CONST_GROUPS_POS = CONST_GROUP_SIZE_POS + 4;                              // смещение групп в файле регистратора
        private const int CONST_SLICE_SIZE_POS = 32;                                                // смещение размера старейшего отрезка
        private const int CONST_OLDEST_SLICE_POS = CONST_SLICE_SIZE_POS + 4;                        // смещение старейшего отрезка

        /// <summary>
        /// Minimum header size; event records start right after the header.
        /// </summary>
        private const int default_header_size = 256;

        public RegEventList EventList;
        public RegHead Header;
        public int NewEventsCountAddr;
        public int RegAddr;
        public int RegInfoAddr;
        public int RegInfoSize;
        public int EventSize;

        /// <summary>
        /// Bitmap of signal states, one bit per signal, mirrored in the file at
        /// CONST_OLDEST_SLICE_POS.
        /// </summary>
        private List<byte> oldestslice;
        private readonly string _reg_file;


        /// <summary>
        /// Zero keeps the header at its default size whatever the slice length.
        /// </summary>
        protected int MaxSliceSize { get; private set; }
        public int CONST_HEADER_SIZE
        {
            // если общий размер среза > 256 (256 - min), то общий размер заголовка равен сумме размера среза 
            // и смещения позиции старейшего среза
            get
            {
                // With MaxSliceSize 300 and a 300-byte slice the header is 36 + 300 = 336 bytes;
                // with a 100-byte slice, 100 + 36 <= 256, so it stays 256. Because this depends on
                // Slice_size, the slice must be loaded before any event offset is computed.
                if (Slice_size + CONST_OLDEST_SLICE_POS <= default_header_size || MaxSliceSize == 0)
                    return default_header_size;
                return CONST_OLDEST_SLICE_POS + MaxSliceSize;
            }
        }
        public int CURRENT_MAXSLICE_SIZE
        {
            // размер макс. среза можно вычислить как общий размер заголовка - смещение старейшего среза
            get
            {
                // For the default 256-byte header this gives 220.
                return CONST_HEADER_SIZE - CONST_OLDEST_SLICE_POS;
            }
        }

        public string Version { get; set; }
        public int CountEventsInFile { get; set; }
        public int Slice_size { get; set; } // размер среза
        public int Maxevents { get; set; }
        // Размер считанного пакета
        public int Bufcount { get; set; }

        public int Readedevents
        {
            // Количество считанных событий
            get { return Header.readed_events_count; }
            // Writes the new count straight to file offset 0 as a 32-bit value; the file must
            // already exist.
            set
            {
                Header.readed_events_count = value;

                using (var fs = new FileStream(_reg_file, FileMode.Open))
                {
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.Write(BitConverter.GetBytes(value), 0, 4);
                }
            }
        }

        public string RegFileName { get { return _reg_file; } }
        /// <summary>
        /// Sizes of the signal groups in order, read from and written to the header at
        /// CONST_GROUP_SIZE_POS.
        /// </summary>
        private List<Int32> _groupSizes = new List<Int32>();

        public RegistratorParser(string fileName, Int32 maxSliceSize = 0)
        {
            MaxSliceSize = maxSliceSize;

            _reg_file = fileName;
            Slice_size = 0;
            oldestslice = null;

            EventList = new RegEventList();
            EventSize = TerminalRegEvent.EventSize;

            // A missing or empty file is created with a zeroed header and nothing else is loaded.
            if (initRegFile())
            {
                // Must run before setCurrentPos, because it sets Slice_size, which can change
                // CONST_HEADER_SIZE and so the event count derived from the file length.
                LoadOldestSlice();
                setCurrentPos();
                ReadHeader();

                // Below capacity, next_pos is raised to at least the record count so new records
                // go after the existing ones: 120 records with a stored next_pos of 0 give 120.
                if (CountEventsInFile < MAX_MEM_EVENTS)
                    if (Header.next_pos < CountEventsInFile) Header.next_pos = CountEventsInFile;

                // LoadEvents reads CountEventsInFile records ending just before next_pos, so both
                // values must be set first.
                LoadEvents();
                LoadGroupsCountAndSize();
            }
        }

        /// <summary>
        /// Truncates the file to a zeroed header sized from the new limits, then resets the
        /// in-memory header, slice and event list. Group sizes in memory are kept even though the
        /// file's are zeroed.
        /// </summary>
        public void ReInitRegFile(int maxSliceSize = 0, int sliceSize = 0)
        {
            MaxSliceSize = maxSliceSize;
            Slice_size = sliceSize;

            using (var fs = new FileStream(_reg_file, FileMode.Create))
            {
                fs.Seek(0, SeekOrigin.Begin);
                fs.Write(new byte[CONST_HEADER_SIZE], 0, CONST_HEADER_SIZE);
            }

            Header.Init();
            oldestslice = new List<byte>();
            if (EventList != null) EventList.Clear();
        }

        /// <summary>
        /// Returns true if the file already has content. Otherwise it creates or fills the file
        /// with a zeroed header and returns false, telling the constructor there is nothing to
        /// load.
        /// </summary>
        bool initRegFile()
        {
            using (var fs = new FileStream(_reg_file, FileMode.Append, FileAccess.Write))
            {
                if (fs.Length > 0) return true;
                fs.Seek(0, SeekOrigin.Begin);
                fs.Write(new byte[CONST_HEADER_SIZE], 0, CONST_HEADER_SIZE);
            }
            return false;
        }

        void setCurrentPos()
        {
            using (var fs = new FileStream(_reg_file, FileMode.Open, FileAccess.Read))
            {
                fs.Seek(0, SeekOrigin.End);
                // Counts whole records after the header: a 256-byte header and a 1656-byte file
                // give (1656-256)/14 = 100.
                CountEventsInFile = (Int32)(fs.Length - CONST_HEADER_SIZE) / TerminalRegEvent.EventSize;
            }
        }

        /// <summary>
        /// Writes the last n in-memory events into the ring starting at next_pos, capping n at the
        /// list size. next_pos advances only in memory, so setNextPos is needed to store it. Any
        /// failure is rethrown as InvalidOperationException carrying the original message and stack
        /// trace.
        /// </summary>
        public int SaveToFileNLastEvents(string fileName, Int32 n)
        {
            try
            {
                using (var fs = new FileStream(_reg_file, FileMode.Open, FileAccess.ReadWrite))
                {

                    if (n > EventList.Count)
                        n = EventList.Count;

                    for (var i = EventList.Count - n; i < EventList.Count; i++)
                    {
                        // Seeks for every record because the slot can wrap back to the first one
                        // after the header.
                        fs.Seek(CONST_HEADER_SIZE + TerminalRegEvent.EventSize * Header.next_pos, SeekOrigin.Begin);
                        fs.Write(EventList[i].getEventVctor().ToArray(), 0, EventSize);
                        Header.next_pos = (Header.next_pos + 1) % MAX_MEM_EVENTS;
                        // Hook called after every slot advance; it does nothing here and derived
                        // classes can override it.
                        CheckHeader();
                    }
                }
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(Resources.RegistratorParser_SaveToFileNLastEvents_Error + Environment.NewLine + e.Message + Environment.NewLine + e.StackTrace);
            }
            return 0;
        }

        public void AddEvent(TerminalRegEvent new_event)
        {
            EventList.Add(new_event);
            OnAdded();
        }

        /// <summary>
        /// Copies len bytes starting at from into a new buffer before parsing. A len below 14 makes
        /// the parse throw, and from + len beyond data throws IndexOutOfRangeException.
        /// </summary>
        public void AddEvent(byte[] data, int len, int from)
        {
            byte[] tmpdata = new byte[len];
            for (int i = from + len, tmp = from; tmp < i; tmp++) tmpdata[tmp - from] = data[tmp];
            EventList.Add(tmpdata, len);
            OnAdded();
        }

        /// <summary>
        /// Counts the new event. Once memory holds more than MAX_MEM_EVENTS, it applies the oldest
        /// event's value to the oldest-slice bitmap, rewrites that bitmap in the file and drops the
        /// event.
        /// </summary>
        void OnAdded()
        {
            CountEventsInFile = CountEventsInFile + 1;
            if (EventList.Count > MAX_MEM_EVENTS)
            {
                var ev = EventList[0];
                // The group base is shifted by 4 before the offset is added: with earlier groups
                // summing to 3 and offset 5, the bit index is 3*16+5 = 53, which is byte 6, bit 5.
                int index = (GetEventGroupBaseIndex(ev.GroupNo) << 4) + ev.Offset;
                int byte_index = index / 8;
                // oldestslice must already be long enough to cover byte_index, or the indexer
                // throws.
                if (ev.Value > 0) oldestslice[byte_index] = (byte)(oldestslice[byte_index] | (1 << (index % 8)));
                else
                    oldestslice[byte_index] = (byte)(oldestslice[byte_index] & (~(1 << (index % 8))));
                SetOldestSlice(oldestslice, oldestslice.Count);
                EventList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Returns the events after the first one that matches ev by Date, group and offset. If ev
        /// is null or nothing matches, ind stays -1 and the whole list is returned. Events whose
        /// Date fails to build all compare as the default DateTime.
        /// </summary>
        public RegEventList GetEventsFromEvent(TerminalRegEvent ev)
        {
            RegEventList newEList = new RegEventList();
            var ind = -1;
            if (ev != null)
            {
                var e = EventList.FirstOrDefault(ent => (ev.Date == ent.Date && ev.GroupNo == ent.GroupNo && ev.Offset == ent.Offset));
                if (e != null) ind = EventList.ToList().IndexOf(e);
            }
            if (EventList.Count > (ind + 1)) newEList.AddRange(EventList.Skip(ind + 1).ToList());
            return newEList;
        }
        /// <summary>
        /// Reads the n records that end just before next_pos, walking the ring forwards.
        /// </summary>
        RegEventList GetEventsFromFile(int n)
        {
            RegEventList List = new RegEventList();

            try
            {

                using (var fs = new FileStream(_reg_file, FileMode.Open, FileAccess.Read))
                {
                    var fileEventCount = (int)(fs.Length - CONST_HEADER_SIZE) / TerminalRegEvent.EventSize;
                    // This exception is caught below, so asking for more records than the file
                    // holds logs it and returns an empty list.
                    if (n > fileEventCount) throw new ArgumentException(Resources.RegistratorParser_GetEventsFromFile_Error);
                    int start;
                    // Wrap case: with next_pos 10 and n 30, the first record is slot 85000 - 20 =
                    // 84980.
                    if (Header.next_pos < n)
                    {
                        start = MAX_MEM_EVENTS - (n - Header.next_pos);
                    }
                    else
                        start = Header.next_pos - n;
                    fs.Seek(CONST_HEADER_SIZE + start * EventSize, SeekOrigin.Begin);

                    //чтение событий заданного количества из регистратора
                    var buf = new byte[64];
                    for (var i = 0; i < n; i++)
                    {
                        // A short read means the file ends early; the records gathered so far are
                        // discarded and an empty list is returned.
                        int r = fs.Read(buf, 0, EventSize);
                        if (r < EventSize)
                        {
                            Log.Info(Resources.RegistratorParser_GetEventsFromFile_Error1);
                            return new RegEventList();
                        }

                        //добавляем событие в список событий
                        List.Add(buf, EventSize);
                        // After slot MAX_MEM_EVENTS - 1 the position returns to slot 0, right
                        // after the header.
                        start = (start + 1) % MAX_MEM_EVENTS;
                        if (start == 0) fs.Seek(CONST_HEADER_SIZE, SeekOrigin.Begin);
                    }
                }
            }
            catch (Exception ex)
            {
                // Other failures are logged and the records read so far are returned.
                Log.Info(Resources.RegistratorParser_GetEventsFromFile_Error2, ex.Message, ex.StackTrace);
            }
            return List;
        }

        /// <summary>
        /// Reads the 32-bit counter at offset 0 into the header and returns it, or returns -1
        /// without touching the header when the file is shorter than 4 bytes.
        /// </summary>
        public Int32 GetUserCounter()
        {
            var result = -1;

            using (var fs = new FileStream(_reg_file, FileMode.Open, FileAccess.Read))
            {
                if (fs.Length >= 4)
                {
                    // проверка на существование счетчика в файле регистратора
                    fs.Seek(0, SeekOrigin.Begin);
                    byte[] usercounterarray = new byte[CONST_USER_COUNTER_LEN];
                    fs.Read(usercounterarray, 0, CONST_USER_COUNTER_LEN);
                    result = BitConverter.ToInt32(usercounterarray, 0);

                    Header.readed_events_count = result;
                }
            }
            return result;
        }

        public virtual void CheckHeader() { }

        /// <summary>
        /// Loads the counter from offset 0 and next_pos from offset 4; a file under 4 bytes leaves
        /// the header unchanged.
        /// </summary>
        void ReadHeader()
        {
            using (var fs = new FileStream(_reg_file, FileMode.Open, FileAccess.Read))
            {
                if (fs.Length < 4) return;
                fs.Seek(0, SeekOrigin.Begin);
                var usercounterarray = new byte[4];
                fs.Read(usercounterarray, 0, 4);
                var val = BitConverter.ToInt32(usercounterarray, 0);
                Header.readed_events_count = val;
                fs.Read(usercounterarray, 0, 4);
                val = BitConverter.ToInt32(usercounterarray, 0);
                Header.next_pos = val;
            }
        }

        /// <summary>
        /// Sets next_pos in memory and writes it at offset 4; any failure is reported as
        /// InvalidOperationException without the inner exception.
        /// </summary>
        public void setNextPos(Int32 nextpos)
        {
            try
            {
                Header.next_pos = nextpos;
                using (var fs = new FileStream(_reg_file, FileMode.Open, FileAccess.ReadWrite))
                {
                    fs.Seek(4, SeekOrigin.Begin);
                    fs.Write(BitConverter.GetBytes(Header.next_pos), 0, 4);
                }
            }
            catch (Exception)
            {
                throw new InvalidOperationException(Resources.RegistratorParser_setNextPos_Error);
            }
        }

        void LoadEvents()
        {
            // Clearing first also empties the old list for anyone still holding a reference to it.
            if (EventList != null) EventList.Clear();
            EventList = GetEventsFromFile(CountEventsInFile);
        }

        /// <summary>
        /// Stores the slice in memory and writes size bytes of it at offset 36, after its length at
        /// offset 32. size must not exceed slice.Count, or Write throws.
        /// </summary>
        public void SetOldestSlice(List<byte> slice, Int32 size)
        {
            oldestslice = slice;
            Slice_size = size;
            using (var fs = new FileStream(_reg_file, FileMode.Open, FileAccess.Write))
            {
                fs.Seek(CONST_SLICE_SIZE_POS, SeekOrigin.Begin);
                fs.Write(BitConverter.GetBytes(Slice_size), 0, 4);

                var c = Slice_size;
                fs.Seek(CONST_OLDEST_SLICE_POS, SeekOrigin.Begin);
                fs.Write(slice.ToArray(), 0, c);
            }
        }

        // cчитывает массив дискретных сигналов
        void LoadOldestSlice()
        {
            if (oldestslice == null) oldestslice = new List<byte>();
            oldestslice.Clear();
            // Slice_size is reset before reading; a zero length word leaves the slice empty.
            Slice_size = 0;
            using (var fs = new FileStream(_reg_file, FileMode.Open, FileAccess.ReadWrite))
            {
                fs.Seek(CONST_SLICE_SIZE_POS, SeekOrigin.Begin);
                var b = new byte[4];
                fs.Read(b, 0, 4);
                Slice_size = BitConverter.ToInt32(b, 0);
                if (Slice_size == 0) return;

                fs.Seek(CONST_OLDEST_SLICE_POS, SeekOrigin.Begin);
                b = new byte[Slice_size];
                fs.Read(b, 0, Slice_size);
                oldestslice.AddRange(b);
            }
        }

        void LoadGroupsCountAndSize()
        {
            using (var fs = new FileStream(_reg_file, FileMode.Open, FileAccess.Read))
            {
                // The group count is a 32-bit word at offset 8, followed by one 16-bit size per
                // group.
                fs.Seek(CONST_GROUP_SIZE_POS, SeekOrigin.Begin);
                var b = new byte[4];
                fs.Read(b, 0, 4);

                _groupSizes.Clear();

                var groupCount = BitConverter.ToInt32(b, 0);

                for (var i = 0; i < groupCount; i++)
                {
                    fs.Read(b, 0, 2);
                    var iGroup = BitConverter.ToUInt16(b, 0);
                    _groupSizes.Add(iGroup);
                }
            }
        }

        /// <summary>
        /// Returns the live list, so a caller's changes alter the bitmap that OnAdded updates.
        /// </summary>
        public List<byte> getOldestSlice()
        {
            return oldestslice;
        }

        public List<int> GroupSizes
        {
            get { return _groupSizes; }
            // Writes the count and each size, truncated to 16 bits, to the header; null is stored
            // in memory without touching the file.
            set
            {
                _groupSizes = value;
                if (_groupSizes != null)
                {
                    using (var fs = new FileStream(_reg_file, FileMode.Open, FileAccess.Write))
                    {
                        fs.Seek(CONST_GROUP_SIZE_POS, SeekOrigin.Begin);
                        fs.Write(BitConverter.GetBytes(_groupSizes.Count), 0, 4);

                        foreach (var iGroup in _groupSizes)
                        {
                            var smGroup = (ushort)iGroup;
                            fs.Write(BitConverter.GetBytes(smGroup), 0, 2);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Sums the sizes of the groups before groupNo: sizes [3, 5, 2] give 0 for group 1 and 8
        /// for group 3. Group 0 also gives 0, and a groupNo above the group count throws.
        /// </summary>
        private Int32 GetEventGroupBaseIndex(Int32 groupNo)
        {
            if (GroupSizes == null) return 0;
            if (groupNo > GroupSizes.Count) throw new IndexOutOfRangeException("groupNo");

            var baseIndex = 0;
            for (var i = 0; i < groupNo - 1; i++)
                baseIndex = baseIndex + GroupSizes[i];

            return baseIndex;
        }

    }
}
