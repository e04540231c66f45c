/*
 * Extends protect loading with oscillography flags. After the base load, each called function with
 * OscillographyEnabled reads its flag from the element "D" plus its one-based index, in the
 * protect's own section.
 */
using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protects
{
    class CzgProtectsListLoadAlgorithm_4_2_0_0 : CzgProtectsListLoadAlgorithm_4_1_1_0
    {
        #region Overrides of CzgProtectsListLoadAlgorithm_4_1_1_0

        protected override void LoadElementData(IETALElementReader elementReader, CzgProtect2 element)
        {
            base.LoadElementData(elementReader, element);

            IETALSectionReader reader = elementReader.DocumentReader.Section(GetProtectSectionName(element));
            foreach (var calledFunction in
                element.CalledFunctions.Where(item => item.OscillographyEnabled))
            {
                // For example, the function at index 2 reads element D3; functions without
                // OscillographyEnabled are not read and keep their current Oscillography value.
                LoadProtectCalledFunction(reader.Element("D" + (calledFunction.Index + 1)), calledFunction);
            }
        }

        #endregion

        protected virtual void LoadProtectCalledFunction(IETALElementReader elementReader, CzgProtectCalledFunction calledFunction)
        {
            // Reads parameter 0 as a bool, with false as the default.
            calledFunction.Oscillography = elementReader.ParameterAsBool(0, false);
        }
    }
}
