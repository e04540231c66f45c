using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.Registrator.Properties;
using Melrevio.Registrator.TermainalRegistratorReader.RegistratorHeaders;

namespace Melrevio.Registrator.TermainalRegistratorReader
{
    /// <summary>
    ///     Читает файл регистратора терминала (версии 3.0.x.x): заголовок, события, имена битов групп
    ///     из конфигурации и срезы (одно изменение бита = один срез). Версии с журналами - в наследниках.
    /// </summary>
    public class Registrator_3_0_x_x
    {
        /// <summary>
        ///     A journal file starts with three UInt32: first-event pointer, last-event pointer, journal start.
        /// </summary>
        protected const int journalMinSizes = 12;

        public string FilePath;
        public RegistratorHeader_3_0_0_x Header;
        public List<RegistratorEvent> Events = new List<RegistratorEvent>();
        public List<RegGroup> Groups = new List<RegGroup>();
        public List<EventSlice> Slices = new List<EventSlice>();

        /// <summary>
        ///     Journal names by journal index (0-based), from the configuration's registrator parameters.
        /// </summary>
        public Dictionary<int, string> JournalsNames = new Dictionary<int, string>();

        protected CzgConfig2 _czgConfig;
        protected List<List<byte>> _startSlice;

        /// <summary>
        ///     Highest bit index met in the events of each group.
        /// </summary>
        protected List<long> _groupsMaxBitIndex = new List<long>();

        /// <summary>
        ///     Creates the reader that fits the version written in the file: with journals from 3.0.4.0 on.
        /// </summary>
        public static Registrator_3_0_x_x CreateRegistrator(string regFilePath)
        {
            if (!string.IsNullOrEmpty(regFilePath) && File.Exists(regFilePath))
            {
                using (var br = new BinaryReader(new FileStream(regFilePath, FileMode.Open, FileAccess.Read), Encoding.ASCII))
                {
                    RegistratorHeader_3_0_0_x header;
                    if (TryLoadSign(br, out header) && header.Version >= "3.0.4.0")
                        return new Registrator_3_0_4_0();
                }
            }
            return new Registrator_3_0_x_x();
        }

        /// <summary>
        ///     Считывает файл записей регистратора, загружая конфигурацию из файлов языка и конфигурации
        /// </summary>
        public virtual void Load(string regFilePath, string lzgPath, string czgPath, StringBuilder warnings = null,
            bool isPreloadCalcMeasuring = true)
        {
            var config = new CzgConfig2();
            config.Load(lzgPath, czgPath, isPreloadCalcMeasuring);
            Load(regFilePath, config, warnings);
        }

        /// <summary>
        ///     Считывает файл записей регистратора по готовой конфигурации
        /// </summary>
        public virtual void Load(string regFilePath, CzgConfig2 config, StringBuilder warnings = null)
        {
            LoadRegEvents(regFilePath);
            LoadBitNames(config);
            CorrectEventsTime();
            LoadSliceTypes();
            CreateSlices(warnings);
            LoadRegistratorJournalsNames();
        }

        /// <summary>
        ///     State of the signal after the slice: one-bit signals are On or Off, two-bit signals give
        ///     their value 0..3 as Intermediate, Off, On, Bad.
        /// </summary>
        public EventState GetState(EventSlice slice)
        {
            var group = (int) slice.GroupType < Groups.Count ? Groups[(int) slice.GroupType] : null;
            if (group != null && group.SliceTypes != null && slice.BitIndex < group.SliceTypes.Count &&
                group.SliceTypes[slice.BitIndex] == SliceType.TwoBits)
                return (EventState) (slice.Value & 3);
            return slice.Value > 0 ? EventState.On : EventState.Off;
        }

        /// <summary>
        ///     The file must hold at least the signature and a version text such as "3.0.2.4".
        /// </summary>
        protected void CheckRegistratorFileFormat(string regFilePath)
        {
            if (!File.Exists(regFilePath))
                throw new FileNotFoundException(string.Format(CultureInfo.CurrentCulture, Resources.RegFileNotFound,
                    Path.GetFileName(regFilePath)));
            using (var br = new BinaryReader(new FileStream(regFilePath, FileMode.Open, FileAccess.Read), Encoding.ASCII))
            {
                if (br.BaseStream.Length < RegistratorHeader_3_0_0_x.SSign)
                    throw new ArgumentException(Resources.WrongFormatSizeFileTooSmall);
                RegistratorHeader_3_0_0_x header;
                if (!TryLoadSign(br, out header))
                    throw new ArgumentException(Resources.WrongFormatIncorrectSignature);
            }
        }

