/*
 * Reads calculated-measurement functions and their groups from an ETAL reader into an
 * LZGCalcMeasuringFuncList. The interface method casts the component and passes it to a protected
 * virtual overload, which subclasses extend. That overload reads in two passes. The first pass
 * covers the section named by ComponentName and produces one LZGCalcMeasuringFunc per element. The
 * second pass covers GroupSectionName and appends one LZGCalcMeasuringFuncGroup per element to
 * FuncGroups. Both passes keep file order, and subclasses depend on that order.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.CalcMeasuring
{
    internal class LZGCalcMeasuringFuncListLoadAlgorithm: ILZGComponentLoadAlgorithm
    {
        #region ILZGComponentLoadAlgorithm Members

        /// <summary>
        /// The cast throws InvalidCastException if the component is not an
        /// LZGCalcMeasuringFuncList.
        /// </summary>
        public void Load(IETALReader lzgReader, Melrevio.CZGLib.LZG.LzgComponent component)
        {
            this.Load(lzgReader, (LZGCalcMeasuringFuncList)component);
        }

        #endregion

        /// <summary>
        /// Functions are added to calcMeas and groups to FuncGroups in section order. The 4_1_0_9
        /// subclass relies on this, because it addresses them afterwards by position.
        /// </summary>
        protected virtual void Load(IETALReader lzgLoader, LZGCalcMeasuringFuncList calcMeas)
        {
            string calcMeasuringSecName = calcMeas.ComponentName;
            string funcGroupSecName = calcMeas.GroupSectionName;

            int count = lzgLoader.GetElementsCount(calcMeasuringSecName);

            for (int i = 0; i < count; i ++)
            {
                // The key is looked up by position in the section rather than built from a prefix,
                // so element keys can be named any way.
                string elementKey = lzgLoader.Section(calcMeasuringSecName).ElementKey(i);
                LZGCalcMeasuringFunc calcMeasFunc = new LZGCalcMeasuringFunc(calcMeas.Owner);
                // Each function element has this layout: 0 group id, 1 Russian name, 2 English
                // name, 3 variable name, 4 formula, 5 parameter count. The parameter type codes
                // follow from position 6. A missing position falls back to the default shown in
                // the call.
                calcMeasFunc.GroupID = lzgLoader.ReadElementParameterAsInt(calcMeasuringSecName, elementKey, 0, 0);
                calcMeasFunc.funcName_Param.Ru = lzgLoader.ReadElementParameterAsString(
                    calcMeasuringSecName, elementKey, 1, "");
                calcMeasFunc.funcName_Param.En = lzgLoader.ReadElementParameterAsString(
                    calcMeasuringSecName, elementKey, 2, "");
                calcMeasFunc.CalcVarName = lzgLoader.ReadElementParameterAsString(
                    calcMeasuringSecName, elementKey, 3, "");
                calcMeasFunc.CalcVarName = SpecHelpers.ReplaceSpecSymbols(calcMeasFunc.CalcVarName, true);
                calcMeasFunc.CalcFormula = lzgLoader.ReadElementParameterAsString(
                    calcMeasuringSecName, elementKey, 4, "");
                // For example, n = 2 reads positions 6 and 7 as CalcMeasFuncTypes. An n of 0 or
                // less adds no parameters.
                int n = lzgLoader.ReadElementParameterAsInt(calcMeasuringSecName, elementKey, 5, 0);
                
                for (int j = 0; j < n; j ++)
                    calcMeasFunc.Parameters.Add((CalcMeasFuncTypes)lzgLoader.ReadElementParameterAsInt(
                                                    calcMeasuringSecName, elementKey, 6 + j, 0));

                calcMeas.Add(calcMeasFunc);
            }

            count = lzgLoader.GetElementsCount(funcGroupSecName);

            for (int i = 0; i < count; i ++)
            {
                string elementKey = lzgLoader.Section(funcGroupSecName).ElementKey(i);

                LZGCalcMeasuringFuncGroup calcMeasGroup = new LZGCalcMeasuringFuncGroup();
                // Group ids come from the element's position, not from the file, so the third
                // group element gets GroupID 3.
                calcMeasGroup.GroupID = i + 1;
                calcMeasGroup.Name_Param.Ru = lzgLoader.ReadElementParameterAsString(funcGroupSecName, elementKey, 0, "");
                calcMeasGroup.Name_Param.En = lzgLoader.ReadElementParameterAsString(funcGroupSecName, elementKey, 1, "");
                calcMeas.FuncGroups.Add(calcMeasGroup);
            }

        }
    }
}
