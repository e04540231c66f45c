namespace Melrevio.CZGLib.CZG2
{
    internal class CZGProjectLoadAlgorithm_4_5_0_8 : CZGProjectLoadAlgorithm_4_5_0_7
    {
        /// <summary>
        /// Adds the logic scheme file name after everything earlier formats load.
        /// </summary>
        protected override void LoadComponentData(ETAL.IETALReader czgLoader, string componentName, CZG.CZGProject component)
        {
            base.LoadComponentData(czgLoader, componentName, component);
            component.LogicSchemeFileName = czgLoader.ReadElementParameterAsString(componentName, "FileNameSchemeLog");
        }
    }
}
