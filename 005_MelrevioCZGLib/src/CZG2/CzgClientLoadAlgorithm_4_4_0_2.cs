namespace Melrevio.CZGLib.CZG2
{
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.ETAL;

    /// <summary>
    /// Adds the generated and setting configuration versions, stored as parameters 1 and 2 of
    /// "VerConf". Both default to 0.
    /// </summary>
    internal class CzgClientLoadAlgorithm_4_4_0_2 : CzgClientLoadAlgorithm_4_3_0_0
    {
        protected override void LoadComponentData(IETALReader loader, string componentName, CZGClient client)
        {
            base.LoadComponentData(loader, componentName, client);
            client.VerConfGenerated = loader.ReadElementParameterAsInt("Client", "VerConf", 1, 0);
            client.VerConfSetting = loader.ReadElementParameterAsInt("Client", "VerConf", 2, 0);
        }
    }
}
