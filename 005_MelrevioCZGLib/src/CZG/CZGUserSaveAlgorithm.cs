using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
    internal class CZGUserSaveAlgorithm : CzgComponentSaveAlgorithm<CZGUser>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CZGUser czgComponent)
        {
            //Сохранение данных
            IETALWriter czgSaver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;
            var czgUser = czgComponent;

            czgSaver.SetElementKeyAlignment(czgComponent.ComponentName, ETALParameterAlignment.Left);

            czgSaver.NewComponentPart(componentName);
            string sectionKey = "OwnerUser";
            czgSaver.WriteElementParameter(componentName, sectionKey, 0, czgUser.OwnerUser.AppName);
            czgSaver.WriteElementParameter(componentName, sectionKey, 1, czgUser.OwnerUser.AppVersion);
            czgSaver.WriteElementParameter(componentName, sectionKey, 2, czgUser.OwnerUser.UserName);

            // The version gate is the same one the loader uses for OwnerConfig.
            if(czgUser.Owner.CzgVersion >= "4.5.0.4")
            {
                string sectionName="OwnerConfig";
                czgSaver.WriteElementParameter(componentName, sectionName, 0, czgUser.OwnerConfig.DeviceID);
                czgSaver.WriteElementParameter(componentName, sectionName, 1, czgUser.OwnerConfig.UserName);
            }
        }
    }
}
