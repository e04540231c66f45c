namespace Melrevio.CZGLib.CZG2
{
    internal class CZGProjectLoadAlgorithm_4_5_0_7 : CZGProjectLoadAlgorithm_4_4_0_1
    {
        /// <summary>
        /// Reads the hard-logic edit flag and its counter from the same "EditHardLogic" element, at
        /// positions 0 and 1, plus the IEC 61850 model file name.
        /// </summary>
        protected override void LoadComponentData(ETAL.IETALReader czgLoader, string componentName, CZG.CZGProject component)
        {
            base.LoadComponentData(czgLoader, componentName, component);
            // The flag falls back to false when it is missing, and the counter shares the key, so
            // both positions must stay in step with the save side.
            component.EditHardLogic = czgLoader.ReadElementParameterAsBool(componentName, "EditHardLogic", 0, false);
            component.EditHardLogicCounter = czgLoader.ReadElementParameterAsInt(componentName, "EditHardLogic", 1);
            component.Iec61850ModelFileName = czgLoader.ReadElementParameterAsString(componentName, "FileNameModel61850");
        }
    }
}
