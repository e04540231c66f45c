namespace Melrevio.CZGLib.CZG2
{
    internal class CZGProjectSaveAlgorithm_4_5_0_7 : CZGProjectSaveAlgorithm_4_4_0_1
    {
        /// <summary>
        /// Position 0 of "EditHardLogic" holds the flag and position 1 the counter; the loader
        /// reads them at those same positions.
        /// </summary>
        protected override void SaveComponentData(ETAL.IETALSectionWriter componentWriter, CZG.CZGProject czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);
            var w = componentWriter.DocumentWriter;
            var sN = componentWriter.SectionName;
            w.WriteElementParameter(sN, "EditHardLogic", 0, czgComponent.EditHardLogic);
            w.WriteElementParameter(sN, "EditHardLogic", 1, czgComponent.EditHardLogicCounter);
            w.WriteElementParameter(sN, "FileNameModel61850", 0, czgComponent.Iec61850ModelFileName);
        }
    }
}
