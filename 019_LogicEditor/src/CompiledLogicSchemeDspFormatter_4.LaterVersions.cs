/*
 * Formatters for later DSP logic file versions. The 4.2 formatter installs the 4.2 line generator
 * and adds functional block elements: their function code is the LZG block's logic function index,
 * and their text puts settings, temp and ROM offset lines between inputs and outputs. The 4.5
 * formatter rewrites GetDspLogic to pack formatted functions into numbered segments limited by
 * word count and segment count. When a sender list does not fit, it is split across segments.
 * EndSegment closes each segment with its header and End line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LogicEditor.Graph.LogicElements;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.FuncBlocks;

namespace LogicEditor
{
	#region CompiledLogicSchemeDspFormatter_4_2
	/// <summary>
	/// Компилятор логики для файла версии 4.2. Добавлены функциональные блоки.
	/// </summary>
    internal class CompiledLogicSchemeDspFormatter_4_2 : CompiledLogicSchemeDspFormatter_4
    {
        public CompiledLogicSchemeDspFormatter_4_2() {
            // The 4.2 generator writes addresses as G, one code character and four hex digits, so
            // every address built through LogicLineGenerator takes that form.
            LogicLineGenerator = new DspLogicLineGenerator_4_2();
        }

        /// <summary>
        /// Получить код логической функции для добавления её в файл логики
        /// </summary>
        /// <param name="logicFunc">логическая функция</param>
        protected override int GetLogicFunctionCode(LogicalElement logicFunc)
        {
            FunctionalBlockElement functionalBlockElement;
            // Functional blocks take their code from the LZG block definition; all other elements
            // keep the base numbering.
            if ((functionalBlockElement = logicFunc as FunctionalBlockElement) != null)
                return functionalBlockElement.FunctionalBlock.LzgFB.LogicFunc.Index;
            return base.GetLogicFunctionCode(logicFunc);
        }

		/// <summary> Получает форматированную строку с логической функцией. </summary>
		/// <param name="funcElement">Логическая функция.</param>
		protected override string GetFormattedFunction(LogicalElement funcElement, ref int function_count)
        {
            FunctionalBlockElement fb;
            return (fb = funcElement as FunctionalBlockElement) != null ? 
                GetFormattedFBElementFunction(fb, ref function_count) : 
                base.GetFormattedFunction(funcElement, ref function_count);
        }

        /// <summary>
        /// Получить форматированную строку с функциональным блоком
        /// </summary>
        /// <param name="element">элемент с ФБ</param>
        /// <param name="function_count">шаг</param>
        private string GetFormattedFBElementFunction(FunctionalBlockElement element, ref int function_count)
        {
            string dspLogic = string.Empty;
            string wordAddressComment;
            // An element whose block or LZG definition is missing still gets its inputs and
            // outputs, but no offset lines and no function code line.
            bool isNotEmptyFB = element.FunctionalBlock != null && element.FunctionalBlock.LzgFB != null;

            dspLogic += GetFormattedInputs(element, ref function_count, out wordAddressComment);

            if (isNotEmptyFB)
            {
                LzgFunctionalBlock fb = element.FunctionalBlock.LzgFB;
                // Each offset line is written only when the block uses that area: settings when it
                // has any, and temp and ROM when their sizes are positive. A block with none of
                // them goes straight from inputs to outputs.
                if (fb.Settings.Count > 0)
                {
                    dspLogic += LogicLineGenerator.GetWordAddress(element.FBSettingOffset.BufferType, element.FBSettingOffset.WordOffset) + " смещение на уставки" + Environment.NewLine;
                }
                if (fb.TempBufferSize > 0)
                {
                    dspLogic += LogicLineGenerator.GetWordAddress(element.FBTempOffset.BufferType, element.FBTempOffset.WordOffset)
                    + " адрес временной переменной ФБ" + Environment.NewLine;
                }
                if (fb.RomBufferSize > 0)
                {
                    dspLogic += LogicLineGenerator.GetWordAddress(element.FBRomOffset.BufferType, element.FBRomOffset.WordOffset) + " смещение на ROM" + Environment.NewLine;
                }
            }

            dspLogic += GetFormattedOutputs(element);

            // The count is advanced before the code line is built, so that line shows this block's
            // own number: with function_count 4 on entry it reads #5.
            function_count++;

            if (isNotEmptyFB)
            {
                var strFuncCode = GetFormattedFuncCode(element, function_count);
                // The code line is prepended because it must lead the block's words yet needs the
                // number assigned above; the final order is comment, code line, inputs, offsets,
                // outputs.
                dspLogic = strFuncCode + dspLogic;
            }

            return wordAddressComment + dspLogic;
        }

        /// <summary>
        /// Получить название функции для файла логики
        /// </summary>
        /// <param name="logicFunc">элемент</param>
        protected override string GetFunctionName(LogicalElement logicFunc)
        {
            return (logicFunc is FunctionalBlockElement) ?
                string.Format("Функциональный блок {0}", ((FunctionalBlockElement)logicFunc).Name)
                : base.GetFunctionName(logicFunc);
        }
    } 
    #endregion

	#region CompiledLogicSchemeDspFormatter_4_5
	/// <summary>
	/// Компилятор логики для файла версии 4.5 и ставше. Исправлена логика сегментов.
	/// </summary>
    internal class CompiledLogicSchemeDspFormatter_4_5 : CompiledLogicSchemeDspFormatter_4_2
    {
        public override string GetDspLogic(CompiledLogicScheme compiledLogic,
            IList<object> logicFuncs,
            int dtBufferOffset,
            ref int errors,
            ref int functionCount,
            LzgLimitBase maxSegmentCountLimit = null,
            LzgLimitBase maxSegmentSizeLimit = null)
        {
            // Limits are the DefaultValue strings parsed with int.Parse, which throws on
            // non-numeric text; without limits, 64 segments of at most 1000 words each are
            // allowed.
            int maxSegmentCount = maxSegmentCountLimit != null ? int.Parse(maxSegmentCountLimit.DefaultValue) : 64;
            int maxSegmentSize = maxSegmentSizeLimit != null ? int.Parse(maxSegmentSizeLimit.DefaultValue) : 1000;

            // segment is the number the next closed segment will get, so segment - 1 counts closed
            // segments; segmentSize holds the open segment's lines and segmentFuncs its elements.
            int segment = 1;
            int segmentSize = 0;
            int segmentFuncs = 0;
            int splitFuncs = 0;

            functionCount = 0;
            LogicLineGenerator.ResetErrorsCounter();

            StringBuilder listOfFunctions = new StringBuilder();
            StringBuilder listOfFuncsInSegment = new StringBuilder();

            // The list's IndexOf is kept, so a counter is looked up by its position in name order
            // rather than in logicFuncs order.
            var counters = logicFuncs.OfType<CounterElement>().ToList();
            counters.Sort((c1, c2) => CompareCounterElementNames(c1.Name, c2.Name));
            _countersIndexer = counters.IndexOf;
            foreach (var currFunc in logicFuncs)
            {
                var prevFunctionCount = functionCount;
                var logicFunc = currFunc as LogicalElement;
                var strFunc = logicFunc != null ? GetFormattedFunction(logicFunc, ref functionCount) : GetFormattedSendersFunction((List<LogicSender>) currFunc, ref functionCount);
                var curFunctionCount = functionCount - prevFunctionCount;

                string[] strings = strFunc.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                // Strictly less leaves room for the element-count line EndSegment adds, so a
                // closed segment never exceeds maxSegmentSize words.
                if (strings.Length + segmentSize < maxSegmentSize)
                {
                    listOfFuncsInSegment.Append(strFunc);
                    segmentSize += strings.Length;
                    segmentFuncs += curFunctionCount;
                }
                else if (logicFunc != null)
                {
                    // A logical element is never split: if it alone reaches the limit, compilation
                    // fails; otherwise the open segment is closed and the element starts a new
                    // one.
                    if (strings.Length >= maxSegmentSize)
                        throw new LogicSchemeCompilerException("Размер логической функции превышает максимальный размер сегмента");
                    EndSegment(listOfFunctions, listOfFuncsInSegment, ref segmentSize, ref segmentFuncs, ref segment);

                    listOfFuncsInSegment.Append(strFunc);
                    segmentSize += strings.Length;
                    segmentFuncs += curFunctionCount;
                }
                else //если логическая функция слишком большая для одного сегмента, то разбиваем на части
                {
                    // Sender lists that do not fit are split rather than moved. After the title
                    // line, the second line is skipped, then come four lines per sender; each part
                    // repeats the title with a part number and writes its own count line.
                    int part = 1;
                    for (int start = 2; start < strings.Length; )
                    {
                        int maxPartFunctions = (strings.Length - start)/4;
                        // Three words are reserved: the part's title line, its count line and the
                        // line EndSegment adds. Integer division truncates toward zero, so any
                        // room below seven words gives zero.
                        int availablePartFunctions = (maxSegmentSize - segmentSize - 3) / 4;

                        // если остаток маленкий, то закрываем сегмент целиком
                        if (availablePartFunctions == 0)
                        {
                            // Closing resets segmentSize to 0, and the loop retries the same start
                            // in the new segment.
                            EndSegment(listOfFunctions, listOfFuncsInSegment, ref segmentSize, ref segmentFuncs, ref segment);
                            continue;
                        }

                        // Example: limit 1000, 990 words used, a 42-line list of ten senders. Room
                        // is (1000-990-3)/4 = 1, so part 1 takes one sender and the size reaches
                        // 996. On the next pass room is 0, so the segment closes. Then room is
                        // 249, part 2 takes the other nine, the new segment holds 38 words and
                        // part ends at 3.
                        int partFunctions = maxPartFunctions < availablePartFunctions ? maxPartFunctions : availablePartFunctions;
                        listOfFuncsInSegment.Append(strings[0] + " (часть " + part++ + ")" + Environment.NewLine);
                        listOfFuncsInSegment.Append(LogicLineGenerator.GetData(partFunctions) + string.Format(" {{ {0} штук }} ", partFunctions) + Environment.NewLine);
                        int partStringsSize = partFunctions*4;
                        for (int i = 0; i < partStringsSize; i++)
                            listOfFuncsInSegment.Append(strings[start++] + Environment.NewLine);
                        segmentSize += partStringsSize + 2;
                        segmentFuncs += curFunctionCount;
                    }

                    // This adds the number of parts made beyond the first, and the total is added
                    // to functionCount at the end.
                    splitFuncs += part - 2;
                }
            }

            // The open segment is closed last; an empty logicFuncs list yields no segments and a
            // count line of 0.
            if (segmentSize > 0)
                EndSegment(listOfFunctions, listOfFuncsInSegment, ref segmentSize, ref segmentFuncs, ref segment);
            if (segment - 1 > maxSegmentCount)
                throw new LogicSchemeCompilerException("Количество сегментов логики " + (segment - 1) + " превышает максимальное " + maxSegmentCount);

            StringBuilder listOfSegments = new StringBuilder();

            if (UseRelatedAddresses)
            {
                var verStr = GetStrLogicFileVersion(compiledLogic, dtBufferOffset);
                listOfSegments.Append(verStr + Environment.NewLine);
            }
            listOfSegments.Append(segment - 1 + " количество сегментов в файле" + Environment.NewLine);

            errors = errors + LogicLineGenerator.ErrorsCount;
            functionCount += splitFuncs;

            string result = listOfSegments.ToString() + listOfFunctions;

            return result;
        }

        private void EndSegment(StringBuilder strFunctionList, StringBuilder strSegmentList, ref int segmentSize, ref int functionCount, ref int segment)
        {
            // The increment counts the element-count line written below; the banner and End lines
            // are not counted.
            segmentSize++;
            // The size is written in decimal, while the element count goes through GetData as hex:
            // in relative mode, 37 body lines and 9 elements give 38 and 0009.
            strFunctionList.Append(
                segmentSize
                + string.Format("  ********************************* Количество слов в сегменте {0} ***************************", segment) + Environment.NewLine
                + LogicLineGenerator.GetData(functionCount) + " количество элементов логики в сегменте " + segment + Environment.NewLine);
            strFunctionList.Append(strSegmentList);
            strSegmentList.Clear();
            strFunctionList.Append("End " + segment + Environment.NewLine);
            segment++;
            functionCount = 0;
            segmentSize = 0;
        }
    } 
    #endregion
}
