namespace Melrevio.CZGLib.CZG2
{
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.ETAL;

    /// <summary>
    /// Adds the cubicle name as a Russian/English pair after the base fields are loaded.
    /// </summary>
    internal class CzgClientLoadAlgorithm_4_5_0_7 : CzgClientLoadAlgorithm_4_5_0_3
    {
        protected override void LoadComponentData(IETALReader loader, string componentName, CZGClient client)
        {
            base.LoadComponentData(loader, componentName, client);
            client.CubicleName_Param.Ru = loader.ReadElementParameterAsString(componentName, "CubicleName", 0, string.Empty);
            client.CubicleName_Param.En = loader.ReadElementParameterAsString(componentName, "CubicleName", 1, string.Empty);
        }
    }
}
