/*
 * Ties one real measurement chain and its terminal to a zero-offset check for one ADC channel. The
 * operator is asked through a dialog to apply a test signal, and the measured values are turned
 * into correction coefficients. Setting Mode builds the question from QuestionMessage, stores the
 * yes/no answer in okResult and waits two seconds after a yes. Run does nothing in this class and
 * is virtual. Results and progress go out through CompleteHandler and ProgressHandler. Every
 * instance writes a debug text file named after the chain group and chain; WriteAdcDebugInfo
 * appends to that file.
 */
#region Using

using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Melrevio.ARMLib.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;

using System.Threading;

#endregion

namespace Melrevio.ARMLib.ADCParamCalc
{
    /// <summary>
    /// Базовый класс для определения смещения нуля для кажжого АЦП
    /// </summary>
    public class BaseADCChannelProps : IDisposable
    {
        /// <summary>
        /// Set once in the constructor through SetTerminal; DebugFileName reads its debug
        /// directory.
        /// </summary>
        public virtual Terminals.TerminalE3.Terminal Terminal { get; set; }

        /// <summary>
        /// Выполняется проверка
        /// </summary>
        protected bool Checked;
        /// <summary>
        /// Режим вычисления смещения нуля - либо точный, либо грубый
        /// </summary>
        private CheckMode mode = CheckMode.None;

        /// <summary>
        /// Raised only through OnComplete, which is protected, so only this class and derived
        /// classes can fire it.
        /// </summary>
        public event CompleteEventHandler CompleteHandler;
        public event ProgressEventHandler ProgressHandler;

        /// <summary>
        /// Точное значение (с фильтром 50 Гц)
        /// </summary>
        public double PreciseValue;

        /// <summary>
        /// Грубое значение (с фильтром 5100 Гц)
        /// </summary>
        public double RoughtValue;

        /// <summary>
        /// решение пользователя пройти указанную проверку
        /// </summary>
        protected bool okResult;
        /// <summary>
        /// для текущей фазы
        /// </summary>
        private CzgRealChain2 _phase;

        public BaseADCChannelProps(ARMLib.Terminals.TerminalE3.Terminal terminal, CzgRealChain2 phase)
        {
            // Terminal and the chain must be set before the debug block below, because
            // DebugFileName reads both; a null chain would throw there.
            SetTerminal(terminal);
            _phase = phase;
            #region debug
            {
                // Append is false, so each new instance starts the file anew. The using block
                // closes the writer, but _debugFile still refers to it afterwards.
                using (var writer = _debugFile = new StreamWriter(DebugFileName, false, Encoding.ASCII))
                {
                    // These lines are plain header text for whoever reads the file; nothing is
                    // computed here.
                    _debugFile.WriteLine("amplitude=Math.Sqrt(x * x + y * y)");
                    _debugFile.WriteLine("Common.Common.Ka=1 / (0.934 * 0.00625 * 12 * 32768L * 1.41421356)");
                    _debugFile.WriteLine("k = 1/Math.Sqrt(R*R*2*Math.PI*50.0*C*2*Math.PI*50.0*C + 1);");
                    _debugFile.WriteLine("PreciseValueAcc=amplitude*Common.Common.Ka*0.934/k");
                }
            }
            #endregion
        }

        /// <summary>
        /// Поправочный коэффициент для смещения (нашей ошибки в синэшной прошивке) для точной проверки
        /// </summary>
        public double PreciseCoeff
        {
            get
            {
                // A measured value of zero returns 1 instead of dividing by zero.
                if (PreciseValue == 0)
                    return 1;
                switch (ChainPhase.SensorInputType)
                {
                    case SensorInputType.Voltage:
                        // For voltage, example with SensorOutputValue 100 and PreciseValue 20.
                        // With a filter the result is 100/20 = 5. Without a filter and with two
                        // ADC channels it is 3.2*100/20/16 = 1.0. Without a filter and with any
                        // other channel count it is 3.2*100/20 = 16.
                        return ChainPhase.SensorOutput.LzgSensorOutput.Parameters.IsFilter ? ChainPhase.SensorOutputValue/PreciseValue : (ChainPhase.SensorOutput.LzgSensorOutput.Parameters.AdcChannelsCount == 2 ? 3.2 * ChainPhase.SensorOutputValue/PreciseValue / 16.0 : 3.2*ChainPhase.SensorOutputValue/PreciseValue);
                    case SensorInputType.Current:
                        return ChainPhase.SensorOutputValue/PreciseValue;
                    default:
                        // Input types other than voltage and current get the neutral factor 1.
                        return 1;
                }
            }
        }

