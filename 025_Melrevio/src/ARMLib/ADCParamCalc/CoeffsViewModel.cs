/*
 * Reads and changes per-channel coefficients and masks held in a terminal's memory and exposes
 * them as bindable state. Update builds one channel object per analog-input sensor output that has
 * a real chain. Every device action goes through ExecuteProgress, which runs it inline in autotest
 * mode and on a background task otherwise. Commands are written as 16-bit words to buffer
 * ADCBufIdx, and masks to ADCMasksBufIdx. ReadData then reads both buffers back, so what the
 * device reports, not the setters, decides what the properties show. UpdateLock serialises buffer
 * access between commands and the OnUpdateTimer poll.
 */
using Arm4.View;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Melrevio.ARMLib.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.Common;
using Melrevio.UUtils;

namespace Melrevio.ARMLib.ADCParamCalc
{
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;
    using Terminals.TerminalE3;

    public class CoeffsViewModel : ViewModelBase
    {
        /// <summary>
        /// Number of ranges. Diapasons holds 1..6 for display, while Reset, Export and Import index
        /// each channel's DiapasonsP and DiapasonsR from 0 to 5.
        /// </summary>
        public const int MaxDiapasons = 6;
        /// <summary>
        /// Memory block for command and status words; ReadData decodes its flags and selections.
        /// ADCMasksBufIdx is the block for channel masks.
        /// </summary>
        public const int ADCBufIdx = 140;
        public const int ADCMasksBufIdx = 147;
        /// <summary>
        /// Import accepts precise coefficients only within [MinCoeffValue, 1.0]; Reset checks a
        /// typed value against [0, MaxCoeffValue].
        /// </summary>
        public const double MinCoeffValue = 0.6;
        public const double MaxCoeffValue = 1.0;

        public List<ADCCoeffChannelViewModel> Channels { get; set; }
        public List<int> Diapasons { get; set; }
        public bool IsAutotest { get; private set; }
        private int _selectedDiapason;
        /// <summary>
        /// Like SelectedBlock, View and Auto, this setter never stores the value. Outside
        /// calibration the value is ignored; otherwise it sends a selector command, and the backing
        /// field changes only when ReadData reads the device back.
        /// </summary>
        public int SelectedDiapason
        {
            get { return _selectedDiapason; }
            set
            {
                if (!Calibration) return;
                ExecuteProgress(() => ExecuteCmdWithSelector(AdcCommands.SelectRange, value));
            }
        }
        public List<CzgSensorBlock2> SensorBlocks { get; set; }
        /// <summary>
        /// Set by Update when any channel has a rough ADC channel. It decides whether Reset sends
        /// rough coefficients and a full rough mask.
        /// </summary>
        public bool WeHaveRough = false;
        private int _selectedBlock;
        public int SelectedBlock
        {
            get { return _selectedBlock; }
            set
            {
                if (!Calibration) return;
                ExecuteProgress(() => ExecuteCmdWithSelector(AdcCommands.SelectBlock, value));
            }
        }
        private bool _view;
        public bool View
        {
            get { return _view; }
            set
            {
                if (!Calibration) return;
                ExecuteProgress(() => ExecuteCmdWithSelector(AdcCommands.ViewMode, value ? 1 : 0));
            }
        }
        private bool _auto;
        public bool Auto
        {
            get { return _auto; }
            set
            {
                if (!Calibration) return;
                ExecuteProgress(() => ExecuteCmdWithSelector(AdcCommands.ModeAutoсhangeOfCoefficients, value ? 1 : 0));
            }
        }
        public bool Calibration { get; set; }
        public bool NoCalibration
        {
            get { return !Calibration; }
        }
        /// <summary>
        /// Status byte from the command buffer. MakeRequest treats 1 as success and any other
        /// non-zero value as failure.
        /// </summary>
        public byte Result = 0;
        public byte Access = 0;
        public bool IsAccess { get { return Access == 0; }}
        private int _timerResetCounter = 0;
        public TermProvider Term;
        private bool _inProgress;
        public int TimerCounter
        {
            get { return _timerResetCounter; }
            set { _timerResetCounter = value; }
        }

        public bool InProgress
        {
            get { return _inProgress; }
            set
            {
                _inProgress = value;
                RaisePropertyChanged(() => InProgress);
                RaisePropertyChanged(() => Enabled);
            }
        }

