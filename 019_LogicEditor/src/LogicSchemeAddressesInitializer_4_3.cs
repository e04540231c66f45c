using System.Collections.Generic;
using System.Linq;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;

namespace LogicEditor
{
	/// <summary>
	/// Отвечает за расчет адресов и определение принадлежности схемы к DSP32
	/// </summary>
	internal class LogicSchemeAddressesInitializer_4_3 : LogicSchemeAddressesInitializer_4_1
	{
		/// <summary>
		/// Возвращает смещения в битах буфера настроек по которому расположены выходы хардовых ЛЭ
		/// </summary>
		/// <param name="logicScheme"></param>
		/// <param name="programLiningCount">Количество программных линий</param>
		/// <returns>Смещение в битах </returns>
		protected override int GetElementsOffsetInLogicSettingsBuffer(MainLogicScheme logicScheme, int programLiningCount)
		{
			// Rounds the program-lining count up to whole words: zero linings give 0, a count one
			// bit past a multiple of DspBitNumber takes one extra word. Hard element outputs start
			// right after those words.
			return programLiningCount/DspBitNumber + ((programLiningCount%DspBitNumber > 0) ? 1 : 0);
		}

		/// <summary>
		/// Возвращает смещения в битах временного буфера по которому расположены выходы хардовых ЛЭ
		/// </summary>
		/// <param name="logicScheme"></param>
		/// <param name="programLiningCount">Количество программных линий</param>
		/// <returns>Смещение в битах </returns>
		protected override int GetElementsOffsetInTempLogicBuffer(MainLogicScheme logicScheme, int programLiningCount)
		{
			// Same round-up as the settings buffer, so hard outputs start at the same word in both
			// buffers.
			return programLiningCount/DspBitNumber + ((programLiningCount%DspBitNumber > 0) ? 1 : 0);
		}

		/// <summary>
		/// Возвращает смещения в битах буфера настроек по которому расположены выходы хардовых ЛЭ
		/// </summary>
		/// <param name="programLiningCount">Количество программных линий</param>
		/// <returns>Смещение в битах </returns>
		protected override int GetElementsOffsetInFlexLogicSettingsBuffer(int programLiningCount)
		{
			// Flex buffers use the same round-up as the main buffers.
			return programLiningCount/DspBitNumber + ((programLiningCount%DspBitNumber > 0) ? 1 : 0);
		}

		/// <summary>
		/// Возвращает смещения в битах временного буфера по которому расположены выходы хардовых ЛЭ
		/// </summary>
		/// <param name="programLiningCount">Количество программных линий</param>
		/// <returns>Смещение в битах </returns>
		protected override int GetElementsOffsetInTempFlexLogicBuffer(int programLiningCount)
		{
			return programLiningCount/DspBitNumber + ((programLiningCount%DspBitNumber > 0) ? 1 : 0);
		}

		/// <summary>
		/// Возвращает смещения в битах временного буфера по которому расположены программные линии
		/// </summary>
		/// <returns>Смещение в битах </returns>
		protected override int GetProgramLiningsOffsetInTempLogicBuffer(MainLogicScheme logicScheme)
		{
			// In this version program linings start at the very beginning of the temp buffer.
			return 0;
		}

		/// <summary>
		/// Возвращает смещения в временном буфере по которому расположены внешние ключи
		/// </summary>
		/// <returns>Смещение в битах </returns>
		protected override int GetSwitchResourcesOffsetInTempLogicBuffer(MainLogicScheme logicScheme)
		{
			// Switch resources also start at the beginning of the temp buffer.
			return 0;
		}
		
		/// <summary>
		/// Задает адреса внешним ключам
		/// </summary>
		/// <param name="connector">Внешний ключ</param>
		/// <param name="receptionChain">Каскад приема</param>
		protected override void InitSwitchResourceConnectorAddress(BlockConnector connector, ReceptionChain receptionChain)
		{
			// Whole words of BitNumber are added to the reception chain's word and the remainder
			// is the bit, e.g. BitNumber = DspBitNumber + 3 gives word Word + 1, bit 3.
			SetBlockConnectorAddress(connector, LogicBufferType.BitSwitchResourceBuffer, receptionChain.Word + connector.BitNumber/DspBitNumber, connector.BitNumber%DspBitNumber);
		}

		/// <summary>
		/// Задает адреса флекс программным линиям
		/// </summary>
		/// <param name="programLinings">Флекс программные линии</param>
		protected override void InitFlexProgramLiningsAddresses(IEnumerable<ProgramLining> programLinings)
		{
			var list = programLinings as IList<ProgramLining>;
			IEnumerable<ProgramLining> flexProgramLinings = list ?? programLinings;
			int currentBitIndex = 0;
			// Only flex linings get a bit here, in LogicElementIndex order so positions don't
			// depend on input order; bits are packed from 0, DspBitNumber per word.
			foreach (ProgramLining pl in flexProgramLinings.Where(pl => pl.IsFlex).OrderBy(x => x.LogicElementIndex))
			{
				SetBlockConnectorAddress(pl.Outputs[0], LogicBufferType.TempFlexLogicBuffer, currentBitIndex / DspBitNumber, currentBitIndex % DspBitNumber);
				currentBitIndex++;
			}
		}

		/// <summary>
		/// In this version the temp buffer for hard elements is the bit buffer of temp signals.
		/// </summary>
		protected override LogicBufferType GetTempBuf()
		{
			return LogicBufferType.TempBitLogicBuffer;
		}

		protected override LogicBufferType GetTempBufFlex()
		{
			return LogicBufferType.TempBitFlexLogicBuffer;
		}

		protected override void CalculateFlexConnectorsTempAddressesFirstBit(MainLogicScheme logicScheme, List<BlockConnector> hardLogicElementsOutputs)
		{
			// The flex temp bit counter starts at zero here; the hard outputs passed in don't
			// shift it.
			_tempBufBitNumber = 0;
		}
	}
}
