/*
 * Writes the MMS client configuration into the ETAL document as table sections. The variable rows
 * go to "VariableTable", appended after any elements already in it; instance rows go to
 * "MmsClientInst" and report control block rows go to "MmsClientRcb". When the owner's
 * Is4511Not5000 flag is set, extra columns are written onto those same instance and RCB elements,
 * matched by position.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protocols.MMSClient
{
    class CzgMMSClientSaveAlgorithm : CzgComponentSaveAlgorithm<MMSClientSettings>
    {
        /// <summary>
        /// Name of the ETAL section that receives one element per variable row.
        /// </summary>
        protected const string VarTableName = "VariableTable";
        /// <summary>
        /// Parameter index of the element type column in each variable table element.
        /// </summary>
        protected const int ElementTypeParamIndex = 3;

        /// <summary>
        /// Each elementLine is indexed by position: [0] is the name, [1] is the data manager id,
        /// [2] is the address and [3] is the code address.
        /// </summary>
        protected override void SaveComponentData(IETALSectionWriter componentWriter, MMSClientSettings czgComponent)
        {
            // With no owner configuration or no MMS client model, nothing is written and the
            // sections are left as they are.
            if (czgComponent?.Owner == null || czgComponent.MMSClient == null) return;

            var writer = componentWriter.DocumentWriter;

            var elementTable = czgComponent.MMSClient.GetVarTable();
            // Numbering continues after the elements already in the section. For example, if it
            // holds 5 elements, the first new row gets id 6 and the rest follow.
            var elementId = writer.GetSectionElementsCount(VarTableName, "") + 1;
            foreach (var elementLine in elementTable)
            {
                // The first column is stored as a named resource under the ru, en and es language
                // keys, as well as a plain parameter below.
                writer.WriteElementNamedParameterToResource(VarTableName, elementId,
                    (int)CZGParameterIndexes.MmsClientVarTableId.Name, CzgLangsMask.Ru.ToString(), elementLine[0]);
                writer.WriteElementNamedParameterToResource(VarTableName, elementId,
                    (int)CZGParameterIndexes.MmsClientVarTableId.Library, CzgLangsMask.En.ToString(), elementLine[0]);
                writer.WriteElementNamedParameterToResource(VarTableName, elementId,
                    (int)CZGParameterIndexes.MmsClientVarTableId.Library, CzgLangsMask.Es.ToString(), elementLine[0]);


                writer.WriteElementParameter(VarTableName, elementId, (int)CZGParameterIndexes.MmsClientVarTableId.Name,
                    elementLine[0]);
                writer.WriteElementParameter(VarTableName, elementId,
                    (int)CZGParameterIndexes.MmsClientVarTableId.Library, elementLine[0]);
                writer.WriteElementParameter(VarTableName, elementId,
                    (int)CZGParameterIndexes.MmsClientVarTableId.DataManagerID, elementLine[1]);
                // Every variable row gets the same fixed type value; it does not depend on the
                // row's data.
                writer.WriteElementParameter(VarTableName, elementId, ElementTypeParamIndex, 4);
                writer.WriteElementParameter(VarTableName, elementId,
                    (int)CZGParameterIndexes.MmsClientVarTableId.Address, elementLine[2]);
                writer.WriteElementParameter(VarTableName, elementId,
                    (int)CZGParameterIndexes.MmsClientVarTableId.CodeAddress, elementLine[3]);
                elementId++;
            }

            var mmsClientInstSectionName = "MmsClientInst";
            var mmsClientInstTables = czgComponent.MMSClient.GetMmsClientInstTable();
            // Unlike the variable table, instance elements are numbered from 1, and each column's
            // position is used directly as its parameter index.
            var id = 1;
            foreach (var tableLine in mmsClientInstTables)
            {
                for (var i = 0; i < tableLine.Count; i++)
                    writer.WriteElementParameter(mmsClientInstSectionName, id, i, tableLine[i]);
                id++;
            }

            // The extra columns go onto instance elements 1, 2, …, in the order the selectors and
            // masks are returned. This relies on those lists lining up with the instance table row
            // by row.
            if (czgComponent.Owner.Is4511Not5000)
            {
                id = 1;
                foreach (var addressSelector in czgComponent.MMSClient.GetMmsAddressSelectors())
                {
                    for (var i = 0; i < addressSelector.Count; i++)
                        writer.WriteElementParameter(mmsClientInstSectionName, id, i + (int)CZGParameterIndexes.MMSClient.RCBAddressSelector, addressSelector[i]);
                    id++;
                }

                id = 1;
                foreach (var bitMask in czgComponent.MMSClient.GetMmsReportEnableBitMasks())
                {
                    writer.WriteElementParameter(mmsClientInstSectionName, id, (int)CZGParameterIndexes.MMSClient.ReportEnableBitMask, (int)bitMask);
                    id++;
                }
            }

            var mmsClientRcbSectionName = "MmsClientRcb";
            var mmsClientRcbTables = czgComponent.MMSClient.GetMmsClientRcbTable();
            // RCB elements also restart at 1, with each column's position used as its parameter
            // index.
            id = 1;
            foreach (var tableLine in mmsClientRcbTables)
            {
                for (var i = 0; i < tableLine.Count; i++)
                    writer.WriteElementParameter(mmsClientRcbSectionName, id, i, tableLine[i]);
                id++;
            }

            if (czgComponent.Owner.Is4511Not5000)
            {
                id = 1;
                foreach (var bufTime in czgComponent.MMSClient.GetMmsClientRcbBufTimes())
                {
                    // Buffer times are written as long values at the BufferTimeMs index of the RCB
                    // element in the same position.
                    writer.WriteElementParameter(mmsClientRcbSectionName, id, (int)CZGParameterIndexes.MmsClientRcb.BufferTimeMs, (long)bufTime);
                    id++;
                }
            }
        }
    }
}
