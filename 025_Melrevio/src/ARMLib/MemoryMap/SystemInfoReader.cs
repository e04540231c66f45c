namespace Melrevio.ARMLib.MemoryMap
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  using System.Text;
  using System.Threading;

  using Syrotec.AltFXtension;

  using Melrevio.ARM.Classes;
  using Melrevio.ARMLib.Terminals.TerminalE3;
  using Melrevio.Common;
  using Melrevio.Common.Properties;
  using Melrevio.CZGLib.CZG2;
  using Melrevio.CZGLib.CZG2.Blocks;
  using Melrevio.CZGLib.LZG.Memory;
  using Melrevio.CzgServices.Reports;
  using Melrevio.UUtils;

  /// <summary>
  /// Class for reading system informations from terminal
  /// </summary>
  public class SystemInfoReader : ISubscriber, IDisposable
  {
    /// <summary>
    /// Is the readed information valid
    /// </summary>
    public bool IsValid;

    /// <summary>
    /// Gets or sets CZG revision
    /// </summary>
    public int Revision;

    /// <summary>
    /// Gets or sets CZG Structure version
    /// </summary>
    public string StructVersion;

    /// <summary>
    /// Gets or sets Turn ON time
    /// </summary>
    public DateTime TurnOnTime;

    /// <summary>
    /// Gets or sets Turn OFF time
    /// </summary>
    public DateTime TurnOffTime;

    /// <summary>
    /// Gets or sets Memmory size
    /// </summary>
    public long MemSize;

    /// <summary>
    /// Gets or sets Free memory size
    /// </summary>
    public long FreeMemory;

    /// <summary>
    /// Gets or sets Compact Flash size
    /// </summary>
    public long CFSize;

    /// <summary>
    /// Gets or sets Free CF memmory size
    /// </summary>
    public long FreeCFSpace;

    /// <summary>
    /// Gets or sets CPU temperature
    /// </summary>
    public uint CPUTemperature;

    /// <summary>
    /// Gets or sets Board temperature
    /// </summary>
    public float BoardTemperature;

    /// <summary>
    /// Gets or sets Cfg file size
    /// </summary>
    public int CfgFileSize;

    /// <summary>
    /// Gets or sets Hdr file size
    /// </summary>
    public int HdrFileSize;

    /// <summary>
    /// Gets or sets Receiver state
    /// </summary>
    public Terminal.ReceiverStates ReceiverState;

    /// <summary>
    /// Gets or sets Transmitter state
    /// </summary>
    public Terminal.TransmitterStates TransmitterState;

    /// <summary>
    /// Gets or sets Amplifier temperature
    /// </summary>
    public float AmplifierTemperature;

    /// <summary>
    /// The parent term for current system info manager
    /// </summary>
    private Terminal m_Terminal;

    /// <summary>
    /// System info mem map block
    /// </summary>
    private LZGMemoryBlock _lzgMemoryBlockSystemInfo;

    /// <summary>
    /// Transciever block structure (containes UPASK state data)
    /// </summary>
    private LZGMemoryBlock _lzgMemoryBlockTrancieverBlockState;

    /// <summary>
    /// System info reader client id
    /// </summary>
    private const int sysInfoID = 1;

    /// <summary>
    /// UPASK state data client id
    /// </summary>
    private const int upaskStateID = 2;

    private ushort AclVersion
    {
      set
      {
        // Write to the terminal only when the value changes, and do nothing while no terminal is
        // attached.
        if (this.Terminal != null && this.Terminal.aclVersion != value)
        {
          this.Terminal.aclVersion = value;
        }
      }
    }

    /// <summary>
    /// Gets or sets the terminal.
    /// </summary>
    /// <value>
    /// The terminal.
    /// </value>
    public Terminal Terminal
    {
      get
      {
        return this.m_Terminal;
      }

      set
      {
        this.m_Terminal = value;
        if (this.m_Terminal != null)
        {
          // Cache both memory blocks once per terminal. A null terminal keeps the blocks cached
          // from the previous terminal, so Read can still start polling.
          this._lzgMemoryBlockSystemInfo = this.m_Terminal.MemMapManager[LZGBlockType.TermInfo];
          this._lzgMemoryBlockTrancieverBlockState = this.m_Terminal.MemMapManager[LZGBlockType.Tranciever];
        }
      }
    }

    /// <summary>
    /// Systems the info created event.
    /// </summary>
    public event EventHandler SystemInfoUpdateHandler = null;

    /// <summary>
    /// Gets or sets the _data.
    /// </summary>
    /// <value>
    /// The _data.
    /// </value>
    public List<TermFileVersionInfo> Data = new List<TermFileVersionInfo>();

    /// <summary>
    /// Команда термиалу на отправку данных
    /// </summary>
    private Timer readingTimer = null;

    /// <summary>
    /// Культура потока чтения
    /// </summary>
    private readonly System.Globalization.CultureInfo _lang =
      System.Globalization.CultureInfo.GetCultureInfo(ResourceHelper.GetParameter(CommonParamType.Language).ToString());

    /// <summary>
    /// Initializes a new instance of the <see cref="SystemInfoReader"/> class.
    /// </summary>
    /// <param name="terminal">The terminal.</param>
    public SystemInfoReader(Terminal terminal)
    {
      this.Terminal = terminal;
    }

    /// <summary>
    /// Reads data from terminal.
    /// </summary>
    public void Read()
    {
      if (this._lzgMemoryBlockSystemInfo == null)
      {
        return;
      }

      // Calling Read again restarts polling instead of adding a second timer.
      if (this.readingTimer != null)
      {
        this.readingTimer.Dispose();
        this.readingTimer = null;
      }

      // Due time 0 makes the first poll start at once; later polls run every 35 s on a thread-pool
      // thread.
      this.readingTimer = new Timer(this.OnTime, null, 0, 35000);
    }

    private void OnTime(object obj)
    {
      // Timer callbacks run on pool threads that do not inherit the UI culture, so it is set again
      // on every tick.
      Thread.CurrentThread.CurrentUICulture = this._lang;
      var terminal = this.Terminal;
      if (terminal == null)
      {
        return;
      }

      terminal.MemoryReader.Add(new MemReaderInfo(this._lzgMemoryBlockSystemInfo.Address, this._lzgMemoryBlockSystemInfo.Size), this, sysInfoID);
      // The transceiver state is requested only for UPASK clients whose config has a transceiver
      // block; otherwise only the system info block is polled.
      if (terminal.Config91 != null && terminal.Config91.BlockList != null && terminal.Config91.BlockList.TransceiverBlock != null && terminal.Config91.Client.IsUPASK)
      {
        terminal.MemoryReader.Add(new MemReaderInfo(this._lzgMemoryBlockTrancieverBlockState.Address, this._lzgMemoryBlockTrancieverBlockState.Size), this, upaskStateID);
      }
    }

    /// <summary>
    /// Handle get data from terminal.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="memreaderinfo">The memreaderinfo.</param>
    /// <param name="clientid">The clientid.</param>
    public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
    {
      // The data is marked valid before parsing; any exception while parsing resets it to false.
      // The update event is raised in both cases.
      this.IsValid = true;
      switch (clientid)
      {
        case sysInfoID:
          #region системная информация
          try
          {
            bool chzg = this.Terminal.Config != null;
            bool chzg44 = chzg && (this.Terminal.Config.CzgVersion >= "4.4.0.0");
            // The first 4 bytes of the reply come before the status fields, so every offset below
            // counts from byte 4.
            List<byte> buffer = data.Skip(4).ToList();
            List<byte> bytes = new List<byte>();

            // ### Структура.Версия
            StructVersion = string.Empty;
            // Each of the 4 version bytes is added as a decimal number with no separator. For
            // example, bytes 4,4,0,0 give "4400", and 1,12,0,0 give "1120".
            for (int i = 0; i < 4; i++)
            {
              bytes = buffer.Take(1).ToList();
              buffer = buffer.Skip(1).ToList();
              bytes.Add(0);
              StructVersion += BitConverter.ToUInt16(bytes.ToArray(), 0);
            }

            // ### Прибор.Время выключения
            bytes = buffer.Take(8).ToList();
            buffer = buffer.Skip(8).ToList();
            TurnOffTime = CommFunc.ParseBCDDateTime(bytes.ToArray(), 0);

            // ### Прибор.Время включения
            bytes = buffer.Take(8).ToList();
            buffer = buffer.Skip(8).ToList();
            TurnOnTime = CommFunc.ParseBCDDateTime(bytes.ToArray(), 0);

            // ### Устройство.Память.Размер
            bytes = buffer.Take(4).ToList();
            buffer = buffer.Skip(4).ToList();
            MemSize = BitConverter.ToInt32(bytes.ToArray(), 0);

            // ### Устройство.Память.Свободно
            bytes = buffer.Take(4).ToList();
            buffer = buffer.Skip(4).ToList();
            FreeMemory = BitConverter.ToInt32(bytes.ToArray(), 0);
            this.m_Terminal.SetTerminalState(TermStates.FreeMemSpace, FreeMemory);

            // ### Устройство.CF.Размер
            bytes = buffer.Take(8).ToList();
            buffer = buffer.Skip(8).ToList();
            CFSize = BitConverter.ToInt64(bytes.ToArray(), 0);

            // ### Устройство.CF.Свободно
            bytes = buffer.Take(8).ToList();
            buffer = buffer.Skip(8).ToList();
            FreeCFSpace = BitConverter.ToInt64(bytes.ToArray(), 0);

            // ### Устройство.Температура
            bytes = buffer.Take(2).ToList();
            buffer = buffer.Skip(2).ToList();
            CPUTemperature = BitConverter.ToUInt16(bytes.ToArray(), 0);
            this.m_Terminal.SetTerminalState(TermStates.CPUTemp, CPUTemperature);

            // ### Устройство.Температура (температура с ЧЗГ 4.4)
            if (chzg44)
            {
              bytes = buffer.Take(4).ToList();
              buffer = buffer.Skip(4).ToList();
              BoardTemperature = BitConverter.ToSingle(bytes.ToArray(), 0);
              this.m_Terminal.SetTerminalState(TermStates.BoardTemp, BoardTemperature);
            }

            // ### Устройство.ССОПС.Версия
            bytes = buffer.Take(4).ToList();
            buffer = buffer.Skip(4).ToList();
            // This field takes 4 bytes, but only its low two bytes are decoded.
            Revision = BitConverter.ToUInt16(bytes.ToArray(), 0);

            // Не выводятся в статус окно, перепрыгиваем
            buffer = buffer.Skip(12).ToList();
            // ### Устройство.Размер файла CFG 
            CfgFileSize = BitConverter.ToInt32(buffer.ToArray(), 0);

            buffer = buffer.Skip(4).ToList();
            // ### Устройство.Размер файла HDR 
            HdrFileSize = BitConverter.ToInt32(buffer.ToArray(), 0);

            // Offset covers the 4 HDR bytes plus the reserved area up to the file count. On 4.4 it
            // is 4 less, because the board temperature already took 4 bytes.
            int offset = 60;

            if (chzg44)
            {
              offset = 56;
            }

            // ### Устройство. Два усилителя
            if (chzg && (this.Terminal.Config.CzgVersion >= "4.5.0.9") && this.Terminal.Config.Client.IsUPASK && ((CzgConfig2)this.Terminal.Config).BlockList.PowerAmplifierBlock.Any())
            {
              // First move past the HDR size. Each amplifier then takes 2 bytes and offset drops
              // by all bytes skipped. For example, with 2 amplifiers on 4.4: 4 + 2*2 + (56 - 8) =
              // 56 bytes, the same total as without amplifiers.
              buffer = buffer.Skip(4).ToList();
              var state = TermStates.AmplifierTemp;
              var powerAmplifierBlocks = ((CzgConfig2)this.Terminal.Config).BlockList.PowerAmplifierBlock.ToList();
              powerAmplifierBlocks.Each(bl =>
              {
                bytes = buffer.Take(2).ToList();
                buffer = buffer.Skip(2).ToList();
                AmplifierTemperature = BitConverter.ToInt16(bytes.ToArray(), 0);
                this.m_Terminal.SetTerminalState(state, AmplifierTemperature);
                // The first amplifier reports AmplifierTemp and every later one reports
                // TwoAmplifierTemp.
                state = TermStates.TwoAmplifierTemp;
              });
              offset -= 4 + 2 * powerAmplifierBlocks.Count;
            }

            // we need to use zero-relative byte for checking ACL version
            // the value is a part of WK header, so, here it is
            this.AclVersion = BitConverter.ToUInt16(data.ToArray(), 98);

            // ### Устройство.Перевыделено в памяти 
            buffer = buffer.Skip(offset).ToList();

            // ### Устройство.Файлы в памяти
            bytes = buffer.Take(2).ToList();
            buffer = buffer.Skip(2).ToList();
            short filesInMemCount = BitConverter.ToInt16(bytes.ToArray(), 0);
            // The list is cleared before refilling, so a failure partway through leaves only the
            // files parsed so far.
            this.Data?.Clear();

            for (int i = 0; i < filesInMemCount; i++)
            {
              TermFileVersionInfo tfvi = new TermFileVersionInfo();
              // Each file record is 52 bytes: name 34, version 10, BCD time 8, size 4. Zero bytes
              // are dropped from the text fields and the rest is decoded as code page 866.
              bytes = buffer.Take(34).ToList();
              buffer = buffer.Skip(34).ToList();
              var separator = (char)0;
              tfvi.Name = Encoding.GetEncoding(866).GetString(bytes.Where(x => x != separator).ToArray()).Trim();
              bytes = buffer.Take(10).ToList();
              buffer = buffer.Skip(10).ToList();
              tfvi.Version = Encoding.GetEncoding(866).GetString(bytes.Where(x => x != separator).ToArray()).Trim();
              bytes = buffer.Take(8).ToList();
              buffer = buffer.Skip(8).ToList();
              tfvi.ModifyTime = CommFunc.ParseBCDDateTime(bytes.ToArray(), 0);
              bytes = buffer.Take(4).ToList();
              buffer = buffer.Skip(4).ToList();
              tfvi.Size = BitConverter.ToUInt32(bytes.ToArray(), 0);
              this.Data.Add(tfvi);
            }
          }
          catch (Exception)
          {
            this.IsValid = false;
          }

          break;
          #endregion

        case upaskStateID:
          #region состояние указателя УПАСК (FLK блок)
          // The receiver and transmitter states are the first two bytes after a 32-byte prefix. An
          // empty tail is skipped without updating anything.
          List<byte> arr = data.Skip(32).ToList();
          if (!arr.Any())
          {
            break;
          }

          this.ReceiverState = (Terminal.ReceiverStates)arr[0];
          this.TransmitterState = (Terminal.TransmitterStates)arr[1];
          this.m_Terminal.SetTerminalState(TermStates.ReceiverState, this.ReceiverState);
          this.m_Terminal.SetTerminalState(TermStates.TransmitterSate, this.TransmitterState);
          break;
          #endregion
      }

      // Listeners get the event after every reply of either kind, and also after errors.
      this.OnSystemInfoUpdate(EventArgs.Empty);
    }

    /// <summary>
    /// Handle error from terminal.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="memreaderinfo">The memreaderinfo.</param>
    /// <param name="clientid">The clientid.</param>
    public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
    {
      this.OnSystemInfoUpdate(EventArgs.Empty);
    }

    /// <summary>
    /// Ons the system info created.
    /// </summary>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void OnSystemInfoUpdate(EventArgs e)
    {
      if (this.SystemInfoUpdateHandler != null)
      {
        this.SystemInfoUpdateHandler(this, e);
      }
    }

    #region IDisposable Members
    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
      if (this.readingTimer != null)
      {
        this.readingTimer.Dispose();
        this.readingTimer = null;
      }

      // After Dispose, Data is null. A reply that arrives later is caught in the system-info
      // branch, and IsValid becomes false.
      this.Data = null;
    }
    #endregion

    public List<KeyValuePair<string, string>> CreateSystemInformationList()
    {
      return new List<KeyValuePair<string, string>>
      {
        new KeyValuePair<string, string>("StructVersion", StructVersion),
        new KeyValuePair<string, string>("TurnOffTime", this.TurnOffTime.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture)),
        new KeyValuePair<string, string>("TurnOnTime", this.TurnOnTime.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture)),
        new KeyValuePair<string, string>("MemSize", this.MemSize.ToString()),
        new KeyValuePair<string, string>("FreeMemory", this.FreeMemory.ToString()),
        new KeyValuePair<string, string>("CFSize", this.CFSize.ToString()),
        new KeyValuePair<string, string>("FreeCFSpace", this.FreeCFSpace.ToString()),
        new KeyValuePair<string, string>("CPUTemperature", this.CPUTemperature.ToString()),
        new KeyValuePair<string, string>("BoardTemperature", this.BoardTemperature.ToString(CultureInfo.InvariantCulture)),
        new KeyValuePair<string, string>("Revision", this.Revision.ToString()),
      };
    }
  }
}
