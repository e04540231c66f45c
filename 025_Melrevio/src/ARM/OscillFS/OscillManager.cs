/*
 * Fetches new oscillograms from a terminal and stores each one in a per-terminal folder as three
 * files split from one downloaded stream. HandleNextStep is a state machine: each step queues a
 * memory read or write on the terminal, and the read and write reply handlers set m_State and call
 * it again. Timers add a 10-second pause between polls and a 3-second pause after a recording is
 * requested. m_Dates holds the timestamps already copied and decides which recording to fetch
 * next. The Terminal setter must run first to check support, scan the folder and map memory
 * blocks, and setting Enabled to true starts the cycle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Melrevio.ARM.Classes;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.Common.Properties;
using Melrevio.UUtils;

namespace Melrevio.ARM.OscillFS
{
    public class OscillManager : ISubscriber, ISubscriberWrite
    {
        /// <summary>
        /// Client ids sent with read requests, so that Handle can tell the info-zone reply from the
        /// reader-zone reply.
        /// </summary>
        private const int OscillInfoZoneID = 1;
        private const int OscillReaderZoneID = 2;

        /// <summary>
        /// Client ids sent with write requests; the write handlers switch on the literal values 1
        /// to 3, which equal these constants.
        /// </summary>
        private const int SetNewOscillID = 1;
        private const int SetDelOscillID = 2;
        private const int SetAcknowledgeReadID = 3;

        /// <summary>
        /// Assigned from memory-map blocks 49 to 54 in the Terminal setter, and left null when the
        /// map has 54 or fewer blocks.
        /// </summary>
        private LZGMemoryBlock m_lzgMemoryBlockOscillDelTime;
        private LZGMemoryBlock m_lzgMemoryBlockOscillInfoZone;
        private LZGMemoryBlock m_lzgMemoryBlockOscillReadTime;
        private LZGMemoryBlock m_lzgMemoryBlockOscillReaderZone;
        private LZGMemoryBlock m_lzgMemoryBlockOscillStateWord;
        private LZGMemoryBlock m_lzgMemoryBlockPageNo;

        /// <summary>
        /// Timestamps, with milliseconds, of recordings already stored; filled from folder names at
        /// setup and after each successful split.
        /// </summary>
        private readonly List<DateTime> m_Dates = new List<DateTime>();

        /// <summary>
        /// timer gives the 10-second pause between polls and timer2 the 3-second pause after a
        /// recording is requested; both fire once, because their period is Infinite.
        /// </summary>
        private Timer timer;
        private Timer timer2;

        private bool m_Enabled;

        /// <summary>
        /// Hold the last parsed contents of the two zones, overwritten by each reply whose address
        /// matches.
        /// </summary>
        private readonly OscillInfoZone m_OscillInfoZone = new OscillInfoZone();
        private readonly OscillReaderZone m_OscillReaderZone = new OscillReaderZone();

        private Terminal m_Terminal;
        /// <summary>
        /// The recording being fetched and the temporary file its chunks are appended to; both are
        /// set when the info zone lists a date not in m_Dates.
        /// </summary>
        private DateTime m_CurrentOscillTime = DateTime.Now;
        private string m_CurrentTmpFile = String.Empty;
        /// <summary>
        /// Ends with a directory separator, so recording folder names can be appended directly.
        /// </summary>
        private string m_OscillDirName = String.Empty;

        /// <summary>
        /// _available starts true and is cleared when the OS version is too old, the config or
        /// terminal is null, setup throws, or the memory map is too short; Enabled ignores writes
        /// while it is false.
        /// </summary>
        private OscillStep m_State = OscillStep.None;
        private bool _available = true;

        public OscillManager(Terminal terminal)
        {
            // Goes through the Terminal setter, so construction already creates folders, scans
            // them and maps memory blocks.
            Terminal = terminal;
        }

        public Terminal Terminal
        {
            get { return m_Terminal; }
            set
            {
                // Setup runs only for a different terminal; assigning the same one again keeps
                // m_Dates and the mapped blocks.
                if (m_Terminal != value)
                {
                    m_Terminal = value;
                    // Dates belong to the previous terminal's folder, so they are cleared before
                    // the new folder is scanned.
                    m_Dates.Clear();
                    if (m_Terminal != null && m_Terminal.Config != null)
                    {
                        // The version is compared with a string literal through CZGVersion's >=
                        // operator, and an older OS marks the manager unavailable.
                        CZGVersion OSVERSION = m_Terminal.Config.Versions.GetVersion(CZGVersionType.CZG); 
                        if (OSVERSION >= "4.0.1.3") // версия ОС с которой появилась фича
                        {
                            try
                            {
                                if (!Directory.Exists(m_Terminal.FullTerminalOscillFSDir)) 
                                    Directory.CreateDirectory(m_Terminal.FullTerminalOscillFSDir);
                                // The folder is named after the client name and number joined by a
                                // dash, so a name X with number 3 gives the folder X-3 followed by
                                // a separator.
                                m_OscillDirName = m_Terminal.FullTerminalOscillFSDir +
                                                  String.Format("{0}-{1}", m_Terminal.Config.Client.Name,
                                                                m_Terminal.Config.Client.Num) + Path.DirectorySeparatorChar;
                                if (!Directory.Exists(m_OscillDirName))
                                    Directory.CreateDirectory(m_OscillDirName);
                                else
                                {
                                    // директория уже существует - извлечь какие осциллограммы были скопированы
                                    String[] folders = Directory.GetDirectories(m_OscillDirName, "*", SearchOption.TopDirectoryOnly);
                                    // Each subfolder is named yyyy_MM_dd_HH_mm_ss, optionally
                                    // followed by a dot and milliseconds; 2008_04_03_22_40_48.125
                                    // gives 22:40:48.125 on that date.
                                    foreach (String folder in folders)
                                    {
                                        DirectoryInfo Di = new DirectoryInfo(folder);
                                        String[] nameatoms = Di.Name.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                                        // A folder name that does not parse throws, which ends the
                                        // scan in the catch below and leaves the manager
                                        // unavailable.
                                        DateTime date = DateTime.ParseExact(nameatoms[0], "yyyy_MM_dd_HH_mm_ss", CultureInfo.CurrentCulture); //2008_04_03_22_40_48
                                        Int32 msec = 0;
                                        // With no milliseconds part, msec stays 0.
                                        if(nameatoms.Length > 1)
                                            msec = Int32.Parse(nameatoms[1]);
                                        date = date.AddMilliseconds(msec);
                                        // A folder counts as copied only if it has files and no
                                        // leftover comtrade.tmp, so an interrupted download is
                                        // fetched again.
                                        if(Directory.GetFiles(folder).Length > 0 && !File.Exists(Path.Combine(folder, "comtrade.tmp")))
                                            m_Dates.Add(date);
                                    }
                                }

                                // Indices 49 to 54 are read, so the map needs more than 54 blocks.
                                if (m_Terminal.MemMapManager.CountBlocks > 54)
                                {
                                    m_lzgMemoryBlockOscillInfoZone = m_Terminal.MemMapManager[49];
                                    m_lzgMemoryBlockOscillReaderZone = m_Terminal.MemMapManager[50];
                                    m_lzgMemoryBlockPageNo = m_Terminal.MemMapManager[51];
                                    m_lzgMemoryBlockOscillReadTime = m_Terminal.MemMapManager[52];
                                    m_lzgMemoryBlockOscillStateWord = m_Terminal.MemMapManager[53];
                                    m_lzgMemoryBlockOscillDelTime = m_Terminal.MemMapManager[54];
                                }
                                else
                                    _available = false;
                            }
                            catch (Exception ex)
                            {
                                // Any exception during folder or memory setup disables the manager
                                // for this terminal.
                                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OMInitError, ex, DebugLevel.OscillMessage);
                                _available = false;
                            }
                        }
                        else
                            _available = false;
                    }
                    else
                        _available = false;
                }
            }
        }

        public bool Available
        {
            get { return _available; }
        }

        /// <summary>
        /// Enabling starts at the info-zone read. Disabling resets the state and disposes both
        /// timers; a reply that still arrives afterwards updates m_State, but HandleNextStep then
        /// resets it to None and queues nothing.
        /// </summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set
            {
                if(!_available)
                    return;
                m_Enabled = value;
                if (m_Enabled)
                {
                    m_State = OscillStep.ReadOscillInfo;
                    HandleNextStep();
                }
                else
                {
                    m_State = OscillStep.None;
                    if (timer != null)
                        timer.Dispose();
                    if (timer2 != null)
                        timer2.Dispose();
                }
            }
        }

        #region ISubscriber Members

        /// <summary>
        /// Reply to a queued read, identified by clientid. The data starts with the address that
        /// was read, which is compared with the expected block before the zone bytes after it are
        /// parsed.
        /// </summary>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            CzgConfigBase cfg = m_Terminal.Config;
            if (cfg != null)
            {
                switch (clientid)
                {
                    case OscillInfoZoneID:
                        try
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OMZoneReading, DebugLevel.OscillMessage);
                            Int32 addr = Utils.ByteArrayToInt(data, 0);
                            if (addr == m_lzgMemoryBlockOscillInfoZone.Address)
                            {
                                // Layout after the 4-byte address: three Int32 file sizes at
                                // offsets 4, 8 and 12, an Int16 recording count at 16, then 8-byte
                                // BCD timestamps from offset 18.
                                m_OscillInfoZone.CfgFileSize = BitConverter.ToInt32(data.ToArray(), 4);
                                m_OscillInfoZone.TxtFileSize = BitConverter.ToInt32(data.ToArray(), 8);
                                m_OscillInfoZone.DatFileSize = BitConverter.ToInt32(data.ToArray(), 12);
                                m_OscillInfoZone.CountOscill = BitConverter.ToInt16(data.ToArray(), 16);
                                m_OscillInfoZone.OscillDates.Clear();
                                // Entry i at offset 18+8i is read only while 18+8(i+1) is below
                                // data.Count; with 42 bytes and a count of 3, the entries at 18
                                // and 26 are read and the third stops because 42 < 42 fails.
                                for (Int32 i = 0; i < m_OscillInfoZone.CountOscill && 18 + ((i + 1) << 3) < data.Count; ++i)
                                    m_OscillInfoZone.OscillDates.Add(CommFunc.ParseBCDDateTime(data.ToArray(), 18 + (i << 3)));

                                Boolean haveanewfile = false;
                                // The first date in zone order that is not in m_Dates is selected,
                                // so one recording is fetched per cycle. Its folder is created,
                                // and any stale temporary file is deleted so that appending starts
                                // from empty.
                                foreach (var oscilldate in m_OscillInfoZone.OscillDates)
                                {
                                    if (m_Dates.IndexOf(oscilldate) < 0)
                                    {
                                        m_CurrentOscillTime = oscilldate;
                                        m_State = OscillStep.WriteNewOscill;

                                        // Uses the same name format that the setup scan parses,
                                        // without zero-padding the milliseconds, so ".5" parses
                                        // back to 5 ms and the date is recognized after a restart.
                                        String filename = String.Format("{0}{1}.{2}{3}", m_OscillDirName, m_CurrentOscillTime.ToString("yyyy_MM_dd_HH_mm_ss"), m_CurrentOscillTime.Millisecond, Path.DirectorySeparatorChar);
                                        if (!Directory.Exists(filename)) Directory.CreateDirectory(filename);
                                        m_CurrentTmpFile = filename + "comtrade.tmp";
                                        File.Delete(m_CurrentTmpFile);
                                        haveanewfile = true;
                                        break;
                                    }
                                }
                                if (!haveanewfile)
                                    m_State = OscillStep.Wait; // если ничего ему не надо (ничего нового нет)
                            }
                            // This is logged even when the address did not match and nothing was
                            // parsed.
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OMZoneReadingSuccess, DebugLevel.OscillMessage);
                        }
                        catch (Exception ex)
                        {
                            // HandleNextStep below acts on whatever m_State holds when the
                            // exception hits, so a failure before any state change re-queues the
                            // info read at once.
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OMZoneReadingError, ex, DebugLevel.OscillMessage);
                        }
                        break;
                    case OscillReaderZoneID:
                        try
                        {
                            Int32 addr = Utils.ByteArrayToInt(data, 0);
                            if (addr == m_lzgMemoryBlockOscillReaderZone.Address)
                            {
                                // Layout after the address: byte 4 is the count of valid bytes,
                                // byte 5 the exchange number, and the payload starts at byte 6;
                                // the copy is clipped to the bytes actually received.
                                m_OscillReaderZone.EffectiveBytes = data[4];
                                m_OscillReaderZone.ExchangeNumber = data[5];

                                m_OscillReaderZone.Data.Clear();
                                for (Int32 i = 0; i < m_OscillReaderZone.EffectiveBytes && i < data.Count - 6; ++i)
                                    m_OscillReaderZone.Data.Add(data[6 + i]);

                                // Only the pair 255/255 sends the cycle to Wait; a single 255 in
                                // either byte is handled as data.
                                if (m_OscillReaderZone.ExchangeNumber != 255 || !(m_OscillReaderZone.EffectiveBytes == 255)) // 255 - значит терминал загружен по самое нехочу 
                                {
                                    // A non-empty chunk is appended and then acknowledged, and a
                                    // chunk of 0 bytes ends the transfer and starts the split.
                                    if (m_OscillReaderZone.EffectiveBytes != 0)
                                    {
                                        AppendDataToFile(m_CurrentTmpFile, m_OscillReaderZone.Data);
                                        m_State = OscillStep.AcknowledgeRead;
                                    }
                                    else
                                        m_State = OscillStep.SeparateFile;
                                }
                                else
                                    m_State = OscillStep.Wait;
                            }
                        }
                        catch (Exception ex)
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OMZoneDataReadingError, ex, DebugLevel.OscillMessage);
                        }

                        break;
                }
                // Runs even after a parse error or an address mismatch; after a reader-zone
                // mismatch the state is still ReadOscill, so the same read is queued again.
                HandleNextStep();
            }
        }

        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // Matches the failed request by the leading address, as Handle does, so a failure for
            // another address is ignored.
            CzgConfigBase cfg = m_Terminal.Config;
            if (cfg != null)
            {
                switch (clientid)
                {
                    case OscillInfoZoneID:
                    case OscillReaderZoneID:
                        Int32 addr = Utils.ByteArrayToInt(data, 0);
                        // A failed read of either zone stops polling.
                        if (addr == m_lzgMemoryBlockOscillInfoZone.Address || addr == m_lzgMemoryBlockOscillReaderZone.Address)
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OMLoadError + Environment.NewLine + Resources.Melrevio_ARM_OMStopping, DebugLevel.OscillMessage);
                            // This also disposes the timers and resets the state, so polling
                            // resumes only when Enabled is set to true again.
                            Enabled = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Acts on m_State by queueing the step's read or write, splitting the finished file, or
        /// arming the wait timer. The usual sequence is ReadOscillInfo, WriteNewOscill, a 3-second
        /// pause, ReadOscill, then AcknowledgeRead and ReadOscill repeated until an empty chunk
        /// arrives, then SeparateFile, Wait for 10 seconds, and back to ReadOscillInfo.
        /// </summary>
        private void HandleNextStep()
        {
            if (!m_Enabled)
            {
                m_State = OscillStep.None;
                return;
            }

            switch (m_State)
            {
                // None goes straight on to the info read.
                case OscillStep.None:
                    m_State = OscillStep.ReadOscillInfo;
                    HandleNextStep();
                    break;
                case OscillStep.ReadOscillInfo:
                    DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OMReadOscZoneRequest, DebugLevel.OscillMessage);
                    // The reply arrives in ISubscriber.Handle with OscillInfoZoneID.
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockOscillInfoZone.Address,
                                                                 m_lzgMemoryBlockOscillInfoZone.Size, 0), this, OscillInfoZoneID);
                    break;
                case OscillStep.GetNextOscill:
                    break;
                case OscillStep.WriteNewOscill:
                    DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OMRequestNextOsc, DebugLevel.OscillMessage);
                    List<byte> data2 = new List<byte>();
                    // Writing the selected timestamp as BCD to the read-time block requests that
                    // recording; the write reply returns with SetNewOscillID.
                    data2.AddRange(CommFunc.ParseDateTimeToBCD(m_CurrentOscillTime));
                    m_Terminal.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockOscillReadTime.Address,
                                                                  m_lzgMemoryBlockOscillReadTime.Size, data2, 0), this,
                                                                  SetNewOscillID);
                    break;
                case OscillStep.ReadOscill:
                    DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OMReadOscReadZoneRequest, DebugLevel.OscillMessage);
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockOscillReaderZone.Address,
                                                                 m_lzgMemoryBlockOscillReaderZone.Size, 0), this, OscillReaderZoneID);
                    break;
                case OscillStep.CheckStateWord:
                    break;
                case OscillStep.AcknowledgeRead:
                    DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OMAcknowledgeRead, DebugLevel.OscillMessage);
                    // Acknowledges the chunk by writing 0 and the echoed exchange number to the
                    // state word; the write reply then leads to the next reader-zone read.
                    List<byte> data = new List<byte> {0, (byte) m_OscillReaderZone.ExchangeNumber};
                    m_Terminal.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockOscillStateWord.Address,
                                             m_lzgMemoryBlockOscillStateWord.Size, data, 0), this, SetAcknowledgeReadID);
                    break;
                case OscillStep.SeparateFile:
                    try
                    {
                        DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OMSeparateCmtrd, DebugLevel.OscillMessage);
                        // The temporary file holds the three parts in cfg, txt, dat order, and the
                        // sizes from the last info-zone read cut it apart: sizes 100, 2000 and
                        // 5000 give bytes 0–99, 100–2099 and 2100–7099.
                        using (FileStream fs = new FileStream(m_CurrentTmpFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            {// выделение конфигурации
                                // ChangeExtension replaces the tmp extension, so each part is
                                // written next to the temporary file under the same base name.
                                String cfg_fn = Path.ChangeExtension(m_CurrentTmpFile, Features.CfgFileExtension);
                                using (FileStream fs_cfg = new FileStream(cfg_fn, FileMode.Create, FileAccess.Write, FileShare.None))
                                {
                                    Byte[] bytes = new Byte[m_OscillInfoZone.CfgFileSize];
                                    fs.Read(bytes, 0, bytes.Length);
                                    fs_cfg.Write(bytes, 0, bytes.Length);
                                }
                            }
                            {// выделение  файла с данными  ASCII
                                String txt_fn = Path.ChangeExtension(m_CurrentTmpFile, Features.TxtFileExtension);
                                using (FileStream fs_txt = new FileStream(txt_fn, FileMode.Create, FileAccess.Write, FileShare.None))
                                {
                                    Byte[] bytes = new Byte[m_OscillInfoZone.TxtFileSize];
                                    fs.Read(bytes, 0, bytes.Length);
                                    fs_txt.Write(bytes, 0, bytes.Length);
                                }
                            }
                            {// выделение  файла с данными  бинарными
                                String dat_fn = Path.ChangeExtension(m_CurrentTmpFile, Features.DatFileExtension);
                                using (FileStream fs_dat = new FileStream(dat_fn, FileMode.Create, FileAccess.Write, FileShare.None))
                                {
                                    Byte[] bytes = new Byte[m_OscillInfoZone.DatFileSize];
                                    fs.Read(bytes, 0, bytes.Length);
                                    fs_dat.Write(bytes, 0, bytes.Length);
                                }
                            }
                        }
                        // The date is recorded only after a successful split; if splitting fails
                        // polling waits and the recording is requested again.
                        File.Delete(m_CurrentTmpFile);
                        m_Dates.Add(m_CurrentOscillTime);
                        m_State = OscillStep.Wait;
                        DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OMSeparateSuccess, DebugLevel.OscillMessage);
                        // With the state set to Wait, this call arms the 10-second timer.
                        HandleNextStep();
                    }
                    catch (Exception ex)
                    {
                        DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OMSeparateError, ex, DebugLevel.OscillMessage);
                        m_State = OscillStep.Wait;
                        HandleNextStep();
                    }
                    break;
                case OscillStep.Wait:
                    // The state is switched to ReadOscillInfo right away, so when the one-shot
                    // timer fires after 10000 ms, HandleNextStep queues the info read.
                    timer = new Timer(Wait10secMethod, m_State, 10000, Timeout.Infinite);
                    m_State = OscillStep.ReadOscillInfo;
                    break;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread and continues from whatever m_State holds, which is
        /// normally ReadOscillInfo.
        /// </summary>
        private void Wait10secMethod(Object stateInfo)
        {
            HandleNextStep();
        }

        /// <summary>
        /// Fires 3 seconds after the read-time write and starts reading the reader zone.
        /// </summary>
        private void Wait3secMethod(Object stateInfo)
        {
            m_State = OscillStep.ReadOscill;
            HandleNextStep();
        }

        /// <summary>
        /// Append mode creates the file if it is missing, so chunks build up in the order they
        /// arrive.
        /// </summary>
        private static void AppendDataToFile(String currenttmpfile, List<byte> data)
        {
            using (FileStream fs = new FileStream(currenttmpfile, FileMode.Append, FileAccess.Write, FileShare.Read))
            {
                fs.Write(data.ToArray(), 0, data.Count);
            }
        }

        #endregion

        #region ISubscriberWrite Members

        /// <summary>
        /// Write replies: id 1 is the read-time request, and ids 2 and 3 go straight on to reading
        /// the reader zone.
        /// </summary>
        void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            CzgConfigBase cfg = m_Terminal.Config;
            if (cfg != null)
            {
                switch (clientid)
                {
                    case 1:
                        // после записи NewOscill нужно немного подождать и начать считывать 
                        timer2 = new Timer(Wait3secMethod, m_State, 3000, Timeout.Infinite);
                        // The state is set here, but HandleNextStep is not called; Wait3secMethod
                        // does that after 3000 ms.
                        m_State = OscillStep.ReadOscill;
                        break;
                    case 2:
                    case 3:
                        m_State = OscillStep.ReadOscill;
                        HandleNextStep();
                        break;
                }
            }
        }

        /// <summary>
        /// Any failed write disables the manager. The current recording is not added to m_Dates, so
        /// it is requested again once polling resumes.
        /// </summary>
        void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            CzgConfigBase cfg = m_Terminal.Config;
            if (cfg != null)
            {
                switch (clientid)
                {
                    case 1:
                    case 2:
                    case 3:
                        DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OMWriteError + Environment.NewLine + Resources.Melrevio_ARM_OMProceedError, DebugLevel.OscillMessage);
                        Enabled = false;
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// Values of m_State; HandleNextStep defines what each one triggers.
        /// </summary>
        private enum OscillStep
        {
            None = 0,
            ReadOscillInfo = 1,
            GetNextOscill = 2,
            WriteNewOscill = 3,
            ReadOscill = 4,
            CheckStateWord = 5,
            AcknowledgeRead = 6,
            SeparateFile = 7,
            Wait = 8
        }
    }
}
