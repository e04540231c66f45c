/*
 * Loads line interface blocks and the signal lists shared by the block list. After the base load,
 * a single DIU_STATE_LINE_IFACE section is expanded into service signals for two line interfaces.
 * The same section also marks which signals are receiver test commands, and the transmitter test
 * commands are then read from DIU_TransmittingSpecCommands.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.DigitalInterfaceUnit;
using Melrevio.CZGLib.Properties;
using System.Globalization;
using System;

namespace Melrevio.CZGLib.LZG2.Blocks
{
	/// <summary>
	/// Описывает состав блока линейного интерфейса
	/// </summary>
	[Serializable]
	public class LzgLineInterfaceBlock : LzgBlock2
	{
		public int MaxRecivedCmdCount { get; set; }

		public int MaxTransmittedCmdCount { get; set; }

		public int RecivedServiceSignalsCount { get; set; }

		public int TransmittedServiceSignalsCount { get; set; }

		public int MeasHFCount { get; set; }

		public string ProgrammName { get; set; }

		public int ProtVer { get; set; }

		public int Group { get; set; }

		/// <summary>
		/// Filled by LoadBlock from parameter 14 (a count) and the parameters that follow it, by
		/// appending.
		/// </summary>
		public List<int> BlocksNum = new List<int>();

		protected LzgLineInterfaceBlock(LzgBlockType2 blockType)
			: base(blockType)
		{
		}

		public LzgLineInterfaceBlock()
			: this(LzgBlockType2.Module_DigitalInterfaceUnit)
		{
		}
	}

	[Serializable]
	public class LzgLineInterfaceBlockList : LzgBlockListBase<LzgLineInterfaceBlock>
	{
		public List<ServiceTranceiverSignal> FirstLineInterfaceServiceSignals =
			new List<ServiceTranceiverSignal>();

		public List<ServiceTranceiverSignal> SecondLineInterfaceServiceSignals =
			new List<ServiceTranceiverSignal>();

		public List<LzgLineInterfaceTestCommand> ReceiverTestCommands = new List<LzgLineInterfaceTestCommand>();

		public List<LzgLineInterfaceTestCommand> TransmitterTestCommands = new List<LzgLineInterfaceTestCommand>();

		public LzgLineInterfaceBlockList(LzgConfig2 owner)
			: base(owner, LzgBlockType2.Module_DigitalInterfaceUnit)
		{
		}

		/// <summary>
		/// The base load runs before the signal loaders, which read other sections through
		/// section.DocumentReader.
		/// </summary>
		internal override void Load(IETALSectionReader section)
		{
			base.Load(section);
			LoadServiceSignals(section.DocumentReader);
			LoadTestTransmitterCommands(section.DocumentReader);
		}

		/// <summary>
		/// The layout differs from the processing unit: the program name is at 11 and the group at
		/// 13, and ProtVer is not read here. The second argument of each call is the fallback
		/// value.
		/// </summary>
		protected override void LoadBlock(IETALElementReader elementReader, LzgLineInterfaceBlock block)
		{
			LoadBlockName(elementReader, block, 0, 1);
			block.MaxRecivedCmdCount = elementReader.ParameterAsInt(2, 64);
			block.MaxTransmittedCmdCount = elementReader.ParameterAsInt(3, 64);
			block.RecivedServiceSignalsCount = elementReader.ParameterAsInt(4, 32);
			block.TransmittedServiceSignalsCount = elementReader.ParameterAsInt(5, 32);
			block.MeasHFCount = elementReader.ParameterAsInt(6, 32);
			block.ProgrammName = elementReader.ParameterAsString(11, string.Empty);
			block.Group = elementReader.ParameterAsInt(13, 0);

			// With a count of 3 at parameter 14, block numbers are read from 15, 16 and 17, each
			// with fallback 1.
			int blockIndexCount = elementReader.ParameterAsInt(14, 1);
			for (int i = 0; i < blockIndexCount; i++)
				block.BlocksNum.Add(elementReader.ParameterAsInt(15 + i, 1));
		}

		/// <summary>
		/// Every key produces two signals, one for each line interface. Their names carry the
		/// LineInterfaceIndex suffix formatted with 1 or 2, their addresses come from OP_S_Address
		/// formatted with the same number, and the last argument is 0 or 1.
		/// </summary>
		protected virtual void LoadServiceSignals(IETALReader reader)
		{
			const string sectionName = "DIU_STATE_LINE_IFACE";
			// OP_S_Address is used as a format template with the interface number as its only
			// argument.
			string otdRziAddress = Resources.OP_S_Address;

			FirstLineInterfaceServiceSignals.Clear();
			SecondLineInterfaceServiceSignals.Clear();

			IETALSectionReader signalsSection = reader.Section(sectionName);
            LZGLangStringParameter param = new LZGLangStringParameter("", "", "");
			// Test commands are numbered by the order in which test-flagged keys appear, starting
			// at 0; keys without the flag do not advance the number.
			int testReceiverSignalsCounter = 0;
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
						sectionName,
						signalKey,
						0,
                        string.Empty,
                        param);

					// The English-based names are used for both the second and the third name
					// argument of each signal.
					string firstSignalName = param.En + string.Format(Resources.LineInterfaceIndex, 1);
					string secondSignalName = param.En + string.Format(Resources.LineInterfaceIndex, 2);
					bool visible = elementReader.ParameterAsBool(2);
					bool isTestSignal = elementReader.ParameterAsBool(3);

					FirstLineInterfaceServiceSignals.Add(new ServiceTranceiverSignal(
                        FirstLineInterfaceServiceSignals,
						param.Ru + string.Format(Resources.LineInterfaceIndex, 1),
						firstSignalName,
						firstSignalName,
                        string.Format(otdRziAddress, 1),
						visible,
						0));

					SecondLineInterfaceServiceSignals.Add(new ServiceTranceiverSignal(
                        SecondLineInterfaceServiceSignals,
						param.Ru + string.Format(Resources.LineInterfaceIndex, 2),
						secondSignalName,
						secondSignalName,
                        string.Format(otdRziAddress, 2),
						visible,
						1));

					// Column 3 marks the signal as a receiver test command, while column 2
					// controls visibility for both interfaces.
					if (isTestSignal)
						ReceiverTestCommands.Add(new LzgLineInterfaceTestCommand(param, testReceiverSignalsCounter++));
				}
			}
		}

		/// <summary>
		/// Builds transmitter test commands from DIU_TransmittingSpecCommands and numbers them 0,
		/// 1, 2… in key order. A missing section leaves the list empty.
		/// </summary>
		protected virtual void LoadTestTransmitterCommands(IETALReader reader)
		{
			const string sectionName = "DIU_TransmittingSpecCommands";
			TransmitterTestCommands.Clear();
			IETALSectionReader commandSection = reader.Section(sectionName);
            LZGLangStringParameter param = new LZGLangStringParameter("", "", "");
			int testTransmitterSignalsCounter = 0;
			if (commandSection != null)
			{
				foreach (string signalKey in commandSection.GetElementsKeys())
				{
					IETALElementReader elementReader =
							commandSection.Element(signalKey);

					// This lookup runs before the assignments below, so the Ru and En values set
					// afterwards take the place of whatever it puts there.
					reader.ReadElementNamedParameterFromResource(
						sectionName,
						signalKey,
						0,
                        string.Empty,
                        param);

                    // The Russian and English names are columns 0 and 1, each wrapped in the
                    // Formation resource template.
                    param.Ru = string.Format(CultureInfo.CurrentCulture, Resources.Formation, elementReader.ParameterAsString(0));
                    param.En = string.Format(CultureInfo.CurrentCulture, Resources.Formation, elementReader.ParameterAsString(1));
                    // The third language value is copied from the English one.
                    param.Es_Param = param.En_Param;

					TransmitterTestCommands.Add(new LzgLineInterfaceTestCommand(param, testTransmitterSignalsCounter++));
				}
			}
		}

	}
}
