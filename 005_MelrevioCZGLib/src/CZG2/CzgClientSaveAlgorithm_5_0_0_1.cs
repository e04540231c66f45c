using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZGConceptModel;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм сохранения клиентских настроек версии 5.0.0.1
    /// </summary>
    class CzgClientSaveAlgorithm_5_0_0_1 : CzgClientSaveAlgorithm_4_5_0_7
    {
        protected override void SaveClientData(IETALWriter etalSaver, string componentName,
            CZGClient client)
        {
            base.SaveClientData(etalSaver, componentName, client);

            // Сохранение данных, добавленных в версии 5.0.0.1
            var owner = client.GetOwner<CzgConfig2>();
            if (owner.Client.IsRAS || owner.Client.IsUPASK)
            {
                // The component part must exist before the element parameter is written into it.
                etalSaver.NewComponentPart(componentName, "ProtectedVoltageClass");
                etalSaver.WriteElementParameter(componentName, "ProtectedVoltageClass", 0, client.VoltageClass);
            }
        }
    }
}
