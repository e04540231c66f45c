using System.Collections.Generic;
using System.Linq;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
	/// <summary>
	/// Отвечает за расчет адресов и определение принадлежности схемы к DSP32
	/// </summary>
	internal class LogicSchemeAddressesInitializer_4_4 : LogicSchemeAddressesInitializer_4_3
	{
		/// <summary>
		/// Задаем адреса энергонезависимым элементам флекса
		/// </summary>
		/// <param name="nonvolatileStateBufferWordIndexForChRom">Смещение буфера энергонезависимой памяти</param>
		/// <param name="chRoms"></param>
		/// <param name="tempFlexBufferWordIndex">Смещение временного буфера flex</param>
		/// <param name="ramConnectors"></param>
		/// <param name="nonvolatileRsTriggersByR"></param>
		/// <param name="settingsFlexBufferWordIndex">Смещение буфера настроек флекса</param>
		/// <param name="logicScheme"></param>
		/// <returns>Возвращает смещение в программном буфере flex</returns>
		protected override int InitFlexNonvolatileElementsAddresses(MainLogicScheme logicScheme,
			IEnumerable<BlockConnector> ramConnectors,
			int nonvolatileStateBufferWordIndexForChRom, 
			List<ChRom> chRoms, 
			List<NonvolatileRSTriggerByR> nonvolatileRsTriggersByR, 
			int settingsFlexBufferWordIndex, 
			int tempFlexBufferWordIndex)
		{
			// Flex temp-variable words are always numbered from 0: ChRoms first, then trigger
			// bits.
			int tempFlexVariableBufferWordIndex = 0;

			// инициализация ЧитатьИзПЗУ-ПАМ
			foreach (ChRom chRom in GetOrderdChRoms(chRoms).Where(elem => elem.IsFlex))
			{
				chRom.UstAddress = new WordAddress(LogicBufferType.SettingsFlexLogicBuffer, settingsFlexBufferWordIndex);
				// Each ChRom takes 7 consecutive settings words, e.g. a start of 10 gives two
				// ChRoms words 10 and 17.
				settingsFlexBufferWordIndex += 7;
				chRom.TempVariableAddress = new WordAddress(LogicBufferType.NonvolatileFlexElementsState, tempFlexVariableBufferWordIndex++);
				// One flex temp-buffer word per ChRom; the advanced index is what gets returned.
				chRom.TempVariable1Address = new WordAddress(LogicBufferType.TempFlexLogicBuffer, tempFlexBufferWordIndex++);
			}

			// ЭнергоНеЗависимыеR-S-триггерыRустановлЕн
			int bitOffset = 0;
			foreach (NonvolatileRSTriggerByR triggerByR in nonvolatileRsTriggersByR.Where(elem => elem.IsFlex))
			{
				// Triggers are packed one bit each, right after the ChRom temp-variable words:
				// word = ChRom count + bitOffset / DspBitNumber.
				SetBlockConnectorAddress(triggerByR.Outputs[0], LogicBufferType.NonvolatileFlexElementsState,
					bitOffset/DspBitNumber + tempFlexVariableBufferWordIndex, bitOffset%DspBitNumber);
				bitOffset++;
			}
			return tempFlexBufferWordIndex;
		}

		/// <summary>
		/// Задаем адреса энергонезависимым элементам основного программного буфера
		/// </summary>
		/// <param name="nonvolatileRsTriggersByR"></param>
		/// <param name="nonvolatileStateBufferBitIndex">Смещение в энергонезависимом буфере</param>
		/// <param name="chRoms"></param>
		/// <param name="settingsBufferWordIndex">Смещение в буфере настроек. 
		/// На входе - смещение используемое сейчас в буфере. 
		/// На выходе смещение следующее за буфером, описывающим состояния логических элементов </param>
		/// <param name="tempBufferWordIndex">Смещение во временном буфере. На входе - смещение используемое сейчас во временном буфере. 
		/// На выходе смещение следующее за временным буфером, описывающим состояния логических элементов</param>
		/// <returns>Возвращает смещение в программном буфере</returns>
		protected override int InitNonvolatileElementsAddresses(List<NonvolatileRSTriggerByR> nonvolatileRsTriggersByR,
			int nonvolatileStateBufferBitIndex, List<ChRom> chRoms, ref int settingsBufferWordIndex,
			ref int tempBufferWordIndex)
		{
			// The return value is the ChRom words plus the trigger bits rounded up to words, e.g.
			// 2 ChRoms and DspBitNumber + 1 triggers give 2 + 2 = 4; no triggers add nothing.
			int tempVariableBufferWordIndex = 0;

			// инициализация ЧитатьИзПЗУ-ПАМ
			foreach (ChRom chRom in GetOrderdChRoms(chRoms).Where(elem => !elem.IsFlex))
			{
				chRom.UstAddress = new WordAddress(LogicBufferType.UstLogicBuffer, settingsBufferWordIndex);
				// The settings and temp indexes are ref, so the caller carries on after 7 settings
				// words and 1 temp word per ChRom.
				settingsBufferWordIndex += 7;
				chRom.TempVariableAddress = new WordAddress(LogicBufferType.NonvolatileElementsState, tempVariableBufferWordIndex++);
				chRom.TempVariable1Address = new WordAddress(LogicBufferType.Temp, tempBufferWordIndex++);
			}

			// ЭнергоНеЗависимыеR-S-триггерыRустановлЕн
			int bitOffset = 0;
			foreach (NonvolatileRSTriggerByR triggerByR in nonvolatileRsTriggersByR.Where(elem => !elem.IsFlex))
			{
				SetBlockConnectorAddress(triggerByR.Outputs[0], LogicBufferType.NonvolatileElementsState,
					bitOffset/DspBitNumber + tempVariableBufferWordIndex, bitOffset%DspBitNumber);
				bitOffset++;
			}
			// Кол-во слов во временном буфере: ЧтениеИзПЗУ, Энергонезависимые R-S триггеры по входу установки состояния 1
			int tempVariableBufferWordsCount =
				tempVariableBufferWordIndex + (bitOffset > 0 ? (bitOffset - 1)/DspBitNumber + 1 : 0);
			// в секции энергонезависимости располагаются элементы ЧитатьИзПЗУ, энергонезависимые R-S-триггеры
			return tempVariableBufferWordsCount;
		}
	}
}
