/*
 * Measures a filter-equipped sensor channel from an oscillogram instead of polling ADC samples.
 * Run optionally writes {0, 0} to block 93 and then starts oscillography, either from the writer
 * Handle or directly. The following steps are chained through terminal events, and each handler
 * detaches itself once its step is done: start complete, oscillography state Ready, file list
 * read, and last oscillogram read. The last handler passes the downloaded file, the channel index,
 * the working frequency and the RC value to CalcCoeffByOscill and stores the result as
 * PreciseValue. Only the precise stage is handled, and progress text is reported at each step.
 */
namespace Melrevio.ARMLib.ADCParamCalc
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using Melrevio.ARMLib.Debug;
    using Melrevio.ARMLib.MemoryMap;
    using Melrevio.ARMLib.Terminals.TerminalE3;
    using Melrevio.CZGLib.CZG2.Chains;
    using Melrevio.Common;

    /// <summary>
    /// Класс измерения параметров АЦП по модулю LZG стенда CZG.
    /// </summary>
    public class ADCFilterChannelProps : BaseADCChannelProps, ISubscriberWrite
    {
        #region Constants

        /// <summary>
        /// Client id for the block-93 write; Handle and HandleError ignore any other id.
        /// </summary>
        private const int ADCModeWriteClientID = 1;

        #endregion

        public ADCFilterChannelProps(Terminal terminal, CzgRealChain2 phase)
            : base(terminal, phase)
        {
            // Only outputs whose LZG parameters mark a filter are accepted; any other output makes
            // the constructor throw InvalidOperationException.
            if (!phase.SensorOutput.LzgSensorOutput.Parameters.IsFilter)
                throw new InvalidOperationException(Melrevio.ARMLib.Properties.Resources.ADCFilterChannelProps_ADCFilterChannelProps_Invalid);
        }

        #region Public methods

        public void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case ADCModeWriteClientID:  // ADC_MODE
                    #region Mode


                    // The mode write succeeded, so oscillography starts. The handler is attached
                    // before StartOscillography so that a completion raised during that call still
                    // reaches it.
                    Terminal.TermOscillography.OscStartCompleteHandler += TermOscillography_OscStartCompleteHandler;
                    Terminal.TermOscillography.StartOscillography();
                    OnProgress(new ProgressEventArgs(0, string.Format(Melrevio.ARMLib.Properties.Resources.ADCFilterChannelProps_Handle_CircuitOscStart,
                                                                      ChainPhase.ChainGroup.Name, ChainPhase.Name)));
                    #endregion

                    break;
            }
        }

        public void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case ADCModeWriteClientID:  // ADC_MODE
                    #region Mode

                    // A failed mode write ends the run with Error, and oscillography is not
                    // started.
                    DebugManager.AppendDebugMessageWithLevel(Melrevio.ARMLib.Properties.Resources.ADCChannelProps_HandleError,
                                                             DebugLevel.OscillMessage);
                    OnComplete(new Melrevio.Common.CompleteEventArgs(
                            Melrevio.Common.CompleteState.Error));

                    #endregion

                    break;
            }
        }

        /// <summary>
        /// Запускает канал для измерения уставок.
        /// </summary>
        public override void Run()
        {
            Checked = false;
            Mode = CheckMode.Precise;

            // Without okResult the run ends with Error before anything is written.
            if (okResult)
            {
                // Block 93 is optional. When it is present, {0, 0} is written and oscillography
                // starts from the writer Handle; when it is absent, a service message is logged
                // and oscillography starts here.
                if (Terminal.MemMapManager[93] != null)
                {
                    Melrevio.CZGLib.LZG.Memory.LZGMemoryBlock lzgMemoryBlockADCModeSelfPrec = Terminal.MemMapManager[93]; //ADC_MODE_SEL_PREC
                    List<Byte> buffer = new List<Byte> { 0, 0 };
                    Terminal.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlockADCModeSelfPrec.Address, lzgMemoryBlockADCModeSelfPrec.Size, buffer), this,
                                              ADCModeWriteClientID);
                }
                else
                {
                    DebugManager.AppendDebugMessageWithLevel(Melrevio.ARMLib.Properties.Resources.ADCFilterChannelProps_Run_MemoryMapInfo,
                                                             DebugLevel.ServiceMessage);
                    Terminal.TermOscillography.OscStartCompleteHandler += TermOscillography_OscStartCompleteHandler;
                    Terminal.TermOscillography.StartOscillography();
                    OnProgress(new ProgressEventArgs(0, string.Format(Melrevio.ARMLib.Properties.Resources.ADCFilterChannelProps_Handle_CircuitOscStart,
                                                                      ChainPhase.ChainGroup.Name, ChainPhase.Name)));
                }
            }
            else
            {
                OnComplete(new Melrevio.Common.CompleteEventArgs(Melrevio.Common.CompleteState.Error));
            }
        }

        private void TermOscillography_OscStartCompleteHandler(object sender, EventArgs e)
        {
            // Start completion is handled once: the handler detaches itself and listens for
            // oscillography state changes instead.
            Terminal.TermOscillography.OscStartCompleteHandler -= TermOscillography_OscStartCompleteHandler;

            if (Terminal.TerminalState != null)
                Terminal.TerminalState.OscStateChangeHandler += TerminalStateOnOscStateChangeHandler;

            OnProgress(new ProgressEventArgs(0, string.Format(Melrevio.ARMLib.Properties.Resources.ADCFilterChannelProps_TermOscillography_OscStartCompleteHandler_Msg,
                                                                      ChainPhase.ChainGroup.Name, ChainPhase.Name)));
        }

        private void TerminalStateOnOscStateChangeHandler(object sender, OscStateEventArgs oscStateEventArgs)
        {
            // Other states are ignored and the subscription stays, so this handler keeps running
            // until Ready is reported.
            if (oscStateEventArgs.State == OscillState.Ready)
            {
                // Reports 10000 for the waiting step, then 0 for the file-reading step.
                OnProgress(new ProgressEventArgs(10000, string.Format(Melrevio.ARMLib.Properties.Resources.ADCFilterChannelProps_TermOscillography_OscStartCompleteHandler_Msg,
                                                                      ChainPhase.ChainGroup.Name, ChainPhase.Name)));
                OnProgress(new ProgressEventArgs(0, string.Format(Melrevio.ARMLib.Properties.Resources.ADCFilterChannelProps_TermOscillography_ReadOscFilesCompleteHandler_Msg,
                                                                      ChainPhase.ChainGroup.Name, ChainPhase.Name)));

                // The state handler is detached before the file read is requested, so a later
                // Ready state does not start a second read.
                Terminal.TerminalState.OscStateChangeHandler -= TerminalStateOnOscStateChangeHandler;

                Terminal.TermOscillography.ReadOscFilesCompleteHandler += TermOscillography_ReadOscFilesCompleteHandler;
                Terminal.TermOscillography.ReadOscillFiles();
            }
        }

        private void TermOscillography_ReadLastOscFilesCompleteHandler(object sender, EventArgs e)
        {
            // Detaches first, so later last-oscillogram reads do not reach this handler again.
            Terminal.TermOscillography.ReadLastOscFilesCompleteHandler -= TermOscillography_ReadLastOscFilesCompleteHandler;

            string waveFile = Terminal.TermOscillography.LastOscFilePhisycalPath;

            // Only Precise is handled; in any other Mode no completion is raised.
            switch (Mode)
            {
                case CheckMode.Precise:
                    try
                    {
                        // Any exception from reading or converting the file ends the run with
                        // Error instead of propagating to the event source.
                        PreciseValue = ConvertToComtrade.OscillConverter.CalcCoeffByOscill(
                                                                                           waveFile, ChainPhase.Index, Terminal.Config.WorkingFrequency.Frequency, ChainPhase.SensorOutput.LzgSensorOutput.RCValue);
                        OnComplete(new Melrevio.Common.CompleteEventArgs(
                            Melrevio.Common.CompleteState.Ok));
                    }
                    catch (Exception)
                    {
                        OnComplete(new Melrevio.Common.CompleteEventArgs(
                            Melrevio.Common.CompleteState.Error));
                    }

                    break;
            }
        }

        private void TermOscillography_ReadOscFilesCompleteHandler(object sender, EventArgs e)
        {
            // A missing terminal, oscillography object or file info ends the run with Error. This
            // handler is detached whenever the objects needed to do so exist.
            if (Terminal == null || Terminal.TermOscillography == null || Terminal.TermOscillography.LastOscillFile.FileInfo == null)
            {
                if (Terminal != null && Terminal.TermOscillography != null)
                    Terminal.TermOscillography.ReadOscFilesCompleteHandler -= TermOscillography_ReadOscFilesCompleteHandler;

                OnComplete(new Melrevio.Common.CompleteEventArgs(
                    Melrevio.Common.CompleteState.Error));
            }
            else
            {
                // A last file under 200 bytes is treated as not ready. The thread sleeps 2000 ms
                // and the file list is read again with this handler still attached, so the cycle
                // repeats until the size reaches 200 bytes.
                if (Terminal.TermOscillography.LastOscillFile.FileInfo.Size < 200)
                {
                    Thread.Sleep(2000);
                    OnProgress(new ProgressEventArgs(0, string.Format(Melrevio.ARMLib.Properties.Resources.ADCFilterChannelProps_TermOscillography_ReadOscFilesCompleteHandler_Msg,
                                                                          ChainPhase.ChainGroup.Name, ChainPhase.Name)));
                    Terminal.TermOscillography.ReadOscillFiles();
                }
                else
                {
                    // A file of 200 bytes or more moves the subscription to the last-oscillogram
                    // event and downloads that file.
                    Terminal.TermOscillography.ReadOscFilesCompleteHandler -= TermOscillography_ReadOscFilesCompleteHandler;
                    Terminal.TermOscillography.ReadLastOscFilesCompleteHandler += TermOscillography_ReadLastOscFilesCompleteHandler;
                    Terminal.TermOscillography.ReadLastOscill("");
                    OnProgress(new ProgressEventArgs(0, string.Format(Melrevio.ARMLib.Properties.Resources.ADCFilterChannelProps_TermOscillography_ReadOscFilesCompleteHandler_Msg,
                                                                          ChainPhase.ChainGroup.Name, ChainPhase.Name)));
                }
            }
        }

        #endregion
    }
}
