using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Blocks
{
	internal class CzgBlocksLoadAlgorithm_4_5_1_0 : CzgBlocksLoadAlgorithm_4_5_0_9
	{
		protected override void LoadReceptBlockCircuit(IETALElementReader elementReader, CzgReceptBlockCircuit2 circuit)
		{
			base.LoadReceptBlockCircuit(elementReader, circuit);
			if (circuit.Owner.ProgrammedInputSupport)
			{
				//анализ шаблонов
				int index = elementReader.ParameterAsInt(26, 0);
				CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(circuit);
				// The stored index is 1-based and 0 means no template. With 3 programmable values,
				// index 3 picks element 2, while index 4 leaves SettingsTemplate unchanged.
				if (index > 0 && !(config.ProgrammableValues.Count < index))
				{
					circuit.SettingsTemplate = config.ProgrammableValues[index - 1];
				}
			}
		}

		protected override void LoadInputOutputBlockCircuit(IETALElementReader elementReader, CzgDigitalBlockCircuit circuit)
		{
			base.LoadInputOutputBlockCircuit(elementReader, circuit);
			if (circuit.Owner.ProgrammedInputSupport)
			{
				//анализ шаблонов
				int index = elementReader.ParameterAsInt(30, 0);
				// The same 1-based rule applies here, but the index is read from parameter 30
				// instead of 26.
				CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(circuit);
				if (index > 0 && !(config.ProgrammableValues.Count < index))
					circuit.SettingsTemplate = config.ProgrammableValues[index - 1];
			}
		}
	}
}
