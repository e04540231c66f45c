using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм загрузки клиентских настроек версии 5.0.0.1
    /// </summary>
    class CzgClientLoadAlgorithm_5_0_0_1 : CzgClientLoadAlgorithm_4_5_0_7
    {
       protected override void LoadComponentData(IETALReader loader, string componentName, CZG.CZGClient client)
        {
            base.LoadComponentData(loader, componentName, client);

            // Для новых устройств напряжение загружается
            var owner = client.GetOwner<CzgConfig2>();
            // For any other client type, VoltageClass keeps whatever value it had.
            if (owner.Client.IsRAS || owner.Client.IsUPASK)
                client.VoltageClass = loader.ReadElementParameterAsInt(componentName, "ProtectedVoltageClass", 0);
        }
    }
}
