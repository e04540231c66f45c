using System.Linq;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.ETAL;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2.Protocols.MMSClient
{
    /// <summary>
    /// Перегрузка для ЦЗГ 4.5.1.3 - включение переменной в квитирование входного сигнала.
    /// </summary>
    internal class CzgMMSClientSaveAlgorithm_4_5_1_3 : CzgMMSClientSaveAlgorithm_4_5_1_1
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, MMSClientSettings czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);
            CzgConfig2 czgConfig;
            if (!OwnerHelper.TryGetOwner<CzgConfig2>(czgComponent, out czgConfig) || czgComponent.MMSClient == null)
                return;

            var localWriter = componentWriter.DocumentWriter;
            // The FCDA list is taken from the config's MmsClientSettings, not from the component
            // passed in.
            var usedFcdaList = czgConfig.MmsClientSettings.MMSClient.GetUsedMMSFcda();
            int localFGRow = localWriter.GetSectionFirstElementIndex(VarTableName,
                (int) VariableElementTypes.MmsClientType, ((int) VariableElementTypes.MmsClientType).ToString("D"), "");
            foreach (var fcda in usedFcdaList)
            {
                var signalItem = czgConfig.SettlementCycle.SettlementCycleSignals.OfType<ReceivingSettlementCycleSignal>()
                                          .FirstOrDefault(
                                          x => x.SourceReceivingSignal is MMSFcdaWrapper && ((MMSFcdaWrapper) x.SourceReceivingSignal).Fcda == fcda);
                // Writes 0 when no receiving settlement cycle signal wraps this FCDA.
                localWriter.WriteElementParameter(VarTableName, localFGRow, 7, signalItem?.IndexOfType ?? 0);
                // Column 8 is left untouched for an FCDA that is not directly under an MMS_DS, but
                // the row still advances.
                if (fcda.Parent is MMS_DS mmsDs)
                {
                    localWriter.WriteElementParameter(VarTableName, localFGRow, 8, mmsDs.GetIndexSelectReport());
                }
                localFGRow++;
            }
        }
    }
}