        public bool Enabled { get { return !_inProgress; } }

        public string ErrMsg { get; set; }

        /// <summary>
        /// Autotest mode skips the initial buffer read in Update and makes ExecuteProgress run
        /// actions synchronously.
        /// </summary>
        public CoeffsViewModel(Terminal term, bool isAutotest = false)
        {
            IsAutotest = isAutotest;
            Term = new TermProvider(term);
            Diapasons = Enumerable.Range(1, MaxDiapasons).ToList();
            Update(term.Config91);
        }

        /// <summary>
        /// Clears ErrMsg, then runs the action. In autotest mode it runs on the caller's thread and
        /// exceptions reach the caller. Otherwise it runs on a Task with InProgress set for its
        /// duration: only ApplicationException messages land in ErrMsg, and InProgress is cleared
        /// even on failure.
        /// </summary>
        public void ExecuteProgress(System.Action action)
        {
            ErrMsg = null;
            RaisePropertyChanged(() => ErrMsg);
            if (IsAutotest)
            {
                action();
                return;
            }
            Task.Factory.StartNew(() =>
            {
                try
                {
                    InProgress = true;
                    action();
                }
                catch (ApplicationException exception)
                {
                    ErrMsg = exception.Message;
                    RaisePropertyChanged(() => ErrMsg);
                }
                finally
                {
                    InProgress = false;
                }
            });
        }

        /// <summary>
        /// Rebuilds Channels from the configuration. num counts every sensor block, even one with
        /// no matched output, so BlockIndex (num - 1) equals the block's position in SensorBlocks,
        /// which is the index Reset writes in its mask request.
        /// </summary>
        public void Update(CzgConfig2 config)
        {
            var rChains = config.ChainList.GetChainsOfType(CzgChainType2.Real).OfType<CzgRealChain2>().ToList();
            SensorBlocks = config.BlockList.GetBlocksOfType(LzgBlockType2.Module_AnalogInput).Cast<CzgSensorBlock2>().ToList();
            Channels = new List<ADCCoeffChannelViewModel>();
            var num = 0;
            foreach (var sensor in SensorBlocks)
            {
                num++;
                var src = string.Format("{0}: {1}", sensor.Name, sensor.LzgName);
                foreach (var output in sensor.Outputs)
                {
                    var rChain = rChains.FirstOrDefault(c => c.SensorOutput == output);
                    if (rChain == null)
                        continue;
                    Channels.Add(new ADCCoeffChannelViewModel(this, output, rChain, src, num - 1));
                }
            }
            WeHaveRough = Channels.Any(c => c.Output.RoughAdcChannelExists);
            RaisePropertyChanged(() => Channels);
            RaisePropertyChanged(() => SensorBlocks);
            if (!IsAutotest) ReadBuffer();
        }

        public void ReadBuffer()
        {
            ExecuteProgress(ReadData);
        }

        /// <summary>
        /// Timer tick, taken under UpdateLock so it never interleaves with a command. During
        /// calibration it polls the device. Otherwise it sends ResetTimeout once the counter has
        /// already reached 30, which is the 31st tick since the last exchange. An
        /// ApplicationException is only logged.
        /// </summary>
        public void OnUpdateTimer()
        {
            lock(UpdateLock)
            {
                try
                {
                    if (Calibration) ReadData();
                    else
                    {
                        if (_timerResetCounter++ >= 30)
                            ResetTimer();
                    }
                }
                catch (ApplicationException e)
                {
                    Log.Info(e.Message);
                }
            }
        }

        public void StartCalibration()
        {
            ExecuteProgress(() => ExecuteCmd(AdcCommands.AdcCalibration));
        }

        public void StopCalibration()
        {
            if(!Calibration) return;
            ExecuteProgress(() => ExecuteCmd(AdcCommands.CompleteCalibration));
        }

        /// <summary>
        /// Writes [cmd:2][selector:2] to ADCBufIdx, then rereads the buffer so the properties show
        /// what the device accepted. A failed write throws ARMException. Resetting the counter
        /// postpones the next ResetTimeout.
        /// </summary>
        private void ExecuteCmdWithSelector(AdcCommands cmd, int sel)
        {
            lock (UpdateLock)
            {
                var request = new List<byte>();
                request.AddRange(BitConverter.GetBytes((short) cmd));
                request.AddRange(BitConverter.GetBytes((short) sel));
                if (!Term.WriteMemoryLaddr(ADCBufIdx, request.ToArray()))
                    throw new ARMException(Properties.Resources.CoeffsViewModel_MakeSelCmd_Err1);
                _timerResetCounter = 0;
                ReadData();
            }
        }

