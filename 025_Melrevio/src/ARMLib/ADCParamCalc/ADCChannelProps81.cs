/*
 * Measures one ADC channel of a CZG chain in a precise stage of 10 samples and a coarse stage of
 * 20, and derives correction coefficients from the two averages. Every Mode assignment shows a
 * modal Yes/No message box asking the operator to apply the nominal input and stores the answer in
 * okResult, so both Run and the precise-to-coarse switch wait on that dialog. Run starts a timer
 * whose RunReading queues reads of block 24. Handle decodes each reply, accumulates it and raises
 * CompleteHandler when the coarse stage ends or is declined. PreciseCoeff and RoughtCoeff then
 * compare the chain's sensor output with these averages.
 */
namespace Melrevio.ARMLib.ADCParamCalc
{
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Threading;
    using Melrevio.ARM.Classes;
    using Melrevio.ARMLib.Debug;
    using Melrevio.ARMLib.MemoryMap;
    using Melrevio.ARMLib.Terminals.TerminalE3;
    using Melrevio.CZGLib.CZG.Chains;
    using Melrevio.CZGLib.LZG;
    using Melrevio.Common;

    public class ADCChannelProps81: ISubscriber
    {
        #region Constants

        /// <summary>
        /// Samples averaged per stage: 10 precise and 20 coarse. Handle and RunReading select the
        /// limit from Mode.
        /// </summary>
        private const int MaxCount = 10;
        private const int MaxRoughtICount = 20;
        private const int ADCMeasureID = 1;

        #endregion

        /// <summary>
        /// Raised through OnComplete: with Ok after the coarse stage or after the operator declines
        /// it, and with Error when the precise prompt in Run is declined.
        /// </summary>
        public event CompleteEventHandler CompleteHandler = null;

        /// <summary>
        /// Average of the precise samples. It stays 0 until a precise stage finishes, and
        /// PreciseCoeff returns 1 while it is 0.
        /// </summary>
        public double PreciseValue;
        private double PreciseValueAcc;

        public double RoughtValue;
        private double RoughtValueAcc;

        private Melrevio.ARMLib.Terminals.TerminalE3.Terminal _terminal;

        /// <summary>
        /// Starts as None, which the Mode setter rejects, so a valid mode exists only once Run has
        /// assigned Precise.
        /// </summary>
        private CheckMode mode = CheckMode.None;

        private Melrevio.CZGLib.LZG.Memory.LZGMemoryBlock lzgMemoryBlockADCMeas; //ADC_MEAS
        private int counter;
        /// <summary>
        /// Set by every Mode assignment from the operator's answer. Run and the end of the precise
        /// stage decide from it whether to continue.
        /// </summary>
        private bool okResult;

        System.Threading.Timer readMethod;

        #region Constructors

