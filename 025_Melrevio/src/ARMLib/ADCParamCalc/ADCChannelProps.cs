/*
 * Measures one ADC channel in two stages, precise and then coarse, by polling a memory block on a
 * timer and averaging the decoded samples. Run resets the state and starts a
 * System.Threading.Timer whose RunReading callback queues reads of block 24. Each reply arrives in
 * the reader Handle, which decodes one sample, corrects it for the RC filter and adds it to the
 * current stage's sum. After 10 precise samples the stage switches to coarse and, if block 93
 * exists, writes a mode value whose completion in the writer Handle restarts polling. After 20
 * coarse samples a second mode write, or direct completion, raises Ok; a failed mode write ends
 * with Error, while read failures are only logged.
 */
namespace Melrevio.ARMLib.ADCParamCalc
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Melrevio.ARM.Classes;
    using Melrevio.ARMLib.Debug;
    using Melrevio.ARMLib.MemoryMap;
    using Melrevio.ARMLib.Terminals.TerminalE3;
    using Melrevio.CZGLib.CZG.Chains;
    using Melrevio.Common;

    /// <summary>
    /// Класс измерения параметров АЦП по модулю LZG стенда CZG.
    /// </summary>
    public class ADCChannelProps : BaseADCChannelProps, ISubscriber, ISubscriberWrite
    {
        #region Constants

        /// <summary>
        /// Samples averaged per stage: 10 in the precise stage and 20 in the coarse stage. Handle
        /// and RunReading both pick the limit from the current Mode.
        /// </summary>
        private const int MaxCount = 10;
        private const int MaxRoughtICount = 20;
        /// <summary>
        /// Client ids passed to the memory reader and writer, so Handle and HandleError can tell a
        /// block-24 measurement reply from a block-93 mode-write reply.
        /// </summary>
        private const int ADCMeasureID = 1;
        private const int ADCModeWriteClientID = 2;

        #endregion

        #region Private fields

        /// <summary>
        /// Running sums of corrected samples for each stage. Run zeroes both, and each is divided
        /// by its stage's sample count once that count is reached.
        /// </summary>
        private double PreciseValueAcc;
        private double RoughtValueAcc;

        private Melrevio.ARMLib.Terminals.TerminalE3.Terminal _terminal;

        /// <summary>
        /// Set by the Terminal setter and read on every timer tick.
        /// </summary>
        private Melrevio.CZGLib.LZG.Memory.LZGMemoryBlock lzgMemoryBlockADCMeas; //ADC_MEAS
        /// <summary>
        /// Samples accepted in the current stage. It is reset to 0 when a stage starts and set to
        /// 20 when the coarse stage is skipped, so later replies are ignored.
        /// </summary>
        private int counter;

        /// <summary>
        /// Polling timer. It is disposed at the end of each stage and created again by Run, by the
        /// precise-stage branch or by the writer Handle.
        /// </summary>
        System.Threading.Timer readMethod;

        /// <summary>
        /// Set around the change from precise to coarse mode, so a timer callback still running at
        /// that moment queues no read.
        /// </summary>
        private bool _paused;

        #endregion

        #region Constructors

        public ADCChannelProps(Terminal terminal, Melrevio.CZGLib.CZG2.Chains.CzgRealChain2 phase)
            : base(terminal, phase)
        {
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the Terminal.
        /// </summary>
        public override Melrevio.ARMLib.Terminals.TerminalE3.Terminal Terminal
        {
            get { return _terminal; }
            set
            {
                if (_terminal != value)
                {
                    _terminal = value;
                    if (_terminal != null)
                    {
                        // Block 24 is taken only when the map holds more than 24 blocks. With
                        // fewer blocks, lzgMemoryBlockADCMeas keeps its previous value.
                        if (_terminal.MemMapManager.CountBlocks > 24)
                            lzgMemoryBlockADCMeas = _terminal.MemMapManager[24];
                    }
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Обработчик измерения АЦП.
        /// </summary>
        /// <param name="data">Данные АЦП.</param>
        /// <param name="memreaderinfo">Класс, содержащий информацию о блоке памяти.</param>
        /// <param name="clientid">Id обработчика.</param>
        public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            switch (clientid)
            {
                case ADCMeasureID:  // ADC_MEAS
                    #region Measure

                    // Samples that arrive after the current mode has reached its limit are ignored.
                    if (counter >= (Mode == CheckMode.Rought ? MaxRoughtICount : MaxCount))
                        break;

                    // получаем отсчеты АЦП
                    Int32 ind = 4 + (SensorBlockIndexInModules * 32 + SensorOutputIndex * 2) * 4;
                    // The offset skips a 4-byte header, then 128 bytes per sensor block and 8 per
                    // output. For example, block 1, output 3 gives 4 + (32 + 6) * 4 = 156, and the
                    // precise stage reads the pair 4 bytes further, at 160.
                    if (Mode == CheckMode.Precise)
                        ind = ind + 4; // только для осцил, не для Modbus

                    // x and y are 16-bit values in platform byte order at ind and ind + 2, so the
                    // reply must hold at least ind + 4 bytes. The pair is combined by GetAmplitude
                    // into one value.
                    Int16 x = BitConverter.ToInt16(data.ToArray(), ind);
                    Int16 y = BitConverter.ToInt16(data.ToArray(), ind + 2);
                    double i = Melrevio.Common.Common.GetAmplitude(x, y);

                    WriteAdcDebugInfo(String.Format("x={0}  ", x));
                    WriteAdcDebugInfo(String.Format("y={0}  ", y));
                    WriteAdcDebugInfo(String.Format("amplitude={0:F4}  ", i));

                    double RFilter = ((Melrevio.CZGLib.LZG.LZGConfig)Terminal.Config91.LZGConfig).R;
                    double CFilter = ((Melrevio.CZGLib.LZG.LZGConfig)Terminal.Config91.LZGConfig).C;
                    // coeffFilter is 1 / sqrt((R·ω·C)² + 1) with ω = 2π·50, the gain of an RC
                    // low-pass at 50 Hz. Dividing by it scales the sample back up: for example,
                    // R·ω·C = 1 gives 0.707, which is a factor of about 1.414.
                    double coeffFilter = 1 / Math.Sqrt(Math.Pow(RFilter, 2) * 2 * Math.PI * 50 * CFilter
                                                       * 2 * Math.PI * 50 * CFilter + 1);

                    switch (Mode)
                    {
                        case CheckMode.Precise:
                            // Each sample is multiplied by Ka of the terminal config and by 0.934
                            // before the filter correction. The debug line prints this single
                            // product, not the running sum.
                            PreciseValueAcc += i * CommFunc.Ka(Terminal.Config) * 0.934 / coeffFilter;
                            WriteAdcDebugInfo(String.Format("PreciseValueAcc={0:F4}\n",
                                                            i * CommFunc.Ka(Terminal.Config) * 0.934 / coeffFilter));
                            break;
                        case CheckMode.Rought:
                            RoughtValueAcc += i * CommFunc.Ka(Terminal.Config) * 0.934 / coeffFilter;
                            WriteAdcDebugInfo(String.Format("RoughtValueAcc={0:F4}\n",
                                                            i * CommFunc.Ka(Terminal.Config) * 0.934 / coeffFilter));
                            break;
                    }

                    counter++;

                    int MaxCounter = MaxCount;
                    if (Mode == CheckMode.Rought)
                        MaxCounter = MaxRoughtICount;

                    // Only the sample that brings counter to the limit finishes the stage. The
                    // guard at the top drops later replies until counter is reset.
                    if (counter >= MaxCounter)
                    {
                        switch (Mode)
                        {
                            case CheckMode.Precise:
                                PreciseValue = PreciseValueAcc / MaxCounter;

                                // The precise-stage timer is stopped before Mode changes; a coarse
                                // timer is created below only when okResult holds.
                                if (readMethod != null)
                                    readMethod.Dispose();
                                // _paused keeps RunReading from queuing a read while Mode changes,
                                // because a callback of the just-disposed timer may still be
                                // running.
                                _paused = true;
                                Mode = CheckMode.Rought;
                                _paused = false;

                                // okResult is read after the Mode change, so the coarse stage runs
                                // only if it holds at that point.
                                if (okResult)
                                {
                                    counter = 0;

                                    if (Terminal.MemMapManager[93] != null)
                                    {
                                        Melrevio.CZGLib.LZG.Memory.LZGMemoryBlock lzgMemoryBlockADCMode = Terminal.MemMapManager[93]; //ADC_MODE_SEL_PREC
                                        // {1, 0} is written to block 93 before coarse polling.
                                        // Because Checked is still false, the writer Handle
                                        // restarts the timer once this write completes.
                                        List<Byte> buffer = new List<byte> { 1, 0 };
                                        Terminal.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlockADCMode.Address, lzgMemoryBlockADCMode.Size, buffer), this,
                                                                  ADCModeWriteClientID);
                                    }
                                    else
                                    {
                                        // Without block 93, coarse polling starts at once, with
                                        // the same 1000 ms delay and 200 ms period as in Run.
                                        readMethod = new System.Threading.Timer(RunReading, null, 1000, 200);
                                    }
                                }
                                else
                                {
                                    // When the coarse stage is skipped, counter is set to the
                                    // coarse limit so that replies still in flight are dropped by
                                    // the guard. The run then ends Ok with only PreciseValue
                                    // updated.
                                    counter = MaxRoughtICount;
                                    OnComplete(new Melrevio.Common.CompleteEventArgs(
                                        Melrevio.Common.CompleteState.Ok));
                                }
                                break;
                            case CheckMode.Rought:
                                // Setting Checked to true below tells the writer Handle that the
                                // next mode write completes the run instead of restarting the
                                // timer.
                                readMethod.Dispose();
                                RoughtValue = RoughtValueAcc / MaxCounter;
                                Checked = true;

                                if (Terminal.MemMapManager[93] != null)
                                {
                                    Melrevio.CZGLib.LZG.Memory.LZGMemoryBlock lzgMemoryBlockADCMode = Terminal.MemMapManager[93]; //ADC_MODE_SEL_PREC
                                    // {0, 0} is written back to block 93 after the coarse stage,
                                    // and completion comes from the writer Handle once the write
                                    // is acknowledged.
                                    List<Byte> buffer = new List<byte> { 0, 0 };
                                    Terminal.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlockADCMode.Address, lzgMemoryBlockADCMode.Size, buffer), this,
                                                              ADCModeWriteClientID);
                                }
                                else
                                {
                                    OnComplete(new Melrevio.Common.CompleteEventArgs(
                                        Melrevio.Common.CompleteState.Ok));
                                }
                                break;
                        }
                    }

                    #endregion

                    break;
            }
        }

        /// <summary>
        /// Обработчик ошибки измерения АЦП.
        /// </summary>
        /// <param name="data">Данные АЦП.</param>
        /// <param name="memreaderinfo">Класс, содержащий информацию о блоке памяти.</param>
        /// <param name="clientid">Id обработчика.</param>
        public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // A failed read is only logged. counter does not change and no completion is raised,
            // so the next timer tick requests the block again.
            switch (clientid)
            {
                case ADCMeasureID:  // ADC_MEAS
                    #region Measure

                    DebugManager.AppendDebugMessageWithLevel(Melrevio.ARMLib.Properties.Resources.ADCChannelProps_HandleError__Error,
                                                             DebugLevel.MeasuresMessage);

                    #endregion

                    break;
            }
        }

        /// <summary>
        /// Reply to a block-93 mode write. With Checked false it marks the switch into the coarse
        /// stage and starts polling; with Checked true it is the final write and raises Ok.
        /// </summary>
        public void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case ADCModeWriteClientID:  // ADC_MODE
                    #region Mode

                    if (!Checked)
                        readMethod = new System.Threading.Timer(RunReading, null, 1000, 200);
                    else
                        OnComplete(new Melrevio.Common.CompleteEventArgs(
                            Melrevio.Common.CompleteState.Ok));

                    #endregion

                    break;
            }
        }

        /// <summary>
        /// A failed mode write ends the whole run with Error, and no timer is started after it.
        /// </summary>
        public void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case ADCModeWriteClientID:  // ADC_MODE
                    #region Mode

                    DebugManager.AppendDebugMessageWithLevel(Melrevio.ARMLib.Properties.Resources.ADCChannelProps_HandleError,
                                                             DebugLevel.OscillMessage);
                    OnComplete(new Melrevio.Common.CompleteEventArgs(
                            Melrevio.Common.CompleteState.Error));

                    #endregion

                    break;
            }
        }

        /// <summary>
        /// Timer callback that queues one read of block 24 per tick, but only while not paused and
        /// while the current stage still needs samples.
        /// </summary>
        private void RunReading(object stateInfo)
        {
            int maxCounter = Mode == CheckMode.Rought ? MaxRoughtICount : MaxCount;
            if (!_paused && counter < maxCounter)
                Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockADCMeas.Address, lzgMemoryBlockADCMeas.Size, 0), this,
                                          ADCMeasureID);
        }

        /// <summary>
        /// Запускает канал для измерения уставок.
        /// </summary>
        public override void Run()
        {
            PreciseValueAcc = 0;
            RoughtValueAcc = 0;
            Checked = false;
            Mode = CheckMode.Precise;

            // StopAdcCalculating is static and shared by all instances. When it is set, the next
            // Run of any instance ends with Error and clears it, so one stop request cancels only
            // one run.
            if (okResult && !StopAdcCalculating)
            {
                counter = 0;

                // The first read comes after 1000 ms and then one every 200 ms, until the stage
                // limit stops RunReading from queuing more.
                readMethod = new System.Threading.Timer(RunReading, null, 1000, 200);
            }
            else
            {
                StopAdcCalculating = false;
                OnComplete(new Melrevio.Common.CompleteEventArgs(
                    Melrevio.Common.CompleteState.Error));
            }
        }

        /// <summary>
        /// Read and cleared only by Run; setting it makes the next Run on any instance end with
        /// Error.
        /// </summary>
        public static bool StopAdcCalculating = false;

        #endregion
    }
}
