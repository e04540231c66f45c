/*
 * Writes each physical value as one element with fixed parameter positions: the names, placeholder
 * "r" values, oscillography settings, unit, range and source indices. The base load algorithm
 * reads position 6 back as Oscillography.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.PhysicalValuesContainer
{
    class CzgPhysicalValueListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgPhysicalValueList, CzgPhysicalValue>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgPhysicalValue element)
        {
            var saver = elementWriter.DocumentWriter;
            var componentName = elementWriter.SectionName;
            var elemRecord_Name = elementWriter.ElementKey;
            
            var model = element.Value;
            // When an element has no wrapped value, none of its parameters are written.
            if (model == null) return;
            
            saver.WriteElementParameter(componentName, elemRecord_Name, 0, model.NameParam.Ru);
            saver.WriteElementParameter(componentName, elemRecord_Name, 1, model.NameParam.En);
            // Besides the two name columns, the name parameter is also written to the resource
            // under index 0.
            elementWriter.WriteNamedParameterToResource(0, model.NameParam);
            saver.WriteElementParameter(componentName, elemRecord_Name, 2, "r");
            saver.WriteElementParameter(componentName, elemRecord_Name, 3, "r");
            saver.WriteElementParameter(componentName, elemRecord_Name, 4, "r");
            saver.WriteElementParameter(componentName, elemRecord_Name, 5, "r");

            saver.WriteElementParameter(componentName, elemRecord_Name, 6, model.Oscillography);
            // Stored one above the enum's integer value, so a Unit of 0 is written as 1.
            saver.WriteElementParameter(componentName, elemRecord_Name, 7, (int)model.Unit.Unit + 1);
            saver.WriteElementParameter(componentName, elemRecord_Name, 8, model.MinOscVal);
            saver.WriteElementParameter(componentName, elemRecord_Name, 9, model.MaxOscVal);
            
            saver.WriteElementParameter(componentName, elemRecord_Name, 10, "r");
            saver.WriteElementParameter(componentName, elemRecord_Name, 11, "r");
            saver.WriteElementParameter(componentName, elemRecord_Name, 12, "r");
            saver.WriteElementParameter(componentName, elemRecord_Name, 13, "r");
            saver.WriteElementParameter(componentName, elemRecord_Name, 14, "r");

            // Casting through byte writes only the low eight bits of SourceType, as a number from
            // 0 to 255.
            saver.WriteElementParameter(componentName, elemRecord_Name, 15, (int)(byte) model.SourceType);
            saver.WriteElementParameter(componentName, elemRecord_Name, 16, model.Index1);
            saver.WriteElementParameter(componentName, elemRecord_Name, 17, model.Index2);
        }
    }
}
