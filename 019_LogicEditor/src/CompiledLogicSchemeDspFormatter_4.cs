/*
 * Turns each compiled logic element into the text block the DSP expects: a function-code header,
 * the output and input connector lines, then any word addresses the element needs, such as
 * setpoints and temporary variables. GetFormattedFunction picks a formatter for each element type,
 * and GetLogicFunctionCode and GetCommonElementFuncCode supply the numeric code from the fixed
 * constants and the CommonElementsFuncsCodes table. One running function_count is passed by ref
 * through every formatter. It is incremented once for each emitted block, including the extra
 * invertor blocks added for inverted connectors, so every block gets a consecutive number. In most
 * formatters the text returned through the out tmp argument of GetFormattedInputs is placed ahead
 * of the element's own block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
    class CompiledLogicSchemeDspFormatter_4 : CompiledLogicSchemeDspFormatter
    {
        /// <summary>
        /// Fixed function codes for elements outside the CommonElementsFuncsCodes table. Codes 5,
        /// 9, 10, 15 and 20 are absent from that table, and these constants fill those gaps;
        /// GetLogicFunctionCode returns them directly.
        /// </summary>
        protected const int WorkDtFuncCode = 9;
        protected const int ReturnDtFuncCode = 10;
        protected const int XorFuncCode = 5;
        protected const int PulseGeneratorFuncCode = 15;
        protected const int ChRomFuncCode = 20;

        /// <summary>словарь кодов общих функций</summary>
        protected static readonly Dictionary<CommonElementType, int> CommonElementsFuncsCodes = new Dictionary<CommonElementType, int>
                                                                                                         {
                                                                                                             {
                                                                                                                 CommonElementType
                                                                                                                     .Or,
                                                                                                                 0
                                                                                                                 },
                                                                                                             {
                                                                                                                 CommonElementType
                                                                                                                     .And,
                                                                                                                 1
                                                                                                                 },
                                                                                                             {
                                                                                                                 CommonElementType
                                                                                                                     .Negative,
                                                                                                                 2
                                                                                                                 },
                                                                                                             {
                                                                                                                 CommonElementType
                                                                                                                     .Invertor,
                                                                                                                 3
                                                                                                                 },
                                                                                                             {
                                                                                                                 CommonElementType
                                                                                                                     .PulseImitator,
                                                                                                                 4
                                                                                                                 },
                                                                                                             {
                                                                                                                 CommonElementType
                                                                                                                     .OutputSwitch,
                                                                                                                 6
                                                                                                                 },
                                                                                                             {
                                                                                                                 CommonElementType
                                                                                                                     .SwitchOff8,
                                                                                                                 7
                                                                                                                 },
                                                                                                             {
                                                                                                                 CommonElementType
                                                                                                                     .DSwitch,
                                                                                                                 8
                                                                                                                 },
                                                                                                             {
                                                                                                                 CommonElementType
                                                                                                                     .DT,
                                                                                                                 11
                                                                                                                 },
                                                                                                             {
                                                                                                                 CommonElementType
                                                                                                                     .Counter,
                                                                                                                 12
                                                                                                                 },
                                                                                                             {
                                                                                                                 CommonElementType
                                                                                                                     .Trigger,
                                                                                                                 13
                                                                                                                 },
                                                                                                             {
                                                                                                                 CommonElementType
                                                                                                                     .TriggerByR,
                                                                                                                 14
                                                                                                                 },
                                                                                                             {
                                                                                                                 CommonElementType
                                                                                                                     .OutImpulseTriggerPlus
                                                                                                                 ,
                                                                                                                 21
                                                                                                                 },
                                                                                                             {
                                                                                                                 CommonElementType
                                                                                                                     .OutImpulseTriggerMinus
                                                                                                                 ,
                                                                                                                 22
                                                                                                                 }
                                                                                                         };

        /// <summary>
        /// Builds the block for elements whose input count varies, such as Or and And: the header,
        /// the outputs, a data word holding the input count, then the input lines. For a 3-input Or
        /// the count line is the GetData(3) text followed by " 3-входовой". The tmp text goes
        /// before the header. The block's own number is taken only after GetFormattedInputs runs,
        /// so any numbers that call consumes through the ref counter come before this block's
        /// number, matching their earlier place in the text.
        /// </summary>
        protected virtual string GetFormattedSimpleFunctionWithVariableInputsCount(LogicalElement funcElement, ref int function_count)
        {
            string result = string.Empty;
            string tmp = string.Empty;
            result += GetFormattedOutputs(funcElement);
            var params_list = GetFormattedInputs(funcElement, ref function_count, out tmp);
            result += LogicLineGenerator.GetData(funcElement.Inputs.Count) + " " + funcElement.Inputs.Count + "-входовой" +
                      Environment.NewLine;
            result += params_list;
            function_count++;
            // The header is prepended last because it needs the number just assigned; the outputs
            // still come before the inputs in the final text.
            result = GetFormattedFuncCode(funcElement, function_count) + result;
            return tmp + result;
        }

        /// <summary>
        /// Same layout as the variable-input variant, but without the input-count word. The DT,
        /// monostable, pulse generator and impulse trigger formatters call this and then append
        /// their own address words after it.
        /// </summary>
        protected virtual string GetFormattedSimpleFunctionWithConstantInputsCount(LogicalElement funcElement, ref int function_count)
        {
            string result = string.Empty;
            result += GetFormattedOutputs(funcElement);
            string tmp;
            result += GetFormattedInputs(funcElement, ref function_count, out tmp);
            function_count++;
            result = GetFormattedFuncCode(funcElement, function_count) + result;
            return tmp + result;
        }

        /// <summary>
        /// Counter layout: invertor blocks for inverted R and C inputs come first, then the counter
        /// header, Q output, R input, C input, and the setpoint and temporary-variable word
        /// addresses. Connectors marked NotUsedInCompile contribute no lines. Numbering follows the
        /// text order; starting from 4 with both inputs inverted, the R invertor gets #5, the C
        /// invertor #6 and the counter #7.
        /// </summary>
        protected virtual string GetFormattedCounterFunction(CounterElement counterElement, ref int function_count)
        {
            string result = string.Empty;
            string tmp = string.Empty;
            var output = counterElement.Outputs[0];
            if (!output.NotUsedInCompile)
                tmp += LogicLineGenerator.GetConnectorLines(output, " Q-выход", " " + output.GetComment());
            // Inputs[1] is handled as the R input and processed before Inputs[0], the C input, so
            // R lines and the R invertor always come first.
            var res_input = counterElement.Inputs[1];
            if (!res_input.NotUsedInCompile)
            {
                tmp += LogicLineGenerator.GetConnectorLines(res_input, " R-вход ", " " + res_input.GetComment());
                if (res_input.connectLineMode == ConnectLineMode.Inverse)
                {
                    function_count++;
                    result += GetInvertorOfElementInput(res_input, function_count);
                }
            }
            var count_input = counterElement.Inputs[0];
            if (!count_input.NotUsedInCompile)
            {
                tmp += LogicLineGenerator.GetConnectorLines(count_input, " C-вход ", " " + count_input.GetComment());
                if (count_input.connectLineMode == ConnectLineMode.Inverse)
                {
                    function_count++;
                    result += GetInvertorOfElementInput(count_input, function_count);
                }
            }
            tmp += LogicLineGenerator.GetWordAddress(counterElement.SettingValueAddress.BufferType,
                                                     counterElement.SettingValueAddress.WordOffset) +
                   " адрес уставки счётчика" + Environment.NewLine;
            tmp += LogicLineGenerator.GetWordAddress(counterElement.TempVariableAddress.BufferType,
                                                     counterElement.TempVariableAddress.WordOffset) +
                   " адрес временной переменной счётчика" + Environment.NewLine;
            function_count++;
            var counter_func_code = GetFormattedFuncCode(counterElement, function_count);
            // The header is prepended to the counter's own lines, while the invertor blocks
            // collected in result are placed before the whole counter block.
            tmp = counter_func_code + tmp;
            return result + tmp;
        }

        /// <summary>
        /// DT block: the fixed-input layout followed by the delay setpoint address and then the
        /// delay temporary address. GetLogicFunctionCode gives 9 for a Work-type DT and 10 for any
        /// other DTType.
        /// </summary>
        protected virtual string GetFormattedDt(DTElement dtElement, ref int function_count)
        {
            string result = GetFormattedSimpleFunctionWithConstantInputsCount(dtElement, ref function_count);
            result += LogicLineGenerator.GetWordAddress(dtElement.UstavkaAddress.BufferType, dtElement.UstavkaAddress.WordOffset)
                + " адрес уставки выдержки времени" + Environment.NewLine;
            result += LogicLineGenerator.GetWordAddress(dtElement.TempVariableAddress.BufferType, dtElement.TempVariableAddress.WordOffset)
                + " адрес временной выдержки времени" + Environment.NewLine;
            return result;
        }

        /// <summary>
        /// Input switch: the inputs are emitted in the explicit order D, A, B, not in the order of
        /// the element's Inputs collection. This uses the GetFormattedInputs overload that takes a
        /// connector array.
        /// </summary>
        protected virtual string GetFormattedInputsSwitch(InputSwitchElement inputsSwitch, ref int function_count)
        {
            string result = string.Empty;
            result += GetFormattedOutputs(inputsSwitch);
            string tmp;
            BlockConnector[] connectorsOrder = new[]
                                                   {
                                                       inputsSwitch.InputD,
                                                       inputsSwitch.InputA,
                                                       inputsSwitch.InputB
                                                   };

            result += GetFormattedInputs(inputsSwitch, connectorsOrder, ref function_count, out tmp);
            function_count++;
            result = GetFormattedFuncCode(inputsSwitch, function_count) + result;
            return tmp + result;
        }

        /// <summary>
        /// When the output is inverted, the trigger's output line points at the connector's
        /// RealInvertAddress in realBufferCode instead of its own address. An output invertor
        /// block, appended after the trigger, then reads that location and writes the inverted
        /// value to the connector's own address. Inputs are emitted as Inputs[1] first, then
        /// Inputs[0].
        /// </summary>
        protected virtual string GetFormattedRSTriggerByRFunction(RSTriggerByRElement funcElement, ref int function_count)
        {
            string result = string.Empty;
            string tmp;
            switch (funcElement.Outputs[0].connectLineMode)
            {
                case ConnectLineMode.Direct:
                    result += GetFormattedOutputs(funcElement);
                    break;
                // The trigger writes to the intermediate invert location, so that the invertor
                // appended later can produce the connector's real output.
                case ConnectLineMode.Inverse:
                    result +=
                        LogicLineGenerator.GetConnectorLines(LogicLineGenerator.GetWordAddress(funcElement.Outputs[0].realBufferCode, funcElement.Outputs[0].RealInvertAddress),
                                             LogicLineGenerator.GetBitMask(funcElement.Outputs[0].GetMask()), output_param_string, " " + funcElement.Outputs[0].GetComment());
                    break;
            }
            result += GetFormattedInputs(funcElement,
                                         new BlockConnector[] { funcElement.Inputs[1], funcElement.Inputs[0] },
                                         ref function_count, out tmp);
            function_count++;
            result = GetFormattedFuncCode(funcElement, function_count) + result;
            string invertor_string = string.Empty;
            // The invertor is numbered after the trigger because it consumes the trigger's result
            // and follows it in the text. For example, with function_count 2 on entry and no
            // numbers consumed by the inputs, the trigger is #3 and the invertor #4.
            if (funcElement.Outputs[0].connectLineMode == ConnectLineMode.Inverse)
            {
                function_count++;
                invertor_string = GetInvertorOfElementOutput(funcElement.Outputs[0], function_count);
            }
            return tmp + result + invertor_string;
        }

        /// <summary>
        /// Same as the ByR formatter above, except that the inputs are emitted in the element's own
        /// Inputs order.
        /// </summary>
        protected virtual string GetFormattedRSTriggerFunction(RSTriggerElement funcElement, ref int function_count)
        {
            string result = string.Empty;
            string tmp;
            switch (funcElement.Outputs[0].connectLineMode)
            {
                case ConnectLineMode.Direct:
                    result += GetFormattedOutputs(funcElement);
                    break;
                case ConnectLineMode.Inverse:
                    result +=
                        LogicLineGenerator.GetConnectorLines(LogicLineGenerator.GetWordAddress(funcElement.Outputs[0].realBufferCode, funcElement.Outputs[0].RealInvertAddress),
                                             LogicLineGenerator.GetBitMask(funcElement.Outputs[0].GetMask()), output_param_string, " " + funcElement.Outputs[0].GetComment());
                    break;
            }
            result += GetFormattedInputs(funcElement,
                                         funcElement.Inputs,
                                         ref function_count, out tmp);
            function_count++;
            result = GetFormattedFuncCode(funcElement, function_count) + result;
            string invertor_string = string.Empty;
            if (funcElement.Outputs[0].connectLineMode == ConnectLineMode.Inverse)
            {
                function_count++;
                invertor_string = GetInvertorOfElementOutput(funcElement.Outputs[0], function_count);
            }
            return tmp + result + invertor_string;
        }

        /// <summary>
        /// Monostable constant: the fixed-input layout plus its setpoint and temporary-variable
        /// word addresses, in that order.
        /// </summary>
        protected virtual string GetFormattedMonostableConstant(MonostableConstantBase monostableConstant,
                                                                ref int function_count)
        {
            string result = GetFormattedSimpleFunctionWithConstantInputsCount(monostableConstant, ref function_count);
            result += LogicLineGenerator.GetWordAddress(monostableConstant.SettingValueAddress.BufferType, monostableConstant.SettingValueAddress.WordOffset)
                + " адрес уставки моностабильной константы" + Environment.NewLine;
            result += LogicLineGenerator.GetWordAddress(monostableConstant.TempVariableAddress.BufferType, monostableConstant.TempVariableAddress.WordOffset)
                + " адрес временной переменной моностабильной константы" + Environment.NewLine;
            return result;
        }

        /// <summary>
        /// Pulse generator (code 15): the fixed-input layout followed by three word addresses in
        /// the order temporary variable, period, pulse width. Unlike the other timed elements, the
        /// temporary variable comes first here.
        /// </summary>
        protected virtual string GetFormattedPulseGenerator(PulseGenerator pulseGenerator, ref int function_count)
        {
            string result = GetFormattedSimpleFunctionWithConstantInputsCount(pulseGenerator, ref function_count);
            result += LogicLineGenerator.GetWordAddress(pulseGenerator.TempVariableAddress.BufferType, pulseGenerator.TempVariableAddress.WordOffset)
                + " адрес временной переменной генератора импульсов" + Environment.NewLine;
            result += LogicLineGenerator.GetWordAddress(pulseGenerator.PeriodAddress.BufferType,
                                                        pulseGenerator.PeriodAddress.WordOffset) +
                      " адрес периода генератора" + Environment.NewLine;
            result += LogicLineGenerator.GetWordAddress(pulseGenerator.PulseWidthAddress.BufferType,
                                                        pulseGenerator.PulseWidthAddress.WordOffset)
                      + " адрес ширины импульса генератора" + Environment.NewLine;
            return result;
        }

        /// <summary>
        /// ChRom (code 20) takes its number before GetFormattedInputs runs. The header, the
        /// setpoint offset and the two temporary-variable addresses come first, followed by tmp,
        /// the inputs and then the outputs. With function_count 0 on entry, ChRom is #1, and any
        /// numbers consumed while formatting its inputs come after it.
        /// </summary>
        protected virtual string GetFormattedChRom(ChRom chRom, ref int function_count)
        {
            function_count++;
            var result = GetFormattedFuncCode(chRom, function_count);
            result +=
                LogicLineGenerator.GetWordAddress(chRom.UstAddress.BufferType, chRom.UstAddress.WordOffset) +
                " смещение на уставки" + Environment.NewLine;
            result += LogicLineGenerator.GetWordAddress(chRom.TempVariableAddress.BufferType, chRom.TempVariableAddress.WordOffset)
                + " адрес временной переменной CHrom" + Environment.NewLine;
            result += LogicLineGenerator.GetWordAddress(chRom.TempVariable1Address.BufferType, chRom.TempVariable1Address.WordOffset)
                + " адрес временной переменной 1 CHrom" + Environment.NewLine;
            string tmp;
            string tmpStr = GetFormattedInputs(chRom, ref function_count, out tmp);
            tmpStr += GetFormattedOutputs(chRom);
            // Here tmp follows the address words instead of preceding the header, and the outputs
            // come after the inputs.
            tmpStr = tmp + tmpStr;
            result += tmpStr;
            return result;
        }

        /// <summary>
        /// Impulse trigger: the fixed-input layout plus the CLKPrev temporary address. The table
        /// holds 21 and 22 for OutImpulseTriggerPlus and OutImpulseTriggerMinus.
        /// </summary>
        protected virtual string GetFormattedOutImpulseTrigger(BaseOutImpulseTrigger impulseTrigger, ref int function_count)
        {
            string result = GetFormattedSimpleFunctionWithConstantInputsCount(impulseTrigger, ref function_count);
            result += LogicLineGenerator.GetWordAddress(impulseTrigger.CLKPrevAddress.BufferType,
                                                        impulseTrigger.CLKPrevAddress.WordOffset) +
                      " адрес временной переменной CLKPrev" + Environment.NewLine;
            return result;
        }

        /// <summary>
        /// Plain table lookup; a CommonElementType missing from CommonElementsFuncsCodes makes the
        /// Dictionary indexer throw KeyNotFoundException.
        /// </summary>
        protected override int GetCommonElementFuncCode(CommonElementType commonElementType)
        {
            return CommonElementsFuncsCodes[commonElementType];
        }
        /// <summary>
        /// Cases are tested top to bottom and the first match wins, so the specific element types
        /// are checked before the general LogicalFunction case, which falls back to the table. Any
        /// element matching no case gets -1. Example: a DT whose DTType is Work yields 9, and any
        /// other DTType yields 10.
        /// </summary>
        protected override int GetLogicFunctionCode(LogicalElement logicFunc)
        {
            switch (logicFunc)
            {
                case DTElement dtElementFunct:
                    return dtElementFunct.DTType == DTType.Work
                               ? WorkDtFuncCode
                               : ReturnDtFuncCode;
                case XorElement _:
                    return XorFuncCode;
                case PulseGenerator _:
                    return PulseGeneratorFuncCode;
                case ChRom _:
                    return ChRomFuncCode;
                case LogicalFunction _:
                    // The case has already matched LogicalFunction, so funcAnd is not null here.
                    var funcAnd = logicFunc as LogicalFunction;
                    return GetCommonElementFuncCode(funcAnd.CommonElementType);
            }
            return -1;
        }
        /// <summary>
        /// Sends each element to its own formatter. The first matching case wins, so a more
        /// specific type must be listed before any type it derives from. Xor uses the fixed-input
        /// layout, while any CommonElement not caught earlier uses the variable-input layout. An
        /// element matching no case throws ArgumentException.
        /// </summary>
        protected override string GetFormattedFunction(LogicalElement funcElement, ref int functionCount)
        {
            switch (funcElement)
            {
                case CounterElement counter:
                    return GetFormattedCounterFunction(counter, ref functionCount);
                case DTElement dtFunct:
                    return GetFormattedDt(dtFunct, ref functionCount);
                case RSTriggerByRElement funcRsTriggerByR:
                    return GetFormattedRSTriggerByRFunction(funcRsTriggerByR, ref functionCount);
                case RSTriggerElement funcRstrigger:
                    return GetFormattedRSTriggerFunction(funcRstrigger, ref functionCount);
                case XorElement _:
                    return GetFormattedSimpleFunctionWithConstantInputsCount(funcElement, ref functionCount);
                case InputSwitchElement inputsSwitch:
                    return GetFormattedInputsSwitch(inputsSwitch, ref functionCount);
                case MonostableConstantBase monostableConstant:
                    return GetFormattedMonostableConstant(monostableConstant, ref functionCount);
                case PulseGenerator pulseGenerator:
                    return GetFormattedPulseGenerator(pulseGenerator, ref functionCount);
                case BaseOutImpulseTrigger optsTrigger:
                    return GetFormattedOutImpulseTrigger(optsTrigger, ref functionCount);
                case CommonElement _:
                    return GetFormattedSimpleFunctionWithVariableInputsCount(funcElement, ref functionCount);
                case ChRom chRom:
                    return GetFormattedChRom(chRom, ref functionCount);
                default:
                    throw new ArgumentException();
            }
        }
        /// <summary>
        /// Builds a one-input Invertor block (code 3 from the table) for an inverted element input.
        /// It reads the connector's own address with its normal mask and writes the inverted bit to
        /// RealInvertAddress in realBufferCode using RealInvertMask. The header names the parent
        /// element, the input number and the block number; for input 2 of an element named A with
        /// number 5, it reads "Invertor from A In2 -" plus the invertor name and "  #5".
        /// </summary>
        protected override string GetInvertorOfElementInput(BlockConnector elementInput, int functionNumber)
        {
            string result = string.Empty;
            result += LogicLineGenerator.GetData(GetCommonElementFuncCode(CommonElementType.Invertor)) + " { Invertor from " +
                      elementInput.Parent.Name
                      +
                      " In" +
                      elementInput.InOutNumber + " -" +
                      GetFunctionName(CommonElementType.Invertor) +
                      "  #" +
                      functionNumber + " }" + Environment.NewLine;
            result += LogicLineGenerator.GetWordAddress(elementInput.realBufferCode, elementInput.RealInvertAddress) +
                      output_param_string + Environment.NewLine;
            result += LogicLineGenerator.GetBitMask(elementInput.RealInvertMask) + Environment.NewLine;
            result += LogicLineGenerator.GetData(1) + " 1-входовой" + Environment.NewLine;
            result += LogicLineGenerator.GetWordAddress(elementInput.BufferCode, elementInput.GetAddress(0)) +
                      input_param_string + 0 + Environment.NewLine;
            result += LogicLineGenerator.GetBitMask(elementInput.GetMask()) + Environment.NewLine;
            return result;
        }

        /// <summary>
        /// Mirror of the input invertor, for an inverted output. It reads the RealInvertAddress
        /// location the element wrote to and writes the inverted bit to the connector's own
        /// address, so it must follow the element's block. Both address lines use the connector's
        /// GetMask().
        /// </summary>
        protected override string GetInvertorOfElementOutput(BlockConnector elementOutput, int functionNumber)
        {
            string result = string.Empty;
            result += LogicLineGenerator.GetData(GetCommonElementFuncCode(CommonElementType.Invertor)) + " { Invertor from " +
                      elementOutput.Parent.Name
                      +
                      " Out" +
                      elementOutput.InOutNumber + " -" +
                      GetFunctionName(CommonElementType.Invertor) +
                      "  #" +
                      functionNumber + " }" + Environment.NewLine;
            result += LogicLineGenerator.GetWordAddress(elementOutput.BufferCode, elementOutput.GetAddress(0)) +
                      output_param_string + Environment.NewLine;
            result += LogicLineGenerator.GetBitMask(elementOutput.GetMask()) + Environment.NewLine;
            result += LogicLineGenerator.GetData(1) + " 1-входовой" + Environment.NewLine;
            result += LogicLineGenerator.GetWordAddress(elementOutput.realBufferCode, elementOutput.RealInvertAddress) +
                      input_param_string + 0 + Environment.NewLine;
            result += LogicLineGenerator.GetBitMask(elementOutput.GetMask()) + Environment.NewLine;
            return result;
        }
        /// <summary>
        /// Only PulseGenerator and ChRom get names here; every other element takes the base class
        /// name.
        /// </summary>
        protected override string GetFunctionName(LogicalElement logicFunc)
        {
            switch (logicFunc)
            {
                case PulseGenerator _:
                    return "Генератор импульсов";
                case ChRom _:
                    return "Счетчик ступеней";
            }
            return base.GetFunctionName(logicFunc);
        }
    }
}
