using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
    internal class CZGUserLoadAlgorithm : CzgComponentLoadAlgorithmBase<CZGUser, CzgConfigBase>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CZGUser component)
        {
            CZGUser czgUser = component;
            //Закружка содержимого
            string sectionKey = "OwnerUser";
            string appname = czgLoader.ReadElementParameterAsString(componentName, sectionKey, 0, string.Empty);
            string appver = czgLoader.ReadElementParameterAsString(componentName, sectionKey, 1, string.Empty);
            string username = czgLoader.ReadElementParameterAsString(componentName, sectionKey, 2, string.Empty);

            czgUser.OwnerUser.AppName = appname;
            czgUser.OwnerUser.AppVersion = appver;
            czgUser.OwnerUser.UserName = username;

            if(component.Owner.CzgVersion >= "4.5.0.4")
            {
                string sectionName="OwnerConfig";
                czgUser.OwnerConfig.UserName = czgLoader.ReadElementParameterAsString(componentName, sectionName, 1, string.Empty);
            }
        }
    }
}
