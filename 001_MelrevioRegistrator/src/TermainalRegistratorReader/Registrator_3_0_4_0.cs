using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2;
using Melrevio.Registrator.Properties;
using Melrevio.Registrator.TermainalRegistratorReader.RegistratorHeaders;

namespace Melrevio.Registrator.TermainalRegistratorReader
{
    /// <summary>
    ///     Класс для работы с регистратором
    /// </summary>
    public class Registrator_3_0_4_0 : Registrator_3_0_x_x
    {
        #region Contructor

        public Registrator_3_0_4_0()
        {
        }

        #endregion

        /// <summary>
        ///     Фактическое количество событий группы 0-6
        /// </summary>
        public uint ActualEventLenthGroup0_6 = 286464;

        /// <summary>
        /// Set by either Load overload; AddMainEvent reads its Registrator component to decide
        /// which events are kept.
        /// </summary>
        private CzgConfig2 _config;

        /// <summary>
        ///     Считывает файлы записей регистратора
        /// </summary>
        /// <param name="regFilePath">Путь к файлу записей</param>
        /// <param name="lzgPath">Путь к файлу языка</param>
        /// <param name="czgPath">Путь к файлу конфигурации</param>
        /// <param name="isPreloadCalcMeasuring">Подгружать ли расчетные измерения</param>
        /// <param name="warnings"></param>
        public override void Load(string regFilePath, string lzgPath, string czgPath, StringBuilder warnings = null,
            bool isPreloadCalcMeasuring = true)
        {
            // Builds a fresh configuration from the language and configuration files, then runs
            // the same steps as the overload that takes a ready configuration.
            _config = new CzgConfig2();
            _config.Load(lzgPath, czgPath, false);

            Load(regFilePath, _config, warnings);
        }

        /// <summary>
        ///     Считывает файлы записей регистратора
        /// </summary>
        /// <param name="regFilePath">Путь к файлу записей</param>
        /// <param name="config">Конфигурация устройства</param>
        /// <param name="warnings"></param>
        public override void Load(string regFilePath, CzgConfig2 config, StringBuilder warnings = null)
        {
            // Must be stored before LoadRegEvents, because AddMainEvent reads _config while events
            // are being read.
            _config = config;
            LoadRegEvents(regFilePath);
            // Uses Header.GroupsSize, so it has to run after LoadRegEvents has read the header.
            LoadBitNames(config);
            CorrectEventsTime();
            LoadSliceTypes();
            base.CreateSlices(warnings);
            LoadRegistratorJournalsNames();
        }

        #region Overrides

        protected override void LoadRegEvents(string regFilePath)
        {
            // The format is checked before anything is read, and FilePath is set only after that
            // check passes.
            CheckRegistratorFileFormat(regFilePath);
            FilePath = regFilePath;
            #region Load Registration file's header

            using (
                var streamEventLog =
                    new FileStream(regFilePath, FileMode.Open, FileAccess.Read))
            {
                using (
                    var binaryReaderEventLog = new BinaryReader(streamEventLog, Encoding.ASCII))
                {
                    // The header object is chosen from the reader, then its signature and body are
                    // read in that order; SetGroupsCount takes the group count from the body.
                    Header = CreateHeader(binaryReaderEventLog);
                    Header.LoadSign(binaryReaderEventLog);
                    Header.Load(binaryReaderEventLog);
                    SetGroupsCount(Header.GroupsCount);
                }
            }

            #endregion

            #region Load events

            // The main file name must end with Features.RegMainFile, and the text before that
            // suffix becomes the prefix of the journal file names.
            if (!regFilePath.EndsWith(Features.RegMainFile))
                throw new FileNotFoundException(
                    string.Format(CultureInfo.CurrentCulture, Resources.RegFileNotFound,
                        string.Format("*{0}", Features.RegMainFile)));
            var fName = Path.GetFileName(regFilePath);
            fName = fName.Substring(0, fName.LastIndexOf(Features.RegMainFile, StringComparison.CurrentCulture));

            // Exactly five journal files are required, named prefix_1 to prefix_5 plus
            // Features.RegFileExtension; if any of them does not exist, the load stops with
            // FileNotFoundException.
            for (var i = 0; i < 5; i++)
            {
                var fileName = Path.Combine(Path.GetDirectoryName(regFilePath),
                    fName + string.Format("_{0}", i + 1) + Features.RegFileExtension);
                if (!File.Exists(fileName))
                    throw new FileNotFoundException(
                        string.Format(CultureInfo.CurrentCulture, Resources.RegFileNotFound,
                            Path.GetFileName(fileName)));
                using (var streamEventLog = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    using (
                        var binaryReaderEventLog = new BinaryReader(streamEventLog, Encoding.ASCII))
                    {
                        // A journal shorter than journalMinSizes is rejected before its three
                        // leading UInt32 pointers are read.
                        if (streamEventLog.Length < journalMinSizes)
                            throw new ArgumentException(Resources.RegistratorHeader_SizeError,
                                Resources.RegistratorHeader_TooSmallSize);
                        var fPtr = binaryReaderEventLog.ReadUInt32(); //Указатель первого события
                        var lPtr = binaryReaderEventLog.ReadUInt32(); //Указатель последнего события
                        var eventsBeginning = binaryReaderEventLog.ReadUInt32(); //Начало журнала
                        streamEventLog.Seek(eventsBeginning, SeekOrigin.Begin);
                        LoadEvents(binaryReaderEventLog, fPtr, eventsBeginning, i);
                    }
                }
            }

            #endregion
        }

