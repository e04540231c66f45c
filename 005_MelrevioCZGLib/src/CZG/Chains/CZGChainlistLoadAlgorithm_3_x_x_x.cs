/*
 * Reads chains from the older ETAL layout written by the 3_x_x_x save algorithm. Common fields
 * come from parameters 2 to 5, and type-specific fields from parameter 8 on. Stored references are
 * 1-based and are turned into 0-based indices into the LZG sensor list, the LZG chain function
 * list or the owning chain list. Parameters 6 and 7 are not read.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    ///   Representing algorithm to chain list loading from ETAL source.
    /// </summary>
    internal class CZGChainListLoadAlgorithm_3_x_x_x : CZGChainListLoadAlgorithm
    {
        protected override void LoadChainCommonData(IETALReader loader, String componentName, String chainKey, CZGChain chain)
        {
            #region Загружаем общие данные

            // Defaults for absent values are an indication coefficient of 1, oscillography off,
            // phase group 0 and a transformation of 1.
            chain.IndicationCoeff = loader.ReadElementParameterAsDouble(componentName, chainKey, 2, 1);
            chain.Oscillography = loader.ReadElementParameterAsBool(componentName, chainKey, 3, false);
            chain.PhaseGroup = loader.ReadElementParameterAsInt(componentName, chainKey, 4, 0);
            chain.Transformation = loader.ReadElementParameterAsDouble(componentName, chainKey, 5, 1);

            #endregion Загружаем общие данные
        }

        protected override void LoadRealChain(IETALReader loader, String componentName, String chainKey, CZGRealChain chain)
        {
            #region Загружаем параметры реального канала

            chain.Nominal = loader.ReadElementParameterAsDouble(componentName, chainKey, 8, 1);

            int sensorNumber = loader.ReadElementParameterAsInt(componentName, chainKey, 9, 0);
            int inputNumber = loader.ReadElementParameterAsInt(componentName, chainKey, 10, 0);
            // Both numbers are 1-based, so sensor 2 with input 3 resolves to
            // SensorList[1].GetInput(2).
            chain.SensorInput = chain.Owner.Owner.LZGConfig.SensorList[sensorNumber - 1].GetInput(inputNumber - 1);

            chain.ADCBlock = loader.ReadElementParameterAsInt(componentName, chainKey, 11, 0);
            chain.PreciseADCChannel = loader.ReadElementParameterAsInt(componentName, chainKey, 12, 0);
            chain.RoughADCChannel = loader.ReadElementParameterAsInt(componentName, chainKey, 13, 0);

            #endregion Загружаем параметры реального канала
        }

        protected override void LoadCalculatedChain(IETALReader loader, String componentName, String chainKey, CZGCalculatedChain chain)
        {
            #region Загружаем параметры рассчитываемого канала

            // The function number is 1-based; a stored 4 selects ChainFunctionList[3].
            int chainFunctionIndex = loader.ReadElementParameterAsInt(componentName, chainKey, 8, 0) - 1;
            LZGChainFunction chainLZGFunction = chain.Owner.Owner.LZGConfig.ChainFunctionList[chainFunctionIndex];
            var operands = new Object[chainLZGFunction.OperandsCount];
            // The operand count comes from the LZG function, not from parameter 9, and operand i
            // is read from parameter 10 + i.
            for (int i = 0; i < chainLZGFunction.OperandsCount; i++)
            {
                if (chainLZGFunction.GetOperandType(i) == ChainFunctionOperandType.Number)
                {
                    operands[i] = loader.ReadElementParameterAsDouble(componentName, chainKey, 10 + i, 0);
                }
                else if (chainLZGFunction.GetOperandType(i) == ChainFunctionOperandType.Sample)
                {
                    int operandNumber = loader.ReadElementParameterAsInt(componentName, chainKey, 10 + i, 0) - 1;
                    // A stored 0 becomes a null operand, which mirrors the save writing a null
                    // chain operand as 0; other numbers index the owning chain list.
                    operands[i] = (operandNumber >= 0) ? chain.Owner[operandNumber] : null;
                }
            }
            chain.Function = new CZGChainFunction(chainLZGFunction, operands);

            #endregion Загружаем параметры рассчитываемого канала
        }

        protected override void LoadDecimationChain(IETALReader loader, String componentName, String chainKey, CZGDecimationChain chain)
        {
            #region Загружаем параметры квинтерного канала

            // The decimation source is a 1-based chain number, and the decimation count follows in
            // parameter 9.
            int parImpChNumber = loader.ReadElementParameterAsInt(componentName, chainKey, 8, 0) - 1;
            chain.DecimationChain = chain.Owner[parImpChNumber];
            chain.DecimationCount = loader.ReadElementParameterAsInt(componentName, chainKey, 9, 0);

            #endregion Загружаем параметры квинтерного канала
        }
    }
}
