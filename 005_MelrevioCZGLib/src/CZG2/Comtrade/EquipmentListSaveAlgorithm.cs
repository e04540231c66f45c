/*
 * Writes one equipment element as a flat, positional list of 32 parameters in its section, at
 * positions 0 to 31. Ru/En name pairs come first, then voltage class, equipment type as an
 * integer, dispatch-name pairs, four chain values, and the direct-voltage, frequency and Hdr
 * values. Anything that reads the section back must use the same positions.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Comtrade
{
	/// <summary>
	/// Алгоритм сохранения списка оборудования в СЗГ.
	/// </summary>
	internal class EquipmentListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<EquipmentList, Equipment>
	{
		/// <summary>
		/// Запись данных оборудования.
		/// </summary>
		protected override void SaveElementData(IETALElementWriter elementWriter, Equipment element)
		{
			IETALWriter writer = elementWriter.DocumentWriter;
			string componentName = elementWriter.SectionName;
			string elementKey = elementWriter.ElementKey;
			// p is advanced after every write, so inserting or reordering a line shifts the
			// position of every later parameter.
			int p = 0;

			// Positions 0 to 5 hold Name, DispatchName and ShortName, each with Ru first and En
			// second.
			writer.WriteElementParameter(componentName, elementKey, p++, element.Name_Param.Ru);
			writer.WriteElementParameter(componentName, elementKey, p++, element.Name_Param.En);
			writer.WriteElementParameter(componentName, elementKey, p++, element.DispatchName_Param.Ru);
			writer.WriteElementParameter(componentName, elementKey, p++, element.DispatchName_Param.En);
			writer.WriteElementParameter(componentName, elementKey, p++, element.ShortName_Param.Ru);
			writer.WriteElementParameter(componentName, elementKey, p++, element.ShortName_Param.En);
			writer.WriteElementParameter(componentName, elementKey, p++, element.VoltageClass);
			// The enum is stored as its Int32 value at position 7, so renumbering EquipmentType
			// members changes the meaning of saved files.
			writer.WriteElementParameter(componentName, elementKey, p++, (Int32)element.EquipmentType);
			// Positions 8 to 15 hold the dispatch names for three-phase current, zero current,
			// three-phase voltage and zero voltage, in that order, again Ru then En.
			writer.WriteElementParameter(componentName, elementKey, p++, element.ThreePhaseCurrentDispatchName_Param.Ru);
			writer.WriteElementParameter(componentName, elementKey, p++, element.ThreePhaseCurrentDispatchName_Param.En);
			writer.WriteElementParameter(componentName, elementKey, p++, element.ZeroCurrentDispatchName_Param.Ru);
			writer.WriteElementParameter(componentName, elementKey, p++, element.ZeroCurrentDispatchName_Param.En);
			writer.WriteElementParameter(componentName, elementKey, p++, element.ThreePhaseVoltageDispatchName_Param.Ru);
			writer.WriteElementParameter(componentName, elementKey, p++, element.ThreePhaseVoltageDispatchName_Param.En);
			writer.WriteElementParameter(componentName, elementKey, p++, element.ZeroVoltageDispatchName_Param.Ru);
			writer.WriteElementParameter(componentName, elementKey, p++, element.ZeroVoltageDispatchName_Param.En);
			// Positions 16 to 19 hold the four chain values, in the same current/voltage order as
			// the names above.
			writer.WriteElementParameter(componentName, elementKey, p++, element.ThreePhaseCurrentChain);
			writer.WriteElementParameter(componentName, elementKey, p++, element.ZeroCurrentChain);
			writer.WriteElementParameter(componentName, elementKey, p++, element.ThreePhaseVoltageChain);
			writer.WriteElementParameter(componentName, elementKey, p++, element.ZeroVoltageChain);
			writer.WriteElementParameter(componentName, elementKey, p++, element.DirectVoltageStart);
			writer.WriteElementParameter(componentName, elementKey, p++, element.DirectVoltageOperational);
			writer.WriteElementParameter(componentName, elementKey, p++, element.ThreePhaseFrequency);
			writer.WriteElementParameter(componentName, elementKey, p++, element.HdrCurrentChainApv);
			writer.WriteElementParameter(componentName, elementKey, p++, element.HdrZeroCurrentChainApv);
			writer.WriteElementParameter(componentName, elementKey, p++, element.HdrVoltageChainApv);
			writer.WriteElementParameter(componentName, elementKey, p++, element.HdrZeroVoltageChainApv);
			writer.WriteElementParameter(componentName, elementKey, p++, element.HdrSuccessfulOapv);
			writer.WriteElementParameter(componentName, elementKey, p++, element.HdrUnsuccessfulOapv);
			writer.WriteElementParameter(componentName, elementKey, p++, element.HdrSuccessfulTapv);
			writer.WriteElementParameter(componentName, elementKey, p++, element.HdrUnsuccessfulTapv);
			// The last write uses p without incrementing it, so the final parameter lands at 31.
			writer.WriteElementParameter(componentName, elementKey, p, element.HdrDurationOfNoCurrentPause);
		}
	}
}
