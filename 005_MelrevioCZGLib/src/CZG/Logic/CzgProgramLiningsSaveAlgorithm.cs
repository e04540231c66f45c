/*
 * Writes program linings to an ETAL writer, one element at a time, with name, full name and flag
 * as parameters 0, 1 and 2. The matching loader reads parameters 1 and 2 back. It also sets the
 * column alignment for the component.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Logic
{
    internal class CzgProgramLiningsSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgProgramLiningList, CzgProgramLining>
    {
        #region Overrides of CzgElementListComponentSaveAlgorithm<CzgProgramLiningList,CzgProgramLining>

        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            base.AlignParameters(saver, componentName);

            // Base alignment is applied first, then the two text parameters (name and full name)
            // are switched to left alignment; parameter 2 keeps whatever the base set.
            saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 1, ETALParameterAlignment.Left);
        }

        protected override void SaveElementData(IETALElementWriter elementWriter, CzgProgramLining element)
        {
            IETALWriter etalSaver = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName, elementKey = elementWriter.ElementKey;
            CzgProgramLining czgProgramLining = element;

            // The writer's section name serves as the component name, and the same element key
            // addresses all three parameters.
            etalSaver.WriteElementParameter(sectionName, elementKey, 0, czgProgramLining.Name);
            etalSaver.WriteElementParameter(sectionName, elementKey, 1, czgProgramLining.FullName);
            etalSaver.WriteElementParameter(sectionName, elementKey, 2, czgProgramLining.Value);
        }
        #endregion
    }
}
