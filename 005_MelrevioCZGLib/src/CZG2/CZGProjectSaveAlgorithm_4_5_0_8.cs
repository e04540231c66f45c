namespace Melrevio.CZGLib.CZG2
{
    internal class CZGProjectSaveAlgorithm_4_5_0_8 : CZGProjectSaveAlgorithm_4_5_0_7
    {
        protected override void SaveComponentData(ETAL.IETALSectionWriter componentWriter, CZG.CZGProject czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);

            componentWriter.DocumentWriter.WriteElementParameter(componentWriter.SectionName, "FileNameSchemeLog", 0, czgComponent.LogicSchemeFileName);            
        }
    }
}