        public void ResetTimer()
        {
            lock (UpdateLock)
            {
                var request = new List<byte>();
                request.AddRange(BitConverter.GetBytes((short)AdcCommands.ResetTimeout));
                Term.WriteMemoryLaddr(ADCBufIdx, request.ToArray());
                _timerResetCounter = 0;
            }
        }

        public void Undo()
        {
            ExecuteProgress(() => ExecuteCmd(AdcCommands.ReturnPreviousValues));
        }

        /// <summary>
        /// While calibrating, Undo is queued first to return the previous values. The second task
        /// waits 100 ms, then under UpdateLock sends CompleteWork and disposes Term. After that
        /// Term is null, so any later command or timer read throws.
        /// </summary>
        public void Exit()
        {
            if (Calibration) Undo();
            ExecuteProgress(() => {
                Thread.Sleep(100);
                lock (UpdateLock)
                {
                    Term.WriteWord(ADCBufIdx, (short)AdcCommands.CompleteWork);
                    Term.Dispose();
                    Term = null;
                }
            });
        }

        public void ReleaseBuffer()
        {
            ExecuteProgress(() =>
            {
                lock (UpdateLock)
                {
                    Term.WriteWord(ADCBufIdx, (short) AdcCommands.CompleteWork);
                }
            });
        }

        /// <summary>
        /// MakeRequest already throws unless the device answers 1. ReadData then overwrites Result,
        /// so the success box appears only if the reread status byte is still 1.
        /// </summary>
        public void Write()
        {
            ExecuteProgress(() =>
            {
                ExecuteCmd(AdcCommands.WriteValues);
                if (Result == 1)
                    MessageBox.Show(Resources.Coeffs_DataAppliedSuccessfully, Melrevio.Common.Properties.Resources.Information);
            });
        }

        public static void ValidateRange(double value, double min, double max)
        {
            if (value < min || value > max)
                throw new ARMException(string.Format(Resources.CoeffsViewModel_ValidateRange, min, max));
        }

        /// <summary>
        /// Passing "1" sets every channel's precise coefficient, and its rough one when
        /// WeHaveRough, to 1 in all six ranges.
        /// </summary>
        public void ResetToDefaults()
        {
            ExecuteProgress(() => Reset(false, "1"));
        }

        /// <summary>
        /// Sends a bare 2-byte command, waits for the device's status through MakeRequest, then
        /// refreshes from the buffer, all under UpdateLock.
        /// </summary>
        private void ExecuteCmd(AdcCommands cmd)
        {
            lock (UpdateLock)
            {
                var request = new List<byte>();
                request.AddRange(BitConverter.GetBytes((short)cmd));
                MakeRequest(request);        
                ReadData();
            }
        }

        /// <summary>
        /// Reads both buffers and pushes them to every channel, setting backing fields directly so
        /// the command-sending setters are not triggered. If the masks read fails, ARMException is
        /// thrown after the flags are updated but before any channel changes.
        /// </summary>
        private void ReadData()
        {
            byte[] res;
            if (!Term.ReadMemoryIntoBlock(ADCBufIdx, out res))
                throw new ARMException(Resources.ReadData_Error);
            Access = res[0];
            OnPropertyChanged("Access");
            Result = res[2];
            // Byte 4 holds flags: bit 0 is calibration, bit 1 auto and bit 2 view. For example, 5
            // means calibration and view on and auto off.
            Calibration = (res[4] & 1) > 0;
            _auto = (res[4] & 2) > 0;
            _view = (res[4] & 4) > 0;
            RaisePropertyChanged(() => Calibration);
            RaisePropertyChanged(() => NoCalibration);
            RaisePropertyChanged(() => Auto);
            RaisePropertyChanged(() => View);
            byte[] res2;
            if (!Term.ReadMemoryIntoBlock(ADCMasksBufIdx, out res2))
                throw new ARMException(Resources.ReadData_Error);
            _selectedBlock = res[6];
            RaisePropertyChanged(() => SelectedBlock);
            _selectedDiapason = res[8];
            RaisePropertyChanged(() => SelectedDiapason);
            foreach (var channel in Channels)
                channel.UpdateCoeffs(res, res2, _selectedDiapason, _selectedBlock,Calibration);
            _timerResetCounter = 0;
        }

