/*
 * Drives ADC zero-offset calibration for analog sensor channels on the connected terminal. Start
 * builds one channel row per sensor output of each analog-input block that feeds a signalization
 * chain. ReadData then fills the rows by decoding the terminal's zero-offset memory block. Calc,
 * Write, WriteCoefficients and Undo write short command buffers to that block's address;
 * MakeRequest then polls the block's first byte for the terminal's answer. Export and Import move
 * offsets to and from an ini-style text file, and Exit ends the session by writing stop words
 * while access is held.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Input;
using Arm4.Model;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG2.Blocks;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Channels and _sensorBlocks are filled only by Start, so the command and file methods need
    /// Start to have run first; a channel's BlockIndex is its block's position in _sensorBlocks.
    /// </summary>
    class ZeroOffsetsViewModel : PageViewModel
    {
        public const int MaxDiapasons = 6;
        public const int MaxBlocks = 6;
        /// <summary>
        /// Set by Start when any channel has a rough ADC channel; it makes Write and
        /// WriteCoefficients also send the R set of each diapason.
        /// </summary>
        public bool WeHaveRough = false;
        public List<ADCZeroOffsetChannelViewModel> Channels { get; set; }
        
        private List<CzgSensorBlock2> _sensorBlocks;
        /// <summary>
        /// First byte of the ADC service memory, stored by ReadData; Start grants Access only while
        /// it is zero.
        /// </summary>
        private byte _access;

        public bool Access { get; set; }
        public bool NoAccess { get { return !Access; } }
        public bool WriteSettings { get { return MainViewModel.Instance.IsConnected && MainViewModel.T200Static.ADCServiceModeEnabled; } }

        public bool IsStart { get; set; }
        public bool IsAutotest { get; private set; }

        /// <summary>
        /// The page is read-only when the user lacks the analog module parameter permission.
        /// </summary>
        public override bool CheckReadonly()
        {
            return !MainViewModel.AllowUserPermission(Terminal200Permissions.S_AnalogModParamO);
        }

        #region Code for the script

        /// <summary>
        /// Command codes are sent as the first 16-bit word of every request buffer written to the
        /// zero-offset block.
        /// </summary>
        const int CmdCalcOffsets = 1; // Write buffer to calculate offsets
        const int CmdSetOffsetsP = 2; // Write basic offsets
        const int CmdSetOffsetsR = 3; // Write rough offsets
        const int CmdWrite = 4; // Write all offsets
        const int CmdUndo = 5; // Return old offsets
        const int CmdExit = 7; // Stop autotest
        /// <summary>
        /// Each get returns a new command; running it marks the session started and calls Start on
        /// the current configuration.
        /// </summary>
        public ICommand StartCommand
        {
            get
            {
                return new DelegateCommand((o) =>
                {
                    IsStart = true;
                    OnPropertyChanged("IsStart");
                    Start(MainViewModel.T200Static.Config);
                });
            }
        }
        #endregion

        /// <summary>
        /// Labels for error messages built by MakeRequest; a command missing from this map would
        /// make the lookup throw KeyNotFoundException.
        /// </summary>
        public Dictionary<AdcCommands, string> CalibrationCommandNames = new Dictionary<AdcCommands, string>()
        {
            {AdcCommands.AdcCalibration, string.Format(CultureInfo.CurrentCulture, Resources.CalibrationZeroOffset, Resources.Calculate)},
            {AdcCommands.WriteValues, string.Format(CultureInfo.CurrentCulture, Resources.CalibrationZeroOffset, Resources.Write)},
            {AdcCommands.ReturnPreviousValues, string.Format(CultureInfo.CurrentCulture, Resources.CalibrationZeroOffset, Resources.Undo)},
        };

        /// <summary>
        /// In autotest mode the session starts at once, otherwise only through StartCommand; Exit
        /// is the deactivate action, so leaving the page ends the session.
        /// </summary>
        public ZeroOffsetsViewModel(bool isAutotest = false)
        {
            IsAutotest = isAutotest;
            DeactivateAction = Exit;
            if (IsAutotest)
            {
                Start(MainViewModel.T200Static.Config);
            }
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            OnPropertyChanged("IsStart");
        }

        /// <summary>
        /// Logs the message and the request bytes, then always throws InfoException, so no caller
        /// continues past a failed write or a bad answer.
        /// </summary>
        private void WriteLogOutputMessage(string errorMessage, string commandName, List<byte> request)
        {
            Logging.Error(errorMessage);
            Logging.Error(string.Format(CultureInfo.CurrentCulture, Resources.CommandFormatTerminal, string.Join(", ", request)));
            throw new InfoException(errorMessage);
        }

        // Prepare
        private void Start(CzgConfig2 config)
        {
            // Only real signalization chains are kept; a sensor output gets a row only if one of
            // these chains takes it as its sensor output.
            List<CzgRealChain2> chains = config.ChainList.GetChainsOfType(CzgChainType2.Signalization).OfType<CzgRealChain2>().ToList();
            // Sensor blocks are the analog-input blocks plus the analog-input wave-fault blocks,
            // with Union dropping duplicates; this order fixes each block's index in every
            // request.
            _sensorBlocks = config.BlockList.GetBlocksOfType(LzgBlockType2.AnalogInput).Union(config.BlockList.WaveFaultIzmerBlocks.Where(x => x.LzgBlock.BlockType == LzgBlockType2.AnalogInput).Cast<CzgBlock2>()).Cast<CzgSensorBlock2>().ToList();
            Channels = new List<ADCZeroOffsetChannelViewModel>();
            int index = 0;
            foreach (var block in _sensorBlocks)
            {
                // index is 1-based for the caption, while the row gets index - 1, the 0-based
                // position in _sensorBlocks; blocks with no matched output still take a position.
                index++;
                string blockName = IsAutotest ?
                    $"{block.Name}: {block.LzgName}"
                    : string.Format(Resources.Block012, index, block.Name, block.LzgName); ;
                foreach (var sensorOutput in block.Outputs)
                {
                    var chain = chains.FirstOrDefault(c => c.SensorOutput == sensorOutput);
                    if (chain == null) continue;
                    Channels.Add(new ADCZeroOffsetChannelViewModel(sensorOutput, chain, blockName, index - 1));
                }
            }

            WeHaveRough = Channels.Any(c => c.IsEnabledR);
            OnPropertyChanged("Channels");
            // On these configurations the user is told first, and a 6 second pause follows the
            // read inside the progress view.
            if (MainViewModel.T200Static.Cfg12AndNot8000)
                Message.Info(Resources.InitTimeForStartCalibration);
            // Autotest skips the initial read, so _access keeps its last value (zero on first
            // start) and Access is granted below.
            if (!IsAutotest)
            {   
                ProgressView.Execute(Resources.ReadDataProgress, () =>
                {
                    ReadData();
                    if (MainViewModel.T200Static.Cfg12AndNot8000)
                        Thread.Sleep(6000);
                }, false);
            }
            // Access only goes from false to true here; a nonzero service byte leaves it as it
            // was.
            if (_access == 0 && !Access) Access = true;
            OnPropertyChanged("Access");
            OnPropertyChanged("NoAccess");
        }

        // Read all data from terminal
        public void ReadBuffer()
        {
            ReadData();
        }

        /// <summary>
        /// Reads 5 bytes of the ADC service block, whose first byte becomes _access, then the whole
        /// zero-offset block, which each channel decodes; either failed read throws InfoException.
        /// </summary>
        private void ReadData()
        {
            T200 t200 = MainViewModel.T200Static;
            MemoryBlock accessBlock = t200.MemoryMap.ADCService;
            if (!t200.Connection.ReadMemoryWithSize(accessBlock, 5))
                throw new InfoException(Resources.FailedToReadValuesADCCalibration);
            _access = accessBlock.Data[0];
            MemoryBlock dataBlock = t200.MemoryMap.ADCZeroOffsets;
            if (!t200.Connection.ReadMemoryIntoBlock(dataBlock))
                throw new InfoException(Resources.FailedToReadValuesZeroOffset);
            foreach (ADCZeroOffsetChannelViewModel channel in Channels) channel.Update(dataBlock);
        }
        // Calculate ADC zero offsets
        public void Calc()
        {
            // The request is the command, the block count, then for each block its index and a
            // 16-bit mask of selected outputs; with outputs 0 and 3 selected the mask is 1 | 8 =
            // 9, and a block with none selected sends 0.
            ReadData();
            List<byte> request = new List<byte>();
            request.AddRange(BitConverter.GetBytes((short)CmdCalcOffsets));
            request.AddRange(BitConverter.GetBytes((short)_sensorBlocks.Count));
            for (int blockIndex = 0; blockIndex < _sensorBlocks.Count; blockIndex++)
            {
                request.AddRange(BitConverter.GetBytes((short)blockIndex));

                UInt16 outputs = 0;
                foreach (var channel in Channels.Where(c => c.BlockIndex == blockIndex))
                    if (channel.IsSelected) outputs |= (UInt16)(1 << channel.Output.Index);
                request.AddRange(BitConverter.GetBytes(outputs));
            }
            
            MakeRequest(request, false, AdcCommands.AdcCalibration);
        }

        /// <summary>
        /// Writes the request, then polls once a second up to Features.MaxTimeWaitTerminal times
        /// until the block's first byte is nonzero; a failed read just waits for the next poll. 1
        /// is success; 0 after the last poll means no answer and any other value an error, and both
        /// throw. On success channels decode the answered block, and with exit set CmdExit is
        /// written to close the operation.
        /// </summary>
        private void MakeRequest(List<byte> request, bool exit, AdcCommands cmd)
        {
            T200 t200 = MainViewModel.T200Static;
            MemoryBlock dataBlock = t200.MemoryMap.ADCZeroOffsets;

            string commandName = CalibrationCommandNames[cmd];
            if (!t200.Connection.WriteMemoryLaddr(dataBlock.Address, request.ToArray()))
                WriteLogOutputMessage(string.Format(CultureInfo.CurrentCulture, Resources.TheOperationCompletedWithAnError, commandName, Resources.FailedToWriteZeroOffsetBuffer),
                    commandName,
                    request);
            byte response = 0;
            // Wait complete
            for (byte i = 0; response == 0 && i < Features.MaxTimeWaitTerminal; i++)
            {
                Thread.Sleep(1000);

                // Read from controller answer
                if (!t200.Connection.ReadMemoryIntoBlock(dataBlock)) continue;
                response = dataBlock.Data[0];
                
            }
            if (response != 1)
            {
                string errorMessage = response == 0 ? Resources.ZeroOffsetsErrorNoResponse : Resources.ZeroOffsetsError;
                WriteLogOutputMessage(string.Format(CultureInfo.CurrentCulture, Resources.TheOperationCompletedWithAnError, commandName, errorMessage),
                    commandName,
                    request);
            }

            foreach (ADCZeroOffsetChannelViewModel channel in Channels) channel.Update(dataBlock);
            if (exit) t200.Connection.Client.WriteWord(dataBlock.Address, CmdExit);
        }

        // Return original values
        public void Undo()
        {
            // Sends only the command word and, like Write, writes CmdExit after a successful
            // answer.
            List<byte> request = new List<byte>();
            request.AddRange(BitConverter.GetBytes((short)CmdUndo));
            
            MakeRequest(request, true, AdcCommands.ReturnPreviousValues);
        }

        /// <summary>
        /// Sends each diapason's P set, and its R set when any channel has one, without the
        /// CmdWrite commit and exit that Write adds.
        /// </summary>
        public void WriteCoefficients()
        {
            for (int diapason = 0; diapason < MaxDiapasons; diapason++)
            {
                WriteDiapason(diapason, true);
                if (WeHaveRough)
                    WriteDiapason(diapason, false);
            }
        }

        /// <summary>
        /// Write zero offsets in ADC
        /// </summary>
        public void Write()
        {
            // Same per-diapason uploads as WriteCoefficients, then CmdWrite through MakeRequest,
            // which waits for the answer and writes CmdExit.
            for (int diapason = 0; diapason < MaxDiapasons; diapason++)
            {
                WriteDiapason(diapason, true);
                if (WeHaveRough)
                    WriteDiapason(diapason, false);
            }
            List<byte> request = new List<byte>();
            request.AddRange(BitConverter.GetBytes((short)CmdWrite));

            MakeRequest(request, true, AdcCommands.WriteValues);
        }

        /// <summary>
        /// The request is command 2 for P or 3 for R, the diapason, the count of selected channels,
        /// then per selected channel in block order a block index, output index and offset as
        /// 16-bit words. No answer is polled; only a failed write throws.
        /// </summary>
        private void WriteDiapason(int d, bool isP)
        {
            List<byte> request = new List<byte>();
            request.AddRange(BitConverter.GetBytes((short)(isP ? CmdSetOffsetsP : CmdSetOffsetsR)));
            request.AddRange(BitConverter.GetBytes((short)d));
            request.AddRange(BitConverter.GetBytes((short)Channels.Count(c => c.IsSelected)));
            for (int blockIndex = 0; blockIndex < _sensorBlocks.Count; blockIndex++)
            {
                foreach (ADCZeroOffsetChannelViewModel channel in Channels.Where(c => c.BlockIndex == blockIndex && c.IsSelected))
                {
                    request.AddRange(BitConverter.GetBytes((short)blockIndex));
                    request.AddRange(BitConverter.GetBytes((short)channel.Output.Index));
                    request.AddRange(BitConverter.GetBytes((short)(isP ? channel.OffsetP[d].Offset : channel.OffsetR[d].Offset)));
                }
            }
            T200 t200 = MainViewModel.T200Static;
            if (!t200.Connection.WriteMemoryLaddr(t200.MemoryMap.ADCZeroOffsets.Address, request.ToArray()))
            {
                string commandName = string.Format(CultureInfo.CurrentCulture, Resources.CalibrationZeroOffset, Resources.Write);
                WriteLogOutputMessage(string.Format(CultureInfo.CurrentCulture, Resources.TheOperationCompletedWithAnError, commandName, Resources.FailedToWriteZeroOffsetBuffer),
                    commandName,
                    request);
            }
        }

        /// <summary>
        /// Writes UTF-8 text with one channel per line as the name, " = " and six "R; P;" pairs;
        /// '=' in names becomes 'e' so Import can split each line at '='.
        /// </summary>
        public void Export(string filename)
        {
            using (StreamWriter sw = new StreamWriter(filename, false, Encoding.UTF8))
            {
                string block = string.Empty; // For group by Block
                foreach (ADCZeroOffsetChannelViewModel channel in Channels)
                {
                    // The assignment inside the interpolation updates block, so consecutive
                    // channels of one block share a single [block] header line.
                    if (block != channel.Block) sw.WriteLine($"[{block = channel.Block}]");
                    string name = channel.Name.Replace('=','e');
                    sw.Write($"{name} = ");
                    for (int i = 0; i < MaxDiapasons; i++)
                        sw.Write($"{channel.OffsetR[i].Offset}; {channel.OffsetP[i].Offset};");
                    sw.WriteLine();
                }
            }
        }

        /// <summary>
        /// Non-empty lines starting with '[' set the current block by dropping their first and last
        /// characters; other lines go to the channel with that block and the same 'e'-for-'=' name,
        /// and unmatched lines are ignored.
        /// </summary>
        public void Import(string fileName)
        {
            string[] lines = File.ReadAllLines(fileName, Encoding.UTF8);
            string block = string.Empty; // Block from ini-file
            foreach (var line in lines.Where(l => l.IsNotEmpty()))
            {
                // Block line
                if (line[0] == '[')
                    block = line.Substring(1, line.Length - 2);
                else // Channel line
                {
                    string[] parts = line.Split('=');
                    // Export writes "name = ", so TrimEnd removes the space before '='; the space
                    // after it is trimmed per value by the channel's Import.
                    string name = parts[0].TrimEnd();
                    var channel = Channels.FirstOrDefault(c => c.Block == block && c.Name.Replace('=', 'e') == name);
                    channel?.Import(parts[1]);
                }
            }
        }

        /// <summary>
        /// Writes CmdExit to the zero-offset block and 6 to the ADC service block only while Access
        /// is held, then drops Access; IsStart and IsUpdated are cleared either way.
        /// </summary>
        public void Exit()
        {
            IsStart = false;
            if (Access)
            {
                T200 t200 = MainViewModel.T200Static;
                t200.Connection.Client.WriteWord(t200.MemoryMap.ADCZeroOffsets.Address, CmdExit);
                t200.Connection.Client.WriteWord(t200.MemoryMap.ADCService.Address, 6);
                Access = false;
            }
            IsUpdated = false;
        }
    }

    /// <summary>
    /// One row per sensor output, holding six P and six R offset cells filled from terminal memory
    /// by Update or from a file by Import.
    /// </summary>
    class ADCZeroOffsetChannelViewModel : ViewModelBase
    {
        public readonly CzgSensorOutput2 Output;
        public readonly int BlockIndex;
        public string Block { get; set; }
        public int Index { get { return Output.Index + 1; } }
        public string Name { get; set; }
        public bool IsEnabledR { get { return Output.RoughAdcChannelExists; } }
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value;  OnPropertyChanged("IsSelected"); }
        }

        /// <summary>
        /// Largest allowed absolute offset, from the output's RC value or 999 when there is none;
        /// both cell validation and Import check against it.
        /// </summary>
        public int MaxOffset { get { return Output.LzgSensorOutput.RCValue?.MaxZeroOffset ?? 999; } }
        public List<ADCZeroOffsetChannelDiapason> OffsetR { get; set; }
        public List<ADCZeroOffsetChannelDiapason> OffsetP { get; set; }

        public ADCZeroOffsetChannelViewModel(CzgSensorOutput2 output, CzgChain2 chain, string block, int blockIndex)
        {
            Block = block;
            BlockIndex = blockIndex;
            Output = output;
            Name = string.Format("{0} - {1}", output.Name, chain.FullName);
            // Rows start selected, so commands cover every channel until the user clears some.
            _isSelected = true;
            OffsetP = new List<ADCZeroOffsetChannelDiapason>();
            OffsetR = new List<ADCZeroOffsetChannelDiapason>();
            // All six diapasons get cells; each cell's Enabled marks whether this output really
            // has that diapason.
            for (int i = 0; i < ZeroOffsetsViewModel.MaxDiapasons; i++)
            {
                OffsetP.Add(new ADCZeroOffsetChannelDiapason(this, i, false));
                OffsetR.Add(new ADCZeroOffsetChannelDiapason(this, i, true));
            }
        }

        public void Update(MemoryBlock data)
        {
            for (int i = 0; i < ZeroOffsetsViewModel.MaxDiapasons; i++)
            {
                // Indexes 16-bit words: word 0 is skipped, each diapason spans MaxBlocks blocks of
                // 26 words, and R sits 26 bytes after P. Example: diapason 1, block 2, output 3
                // gives d = 1 + 156 + 52 + 3 = 212, so P is read at byte 424 and R at byte 450.
                var d = 1 + i * ZeroOffsetsViewModel.MaxBlocks * 26 + BlockIndex * 26 + Output.Index;

                OffsetP[i].Offset = BitConverter.ToInt16(data.Data, d * 2); ;
                OffsetR[i].Offset = BitConverter.ToInt16(data.Data, d * 2 + 26); ;
            }
            OnPropertyChanged("OffsetP");
            OnPropertyChanged("OffsetR");
        }

        /// <summary>
        /// Zeroes every offset locally; nothing is written to the terminal.
        /// </summary>
        public void Reset()
        {
            for (int i = 0; i < ZeroOffsetsViewModel.MaxDiapasons; i++)
            {
                OffsetP[i].Offset = 0;
                OffsetR[i].Offset = 0;
            }
            OnPropertyChanged("OffsetP");
            OnPropertyChanged("OffsetR");
        }

        /// <summary>
        /// Expects R and P per diapason in Export's order. A pair where either value exceeds
        /// MaxOffset in magnitude is skipped and the old values stay; a missing or unparsable value
        /// is logged and only that diapason is skipped.
        /// </summary>
        public void Import(string line)
        {
            string[] values = line.Split(';');

            for (int i = 0; i < ZeroOffsetsViewModel.MaxDiapasons; i++)
            {
                try
                {
                    var r = Int32.Parse(values[i * 2].Trim());
                    var p = Int32.Parse(values[i * 2 + 1].Trim());
                    if (Math.Abs(r) > MaxOffset || Math.Abs(p) > MaxOffset) continue;
                    OffsetR[i].Offset = r;
                    OffsetP[i].Offset = p;
                }
                catch (Exception ex)
                {
                    Logging.Error(Resources.ErrorDuringImportInZeroOffsetSection, ex);
                }
            }
        }
    }

    /// <summary>
    /// One offset cell; through IDataErrorInfo, bound controls show a range error for Offset.
    /// </summary>
    class ADCZeroOffsetChannelDiapason : ViewModelBase<ADCZeroOffsetChannelViewModel>, IDataErrorInfo
    {
        public bool Enabled { get; set; }

        private int _offset;
        public int Offset
        {
            get { return _offset; }
            set { _offset = value; OnPropertyChanged("Offset"); }
        }
        public ADCZeroOffsetChannelDiapason(ADCZeroOffsetChannelViewModel owner, int diapason, bool rough) : base(owner)
        {
            // Enabled only for diapasons the output has, and for R cells only when it also has a
            // rough ADC channel.
            Enabled = diapason < owner.Output.Diapasons.Count && (!rough || owner.Output.RoughAdcChannelExists);
        }

        public string this[string columnName]
        {
            get
            {
                // An empty string means valid, so only an Offset beyond plus or minus MaxOffset
                // yields the range message.
                return (columnName == "Offset" && Math.Abs(Offset) > Owner.MaxOffset) ? String.Format(Resources.TheValueMustBeInTheRange, -Owner.MaxOffset, Owner.MaxOffset) : string.Empty;
            }
        }

        public string Error { get; }
    }   
}
