/*
 * After the base parameters are saved, a ProtectCalledFunctions part is added to the protect's
 * section. It holds one element per called function with oscillography enabled. Each element
 * writes its oscillography value as parameter 0.
 */
using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protects
{
	class CzgProtectsListSaveAlgorithm_4_2_0_0 : CzgProtectsListSaveAlgorithm_4_1_1_0
	{
		protected override void SaveProtectParameters(IETALWriter etalSaver, string componentName, CzgProtect2 protect)
		{
			base.SaveProtectParameters(etalSaver, componentName, protect);

			var componentWriter = etalSaver.WriteSection(componentName);
			etalSaver.NewComponentPart(componentName, "ProtectCalledFunctions");
			foreach (var calledFunction in protect.CalledFunctions.Where(item => item.OscillographyEnabled))
			{
				// Keys are 1-based, so Index 0 is written as D1. Disabled functions are skipped
				// and leave gaps in the numbering.
				SaveCalledFunction(componentWriter.WriteElement("D" + (calledFunction.Index + 1)),
					calledFunction);
			}
		}

		protected virtual void SaveCalledFunction(IETALElementWriter elementWriter, CzgProtectCalledFunction calledFunction)
		{
			elementWriter.WriteParameter(0, calledFunction.Oscillography);
		}
	}
}
