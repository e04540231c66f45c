namespace Melrevio.CZGLib.CZG2
{
    internal class CZGProjectSaveAlgorithm_4_4_0_1 : CZG.CZGProjectSaveAlgorithm
    {
        protected override void SaveComponentData(ETAL.IETALSectionWriter componentWriter, CZG.CZGProject czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);
            componentWriter.DocumentWriter.WriteElementParameter(componentWriter.SectionName, "FileNameFlexLog", 0, czgComponent.FlexLogicFileName);
        }
    }
}