        protected override void LoadBitNames(CzgConfig2 czgConfig)
        {
            // If the configuration has no registrator component, the method returns and Groups
            // stays unchanged.
            _czgConfig = czgConfig;
            //заполнение имен битов для групп из файлов конфигураций
            var registratorConfig = czgConfig.GetComponent<CZGRegistrator>();
            if (registratorConfig == null) return;

            for (var i = 0; i < registratorConfig.Count; i++)
            {
                // Each group is numbered by its position in the configuration, so Groups[i] lines
                // up with header group i and with event GroupType values.
                var registratorGroup = new RegGroup(registratorConfig[i].Name) {Number = i};

                registratorGroup.AddBits(registratorConfig[i]);

                // Each size unit covers 16 bits, so a size of 2 asks for bit indexes up to 31. A
                // size of 0 gives -1, which Math.Max raises to 0.
                registratorGroup.IncreaseSizeIfNeed(Math.Max((Header.GroupsSize[i] << 4) - 1, 0));

                Groups.Add(registratorGroup);
            }
        }

        /// <summary>
        /// Expands each event into one slice per changed bit for packed events, or a single slice
        /// for unpacked ones. Slices are numbered within each journal and finally sorted by DSP
        /// time.
        /// </summary>
        protected override void CreateSlices(StringBuilder warnings = null)
        {
            if (Events.Count <= 0) return;

            _startSlice = new List<List<byte>>();

            var slice = 0;
            // The slice counter restarts at 0 whenever JournalIndex changes between consecutive
            // events.
            var lastJournalNumber = -1;
            for (var i = 0; i < Events.Count; i++)
            {
                if (Events[i].JournalIndex != lastJournalNumber)
                {
                    lastJournalNumber = Events[i].JournalIndex;
                    slice = 0;
                }

                // k walks the mask from bit 0 upward: it starts at 1 and is shifted left before
                // every bit after the first.
                uint k = 1;
                var changedBitMask = Events[i].ChangedBitMask;
                for (var j = 0; j < 32; j++)
                {
                    if (j != 0)
                        k <<= 1;


                    if ((k & changedBitMask) == 0)
                        continue;

                    // A packed event passes only the single bit k to CalculationValue, while an
                    // unpacked event passes its whole mask; BitIndex is derived from the bit
                    // position j.
                    var eventSlice = new EventSlice
                    {
                        EventIndex = slice,
                        TimeQuality = Events[i].TimeQuality,
                        EventQuality = Events[i].EventQuality,
                        DspDateTime = Events[i].GetTime(Header.CountsPerSecond),
                        GroupType = Events[i].GroupType,
                        BitIndex = Events[i].CalculationBitIndex(j),
                        Value = Events[i].CalculationValue(Events[i].IsPacked ? k : changedBitMask, j),
                        IsValidData = Events[i].IsValidData,
                        JournalIndex = Events[i].JournalIndex
                    };

                    // The slice is kept only if its group exists in Groups and its bit index is
                    // within that group's bit names.
                    if ((int) eventSlice.GroupType < Groups.Count &&
                        eventSlice.BitIndex < Groups[(int) eventSlice.GroupType].BitNames.Count)
                    {
                        Slices.Add(eventSlice);
                    }
                    else
                    {
                        // Without a warnings builder an out-of-range slice is dropped. With one, a
                        // warning is written, the slice is still added, and the rest of this
                        // event's bits are skipped.
                        if (warnings != null)
                        {
                            // The time is printed to milliseconds, then Ticks % 10000 / 10 appends
                            // the microseconds within that millisecond; for example, ticks ending
                            // in 4560 append 456. The bit index is shown one-based.
                            warnings.AppendLine(String.Format(Resources.WarningEventNotPermissible,
                                i + 1,
                                eventSlice.DspDateTime.ToString("dd'.'MM'.'yyyy', 'HH':'mm':'ss'.'fff.") +
                                eventSlice.DspDateTime.Ticks % 10000 / 10,
                                (EventGroupTypes) ((int) eventSlice.GroupType + 1)
                                ,
                                eventSlice.BitIndex + 1));

                            Slices.Add(eventSlice);
                            break;
                        }
                    }

                    // An unpacked event produces at most one slice, taken from its lowest set bit.
                    if (!Events[i].IsPacked)
                    {
                        break;
                    }
                }


                // The counter advances once per event, not per bit, so every slice from one event
                // shares the same EventIndex.
                slice += 1;
            }

            // OrderBy is stable, so slices with equal times keep the order in which they were
            // added.
            Slices = Slices.OrderBy(x => x.DspDateTime).ToList();
        }

