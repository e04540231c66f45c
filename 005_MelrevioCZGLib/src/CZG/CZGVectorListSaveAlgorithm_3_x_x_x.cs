/*
 * Writes a vector list in the older three-section ETAL layout that the 3_x_x_x load algorithm
 * reads: real vectors to "Vector", calculated vectors to "IzmZa_" and protect vectors to "IzmZa".
 * Save replaces the base entry point and calls the three section writers in that order. Each
 * section numbers its elements from key "1". The calculated and protect writers keep their own
 * counters, so their keys stay contiguous even when vectors of other types lie between them in the
 * list. Chain, function and vector references are written as 1-based indices, which the load turns
 * back by subtracting 1.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG.Chains;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    ///   Represent algorithm to vector list saving to ETAL.
    /// </summary>
    internal class CZGVectorListSaveAlgorithm_3_x_x_x : CZGVectorListSaveAlgorithm
    {
        public override void Save(IETALWriter etalSaver, ICzgComponent component)
        {
            var vectorList = (CZGVectorList)component;
            SaveRealVectors(etalSaver, vectorList);
            SaveCalcVectors(etalSaver, vectorList);
            SaveProtectVectors(etalSaver, vectorList);
        }

        #region Логика сохранения вектора реального

        protected virtual void SaveRealVectors(IETALWriter etalSaver, CZGVectorList vectorList)
        {
            etalSaver.SetElementParameterAlignment("Vector", 0, ETALParameterAlignment.Left);
            // The loop stops at the first vector that is not real, so only the leading run of real
            // vectors is written, and each key equals list position + 1.
            for (int i = 0; i < vectorList.Count && vectorList[i].VectorType == CZGVectorType.Real; i++)
            {
                CZGRealVector realVector = (CZGRealVector)vectorList[i];
                String key = (i + 1).ToString(ETALFormatInfo.NumberFormat);

                // The source chain is stored as index + 1, and the load subtracts 1 before looking
                // it up in the chain list.
                etalSaver.WriteElementParameter("Vector", key, 0, realVector.SourceChain.Index + 1);
                etalSaver.WriteElementParameter("Vector", key, 1, realVector.HarmonicNumber);
                etalSaver.WriteElementParameter("Vector", key, 2, "r");
                // The sample count always goes to parameter 3. Single samples follow from
                // parameter 4 only when the vector has fewer samples than
                // WorkingFrequency.CountSamples: with 20 per period and 5 chosen, they fill
                // parameters 4 to 8, and with all 20 only the count is written.
                etalSaver.WriteElementParameter("Vector", key, 3, realVector.Samples.Count);
                if (realVector.Samples.Count < vectorList.Owner.WorkingFrequency.CountSamples)
                {
                    for (int e = 0; e < realVector.Samples.Count; e++)
                        etalSaver.WriteElementParameter("Vector", key, 4 + e, realVector.Samples[e]);
                }
            }
        }

        #endregion Логика сохранения вектора реального

        #region Логика сохранения списка рассчитываемых векторов

        /// <summary>
        /// Производит сохранение векторов, типа "рассчитываемый".
        /// </summary>
        /// <param name="etalSaver">ETAL сохранялка.</param>
        /// <param name="vectorList">Сохраняемый список векторов.</param>
        protected virtual void SaveCalcVectors(IETALWriter etalSaver, CZGVectorList vectorList)
        {
            etalSaver.SetElementParameterAlignment("IzmZa_", 0, ETALParameterAlignment.Left);

            // A separate counter gives calculated vectors keys "1", "2" and so on, regardless of
            // their list positions.
            int index = 0;
            for (int i = 0; i < vectorList.Count; i++)
                if (vectorList[i].VectorType == CZGVectorType.Calculated)
                {
                    CZGCalculatedVector calculatedVector = (CZGCalculatedVector)vectorList[i];
                    String key = (index + 1).ToString(ETALFormatInfo.NumberFormat);

                    etalSaver.WriteElementParameter("IzmZa_", key, 0, calculatedVector.Name);
                    etalSaver.WriteElementParameter("IzmZa_", key, 1, "r");
                    etalSaver.WriteElementParameter("IzmZa_", key, 2, "r");
                    etalSaver.WriteElementParameter("IzmZa_", key, 3, "r");
                    etalSaver.WriteElementParameter("IzmZa_", key, 4, calculatedVector.IndicationCoeff);
                    // The function index is written + 1, matching the load, which subtracts 1 from
                    // parameter 5 before indexing the LZG vector function list.
                    etalSaver.WriteElementParameter("IzmZa_", key, 5, calculatedVector.Function.Index + 1);
                    etalSaver.WriteElementParameter("IzmZa_", key, 6, calculatedVector.DestinationVectorNumber);

                    // Operand j goes to parameter 7 + j; operands that are neither Vector nor
                    // Number leave their parameter unwritten.
                    for (int j = 0; j < calculatedVector.Function.OperandsCount; j++)
                    {
                        CZGVectorFunctionOperand operand = calculatedVector.Function.GetOperand(j);
                        if (operand.OperandType == VectorFunctionOperandType.Vector)
                        {
                            // A vector operand is stored as its list index + 1, and on load it is
                            // resolved against the list as rebuilt, so it points to the same
                            // vector only if the list order is kept.
                            etalSaver.WriteElementParameter("IzmZa_", key, 7 + j, ((CZGVector)operand.Value).Index + 1);
                        }
                        else if (operand.OperandType == VectorFunctionOperandType.Number)
                        {
                            etalSaver.WriteElementParameter("IzmZa_", key, 7 + j, (double)operand.Value);
                        }
                    }
                    index++;
                }
        }

        #endregion Логика сохранения списка рассчитываемых векторов

        #region Логика сохранения списка защитных векторов

        /// <summary>
        /// Производит сохранение векторов, типа "защитный".
        /// </summary>
        /// <param name="etalSaver">ETAL сохранялка.</param>
        /// <param name="vectorList">Сохраняемый список векторов.</param>
        protected virtual void SaveProtectVectors(IETALWriter etalSaver, CZGVectorList vectorList)
        {
            const String compName = "IzmZa";
            etalSaver.SetElementParameterAlignment(compName, 0, ETALParameterAlignment.Left);

            int index = 0;
            for (int i = 0; i < vectorList.Count; i++)
                if (vectorList[i].VectorType == CZGVectorType.Protect)
                {
                    var protectVector = (CZGProtectVector)vectorList[i];
                    // The key uses the invariant culture, whereas the other sections use
                    // ETALFormatInfo.NumberFormat.
                    String key = (index + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);

                    etalSaver.WriteElementParameter(compName, key, 0, protectVector.Name);
                    etalSaver.WriteElementParameter(compName, key, 1, protectVector.Nominal);
                    etalSaver.WriteElementParameter(compName, key, 2, "r");
                    etalSaver.WriteElementParameter(compName, key, 3, "r");
                    etalSaver.WriteElementParameter(compName, key, 4, "r");
                    etalSaver.WriteElementParameter(compName, key, 5, "r");
                    etalSaver.WriteElementParameter(compName, key, 6, protectVector.IndicationCoeff);
                    // Parameter 7 receives "#" followed by 65 + index, so the first protect vector
                    // gets "#65" and the second "#66"; the load does not read this parameter.
                    etalSaver.WriteElementParameter(compName, key, 7, String.Format(System.Globalization.CultureInfo.InvariantCulture, "#{0}", 65 + index));
                    index++;
                }
        }

        #endregion Логика сохранения списка защитных векторов
    }
}