        /// <summary>
        /// Terminal is assigned through its setter, which picks up the measurement block. Chain
        /// must be set before Run because the Mode setter reads it.
        /// </summary>
        public ADCChannelProps81(Terminal terminal, CZGRealChain chain)
        {
            Terminal = terminal;

            Chain = chain;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the chain.
        /// </summary>
        /// <value>The chain.</value>
        public Melrevio.CZGLib.CZG.Chains.CZGRealChain Chain { get; set; }

        /// <summary>
        /// Gets the Precise Coeff. (InputValue/PreciseValue)
        /// </summary>
        public double PreciseCoeff
        {
            get
            {
                // A zero average means no precise measurement, so the coefficient falls back to 1
                // instead of dividing by zero. Input types other than Voltage and Current also
                // give 1.
                if (PreciseValue == (double)0)
                    return 1;
                else
                {
                    switch (Chain.SensorInput.InputType)
                    {
                        case SensorInputType.Voltage:
                            // Both input types use the same ratio of the chain's sensor output to
                            // the measured average; for example, 5 / 2.5 = 2.
                            return Chain.GetSensorOutputValue() / PreciseValue;
                        case SensorInputType.Current:
                            return Chain.GetSensorOutputValue() / PreciseValue;
                    }
                }

                return 1;
            }
        }

        /// <summary>
        /// Gets the Rought Coeff. (InputValue/RoughtValue)
        /// </summary>
        public double RoughtCoeff
        {
            get
            {
                if (RoughtValue == 0)
                    return 1;
                else
                {
                    switch (Chain.SensorInput.InputType)
                    {
                        case SensorInputType.Voltage:
                            return Chain.GetSensorOutputValue() / RoughtValue;
                        case SensorInputType.Current:
                            // For current input the ratio is scaled by 0.1875. For example, sensor
                            // output 5 and average 2 give 2.5 for voltage but 0.46875 for current.
                            return 0.1875 * Chain.GetSensorOutputValue() / RoughtValue;
                    }
                }

                return 1;
            }
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Gets or sets the mode of activity the channel.
        /// </summary>
        private CheckMode Mode
        {
            get { return mode; }
            set
            {
                // The field is updated before the dialog, so Mode already reads as the new value
                // while the message box is open.
                mode = value;
                SensorInputType inputType = Chain.SensorInput.InputType;
                string mes = string.Empty;

                switch (mode)
                {
                    // Assigning None throws ARMException.
                    case CheckMode.None:
                        throw new Melrevio.Common.ARMException(Melrevio.ARMLib.Properties.Resources.ADCChannelProps81_Mode_Invalid);
                    case CheckMode.Precise:
                        // The prompt text depends on the stage and the input type; for any other
                        // input type mes stays empty.
                        switch (inputType)
                        {
                            case SensorInputType.Current:
                                mes = Melrevio.ARMLib.Properties.Resources.BaseADCChannelProps_QuestionMessage_GiveOneCurrentNominal;
                                break;
                            case SensorInputType.Voltage:
                                mes = Melrevio.ARMLib.Properties.Resources.BaseADCChannelProps_QuestionMessage_GiveOneFiveVoltageNominal;
                                break;
                        }
                        break;
                    case CheckMode.Rought:
                        switch (inputType)
                        {
                            case SensorInputType.Current:
                                mes = Melrevio.ARMLib.Properties.Resources.BaseADCChannelProps_QuestionMessage_Give3CurrentNominal;
                                break;
                            case SensorInputType.Voltage:
                                mes = Melrevio.ARMLib.Properties.Resources.BaseADCChannelProps_QuestionMessage_GiveOneVoltageNominal;
                                break;
                        }
                        break;
                }

                // okResult is true only when the operator presses Yes and, for the coarse stage,
                // the chain has a coarse channel above 0; a chain without one skips the coarse
                // stage even on Yes. The prompt shows the chain name, the nominal input with A or
                // V, the channel for this stage and the ADC block.
                okResult = MessageBox.Show(string.Format(Melrevio.ARMLib.Properties.Resources.ADCChannelProps81_Mode_Actions,
                                                            mes,
                                                            Chain.Name,
                                                            Chain.SensorInput.InputValue,
                                                            Chain.SensorInput.InputType == SensorInputType.Current ? "A" : "V",
                                                            mode == CheckMode.Precise ? Chain.PreciseADCChannel : Chain.RoughADCChannel,
                                                            Chain.ADCBlock),
                                           Melrevio.ARMLib.Properties.Resources.ADCOffsetCalc_DoWork_Attension,
                                           MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes &&
                           (mode == CheckMode.Precise || Chain.RoughADCChannel > 0);
            }
        }

        /// <summary>
        /// Gets or sets the Terminal.
        /// </summary>
        private Melrevio.ARMLib.Terminals.TerminalE3.Terminal Terminal
        {
            get { return _terminal; }
            set
            {
                if (_terminal != value)
                {
                    _terminal = value;
                    if (_terminal != null)
                    {
                        // Block 24 is taken only when the map holds more than 24 blocks; otherwise
                        // the previous block reference is kept.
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
        public void Handle(System.Collections.Generic.List<byte> data, Melrevio.ARMLib.MemoryMap.MemReaderInfo memreaderinfo, int clientid)
        {
            switch (clientid)
            {
                case ADCMeasureID: // ADC_MEAS
                    #region Measure

                    // Samples that arrive after the current mode has reached its limit are ignored.
                    if (counter >= (Mode == CheckMode.Rought ? MaxRoughtICount : MaxCount))
                        break;

                    // получаем отсчеты АЦП
                    int ind = 4;
                    // Each ADC block takes 192 bytes after a 4-byte header and each channel 4
                    // bytes, with block and channel numbered from 1. For example, block 2, channel
                    // 3 gives 4 + 192 + 8 = 204.
                    if (Mode == CheckMode.Precise)
                    {
                        ind = ind + (Chain.ADCBlock - 1) * 96 * 2 + (Chain.PreciseADCChannel - 1) * 4;
                    }
                    else
                        ind = ind + (Chain.ADCBlock - 1) * 96 * 2 + (Chain.RoughADCChannel - 1) * 4;

                    // Two 16-bit values in platform byte order are read at ind and ind + 2, so the
                    // reply must hold at least ind + 4 bytes.
                    short x = BitConverter.ToInt16(data.ToArray(), ind);
                    short y = BitConverter.ToInt16(data.ToArray(), ind + 2);
                    double i = Melrevio.Common.Common.GetAmplitude(x, y);

                    switch (Mode)
                    {
                        case CheckMode.Precise:
                            // Each sample is only multiplied by Ka of the terminal config; no
                            // filter correction or extra factor is applied here.
                            PreciseValueAcc += i * CommFunc.Ka(Terminal.Config);
                            break;
                        case CheckMode.Rought:
                            RoughtValueAcc += i * CommFunc.Ka(Terminal.Config);
                            break;
                    }

                    counter++;

                    int MaxCounter = MaxCount;
                    if (Mode == CheckMode.Rought)
                        MaxCounter = MaxRoughtICount;

                    if (counter >= MaxCounter)
                    {
                        switch (Mode)
                        {
                            case CheckMode.Precise:
                                PreciseValue = PreciseValueAcc / MaxCounter;
                                // Changing Mode here shows the coarse-stage dialog on the thread
                                // that delivered this reply, while the timer keeps running.
                                Mode = CheckMode.Rought;
                                if (okResult)
                                {
                                    // The timer is still running, so resetting counter is enough
                                    // to begin collecting coarse samples.
                                    counter = 0;
                                }
                                else
                                {
                                    // The coarse stage was declined: the timer stops and counter
                                    // is set to the coarse limit so that in-flight replies are
                                    // ignored. The run then ends Ok with only PreciseValue
                                    // updated.
                                    readMethod.Dispose();
                                    counter = MaxRoughtICount;
                                    OnComplete(new Melrevio.Common.CompleteEventArgs(
                                        Melrevio.Common.CompleteState.Ok));
                                }
                                break;
                            case CheckMode.Rought:
                                // The coarse stage is done, so the timer is stopped here.
                                readMethod.Dispose();
                                // The coarse average divides the sum by 20.
                                RoughtValue = RoughtValueAcc / MaxCounter;
                                OnComplete(new Melrevio.Common.CompleteEventArgs(
                                    Melrevio.Common.CompleteState.Ok));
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
        public void HandleError(System.Collections.Generic.List<byte> data, Melrevio.ARMLib.MemoryMap.MemReaderInfo memreaderinfo, int clientid)
        {
            // Read errors are only logged; counter is unchanged, so the next tick requests the
            // block again.
            switch (clientid)
            {
                case ADCMeasureID:  // ADC_MEAS
                    #region Measure

                    DebugManager.AppendDebugMessageWithLevel(Melrevio.ARMLib.Properties.Resources.ADCChannelProps81_HandleError,
                                                                DebugLevel.MeasuresMessage);

                    #endregion

                    break;
            }
        }

        /// <summary>
        /// Timer callback that queues one read per tick while the current stage still needs
        /// samples. It requests twice the block's size, which covers the 192-byte-per-block offsets
        /// used in Handle.
        /// </summary>
        private void RunReading(object stateInfo)
        {
            int maxCounter = MaxCount;
            if (Mode == CheckMode.Rought)
                maxCounter = MaxRoughtICount;

            if (counter < maxCounter)
                Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockADCMeas.Address, lzgMemoryBlockADCMeas.Size * 2, 0), this,
                                          ADCMeasureID);
        }

        /// <summary>
        /// Запускает канал для измерения уставок.
        /// </summary>
        public void Run()
        {
            // Setting Mode shows the precise-stage dialog and sets okResult before the check
            // below.
            Mode = CheckMode.Precise;
            if (okResult)
            {
                counter = 0;
                // The sums are cleared only on the accepted path, and PreciseValue and RoughtValue
                // are not reset here.
                PreciseValueAcc = 0;
                RoughtValueAcc = 0;

                // The first read comes after 1000 ms and then one every 200 ms.
                readMethod = new System.Threading.Timer(RunReading, null, 1000, 200);
            }
            else
            {
                // Declining the precise prompt ends the run with Error.
                OnComplete(new Melrevio.Common.CompleteEventArgs(
                    Melrevio.Common.CompleteState.Error));
            }
        }

        /// <summary>
        /// Raises CompleteHandler only when a subscriber is attached.
        /// </summary>
        private void OnComplete(Melrevio.Common.CompleteEventArgs e)
        {
            if (CompleteHandler != null)
                CompleteHandler(this, e);
        }

        #endregion
    }
}
