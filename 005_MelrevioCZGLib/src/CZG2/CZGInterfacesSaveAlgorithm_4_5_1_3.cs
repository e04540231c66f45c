/*
 * Writes one interface's settings without calling the base save: parameters 0 to 7 hold the
 * combined enable state, the sync flag, a fixed "r" marker, the protocol index and four service
 * flags, and the name is stored as the short description.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using System.Globalization;
using Melrevio.CZGLib.CZGConceptModel;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2
{
	internal class CzgInterfacesSaveAlgorithm_4_5_1_3 : CzgInterfacesSaveAlgorithm_4_5_1_2
	{
		protected override void SaveInterface(IETALElementWriter elementWriter, CZGInterface interf)
		{
			CzgConfig2 czgConf = OwnerHelper.GetOwner<CzgConfig2>(interf);

			//если это интерфейс Узкополосного Терминала, и в конфигурации отсутствует блок МЖПЛ - данные не сохраняем
			if (interf.IsOnlyWaveFaultBlock && czgConf.BlockList.WaveFaultBlock == null) return;

			IETALWriter writer = elementWriter.DocumentWriter;
			String sectionName = elementWriter.SectionName;
			// Interfaces that belong only to the wave fault block are keyed by their LZG interface
			// index plus one, formatted in the current culture (e.g. index 2 gives key "3"); other
			// interfaces keep the writer's key.
			String elementKey = interf.IsOnlyWaveFaultBlock ?
				(interf.LzgInterface.Index + 1).ToString(CultureInfo.CurrentCulture) :
				              elementWriter.ElementKey;

			// Such an interface is switched off on the object itself unless the configuration's
			// sync interface is also wave-fault-only; parameter 0 then saves false, because it
			// requires both Enable and TurnEnable.
			if (interf.IsOnlyWaveFaultBlock && czgConf.InterfaceList.SyncInterface?.IsOnlyWaveFaultBlock != true) interf.TurnEnable = false;

			writer.WriteElementParameter(sectionName, elementKey, 0, interf.Enable && interf.TurnEnable);
			writer.WriteElementParameter(sectionName, elementKey, 1, interf.SyncEnable);						
			writer.WriteElementParameter(sectionName, elementKey, 2, "r");
			writer.SetElementShortDescription(sectionName, elementKey, interf.Name);
			elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName, elementKey, 3, interf.SerialProtocolIndex);

			// Сохранения настроек сервисов
			elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName, elementKey, 4, interf.SWConfServiceEnabled);
			elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName, elementKey, 5, interf.EditParamsServiceEnabled);
			elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName, elementKey, 6, interf.ISTestingServiceEnabled);
			elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName, elementKey, 7, interf.IsDynamicEnabled);
		}
	}
}