        #endregion

        #region Private

        protected virtual void LoadMainEvents(BinaryReader binaryReader, uint eventsBeginning, uint eventsEndding)
        {
            // Reads whole records of Header.EventSize bytes for as long as the position is still
            // below eventsEndding.
            binaryReader.BaseStream.Seek(eventsBeginning, SeekOrigin.Begin);

            while (binaryReader.BaseStream.Position < eventsEndding)
                AddMainEvent(binaryReader.ReadBytes((int) Header.EventSize));
        }

        protected virtual bool CheckEnabledEvent(CZGRegistratorGroup eventGroup, uint mask, uint dwordOffset)
        {
            // An event whose group is not found in the configuration is never kept.
            if (eventGroup == null)
                return false;
            // Each dword covers 32 configured events, so dwordOffset << 5 skips them; offset 2
            // looks at events 64 to 95. Bit i of eventMask is set when event i of that range is
            // enabled.
            var maskBoolArray = eventGroup.RegistratorEvents.Skip((int) dwordOffset << 5).Take(32).Select(x => x.Enabled)
                .ToArray();
            uint eventMask = 0;
            for (var i = 0; i < maskBoolArray.Length; i++)
                if (maskBoolArray[i])
                    eventMask |= (uint) (1 << i);
            return (mask & eventMask) != 0;
        }

        /// <summary>
        /// Decodes one record, raises the highest bit index seen for its group, and adds the event
        /// only if one of its changed bits is enabled.
        /// </summary>
        protected virtual void AddMainEvent(byte[] buff)
        {
            RegistratorEvent regEvent = new RegistratorEvent_3_0_2_4();
            regEvent.Load(buff);
            // The mask starts at bit 31 and moves down, so the first match is the highest changed
            // bit.
            ulong bitmask = 0x80000000;
            var changedBitMask = regEvent.ChangedBitMask;

            if ((int) regEvent.GroupType < _groupsMaxBitIndex.Count())
            {
                var dwordOffset = regEvent.DWordOffset << 5;
                // Only a dword reaching the current maximum can raise it. With offset 2 (bits 64
                // to 95), a maximum of 70 and a highest changed bit of 26, the new maximum becomes
                // 64 + 26 = 90.
                if (dwordOffset + 32 >= _groupsMaxBitIndex[(int) regEvent.GroupType])
                {
                    for (var i = 0; i < 32; i++)
                    {
                        if ((bitmask & changedBitMask) != 0)
                        {
                            if (dwordOffset + (31 - i) > _groupsMaxBitIndex[(int) regEvent.GroupType])
                                _groupsMaxBitIndex[(int) regEvent.GroupType] = dwordOffset + (31 - i);
                            break;
                        }

                        bitmask >>= 1;
                    }
                }
            }
            else
            {
                // An event of an unknown group is flagged invalid but still goes through the
                // enabled check below.
                regEvent.IsValidData = false;
            }

            // The configuration group is matched by comparing its name with the GroupType enum
            // name across all grouped registrator groups, and the first match is used.
            if (CheckEnabledEvent(
                ((CZGRegistrator)_config.Registrator).GetGroupedRegistratorGroups.SelectMany(x => x.CZGRegistratorGroups).FirstOrDefault(x => x.Name.Equals(regEvent.GroupType.ToString())),
                regEvent.ChangedBitMask, regEvent.DWordOffset))
                Events.Add(regEvent);
        }

        #endregion
    }
}