        /// <summary>
        /// Writes the request, then polls the first 5 bytes once a second, at most 15 times, until
        /// byte 2 is non-zero; a failed read just uses up a try. Only 1 counts as success: a 2 on
        /// the third poll stops the loop and throws, and a 0 after 15 tries (about 15 s) also
        /// throws.
        /// </summary>
        private void MakeRequest(List<byte> request)
        {
            if (!Term.WriteMemoryLaddr(ADCBufIdx, request.ToArray()))
                throw new ARMException(Properties.Resources.CoeffsViewModel_MakeSelCmd_Err1);
            Result = 0;
            for (byte j = 0; Result == 0 && j < 15; j++)
            {
                Thread.Sleep(1000);
                byte[] res;
                if (!Term.ReadMemoryWithSize(ADCBufIdx, out res, 5)) continue;
                Result = res[2];
            }
            if (Result != 1)
                throw new ARMException(Properties.Resources.CoeffsViewModel_MakeRequest_Err2);
        }

        /// <summary>
        /// Rewrites coefficients and masks for all six ranges, then commits with WriteValues. With
        /// import false, val is parsed by float.Parse in the current culture, must lie in [0,
        /// MaxCoeffValue], and goes to every channel. With import true, each channel's stored Coeff
        /// text is used per range.
        /// </summary>
        private void Reset(bool import, string val = "")
        {
            float coefficient = 0f;
            if (!import)
            {
                coefficient = float.Parse(val);
                ValidateRange(coefficient, 0, MaxCoeffValue);
            }
            for (var d = 0; d < MaxDiapasons; d++)
            {
                // Precise request: [ResetCoeffP][range][channel count], then
                // [block:2][output:2][float:4] per channel. With 3 channels that is 6 + 3 × 8 = 30
                // bytes.
                var request = new List<byte>();
                request.AddRange(BitConverter.GetBytes((short) AdcCommands.ResetCoeffP));
                request.AddRange(BitConverter.GetBytes((short) d));
                request.AddRange(BitConverter.GetBytes((short) Channels.Count));
                foreach (var channel in Channels)
                {
                    request.AddRange(BitConverter.GetBytes((short) channel.BlockIndex));
                    request.AddRange(BitConverter.GetBytes((short) channel.Output.Index));
                    // An unparsable Coeff becomes 1. A null Coeff leaves coefficient at its last
                    // value, which is 0 if none was set yet.
                    if (import && channel.DiapasonsP[d].Coeff != null)
                        if (!Utils.TryParseFloat(channel.DiapasonsP[d].Coeff, out coefficient)) coefficient = 1;
                    request.AddRange(BitConverter.GetBytes(coefficient));
                }
                if (!Term.WriteMemoryLaddr(ADCBufIdx, request.ToArray()))
                    throw new ARMException(Resources.CoeffsViewModel_Reset_Err);
                // Rough coefficients use the same layout with ResetCoeffR and are sent only when
                // WeHaveRough.
                if (WeHaveRough)
                {
                    request.Clear();
                    request.AddRange(BitConverter.GetBytes((short) AdcCommands.ResetCoeffR));
                    request.AddRange(BitConverter.GetBytes((short) d));
                    request.AddRange(BitConverter.GetBytes((short) Channels.Count));
                    foreach (var channel in Channels)
                    {
                        request.AddRange(BitConverter.GetBytes((short) channel.BlockIndex));
                        request.AddRange(BitConverter.GetBytes((short) channel.Output.Index));
                        if (import && channel.DiapasonsR[d].Coeff != null)
                            if (!Utils.TryParseFloat(channel.DiapasonsR[d].Coeff, out coefficient)) coefficient = 1;
                        request.AddRange(BitConverter.GetBytes(coefficient));
                    }
                    if (!Term.WriteMemoryLaddr(ADCBufIdx, request.ToArray()))
                        throw new ARMException(Resources.CoeffsViewModel_Reset_Err);
                }
                // Mask request: [ResetMasks][range][block count], then [index][precise mask
                // 65535][rough mask 65535 or 0] per block, enabling every output bit of every
                // block.
                request.Clear();
                request.AddRange(BitConverter.GetBytes((short) AdcCommands.ResetMasks));
                request.AddRange(BitConverter.GetBytes((short) d));
                request.AddRange(BitConverter.GetBytes((short) SensorBlocks.Count));

                for (int blockIdx = 0; blockIdx < SensorBlocks.Count; blockIdx++)
                {
                    request.AddRange(BitConverter.GetBytes((short)blockIdx));
                    request.AddRange(BitConverter.GetBytes((ushort)65535));
                    request.AddRange(BitConverter.GetBytes((ushort)(WeHaveRough ? 65535 : 0)));
                }

                if (!Term.WriteMemoryLaddr(ADCMasksBufIdx, request.ToArray()))
                    throw new ARMException(Resources.CoeffsViewModel_Reset_Err2);
            }
            // WriteValues goes through MakeRequest, so a status other than 1 throws here after all
            // buffers have been written.
            ExecuteCmd(AdcCommands.WriteValues);
            ReadData();
        }
        
