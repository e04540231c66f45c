namespace Melrevio.CZGLib.CZG2.Versions
{
    using System;
    using System.Text;

    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.ETAL;

    internal class CzgVersionsSaveAlgorithm_4_5_0_9 : CzgVersionsSaveAlgorithm_4_5_0_5
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CZGVersionsList czgComponent)
        {
            // Null is rejected up front because CzgEncoding is read below.
            if (czgComponent == null)
                throw new ArgumentNullException("czgComponent");

            IETALWriter writer = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;
            writer.SetElementKeyAlignment(componentName, ETALParameterAlignment.Left);

            writer.NewComponentPart(componentName, "Encoding");
            writer.WriteElementParameter(componentName, "encoding", 0, czgComponent.CzgEncoding.WebName);

            base.SaveComponentData(componentWriter, czgComponent);
        }
    }
}
