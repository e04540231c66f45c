/*
 * Runs ADC coefficient calibration on the connected terminal through the ADCService and ADCMasks
 * memory buffers. Start builds one channel entry per sensor-block output that has a real chain.
 * Each command writes a command word, plus any arguments, to the service buffer address. Most
 * commands then poll status byte 2 and call ReadData to refresh flags and per-channel coefficients
 * from both buffers. _updateLock keeps timer reads, commands and buffer releases from running at
 * the same time, and Start must run first because it fills Channels and SensorBlocks. Export and
 * Import move coefficients through a text file of [block] sections, and Import sends the values to
 * the terminal through Reset(true).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;

namespace Arm4.View
{
    /// <summary>
    /// A page view model whose DeactivateAction is Exit, so leaving the page undoes an active
    /// calibration and releases the service buffer.
    /// </summary>
    class CoeffsViewModel : PageViewModel
    {
        #region PublicVariables
        /// <summary>
        /// CheckFile accepts imported coefficients only within MinCoeffValue..MaxCoeffValue
        /// inclusive, and Reset checks manual input against MinCoeffValue and a literal 1.
        /// </summary>
        public const double MaxCoeffValue = 1.0;
        public const double MinCoeffValue = 0.6;

        public List<ADCCoeffChannelViewModel> Channels { get; set; }

        /// <summary>
        /// Holds the display values 1 to 6, while Reset and GetMasks index the per-range
        /// coefficient entries from 0.
        /// </summary>
        public List<int> Diapasons { get; }

        public int SelectedDiapason
        {
            get { return _selectedDiapason; }
            // The range-select command (code 10) is handed off before the field is stored, so the
            // stored value does not depend on the write having finished.
            set
            {
                MakeSelCmd(10, value);
                _selectedDiapason = value;
            }
        }

        public List<CzgSensorBlock2> SensorBlocks { get; set; }

        public int SelectedBlock
        {
            get { return _selectedBlock; }
            // The field is assigned only after SelectBlock returns, so a failed status check
            // leaves the previous block selected, because SelectBlock throws.
            set
            {
                MakeSelCmd(9, value);
                SelectBlock(value);
                _selectedBlock = value;
            }
        }

        public bool Auto
        {
            get { return _auto; }
            // Only sends command 7; _auto changes when ReadData next reads bit 1 of status byte 4.
            set { MakeSelCmd(7, value ? 1 : 0); }
        }

        public bool View
        {
            get { return _view; }
            // Only sends command 8; _view follows bit 2 of status byte 4 on the next ReadData.
            set { MakeSelCmd(8, value ? 1 : 0); }
        }

        public bool Calibration { get; set; }

        public bool NoCalibration
        {
            get { return !Calibration; }
        }

        /// <summary>
        /// Set in Start when any channel output has a rough ADC channel; Reset then also sends
        /// rough coefficients and full rough masks.
        /// </summary>
        public bool WeHaveRough;

        public bool Access { get; set; }

        public bool NoAccess
        {
            get { return !Access; }
        }

        public int TimerCounter
        {
            get { return _timerResetCounter; }
            set { _timerResetCounter = value; }
        }

        public bool IsAccess
        {
            // True while byte 0 of the last service-buffer read is zero, or before any read has
            // set it.
            get { return _access == 0; }
        }

        public bool WriteSettings
        {
            get { return MainViewModel.Instance.IsConnected && MainViewModel.T200Static.ADCServiceModeEnabled; }
        }

        public bool IsStart { get; set; }

        public bool IsAutotest { get; private set; }

        /// <summary>
        /// Status byte 2 of the service buffer: MakeRequest keeps polling while it is 0, treats 1
        /// as success and any other value as failure.
        /// </summary>
        public byte Result;

        /// <summary>
        /// Text used in error messages to name the command that failed; MakeRequest, MakeSelCmd and
        /// SelectBlock look commands up here with the dictionary indexer.
        /// </summary>
        public Dictionary<AdcCommands, string> CalibrationCommandNames = new Dictionary<AdcCommands, string>
        {
            {AdcCommands.AdcCalibration, string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.AdcCalibrationCoeffs, Cfg.Properties.Resources.Calibration)},
            {AdcCommands.WriteValues, string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.AdcCalibrationCoeffs, Cfg.Properties.Resources.Write)},
            {AdcCommands.ReturnPreviousValues, string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.AdcCalibrationCoeffs, Cfg.Properties.Resources.Undo)},
            {AdcCommands.ModeAutoсhangeOfCoefficients, Cfg.Properties.Resources.ChangeAutoAdcCalibration},
            {AdcCommands.ViewMode, Cfg.Properties.Resources.ChangeViewAdcCalibration},
            {AdcCommands.SelectBlock, Cfg.Properties.Resources.ChangeBlockAdcCalibration},
            {AdcCommands.SelectRange, Cfg.Properties.Resources.ChangeDiapasonAdcCalibration}
        };

        #endregion

        #region PrivateVariables

        private int _selectedDiapason;
        private int _selectedBlock;
        private bool _view;
        private bool _auto;
        private byte _access;
        /// <summary>
        /// Guards every read or write of the service buffer made by the timer, commands, selection
        /// tasks and ReleaseBuffer.
        /// </summary>
        private readonly object _updateLock = new object();
        /// <summary>
        /// Counts timer ticks since the last read or write; ReadData, MakeSelCmd and ResetTimer set
        /// it back to 0.
        /// </summary>
        public int _timerResetCounter;

        #endregion

        #region PublicMethods

        public CoeffsViewModel(bool isAutotest = false)
        {
            IsAutotest = isAutotest;

            // In autotest mode Start skips the initial read, so flags keep their defaults until a
            // command or timer tick reads the buffer.
            Diapasons = Enumerable.Range(1, 6).ToList();

            DeactivateAction = Exit;
            if (isAutotest) Start(MainViewModel.T200Static.Config);
        }

        public override bool CheckReadonly()
        {
            // The page is read-only when the user lacks the analog-module parameter permission.
            return !MainViewModel.AllowUserPermission(Terminal200Permissions.S_AnalogModParamO);
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            OnPropertyChanged("IsStart");
        }

        /// <summary>
        /// Logs the message and the request bytes joined with commas, then throws, so no caller
        /// continues after a failed write. For example, request {9, 0, 3, 0} is logged as "9, 0, 3,
        /// 0".
        /// </summary>
        private void WriteLogOutputMessage(string errorMessage, List<byte> request)
        {
            Logging.Error(errorMessage);
            Logging.Error(string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.CommandFormatTerminal, string.Join(", ", request)));
            throw new InfoException(errorMessage);
        }

        public void Start(CzgConfig2 config)
        {
            IsStart = true;
            OnPropertyChanged("IsStart");
            // Only real chains can supply a channel, so outputs without one get no row.
            var chains = config.ChainList.GetChainsOfType(CzgChainType2.Real).OfType<CzgRealChain2>().ToList();
            // Block17 blocks from the main list are merged with Block17 wave-fault blocks, and
            // Union drops duplicates. Cast throws if any merged block is not a CzgSensorBlock2.
            SensorBlocks = config.BlockList.GetBlocksOfType(LzgBlockType2.Block17).Union(
                config.BlockList.WaveFaultIzmerBlocks.Where(x => x.BlockType == LzgBlockType2.Block17)).Cast<CzgSensorBlock2>().ToList();

            Channels = new List<ADCCoeffChannelViewModel>();

            // i gives a 1-based number for display names, while the stored index i - 1 is
            // zero-based and matches the block's position in SensorBlocks, which Reset's mask loop
            // uses.
            var i = 0;
            foreach (var block in SensorBlocks)
            {
                i++;
                string blockName = IsAutotest ? $"{block.Name}: {block.LzgName}" : string.Format(Cfg.Properties.Resources.Block012, i, block.Name, block.LzgName);

                foreach (var output in block.Outputs)
                {
                    // Outputs are matched to chains by reference, not by value equality.
                    var chain = chains.FirstOrDefault(c => ReferenceEquals(c.SensorOutput, output));
                    if (chain == null) continue;

                    Channels.Add(new ADCCoeffChannelViewModel(output, chain, blockName, i - 1));
                }
            }
            WeHaveRough = Channels.Any(c => c.Output.RoughAdcChannelExists);

            OnPropertyChanged("Channels");
            OnPropertyChanged("SensorBlocks");

            // In Cfg12AndNot8000 mode the terminal needs time before calibration can start, so the
            // user is told and the first read waits 6 seconds.
            if (MainViewModel.T200Static.Cfg12AndNot8000) Message.Info(Cfg.Properties.Resources.InitTimeForStartCalibration);
            if (!IsAutotest) ProgressView.Execute(Cfg.Properties.Resources.ReadDataProgress, () =>
            {
                if (MainViewModel.T200Static.Cfg12AndNot8000) Thread.Sleep(6000);
                ReadData();
            }, false, false);

            // Access is only ever turned on here, when the terminal reports access byte 0; Exit
            // turns it off.
            if (_access == 0 && !Access) Access = true;
            OnPropertyChanged("Access");
            OnPropertyChanged("NoAccess");

            OnPropertyChanged("WeHaveRough");
        }

        protected void SelectBlock(int block)
        {
            // In Cfg12AndNot8000 mode the status is polled every 2 seconds until it is nonzero or
            // MaxTimeWaitTerminal attempts have passed. In other modes Result holds whatever the
            // last read or command left.
            if (MainViewModel.T200Static.Cfg12AndNot8000) Message.Info(Cfg.Properties.Resources.TimeExitForChangeBlockMode);
            var t200 = MainViewModel.T200Static;
            var mb = t200.MemoryMap.ADCService;
            byte numReadStatus = 0;
            var consoleMessage = CalibrationCommandNames[AdcCommands.SelectBlock];
            if (MainViewModel.T200Static.Cfg12AndNot8000)
                ProgressView.Execute(Cfg.Properties.Resources.Processing, () =>
                {
                    Result = 0;
                    // The post-increment leaves numReadStatus one above the limit only when every
                    // attempt ran. With a limit of 3, reads run at counts 0, 1 and 2; the fourth
                    // test sees 3 < 3 fail and leaves 4, which selects the no-response message.
                    while (Result == 0 && numReadStatus++ < Features.MaxTimeWaitTerminal)
                    {
                        Thread.Sleep(2000);
                        if (!t200.Connection.ReadMemoryWithSize(mb, 5))
                            continue;

                        Result = mb.Data[2];
                    }
                }, false, false);

            if (Result != 1)
            {
                var errorMessage = numReadStatus > Features.MaxTimeWaitTerminal ? Cfg.Properties.Resources.CalibrationErrorNoResponse : Cfg.Properties.Resources.CalibrationError;
                // The buffer is released only when the terminal never answered; a nonzero failure
                // status is reported without a release.
                if (Result == 0) ReleaseBuffer();
                // The logged bytes mirror the select-block command: code 9, then the block number,
                // each as a two-byte short.
                WriteLogOutputMessage(string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.TheOperationCompletedWithAnError, consoleMessage, errorMessage), new List<byte> { 9, 0, (byte)block, 0 });
            }
        }

        public void ReadBuffer()
        {
            ReadData();
        }

        /// <summary>
        /// Reads the service block (access byte 0, status byte 2, flag bits in byte 4), then the
        /// mask block, and passes both with the current range and block to every channel. It
        /// returns silently when no service buffer is mapped and throws when a read fails.
        /// </summary>
        private void ReadData()
        {
            var t200 = MainViewModel.T200Static;
            var verifyBuffer = t200.MemoryMap?.ADCService;
            if (verifyBuffer == null) return;
            if (!t200.Connection.ReadMemoryIntoBlock(verifyBuffer))
                throw new InfoException(Cfg.Properties.Resources.FailedToReadValuesADCCalibration);

            var verifyData = verifyBuffer.Data;
            _access = verifyData[0];
            Result = verifyData[2];
            Calibration = (verifyData[4] & 0x01) > 0;
            _auto = (verifyData[4] & 0x02) > 0;
            _view = (verifyData[4] & 0x04) > 0;
            OnPropertyChanged("Calibration");
            OnPropertyChanged("NoCalibration");
            OnPropertyChanged("Auto");
            OnPropertyChanged("View");

            var maskBuffer = t200.MemoryMap.ADCMasks;
            if (!t200.Connection.ReadMemoryIntoBlock(maskBuffer))
                throw new InfoException(Cfg.Properties.Resources.FailedToReadCommitValues);

            foreach (var channel in Channels) channel.UpdateCoeffs(verifyBuffer, maskBuffer, _selectedDiapason, _selectedBlock, Calibration);
            _timerResetCounter = 0;
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            // While calibrating, the counter is pre-incremented and data is re-read on every
            // second tick, since ReadData sets it to 0. Otherwise the post-increment lets ticks 0
            // to 29 pass, sends ResetTimer when the counter is 30, and ResetTimer then sets it
            // back to 0.
            lock (_updateLock)
            {
                if (Calibration && ++_timerResetCounter >= 2)
                    ReadData();
                else if (!Calibration && !(_timerResetCounter++ < 30))
                    ResetTimer();
            }
        }

        public void StartCalibration()
        {
            // Sends the calibration command, waits for a status, then refreshes the view.
            MakeCmd((int)AdcCommands.AdcCalibration);
        }

        public void StopCalibration()
        {
            // The stop command is sent only when the last read showed calibration active.
            if (Calibration)
                MakeCmd((int)AdcCommands.Stop);
        }

        private void MakeCmd(int cmd)
        {
            // The lock is held across the write, the status polling and the refresh, so timer
            // reads cannot run between them.
            lock (_updateLock)
            {
                var request = new List<byte>();
                request.AddRange(BitConverter.GetBytes((short)cmd));
                MakeRequest(request, (AdcCommands)cmd);

                ReadData();
            }
        }

        private void MakeSelCmd(int cmd, int sel)
        {
            // The request is the command and the selection value as two-byte shorts in machine
            // byte order. For example, block 3 gives 9, 0, 3, 0 on little-endian hardware. No
            // status is polled and no refresh follows.
            Utility.StartNewTaskWithSaveCulture(() =>
            {
                lock (_updateLock)
                {
                    var request = new List<byte>();
                    request.AddRange(BitConverter.GetBytes((short)cmd));
                    request.AddRange(BitConverter.GetBytes((short)sel));
                    var t200 = MainViewModel.T200Static;
                    var consoleBufferModesValue = t200.MemoryMap.ADCService;
                    var consoleMessage = CalibrationCommandNames[(AdcCommands)cmd];
                    if (!t200.Connection.WriteMemoryLaddr(consoleBufferModesValue.Address, request.ToArray()))
                        WriteLogOutputMessage(string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.TheOperationCompletedWithAnError, consoleMessage, Cfg.Properties.Resources.FailedToWriteToAdcCalibrationBuffer), request);
                    _timerResetCounter = 0;
                }
            });
        }

        public void ResetTimer()
        {
            // Sends ResetTimer without waiting for a status and ignores a failed write.
            lock (_updateLock)
            {
                var request = new List<byte>();
                request.AddRange(BitConverter.GetBytes((short)AdcCommands.ResetTimer));
                var t200 = MainViewModel.T200Static;
                var consoleBufferModesValue = t200.MemoryMap.ADCService;
                t200.Connection.WriteMemoryLaddr(consoleBufferModesValue.Address, request.ToArray());
                _timerResetCounter = 0;
            }
        }

        private void MakeRequest(List<byte> request, AdcCommands cmd)
        {
            var t200 = MainViewModel.T200Static;
            var consoleBufferModesValue = t200.MemoryMap.ADCService;
            var consoleMessage = CalibrationCommandNames[cmd];
            // A write failure throws before any polling starts.
            if (!t200.Connection.WriteMemoryLaddr(consoleBufferModesValue.Address, request.ToArray()))
                WriteLogOutputMessage(string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.TheOperationCompletedWithAnError, consoleMessage, Cfg.Properties.Resources.FailedToWriteToAdcCalibrationBuffer), request);

            // Result is cleared first, so only a status read after this write can end the loop.
            Result = 0;
            byte numReadStatus = 0;
            // Writing values on Cfg12AndNot8000 waits an extra 6 seconds before polling starts.
            if (MainViewModel.T200Static.Cfg12AndNot8000 && cmd == AdcCommands.WriteValues) Thread.Sleep(6000);
            while (Result == 0 && numReadStatus++ < Features.MaxTimeWaitTerminal)
            {
                Thread.Sleep(2000);
                if (!t200.Connection.ReadMemoryWithSize(consoleBufferModesValue, 5))
                    continue;

                Result = consoleBufferModesValue.Data[2];
            }

            // Any status other than 1, including no answer, releases the buffer and then throws
            // with the request bytes.
            if (Result != 1)
            {
                var errorMessage = numReadStatus > Features.MaxTimeWaitTerminal
                    ? Cfg.Properties.Resources.CalibrationErrorNoResponse
                    : Cfg.Properties.Resources.CalibrationError;
                ReleaseBuffer();
                WriteLogOutputMessage(string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.TheOperationCompletedWithAnError, consoleMessage, errorMessage), request);
            }
        }

        public void Undo()
        {
            MakeCmd((int)AdcCommands.Undo);
        }

        public void Exit()
        {
            IsStart = false;
            if (Access)
            {
                // The mode-exit notice is shown through the application dispatcher.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (MainViewModel.T200Static.Cfg12AndNot8000) Message.Info(Cfg.Properties.Resources.TimeExitForCalibrationMode);
                }));
                // Undo runs only if the last read showed calibration active. If it throws, the
                // release and the Access reset are skipped, but IsUpdated is still not cleared.
                if (Calibration) Undo();
                ReleaseBuffer();
                Access = false;
            }
            IsUpdated = false;
        }

        public void ReleaseBuffer()
        {
            lock (_updateLock)
            {
                var t200 = MainViewModel.T200Static;
                // Writes the word 6 to the start of the service buffer.
                t200.Connection.Client.WriteWord(t200.MemoryMap.ADCService.Address, 6);
            }
        }

        public void Write()
        {
            MakeCmd((int)AdcCommands.WriteValues);
        }

        public void Reset(bool import, string val = "")
        {
            // In import mode each channel's value comes from its own parsed text, so this initial
            // 0 is never sent there.
            float value = 0f;
            if (!import)
            {
                // Accepts either '.' or ',' as the separator by forcing '.' and parsing with the
                // invariant culture. The upper limit here is 1, the same as MaxCoeffValue.
                value = float.Parse(val.Replace(",", "."), CultureInfo.InvariantCulture);
                // A value outside the range throws before any request is built.
                ValidateRange(value, MinCoeffValue, 1, 0);
            }
            var t200 = MainViewModel.T200Static;
            var consoleBufferModesValue = t200.MemoryMap.ADCService;
            var consoleMessage = import
                ? string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.AdcCalibrationCoeffs, Cfg.Properties.Resources.Import)
                : string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.AdcCalibrationCoeffs, Cfg.Properties.Resources.Set);
            // For each of the 6 ranges a SetData packet is written: the command, the range, the
            // channel count, then for each channel its block index, its output index and a 4-byte
            // float. With 3 channels that is 6 + 3 × 8 = 30 bytes. In manual mode every channel
            // gets the same value.
            for (var j = 0; j < 6; j++)
            {
                var request = new List<byte>();
                request.AddRange(BitConverter.GetBytes((short)AdcCommands.SetData));
                request.AddRange(BitConverter.GetBytes((short)j));
                request.AddRange(BitConverter.GetBytes((short)Channels.Count));

                foreach (var c in Channels)
                {
                    request.AddRange(BitConverter.GetBytes((short)c.BlockIndex));
                    request.AddRange(BitConverter.GetBytes((short)c.Output.Index));
                    if (import)
                    {
                        // Imported text is parsed with the current culture, and text that fails to
                        // parse is sent as 1.
                        if (!float.TryParse(c.DiapasonsP[j].Coeff, out value)) value = 1f;
                    }

                    request.AddRange(BitConverter.GetBytes(value));
                }

                if (!t200.Connection.WriteMemoryLaddr(consoleBufferModesValue.Address, request.ToArray()))
                    WriteLogOutputMessage(string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.TheOperationCompletedWithAnError, consoleMessage, Cfg.Properties.Resources.FailedToWriteToAdcCoefficientBuffer), request);

                // The rough coefficients go in a second packet of the same layout, using SetData2.
                if (WeHaveRough)
                {
                    request.Clear();
                    request.AddRange(BitConverter.GetBytes((short)AdcCommands.SetData2));
                    request.AddRange(BitConverter.GetBytes((short)j));
                    request.AddRange(BitConverter.GetBytes((short)Channels.Count));

                    foreach (var c in Channels)
                    {
                        request.AddRange(BitConverter.GetBytes((short)c.BlockIndex));
                        request.AddRange(BitConverter.GetBytes((short)c.Output.Index));
                        if (import)
                        {
                            if (!float.TryParse(c.DiapasonsR[j].Coeff, out value))
                                value = 1f;
                        }

                        request.AddRange(BitConverter.GetBytes(value));
                    }

                    if (!t200.Connection.WriteMemoryLaddr(consoleBufferModesValue.Address, request.ToArray()))
                        WriteLogOutputMessage(string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.TheOperationCompletedWithAnError, consoleMessage, Cfg.Properties.Resources.FailedToWriteToAdcCoefficientBuffer), request);
                }

                // The masks for each range are written to the ADCMasks buffer: per block its
                // index, a full main mask 0xFFFF and a rough mask that is 0xFFFF only when rough
                // channels exist. This makes 6 + blocks × 6 bytes.
                request.Clear();
                request.AddRange(BitConverter.GetBytes((short)AdcCommands.SetMasks));
                request.AddRange(BitConverter.GetBytes((short)j));
                request.AddRange(BitConverter.GetBytes((short)SensorBlocks.Count));
                for (int i = 0; i < SensorBlocks.Count; i++)
                {
                    request.AddRange(BitConverter.GetBytes((short)i)); // N блока
                    request.AddRange(BitConverter.GetBytes(ushort.MaxValue)); // маска
                    request.AddRange(BitConverter.GetBytes((ushort)(WeHaveRough ? ushort.MaxValue : 0))); // маска грубки
                }

                if (!t200.Connection.WriteMemoryLaddr(t200.MemoryMap.ADCMasks.Address, request.ToArray()))
                    WriteLogOutputMessage(string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.TheOperationCompletedWithAnError, consoleMessage, Cfg.Properties.Resources.FailedToWriteToTheBufferMasksForFixingAdcCoefficients), request);
            }

            // The read-back refreshes channels with what the terminal now holds.
            ReadData();
        }

        public void Export(string filename)
        {
            using (var sw = new StreamWriter(filename, false, Encoding.UTF8))
            {
                var block = string.Empty;

                foreach (var c in Channels)
                {
                    // A [block] header is written each time the block changes between consecutive
                    // channels, so channels stay grouped in Start's order.
                    if (block != c.Block) sw.WriteLine(string.Format("[{0}]", block = c.Block));

                    sw.Write(string.Format("{0} = ", c.Name));
                    // Each range adds "rough; precise;", so a line ends with ';'. Splitting on ';'
                    // then gives 13 tokens, the last one empty, which is the count CheckFile
                    // requires.
                    for (var j = 0; j < 6; j++) sw.Write(string.Format("{0}; {1};", c.DiapasonsR[j].Coeff, c.DiapasonsP[j].Coeff));
                    sw.WriteLine();
                }
            }
        }

        public void Import(string fileName)
        {
            var lines = File.ReadAllLines(fileName, Encoding.UTF8);

            // The whole file is validated before any channel is changed. CheckFile either throws
            // or returns true when the file has lines, so the early return does not normally run.
            if (!CheckFile(lines))
                return;

            ProcessFile(lines, (channel, tokens) =>
            {
                for (var j = 0; j < 6; j++)
                {
                    // Even tokens hold rough coefficients and odd tokens hold precise ones,
                    // matching Export's order.
                    channel.DiapasonsR[j].ImportCoeff(tokens[j * 2].Trim());
                    channel.DiapasonsP[j].ImportCoeff(tokens[j * 2 + 1].Trim());
                }
            });

            // Sends the imported coefficients to the terminal and refreshes from it.
            Reset(true);
        }

        private bool CheckFile(string[] lines)
        {
            if (lines.Length == 0)
                throw new Exception(Cfg.Properties.Resources.Coeffs_ImportFile_Empty);

            bool fileCorrect = true;
            var incorrectChannelList = new List<ADCCoeffChannelViewModel>();

            ProcessFile(lines, (channel, tokens) =>
            {
                if (channel == null)
                    throw new Exception(string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.ImpossibleIpmortThisFile, Cfg.Properties.Resources.ErrorInTheChannelName));

                // Lines with fewer than 13 tokens are collected and reported together after the
                // whole file, by output name.
                if (tokens.Length < 6 * 2 + 1)
                    incorrectChannelList.Add(channel);

                // Empty tokens are skipped, so the trailing empty token passes. Every other token
                // must parse as a double in the current culture and lie within 0.6..1.0; for
                // example "0.5" fails and throws.
                fileCorrect = tokens
                    .Select((token, index) => new { token, index })
                    .Where(x => x.token.IsNotEmpty()).All(x =>
                    {
                        double i;
                        return double.TryParse(x.token, out i) && i >= MinCoeffValue && i <= MaxCoeffValue;
                    });

                if (!fileCorrect)
                    throw new Exception(string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.ImpossibleIpmortThisFile, Cfg.Properties.Resources.IncorrectRangeOfCoefficients));
            });

            if (!incorrectChannelList.IsEmpty())
                throw new Exception(string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.ImpossibleIpmortThisFile, string.Format(Cfg.Properties.Resources.AdcCoefficientsImportMissing,
                    string.Join(", ", incorrectChannelList.Select(x => string.Format("\"{0}\"", x.Output.Name))))));

            return fileCorrect;
        }

        /// <summary>
        /// Splits the lines into [block] sections and name = value rows and gives each row's
        /// channel and ';'-separated tokens to the action. The channel is null when no channel
        /// matches the block and name.
        /// </summary>
        private void ProcessFile(string[] lines, Action<ADCCoeffChannelViewModel, string[]> processAction)
        {
            var block = string.Empty;

            // Lines the IsEmpty extension reports as empty are skipped.
            foreach (var line in lines.Where(l => !l.IsEmpty()))
            {
                if (line[0] == '[')
                {
                    // A header drops its first and last characters, so "[B1]" sets the block to
                    // "B1".
                    block = line.Substring(1, line.Length - 2);
                    continue;
                }

                // The split uses the last '=' so a channel name may itself contain '='. A row with
                // no '=' throws.
                var i = line.LastIndexOf('=');
                if (i == -1) throw new Exception(string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.ImpossibleIpmortThisFile, Melrevio.CZGLib.Properties.Resources.IncorrectFileContents));

                // All spaces are removed from the values, so "0.9; 0.95;" becomes "0.9;0.95;".
                var value = line.Substring(i + 1).Replace(" ", "");
                var name = line.Substring(0, i).TrimEnd();
                var channel = Channels.FirstOrDefault(c => c.Block == block && c.Name == name);

                var tokens = value.Split(';');
                processAction.Invoke(channel, tokens);
            }
        }

        public void CheckAll()
        {
            // Sends one mask entry, for the selected block and range: the command, range, a count
            // of 1 and the block, then the precise mask before the rough mask, the same order as
            // Reset's main and rough masks.
            var request = new List<byte>();
            request.AddRange(BitConverter.GetBytes((short)AdcCommands.SetMasks));
            request.AddRange(BitConverter.GetBytes((short)_selectedDiapason));
            request.AddRange(BitConverter.GetBytes((short)1));
            request.AddRange(BitConverter.GetBytes((short)_selectedBlock));

            short maskR, maskP;
            GetMasks(out maskR, out maskP);

            request.AddRange(BitConverter.GetBytes(maskP));
            request.AddRange(BitConverter.GetBytes(maskR));

            var t200 = MainViewModel.T200Static;
            if (!t200.Connection.WriteMemoryLaddr(t200.MemoryMap.ADCMasks.Address, request.ToArray()))
            {
                var consoleMessage = string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.AdcCalibrationCoeffs, Cfg.Properties.Resources.ChekedAll);
                WriteLogOutputMessage(string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.TheOperationCompletedWithAnError, consoleMessage, Cfg.Properties.Resources.FailedToWriteToTheBufferMasksForFixingAdcCoefficients), request);
            }

            ReadData();
        }

        /// <summary>
        /// Sets bit n for each output n of the selected block whose entry is enabled in the
        /// selected range. For example, enabled outputs 0 and 2 give mask 5.
        /// </summary>
        private void GetMasks(out short maskR, out short maskP)
        {
            maskR = maskP = 0;
            var chns = Channels.Where(c => c.BlockIndex == _selectedBlock).ToArray();
            foreach (var c in chns)
            {
                if (c.DiapasonsP[_selectedDiapason].Enabled)
                    maskP |= (short)(1 << c.Output.Index);
                if (c.DiapasonsR[_selectedDiapason].Enabled)
                    maskR |= (short)(1 << c.Output.Index);
            }

            // If every enabled entry is already fixed, or none is enabled, since All is true on an
            // empty set, that mask is sent as 0.
            if (chns.Where(c => c.DiapasonsP[_selectedDiapason].Enabled).All(c => c.DiapasonsP[_selectedDiapason].Fix)) maskP = 0;
            if (chns.Where(c => c.DiapasonsR[_selectedDiapason].Enabled).All(c => c.DiapasonsR[_selectedDiapason].Fix)) maskR = 0;
        }
        #endregion
    }
}
