/*
 * Loads digital processing unit blocks and the signal lists that the whole unit list shares. Load
 * first runs the base loading of the section. It then reads three groups of signals from other
 * sections of the same document: service states, receive/transmit commands and HF commands. Each
 * signal list is cleared before it is refilled, so calling Load again replaces the signals instead
 * of appending to them. Receive and transmit commands take their addresses from two fixed, ordered
 * address lists. HF commands are read from a table built into the code, not from the loaded
 * document.
 */
using System.Collections.Generic;
using System.Globalization;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.DigitalProcessUnit;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.LZG2.Blocks
{
	/// <summary>
	/// Модуль цифрового процессора
	/// </summary>
	[System.Serializable]
	public class LzgDigitalProcessBlock : LzgTransceiverBlock
	{
		/// <summary>
		/// Filled by LoadBlock from parameter 17 (a count) and the parameters that follow it;
		/// values are appended to whatever the list already holds.
		/// </summary>
		public List<int> BlocksNum = new List<int>();

		protected LzgDigitalProcessBlock(LzgBlockType2 blockType)
			: base(blockType)
		{
		}

		public LzgDigitalProcessBlock()
			: this(LzgBlockType2.Module_DigitalProcessUnit)
		{
		}
	}
	/// <summary>
	/// Список блоков цифрового процессора
	/// </summary>
	[System.Serializable]
	public class LzgDigitalProcessBlockList : LzgBlockListBase<LzgDigitalProcessBlock>
	{
		/// <summary>
		/// Each signal list is handed to the ServiceTranceiverSignal or HF command it contains, as
		/// the first constructor argument.
		/// </summary>
		public List<ServiceTranceiverSignal> ReceiverSignals =
			new List<ServiceTranceiverSignal>();

		public List<ServiceTranceiverSignal> TransmitterSignals =
			new List<ServiceTranceiverSignal>();

		public List<ServiceTranceiverSignal> ReceiverServiceSignals =
			new List<ServiceTranceiverSignal>();

		public List<ServiceTranceiverSignal> TransmitterServiceSignals =
			new List<ServiceTranceiverSignal>();

		public List<ServiceTranceiverSignal> ProtectServiceSignals =
			new List<ServiceTranceiverSignal>();

		public List<LzgDigitalProcessUnitHfCommand> ReceiverHFSignals =
			new List<LzgDigitalProcessUnitHfCommand>();

		public List<LzgDigitalProcessUnitHfCommand> TransmitterHFSignals =
			new List<LzgDigitalProcessUnitHfCommand>();

		/// <summary>
		/// Addresses for receiver commands, taken in order: the n-th key of DPU_RX_CMD gets the
		/// n-th entry, and keys past the seventh get no signal. Some entries are resource templates
		/// formatted with a second resource using the current culture.
		/// </summary>
		private List<string> rxAddress = new List<string>
			{
				Resources.HF_R1_Address,
				string.Format(CultureInfo.CurrentCulture, Resources.HF_R1_Address, Resources.RZ_FAddress),
				string.Format(CultureInfo.CurrentCulture, Resources.HF_R1_Address, Resources.KS_FAddress),
				Resources.HF_R2_Address,
				string.Format(CultureInfo.CurrentCulture, Resources.HF_R2_Address, Resources.RZ_FAddress),
				string.Format(CultureInfo.CurrentCulture, Resources.HF_R2_Address, Resources.KS_FAddress),
				Resources.UpaskReciever_HF_R_RT_
			};

		/// <summary>
		/// Addresses for transmitter commands in the same positional way, limited to three entries.
		/// </summary>
		private List<string> txAddress = new List<string>
			{
				Resources.Imos_HF_T_FAddress,
				string.Format(CultureInfo.CurrentCulture, Resources.Imos_HF_T_FAddress, Resources.KS_FAddress),
				Resources.UpaskTransmitter_HF_T_RT_
			};

		public LzgDigitalProcessBlockList(LzgConfig2 owner)
			: base(owner, LzgBlockType2.Module_DigitalProcessUnit)
		{
		}

		/// <summary>
		/// Builds a reader over a fixed INI-style text with sections DPU_HF_RX_CMD and
		/// DPU_HF_TX_CMD, which LoadHfSignals uses in place of the document it receives.
		/// </summary>
		public IETALReader GetReaderHfCommand()
		{
			// By the table's own column comments: 0 and 1 are the Russian and English names, 2 is
			// a hexadecimal bit mask of block destinations for which the command is shown, and 3
			// is the count of scaled commands. Column 4, in the receiver section only, selects
			// display by line type. Receiver rows are keyed 1 to 10, transmitter rows 1 to 7.
			ETALReader reader = ETALReader.LoadString(
				 " [DPU_HF_RX_CMD]\r\n"
 + @"            # 0 - имя сигнала на русском" + "\r\n"
 + @"            # 1 - имя сигнала на английском" + "\r\n"
 + @"            # 2 – Битовая маска назначений блока для которых отображается ВЧ команда" + "\r\n"
 + @"            # 3 - Количество масштабированных команд. (0 - не масштабируется, 1 - в зависимости от количества команд)" + "\r\n"
 + @"            № 4 - Отображение для ВЧПП-К в зависимости от типа линии (0 - для типа линии - 2-х конц, 1 - для 3-х конц.)" + "\r\n"
 + @"                          0                                                1               2     3  4" + "\r\n"
 + @"             1 = Прием РЗ                                       ; Reception of RP      ; 0x0018; 0; 0" + "\r\n"
 + @"             2 = Прием КЧ                                       ; Reception of CH 2    ; 0x0010; 4; 0" + "\r\n"
 + @"             3 = Прием КС                                       ; Reception of CS      ; 0x000D; 0; 0" + "\r\n"
 + @"             4 = Прием команды                                  ; Reception of command ; 0x000D; 1; 0" + "\r\n"
 + @"             5 = Прием РЗ 1                                     ; Reception of RP1     ; 0x0008; 0; 1" + "\r\n"
 + @"             6 = Прием РЗ 2                                     ; Reception of RP1     ; 0x0008; 0; 1" + "\r\n"
 + @"             7 = Прием КС 1                                     ; Reception of CS 1    ; 0x0008; 0; 1" + "\r\n"
 + @"             8 = Прием КС 2                                     ; Reception of CS 1    ; 0x0008; 0; 1" + "\r\n"
 + @"             9 = Прием команды {0} (канал 1)                    ; Reception of HF_1 SC ; 0x0008; 5; 1" + "\r\n"
 + @"            10 = Прием команды {0} (канал 2)                    ; Reception of HF_1 SC ; 0x0008; 5; 1" + "\r\n"
 + @"             " + "\r\n"
 + @"            # ВЧ команды передатчика" + "\r\n"
 + "\r\n" +
 @"            [DPU_HF_TX_CMD]" + "\r\n"
 + @"            # 0 - имя сигнала на русском" + "\r\n"
 + @"            # 1 - имя сигнала на английском" + "\r\n"
 + @"            # 2 – Битовая маска назначений блока для которых отображается ВЧ команда" + "\r\n"
 + @"            # 3 - Количество масштабированных команд. (0 - не масштабируется, 1 - в зависимости от количества команд)" + "\r\n"
 + @"            0                           1                     2     3" + "\r\n"
 + @"            1 = Передача КС;      Transmission of CS      ; 0x000E; 0" + "\r\n"
 + @"            2 = Передача СК;      Transmission of SC      ; 0x0008; 5" + "\r\n"
 + @"            3 = Передача РКС;     Transmission of RCS     ; 0x0008; 0" + "\r\n"
 + @"            4 = Передача РСК;     Transmission of RSC     ; 0x0008; 5" + "\r\n"
 + @"            5 = Передача РЗ;      Transmission of RP      ; 0x0010; 3" + "\r\n"
 + @"            6 = Передача КЧ;      Transmission of CH      ; 0x0010; 4" + "\r\n"
 + @"            7 = Передача команды; Transmission of command ; 0x0006; 1" + "\r\n"
 + @"            ");
			return reader;
		}

		internal override void Load(IETALSectionReader section)
		{
			// The base load runs before the signal loaders. The loaders read sibling sections
			// through section.DocumentReader, not through this section.
			base.Load(section);
			LoadServiceSignals(section.DocumentReader);
			LoadTransceiverSignals(section.DocumentReader);
			LoadHfSignals(section.DocumentReader);
		}

		/// <summary>
		/// Reads the block's names from parameters 0 and 1, the signal and command limits from 2 to
		/// 6, the program name from 8 and the group from 16. The second argument of each
		/// ParameterAsInt call is passed as the fallback value.
		/// </summary>
		protected override void LoadBlock(IETALElementReader elementReader, LzgDigitalProcessBlock block)
		{
			LoadBlockName(elementReader, block, 0, 1);
			block.MaxRecivedCmdCount = elementReader.ParameterAsInt(2, 64);
			block.MaxTransmittedCmdCount = elementReader.ParameterAsInt(3, 64);
			block.RecivedServiceSignalsCount = elementReader.ParameterAsInt(4, 64);
			block.TransmittedServiceSignalsCount = elementReader.ParameterAsInt(5, 64);
			block.MeasHFCount = elementReader.ParameterAsInt(6, 32);
			block.ProgrammName = elementReader.ParameterAsString(8, string.Empty);
			block.Group = elementReader.ParameterAsInt(16, 0);

			// The block-number list is variable length: parameter 17 gives its size and the
			// numbers follow from 18. With a count of 2, numbers come from 18 and 19.
			int blockIndexCount = elementReader.ParameterAsInt(17, 1);
			for (int i = 0; i < blockIndexCount; i++)
				block.BlocksNum.Add(elementReader.ParameterAsInt(18 + i, 1));

			// The power block index sits right after the variable list, at 18 + count (20 in the
			// example above). Its fallback is the number of power amplifier signals capped at 3.
			block.PowerBlockIndex = elementReader.ParameterAsInt(18 + blockIndexCount,
				System.Math.Min(Owner.PowerAmpliferSignalList.Count, 3));
		}
		/// <summary>
		/// Fills the receiver, protection and transmitter service-signal lists from the
		/// DPU_STATE_RX, DPU_STATE_PR and DPU_STATE_TX sections. Each section is handled in the
		/// same way, and a missing section leaves its list empty.
		/// </summary>
		protected virtual void LoadServiceSignals(IETALReader reader)
		{
			const string rxSectionName = "DPU_STATE_RX";
			const string prSectionName = "DPU_STATE_PR";
			const string txSectionName = "DPU_STATE_TX";

			IETALSectionReader signalsSection = reader.Section(rxSectionName);
            LZGLangStringParameter param = new LZGLangStringParameter("", "", "");
			// All three lists are cleared up front, even though only the RX section has been
			// fetched so far. A missing PR or TX section therefore still leaves an empty list
			// rather than stale entries.
			ReceiverServiceSignals.Clear();
			ProtectServiceSignals.Clear();
			TransmitterServiceSignals.Clear();

			if (signalsSection != null)
			{
				foreach (string signalKey in signalsSection.GetElementsKeys())
				{
					IETALElementReader elementReader =
							signalsSection.Element(signalKey);
                    // Column 0 supplies the first name and column 1 the second and third names.
                    // The filled parameter is then passed to ReadElementNamedParameterFromResource
                    // with the same section, key and column 0.
                    param = new LZGLangStringParameter(
                        elementReader.ParameterAsString(0),
                        elementReader.ParameterAsString(1),
                        elementReader.ParameterAsString(1));
					reader.ReadElementNamedParameterFromResource(
						rxSectionName,
						signalKey,
						0,
                        string.Empty,
                        param);
					// For receiver service signals, column 2 goes into the fourth constructor
					// argument and the last argument is 0.
					ReceiverServiceSignals.Add(new ServiceTranceiverSignal(
                        ReceiverServiceSignals,
                        param,
                        Resources.UpaskReciever_HF_SR_FAddreess,
						elementReader.ParameterAsInt(2),
                        false,
						0));
				}
			}

			signalsSection = reader.Section(prSectionName);
			if (signalsSection != null)
			{
				foreach (string signalKey in signalsSection.GetElementsKeys())
				{
					IETALElementReader elementReader =
							signalsSection.Element(signalKey);
                    param = new LZGLangStringParameter(
                        elementReader.ParameterAsString(0),
                        elementReader.ParameterAsString(1),
                        elementReader.ParameterAsString(1));
					reader.ReadElementNamedParameterFromResource(
						prSectionName,
						signalKey,
						0,
                        string.Empty,
                        param);
					// Protection signals put column 2 into the last constructor argument instead,
					// and pass 0 as the fourth.
					ProtectServiceSignals.Add(new ServiceTranceiverSignal(
                        ProtectServiceSignals,
                        param,
                        Resources.UpaskReceiver_HF_SPR_FAddress,
                        0,
                        false,
						elementReader.ParameterAsInt(2)));
				}
			}

			signalsSection = reader.Section(txSectionName);
			if (signalsSection != null)
			{
				foreach (string signalKey in signalsSection.GetElementsKeys())
				{
					IETALElementReader elementReader =
							signalsSection.Element(signalKey);
                    param = new LZGLangStringParameter(
                        elementReader.ParameterAsString(0),
                        elementReader.ParameterAsString(1),
                        elementReader.ParameterAsString(1));
					reader.ReadElementNamedParameterFromResource(
						txSectionName,
						signalKey,
						0,
                        string.Empty,
                        param);
					// Transmitter service signals take no numeric column from the document; both
					// numeric arguments are 0.
					TransmitterServiceSignals.Add(new ServiceTranceiverSignal(
                        TransmitterServiceSignals,
                        param,
                        Resources.UpaskTransmitter_HF_ST_FAddress,
						0,
						false,
						0));
				}
			}
		}

		/// <summary>
		/// Builds receiver and transmitter command signals from DPU_RX_CMD and DPU_TX_CMD. Each key
		/// is paired with the next unused address from rxAddress or txAddress, in the order the
		/// section returns its keys.
		/// </summary>
		protected virtual void LoadTransceiverSignals(IETALReader reader)
		{
			const string rxSectionName = "DPU_RX_CMD";
			const string txSectionName = "DPU_TX_CMD";

			IETALSectionReader commandSection = reader.Section(rxSectionName);
            LZGLangStringParameter param = new LZGLangStringParameter("", "", "");
			ReceiverSignals.Clear();
			TransmitterSignals.Clear();
			// The counter advances only when a signal is added, so it doubles as the index into
			// the address list.
			int signalCount = 0;
			if (commandSection != null)
			{
				foreach (string signalKey in commandSection.GetElementsKeys())
				{
					IETALElementReader elementReader =
							commandSection.Element(signalKey);
                    param = new LZGLangStringParameter(
                        elementReader.ParameterAsString(0),
                        elementReader.ParameterAsString(1),
                        elementReader.ParameterAsString(1));
					reader.ReadElementNamedParameterFromResource(
						rxSectionName,
						signalKey,
						0,
                        string.Empty,
                        param);
					// Keys beyond the address list are read but dropped. With nine receiver keys,
					// the first seven become signals and the last two are skipped.
					if (signalCount < rxAddress.Count)
						ReceiverSignals.Add(new ServiceTranceiverSignal(
                            ReceiverSignals,
                            param,
							rxAddress[signalCount++],
							elementReader.ParameterAsInt(2),
							elementReader.ParameterAsBool(3),
							0));
				}
			}

			commandSection = reader.Section(txSectionName);

			// The counter is reset so that transmitter keys start again at the first entry of
			// txAddress.
			signalCount = 0;
			if (commandSection != null)
			{
				foreach (string signalKey in commandSection.GetElementsKeys())
				{
					IETALElementReader elementReader =
							commandSection.Element(signalKey);
                    param = new LZGLangStringParameter(
                        elementReader.ParameterAsString(0),
                        elementReader.ParameterAsString(1),
                        elementReader.ParameterAsString(1));
					reader.ReadElementNamedParameterFromResource(
						txSectionName,
						signalKey,
						0,
                        string.Empty,
                        param);
					// The transmitter layout differs from the receiver one: the boolean comes from
					// column 2, and the fourth argument is always 0.
					if (signalCount < txAddress.Count)
						TransmitterSignals.Add(new ServiceTranceiverSignal(
                            TransmitterSignals,
                            param,
							txAddress[signalCount++],
							0,
							elementReader.ParameterAsBool(2),
							0));
				}
			}
		}

		/// <summary>
		/// Fills the receiver and transmitter HF command lists. The reader argument is replaced at
		/// once by the built-in table from GetReaderHfCommand, so the document passed in is not
		/// read here.
		/// </summary>
		protected virtual void LoadHfSignals(IETALReader reader)
		{
			const string txHFSectionName = "DPU_HF_TX_CMD";
			const string rxHFSectionName = "DPU_HF_RX_CMD";

			// Overwriting the parameter means both sections and the resource lookups below all use
			// the built-in table.
			reader = GetReaderHfCommand();
			IETALSectionReader commandSection = reader.Section(rxHFSectionName);
            LZGLangStringParameter param = new LZGLangStringParameter("", "", "");
			ReceiverHFSignals.Clear();
			TransmitterHFSignals.Clear();

			if (commandSection != null)
			{
				foreach (string signalKey in commandSection.GetElementsKeys())
				{
					IETALElementReader elementReader =
							commandSection.Element(signalKey);
                    param = new LZGLangStringParameter(
                        elementReader.ParameterAsString(0),
                        elementReader.ParameterAsString(1),
                        elementReader.ParameterAsString(1));
					reader.ReadElementNamedParameterFromResource(
						rxHFSectionName,
						signalKey,
						0,
                        string.Empty,
                        param);

					// Column 2 is parsed as base 16, and the "0x" prefix is accepted (for example
					// "0x0010" gives 16). A missing value falls back to "0x0x" being avoided by
					// the "0x0" default, which parses to 0. Column 3 supplies the scaled count and
					// column 4 the line-type flag.
					ReceiverHFSignals.Add(
						new LzgDigitalProcessUnitHfCommand(
                            ReceiverHFSignals,
                            param,
							System.Convert.ToInt32(elementReader.Parameter(2).AsString("0x0"), 16),
							elementReader.ParameterAsInt(3),
							elementReader.ParameterAsBool(4)));
				}
			}

			commandSection = reader.Section(txHFSectionName);
			if (commandSection != null)
			{
				foreach (string signalKey in commandSection.GetElementsKeys())
				{
					IETALElementReader elementReader =
							commandSection.Element(signalKey);

                    param = new LZGLangStringParameter(
                        elementReader.ParameterAsString(0),
                        elementReader.ParameterAsString(1),
                        elementReader.ParameterAsString(1));
					reader.ReadElementNamedParameterFromResource(
						txHFSectionName,
						signalKey,
						0,
                        string.Empty,
                        param);

                    // The transmitter table has no column 4, so the line-type flag is always false
                    // for transmitter HF commands.
                    TransmitterHFSignals.Add(new LzgDigitalProcessUnitHfCommand(
                        TransmitterHFSignals,
                        param,
                        System.Convert.ToInt32(elementReader.Parameter(2).AsString("0x0"), 16),
                        elementReader.ParameterAsInt(3),
                        false));
				}
			}
		}
	}
}
