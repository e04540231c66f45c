/*
 * Appends one VariableTable row for each IEC 61850 attribute queued on a CalculatedMeasuringList,
 * then empties that queue, so saving the same list a second time writes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.ETAL;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2.Protocols.CalcMeasVarTable
{
    internal class CalcMeasVarTableSaveAlgorithm: CzgComponentSaveAlgorithm<CalculatedMeasuringList>
    {
        protected const string VarTableName = "VariableTable";

        protected override void SaveComponentData(IETALSectionWriter componentWriter, CalculatedMeasuringList czgComponent)
        {
            if (czgComponent == null || !czgComponent.Iec61850UsedAttributes.Any())
                return;

            // The queue is copied and then cleared before any row is written. Attributes without a
            // Server or LogicalDevice ancestor are therefore dropped from it as well.
            czgComponent.CanUseAttributesList = false;
            //Добавляем строки в таблцу
            List<Attribute61850> iec61850Attribs = czgComponent.Iec61850UsedAttributes.ToList();
            czgComponent.Iec61850UsedAttributes.Clear();
            IETALWriter localWriter = componentWriter.DocumentWriter;
            // New rows start after the rows already in the section: with 4 rows present, the first
            // row written is 5.
            int row = localWriter.GetSectionElementsCount(VarTableName, "") + 1;
            foreach (Attribute61850 iec61850Attrib in iec61850Attribs)
            {
                Server serverIec = iec61850Attrib.GetParent<Server>();
                LogicalDevice iedIec = iec61850Attrib.GetParent<LogicalDevice>();
                // A skipped attribute does not advance row, so the written rows stay contiguous.
                if (serverIec == null || iedIec == null)
                    continue; //уходим дальше

                localWriter.WriteElementParameter(VarTableName, row, 2, 0);
                localWriter.WriteElementParameter(VarTableName, row, 3, 5);

                //Определяем индекс устройства на сервере
                int serverInd = serverIec.GetAllSubElements<LogicalDevice>().ToList().IndexOf(iedIec);

                localWriter.WriteElementParameter(VarTableName, row, 4,
                    serverInd);
                // Writes the FC path relative to the device. If the device path has 7 characters,
                // the text from index 8 on is kept, which drops the prefix and the one character
                // after it.
                localWriter.WriteElementParameter(VarTableName, row, 5,
                    iec61850Attrib.GetPathUseFC().Substring(iedIec.Path.Length + 1));
                ++row;
            }
        }
    }
}
