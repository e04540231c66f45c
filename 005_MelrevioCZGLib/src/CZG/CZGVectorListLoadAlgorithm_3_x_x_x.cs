/*
 * Loads a vector list from the older ETAL layout, in which vectors are split over three sections:
 * "Vector" for real vectors, "IzmZa_" for calculated vectors and "IzmZa" for protect vectors.
 * After the base step, the sections are read in that order, so real vectors come before calculated
 * vectors and calculated vectors come before protect vectors. Calculated vector operands are
 * looked up by index in the list as filled so far. Chain and function numbers in the file are
 * 1-based and are turned into 0-based indices before lookup, and each section ends with
 * AcceptChanges.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG.Chains;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    ///   Represent algorithm to vector list loading from ETAL source.
    /// </summary>
    internal sealed class CZGVectorListLoadAlgorithm_3_x_x_x : CZGVectorListLoadAlgorithm
    {
        protected override void LoadElementsFromAdditionalComponents(IETALReader czgLoader, CZGVectorList component)
        {
            // The base step runs first, so any vectors it adds come before those read here and
            // count toward the indices that operands refer to.
            base.LoadElementsFromAdditionalComponents(czgLoader, component);

            CZGVectorList vectorList = component;
            LoadRealVectors(czgLoader, vectorList);
            LoadCalculatedVectors(czgLoader, vectorList);
            LoadProtectVectors(czgLoader, vectorList);
        }

        private void LoadRealVectors(IETALReader czgLoader, CZGVectorList vectorList)
        {
            // When the "Vector" section is empty, the else branch builds a real vector for each
            // real and calculated chain instead of reading any.
            if (czgLoader.GetElementsCount("Vector") > 0)
            {
                for (int i = 0; i < czgLoader.GetElementsCount("Vector"); i++)
                {
                    String key = (i + 1).ToString(ETALFormatInfo.NumberFormat);
                    // Chain number 5 becomes index 4. A missing or zero number gives -1, the chain
                    // is null and the element is skipped, so no gap is left in the list.
                    int chainNumber = czgLoader.ReadElementParameterAsInt("Vector", key, 0, 0) - 1;
                    CZGChain chain = (chainNumber >= 0) ? vectorList.Owner.ChainList[chainNumber] : null;
                    if (chain != null)
                    {
                        CZGRealVector realVector = vectorList.CreateRealVector(chain.Name);
                        realVector.SourceChain = chain;
                        // The harmonic number defaults to 1 when parameter 1 is absent.
                        realVector.HarmonicNumber = czgLoader.ReadElementParameterAsInt("Vector", key, 1, 1);
                        // Samples are read from parameter 3 on, the index at which the 3_x_x_x
                        // save algorithm writes the sample count.
                        LoadVectorSamples(czgLoader, key, 3, realVector);
                        vectorList.Add(realVector);
                    }
                }

                vectorList.AcceptChanges();
            }
            else
            {
                // The fallback covers only Real and Calculated chains: each vector gets harmonic 1
                // and all samples, and the nominal is copied only from real chains.
                foreach (CZGChain chain in vectorList.Owner.ChainList)
                    if (chain.ChainType == CZGChainType.Real || chain.ChainType == CZGChainType.Calculated)
                    {
                        var realVector = vectorList.CreateRealVector(chain.Name);
                        realVector.SourceChain = chain;
                        realVector.HarmonicNumber = 1;
                        realVector.Samples.SetAll();
                        if (chain.ChainType == CZGChainType.Real)
                        {
                            CZGRealChain realChain = (CZGRealChain)chain;
                            realVector.Nominal = realChain.Nominal;
                        }
                        vectorList.Add(realVector);
                    }
                vectorList.AcceptChanges();
            }
        }

        private static void LoadCalculatedVectors(IETALReader czgLoader, CZGVectorList vectorList)
        {
            int caclVectorCount = czgLoader.GetElementsCount("IzmZa_");
            for (int i = 0; i < caclVectorCount; i++)
            {
                String key = (i + 1).ToString(ETALFormatInfo.NumberFormat);
                string vectorName = czgLoader.ReadElementParameterAsString("IzmZa_", key, 0, Resources.CZGVectorListLoadAlgorithm_3_x_x_x_LoadCalculatedVectors__нет_);
                CZGCalculatedVector calculatedVector = vectorList.CreateCalculatedVector(vectorName);
                double indicationCoeff = czgLoader.ReadElementParameterAsDouble("IzmZa_", key, 4, 1);
                calculatedVector.IndicationCoeff = indicationCoeff;
                // The function number defaults to 1, which gives index 0 in the LZG vector
                // function list.
                int vectorFunctionIndex = czgLoader.ReadElementParameterAsInt("IzmZa_", key, 5, 1) - 1;
                LZGVectorFunction lzgVectorFunction = vectorList.Owner.LZGConfig.VectorFunctionList[vectorFunctionIndex];
                int destVectorNumber = czgLoader.ReadElementParameterAsInt("IzmZa_", key, 6, 1);
                calculatedVector.DestinationVectorNumber = destVectorNumber;
                // The array has one slot per operand of the LZG function, and operand j is read
                // from parameter 7 + j, so operand 2 comes from parameter 9.
                var operands = new Object[lzgVectorFunction.OperandsCount];
                for (int j = 0; j < lzgVectorFunction.OperandsCount; j++)
                {
                    if (lzgVectorFunction.GetOperandType(j) == VectorFunctionOperandType.Number)
                    {
                        // Number operands default to 1.0 when the parameter is absent.
                        operands[j] = czgLoader.ReadElementParameterAsDouble("IzmZa_", key, 7 + j, 1);
                    }
                    else
                    {
                        // Vector operands are 1-based list indices, and a missing value reads as 0
                        // and gives -1.
                        int operandNumber = czgLoader.ReadElementParameterAsInt("IzmZa_", key, 7 + j, 0) - 1;
                        operands[j] = vectorList[operandNumber];
                    }
                }
                calculatedVector.Function = new CZGVectorFunction(lzgVectorFunction, operands);
                vectorList.Add(calculatedVector);
            }

            vectorList.AcceptChanges();
        }

        private static void LoadProtectVectors(IETALReader czgLoader, CZGVectorList vectorList)
        {
            int caclVectorCount = czgLoader.GetElementsCount("IzmZa");
            for (int i = 0; i < caclVectorCount; i++)
            {
                String key = (i + 1).ToString(ETALFormatInfo.NumberFormat);
                string vectorName = czgLoader.ReadElementParameterAsString("IzmZa", key, 0, Resources.CZGVectorListLoadAlgorithm_3_x_x_x_LoadCalculatedVectors__нет_);
                CZGProtectVector protectVector = vectorList.CreateProtectVector(vectorName);
                // Only parameters 1 (nominal) and 6 (indication coefficient) are read, both
                // defaulting to 1; the other parameters written by the save are ignored.
                protectVector.Nominal = czgLoader.ReadElementParameterAsDouble("IzmZa", key, 1, 1);
                protectVector.IndicationCoeff = czgLoader.ReadElementParameterAsDouble("IzmZa", key, 6, 1);
                vectorList.Add(protectVector);
            }

            vectorList.AcceptChanges();
        }
    }
}