        /// <summary>
        /// Builds bit masks for the selected block and range: bit n is set when output n's range is
        /// enabled, so enabled outputs 0 and 2 give 0b101 = 5. A mask is cleared when every enabled
        /// channel of that kind is marked Fix, including when none is enabled, since All on an
        /// empty sequence is true.
        /// </summary>
        private void GetMasks(out short maskR, out short maskP)
        {
            maskR = 0; // каналы грубого
            maskP = 0;         // каналы точного
            var bChannels = Channels.Where(c => c.BlockIndex == _selectedBlock).ToArray();
            foreach (var channel in bChannels)
            {
                if (channel.DiapasonsP[_selectedDiapason].Enabled)
                    maskP |= (short)(1 << channel.Output.Index);
                if (channel.DiapasonsR[_selectedDiapason].Enabled)
                    maskR |= (short)(1 << channel.Output.Index);
            }
            if (bChannels.Where(c => c.DiapasonsP[_selectedDiapason].Enabled).All(c => c.DiapasonsP[_selectedDiapason].Fix))
                maskP = 0;
            if (bChannels.Where(c => c.DiapasonsR[_selectedDiapason].Enabled).All(c => c.DiapasonsR[_selectedDiapason].Fix))
                maskR = 0;
        }

        /// <summary>
        /// Sends one CheckMasks entry [range][count 1][block][precise mask][rough mask] for the
        /// current selection to the masks buffer, then rereads the state.
        /// </summary>
        public void CheckAll()
        {
            ExecuteProgress(() =>
            {
                var request = new List<byte>();
                request.AddRange(BitConverter.GetBytes((short)AdcCommands.CheckMasks));
                request.AddRange(BitConverter.GetBytes((short)_selectedDiapason));
                request.AddRange(BitConverter.GetBytes((short)1));
                request.AddRange(BitConverter.GetBytes((short)_selectedBlock));
                short maskR, maskP;
                GetMasks(out maskR, out maskP);
                request.AddRange(BitConverter.GetBytes(maskP));
                request.AddRange(BitConverter.GetBytes(maskR));
                lock (UpdateLock)
                {
                    if (!Term.WriteMemoryLaddr(ADCMasksBufIdx, request.ToArray()))
                        throw new ARMException(Resources.CoeffsViewModel_Reset_Err2);
                    ReadData();
                }
            });
        }

        /// <summary>
        /// Writes a [Block] header whenever the block changes; this groups correctly because Update
        /// adds channels block by block. Each line is "name = " followed by "rough; precise;" for
        /// each of the six ranges. The trailing ';' yields 13 tokens when the line is split, and a
        /// null Coeff is written as empty text.
        /// </summary>
        public void Export(string fileName)
        {
            using (var writer = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                var block = string.Empty;
                foreach (var c in Channels)
                {
                    if (block != c.Block)
                        writer.WriteLine("[{0}]", (block = c.Block));
                    // ProcessFile splits a line at its last '=', so any '=' in a name is written
                    // as 'e'; matching applies the same replacement.
                    var name = c.Name.Replace('=', 'e');
                    writer.Write("{0} = ",name);
                    for (var i = 0; i < MaxDiapasons; i++)
                       writer.Write("{0}; {1};", c.DiapasonsR[i].Coeff, c.DiapasonsP[i].Coeff);
                    writer.WriteLine();
                }
            }
        }

