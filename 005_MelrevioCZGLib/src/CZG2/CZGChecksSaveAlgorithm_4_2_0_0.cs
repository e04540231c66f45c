namespace Melrevio.CZGLib.CZG2
{
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.ETAL;

    internal class CZGChecksSaveAlgorithm_4_2_0_0 : CzgComponentSaveAlgorithm<CZGChecks>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CZGChecks czgComponent)
        {
            var documentWriter = componentWriter.DocumentWriter;
            var sectionName = componentWriter.SectionName;
            // The part is opened first, before the value is written under the same section and
            // "All" key.
            documentWriter.NewComponentPart(sectionName, "All");
            SaveChecksEnabled(documentWriter, sectionName, "All", czgComponent);
        }

        protected virtual void SaveChecksEnabled(
            IETALWriter czgSaver,
            string componentName,
            string elementKey,
            CZGChecks czgComponent)
        {
            czgSaver.WriteSection(componentName).WriteElement(elementKey).WriteParameter(0, czgComponent.ChecksEnabled);
        }
    }
}
