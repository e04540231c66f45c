/*
 * Writes a DT entry as three element parameters: the type as its integer value, the delay value,
 * and a fixed third parameter.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Program
{
    // ДТ

    internal class CZGDTListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CZGDTList, CZGDT>
    {

        #region Overrides of CzgElementListComponentSaveAlgorithm<CZGDTList,CZGDT>

        protected override void SaveElementData(IETALElementWriter elementWriter, CZGDT element)
        {
            if (element == null) throw new ArgumentNullException("element");

            IETALWriter etalSaver = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName, elementKey = elementWriter.ElementKey;
            CZGDT czgDT = element;

            etalSaver.WriteElementParameter(sectionName, elementKey, 0, (int)czgDT.DTType);
            etalSaver.WriteElementParameter(sectionName, elementKey, 1, czgDT.DTValue);
            // The third parameter is always written as 0.0, and CZGDTListLoadAlgorithm does not
            // read it back.
            etalSaver.WriteElementParameter(sectionName, elementKey, 2, 0.0);
        }
        #endregion
    }
}