        private static bool TryLoadSign(BinaryReader br, out RegistratorHeader_3_0_0_x header)
        {
            header = new RegistratorHeader_3_0_0_x();
            if (br.BaseStream.Length < RegistratorHeader_3_0_0_x.SSign) return false;
            try
            {
                header.LoadSign(br);
            }
            catch (FormatException)
            {
                return false;
            }
            return header.Version > RegistratorHeader_3_0_0_x.VERSION_DEFAULT;
        }

        /// <summary>
        ///     Picks the header layout by the version in the signature; the stream is left for LoadSign.
        /// </summary>
        protected RegistratorHeader_3_0_0_x CreateHeader(BinaryReader binaryReader)
        {
            var sign = new RegistratorHeader_3_0_0_x();
            sign.LoadSign(binaryReader);
            if (sign.Version >= "3.0.4.0")
                return new RegistratorHeader_3_0_4_0();
            if (sign.Version >= "3.0.2.6")
                return new RegistratorHeader_3_0_2_6();
            return new RegistratorHeader_3_0_0_x();
        }

        protected void SetGroupsCount(uint groupsCount)
        {
            _groupsMaxBitIndex = new List<long>(new long[groupsCount]);
        }

        /// <summary>
        ///     Event record layout of the file's version.
        /// </summary>
        protected virtual RegistratorEvent CreateEvent()
        {
            var version = Header.Version;
            if (version < "3.0.0.5") return new RegistratorEvent_3_0_0_x();
            if (version < "3.0.0.7") return new RegistratorEvent_3_0_0_5();
            if (version < "3.0.0.8") return new RegistratorEvent_3_0_0_7();
            if (version < "3.0.2.0") return new RegistratorEvent_3_0_0_8();
            if (version < "3.0.2.2") return new RegistratorEvent_3_0_2_0();
            if (version < "3.0.2.4") return new RegistratorEvent_3_0_2_2();
            return new RegistratorEvent_3_0_2_4();
        }

        /// <summary>
        ///     Reads the header and the events of the main file.
        /// </summary>
        protected virtual void LoadRegEvents(string regFilePath)
        {
            CheckRegistratorFileFormat(regFilePath);
            FilePath = regFilePath;
            using (var stream = new FileStream(regFilePath, FileMode.Open, FileAccess.Read))
            using (var br = new BinaryReader(stream, Encoding.ASCII))
            {
                Header = CreateHeader(br);
                Header.LoadSign(br);
                Header.Load(br);
                SetGroupsCount(Header.GroupsCount);
                LoadEvents(br, Header.EventsBeginning, Header.EventsBeginning, 0);
            }
        }

        /// <summary>
        ///     Reads a ring of records of Header.EventSize bytes that starts at eventsBeginning and runs
        ///     to the end of the file; the oldest record is at firstEvent, so it is read from there to
        ///     the end and then from eventsBeginning up to firstEvent. Records never written (all bytes
        ///     0 or 0xFF) are skipped.
        /// </summary>
        protected void LoadEvents(BinaryReader binaryReader, uint firstEvent, uint eventsBeginning, int journalIndex)
        {
            var length = binaryReader.BaseStream.Length;
            if (Header.EventSize == 0 || eventsBeginning >= length) return;
            if (firstEvent < eventsBeginning || firstEvent >= length) firstEvent = eventsBeginning;

            ReadEvents(binaryReader, firstEvent, length, journalIndex);
            ReadEvents(binaryReader, eventsBeginning, firstEvent, journalIndex);
        }

        private void ReadEvents(BinaryReader binaryReader, long from, long to, int journalIndex)
        {
            binaryReader.BaseStream.Seek(from, SeekOrigin.Begin);
            while (binaryReader.BaseStream.Position + Header.EventSize <= to)
            {
                var buff = binaryReader.ReadBytes((int) Header.EventSize);
                if (buff.All(b => b == 0) || buff.All(b => b == 0xFF)) continue;
                var regEvent = CreateEvent();
                regEvent.Load(buff);
                regEvent.JournalIndex = journalIndex;
                if ((int) regEvent.GroupType < _groupsMaxBitIndex.Count)
                {
                    var maxBit = ((long) regEvent.DWordOffset << 5) + 31;
                    if (maxBit > _groupsMaxBitIndex[(int) regEvent.GroupType])
                        _groupsMaxBitIndex[(int) regEvent.GroupType] = maxBit;
                }
                else
                    regEvent.IsValidData = false;
                Events.Add(regEvent);
            }
        }

