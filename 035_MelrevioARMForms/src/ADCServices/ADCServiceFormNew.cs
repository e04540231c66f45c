/*
 * Runs ADC calibration on a connected terminal through its ADC-settings memory block. Setting Term
 * reads the block once and fills two parallel sets of per-sensor-block controls: coefficients and
 * zero offsets. Toolbar actions write a command word, sometimes followed by data, into the same
 * block through MemoryWriter. Each write reply starts a status timer that reads the block back
 * through MemoryReader until the terminal reports ready, failure, or a request to connect a test
 * signal. A background idle timer keeps the terminal session alive. _exitFlag ties the close
 * sequence to these asynchronous replies, and calibration values can be saved to or loaded from a
 * text file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Melrevio.ARMForms.Forms2;
using Melrevio.ARMForms.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.LZG2.Blocks;
using NLog;

namespace Melrevio.ARMForms.ADCServices
{
  public partial class ADCServiceFormNew : Form, ITerminalSupport, ISubscriber, ISubscriberWrite
  {
    /// <summary>
    /// Channel slots per sensor block. Each block takes 26 × 3 sixteen-bit words in the memory
    /// block, which is 13 × 8 coefficient bytes plus 13 × 4 offset bytes. GetBufSize and
    /// PutValuesIntoControls both depend on this layout.
    /// </summary>
    public const int MaxUsingChannel = 26;

    /// <summary>
    /// Gets the logger used for the status-request, reset-timer and status messages below.
    /// </summary>
    private readonly Logger _log = LogManager.GetLogger("Melrevio.ARM");

    /// <summary>
    /// Every _log.Info call in this form checks this flag first, so the value is fixed here when
    /// the form is built.
    /// </summary>
    private readonly bool _logEnabled = false;

    /// <summary>
    /// Coefficient controls, one per sensor block that has outputs, kept in the same order as
    /// _sensorBlocks. Save, write, load and reset all address them by the _sensorBlocks index.
    /// </summary>
    private readonly List<ADCSettingUCNew> _adcBlockCoeffsControls = new List<ADCSettingUCNew>();

    /// <summary>
    /// Zero-offset controls, built in the same loop and kept in the same order as
    /// _adcBlockCoeffsControls, so index i refers to the same block in both lists.
    /// </summary>
    private readonly List<ADCSettingUCNew> _zeroOffsetControls = new List<ADCSettingUCNew>();

    /// <summary>
    /// Таймер опроса статуса ожидания связан с тем, что опрашивать статус можно лишь с заданным интервалом, но в
    /// процедуру обработки тиков этого таймера мы не можем делать вызовов запросов на чтение, так как этим мы не только
    /// пошлем лишний запрос, но и тактики сами запускать не можем, для этого используем System.Windows.Forms.Timer как
    /// средство, позволяющее делать периодические запросы статуса.
    /// </summary>
    private readonly System.Windows.Forms.Timer _readStatusTimer = new System.Windows.Forms.Timer();

    /// <summary>
    /// Time of the last write reply or keep-alive. IdleTimerCallback sends CmdResetTimer once this
    /// is a minute old.
    /// </summary>
    private DateTime _lastWriteOperationTime = DateTime.Now;

    /// <summary>
    /// Номера команд для вызова MemoryReader.Add 
    /// </summary>
    private const int CmdIdReadValues = 0;

    /// <summary>
    /// Read id that Handle treats like CmdIdReadValues, except that the byte-4 check on the reply
    /// is skipped.
    /// </summary>
    private const int CmdIdReadValues2 = 20;

    /// <summary>
    /// Read id for status polls. Handle reads the status from byte 6 of the reply.
    /// </summary>
    private const int CmdIdReadStatus = 21;

    /// <summary>
    /// Номера команд для вызова MemoryWriter.Add 
    /// </summary>
    private const int CmdCalcOffsets =     1;
    /// <summary>
    /// Each code is written as the first Int16 of the block and is also passed as the client id, so
    /// Handle(…, MemWriterInfo, …) can tell which command just finished.
    /// </summary>
    private const int CmdCalcCoeffs =      2;
    private const int CmdWriteValues =     3;
    private const int CmdResetValues =     4;
    private const int CmdConfirmInput =    5;
    private const int CmdExit =            6;
    private const int CmdCancel =          7;
    private const int CmdResetTimer =      8;

    /// <summary>
    /// Признак того, что далее будет считываться значение АЦП для грубого канала (желтые кнопки с тремя А (без трех кружочков))
    /// </summary>
    private bool _roughFlag;
    
    /// <summary>
    /// Признак выхода: 0 выход по пользовательскому запросу, 1 - выход по закрытию формы, 2 - если мы должны выйти без выяснения, а понятно, что мы должны выйти
    /// </summary>
    private int _exitFlag;

    /// <summary>
    /// Терминал
    /// </summary>
    private Terminal _terminal;

    ///Список блоков для расчетов
    private List<CzgSensorBlock2> _sensorBlocks;

    /// <summary>
    /// Memory block of the terminal selected by AdcSetting. Every read and write on this form
    /// targets its Address.
    /// </summary>
    private LZGMemoryBlock _lzgMemoryBlock;
    /// <summary>
    /// Position in _chainsForCalculation during a coefficient run. -1 means no run is in progress,
    /// and SetBusyStatus resets it to that value on every call. A status-2 reply only prompts the
    /// user while this is 0 or more.
    /// </summary>
    private int _chainIndex = -1;

    /// <summary>
    /// Real chains selected for the current coefficient run, in configuration order and without
    /// duplicates. The operator is prompted for them one at a time.
    /// </summary>
    private readonly List<CzgRealChain2> _chainsForCalculation = new List<CzgRealChain2>();

    /// <summary>
    /// Created after the first successful read. It fires every 30 s on a thread-pool thread, not on
    /// the UI thread.
    /// </summary>
    private System.Threading.Timer _idleTimer;
    /// <summary>
    /// Time of the last status read. If this is a minute old while the form is busy, the idle
    /// callback restarts polling.
    /// </summary>
    private DateTime _lastReadStatusTime;
    /// <summary>
    /// Backing field for ModifyFlag. PutValuesIntoControls passes it to the controls as well.
    /// </summary>
    private bool _modifyFlag;

    public ADCServiceFormNew()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Assigning the same terminal again does nothing. A non-null terminal builds the form and
    /// starts the first read, so it is meant to be set once. Null closes the form.
    /// </summary>
    public Terminal Term
    {
      get
      {
        return _terminal;
      }
      set
      {
        if (_terminal == value)
          return;

        _terminal = value;

        if (_terminal != null)
          InitializeForm();
        else
          Close();
      }
    }

    /// <summary>
    /// Write and Undo are enabled only while the controls hold values that have not yet been sent
    /// to the terminal or rolled back on it.
    /// </summary>
    private bool ModifyFlag
    {
      get
      {
        return _modifyFlag;
      }
      set
      {
        _modifyFlag = value;
        toolStripButtonWriteCoeffs.Enabled = toolStripButtonUndo.Enabled = _modifyFlag;
      }
    }

    /// <summary>
    /// Configuration updates are ignored; this form keeps the blocks and chains it read in
    /// InitializeForm.
    /// </summary>
    public void UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
    {
    }

    /// <summary>
    /// Builds the controls from the terminal configuration, fills the network-block menu and sets
    /// up the status timer. It ends by queuing the initial read, whose reply in Handle fills the
    /// controls and re-enables the form.
    /// </summary>
    private void InitializeForm()
    {
      _lzgMemoryBlock = _terminal.MemMapManager[(int)LZGMemoryMapType.AdcSetting];

      Text += string.Format(@"  [{0}]", _terminal.GetCaption());

      // All real chains are passed to every control so each control can map its channels to
      // chains.
      var blocks = _terminal.Config91.ChainList.GetChainsOfType(CzgChainType2.Real).OfType<CzgRealChain2>().ToList();

      _sensorBlocks = _terminal.Config91.BlockList.GetBlocksOfType(LzgBlockType2.Module_AnalogInput).Cast<CzgSensorBlock2>().ToList();

      _adcBlockCoeffsControls.Clear();
      tabPageCoeff.Controls.Clear();
      
      int blockcount = 0;
      // Walking backwards while docking each control Left leaves the first block leftmost, because
      // WinForms docks the last-added control first. Insert(0) keeps both lists in forward order.
      // Blocks with no outputs get no controls.
      for (int index = _sensorBlocks.Count - 1; index >= 0; index--)
      {
        var sensorBlock = _sensorBlocks[index];

        if (sensorBlock.Outputs.Count <= 0)
          continue;

        // Numbering counts down from the block count. For example, with 3 blocks that all have
        // outputs, index 2 gets 3, index 1 gets 2 and index 0 gets 1.
        int num = _sensorBlocks.Count - blockcount++;
        string groupName = string.Format(@"{0} [{1}:{2}]", num, sensorBlock.Name, sensorBlock.LzgName);

        var coeffControl = new ADCSettingUCNew(groupName, ADCSettingUCNew.Mode.Coeffs, sensorBlock, blocks);
        coeffControl.Dock = DockStyle.Left;
        coeffControl.CellEndEdit += ADCSettingUcOnCellEndEdit;

        tabPageCoeff.Controls.Add(coeffControl);
        _adcBlockCoeffsControls.Insert(0, coeffControl);
        
        var zeroOffsetControl = new ADCSettingUCNew(groupName, ADCSettingUCNew.Mode.ZeroOffset, sensorBlock, blocks);
        zeroOffsetControl.Dock = DockStyle.Left;
        zeroOffsetControl.CellEndEdit += ADCSettingUcOnCellEndEdit;

        tabPageZeroOffset.Controls.Add(zeroOffsetControl);
        _zeroOffsetControls.Insert(0, zeroOffsetControl);
      }

      var networkBlocks =
        _terminal.Config91.BlockList.GetBlocksOfType(LzgBlockType2.Sensor2WireModbus)
        .OfType<CzgSensorBlockSMV2>()
        .ToList();
      // The drop-down stays disabled when the configuration has no Modbus sensor blocks. Each item
      // carries its block in Tag for OnNetworkBlockItemClick.
      NetworkBlocksButton.Enabled = networkBlocks.Count > 0;
      foreach (CzgSensorBlockSMV2 block in networkBlocks)
      {
        ToolStripItem item = NetworkBlocksButton.DropDownItems.Add(block.Name);
        item.Tag = block;
        item.Click += OnNetworkBlockItemClick;
      }


      // Default poll period. Handle changes it to 10 s after offset calculation and after writing
      // values.
      _readStatusTimer.Interval = 2000;
      _readStatusTimer.Tick += ReadStatusTimerOnTick;

      ModifyFlag = false;


      // The form stays disabled until the reply to this read arrives. A short or rejected reply
      // closes the form.
      SetBusyStatus(true);
      _terminal.MemoryReader.Add(new MemReaderInfo(_lzgMemoryBlock.Address, GetBufSize(), 0), this, CmdIdReadValues);
    }

    private void ADCSettingUcOnCellEndEdit(object sender, EventArgs eventArgs)
    {
      ModifyFlag = true;
    }

    private int GetBufSize()
    {
      // Size in 16-bit words, because Handle compares it with data.Count / 2. The two leading
      // words come before 78 words per block; for example, 2 blocks need 2 + 2 × 78 = 158 words.
      return 2 + _sensorBlocks.Count * MaxUsingChannel * 3;
    }

    private void SetBusyStatus(bool busy)
    {
      // toolStrip1.Enabled doubles as the "not busy" test in FormClosing and IdleTimerCallback.
      toolStrip1.Enabled = !busy;
      tabControl.Enabled = !busy;
      toolStripProgressBar.Visible = busy;

      // Any change of busy state ends chain stepping. Handle sets the index to 0 again only when
      // the reply to CmdCalcCoeffs arrives.
      _chainIndex = -1;
    }

    // Обработчик клика по блоку корпуса модуля
    private void OnNetworkBlockItemClick(object sender, EventArgs e)
    {
      // Items carry their Modbus block in Tag. Any other sender or tag is ignored.
      var menuItem = sender as ToolStripDropDownItem;
      if (menuItem == null) return;
      var networkBlock = menuItem.Tag as CzgSensorBlockSMV2;
      if (networkBlock == null) return;

      using (var form = new NetworkBlockView(networkBlock))
      {
        form.ShowDialog();
      }
    }

    /// <summary>
    /// The selected tab picks the command: tab 0 starts zero-offset calculation, any other tab
    /// starts coefficient calculation. The payload is the command word, the number of selected
    /// inputs, and then each control's selection bytes, with the control's index passed in. The
    /// write reply in Handle starts status polling.
    /// </summary>
    private void ToolStripButtonRunClick(object sender, EventArgs e)
    {
      var arrData = new List<byte>();

      if (tabControl.SelectedIndex == 0)
      {
        // Код команды запуска установки нуля АЦП
        arrData.AddRange(BitConverter.GetBytes((Int16)CmdCalcOffsets /*1*/));

        // Подсчитываем количесво выбранных аналоговых входов для расчетов
        int checkedCount = _zeroOffsetControls.Sum(zeroOffsetControl => zeroOffsetControl.GetSelectedCount());

        // Если нет выбранных аналоговых входов для расчетов, то выводим сообщение
        if (checkedCount == 0)
        {
          MessageBox.Show(
            Resources.ErrorNoSelectedChannels,
            Resources.ADCSettingUC_ValidateCoefValues_Ошибка, 
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
          return;
        }

        // Добавляем количество выбранных входов
        arrData.AddRange(BitConverter.GetBytes((Int16)checkedCount));
        // Добавляем номера выбранных входов в массив
        for (int index = 0; index < _zeroOffsetControls.Count; index++)
          arrData.AddRange(_zeroOffsetControls[index].GetSelectedList(index));

        SetBusyStatus(true);
        // arrData.Count / 2 is the length in 16-bit words, and BitConverter writes the Int16
        // values in host byte order.
        _terminal.MemoryWriter.Add(new MemWriterInfo(_lzgMemoryBlock.Address, arrData.Count / 2, arrData, 0), this, CmdCalcOffsets /*1*/);
      }
      else
      {
        // Код команды запуска расчета коэффициентов АЦП
        arrData.AddRange(BitConverter.GetBytes((Int16)CmdCalcCoeffs /*2*/));

        // The coefficient branch also collects the chains behind the selected channels, which
        // drive the per-chain prompts.
        int checkedCount = _adcBlockCoeffsControls.Sum(control => control.GetSelectedCount());

        // Если нет выбранных аналоговых входов для расчетов, то выводим сообщение
        if (checkedCount == 0)
        {
          MessageBox.Show(
            Resources.ErrorNoSelectedChannels,
            Resources.ADCSettingUC_ValidateCoefValues_Ошибка, 
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
          return;
        }

        // Добавляем количество выбранных входов
        arrData.AddRange(BitConverter.GetBytes((Int16)checkedCount));

        // Добавляем номера выбранных входов в массив
        var chains = new List<CzgRealChain2>();
        for (int index = 0; index < _adcBlockCoeffsControls.Count; index++)
        {
          arrData.AddRange(_adcBlockCoeffsControls[index].GetSelectedList(index));
          chains.AddRange(_adcBlockCoeffsControls[index].GetSelectedChains());
        }

        // The chains are rebuilt in configuration order rather than selection order, and Contains
        // keeps out duplicates when several selected channels share a chain.
        _chainsForCalculation.Clear();
        var allchains = _terminal.Config91.ChainList.GetChainsOfType(CzgChainType2.Real).OfType<CzgRealChain2>().ToList();
        foreach (var chain in allchains)
        {
          if (chains.Contains(chain) && !_chainsForCalculation.Contains(chain))
            _chainsForCalculation.Add(chain);
        }

        SetBusyStatus(true);
        // The reply sets _chainIndex to 0 and _roughFlag to false, so the first status-2 reply
        // prompts for the first chain.
        _terminal.MemoryWriter.Add(new MemWriterInfo(_lzgMemoryBlock.Address, arrData.Count / 2, arrData, 0), this, CmdCalcCoeffs /*2*/);
      }
    }

    /// <summary>
    /// Sends all stored values. The payload is the command word and the block count, then for each
    /// block two coefficient value sets and two offset value sets, each added with 13 as the first
    /// argument. A block that fails validation aborts the whole write.
    /// </summary>
    private void toolStripButtonWriteCoeffs_Click(object sender, EventArgs e)
    {
      // Код команды подтверждения внесения калибровочных коэффициентов
      var arrData = new List<byte>();
      arrData.AddRange(BitConverter.GetBytes((Int16)CmdWriteValues /* 3 */));

      // блоков всего 
      arrData.AddRange(BitConverter.GetBytes((Int16)_sensorBlocks.Count));

      // перечисление всех входов в блоках по порядку
      for (int index = 0; index < _sensorBlocks.Count; index++)
      {
        if( !_adcBlockCoeffsControls[index].IsValid() || !_zeroOffsetControls[index].IsValid() )
        {
          MessageBox.Show(
            Resources.ADCServiceFormNew_ValidationErr, 
            Text, 
            MessageBoxButtons.OK, 
            MessageBoxIcon.Error);
          // Resetting to 0 cancels a close in progress: when FormClosing called this method, a
          // later reply must not close the form over invalid values.
          _exitFlag = 0;
          return;
        }

        _adcBlockCoeffsControls[index].AddValuesToList(arrData, 13, 0);
        _adcBlockCoeffsControls[index].AddValuesToList(arrData, 13, 1);
        _zeroOffsetControls[index].AddValuesToList(arrData, 13, 0);
        _zeroOffsetControls[index].AddValuesToList(arrData, 13, 1);
      }

      SetBusyStatus(true);
      _terminal.MemoryWriter.Add(new MemWriterInfo(_lzgMemoryBlock.Address, arrData.Count / 2, arrData, 0), this, CmdWriteValues /* 3 */);
    }

    /// <summary>
    /// Only the command word is sent, asking the terminal to discard pending changes. The write
    /// reply clears ModifyFlag, and a later status-1 reply reloads the controls from the returned
    /// buffer.
    /// </summary>
    private void toolStripButtonUndo_Click(object sender, EventArgs e)
    {
      // Перегрузить данные из ТПТ
      SetBusyStatus(true);
      var arrData = new List<byte>();
      arrData.AddRange(BitConverter.GetBytes((Int16)CmdResetValues /*4*/));
      _terminal.MemoryWriter.Add(new MemWriterInfo(_lzgMemoryBlock.Address, arrData.Count / 2, arrData, 0), this, CmdResetValues /*4*/);
    }

    /// <summary>
    /// Writes a text file with a [KoefChanelAdc] section and an [OfsZeroChanelAdc] section. Each
    /// section has 26 lines, and each line holds one column per block, keyed by block name. Blocks
    /// with the same name share one column, and the later block's values win.
    /// </summary>
    private void toolStripButtonSave_Click(object sender, EventArgs e)
    {
      using (var sfd = new SaveFileDialog())
      {
        sfd.Filter = @"txt files|*.txt";
        sfd.CheckFileExists = sfd.CheckPathExists = false;
        sfd.InitialDirectory = Path.GetDirectoryName(Term.FullTerminalDir);
        // The file-name template depends on the configuration version, and the client name goes
        // into it with '/' replaced by '-'.
        sfd.FileName = string.Format(Term.Config.CzgVersion >= (CZGVersion)"4.5.0.7"
          ? Common.Properties.Resources.Melrevio_ADCCoeffTerminal
          : Common.Properties.Resources.Melrevio_ADCCoeffCab, Term.Config91.Client.Name.Replace("/", "-"));
        // Removing the handler before adding it keeps it from being attached twice.
        sfd.FileOk -= Common.Common.OpenSaveDialogFileOk;
        sfd.FileOk += Common.Common.OpenSaveDialogFileOk;

        if (sfd.ShowDialog() != DialogResult.OK)
          return;

        var fileName = sfd.FileName;
        fileName = Common.Common.RemoveInvalidPathChars(fileName);

        try
        {
          var coeffs = new Dictionary<string, List<float>>();
          var offsets = new Dictionary<string, List<short>>();

          foreach (var block in _sensorBlocks)
          {
            if(!coeffs.ContainsKey(block.Name))
              coeffs.Add(block.Name, new List<float>());

            if(!offsets.ContainsKey(block.Name))
              offsets.Add(block.Name, new List<short>());
          }

          for (int index = 0; index < _sensorBlocks.Count; index++)
          {
            if (!_adcBlockCoeffsControls[index].IsValid())
            {
              MessageBox.Show(
                Resources.ADCServiceFormNew_ValidationErr,
                Text,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
              return;
            }

            coeffs[_sensorBlocks[index].Name] = _adcBlockCoeffsControls[index].GetCoeffs();

            // Missing coefficient slots are padded with 1.0 so every column has 26 entries.
            int count = MaxUsingChannel - coeffs[_sensorBlocks[index].Name].Count;
            for (int i = 0; i < count; i++)
              coeffs[_sensorBlocks[index].Name].Add(1.0f);
          }

          for (int i = 0; i < _sensorBlocks.Count; i++)
          {
            if( !_zeroOffsetControls[i].IsValid() )
            {
              MessageBox.Show(
                Resources.ADCServiceFormNew_ValidationErr,
                Text,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
              return;
            }

            offsets[_sensorBlocks[i].Name] = _zeroOffsetControls[i].GetOffsets();

            // Offsets are padded in pairs of 6 and 0, half as many pairs as missing slots. For
            // example, 20 values leave 6 missing slots and get 3 pairs, which brings the column to
            // 26.
            int count = MaxUsingChannel - offsets[_sensorBlocks[i].Name].Count;
            for (int j = 0; j < count / 2; j++)
            {
              offsets[_sensorBlocks[i].Name].Add(6);
              offsets[_sensorBlocks[i].Name].Add(0);
            }
          }
          
          using (TextWriter writer = new StreamWriter(fileName))
          {
            writer.WriteLine(@"[KoefChanelAdc]");
            for (var i = 0; i < MaxUsingChannel; i++)
            {
              var line =
                string.Format(CultureInfo.InvariantCulture.NumberFormat,
                  @"{0}=", (i + 1).ToString()
                    .PadLeft(2, ' '));
              // Each block appends " value;", with coefficients to four decimals. For example, "
              // 1= 1.0000; 0.9987;" becomes " 1= 1.0000; 0.9987" after the trailing ';' is
              // removed.
              line = coeffs.Keys.Aggregate(line,
                                           (current, block) =>
                                           current +
                                           string.Format(CultureInfo.InvariantCulture.NumberFormat, @" {0:F4};", coeffs[block][i]));
              line = line.Remove(line.Length - 1);

              writer.WriteLine(line);
            }

            writer.WriteLine(@"[OfsZeroChanelAdc]");
            for (var i = 0; i < MaxUsingChannel; i++)
            {
              var line =
                string.Format(CultureInfo.InvariantCulture.NumberFormat,
                  @"{0}=", (i + 1).ToString()
                    .PadLeft(2, ' '));
              // Offsets use the same layout, with each value padded to width 2 instead of
              // formatted to four decimals.
              line = offsets.Keys.Aggregate(line,
                                            (current, block) =>
                                            current +
                                            string.Format(CultureInfo.InvariantCulture.NumberFormat, @" {0};",
                                                                                            offsets[block][i].ToString()
                                                                                              .PadLeft(2, ' ')));
              line = line.Remove(line.Length - 1);

              writer.WriteLine(line);
            }
          }
        }
        catch (UnauthorizedAccessException)
        {
          Common.Common.ShowError(Resources.AccessDeniedError);
        }
        catch (Exception exception)
        {
          // After any other failure the partly written file is deleted, so no truncated
          // calibration file is left behind.
          Common.Common.ShowError(string.Format(Melrevio.ARMLib.Properties.Resources.ADCServiceForm_ErrorSavingFile, exception.Message));
          try
          {
            if (File.Exists(fileName))
              File.Delete(fileName);
          }
          catch (IOException)
          {
            // The file stays when another program still holds it.
          }
        }
      }
    }

    /// <summary>
    /// Reads a file in the format toolStripButtonSave_Click writes. Every line after
    /// [KoefChanelAdc], except the offset header, must have one '=' and as many ';' as the first
    /// coefficient line, or the load stops with an error. Columns go to the controls by block
    /// index, and nothing is sent to the terminal.
    /// </summary>
    private void toolStripButtonLoad_Click(object sender, EventArgs e)
    {
      var ofd = new OpenFileDialog
      {
        InitialDirectory = Path.GetDirectoryName(Term.FullTerminalDir),
        Filter = @"TXT file|*.txt",
        Multiselect = false
      };

      if (ofd.ShowDialog() != DialogResult.OK)
        return;

      // Опорные позиции:
      var fileName = ofd.FileName;
      var lines = File.ReadLines(fileName).ToList();
      // Both headers are required. Lines before [OfsZeroChanelAdc] are treated as coefficients and
      // lines after it as offsets.
      int headerCoeff = lines.FindIndex(x => x.Equals(@"[KoefChanelAdc]"));
      int headerOffset = lines.FindIndex(x => x.Equals(@"[OfsZeroChanelAdc]"));
      if (headerCoeff < 0 || headerOffset < 0)
      {
        MessageBox.Show(
          Resources.ADCServiceForm_toolStripButton1_Click_1, 
          Resources.ADCServiceForm_toolStripButton1_Click_2, 
          MessageBoxButtons.OK, 
          MessageBoxIcon.Error);
        return;
      }
      
      // Теперь можно определить количество элементов в строке коэффициентов = к колчиеству ';'
      int count = lines[headerCoeff + 1].Count(x => x.Equals(';'));

      var coeffLines = new List<List<string>>();
      var offsetLines = new List<List<string>>();
      for (int i = headerCoeff + 1; i < lines.Count; i++)
      {
        if (i == headerOffset)
          continue;

        var items = new List<string>();
        string line = lines[i];
        if (line.Count(x => x.Equals(';')) != count ||
            line.Count(x => x.Equals('=')) != 1)
        {
          MessageBox.Show(
            Resources.ADCServiceForm_toolStripButton1_Click_1,
            Resources.ADCServiceForm_toolStripButton1_Click_2,
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
          return;
        }

        int pos = line.IndexOf('=');
        if( pos < 0 || pos == line.Length - 1 )
        {
          MessageBox.Show(
            Resources.ADCServiceForm_toolStripButton1_Click_1,
            Resources.ADCServiceForm_toolStripButton1_Click_2,
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
          return;
        }

        // Skips "=" and the single space after it. For example, " 1= 1.0000; 0.9987" becomes
        // "1.0000; 0.9987".
        line = line.Remove(0, pos + 2);
        // Each field is cut off before its ';', so later fields keep their leading space; in the
        // example the items are "1.0000" and " 0.9987". The loop stops when ';' is at position 0.
        while ((pos = line.IndexOf(';')) > 0)
        {
          items.Add(line.Substring(0, pos));
          line = line.Remove(0, pos + 1);
        }

        // The last field has no trailing ';' and is kept only if it is not blank.
        if (!string.IsNullOrEmpty(line.Trim()))
          items.Add(line);

        if (i < headerOffset)
          coeffLines.Add(items);
        else
          offsetLines.Add(items);
      }

      // The file needs at least one coefficient line with a column for every coefficient control.
      if (coeffLines.Count <= 0 || coeffLines[0].Count < _adcBlockCoeffsControls.Count)
      {
        MessageBox.Show(
          Resources.ADCServiceForm_toolStripButton1_Click_1,
          Resources.ADCServiceForm_toolStripButton1_Click_2,
          MessageBoxButtons.OK,
          MessageBoxIcon.Error);
        return;
      }

      for (int index = 0; index < _sensorBlocks.Count; index++)
      {
        // The coefficients and offsets of one block are loaded before the next block is checked. A
        // failure partway through leaves the earlier blocks already updated.
        if (!_adcBlockCoeffsControls[index].LoadADCCoeffs(coeffLines, index))
        {
          MessageBox.Show(
            Resources.ADCServiceForm_toolStripButton1_Click_1,
            Resources.ADCServiceForm_toolStripButton1_Click_2,
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
          return;
        }

        if (!_zeroOffsetControls[index].LoadZeroOffsets(offsetLines, index))
        {
          MessageBox.Show(
            Resources.ADCServiceForm_toolStripButton1_Click_1,
            Resources.ADCServiceForm_toolStripButton1_Click_2,
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
          return;
        }
      }

      // Loaded values exist only in the controls until the user writes them.
      ModifyFlag = true;
    }

    /// <summary>
    /// Closing is cancelled unless there is no terminal, _exitFlag is 2, or the owner is closing.
    /// While the form is busy a close request is simply swallowed. When idle, the form finishes
    /// through replies: unsent edits are written (Yes) or rolled back (No), and otherwise CmdExit
    /// is sent. The reply to CmdExit sets _exitFlag to 2 and calls Close again.
    /// </summary>
    private void ADCServiceForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (_terminal != null &&
          _exitFlag != 2 && 
          e.CloseReason != CloseReason.FormOwnerClosing )
      {
        e.Cancel = true;
        if (toolStrip1.Enabled)
        {
          if (ModifyFlag)
          {
            var dialogResult = MessageBox.Show(
              Resources.ADCServiceFormNewFormClosingUnsaved,
              Text,
              MessageBoxButtons.YesNoCancel,
              MessageBoxIcon.Warning);
            if (dialogResult == DialogResult.Cancel)
              return;

            // With _exitFlag at 1, the status-1 reply after the write or undo calls Close.
            // ModifyFlag is false by then, so the next pass sends CmdExit.
            _exitFlag = 1;

            if (dialogResult == DialogResult.Yes)
              toolStripButtonWriteCoeffs_Click(null, null);
            else
              toolStripButtonUndo_Click(null, null);
          }
          else
          {
            // Просьба к терминалу, если он ожидает ответа, то пусть возвращает нам статус 2
            _exitFlag = 1;
            SetBusyStatus(true);

            // Код команды выхода
            var arrData = new List<byte>();
            arrData.AddRange(BitConverter.GetBytes((Int16)CmdExit /*6*/));
            _terminal.MemoryWriter.Add(new MemWriterInfo(_lzgMemoryBlock.Address, arrData.Count / 2, arrData, 0), this, CmdExit);
          }
        }
      }
    }

    /// <summary>
    /// Unregistering from the reader and writer stops replies from reaching the closed form. The
    /// static flag is cleared so the terminal can open this form again.
    /// </summary>
    private void ADCServiceForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      if (_idleTimer != null)
        _idleTimer.Dispose();
      BaseTerminal.FormADCOpened = false;
      if (Term != null)
      {
        if (Term.MemoryReader != null)
          Term.MemoryReader.ExplicitRemove(this);
        if (Term.MemoryWriter != null)
          Term.MemoryWriter.ExplicitRemove(this);
      }
    }

    private void ReadStatusTimerOnTick(object sender, EventArgs eventArgs)
    {
      // The timer is used as a one-shot: each status reply decides whether to start it again.
      _readStatusTimer.Stop();
      _terminal.MemoryReader.Add(new MemReaderInfo(_lzgMemoryBlock.Address, GetBufSize(), 0), this, CmdIdReadStatus);
      _lastReadStatusTime = DateTime.Now;

      if (_logEnabled)
        _log.Info(Resources.ADCServiceFormNew_StatusRequestSent);
    }

    /// <summary>
    /// Keep-alive runs on a thread-pool thread. It sends CmdResetTimer when no write has been
    /// answered for a minute. If the form is busy and no status read has happened for a minute, it
    /// restarts polling. The WinForms timer is started through Invoke so that it runs on the UI
    /// thread.
    /// </summary>
    private void IdleTimerCallback(object state)
    {
      if ((DateTime.Now - _lastWriteOperationTime).TotalMinutes >= 1)
      {
        _lastWriteOperationTime = DateTime.Now;
        var arrData = new List<byte>();
        arrData.AddRange(BitConverter.GetBytes((Int16)CmdResetTimer /*8*/));
        _terminal.MemoryWriter.Add(new MemWriterInfo(_lzgMemoryBlock.Address, arrData.Count / 2, arrData, 0), this, CmdResetTimer);

        if (_logEnabled)
          _log.Info(Resources.ADCServiceFormNew_CommandResetTimerSent);
      }

      if (!toolStrip1.Enabled && (DateTime.Now - _lastReadStatusTime).TotalMinutes >= 1)
      {
        _lastReadStatusTime = DateTime.Now;
        toolStrip1.Invoke((MethodInvoker)(() =>
                                          {
                                              _readStatusTimer.Start();
                                          }));
      }
    }

    /// <summary>
    /// Block data starts at byte 8. Each block has 13 × 8 coefficient bytes followed by 13 × 4
    /// offset bytes, 156 bytes in all, so block 1 starts at 8 + 156 = 164. The current modify flag
    /// is passed to the controls along with the data.
    /// </summary>
    public void PutValuesIntoControls(List<byte> data)
    {
      // Перегружаем значения в визуальные контролы;
      // 6 - message header size
      // 2 - CmdReadValues
      // 2 - readStatus
      int oi = 8;
      for (int index = 0; index < _sensorBlocks.Count; index++)
      {
        int count = MaxUsingChannel / 2;
        _adcBlockCoeffsControls[index].SetADCCoeffs(data.Skip(oi).Take(count * 8).ToArray(), count, _modifyFlag);
        _zeroOffsetControls[index].SetZeroOffsets(data.Skip(oi + count * 8).Take(count * 4).ToArray(), count, _modifyFlag);
        oi += count * 12;
      }
    }

    /// <summary>
    /// Обработчик ответного сообщения от терминала
    /// </summary>
    /// <param name="data"></param>
    /// <param name="memreaderinfo"></param>
    /// <param name="clientid"></param>
    public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
    {
      // Для считывания значений
      if (clientid == CmdIdReadValues /*0*/  || clientid == CmdIdReadValues2 /*20*/)
      {
        // Если данные корректны и ответ на чтение значений, то перегружаем значения в визуальные контролы
        if (data.Count / 2 >= GetBufSize() && (data[4] == 0 || clientid == CmdIdReadValues2))
        {
          // Filling the controls before re-enabling the form keeps the user from editing stale
          // values.
          PutValuesIntoControls(data);
          SetBusyStatus(false);
          // The idle timer is created only once; due time 0 makes the first keep-alive check run
          // at once.
          if (_idleTimer == null)
            _idleTimer = new System.Threading.Timer(IdleTimerCallback, this, 0, 30000);
        }
        else
        {
          // Данные не получены или терминал занят, закрываем форму
          MessageBox.Show(
            Resources.ADCServiceFormNew_Handle_Busy, 
            Text, 
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
          // Setting 2 lets FormClosing pass the close through instead of cancelling it and trying
          // to talk to the terminal.
          _exitFlag = 2;
          Close();
        }
      }
      // Проверка статуса терминала при вычислении нулей и коэффициентов АЦП
      else if (clientid == CmdIdReadStatus /*21*/)
      {
        // Статус готовности
        int status = data.Count >= 8 ? data[6] : 3; // 0 - Ожидание, 1 - Готовность, 2 - Низкий уровень на входе;
        if (_logEnabled)
          _log.Info(string.Format(Resources.ADCServiceFormNew_Status, status));

        // The terminal is still working, so another poll is scheduled after the current interval.
        if (status == 0)
        {
          // Запустить таймер опроса статуса
          _readStatusTimer.Start();
        }
        else
        {
          // В случае, если пришел ответ об удачном завершении операции вычисления "0", выводиться соответствующее сообщение,
          // также, если терминал не в состоянии ожидания, то выводиться сообщение об ошибке.
          if (status == 1)
          {
            SetBusyStatus(false);
            // During a close sequence, reaching the ready state completes the close. Otherwise the
            // controls are refreshed when the reply is long enough.
            if (_exitFlag > 0)
              Close();
            else
            {
              //перегружаем значения в визуальные контролы
              if (data.Count / 2 >= GetBufSize())
                PutValuesIntoControls(data);
            }
          }
          else if (status == 2 && _chainIndex >= 0)
          {
            // Once every chain has been confirmed, later status-2 replies only keep polling until
            // the terminal reports ready.
            if (_chainIndex >= _chainsForCalculation.Count)
            {
              // Запустить таймер опроса статуса
              _readStatusTimer.Start();
            }
            else
            {
              //перегружаем значения в визуальные контролы
              if (data.Count / 2 >= GetBufSize())
                PutValuesIntoControls(data);

              // Выводим диалоговое сообщение с предложением кнопок
              // Не прерывать
              // Прервать
              var commandData = new List<byte>();

              // Yes confirms that the signal named in GetMessage is connected, and No cancels the
              // input. The write reply advances the chain stepping and starts polling again.
              if (MessageBox.Show(
                GetMessage(), 
                Text, 
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) == DialogResult.Yes)
              {
                // Не прерывать
                // Код команды подтверждения ввода
                commandData.AddRange(BitConverter.GetBytes((Int16)CmdConfirmInput));
                _terminal.MemoryWriter.Add(new MemWriterInfo(_lzgMemoryBlock.Address, commandData.Count / 2, commandData, 0), this, CmdConfirmInput);
              }
              else
              {
                // Прервать
                // Код команды отмены ввода
                commandData.AddRange(BitConverter.GetBytes((Int16)CmdCancel));
                _terminal.MemoryWriter.Add(new MemWriterInfo(_lzgMemoryBlock.Address, commandData.Count / 2, commandData, 0), this, CmdCancel);
              }
            }
          }
          else
          {
            // Status 2 with no chain run in progress, and any other status value, end the
            // operation with an error and re-enable the form.
            MessageBox.Show(
              Resources.ADCServiceFormNew_Handle_OperationFailed,
              Resources.ADCSettingUC_ValidateCoefValues_Ошибка, 
              MessageBoxButtons.OK,
              MessageBoxIcon.Error);
            SetBusyStatus(false);
            if (_exitFlag > 0)
              Close();
          }
        }
      }
    }

    public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
    {
      // A failed read re-enables the form. During a close sequence, _exitFlag is set to 2 so the
      // form closes without another attempt to reach the terminal.
      SetBusyStatus(false);
      MessageBox.Show(
        Resources.HandleErrorMSG,
        Resources.ADCSettingUC_ValidateCoefValues_Ошибка, 
        MessageBoxButtons.OK,
        MessageBoxIcon.Error);

      if (_exitFlag > 0)
      {
        _exitFlag = 2;
        Close();
      }
    }

    public void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
    {
      // Any answered write counts as activity for the idle keep-alive.
      _lastWriteOperationTime = DateTime.Now;

      if (clientid == CmdExit)
      {
        _exitFlag = 2;
        // The terminal has accepted the exit, so this close goes through FormClosing without being
        // cancelled.
        Close();
      }
      else if (clientid == CmdResetTimer)
      {
        // это просто мы сбросили таймер терминала
        return;
      }
      else
      {
        // Commands other than exit and reset-timer start status polling. The interval is 2 s, or
        // 10 s after zero-offset calculation and after writing values.
        _readStatusTimer.Interval = 2000;
        if( clientid == CmdCalcOffsets )
        {
          _readStatusTimer.Interval = 10000;
          // Calculated offsets reach the controls on the next status reply, and ModifyFlag stays
          // set until they are written or rolled back.
          ModifyFlag = true;
        }
        else if( clientid == CmdWriteValues || clientid == CmdResetValues )
        {
          if( clientid == CmdWriteValues)
            _readStatusTimer.Interval = 10000;
          
          ModifyFlag = false;
        }
        else if( clientid == CmdCalcCoeffs )
        {
          // Процедура вычисления
          ModifyFlag = true;
          _chainIndex = 0;
          _roughFlag = false;
        }
        else if (clientid == CmdConfirmInput)
        {
          // A chain with a rough ADC channel takes two confirmations. For example, with chain A
          // having a rough channel and chain B not: the first confirm of A sets _roughFlag, the
          // second clears it and moves to B, and B's confirm moves the index to 2.
          if (_roughFlag)
          {
            _roughFlag = false;
            _chainIndex++;
          }
          else if (_chainIndex >= 0 && _chainIndex < _chainsForCalculation.Count)
          {
            if ((_chainsForCalculation[_chainIndex].SensorOutput as CzgSensorOutput2)?.RoughAdcChannelExists == true)
              _roughFlag = true;
            else
              _chainIndex++;
          }
        }
        
        // Запустить таймер опроса статуса
        _readStatusTimer.Start();
      }
    }

    public void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
    {
      // Same handling as a failed read, with the write-error message.
      SetBusyStatus(false);
      MessageBox.Show(
        Resources.HandleWriteErrorMsg,
        Resources.ADCSettingUC_ValidateCoefValues_Ошибка,
        MessageBoxButtons.OK,
        MessageBoxIcon.Error);

      if (_exitFlag > 0)
      {
        _exitFlag = 2;
        Close();
      }
    }

    /// <summary>
    /// Resets values only in the controls. The terminal keeps its values until Write is pressed.
    /// </summary>
    private void toolStripButtonReset_Click(object sender, EventArgs e)
    {
      for( int index = 0; index < _sensorBlocks.Count; index++ )
      {
        _adcBlockCoeffsControls[index].ResetADCCoeffs();
        _zeroOffsetControls[index].ResetZeroOffsets();
      }
      ModifyFlag = true;
    }
    
    /// <summary>
    /// Builds the prompt for _chainsForCalculation[_chainIndex], so the index must be in range. DC
    /// chains get a current or voltage text wrapped in the connect template. AC chains get a
    /// template and a multiplier chosen by the rough flag, the input type and the filter setting.
    /// Other input modes return an empty string.
    /// </summary>
    public string GetMessage()
    {
      var chain = _chainsForCalculation[_chainIndex];
      CzgSensorOutput2 sensorOutput = (CzgSensorOutput2)chain.SensorOutput;

      string message = string.Empty;
      double nominal = 0;
      switch (chain.SensorInputMode)
      {
        case InputSensorMode.DC:
          switch (chain.SensorInputType)
          {
            case SensorInputType.Current:
              message =
                string.Format(
                  Melrevio.ARMLib.Properties.Resources.ADCDCModeChannelsProps_QuestionMessage_Current,
                  chain.ChainGroup.Name,
                  chain.Name,
                  chain.SensorInputValue,
                  sensorOutput.Index + 1,
                  sensorOutput.Sensor.Name);
              break;
            case SensorInputType.Voltage:
              message =
                string.Format(
                  Melrevio.ARMLib.Properties.Resources.ADCDCModeChannelsProps_QuestionMessage_Voltage,
                  chain.ChainGroup.Name,
                  chain.Name,
                  chain.SensorInputValue,
                  sensorOutput.Index + 1,
                  sensorOutput.Sensor.Name);
              break;
          }

          message = string.Format(Melrevio.ARMLib.Properties.Resources.ADCDCModeChannelsProps_QuestionMessage_Connect, message);
          break;
        case InputSensorMode.AC:
          var smallMessage = string.Empty;
          if (_roughFlag)
          {
            switch (chain.SensorInputType)
            {
              case SensorInputType.Current:
                message = Melrevio.ARMLib.Properties.Resources.BaseADCChannelProps_QuestionMessage_Give3CurrentNominal;
                // The rough pass of a current input asks for three times the nominal value. For
                // example, a SensorInputValue of 5 gives 15, while the fine pass gives 5.
                nominal = 3;
                break;
              case SensorInputType.Voltage:
                message = Melrevio.ARMLib.Properties.Resources.BaseADCChannelProps_QuestionMessage_GiveOneVoltageNominal;
                nominal = 1;
                break;
            }
          }
          else
          {
            switch (chain.SensorInputType)
            {
              case SensorInputType.Current:
                message = Melrevio.ARMLib.Properties.Resources.BaseADCChannelProps_QuestionMessage_GiveOneCurrentNominal;
                nominal = 1;
                break;
              case SensorInputType.Voltage:
                // On the fine pass, a filtered voltage input asks for the nominal value plus a
                // note with the filter frequency. An unfiltered one asks for 0.2 of the nominal
                // value, so 100 gives 20.
                if (sensorOutput.LzgSensorOutput.Parameters.IsFilter)
                {
                  message = Melrevio.ARMLib.Properties.Resources.BaseADCChannelProps_QuestionMessage_GiveOneVoltageNominal;
                  nominal = 1;
                  smallMessage = Melrevio.ARMLib.Properties.Resources.BaseADCChannelProps_QuestionMessage_WithFreq +
                    sensorOutput.LzgSensorOutput.Parameters.FilterFrequency +
                    Melrevio.ARMLib.Properties.Resources.BaseADCChannelProps_QuestionMessage__Hz;
                }
                else
                {
                  message = Melrevio.ARMLib.Properties.Resources.BaseADCChannelProps_QuestionMessage_GiveOneFiveVoltageNominal;
                  nominal = 0.2;
                }
                break;
            }
          }

          var excitationValue = chain.SensorInputValue * nominal;
          var values = chain.SensorInputType == SensorInputType.Voltage
                         ? Melrevio.ARMLib.Properties.Resources.BaseADCChannelProps_QuestionMessage_V
                         : Melrevio.ARMLib.Properties.Resources.BaseADCChannelProps_QuestionMessage_A;
          var ac = Melrevio.ARMLib.Properties.Resources.BaseADCChannelProps_QuestionMessage_AC;

          // The inner template gets the value, the unit, the AC marker and the optional frequency
          // note. The outer template then adds the chain, its group, the sensor and the 1-based
          // output number.
          message = string.Format(message, excitationValue, values, ac, smallMessage);
          message = string.Format(
            Melrevio.ARMLib.Properties.Resources.BaseADCChannelProps_QuestionMessage_Actions,
            message,
            chain.ChainGroup.Name,
            chain.Name,
            chain.SensorInputValue,
            values,
            chain.SensorOutput.Index + 1,
            chain.SensorOutput.Sensor.Name);
          break;
      }
      return message;
    }
  }
}
