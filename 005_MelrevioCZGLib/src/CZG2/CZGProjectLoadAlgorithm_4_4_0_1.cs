/*
 * Extends the base project loader by reading the FlexLogic file name from the "FileNameFlexLog"
 * entry after all base fields are loaded.
 */
namespace Melrevio.CZGLib.CZG2
{
    internal class CZGProjectLoadAlgorithm_4_4_0_1 : CZG.CZGProjectLoadAlgorithm
    {
        protected override void LoadComponentData(ETAL.IETALReader czgLoader, string componentName, CZG.CZGProject component)
        {
            base.LoadComponentData(czgLoader, componentName, component);
            component.FlexLogicFileName = czgLoader.ReadElementParameterAsString(componentName, "FileNameFlexLog");
        }
    }
}
