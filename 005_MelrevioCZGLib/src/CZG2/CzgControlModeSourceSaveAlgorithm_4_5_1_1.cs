/*
 * Extends the base control-mode saver by writing one "CtrlN" element per bay into a "Bays" part.
 * Each element holds the bay's names, description and lock type. It also holds three 1-based
 * positions: the lock object among objects of its type, the access point among all access points,
 * and the logical device within that access point. Each position is written as 0 when the object
 * is absent, so the loader's minus-one turns it into -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgControlModeSourceSaveAlgorithm_4_5_1_1 : CzgControlModeSourceSaveAlgorithm
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, ControlModeSource czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);

            IETALWriter documentWriter = componentWriter.DocumentWriter;
            string sectionName = componentWriter.SectionName;

            DevContainer devContainer = czgComponent.Owner.IEDContainer?.DevContainer;
            // The whole "Bays" part is written only when a device container exists and has
            // sub-elements.
            if ((devContainer?.SubElements.Any() ?? false))
            {
                documentWriter.NewComponentPart(sectionName, "Bays");

                // The access point list is built once here and reused for every bay's position
                // lookup.
                List<AP> allAp = devContainer.GetAllSubElements<AP>().ToList();
                for (int i = 0; i < czgComponent.CzgBays.Count; i++)
                {
                    string ctrlName = String.Concat("Ctrl", (i + 1));

                    CzgBay czgBay = czgComponent.CzgBays[i];
                    documentWriter.WriteElementParameter(sectionName, ctrlName, 0, czgBay.LdName);
                    documentWriter.WriteElementParameter(sectionName, ctrlName, 1, czgBay.LdInst);
                    documentWriter.WriteElementParameter(sectionName, ctrlName, 2, czgBay.Description);
                    documentWriter.WriteElementParameter(sectionName, ctrlName, 3, (int)czgBay.LockeyType);

                    if (czgBay.Lockey != null)
                    {
                        // The lock object's position is taken within the objects of the bay's lock
                        // type, plus 1. For example, the third such object is written as 3 and
                        // loads back as index 2.
                        var lockeys = devContainer.GetObjects(czgComponent.CzgBays[i].LockeyType, null, 0);
                        documentWriter.WriteElementParameter(sectionName, ctrlName, 4, lockeys.Index(czgBay.Lockey) + 1);
                    }
                    else
                    {
                        documentWriter.WriteElementParameter(sectionName, ctrlName, 4, 0);
                    }

                    if (czgBay.LogicalDevice != null)
                    {
                        // The logical device's own access point is looked up, and its position
                        // among all access points is written.
                        AP ap = czgBay.LogicalDevice.GetParent<AP>();
                        documentWriter.WriteElementParameter(sectionName, ctrlName, 5, allAp.IndexOf(ap) + 1);

                        // The device's position is counted within its own access point, not across
                        // the whole container.
                        var lds = ap.GetAllSubElements<LogicalDevice>().ToList();
                        documentWriter.WriteElementParameter(sectionName, ctrlName, 6, lds.IndexOf(czgBay.LogicalDevice) + 1);
                    }
                    else
                    {
                        documentWriter.WriteElementParameter(sectionName, ctrlName, 5, 0);
                        documentWriter.WriteElementParameter(sectionName, ctrlName, 6, 0);
                    }
                }
            }
        }
    }
}
