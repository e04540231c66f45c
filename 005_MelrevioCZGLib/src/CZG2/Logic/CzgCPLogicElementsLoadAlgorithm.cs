/*
 * Loads the CpLogicLE section, where one logic element may span several records read from position
 * 1 onward. CreateElements makes one element for each run of consecutive records that share the
 * index in parameter 1, skipping records whose parameter 12 is nonzero. LoadElementData then finds
 * each element's records through _indexMap, which groups them by the same rules. The two passes
 * must stay in step, or an element receives another element's records.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Logic
{
    internal class CzgCPLogicElementsLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CzgCPLogicElementsList, CzgLogicElement2>
    {
        protected override void CreateElements(IETALSectionReader componentReader, CzgCPLogicElementsList component)
        {
            // Record 0 is not an element record, so the count excludes it and reading starts at
            // Element(1).
            var elementCount = componentReader.GetElementsCount() - 1;
            int lastInd = -1;
            for (int i = 0; i < elementCount; i++)
            {
                var elementReader = componentReader.Element(i + 1);
                int plek_number = elementReader.ParameterAsInt(0);
                bool isAnalog = elementReader.ParameterAsInt(12, 0) != 0;
                int index = elementReader.ParameterAsInt(1);

                // Only consecutive repeats merge, so indexes 0,0,1,0 give three elements; lastInd
                // is not updated for skipped analog records, so an analog record between two with
                // the same index does not split them.
                if ((index == lastInd) || isAnalog)
                {
                    continue;
                }
                lastInd = index;

                // Parameter 0 holds the element type code; an unknown code throws an out-of-range
                // load exception for that parameter.
                var logicElement = CzgLogicElementsList2.CreateLogicElementByCode(plek_number);
                if (logicElement == null)
                {
                    throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 0,
                                                                "Unrecognized logic element type.");
                }
                component.Add(logicElement);
            }
        }
        protected override void LoadElementData(IETALElementReader elementReader, CzgLogicElement2 element)
        {
            // Records come from the section named by the owning list's ComponentName, not from
            // elementReader's own record.
            var reader = elementReader.DocumentReader.Section(element.Owner.ComponentName);
            var elCount = reader.GetElementsCount() - 1;
            // The map from element position to record positions is built once and reused for later
            // elements; records are grouped and analog records skipped as in CreateElements.
            if (_indexMap == null)
            {
                _indexMap = new Dictionary<int, List<int>>();
                int pos = 0;
                int last = -1;
                for (int i = 1; i <= elCount; i++)
                {
                    var el = reader.Element(i);
                    if (el.ParameterAsInt(12, 0) != 0)
                        continue;
                    int index = el.ParameterAsInt(1, -1);
                    // Example: records 1 and 2 with index 0, record 3 analog and record 4 with
                    // index 1 give the map {1: [1, 2], 2: [4]}.
                    if (index != last)
                    {
                        pos++;
                        last = index;
                    }
                    if (!_indexMap.ContainsKey(pos))
                        _indexMap.Add(pos, new List<int>());
                    var l = _indexMap[pos];
                    l.Add(i);
                }
            }
            int valInd = 0;
            // Map keys count elements from 1 and element indexes from 0, so element 2 looks for key 3;
            // with no records nothing is loaded.
            if (!_indexMap.ContainsKey(element.Index + 1))
                return;
            // Each record of the group is applied in turn, so name, description, belonging,
            // changeability and limits come from the last record, while each record fills the next
            // setting parameter in order.
            foreach (var elInd in _indexMap[element.Index + 1])
            {
                var el = reader.Element(elInd);
                element.Name = el.ParameterAsString(4);
                element.Descriprion_Param.Ru = el.ParameterAsString(5);
                element.Descriprion_Param.En = el.ParameterAsString(6);
                element.Belonging = (Belonging)el.ParameterAsInt(7);
                // Any nonzero value, negative included, makes the setting changeable.
                element.SettingChangeable = Math.Abs(el.ParameterAsInt(8)) > 0;
                var key = el.ParameterAsString(9);
                SettingGroupsKeyHelper.GetValueFromKey(element.SettingValue_Params[valInd++], key);
                element.MinSettingValue = el.ParameterAsDouble(10);
                element.MaxSettingValue = el.ParameterAsDouble(11);
            }
            
        }
        /// <summary>
        /// Stays null until the first LoadElementData call builds it.
        /// </summary>
        private Dictionary<int, List<int>> _indexMap = null;
    }
}
