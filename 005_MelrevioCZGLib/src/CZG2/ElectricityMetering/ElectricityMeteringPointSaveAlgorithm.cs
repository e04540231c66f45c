/*
 * Writes each electricity metering point as five numbered parameters: Russian name, English name,
 * protect Index, integration time and tariff accounting flag. The Spanish name is not written; on
 * load it receives the English text.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.ElectricityMetering
{
    class ElectricityMeteringPointSaveAlgorithm : CzgElementListComponentSaveAlgorithm<ElectricityMeteringPointList, ElectricityMeteringPoint>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, ElectricityMeteringPoint element)
        {
            elementWriter
                    .WriteParameter(0, element.Name_Param.Ru)
                    .WriteParameter(1, element.Name_Param.En)
                    .WriteParameter(2, element.Protect.Index)
                    .WriteParameter(3, element.IntegrationTime)
                    .WriteParameter(4, element.TariffAccounting);
        }
    }
}
