namespace Melrevio.CZGLib.CZG2
{
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.ETAL;

    /// <summary>
    /// Adds the hardware revision as a Russian/English pair after the base fields are loaded.
    /// </summary>
    internal class CzgClientLoadAlgorithm_4_5_0_3 : CzgClientLoadAlgorithm_4_4_0_2
    {
        protected override void LoadComponentData(IETALReader loader, string componentName, CZGClient client)
        {
            base.LoadComponentData(loader, componentName, client);

            client.HwRev_Param.Ru = loader.ReadElementParameterAsString(componentName, "HwRev", 0, string.Empty);
            client.HwRev_Param.En = loader.ReadElementParameterAsString(componentName, "HwRev", 1, string.Empty);
        }
    }
}