        /// <summary>
        /// Parses the file twice. CheckFile validates names and ranges without changing anything.
        /// Then rough tokens (even indexes) and precise tokens (odd indexes) are stored per range.
        /// Any exception while storing is logged and shown and nothing is sent; otherwise
        /// Reset(true) writes the imported values to the device.
        /// </summary>
        public void Import(string fileName)
        {
            var lines = File.ReadAllLines(fileName, Encoding.UTF8);
            if(!CheckFile(lines)) return;
            try
            {
                ProcessFile(lines, (channel, tokens) => 
                {
                    for (int i = 0; i < MaxDiapasons; i++)
                    {
                        channel.DiapasonsR[i].ImportCoeff(tokens[i*2].Trim());
                        channel.DiapasonsP[i].ImportCoeff(tokens[i*2 + 1].Trim());
                    }
                });
            }
            catch
            {
                Log.Error(Resources.ADCCoeffImportError);
                Melrevio.Common.Common.ShowError(Resources.ADCCoeffImportError, Melrevio.Common.Properties.Resources.Error);
                return;
            }

            ExecuteProgress(() => Reset(true));
        }

        //проверяем на корректность файл импорта параметров АЦП

        private bool CheckFile(string[] lines)
        {
            // An empty file only shows a message, then ProcessFile sees no lines and true is
            // returned. Each channel line must name a channel in its block. Each odd-index token
            // other than a single space must parse as a double in [MinCoeffValue, 1.0]; rough
            // tokens are not range-checked. The first failing line throws, and its message is
            // shown before returning false.
            var fileCorrect = true;
            if (lines.Length == 0)
                MessageBox.Show(Resources.Coeffs_ImportFile_Empty, Melrevio.Common.Properties.Resources.Error);

            try
            {
                ProcessFile(lines, (channel, tokens) =>
                {
                    if (channel == null)
                        throw new Exception(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                            Resources.ImpossibleIpmortThisFile, Resources.ErrorInTheChannelName));

                    fileCorrect = tokens.Select((token, index) => new {token, index})
                        .Where(x => x.index % 2 == 1 && x.token != " ")
                        .All(x =>
                        {
                            double k;
                            return double.TryParse(x.token, out k) && k >= MinCoeffValue && k <= 1.0;
                        });


                    if (!fileCorrect)
                        throw new Exception(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                            Resources.ImpossibleIpmortThisFile,
                            string.Format(Resources.IncorrectRangeOfCoefficients, MinCoeffValue, MaxCoeffValue)));
                });
                return true;
            }
            catch (Exception ex)
            {
                Melrevio.Common.Common.ShowError(ex.Message, Melrevio.Common.Properties.Resources.Error);
                return false;
            }
        }

        /// <summary>
        /// Skips null or empty lines. A line starting with '[' sets the current block to its text
        /// minus the first and last character, and any other line must contain '='. The channel is
        /// the one in the current block whose name, with '=' replaced by 'e', equals the
        /// end-trimmed text before the last '=', or null if none matches.
        /// </summary>
        private void ProcessFile(string[] lines, Action<ADCCoeffChannelViewModel, string[]> processAction)
        {
            var block = string.Empty;
            var notEmptyLines = lines.Where(l => !string.IsNullOrEmpty(l));

            foreach (var line in notEmptyLines)
            {
                if (line[0] == '[')
                {
                    block = line.Substring(1, line.Length - 2);
                }
                else
                {
                    var index = line.LastIndexOf('=');
                    if (index == -1)
                        throw new Exception(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                            Resources.ImpossibleIpmortThisFile, Melrevio.CZGLib.Properties.Resources.IncorrectFileContents));
                    var strRight = line.Substring(index + 1);
                    var name = line.Substring(0, index).TrimEnd();

                    var channel =
                        Channels.FirstOrDefault(c => c.Block == block && c.Name.Replace('=', 'e') == name);

                    var tokens = strRight.Split(';');
                    processAction(channel, tokens);
                }
            }
        }
    }
}
