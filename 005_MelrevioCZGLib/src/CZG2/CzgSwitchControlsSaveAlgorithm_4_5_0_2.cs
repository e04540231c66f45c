using System;

using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Matrix;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSwitchControlsSaveAlgorithm_4_5_0_2 : CzgSwitchControlsSaveAlgorithm
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSwitchControls czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);

            var czgSwitchCount = czgComponent.Count;

            var documentWriter = componentWriter.DocumentWriter;
            var sectionName = componentWriter.SectionName;

            for (int sw = 0; sw < czgSwitchCount; sw++)
            {
                var elementIndex = sw << 2;
                for (var j = 0; j < 4; j++)
                {
                    // Each slot j is written from entry j as a one-based Imos index, or as 0 for
                    // anything that is not a CzgImos2; the loader turns 0 back into null.
                    documentWriter.WriteElementParameter(sectionName, "EnableOpenIdx", elementIndex + j, czgComponent[sw].EnableOpenIndexes[j] is CzgImos2 ? (czgComponent[sw].EnableOpenIndexes[j] as CzgImos2).Index + 1 : 0);
                    documentWriter.WriteElementParameter(sectionName, "EnableCloseIdx", elementIndex + j, czgComponent[sw].EnableCloseIndexes[j] is CzgImos2 ? (czgComponent[sw].EnableCloseIndexes[j] as CzgImos2).Index + 1 : 0);
                    documentWriter.WriteElementParameter(sectionName, "LocalIdx", elementIndex + j, czgComponent[sw].LocalControlIndexes[j] is CzgImos2 ? (czgComponent[sw].LocalControlIndexes[j] as CzgImos2).Index + 1 : 0);
                }
                documentWriter.WriteElementParameter(sectionName, "CtlModel", elementIndex, czgComponent[sw].CtlModel != null ? czgComponent[sw].CtlModel.Index : 0);
                (elementIndex + 1).UpTo(elementIndex + 3).Each(x => documentWriter.WriteElementParameter(sectionName, "CtlModel", x, String.Empty));
            }
        }
    }
}
