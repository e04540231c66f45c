using System;

using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSwitchControlsSaveAlgorithm_4_5_0_3 : CzgSwitchControlsSaveAlgorithm_4_5_0_2
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSwitchControls czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);

            var documentWriter = componentWriter.DocumentWriter;
            var sectionName = componentWriter.SectionName;

            // Uses the same version test as the loader, so the key is written exactly when it will
            // be read: one-based at element 0, or 0 for none.
            if (czgComponent.Owner.CzgVersion < "4.5.0.7") documentWriter.WriteElementParameter(sectionName, "MnemoLocalImos", 0, czgComponent.LocalControlImos is CzgImos2 ? (czgComponent.LocalControlImos as CzgImos2).Index + 1 : 0);

            var czgSwitchCount = czgComponent.Count;
            for (int i = 0; i < czgSwitchCount; i++)
            {
                // The subtype's integer value goes into the first slot; the other three slots of
                // this key are not written here.
                documentWriter.WriteElementParameter(sectionName, "SubType", i << 2, (Int32)czgComponent[i].SubType);
            }
        }
    }
}
