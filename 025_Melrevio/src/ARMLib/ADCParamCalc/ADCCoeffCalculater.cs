/*
 * Calibrates ADC coefficients for a terminal's chains by running one channel object at a time and
 * moving to the next when each reports completion. Run(phases) builds the channel list in a fixed
 * order: plain AC channels first, then AC filter channels, then one grouped DC-mode channel. Run()
 * then starts the channel at curChannelIndex. Before the first filter or DC-mode channel, it saves
 * the oscillography timings and each chain's oscillography flag, applies temporary values and
 * writes settings to the terminal. That channel starts only once the write succeeds. After the
 * last channel, the saved values are written back, and that second write's success reports the
 * overall result.
 */
using Melrevio.ARM;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Properties;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using System;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.ARMLib.ADCParamCalc
{
    public class ADCCoeffCalculater
    {
        /// <summary>
        /// Crash timings saved before the temporary settings write and put back by
        /// RestoreChannelsOscillography.
        /// </summary>
        private TimeSpan SaveTimeAfterCrash;
        private TimeSpan SaveTimeBeforeCrash;
        /// <summary>
        /// Stays false until the first settings write succeeds. It then tells the write-complete
        /// handler whether to start a channel or finish the process, and tells the channel-complete
        /// handler whether a restore write is needed.
        /// </summary>
        private bool SettingsWrited;
        private string userName;
        public event CompleteEventHandler CompleteProcessHandler = null;
        public event ProgressEventHandler ProgressHandler = null;

        private Terminal _terminal;

        #region Поля и свойства

        public Terminal Terminal
        {
            get
            {
                return _terminal;
            }
            set
            {
                // Reassigning the same terminal is a no-op. A null terminal keeps the current
                // channel list.
                if (_terminal == value) return;
                _terminal = value;
                
                if (_terminal == null) return;
                
                // Channels built here cover every real chain of the terminal and get no progress
                // subscription. Run(phases) replaces them with its own list.
                ClearChannels();
                foreach (CzgChain2 phase in _terminal.Config91.ChainList)
                {
                    var realChain = phase as CzgRealChain2;
                    if (realChain != null)
                        channells.Add(new ADCChannelProps(Terminal, realChain));
                }
            }
        }

        /// <summary>
        /// One flag per chain of Config91.ChainList, in list order, captured before the temporary
        /// write. The restore loop reads it back by position, so the chain list must keep the same
        /// count and order.
        /// </summary>
        private readonly List<bool> saveOscills = new List<bool>();

        private void ClearChannels()
        {
            // Channels are disposed before the list is dropped, so replaced channels are not left
            // holding resources.
            channells.ForEach(x => x.Dispose());
            channells.Clear();
        }

        public List<BaseADCChannelProps> channells = new List<BaseADCChannelProps>();
        /// <summary>
        /// False from the temporary settings write until the restore write succeeds.
        /// </summary>
        public bool IsChainsOscillographyRestored = true;
        #endregion
        #region окончание расчетов

        public BaseADCChannelProps LastChannel;
        private BaseADCChannelProps curChannel;
        private int curChannelIndex;
        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="terminal">Терминал</param>
        public ADCCoeffCalculater(Terminal terminal, string user = "")
        {
            Terminal = terminal;
            userName = user;
        }
        #endregion

        #region Методы

        /// <summary>
        /// Запускать один раз для одного терминала, в случае регулировки нескольких фаз на одном терминале, регулировка производится по всем фазам сразу
        /// </summary>
        public void Run(IList<CzgChain2> phases)
        {
            // Reset so that each new run writes the temporary settings again before its first
            // filter or DC-mode channel.
            SettingsWrited = false;

            // With null or empty phases, the existing channel list and index are kept and Run()
            // continues from there.
            if (phases != null && phases.Count > 0)
            {
                ClearChannels();
                // запустить для всех фаз в списке данные
                foreach (CzgRealChain2 phase in phases.Where(phase => phase is CzgRealChain2 && !((phase as CzgRealChain2).SensorOutput.LzgSensorOutput.Parameters.IsFilter) && (phase as CzgRealChain2).SensorOutput.LzgSensorOutput.Parameters.SensorOutputEnabled && (phase as CzgRealChain2).SensorInputMode == InputSensorMode.AC))
                {
                    channells.Add(new ADCChannelProps(Terminal, phase));
                    channells.Last().ProgressHandler += ADCCoeffCalculater_ProgressHandler;
                }

                foreach (CzgRealChain2 phase in phases.Where(phase => phase is CzgRealChain2 && (phase as CzgRealChain2).SensorOutput.LzgSensorOutput.Parameters.IsFilter && (phase as CzgRealChain2).SensorOutput.LzgSensorOutput.Parameters.SensorOutputEnabled && (phase as CzgRealChain2).SensorInputMode == InputSensorMode.AC).Cast<CzgRealChain2>())
                {
                    channells.Add(new ADCFilterChannelProps(Terminal, phase));
                    channells.Last().ProgressHandler += ADCCoeffCalculater_ProgressHandler;
                }

                // DC chains are selected by input mode only, without the filter or output-enabled
                // checks, and all of them go into a single channel.
                var curadcchains = phases.Where(phase => phase is CzgRealChain2 && (phase as CzgRealChain2).SensorInputMode == InputSensorMode.DC).Cast<CzgRealChain2>().ToList();
                if (curadcchains.Count > 0)
                {
                    channells.Add(new ADCDCModeChannelsProps(Terminal, curadcchains));
                    channells.Last().ProgressHandler += ADCCoeffCalculater_ProgressHandler;
                }

                // начать с первой фазы из списка
                curChannelIndex = 0;
            }

            // Starts at the current index. An empty list finishes immediately with Ok.
            Run();
        }

        void ADCCoeffCalculater_ProgressHandler(object sender, ProgressEventArgs e)
        {
            OnProgress(e);
        }


        public void Run()
        {

            // Past the end of the list (for example an empty list), the run reports full progress
            // and Ok without any settings write. Otherwise progress is index/count, for example
            // channel 1 of 4 reports 0.25.
            if (curChannelIndex >= channells.Count)
            {
                OnProgress(new ProgressEventArgs(1, Resources.ADCCoeffCalculater_SettingsWriterObject_WaitCompleteHandler_ProceccingComplete));
                OnCompleteProcess(new CompleteEventArgs(CompleteState.Ok));
                return;
            }
            // взять регулируемую фазу из параметров
            curChannel = channells[curChannelIndex];
            //показать сообщение о текущей фазе и об ожидании
            OnProgress(new ProgressEventArgs(curChannelIndex*1.0/channells.Count, string.Format(Resources.ADCCoeffCalculater_Run, curChannel.ChainPhase.ChainGroup.Name, curChannel.ChainPhase.Name)));

            //подписаться на завершение регулирования
            curChannel.CompleteHandler += curChannel_CompleteHandler;

            // Начать процесс регулировки фильтра
            if (curChannel is ADCFilterChannelProps || curChannel is ADCDCModeChannelsProps)
            {
                // Only the first filter or DC-mode channel triggers the settings write; later ones
                // run directly. The channel's completion subscription is made above, before any
                // start path, so its completion cannot be missed.
                if (!SettingsWrited)
                {
                    // настроить внутренние параметры и записать их в терминал
                    Terminal.SaveAndResetADCSettings();
                    saveOscills.Clear();

                    SaveTimeBeforeCrash = Terminal.Config91.Soft.OscillographySettings.TimeBeforeCrash;
                    SaveTimeAfterCrash = Terminal.Config91.Soft.OscillographySettings.TimeAfterCrash;
                    // Temporary recording window: no time before the trigger and 100 ms after it.
                    Terminal.Config91.Soft.OscillographySettings.TimeBeforeCrash = new TimeSpan(0);
                    Terminal.Config91.Soft.OscillographySettings.TimeAfterCrash = new TimeSpan(0, 0, 0, 0, 100);

                    foreach (CzgChain2 chain in Terminal.Config91.ChainList)
                    {
                        saveOscills.Add(chain.Oscillography);
                        var realChain = chain as CzgRealChain2;
                        // Only filter chains are recorded, or every real chain when the channel
                        // list holds the DC-mode group.
                        chain.Oscillography = realChain != null && (realChain.SensorOutput.LzgSensorOutput.Parameters.IsFilter || channells.Any(x => x is ADCDCModeChannelsProps));
                    }
                    IsChainsOscillographyRestored = false;
                    // Subscribed before the write starts. The same handler also serves the restore
                    // write and unsubscribes itself each time.
                    Terminal.SettingsWriterObject.WaitCompleteHandler += SettingsWriterObject_WaitCompleteHandler;
                    var xml = Terminal.CreateSettingFile(new UserRecord(0, "ADCCoeffsCalcer", "", 0), "ARM", true);
                    // If no settings file is produced, the run ends with Error and the current
                    // channel is never started.
                    if (!string.IsNullOrEmpty(xml))
                    {
                        Terminal.SettingsWriterObject.StartSettingsWriting(xml, userName);
                        OnProgress(new ProgressEventArgs(0, Resources.ADCCoeffCalculater_Run_WrittingSettings));
                    }
                    else
                    {
                        // на этом все
                        OnCompleteProcess(new CompleteEventArgs(CompleteState.Error));
                    }
                    
                }
                else
                {
                    // The 1 s pause blocks the calling thread before the channel starts.
                    Thread.Sleep(1000);
                    curChannel.Run();
                }
            }
            else
            {
                Thread.Sleep(1000);
                curChannel.Run();
            }
        }

        /// <summary>
        /// SettingsWrited separates the two writes this handler serves. When false, this is the
        /// temporary write and the pending channel starts. When true, this is the restore write and
        /// the whole run ends Ok.
        /// </summary>
        void SettingsWriterObject_WaitCompleteHandler(object sender, SettingsWriterOperationEventArgs e)
        {
            Terminal.SettingsWriterObject.WaitCompleteHandler -= SettingsWriterObject_WaitCompleteHandler;
            if (e.Status == SettingsWriterOperation.Success)
            {
                if (SettingsWrited)
                {
                    IsChainsOscillographyRestored = true;
                    Terminal.RestoreADCSettings();
                    OnProgress(new ProgressEventArgs(1, Resources.ADCCoeffCalculater_SettingsWriterObject_WaitCompleteHandler_ProceccingComplete));
                    OnCompleteProcess(new CompleteEventArgs(CompleteState.Ok));
                }
                else
                {
                    // Starts the filter or DC-mode channel that Run() left waiting on this write.
                    curChannel.Run();
                    SettingsWrited = true;
                }
            }
            else
                OnCompleteProcess(new CompleteEventArgs(CompleteState.Error));
        }

        /// <summary>
        /// Driven by each channel's CompleteHandler. It either advances curChannelIndex and calls
        /// Run() again, or finishes the run.
        /// </summary>
        void curChannel_CompleteHandler(object sender, CompleteEventArgs e)
        {
            LastChannel = curChannel;
            //отписаться от завершения регулирования фильтра
            (sender as BaseADCChannelProps).CompleteHandler -= curChannel_CompleteHandler;
            if (e.State == CompleteState.Error)
            {
                // On a channel error an error message is shown and the run stops with Error; later
                // channels are not started.
                Common.Common.ShowError(Resources.CalculatingCoeffError);
                OnCompleteProcess(new CompleteEventArgs(CompleteState.Error));
            }
            else
            {
                // если это была последняя фаза, то закончить процесс
                curChannelIndex++;
                if (curChannelIndex >= channells.Count)
                {

                    // When temporary settings were written, Ok is not raised here. It is raised by
                    // the write-complete handler once the restore write succeeds.
                    if (SettingsWrited)
                    {
                        // нам нужно теперь восстановить статус возможности записи осциллограмм по каждому каналу из которых мы считали offset
                        RestoreChannelsOscillography();
                    }
                    else
                    {
                        OnProgress(new ProgressEventArgs(1, Resources.ADCCoeffCalculater_SettingsWriterObject_WaitCompleteHandler_ProceccingComplete));
                        OnCompleteProcess(new CompleteEventArgs(CompleteState.Ok));
                    }
                }
                else
                {
                    // если нет, то взять из списка следующую фазу для проведения регулировки
                    Run();
                }
            }
        }

        #endregion

        private void OnCompleteProcess(CompleteEventArgs e)
        {
            if (CompleteProcessHandler != null)
            {
                CompleteProcessHandler(this, e);
            }
        }

        private void OnProgress(ProgressEventArgs e)
        {
            if (ProgressHandler != null)
            {
                ProgressHandler(this, e);
            }
        }

        #region восстановление осциллографирования каналов
        /// <summary>
        /// Puts back the saved ADC settings, crash timings and per-chain flags, then writes the
        /// settings to the terminal. The write-complete handler, seeing SettingsWrited true, then
        /// reports Ok.
        /// </summary>
        public void RestoreChannelsOscillography()
        {
            Terminal.RestoreADCOldSettings();
            Terminal.Config91.Soft.OscillographySettings.TimeBeforeCrash = SaveTimeBeforeCrash;
            Terminal.Config91.Soft.OscillographySettings.TimeAfterCrash = SaveTimeAfterCrash;

            int i9 = 0;
            // Flags are matched to chains by position. The chain list must have the same count as
            // saveOscills, or indexing throws.
            foreach (var chain in Terminal.Config91.ChainList)
                chain.Oscillography = saveOscills[i9++];

            Terminal.SettingsWriterObject.WaitCompleteHandler += SettingsWriterObject_WaitCompleteHandler;
            string xml = Terminal.CreateSettingFile(new UserRecord(0, "ADCCoeffsCalcer", "", 0), "ARM", true);
            if (!string.IsNullOrEmpty(xml))
            {
                Terminal.SettingsWriterObject.StartSettingsWriting(xml, userName);
                OnProgress(new ProgressEventArgs(0, Resources.ADCOffsetCalc_DoWork_RestoringSettings));
            }
        }
        #endregion
    }
}
