/*
 * Drives the ADC calibration page. It lists every output of each analog input block as a channel
 * and exchanges commands and values with the connected terminal through its ADC service memory
 * block. Each exchange writes a short command code with optional arguments, then polls status byte
 * 2 of the same block every two seconds until it is non-zero. Status 1 means success, and during
 * coefficient calculation status 2 asks the operator to apply a signal. Start, Write and Undo then
 * write the exit command, while the two calculations leave the mode open.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Input;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class ADCServiceViewModel : PageViewModel
    {
        /// <summary>
        /// Command codes, written as the first short of the service buffer.
        /// </summary>
        private const int CmdCalcOffsets = 1;
        private const int CmdCalcCoeffs = 2;
        private const int CmdWriteValues = 3;
        private const int CmdResetValues = 4;
        private const int CmdConfirmInput = 5;
        private const int CmdExit = 6;
        private const int CmdCancel = 7;
        /// <summary>
        /// ChannelsPerBlock is the number of slots per block in the buffer. MaxUsingChannel is
        /// twice that and sets the per-block stride.
        /// </summary>
        private const int ChannelsPerBlock = 13;
        public const int MaxUsingChannel = 26;

        private List<CzgSensorBlock2> _sensorBlocks;

        public List<ADCServiceChannelViewModel> Channels { get; set; }

        public delegate bool Question(string msg);
        /// <summary>
        /// Raised for each operator prompt during coefficient calculation. A true answer confirms
        /// the step, while false or no handler cancels it.
        /// </summary>
        public event Question OnQuestion;

        public bool WriteSettings
        {
            // True only while the terminal is connected and reports ADC service mode as enabled.
            get { return MainViewModel.Instance.IsConnected && MainViewModel.T200Static.ADCServiceModeEnabled; }
        }

        public override bool CheckReadonly()
        {
            // The page is read-only for users without the S_AnalogModParamO permission.
            return !MainViewModel.AllowUserPermission(Terminal200Permissions.S_AnalogModParamO);
        }

        public bool IsStart { get; set; }

        public ICommand StartCommand
        {
            get
            {
                // A new command object is built on each read of this property.
                return new DelegateCommand(o =>
                    {
                        IsStart = true;
                        OnPropertyChanged("IsStart");
                        Start();
                    });
            }
        }

        public ADCServiceViewModel()
        {
            // Registers Deactivate, which clears IsStart without raising a change notification.
            DeactivateAction = Deactivate;
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            // Все цепи СВ
            List<CzgRealChain2> chains = config.ChainList.GetChainsOfType(CzgChainType2.ChainSv).OfType<CzgRealChain2>().ToList();
            // Все блоки ИД
            _sensorBlocks = config.BlockList.GetBlocksOfType(LzgBlockType2.AnalogInput).Cast<CzgSensorBlock2>().ToList();

            Channels = new List<ADCServiceChannelViewModel>();
            int blockIndex = 0;
            foreach (CzgSensorBlock2 block in _sensorBlocks)
            {
                // blockIndex is incremented first. The displayed block name is therefore 1-based,
                // while each channel gets the 0-based index used for buffer offsets and
                // calculation requests.
                blockIndex++;
                string blockName = string.Format(Resources.Block012, blockIndex, block.Name, block.LzgName);
                foreach (CzgSensorOutput2 output in block.Outputs)
                {
                    // Цепь СВ, если использутеся этот канал данного датчика в группах СВ
                    CzgRealChain2 chain = chains.FirstOrDefault(c => c.SensorOutput == output);
                    Channels.Add(new ADCServiceChannelViewModel(output, blockName, blockIndex - 1, chain));
                }
            }
            OnPropertyChanged("Channels");
            OnPropertyChanged("IsStart");
        }

        private void Start()
        {
            ProgressView.Execute(Resources.ReadCoefficientsProgress, ReadData, false, false, null);
        }

        private void ReadData()
        {
            T200 t200 = MainViewModel.T200Static;

            MemoryBlock block = t200.MemoryMap.ADCService;
            block.Size = GetBufSize();
            // A failed read is reported as failure to enter calibration mode.
            if (!t200.Connection.ReadMemoryIntoBlock(block))
                throw new InfoException(Resources.FailedToEnterAdcCalibrationMode);

            foreach (ADCServiceChannelViewModel channel in Channels) channel.Update(block, ChannelsPerBlock);

            // Once the values are loaded, writes the exit command into the buffer's first word.
            t200.Connection.Client.WriteWord(block.Address, CmdExit);
        }

        /// <summary>
        /// Размер буфера
        /// </summary>
        private int GetBufSize()
        {
            // Grows by 78 per sensor block plus 2, so two blocks give 158.
            return 2 + (MaxUsingChannel)*(_sensorBlocks.Count*3);
        }

        /// <summary>
        /// Экспорт коэффициентов и смещений в CSV-файл
        /// </summary>
        public void Export(string filename)
        {
            using (StreamWriter sw = new StreamWriter(filename, false, Encoding.UTF8))
            {
                string block = string.Empty;
                foreach (ADCServiceChannelViewModel c in Channels)
                {
                    // A [block] header is written whenever the block name changes, so the channels
                    // of one block sit under one header.
                    if (block != c.Block)
                        sw.WriteLine(string.Format("[{0}]", (block = c.Block)));
                    string name = c.Name.Replace('=', 'e');                 // нельзя парсить = 
                    // Each line reads "name = OffsetR; OffsetP; CoeffR; CoeffP", with numbers in
                    // the current culture's format, which is also the format Import parses.
                    sw.WriteLine(string.Format("{0} = {1}; {2}; {3}; {4}", name, c.OffsetR, c.OffsetP, c.CoeffR, c.CoeffP));
                }
            }
        }

        public void Import(string filename)
        {
            string[] data = File.ReadAllLines(filename, Encoding.UTF8);
            string block = string.Empty;
            foreach (string str in data)
            {
                // A header line sets the block that the following lines are matched in. The
                // brackets are removed by dropping the first and last character.
                if (str[0] == '[')
                {
                    block = str.Substring(1, str.Length - 2);
                    continue;
                }
                // Splitting on '=' yields the name and the values because Export replaced '=' in
                // names. param[1] holds the four semicolon-separated values in export order.
                string[] param = str.Split('=');
                string name = param[0].TrimEnd(); // " = ", может быть лишний пробел
                ADCServiceChannelViewModel c = Channels.FirstOrDefault(t => t.Block == block && t.Name.Replace('=', 'e') == name);  // "=" заменил на 'e' в name
                // Lines for channels that are not on this page are skipped.
                if (c == null) continue;
                string[] fn = param[1].Split(';');
                c.OffsetR = short.Parse(fn[0].Trim());
                c.OffsetP = short.Parse(fn[1].Trim());
                // Coefficients go through the property setters, so their range check also applies
                // to imported values.
                c.CoeffR = float.Parse(fn[2].Trim());
                c.CoeffP = float.Parse(fn[3].Trim());
                c.NotifyChanged();
            }
        }

        /// <summary>
        /// Записать в терминал значения
        /// </summary>
        public void Write()
        {
            List<byte> request = new List<byte>();
            // The request holds the command, the block count, then for each block 13 CoeffR
            // floats, 13 CoeffP floats, 13 OffsetR shorts and 13 OffsetP shorts. This is the
            // layout Update reads back.
            request.AddRange(BitConverter.GetBytes((short)CmdWriteValues));
            request.AddRange(BitConverter.GetBytes((short)_sensorBlocks.Count));

            foreach (CzgSensorBlock2 b in _sensorBlocks)
            {
                AddValuesToList(request, b, c => c.CoeffR, false);
                AddValuesToList(request, b, c => c.CoeffP, false);
                AddValuesToList(request, b, c => c.OffsetR, true);
                AddValuesToList(request, b, c => c.OffsetP, true);
            }
            MakeRequest(request, true);
        }

        private void AddValuesToList(List<byte> lst, CzgSensorBlock2 b, Func<ADCServiceChannelViewModel, float> fn, bool isZeroOffset)
        {
            for (int i = 0; i < ChannelsPerBlock; i++)
            {
                // Slots past the block's outputs are padded with 1 for coefficients and 0 for
                // offsets.
                ADCServiceChannelViewModel c = i < b.Outputs.Count ? Channels.First(t => t.Output == b.Outputs[i]) : null;
                float v = c != null ? fn(c) : isZeroOffset ? 0 : 1;
                // Offsets pass through float and are cast back to a 2-byte short. Coefficients
                // take 4 bytes.
                lst.AddRange(isZeroOffset ? BitConverter.GetBytes((short)v) : BitConverter.GetBytes((float)v));
            }
        }

        private void MakeRequest(List<byte> request, bool exit)
        {
            T200 t200 = MainViewModel.T200Static;

            MemoryBlock block = t200.MemoryMap.ADCService;
            // A failed read aborts before the request overwrites the buffer.
            if (!t200.Connection.ReadMemoryIntoBlock(block))
                throw new InfoException(Resources.FailedToEnterAdcCalibrationMode);

            if (!t200.Connection.WriteMemoryLaddr(block.Address, request.ToArray()))
                throw new InfoException(Resources.FailedToWriteToAdcCalibrationBuffer);

            byte res = 0;
            byte waiting = 0;
            // Polls every two seconds, at most Features.MaxTimeWaitTerminal times. A failed read
            // still uses up an attempt, and byte 2 stays 0 while the terminal is busy.
            while (res == 0 && waiting++ < Features.MaxTimeWaitTerminal)
            {
                Thread.Sleep(2000);
                if (!t200.Connection.ReadMemoryIntoBlock(block)) continue;
                res = block.Data[2];
            }
            // Any status other than 1 raises the calibration error, including a timeout that
            // leaves it at 0.
            if (res != 1)
                throw new InfoException(string.Format(CultureInfo.CurrentCulture, Resources.TheOperationCompletedWithAnError, Resources.Calibration, string.Empty));

            // Channels reload from the buffer the terminal has just filled, so the page shows the
            // resulting values.
            foreach (ADCServiceChannelViewModel channel in Channels) channel.Update(block, ChannelsPerBlock);

            // exit is false only for offset calculation, which leaves the mode open.
            if (exit) t200.Connection.Client.WriteWord(block.Address, CmdExit);
        }

        /// <summary>
        /// Рассчитать смещения
        /// </summary>
        public void CalcOffsets()
        {
            List<byte> request = new List<byte>();
            request.AddRange(BitConverter.GetBytes((short)CmdCalcOffsets));

            // When nothing is selected, the method returns before contacting the terminal.
            int count = Channels.Count(t => t.IsSelected);
            if (count == 0) return;

            // The arguments are the selected count, then a pair of shorts for each selected
            // channel: its 0-based block index and its output index.
            request.AddRange(BitConverter.GetBytes((short)count));
            foreach (ADCServiceChannelViewModel channel in Channels.Where(t => t.IsSelected))
            {
                request.AddRange(BitConverter.GetBytes((short)channel.BlockIndex));
                request.AddRange(BitConverter.GetBytes((short)channel.Output.Index));
            }
            MakeRequest(request, false);
        }

        /// <summary>
        /// Отменить изменения
        /// </summary>
        public void Undo()
        {
            List<byte> request = new List<byte>();
            request.AddRange(BitConverter.GetBytes((short)CmdResetValues));
            // Sends only the reset command, then leaves service mode.
            MakeRequest(request, true);
        }

        /// <summary>
        /// Рассчитать коэффициенты
        /// </summary>
        public void CalcCoeffs()
        {
            List<byte> request = new List<byte>();
            request.AddRange(BitConverter.GetBytes((short)CmdCalcCoeffs));

            int count = Channels.Count(t => t.IsSelected);
            if (count == 0) return;

            request.AddRange(BitConverter.GetBytes((short)count));
            // Collects the chains of the selected channels, which decide which operator prompts
            // are given.
            List<CzgRealChain2> chains = new List<CzgRealChain2>();
            foreach (ADCServiceChannelViewModel channel in Channels.Where(t => t.IsSelected))
            {
                request.AddRange(BitConverter.GetBytes((short)channel.BlockIndex));
                request.AddRange(BitConverter.GetBytes((short)channel.Output.Index));
                chains.Add(channel.Chain);
            }

            List<CzgRealChain2> sv = new List<CzgRealChain2>();
            // sv keeps the configured SV chains that belong to the selection, in configuration
            // order and without repeats.
            foreach (CzgRealChain2 c in MainViewModel.T200Static.Config.ChainList.GetChainsOfType(CzgChainType2.ChainSv).OfType<CzgRealChain2>())
            {
                if (chains.Contains(c) && !sv.Contains(c)) sv.Add(c);
            }

            // This exchange is done inline instead of through MakeRequest because status 2 must be
            // answered while polling. No exit command follows it.
            T200 t200 = MainViewModel.T200Static;
            MemoryBlock block = t200.MemoryMap.ADCService;
            if (!t200.Connection.ReadMemoryIntoBlock(block))
                throw new InfoException(Resources.FailedToEnterAdcCalibrationMode);

            if (!t200.Connection.WriteMemoryLaddr(block.Address, request.ToArray()))
                throw new InfoException(Resources.FailedToWriteToAdcCalibrationBuffer);

            byte res = 0;
            byte waiting = 0;
            byte chainIdx = 0;
            bool rough = false;
            while (res == 0 && waiting++ < Features.MaxTimeWaitTerminal)
            {
                Thread.Sleep(2000);
                if (!t200.Connection.ReadMemoryIntoBlock(block)) continue;
                res = block.Data[2];
                // Channels refresh on every successful poll, so intermediate values appear while
                // the calculation runs.
                foreach (ADCServiceChannelViewModel channel in Channels) channel.Update(block, ChannelsPerBlock);
                // Status 2 is answered only while unprompted chains remain. If it arrives after
                // the last chain, the loop ends with status 2 and the error below is raised.
                if (res != 2 || chainIdx >= sv.Count) continue;
                // Zeroing waiting and res restarts the timeout and keeps the loop polling after
                // the answer.
                waiting = res = 0;

                request = new List<byte>();
                if (OnQuestion != null && (OnQuestion(GetMessage(sv[chainIdx], rough))))
                {
                    request.AddRange(BitConverter.GetBytes((short) CmdConfirmInput));
                    if (!t200.Connection.WriteMemoryLaddr(block.Address, request.ToArray()))
                        throw new InfoException(Resources.FailedToWriteToAdcCalibrationBuffer);
                    // Each chain gets one prompt, plus a second rough-range prompt when its output
                    // has a rough ADC channel. For example, two chains where only the first has
                    // one need three confirmed prompts.
                    if (rough)
                    {
                        rough = false;
                        chainIdx++;
                    }
                    else
                    {
                        if (((CzgSensorOutput2) sv[chainIdx].SensorOutput).RoughAdcChannelExists)
                            rough = true;
                        else chainIdx++;
                    }
                }
                else
                {
                    // On cancel chainIdx is unchanged, so the next status 2 repeats the same
                    // prompt.
                    request.AddRange(BitConverter.GetBytes((short) CmdCancel));
                    if (!t200.Connection.WriteMemoryLaddr(block.Address, request.ToArray()))
                        throw new InfoException(Resources.FailedToWriteToAdcCalibrationBuffer);
                }
            }
            if (res != 1)
                throw new InfoException(string.Format(CultureInfo.CurrentCulture, Resources.TheOperationCompletedWithAnError, Resources.Calibration, string.Empty));
        }

        /// <summary>
        /// Builds the operator prompt for one chain and stage. Satisfy mode states the rating, and
        /// Match mode scales SensorInputValue by a factor that depends on the stage. Any other mode
        /// returns an empty string.
        /// </summary>
        public string GetMessage(CzgRealChain2 chain, bool rough)
        {
            CzgSensorOutput2 o = (CzgSensorOutput2) chain.SensorOutput;
            string message = string.Empty;
            double k = 0;
            switch (chain.SensorInputMode)
            {
                case InputSensorMode.Satisfy:
                    switch (chain.SensorInputType)
                    {
                        case SensorInputType.Current:
                            message = string.Format(
                                Resources._1CurrentRatingPerChannel,
                                chain.ChainGroup.Name,
                                chain.Name,
                                chain.SensorInputValue,
                                o.Index + 1,
                                o.Sensor.Name);
                            break;
                        case SensorInputType.Voltage:
                            message = string.Format(
                                Resources._1VoltageRatingPerChannel,
                                chain.ChainGroup.Name,
                                chain.Name,
                                chain.SensorInputValue,
                                o.Index + 1,
                                o.Sensor.Name);
                            break;
                    }
                    // If the input type is neither current nor voltage, the wrapper is formatted
                    // around an empty inner message.
                    message = string.Format(Resources.ConnectTheDeviceAndApplyTheFollowingValuesToTheChannels, message);
                    break;
                case InputSensorMode.Match:
                    string addition = string.Empty;
                    if (rough)
                    {
                        // In the rough stage, current is applied at 3 ratings and voltage at 1.
                        switch (chain.SensorInputType)
                        {
                            case SensorInputType.Current:
                                message = Resources.Submit3Denominations;
                                k = 3;
                                break;
                            case SensorInputType.Voltage:
                                message = Resources.Submit1Denominations;
                                k = 1;
                                break;
                        }
                    }
                    else
                        switch (chain.SensorInputType)
                        {
                            case SensorInputType.Current:
                                message = Resources.Supply1RatingCurrent;
                                k = 1;
                                break;
                            case SensorInputType.Voltage:
                                // Filtered voltage is applied at the full rating with the filter
                                // frequency appended. Unfiltered voltage is applied at 0.2 of the
                                // rating, so 10 V gives 2 V.
                                if (o.LzgSensorOutput.Parameters.IsFilter)
                                {
                                    message = Resources.Submit1Denominations;
                                    k = 1;
                                    addition = string.Format(Resources.WithAFrequencyOfHz, o.LzgSensorOutput.Parameters.FilterFrequency);
                                }
                                else
                                {
                                    message = Resources.ApplyOfNominalValueVoltage;
                                    k = 0.2;
                                }
                                break;
                        }
                    double value = chain.SensorInputValue*k;
                    string unit = chain.SensorInputType == SensorInputType.Voltage ? Resources.UnitV : Resources.UnitA;
                    // The template is filled with the value, the unit, the alternating-signal text
                    // and the optional frequency text. The result is then wrapped with the group,
                    // the chain, the rating, the 1-based channel number and the sensor name.
                    message = string.Format(message, value, unit, Resources.Alternating, addition);
                    message = string.Format(Resources.ConnectTheDeviceAndPerChannelSensorOutputRating,
                        message,
                        chain.ChainGroup.Name, 
                        chain.Name, 
                        chain.SensorInputValue,
                        unit, 
                        chain.SensorOutput.Index + 1, 
                        chain.SensorOutput.Sensor.Name
                        );
                    break;
            }
            return message;
        }

        public void Deactivate()
        {
            // No change notification is raised here.
            IsStart = false;
        }
    }
}
