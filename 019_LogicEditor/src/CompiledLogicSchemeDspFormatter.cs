/*
 * Turns a compiled logic scheme's ordered list of elements and sender groups into DSP logic text,
 * one block of numbered lines per function, headed by an optional file-version line and a
 * total-function line. GetDspLogic walks the list, hands each entry to a per-type formatter and
 * joins the blocks. A ref counter numbers every emitted function, including the extra one-input
 * OR-NOT invertors created for inverse connections. All address, mask and data lines come from the
 * shared DspLogicLineGenerator, whose error count is reset at the start of each public call and
 * added to the caller's errors at the end. Counter elements are numbered by a name-based sort that
 * GetDspLogic sets up before formatting any counter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LogicEditor.Graph.LogicElements;
using Syrotec.AltFXtension;
using Melrevio.UUtils;
using System;
using Melrevio.CZGLib.LZG2;

namespace LogicEditor
{
    internal class CompiledLogicSchemeDspFormatter
    {
        /// <summary>
        /// Suffixes written after address lines. The send suffix is followed by the pair's
        /// zero-based number, and the input suffix by the input's index in the element's Inputs
        /// list. The output suffix stands alone.
        /// </summary>
        protected const string send_string = "                               пересылка  #";
        protected const string separate_string = "---------------";
        protected const string input_param_string = " <----- вход #";
        protected const string output_param_string = " ------ выход ----->";

        //формат файла
        private const string LogFileVersion = "LOG     SYBENOR_03 2.0.0.0";
        private const string LogFileVersion3 = "LOG     SYBENOR_03 3.0.0.0";
        private const string LogFileVersion3001 = "LOG     SYBENOR_03 3.0.0.1";
        private const string LogFileVersion3002 = "LOG     SYBENOR_03 3.0.0.2";
        private const string LogFileVersion3100 = "LOG     SYBENOR_03 3.1.0.0";
        private const string LogFileVersion3110 = "LOG     SYBENOR_03 3.1.1.0";
        private const string LogFileVersion3111 = "LOG     SYBENOR_03 3.1.1.1";
        private const string LogFileVersion3112 = "LOG     SYBENOR_03 3.1.1.2";
        private const string LogFileVersion3200 = "LOG     SYBENOR_03 3.2.0.0";
        private const string LogFileVersion3300 = "LOG     SYBENOR_03 3.3.0.0";

        /// <summary>
        /// Text label appended to each function's code line. GetFunctionName throws
        /// ArgumentOutOfRangeException for a type missing here, so every common type that reaches
        /// the formatters needs an entry.
        /// </summary>
        private static readonly Dictionary<CommonElementType, string> m_FunctionNames = new Dictionary<CommonElementType, string>
        {
            { CommonElementType.Connection, " функция соединение " },
            { CommonElementType.Or, " функция ИЛИ " },
            { CommonElementType.And, " функция И " },
            { CommonElementType.OrNot, " функция ИЛИ-НЕ " },
            { CommonElementType.AndNot, " функция И-НЕ " },
            { CommonElementType.RSTrigger, " функция RS-триггер  " },
            { CommonElementType.Delay, " функция выдержка времени " },
            { CommonElementType.Counter, " функция счетчик " },
            { CommonElementType.RSTriggerByR, " функция RS-триггер с приоритетом по R" },
            { CommonElementType.InputSwitch, " функция переключатель входов" },
            { CommonElementType.OneVibr, " одновибратор" },
            { CommonElementType.NonvolatileRSTriggerByR, " функция энергонезависимый RS-триггер с приоритетом по R" },
            { CommonElementType.BooleanFrontNegative, " функция задний фронт булевской переменной" },
            { CommonElementType.BooleanFrontPositive, " функция передний фронт булевской переменной" },
        };
        /// <summary>
        /// Numeric function code written as the first data line of each function; for example, Or
        /// gives GetData(1). Codes are read by direct indexing, so a type absent from this table
        /// throws KeyNotFoundException unless a subclass overrides GetCommonElementFuncCode.
        /// </summary>
        private static readonly Dictionary<CommonElementType, int> m_CommonElementsFuncsCodes = new Dictionary<CommonElementType, int>
        {
            { CommonElementType.Connection, 0 },
            { CommonElementType.Or, 1 },
            { CommonElementType.And, 2 },
            { CommonElementType.OrNot, 3 },
            { CommonElementType.AndNot, 4 },
            { CommonElementType.RSTrigger, 5 },
            { CommonElementType.RSTriggerByR, 8 },
            { CommonElementType.Counter, 7 },
            { CommonElementType.InputSwitch, 10 },
            { CommonElementType.OneVibr, 14 },
            { CommonElementType.BooleanFrontNegative, 21 },
            { CommonElementType.BooleanFrontPositive, 22 },
        };

        /// <summary>
        /// Maps a counter to its zero-based position in the name-sorted counter list of the current
        /// GetDspLogic call. It is assigned only there, so counter formatting relies on that call
        /// having set it. A counter not in the list gets -1 from List.IndexOf.
        /// </summary>
        protected Func<CounterElement, int> _countersIndexer;

        /// <summary>
        /// Produces every formatted line and keeps the error count that the public methods reset
        /// and then add to their caller's total.
        /// </summary>
        protected DspLogicLineGenerator LogicLineGenerator { get; set; }

        private bool _useRelatedAddresses = true;

        /// <summary>
        /// When true, GetDspLogic starts its output with a file-version header line. The value is
        /// also forwarded to the line generator so that it gets the same setting.
        /// </summary>
        public bool UseRelatedAddresses
        {
            get { return _useRelatedAddresses; }
            set
            {
                _useRelatedAddresses = value;
                LogicLineGenerator.UseRelatedAddresses = _useRelatedAddresses;
            }
        }

        public CompiledLogicSchemeDspFormatter()
        {
            // Created here so the UseRelatedAddresses setter has a generator to forward to.
            LogicLineGenerator = new DspLogicLineGenerator();
        }

        /// <summary>
        /// Formats each entry of logicFuncs in order, then builds the header: an optional version
        /// line and a data line holding the total function count. The header is prepended only
        /// after all blocks are formatted, because the total is not known until then. errors is
        /// added to, not reset; functionCount is reset to zero and ends as the number of the last
        /// emitted function.
        /// </summary>
        public virtual string GetDspLogic(CompiledLogicScheme compiledLogic, IList<object> logicFuncs, int dtBufferOffset, ref int errors, ref int functionCount, LzgLimitBase maxSegmentCount = null, LzgLimitBase maxSegmentSize = null)
        {
            // Reset first so that only this call's errors are added to errors below.
            LogicLineGenerator.ResetErrorsCounter();

            StringBuilder sbCompiledLogic = new StringBuilder();
            functionCount = 0;

            // Counters are sorted by the numbers in their names. For example, C10 and C2 become
            // [C2, C10], so C2 gets index 0 and C10 gets index 1 whatever their order in
            // logicFuncs.
            var counters = logicFuncs.OfType<CounterElement>().ToList();
            counters.Sort((c1, c2) => CompareCounterElementNames(c1.Name, c2.Name));
            _countersIndexer = counters.IndexOf;
            // Entries are either logical elements or sender groups. Anything else throws
            // ArgumentException, possibly after earlier entries have already been formatted and
            // counted.
            foreach (var logicFunction in logicFuncs)
            {
                string funcDesc;
                var logicalElement = logicFunction as LogicalElement;
                if (logicalElement != null)
                    funcDesc = GetFormattedFunction(logicalElement, ref functionCount);
                else
                {
                    var logicSenderList = logicFunction as List<LogicSender>;
                    if (logicSenderList != null)
                        funcDesc = GetFormattedSendersFunction(logicSenderList, ref functionCount);
                    else
                        throw new ArgumentException();
                }
                sbCompiledLogic.Append(funcDesc);
            }


            StringBuilder sbResult = new StringBuilder();

            if (UseRelatedAddresses)
            {
                string strLogicFileVersion = GetStrLogicFileVersion(compiledLogic, dtBufferOffset);
                sbResult.Append(strLogicFileVersion + Environment.NewLine);
            }
            // The total goes out as a data line followed by readable text; for example,
            // functionCount 12 gives GetData(12) followed by " всего функций (12)".
            sbResult.Append(LogicLineGenerator.GetData(functionCount) + " всего функций (" + functionCount + ")" + Environment.NewLine);

            errors += LogicLineGenerator.ErrorsCount;

            string result = sbResult.ToString() + sbCompiledLogic;
            return result;
        }

        protected static string GetStrLogicFileVersion(CompiledLogicScheme compiledLogic, int dtBufferOffset)
        {
            switch (compiledLogic.LogicLogicSchemeVersion)
            {
                case LogicSchemeVersion.Psp3300: return LogFileVersion3300;
                case LogicSchemeVersion.Psp3200:
                case LogicSchemeVersion.Psp320:
                    return LogFileVersion3200;
                case LogicSchemeVersion.Melrevio112: return LogFileVersion3112;
                case LogicSchemeVersion.Melrevio111: return LogFileVersion3111;
                case LogicSchemeVersion.Melrevio110: return LogFileVersion3110;
                case LogicSchemeVersion.Melrevio100: 
                case LogicSchemeVersion.Melrevio101: return LogFileVersion3100;
                case LogicSchemeVersion.Melrevio002: return LogFileVersion3002;
                case LogicSchemeVersion.Melrevio001: return LogFileVersion3001;
                case LogicSchemeVersion.Sybenor295:
                case LogicSchemeVersion.Melrevio03: return dtBufferOffset > 16 ? LogFileVersion3 : LogFileVersion;
                default: throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Lists each temporary connector address once, as "word:mask | parent name |
        /// place(label)". It takes TempAddressesFlexLogic when isflex is true and TempAddresses
        /// otherwise. Entries are de-duplicated by the concatenated word address and mask text, so
        /// two connectors sharing one bit of one word give a single line.
        /// </summary>
        public string GetTempAddressesMap(CompiledLogicScheme compiledLogic, ref int errors, bool isflex)
        {
            LogicLineGenerator.ResetErrorsCounter();
            var addresses = isflex ? compiledLogic.TempAddressesFlexLogic : compiledLogic.TempAddresses;
            var sb = new StringBuilder();

            var query = addresses.DistinctByField(x => LogicLineGenerator.GetWordAddress(x) + LogicLineGenerator.GetBitMask(x));

            // {2, 8} right-aligns the parent name in an eight-character field; longer names are
            // written in full, not cut.
            foreach (var x in query)
                sb.AppendFormat("{0}:{1} | {2, 8} | {3}" + Environment.NewLine, LogicLineGenerator.GetWordAddress(x), LogicLineGenerator.GetBitMask(x), x.Parent.Name, x.GetPlaceInOutString() + "(" + x.Label + ")");
            errors += LogicLineGenerator.ErrorsCount;

            string result = sb.ToString();
            return result;
        }

        protected virtual int GetCommonElementFuncCode(CommonElementType commonElementType)
        {
            int logicFuncCode = m_CommonElementsFuncsCodes[commonElementType];
            return logicFuncCode;
        }

        /// <summary>
        /// Only CommonElement instances have a code. Any other element gives -1, which is passed
        /// unchanged to the code line.
        /// </summary>
        protected virtual int GetLogicFunctionCode(LogicalElement logicFunc)
        {
            var commonElem = logicFunc as CommonElement;
            if (commonElem != null)
                return GetCommonElementFuncCode(commonElem.CommonElementType);
            return -1;
        }

        /// <summary>
        /// Dispatches on the runtime type, and a switch takes the first matching case. If one
        /// trigger type derives from the other, the RSTriggerByR case must therefore stay before
        /// the RSTrigger case. Anything unmatched is cast to CommonElement, so an element of any
        /// other type throws InvalidCastException.
        /// </summary>
        protected virtual string GetFormattedFunction(LogicalElement funcElement, ref int function_count)
        {
            switch (funcElement)
            {
                case CounterElement counter:
                    return GetFormattedCounterFunction(counter, ref function_count);
                case RSTriggerByRElement rsTriggerByR:
                    return GetFormattedRSTriggerByRFunction(rsTriggerByR, ref function_count);
                case RSTriggerElement rsTrigger:
                    return GetFormattedRSTriggerFunction(rsTrigger, ref function_count);
                case InputSwitchElement inputSwitch:
                    return GetFormattedInputSwitchElementFunction(inputSwitch, ref function_count);
                case XorElement xor:
                    return GetFormattedXorElementFunction(xor, ref function_count);
                default:
                    return GetFormattedSimpleCommonElementFunction((CommonElement)funcElement, ref function_count);
            }
        }

        /// <summary>
        /// Builds the first line of a function block from its numeric code, element name, text
        /// label and function number.
        /// </summary>
        protected string GetFormattedFuncCode(LogicalElement element, int function_count)
        {
            return LogicLineGenerator.GetFuncCodeLine(GetLogicFunctionCode(element), element.Name, GetFunctionName(element), function_count);
        }

        /// <summary>
        /// Emits a one-input OR-NOT function numbered functionNumber. It reads the connector's own
        /// address and mask and writes the inverted bit to its RealInvertAddress and
        /// RealInvertMask. The block has six lines: code, input count 1, input word, input mask,
        /// output word, output mask.
        /// </summary>
        protected virtual string GetInvertorOfElementInput(BlockConnector elementInput, int functionNumber)
        {
            string invertor = string.Empty;
            invertor += LogicLineGenerator.GetData(GetCommonElementFuncCode(CommonElementType.OrNot)) + " { Invertor from " + elementInput.Parent.Name + " In" + elementInput.InOutNumber + " -" + GetFunctionName(CommonElementType.OrNot) + "  #" + functionNumber + " }" + Environment.NewLine;
            invertor += LogicLineGenerator.GetData(1) + " 1-входовой" + Environment.NewLine;
            invertor += LogicLineGenerator.GetWordAddress(elementInput.BufferCode, elementInput.GetAddress(0)) + input_param_string + 0 + Environment.NewLine;
            invertor += LogicLineGenerator.GetBitMask(elementInput.GetMask()) + Environment.NewLine;
            invertor += LogicLineGenerator.GetWordAddress(elementInput.realBufferCode, elementInput.RealInvertAddress) + output_param_string + Environment.NewLine;
            invertor += LogicLineGenerator.GetBitMask(elementInput.RealInvertMask) + Environment.NewLine;
            return invertor;
        }

        /// <summary>
        /// Mirror of the input invertor: it reads the bit at RealInvertAddress and RealInvertMask
        /// and writes its inverse to the connector's own address and mask. It runs after an RS
        /// trigger whose output was written to the invert location.
        /// </summary>
        protected virtual string GetInvertorOfElementOutput(BlockConnector elementOutput, int functionNumber)
        {
            string invertor = string.Empty;
            invertor += LogicLineGenerator.GetData(GetCommonElementFuncCode(CommonElementType.OrNot)) + " { Invertor from " + elementOutput.Parent.Name + " Out" + elementOutput.InOutNumber + " -" + GetFunctionName(CommonElementType.OrNot) + "  #" + functionNumber + " }" + Environment.NewLine;
            invertor += LogicLineGenerator.GetData(1) + " 1-входовой" + Environment.NewLine;
            invertor += LogicLineGenerator.GetWordAddress(elementOutput.realBufferCode, elementOutput.RealInvertAddress) + input_param_string + 0 + Environment.NewLine;
            invertor += LogicLineGenerator.GetBitMask(elementOutput.RealInvertMask) + Environment.NewLine;
            invertor += LogicLineGenerator.GetWordAddress(elementOutput.BufferCode, elementOutput.GetAddress(0)) + output_param_string + Environment.NewLine;
            invertor += LogicLineGenerator.GetBitMask(elementOutput.GetMask()) + Environment.NewLine;
            return invertor;
        }

        protected string GetFormattedInputs(LogicalElement funcElement, ref int function_count, out string invertorFuncs)
        {
            return GetFormattedInputs(funcElement, funcElement.Inputs, ref function_count, out invertorFuncs);
        }

        /// <summary>
        /// Formats the given inputs in the order supplied, but labels each with its index in
        /// funcElement.Inputs, so a reordered sequence keeps the original numbers. Every inverse
        /// input increments function_count and adds an invertor block to invertorFuncs, which
        /// callers place before the element. For example, with function_count 4 and two inverse
        /// inputs, the invertors become #5 and #6 and the element itself becomes #7.
        /// </summary>
        protected string GetFormattedInputs(LogicalElement funcElement,
            IEnumerable<BlockConnector> inputs, ref int function_count, out string invertorFuncs)
        {
            string formattedInputs = string.Empty;
            invertorFuncs = string.Empty;
            foreach (var input in inputs)
            {
                formattedInputs += LogicLineGenerator.GetConnectorLines(
                    input, input_param_string + funcElement.Inputs.IndexOf(input),
                    " " + input.GetComment());
                if (input.connectLineMode == ConnectLineMode.Inverse)
                {
                    function_count++;
                    invertorFuncs += GetInvertorOfElementInput(input, function_count);
                }
            }
            return formattedInputs;
        }

        /// <summary>
        /// Outputs marked NotUsedInCompile are left out, except on a FunctionalBlockElement, where
        /// every output is written.
        /// </summary>
        protected string GetFormattedOutputs(LogicalElement funcElement)
        {
            return funcElement.Outputs.Where(output => !output.NotUsedInCompile || funcElement is FunctionalBlockElement)
                .Aggregate(string.Empty, (current, output) =>
                    current + LogicLineGenerator.GetConnectorLines(
                        output, output_param_string,
                        " " + output.GetComment()));
        }

        /// <summary>
        /// Collects runs of decimal digits as integers, including a run at the very end of the
        /// string. Example: "a12b3" gives [12, 3], and "12-" gives [12].
        /// </summary>
        private static int[] SplitNumbers(string str)
        {
            // A null or empty name yields no numbers. When both names have none,
            // CompareCounterElementNames falls back to ordinal comparison.
            if (string.IsNullOrEmpty(str)) return new int[0];
            var lst = new List<int>();
            var i = 0;
            var sub = string.Empty;
            while (i < str.Length)
            {
                if (char.IsDigit(str[i]))
                    sub = sub + str[i];
                else
                    if (!string.IsNullOrEmpty(sub))
                    {
                        // A digit run longer than an int can hold makes int.Parse throw
                        // OverflowException.
                        lst.Add(int.Parse(sub));
                        sub = string.Empty;
                    }
                i++;
            }
            // Flushes a trailing run, because the loop closes a run only when a non-digit follows
            // it.
            if (!string.IsNullOrEmpty(sub)) lst.Add(int.Parse(sub));
            return lst.ToArray();
        }

        /// <summary>
        /// Orders counter names by their digit runs first, then by how many runs they have, then
        /// ordinally. For example, "C2" vs "C10" compares 2 with 10 and returns -8, so C2 sorts
        /// first. "C1" vs "C1_2" ties on 1 and returns 1 - 2 = -1 from the run counts. "CA" vs "CB"
        /// have no numbers and fall through to CompareOrdinal.
        /// </summary>
        protected static int CompareCounterElementNames(string c1Name, string c2Name)
        {
            int[] c1Numbers = SplitNumbers(c1Name);
            int[] c2Numbers = SplitNumbers(c2Name);

            int c1Len = c1Numbers.Length;
            int c2Len = c2Numbers.Length;
            // When either name has no digits, the loop is skipped and the count check puts the
            // name without digits first; for example, lengths 0 and 1 give -1.
            if (c1Numbers.Length >= 1 && c2Numbers.Length >= 1)
            {
                for (int i = 0; i < Math.Min(c1Len, c2Len); i++)
                    if (c1Numbers[i] != c2Numbers[i]) return c1Numbers[i] - c2Numbers[i];
            }
            if (c1Len != c2Len)
            {
                return c1Len - c2Len;
            }
            return string.CompareOrdinal(c1Name, c2Name);
        }

        protected static string GetFunctionName(CommonElementType functionType)
        {
            if (!m_FunctionNames.ContainsKey(functionType))
                throw new ArgumentOutOfRangeException("functionType");
            return m_FunctionNames[functionType];
        }

        /// <summary>
        /// Emits one connection function covering all senders. The pairs are built first so their
        /// count is known, and then the header with the connection code, function number and count
        /// is prepended. Each sender adds four lines: source word with its zero-based number,
        /// source mask with comment, destination word with comment, destination mask. For example,
        /// three senders give a count line of 3 and pairs #0 to #2. An empty list still emits a
        /// header with count 0 and uses up a function number.
        /// </summary>
        protected virtual string GetFormattedSendersFunction(IEnumerable<LogicSender> logicSenderList, ref int function_count)
        {
            StringBuilder senders = new StringBuilder(string.Empty);
            var i = 0;
            foreach (LogicSender logicSender in logicSenderList)
            {
                var logicSenderFrom = logicSender.From;
                var logicSenderTo = logicSender.To;

                senders.Append(LogicLineGenerator.GetWordAddress(logicSenderFrom) + send_string + i + Environment.NewLine);

                senders.Append((LogicLineGenerator.GetBitMask(logicSenderFrom) +
                         " " + logicSenderFrom.GetComment() + separate_string + Environment.NewLine));
                senders.Append(LogicLineGenerator.GetWordAddress(logicSenderTo) + " ---------------" + logicSenderTo.GetComment() + Environment.NewLine);
                senders.Append(LogicLineGenerator.GetBitMask(logicSenderTo) + Environment.NewLine);

                i++;
            }
            function_count++;
            string result = String.Empty;
            result += LogicLineGenerator.GetData(GetCommonElementFuncCode(CommonElementType.Connection)) + " -" + GetFunctionName(CommonElementType.Connection) + "#" + function_count + Environment.NewLine;
            result += LogicLineGenerator.GetData(i) + " { " + i + " штук }" + Environment.NewLine;
            senders = new StringBuilder(result + senders);
            return senders.ToString();
        }

        /// <summary>
        /// Writes the R input, Q output, C input and OldCAddrConn connector in that fixed order,
        /// skipping any marked NotUsedInCompile. Instead of an input count, the second data line
        /// holds the counter's index from _countersIndexer. Invertors for an inverse R or C input
        /// take numbers before the counter and are placed ahead of it.
        /// </summary>
        private string GetFormattedCounterFunction(CounterElement counterElement, ref int function_count)
        {
            string invertors = string.Empty;

            string result = string.Empty;
            // R is taken from Inputs[1] and written before C, which is Inputs[0].
            var exCounterR = counterElement.Inputs[1];
            if (!exCounterR.NotUsedInCompile)
            {
                result += LogicLineGenerator.GetConnectorLines(
                    exCounterR, " R-вход ",
                    " " + exCounterR.GetComment());
                if (exCounterR.connectLineMode == ConnectLineMode.Inverse)
                {
                    function_count++;
                    invertors += GetInvertorOfElementInput(exCounterR, function_count);
                }
            }
            var exCounterQ = counterElement.Outputs[0];
            if (!exCounterQ.NotUsedInCompile)
                result += LogicLineGenerator.GetConnectorLines(exCounterQ, " Q-выход", " " + exCounterQ.GetComment());
            var exCounterC = counterElement.Inputs[0];
            if (!exCounterC.NotUsedInCompile)
            {
                result += LogicLineGenerator.GetConnectorLines(
                    exCounterC, " C-вход ",
                    " " + exCounterC.GetComment());
                if (exCounterC.connectLineMode == ConnectLineMode.Inverse)
                {
                    function_count++;
                    invertors += GetInvertorOfElementInput(exCounterC, function_count);
                }
            }
            var exCounterOldCAddr = counterElement.OldCAddrConn;
            if (!exCounterOldCAddr.NotUsedInCompile)
                result += LogicLineGenerator.GetConnectorLines(
                    exCounterOldCAddr, " С pred", " " + exCounterOldCAddr.GetComment());

            var counterIndex = _countersIndexer.Invoke(counterElement);

            function_count++;
            string format_function_code = GetFormattedFuncCode(counterElement, function_count);
            format_function_code += LogicLineGenerator.GetData(counterIndex)
                         + " " + counterIndex + "-й счетчик" + Environment.NewLine;
            result = format_function_code + result;
            return invertors + result;
        }

        /// <summary>
        /// Used both for plain gates and for the parts of an XOR. It emits invertor blocks, then
        /// the code line, the input count line, each input and each used output. The count line
        /// matches the number of input lines, since GetFormattedInputs writes every input.
        /// </summary>
        private string GetFormattedSimpleCommonElementFunction(CommonElement funcElement, ref int function_count)
        {
            string result = string.Empty;
            string invertorFuncs;
            result += GetFormattedInputs(funcElement, ref function_count, out invertorFuncs);
            result += GetFormattedOutputs(funcElement);
            function_count++;
            string format_function_code = GetFormattedFuncCode(funcElement, function_count);
            format_function_code += LogicLineGenerator.GetData(funcElement.Inputs.Count)
                         + " " + funcElement.Inputs.Count + "-входовой" + Environment.NewLine;
            result = format_function_code + result;

            return invertorFuncs + result;
        }

        /// <summary>
        /// An element that is not a CommonElement gets an empty label rather than an exception.
        /// </summary>
        protected virtual string GetFunctionName(LogicalElement logicFunc)
        {
            CommonElement commonElement = logicFunc as CommonElement;
            return commonElement != null ? GetFunctionName(commonElement.CommonElementType) : string.Empty;
        }

        /// <summary>
        /// Writes the inputs as Inputs[1] then Inputs[0], each keeping its own index in the label.
        /// A direct output uses the normal output lines. With an inverse output, the trigger writes
        /// to the output's RealInvertAddress and RealInvertMask, and an output invertor numbered
        /// after the trigger copies the inverted bit to the connector's own address. Any other
        /// connect mode writes no output lines.
        /// </summary>
        private string GetFormattedRSTriggerByRFunction(RSTriggerByRElement funcElement, ref int function_count)
        {
            string result = string.Empty;
            string invertorFuncs;
            result += GetFormattedInputs(funcElement, new[] { funcElement.Inputs[1], funcElement.Inputs[0] }, ref function_count, out invertorFuncs);
            switch (funcElement.Outputs[0].connectLineMode)
            {
                case ConnectLineMode.Direct:
                    result += GetFormattedOutputs(funcElement);
                    break;
                case ConnectLineMode.Inverse:
                    result += LogicLineGenerator.GetConnectorLines(LogicLineGenerator.GetWordAddress(funcElement.Outputs[0].realBufferCode, funcElement.Outputs[0].RealInvertAddress), LogicLineGenerator.GetBitMask(funcElement.Outputs[0].RealInvertMask), "", "");
                    break;
            }
            function_count++;
            string format_function_code = GetFormattedFuncCode(funcElement, function_count);
            format_function_code += LogicLineGenerator.GetData(funcElement.Inputs.Count)
                         + " " + funcElement.Inputs.Count + "-входовой" + Environment.NewLine;
            result = format_function_code + result;

            string invertorOutputFunc = string.Empty;
            if (funcElement.Outputs[0].connectLineMode == ConnectLineMode.Inverse)
            {
                function_count++;
                invertorOutputFunc = GetInvertorOfElementOutput(funcElement.Outputs[0], function_count);
            }
            return invertorFuncs + result + invertorOutputFunc;
        }

        /// <summary>
        /// Same layout as the R-priority trigger, except that the inputs keep their natural order.
        /// </summary>
        private string GetFormattedRSTriggerFunction(RSTriggerElement funcElement, ref int function_count)
        {
            var result = string.Empty;
            string invertorFuncs;
            result += GetFormattedInputs(funcElement, funcElement.Inputs, ref function_count, out invertorFuncs);

            switch (funcElement.Outputs[0].connectLineMode)
            {
                case ConnectLineMode.Direct:
                    result += GetFormattedOutputs(funcElement);
                    break;
                case ConnectLineMode.Inverse:
                    result += LogicLineGenerator.GetConnectorLines(LogicLineGenerator.GetWordAddress(funcElement.Outputs[0].realBufferCode, funcElement.Outputs[0].RealInvertAddress), LogicLineGenerator.GetBitMask(funcElement.Outputs[0].RealInvertMask), "", "");
                    break;
            }
            function_count++;
            string format_function_code = GetFormattedFuncCode(funcElement, function_count);
            format_function_code += LogicLineGenerator.GetData(funcElement.Inputs.Count)
                         + " " + funcElement.Inputs.Count + "-входовой" + Environment.NewLine;
            result = format_function_code + result;

            string invertorOutputFunc = string.Empty;
            if (funcElement.Outputs[0].connectLineMode == ConnectLineMode.Inverse)
            {
                function_count++;
                invertorOutputFunc = GetInvertorOfElementOutput(funcElement.Outputs[0], function_count);
            }
            return invertorFuncs + result + invertorOutputFunc;
        }

        /// <summary>
        /// Writes the D input, then the outputs, then inputs A and B, each labelled by its index in
        /// Inputs. Invertors for D come before those for A and B, and all of them precede the
        /// switch, which gets the last number.
        /// </summary>
        private string GetFormattedInputSwitchElementFunction(InputSwitchElement inputSwitchElement, ref int function_count)
        {
            string result = string.Empty;
            string invertorFuncsD;
            string invertorFuncs;
            result += GetFormattedInputs(inputSwitchElement, new[] { inputSwitchElement.InputD }, ref function_count, out invertorFuncsD);
            result += GetFormattedOutputs(inputSwitchElement);
            result += GetFormattedInputs(inputSwitchElement, new[] { inputSwitchElement.InputA, inputSwitchElement.InputB }, ref function_count, out invertorFuncs);
            function_count++;
            string format_function_code = GetFormattedFuncCode(inputSwitchElement, function_count);
            format_function_code += LogicLineGenerator.GetData(inputSwitchElement.Inputs.Count)
                         + " " + inputSwitchElement.Inputs.Count + "-входовой" + Environment.NewLine;
            result = format_function_code + result;

            return invertorFuncsD + invertorFuncs + result;
        }


        

        /// <summary>
        /// Expands an XOR into three common functions. The first is an AND of input 0 with inverted
        /// input 1 into TempConnectors[2], the second an AND of input 1 with inverted input 0 into
        /// TempConnectors[3], and the third an OR of those two temporaries into the XOR output. It
        /// relies on a new CommonElement having at least two inputs and one output, and on the XOR
        /// having at least four temp connectors.
        /// </summary>
        private string GetFormattedXorElementFunction(XorElement element, ref int functionCount)
        {
            CommonElement andElement1 = new CommonElement { CommonElementType = CommonElementType.And };
            // TempConnectors[0] is set as the invert location for input 1 in the first AND;
            // TempConnectors[1] plays the same role for input 0 in the second AND.
            andElement1.Inputs[1].connectLineMode = ConnectLineMode.Inverse;
            andElement1.Inputs[1].realBufferCode = element.TempConnectors[0].BufferCode;
            andElement1.Inputs[1].RealInvertAddress = element.TempConnectors[0].GetAddress(0);
            andElement1.Inputs[1].RealInvertMask = element.TempConnectors[0].GetMask();
            andElement1.Inputs[0].SetAddressFrom(element.Inputs[0]);
            andElement1.Inputs[1].SetAddressFrom(element.Inputs[1]);
            andElement1.Outputs[0].SetAddressFrom(element.TempConnectors[2]);

            CommonElement andElement2 = new CommonElement { CommonElementType = CommonElementType.And };
            andElement2.Inputs[1].connectLineMode = ConnectLineMode.Inverse;
            andElement2.Inputs[1].realBufferCode = element.TempConnectors[1].BufferCode;
            andElement2.Inputs[1].RealInvertAddress = element.TempConnectors[1].GetAddress(0);
            andElement2.Inputs[1].RealInvertMask = element.TempConnectors[1].GetMask();
            andElement2.Inputs[0].SetAddressFrom(element.Inputs[1]);
            andElement2.Inputs[1].SetAddressFrom(element.Inputs[0]);
            andElement2.Outputs[0].SetAddressFrom(element.TempConnectors[3]);

            CommonElement orElement = new CommonElement { CommonElementType = CommonElementType.Or };
            orElement.Inputs[0].SetAddressFrom(element.TempConnectors[2]);
            orElement.Inputs[1].SetAddressFrom(element.TempConnectors[3]);
            orElement.Outputs[0].SetAddressFrom(element.Outputs[0]);

            // Order matters: both ANDs are emitted before the OR that reads their temporaries, and
            // each call advances functionCount.
            string result = GetFormattedSimpleCommonElementFunction(andElement1, ref functionCount) +
                            GetFormattedSimpleCommonElementFunction(andElement2, ref functionCount) +
                            GetFormattedSimpleCommonElementFunction(orElement, ref functionCount);

            return result;
        }
    }
}
