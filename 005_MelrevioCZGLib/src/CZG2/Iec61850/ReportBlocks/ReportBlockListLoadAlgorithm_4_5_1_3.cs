/*
 * For files at this format level, extends report-block loading with parameter 10 of Params
 * (UsePreConfiguredClients) and an optional clients section. The base call runs first, so
 * ReportBlockId from the previous level is already set. Each client element gives an address, mask
 * and gateway, which are parsed as IP addresses, plus six text fields.
 * ReportBlockListSaveAlgorithm_4_5_1_3 writes the same parameter positions.
 */
using System.Net;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850.ReportBlocks
{
    internal class ReportBlockListLoadAlgorithm_4_5_1_3 : ReportBlockListLoadAlgorithm_4_5_0_6
    {
        protected override void LoadComponentDataSection(IETALReader czgLoader, string componentName, ReportBlockList component, ReportBlock reportBlock, int reportBlockNumber)
        {
            base.LoadComponentDataSection(czgLoader, componentName, component, reportBlock, reportBlockNumber);
            string sectionName = componentName + "_" + reportBlockNumber;
            IETALSectionReader sectionReader = czgLoader.Section(sectionName);
            IETALElementReader paramsElementReader = sectionReader.Element("Params");
            // The section name is componentName plus "_" plus reportBlockNumber, the same pattern
            // as the base levels.
            reportBlock.UsePreConfiguredClients = paramsElementReader.ParameterAsBool(10);
            LoadPreConfiguredClientsSection(czgLoader, reportBlock, reportBlockNumber);
        }

        protected virtual void LoadPreConfiguredClientsSection(IETALReader czgLoader, ReportBlock reportBlock,
            int reportBlockNumber)
        {
            // The clients section name uses the fixed prefix IEC61850_RCB_ and the block number.
            string preConfiguredClientsSectionName = "IEC61850_RCB_" + reportBlockNumber + "_clients";
            // A missing section is not an error. The block simply gets no clients from this
            // method.
            if (!czgLoader.SectionExists(preConfiguredClientsSectionName)) return;
            IETALSectionReader preConfiguredClientsSectionReader = czgLoader.Section(preConfiguredClientsSectionName);
            // Elements are numbered from 1, and the loop includes GetElementsCount.
            for (int i = 1; i <= preConfiguredClientsSectionReader.GetElementsCount(); i++)
            {
                var clientElementReader = preConfiguredClientsSectionReader.Element(i);
                var client = new CzgPreConfiguredClient();
                string ipAddreessString = clientElementReader.ParameterAsString(0);
                IPAddress ipAddressReal;
                // A string that IPAddress.TryParse rejects leaves IpAddress unassigned by this
                // method. The same holds for Mask and Gateway below.
                if (IPAddress.TryParse(ipAddreessString, out ipAddressReal)) client.IpAddress = ipAddressReal;
                string maskString = clientElementReader.ParameterAsString(1);
                IPAddress maskReal;
                if (IPAddress.TryParse(maskString, out maskReal)) client.Mask = maskReal;
                string gatewayString = clientElementReader.ParameterAsString(2);
                IPAddress gatewayReal;
                if (IPAddress.TryParse(gatewayString, out gatewayReal)) client.Gateway = gatewayReal;
                // Positions 3 to 8 are copied as strings without any checks.
                client.IedName = clientElementReader.ParameterAsString(3);
                client.ApRef = clientElementReader.ParameterAsString(4);
                client.Prefix = clientElementReader.ParameterAsString(5);
                client.LnClass = clientElementReader.ParameterAsString(6);
                client.LnInst = clientElementReader.ParameterAsString(7);
                client.Desc = clientElementReader.ParameterAsString(8);
                reportBlock.PreConfiguredClients.AddClient(client);
            }
        }
    }
}
