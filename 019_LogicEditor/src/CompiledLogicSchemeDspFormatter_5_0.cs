/*
 * Maps logic elements to DSP function codes through the loaded LzgConfig table. Each element first
 * gets a fixed index, or its own index for a functional block, and GetCodeByIndex then reads the
 * code stored at that position in LzgConfig.LogicFuncsList.
 */
using System;
using System.Linq;
using LogicEditor.Graph.LogicElements;
using Melrevio.CZGLib.LZG2;

namespace LogicEditor
{
    class CompiledLogicSchemeDspFormatter_5_0 : CompiledLogicSchemeDspFormatter_4_5
    {
        public LzgConfig2 LzgConfig { get; set; }

        public CompiledLogicSchemeDspFormatter_5_0()
        {
            // All line text produced by the inherited formatters comes from this generator.
            LogicLineGenerator = new DspLogicLineGenerator_5_0();
        }

        protected override int GetLogicFunctionCode(LogicalElement logicFunc)
        {
            int index = -1;
            switch (logicFunc)
            {
                case DTElement dtElementFunct:
                    index = dtElementFunct.DTType == DTType.Work ? 9 : 10;
                    break;
                case FunctionalBlockElement funcBlock:
                    index = funcBlock.FunctionalBlock.LzgFB.LogicFunc.Index;
                    break;
                case XorElement _:
                    index = 5;
                    break;
                case PulseGenerator _:
                    index = 15;
                    break;
                case ChRom _:
                    index = 20;
                    break;
                case LogicalFunction _:
                    var funcAnd = logicFunc as LogicalFunction;
                    return GetCommonElementFuncCode(funcAnd.CommonElementType);
            }

            // Unlike common elements, these indices get no fallback: with no matching table entry
            // the result is -1.
            return GetCodeByIndex(index);
        }

        protected override int GetCommonElementFuncCode(CommonElementType commonElementType)
        {
            var index = CommonElementsFuncsCodes[commonElementType];

            var result = GetCodeByIndex(index);

            // A negative result means the table could not supply a code, so the fixed code is
            // kept. For example, with no LzgConfig an And still yields 1.
            return result < 0 ? index : result;
        }

        /// <summary>
        /// Returns -1 for index -1, a missing config or list, an empty list, or an index past the
        /// end; for example, index 20 needs at least 21 entries.
        /// </summary>
        protected virtual int GetCodeByIndex(int index)
        {
            if (index == -1 || LzgConfig == null || LzgConfig.LogicFuncsList == null || LzgConfig.LogicFuncsList.Count <= 0 || LzgConfig.LogicFuncsList.Count <= index)
            {
                return -1;
            }
            return LzgConfig.LogicFuncsList[index].Code;
        }
    }
}
