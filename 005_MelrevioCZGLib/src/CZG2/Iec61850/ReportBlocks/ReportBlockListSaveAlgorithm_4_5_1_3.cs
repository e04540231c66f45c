/*
 * For files at this format level, extends report-block saving. UsePreConfiguredClients is written
 * at Params position 10. The block's pre-configured clients go into a separate section of
 * component type IEC61850_RCB_clients. Each client becomes one element numbered Index + 1, with
 * address, mask, gateway and six text fields at positions 0 to 8.
 * ReportBlockListLoadAlgorithm_4_5_1_3 reads from those same positions.
 */
using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850.ReportBlocks
{
    internal class ReportBlockListSaveAlgorithm_4_5_1_3 : ReportBlockListSaveAlgorithm_4_5_0_6
    {
        protected override void SaveComponentDataSection(IETALSectionWriter componentWriter, ReportBlockList czgComponent, ReportBlock reportBlock)
        {
            base.SaveComponentDataSection(componentWriter, czgComponent, reportBlock);
            string sectionName = czgComponent.ComponentName + "_" + (reportBlock.Index + 1);
            componentWriter.DocumentWriter.SetComponentType(sectionName, czgComponent.ComponentName);
            IETALSectionWriter sectionWriter = componentWriter.DocumentWriter.WriteSection(sectionName);
            // The base call runs first, so parameters 8 and 9 are written before parameter 10.
            sectionWriter.WriteElement("Params").WriteParameter(10, reportBlock.UsePreConfiguredClients);
            SavePreConfiguredClientsSection(componentWriter, reportBlock);
        }

        protected virtual void SavePreConfiguredClientsSection(IETALSectionWriter componentWriter, ReportBlock reportBlock)
        {
            // A block with no clients writes no clients section at all.
            if (!reportBlock.PreConfiguredClients.Any()) return;
            // The name is the owner's component name, the one-based block number and "_clients".
            // The block at Index 0 gives ComponentName_1_clients.
            string preConfiguredClientsSectionName = reportBlock.Owner.ComponentName + "_" + (reportBlock.Index + 1) + "_clients";
            componentWriter.DocumentWriter.SetComponentType(preConfiguredClientsSectionName, "IEC61850_RCB_clients");
            IETALSectionWriter preConfiguredClientsSectionWriter = componentWriter.DocumentWriter.WriteSection(preConfiguredClientsSectionName);
            foreach (CzgPreConfiguredClient client in reportBlock.PreConfiguredClients) {
                // WriteElement is called once per parameter with the same element number, Index +
                // 1. The address values are written in their ToString form.
                preConfiguredClientsSectionWriter.WriteElement(client.Index + 1).WriteParameter(0, client.IpAddress.ToString());
                preConfiguredClientsSectionWriter.WriteElement(client.Index + 1).WriteParameter(1, client.Mask.ToString());
                preConfiguredClientsSectionWriter.WriteElement(client.Index + 1).WriteParameter(2, client.Gateway.ToString());
                preConfiguredClientsSectionWriter.WriteElement(client.Index + 1).WriteParameter(3, client.IedName);
                preConfiguredClientsSectionWriter.WriteElement(client.Index + 1).WriteParameter(4, client.ApRef);
                preConfiguredClientsSectionWriter.WriteElement(client.Index + 1).WriteParameter(5, client.Prefix);
                preConfiguredClientsSectionWriter.WriteElement(client.Index + 1).WriteParameter(6, client.LnClass);
                preConfiguredClientsSectionWriter.WriteElement(client.Index + 1).WriteParameter(7, client.LnInst);
                preConfiguredClientsSectionWriter.WriteElement(client.Index + 1).WriteParameter(8, client.Desc);
            }
        }
    }
}