        /// <summary>
        ///     Names the bits of each group from the configuration's registrator, widened to the bits
        ///     that the header and the events show.
        /// </summary>
        protected virtual void LoadBitNames(CzgConfig2 czgConfig)
        {
            _czgConfig = czgConfig;
            Groups.Clear();
            var registrator = czgConfig == null ? null : czgConfig.GetComponent<CZGRegistrator>();
            for (var i = 0; i < Header.GroupsCount; i++)
            {
                var configGroup = registrator != null && i < registrator.Count ? registrator[i] : null;
                var group = new RegGroup(configGroup != null ? configGroup.Name : ((EventGroupTypes) i).ToString()) {Number = i};
                if (configGroup != null)
                    group.AddBits(configGroup);
                var maxIndex = Math.Max((Header.GroupsSize[i] << 4) - 1, 0);
                if (i < _groupsMaxBitIndex.Count)
                    maxIndex = Math.Max(maxIndex, _groupsMaxBitIndex[i]);
                group.IncreaseSizeIfNeed(maxIndex);
                Groups.Add(group);
            }
        }

        /// <summary>
        ///     Journal times are UTC time stamps; they are shown in local time.
        /// </summary>
        protected virtual void CorrectEventsTime()
        {
            foreach (var regEvent in Events.OfType<RegistratorEvent_3_0_0_7>())
                if (regEvent.DspDateTime.Kind == DateTimeKind.Utc)
                    regEvent.DspDateTime = regEvent.DspDateTime.ToLocalTime();
        }

        /// <summary>
        ///     Double-point groups (two-bit outputs of the logic, network inputs) hold two bits per
        ///     signal; all others one.
        /// </summary>
        protected virtual void LoadSliceTypes()
        {
            foreach (var group in Groups)
            {
                var type = group.Number == (int) EventGroupTypes.CpLogicDbitOut ||
                           group.Number == (int) EventGroupTypes.GooseIn ||
                           group.Number == (int) EventGroupTypes.GooseInRaw
                    ? SliceType.TwoBits
                    : SliceType.OneBit;
                group.SliceTypes = Enumerable.Repeat(type, group.BitNames.Count).ToList();
            }
        }

        /// <summary>
        ///     One slice per changed bit of a packed event, one per unpacked event, sorted by time. A
        ///     slice outside the known groups and bits is dropped, or, when warnings are collected,
        ///     reported and kept.
        /// </summary>
        protected virtual void CreateSlices(StringBuilder warnings = null)
        {
            _startSlice = new List<List<byte>> {Header.CurrentSlice};
            Slices = new List<EventSlice>();
            for (var i = 0; i < Events.Count; i++)
            {
                var regEvent = Events[i];
                for (var j = 0; j < 32; j++)
                {
                    var k = 1u << j;
                    if ((k & regEvent.ChangedBitMask) == 0)
                        continue;
                    var slice = new EventSlice
                    {
                        EventIndex = i,
                        TimeQuality = regEvent.TimeQuality,
                        EventQuality = regEvent.EventQuality,
                        DspDateTime = regEvent.GetTime(Header.CountsPerSecond),
                        GroupType = regEvent.GroupType,
                        BitIndex = regEvent.CalculationBitIndex(j),
                        Value = regEvent.CalculationValue(regEvent.IsPacked ? k : regEvent.ChangedBitMask, j),
                        IsValidData = regEvent.IsValidData,
                        JournalIndex = regEvent.JournalIndex
                    };
                    if ((int) slice.GroupType < Groups.Count && slice.BitIndex < Groups[(int) slice.GroupType].BitNames.Count)
                        Slices.Add(slice);
                    else if (warnings != null)
                    {
                        warnings.AppendLine(string.Format(Resources.WarningEventNotPermissible, i + 1,
                            slice.DspDateTime.ToString("dd'.'MM'.'yyyy', 'HH':'mm':'ss'.'fff"),
                            (int) slice.GroupType + 1, slice.BitIndex + 1));
                        Slices.Add(slice);
                    }
                    if (!regEvent.IsPacked)
                        break;
                }
            }
            Slices = Slices.OrderBy(x => x.DspDateTime).ToList();
        }

        /// <summary>
        ///     Names of the enabled journals, by journal index.
        /// </summary>
        protected virtual void LoadRegistratorJournalsNames()
        {
            JournalsNames.Clear();
            if (_czgConfig == null || _czgConfig.RegistratorParameters == null) return;
            foreach (var item in _czgConfig.RegistratorParameters.JournalItems.Where(j => j.EnabledJournal))
                JournalsNames[item.Index - 1] = item.Name;
        }

        /// <summary>
        ///     Срез состояний на момент события: for each group (by group type) one value per bit,
        ///     the last value the slices up to and including the given one set (0 where none did).
        /// </summary>
        public List<List<byte>> GetEventSlice(EventSlice eventSlice)
        {
            var result = Groups.Select(g => Enumerable.Repeat((byte) 0, g.BitNames.Count).ToList()).ToList();
            foreach (var slice in Slices)
            {
                var group = (int) slice.GroupType;
                if (group < result.Count && slice.BitIndex < result[group].Count)
                    result[group][slice.BitIndex] = slice.Value;
                if (slice == eventSlice)
                    break;
            }
            return result;
        }
    }
}