        /// <summary>
        /// Поправочный коэффициент для смещения (нашей ошибки в синэшной прошивке) для грубой проверки
        /// </summary>
        public double RoughtCoeff
        {
            get
            {
                // As in PreciseCoeff, a zero value gives 1 so the division below is never by zero.
                if (RoughtValue == 0)
                    return 1;
                switch (ChainPhase.SensorInputType)
                {
                    case SensorInputType.Voltage:
                        // Example with SensorOutputValue 100 and RoughtValue 20: two ADC channels
                        // give 100/20/16 = 0.3125; any other count gives 5.
                        return ChainPhase.SensorOutput.LzgSensorOutput.Parameters.AdcChannelsCount == 2 ? ChainPhase.SensorOutputValue/RoughtValue/16.0 : ChainPhase.SensorOutputValue/RoughtValue;
                    case SensorInputType.Current:
                        // Current is scaled by 0.1875; with the same numbers it gives
                        // 0.1875*100/20 = 0.9375.
                        return 0.1875 * ChainPhase.SensorOutputValue/RoughtValue;
                    default:
                        return 1;
                }
            }
        }


        /// <summary>
        /// Режим вычисления смещения нуля - либо точный, либо грубый
        /// </summary>
        protected CheckMode Mode
        {
            get { return mode; }
            set
            {
                // The field is assigned before the dialog, because QuestionMessage switches on
                // Mode. Setting None therefore throws ARMException from QuestionMessage, and no
                // dialog appears.
                mode = value;
                // The answer is stored even when it is No, so okResult always reflects the last
                // question asked.
                okResult = MessageBox.Show(QuestionMessage, Resources.ADCOffsetCalc_DoWork_Attension, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
                if (okResult)
                    Thread.Sleep(2000);
            }
        }

        /// <summary>
        /// Вопрос в зависимости от проверки
        /// </summary>
        public virtual string QuestionMessage
        {
            get
            {
                // The prompt type comes from the chain group, while the unit letter in the final
                // line uses the chain's own SensorInputType.
                var inputType = ChainPhase.ChainGroup.SensorInputType;
                var firstMessage = string.Empty;
                double koeff = 0;
                switch (Mode)
                {
                    case CheckMode.None:
                        throw new ARMException(Resources.BaseADCChannelProps_QuestionMessage_InvalidMode);
                    case CheckMode.Precise:
                        switch (inputType)
                        {
                            case SensorInputType.Current:
                                firstMessage = Resources.BaseADCChannelProps_QuestionMessage_GiveOneCurrentNominal;
                                koeff = 1;
                                break;
                            case SensorInputType.Voltage:
                                if (ChainPhase.SensorOutput.LzgSensorOutput.Parameters.IsFilter)
                                {
                                    firstMessage = Resources.BaseADCChannelProps_QuestionMessage_GiveOneVoltageNominal;
                                    koeff = 1;
                                }
                                else
                                {
                                    firstMessage = Resources.BaseADCChannelProps_QuestionMessage_GiveOneFiveVoltageNominal;
                                    // Without a filter the voltage prompt asks for a fifth of
                                    // nominal: SensorInputValue 100 gives x = 20.
                                    koeff = 0.2;
                                }
                                break;
                        }
                        break;
                    case CheckMode.Rought:
                        switch (inputType)
                        {
                            case SensorInputType.Current:
                                firstMessage = Resources.BaseADCChannelProps_QuestionMessage_Give3CurrentNominal;
                                // The rough current check asks for three times nominal: 5 A gives
                                // x = 15.
                                koeff = 3;
                                break;
                            case SensorInputType.Voltage:
                                firstMessage = Resources.BaseADCChannelProps_QuestionMessage_GiveOneVoltageNominal;
                                koeff = 1;
                                break;
                        }
                        break;
                }

                // If the input type matched no case, koeff stays 0 and firstMessage stays empty,
                // so the first part of the prompt comes out empty.
                var x = (ChainPhase.SensorInputValue*koeff);
                string firstMessagePart2 = string.Empty;
                string secondMessage = string.Empty;
                string thirdMessage = string.Empty;
                firstMessagePart2 = inputType == SensorInputType.Voltage
                                        ? Resources.BaseADCChannelProps_QuestionMessage_V
                                        : Resources.BaseADCChannelProps_QuestionMessage_A;
                // Input modes other than AC, DC and DC_AC leave the mode text empty.
                switch (ChainPhase.SensorOutput.LzgSensorOutput.Parameters.InputMode)
                {
                    case InputSensorMode.AC:
                        secondMessage = Resources.BaseADCChannelProps_QuestionMessage_AC;
                        break;
                    case InputSensorMode.DC:
                        secondMessage = Resources.BaseADCChannelProps_QuestionMessage_DC;
                        break;
                    case InputSensorMode.DC_AC:
                        secondMessage = Resources.BaseADCChannelProps_QuestionMessage_DC_AC;
                        break;
                    default:
                        secondMessage = string.Empty;
                        break;
                }
                if (ChainPhase.SensorOutput.LzgSensorOutput.Parameters.IsFilter)
                {
                    // The filter frequency is inserted only when a filter is configured; otherwise
                    // that argument is an empty string.
                    thirdMessage = string.Concat(Resources.BaseADCChannelProps_QuestionMessage_WithFreq, ChainPhase.SensorOutput.LzgSensorOutput.Parameters.FilterFrequency, Resources.BaseADCChannelProps_QuestionMessage__Hz);
                }
                // The chosen resource text receives x, the unit text, the mode text and the filter
                // text as arguments 0 to 3.
                firstMessage = string.Format(firstMessage, x, firstMessagePart2, secondMessage, thirdMessage);

                // The sensor output index is shown 1-based: index 0 is displayed as 1.
                return string.Format(Resources.BaseADCChannelProps_QuestionMessage_Actions, firstMessage, ChainPhase.ChainGroup.Name, ChainPhase.Name,
                 ChainPhase.SensorInputValue, ChainPhase.SensorInputType == SensorInputType.Current ? "A" : "V", ChainPhase.SensorOutput.Index + 1, ChainPhase.SensorOutput.Sensor.Name);
            }
        }

        /// <summary>
        /// Replacing the chain changes every value derived from it, including DebugFileName; the
        /// file name for later writes changes too.
        /// </summary>
        public virtual CzgRealChain2 ChainPhase
        {
            get { return _phase; }
            set { _phase = value; }
        }

        public CzgSensorBlock2 Block
        {
            // Returns null when no chain is set, so SensorBlockIndexInModules can compare against
            // it safely.
            get { return ChainPhase == null ? null : ChainPhase.SensorOutput.Sensor;}
        }

        /// <summary>
        /// Индекс у выбранного блока модуля, к котому относится тек. отбранный канал в режиме "Проверка"
        /// </summary>
        public int SensorBlockIndexInModules
        {
            get
            {
                if (ChainPhase == null) 
                    return -1;
                // The chain's owner's owner is taken as the configuration whose block list is
                // scanned.
                CzgConfig2 config = ChainPhase.Owner.Owner;
                var i = 0;
                // Counts position only among analog input module blocks. If the third such block
                // is the chain's sensor, the result is 2.
                foreach (var sensorBlock in config.BlockList.GetBlocksOfType(LzgBlockType2.Module_AnalogInput))
                {
                    if (sensorBlock == Block)
                        return i;
                    i++;
                }
                // -1 means the chain's sensor was not found among the analog input modules.
                return -1;
            }
        }

        /// <summary>
        /// Индекс отбранный канал в режиме "Проверка"
        /// </summary>
        public int SensorOutputIndex
        {
            get { return ChainPhase == null ? -1 : ChainPhase.SensorOutput.Index; }
        }

        /// <summary>
        /// Empty here; the whole check sequence is expected from an override.
        /// </summary>
        public virtual void Run()
        {
        }

        protected void OnComplete(CompleteEventArgs e)
        {
            CompleteHandler?.Invoke(this, e);
        }

        protected void OnProgress(ProgressEventArgs e)
        {
            ProgressHandler?.Invoke(this, e);
        }

        #region debug

        /// <summary>
        /// Файл для отладки
        /// </summary>
        protected TextWriter _debugFile;

        protected string DebugFileName
        {
            get
            {
                // Example: group "T1" and chain "A" give the directory text followed directly by
                // "T1_A.txt". No separator is inserted, so the directory string must end with one.
                var terminalName = Common.Common.RemoveInvalidFileNameChars(ChainPhase.ChainGroup.Name);
                var phaseName = Common.Common.RemoveInvalidFileNameChars(ChainPhase.Name);
                // The names are cleaned of invalid file-name characters, and the whole result is
                // then cleaned of invalid path characters.
                return
                    Common.Common.RemoveInvalidPathChars(string.Format("{0}{1}_{2}.txt",
                            Terminal.FullTerminalDebugADCChannelsDir,
                            Common.Common.RemoveInvalidFileNameChars(terminalName),
                            Common.Common.RemoveInvalidFileNameChars(phaseName)));
            }
        }

        #endregion

        public void Dispose()
        {
            // Closes whichever writer was last assigned; the constructor and WriteAdcDebugInfo
            // both assign it.
            if (_debugFile != null)
            {
                _debugFile.Close();
            }
        }
        protected void WriteAdcDebugInfo(string info)
        {
            // Each call opens the file in append mode and closes it at the end of the block, so no
            // handle stays open between calls.
            using (var writer = _debugFile = new StreamWriter(DebugFileName, true, Encoding.ASCII))
            {
                _debugFile.Write(info);
            }

        }
        private void SetTerminal(Melrevio.ARMLib.Terminals.TerminalE3.Terminal terminal)
        {
            Terminal = terminal;
        }
    }
}
