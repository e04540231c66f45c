/*
 * Calibrates the DC-mode chains together as a single channel. Run writes two zero bytes to
 * memory-map entry 93, and success of that write (client id 1) starts oscillography on the
 * terminal. If that entry is absent, recording starts directly. Each completion event starts the
 * next step: the recording start triggers a read of the oscillogram files, which triggers a read
 * of the last file. Coefficients are then computed from that file for every chain and stored in
 * PreciseValues. Each event handler unsubscribes itself before starting the next step.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.Common;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Properties;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARM;
using Melrevio.ConvertToComtrade;
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.ARMLib.ADCParamCalc
{
    public class ADCDCModeChannelsProps : 
        BaseADCChannelProps, 
        ISubscriberWrite
    {
        /// <summary>
        /// The DC chains handled together. The constructor rejects any chain in AC mode.
        /// </summary>
        private List<CzgRealChain2> _phases = null;
        public List<CzgRealChain2> Phases
        {
            get
            {
                return _phases;
            }
        }

        /// <summary>
        /// One value per phase, in the order of _phases: SensorOutputValue divided by the computed
        /// coefficient. For example, 10 and 2 give 5. It is replaced by a new list at the start of
        /// each computation.
        /// </summary>
        public List<double> PreciseValues = null;

        /// <summary>
        /// Builds the connection prompt from one line per phase, chosen by the sensor input type of
        /// its group; other input types add nothing. The sensor output index is shown one-based.
        /// None and Rought modes throw, and Run sets Precise.
        /// </summary>
        public override string QuestionMessage
        {
            get
            {

                string cnnls = string.Empty;
                switch (Mode)
                {
                    case CheckMode.None:
                    case CheckMode.Rought:
                        throw new ARMException(Resources.BaseADCChannelProps_QuestionMessage_InvalidMode);
                    case CheckMode.Precise:
                        
                        foreach (var phase in _phases)
                        {
                            switch (phase.ChainGroup.SensorInputType)
                            {
                                case SensorInputType.Current:
                                    cnnls += string.Format(Resources.ADCDCModeChannelsProps_QuestionMessage_Current, phase.ChainGroup.Name, phase.Name, phase.SensorInputValue, phase.SensorOutput.Index + 1, phase.SensorOutput.Sensor.Name);
                                    break;
                                case SensorInputType.Voltage:
                                    cnnls += string.Format(Resources.ADCDCModeChannelsProps_QuestionMessage_Voltage, phase.ChainGroup.Name, phase.Name, phase.SensorInputValue, phase.SensorOutput.Index + 1, phase.SensorOutput.Sensor.Name);
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }
                return string.Format(Resources.ADCDCModeChannelsProps_QuestionMessage_Connect, cnnls);
            }
        }

        /// <summary>
        /// The base class receives the first phase (null for an empty list), and ChainPhase in the
        /// progress messages refers to it. The AC check runs only after the base constructor.
        /// </summary>
        public ADCDCModeChannelsProps(Terminal terminal, List<CzgRealChain2> phases)
            : base(terminal, phases.FirstOrDefault())
        {
            _phases = phases;
            if (phases.Any(ph => ph.SensorInputMode == InputSensorMode.AC)) throw new InvalidOperationException(Resources.ADCDCModeChannelsProps_ADCDCModeChannelsProps_Msg);
        }

        /// <summary>
        /// Client id of the memory write issued in Run; Handle and HandleError match it as the
        /// literal 1.
        /// </summary>
        private const int ADCModeWriteClientID = 1;
        /// <summary>
        /// Called when the memory write for client id 1 succeeds. Oscillography is started here so
        /// that recording follows the write.
        /// </summary>
        public void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case 1:
                    Terminal.TermOscillography.OscStartCompleteHandler += new OscStartCompleteEventHandler(TermOscillography_OscStartCompleteHandler);
                    Terminal.TermOscillography.StartOscillography();
                    OnProgress(new ProgressEventArgs(0, string.Format(Resources.ADCFilterChannelProps_Handle_CircuitOscStart, ChainPhase.ChainGroup.Name, ChainPhase.Name)));
                    break;
            }
        }

        /// <summary>
        /// A failed write for client id 1 is logged and ends the channel with Error; other ids are
        /// ignored.
        /// </summary>
        public void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case 1:
                    Debug.DebugManager.AppendDebugMessageWithLevel(Resources.ADCChannelProps_HandleError, ARMLib.Debug.DebugLevel.OscillMessage);
                    OnComplete(new CompleteEventArgs(CompleteState.Error));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Always works in Precise mode. If okResult is false, the channel completes with Error
        /// without touching the terminal.
        /// </summary>
        public override void Run()
        {
            Checked = false;
            Mode = CheckMode.Precise;
            if (okResult)
            {
                
                if (Terminal.MemMapManager[93] != null)
                {
                    var phasetest14 = Terminal.MemMapManager[93];
                    // Two zero bytes written to entry 93 with this object as subscriber; the
                    // outcome comes back through Handle or HandleError.
                    var data = new List<byte>(new byte[2]);
                    Terminal.MemoryWriter.Add(new MemWriterInfo(phasetest14.Address, phasetest14.Size, data, 0, null), this, 1);
                }
                else
                {
                    // Without memory-map entry 93, the write is skipped and oscillography starts
                    // directly, after a service debug message.
                    Debug.DebugManager.AppendDebugMessageWithLevel(Resources.ADCFilterChannelProps_Run_MemoryMapInfo, ARMLib.Debug.DebugLevel.ServiceMessage);
                    Terminal.TermOscillography.OscStartCompleteHandler += new OscStartCompleteEventHandler(TermOscillography_OscStartCompleteHandler);
                    Terminal.TermOscillography.StartOscillography();
                    OnProgress(new ProgressEventArgs(0, string.Format(Resources.ADCFilterChannelProps_Handle_CircuitOscStart, ChainPhase.ChainGroup.Name, ChainPhase.Name)));
                }
            }
            else
                OnComplete(new CompleteEventArgs(CompleteState.Error));
        }

        /// <summary>
        /// The handler is removed before reading files, so a later recording start does not trigger
        /// a second read.
        /// </summary>
        void TermOscillography_OscStartCompleteHandler(object sender, EventArgs e)
        {
            Terminal.TermOscillography.OscStartCompleteHandler -= new OscStartCompleteEventHandler(TermOscillography_OscStartCompleteHandler);
            OnProgress(new ProgressEventArgs(10000, string.Format(Resources.ADCFilterChannelProps_TermOscillography_OscStartCompleteHandler_Msg, ChainPhase.ChainGroup.Name, ChainPhase.Name)));
            Terminal.TermOscillography.ReadOscFilesCompleteHandler += new EventHandler(TermOscillography_ReadOscFilesCompleteHandler);
            Terminal.TermOscillography.ReadOscillFiles();
        }

        /// <summary>
        /// Only Precise mode computes coefficients. Run always sets that mode, so this branch is
        /// the one taken after Run.
        /// </summary>
        void TermOscillography_ReadLastOscFilesCompleteHandler(object sender, EventArgs e)
        {
            Terminal.TermOscillography.ReadLastOscFilesCompleteHandler -= new EventHandler(TermOscillography_ReadLastOscFilesCompleteHandler);
            string fileName = Terminal.TermOscillography.LastOscFilePhisycalPath;
            switch (Mode)
            {
                case CheckMode.Precise:
                    {
                        try
                        {
                            // The converter returns coefficients for the chain indices in _phases
                            // order, and the loop pairs them with _phases by position. It
                            // therefore assumes the two have the same count.
                            PreciseValues = new List<double>();

                            // считать колеффициенты по каждому каналу
                            var newFilterRuntimeCoeffs = OscillConverter.CalcDCCoeffsByOscill(fileName, _phases.Select(phase => phase.Index).ToList());
                                
                            int i22 = 0;
                            foreach (var filterRuntimeCoeff in newFilterRuntimeCoeffs)
                            {
                                PreciseValues.Add(_phases[i22++].SensorOutputValue / filterRuntimeCoeff);
                            }

                            OnComplete(new CompleteEventArgs(CompleteState.Ok));
                        }
                        catch (Exception)
                        {
                            // Any failure while computing, such as an unreadable file or a zero
                            // count mismatch, ends the channel with Error instead of throwing.
                            OnComplete(new CompleteEventArgs(CompleteState.Error));
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        void TermOscillography_ReadOscFilesCompleteHandler(object sender, EventArgs e)
        {
            Terminal.TermOscillography.ReadOscFilesCompleteHandler -= new EventHandler(TermOscillography_ReadOscFilesCompleteHandler);
            // The subscription is made before the read is started, so a read that completes at
            // once is not missed.
            Terminal.TermOscillography.ReadLastOscFilesCompleteHandler += new EventHandler(TermOscillography_ReadLastOscFilesCompleteHandler);
            Terminal.TermOscillography.ReadLastOscill("");

            OnProgress(new ProgressEventArgs(0, string.Format(Resources.ADCFilterChannelProps_TermOscillography_ReadOscFilesCompleteHandler_Msg, ChainPhase.ChainGroup.Name, ChainPhase.Name)));
        }
    }
}
