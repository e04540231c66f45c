/*
 * Writes chains in the older ETAL layout. Parameters 0 to 7 are shared by every chain type, and
 * from parameter 8 on each type writes its own fields. References to the sensor, sensor input,
 * function, operand chains and decimation source chain are stored as list index + 1, and the
 * matching 3_x_x_x load algorithm subtracts 1 to get them back. Parameters 6 and 7 are written as
 * the fixed value "r".
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    ///   Represent algorithm to chain list saving to ETAL.
    /// </summary>
    internal class CZGChainListSaveAlgorithm_3_x_x_x : CZGChainListSaveAlgorithm
    {
        #region Логика сохранения общих данных, общих для реального и различных рассчитываемых каналов

        protected override void SaveChainCommonData(IETALWriter saver, String componentName, String chainKey, CZGChain chain)
        {
            #region Сохраняем общие данные

            saver.WriteElementParameter(componentName, chainKey, 0, chain.Name);
            // The chain type is stored as its enum integer, so changing enum values changes what
            // existing files mean.
            saver.WriteElementParameter(componentName, chainKey, 1, (int)chain.ChainType);
            saver.WriteElementParameter(componentName, chainKey, 2, chain.IndicationCoeff);
            saver.WriteElementParameter(componentName, chainKey, 3, chain.Oscillography);
            saver.WriteElementParameter(componentName, chainKey, 4, chain.PhaseGroup);
            saver.WriteElementParameter(componentName, chainKey, 5, chain.Transformation);
            saver.WriteElementParameter(componentName, chainKey, 6, "r");
            saver.WriteElementParameter(componentName, chainKey, 7, "r");

            #endregion Сохраняем общие данные
        }

        #endregion Логика сохранения общих данных, общих для реального и различных рассчитываемых каналов

        #region Логика сохранения параметров специализированных общих данных

        protected override void SaveRealChain(IETALWriter saver, String componentName, String chainKey, CZGRealChain chain)
        {
            #region Сохраняем параметры реального канала

            saver.WriteElementParameter(componentName, chainKey, 8, chain.Nominal);
            // The sensor index + 1 goes to 9 and the input index + 1 to 10; the load uses them for
            // LZGConfig.SensorList[sensor - 1].GetInput(input - 1).
            saver.WriteElementParameter(componentName, chainKey, 9, chain.SensorInput.Sensor.Index + 1);
            saver.WriteElementParameter(componentName, chainKey, 10, chain.SensorInput.Index + 1);

            // The ADC block is also what the frequency group save uses to choose which of its two
            // slots holds a base channel.
            saver.WriteElementParameter(componentName, chainKey, 11, chain.ADCBlock);
            saver.WriteElementParameter(componentName, chainKey, 12, chain.PreciseADCChannel);
            saver.WriteElementParameter(componentName, chainKey, 13, chain.RoughADCChannel);

            #endregion Сохраняем параметры реального канала
        }

        protected override void SaveCalculatedChain(IETALWriter saver, String componentName, String chainKey, CZGCalculatedChain chain)
        {
            #region Сохраняем параметры рассчитываемого канала

            saver.WriteElementParameter(componentName, chainKey, 8, chain.Function.Index + 1);
            // The operand count is written to parameter 9, but the load takes the count from the
            // function definition; operand i goes to parameter 10 + i.
            saver.WriteElementParameter(componentName, chainKey, 9, chain.Function.OperandsCount);
            for (int i = 0; i < chain.Function.OperandsCount; i++)
                if (chain.Function.GetOperand(i).OperandType == ChainFunctionOperandType.Number)
                {
                    CZGChainFunctionOperand operand = chain.Function.GetOperand(i);
                    saver.WriteElementParameter(componentName, chainKey, 10 + i, (double)operand.Value);
                }
                else if (chain.Function.GetOperand(i).OperandType == ChainFunctionOperandType.Sample)
                {
                    CZGChainFunctionOperand operand = chain.Function.GetOperand(i);
                    // A null channel operand is saved as 0, which the load reads back as null.
                    saver.WriteElementParameter(componentName, chainKey, 10 + i, operand.Value == null ? 0 : ((CZGChain)operand.Value).Index + 1);
                }

            #endregion Сохраняем параметры рассчитываемого канала
        }

        protected override void SaveDecimationChain(IETALWriter saver, String componentName, String chainKey, CZGDecimationChain chain)
        {
            #region Сохраняем параметры квинтерного канала

            // The decimation source chain is written as index + 1 to parameter 8 and the
            // decimation count to parameter 9, in the same order the 3_x_x_x load reads them.
            saver.WriteElementParameter(componentName, chainKey, 8, chain.DecimationChain.Index + 1);
            saver.WriteElementParameter(componentName, chainKey, 9, chain.DecimationCount);

            #endregion Сохраняем параметры квинтерного канала
        }

        #endregion Логика сохранения параметров специализированных общих данных
    }
}
