/*
 * Builds the electronic key list while a config loads: it makes one key per circuit of the virtual
 * input blocks named "VInput_OpKeys". Each key's names, state and descriptions are then filled
 * from element parameters 0 to 6. The block list has to finish loading before creation runs,
 * because the circuits come from it.
 */
using System.Linq;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG;
using System;

namespace Melrevio.CZGLib.CZG2.ElectronicKeys
{
    internal class CzgElectronicKeyListLoadAlgorithm:
        CzgElementListComponentLoadAlgorithm2<ElectronicKeyList, ElectronicKey>
    {
        protected override void CreateElements(IETALSectionReader componentReader, ElectronicKeyList component)
        {
            CzgIndicationBlock indicationBlock = component.Owner.BlockList.IndicationBlock;
            // Without an indication block no keys are created and the list stays empty.
            if (indicationBlock == null) return;

	        // Keys are created only when the indication block's operational key value is nonzero.
	        if (indicationBlock.LzgBlock.OperationalKey != 0)
	        {
		        CzgReceptBlockCircuit2[] receptBlockCircuits = component.Owner.BlockList.OfType<CzgVirtualInputsBlock>()
			        .Where(x => x.LzgName.Equals("VInput_OpKeys"))
			        .SelectMany(block => block.Circuits)
			        .ToArray();

		        // The loop runs to the smaller of the stored elements and the available circuits.
		        // For example, 10 stored elements with 8 circuits give 8 keys, and key i is bound
		        // to circuit i in block order.
		        for (int i = 0; i < Math.Min(componentReader.GetElementsCount(), receptBlockCircuits.Length); i++)
			        component.Add(new ElectronicKey(receptBlockCircuits[i]));
	        }
        }
        protected override void LoadElementData(IETALElementReader elementReader, ElectronicKey element)
        {
	        // The indexes match the save algorithm: 0/1 name Ru/En, 2 state, 3/4 passive
	        // description, 5/6 active description. Missing parameters default to empty or false.
	        element.EKeyName_param.Ru = elementReader.ParameterAsString(0, string.Empty);
			element.EKeyName_param.En = elementReader.ParameterAsString(1, string.Empty);
	        element.State = elementReader.ParameterAsBool(2, false);
			element.DescPassive_Param.Ru = elementReader.ParameterAsString(3, string.Empty);
			element.DescPassive_Param.En = elementReader.ParameterAsString(4, string.Empty);
			element.DescActive_Param.Ru = elementReader.ParameterAsString(5, string.Empty);
			element.DescActive_Param.En = elementReader.ParameterAsString(6, string.Empty);
        }
        protected override void DefineComponentsRequiredForCreate(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
	        base.DefineComponentsRequiredForCreate(czgConfig, required);

            // CreateElements reads the indication and virtual input blocks, so the block list must
            // already be in the Loaded state.
            required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.Loaded);
        }
    }
}
