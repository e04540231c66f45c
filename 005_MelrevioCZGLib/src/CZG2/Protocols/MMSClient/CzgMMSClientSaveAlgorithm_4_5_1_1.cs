/*
 * Extends the MMS client save. After the base rows are written, it fills column 6 of the client's
 * VariableTable rows with each in-calc FCDA signal's position among slow logic inputs of the same
 * signal type.
 */
using System.Linq;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protocols.MMSClient
{
    /// <summary>
    /// Перегрузка для ЦЗГ 4.5.1.1 - включение переменной в мэтчинг входного сигнала.
    /// </summary>
    internal class CzgMMSClientSaveAlgorithm_4_5_1_1 : CzgMMSClientSaveAlgorithm
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, MMSClientSettings czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);
            CzgConfig2 czgConfig;
            if (!OwnerHelper.TryGetOwner<CzgConfig2>(czgComponent, out czgConfig) || czgComponent.MMSClient == null)
                return;

            IETALWriter localWriter = componentWriter.DocumentWriter;
            // Rows are matched to signals purely by order. The first MMS client row gets the first
            // qualifying IMOS entry, and the row index advances once per entry whether or not an
            // input is found.
            int localFGRow = localWriter.GetSectionFirstElementIndex(VarTableName,
                (int)VariableElementTypes.MmsClientType, ((int)VariableElementTypes.MmsClientType).ToString("D"), "");

            foreach (var fcda in czgConfig.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgMmsFcdaSignal czgFcdaSignal && czgFcdaSignal.InCalc))
            {
                CzgSlowLogicInputItem input = czgConfig.SlowLogicInputs.FirstOrDefault(x => x.Imos == fcda);
                if (input == null)
                {
                    localWriter.WriteElementParameter(VarTableName, localFGRow++,
                        6, 0);
                }
                else
                {
                    // The position is 1-based within inputs of the same SignalType, and 0 is
                    // written when no input uses the IMOS. For example, with inputs A(type 1),
                    // B(type 2) and C(type 1), C gets 2.
                    int signalPosition = czgConfig.SlowLogicInputs.Where(x => x.SignalType == input.SignalType).ToList()
                                                  .IndexOf(input) + 1;

                    localWriter.WriteElementParameter(VarTableName, localFGRow++,
                        6, signalPosition);
                }
            }
        }
    }
}
