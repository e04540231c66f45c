/*
 * Assigns buffer addresses to the elements and connectors of a logic scheme in two families: hard
 * logic, placed only when the scheme enables it, and flex logic, which is always placed.
 * InitializeAddresses sorts the scheme's elements, subsystem contents included, into per-kind
 * lists. It first gives fixed-position elements their bits, then walks running word counters
 * through the settings, temp and nonvolatile-state buffers for elements that keep settings or
 * state. Connector temp bits come last through the shared _tempBufBitNumber counter: hard bits
 * first, then flex bits starting above the highest hard temp bit. Most steps are virtual, so
 * subclasses can change ordering and offsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
	internal class LogicSchemeAddressesInitializer_4 : LogicSchemeAddressesInitializer
	{
		/// <summary>
		/// Word offset in the temp buffer where program-lining bits begin. It is set at the start
		/// of InitializeAddresses and read by both the hard and the flex lining placement, so it
		/// must be set before either runs.
		/// </summary>
		protected int ProgramLiningsOffsetInTheTempBuffer;
		/// <summary>
		/// Word offset in the temp buffer used as the Word of switch-resource reception chains. By
		/// default it equals the temp size, which puts those bits just past the region that
		/// CalculateFlexConnectorsTempAddressesFirstBit scans.
		/// </summary>
		protected int SwitchResourcesOffsetInTheTempBuffer;

		/// <summary>
		/// Hard and flex passes interleave because the hard counters' end values decide where the
		/// flex passes start: the nonvolatile word, the RAM connector words and the highest temp
		/// bit. Connectors that receive a temp bit are appended to tempAddresses (hard) or
		/// tempAddressesFlexLogic (flex).
		/// </summary>
		protected override void InitializeAddresses(MainLogicScheme logicScheme, IList<BlockConnector> tempAddresses, IList<BlockConnector> tempAddressesFlexLogic)
		{
			ProgramLiningsOffsetInTheTempBuffer = GetProgramLiningsOffsetInTempLogicBuffer(logicScheme);
			SwitchResourcesOffsetInTheTempBuffer = GetSwitchResourcesOffsetInTempLogicBuffer(logicScheme);

			var matrixInputsList = new List<MatrixInputs>();
			var protectElements = new List<ProtectElement>();
			var receptionChains = new List<ReceptionChain>();
			var logicConstants = new List<LogicalConstantElement>();
			var programLinings = new List<ProgramLining>();
			var countersList = new List<CounterElement>();
			var dtsList = new List<DTElement>();
			var tmocsList = new List<MonostableConstantBase>();
			var imocsList = new List<MonostableConstantBase>();
			var rstriggersList = new List<NonvolatileRSTriggerByR>();
			var generatorsList = new List<PulseGenerator>();
			var chRoms = new List<ChRom>();
			var nonvolatileTriggers = new List<BaseOutImpulseTrigger>();
			var functionalBlocks = new List<FunctionalBlockElement>();

			// One list of all elements, subsystem contents included, feeds every per-kind list, so
			// a subsystem element is addressed in the same sequence as a top-level one. An element
			// that matches several OfType filters lands in each matching list.
			IList<LogicSchemeElement> allElements = logicScheme.GetElementsWithSubsystemElements();
			protectElements.AddRange(allElements.OfType<ProtectElement>());
			matrixInputsList.AddRange(allElements.OfType<MatrixInputs>());
			// Electronic switch keys are kept out of this list; they get their addresses only
			// through InitESwitchKeyAddresses below.
			receptionChains.AddRange(allElements.OfType<ReceptionChain>().Where(x => !(x is ESwitchKeyLogicElement) && !(x is LcdESwitchKeyLogicElement)));
			logicConstants.AddRange(allElements.OfType<LogicalConstantElement>());
			programLinings.AddRange(allElements.OfType<ProgramLining>());
			countersList.AddRange(allElements.OfType<CounterElement>());
			dtsList.AddRange(allElements.OfType<DTElement>());
			tmocsList.AddRange(allElements.OfType<MonostableConstant>());
			imocsList.AddRange(allElements.OfType<MonostableConstantInterrupted>());
			rstriggersList.AddRange(allElements.OfType<NonvolatileRSTriggerByR>());
			generatorsList.AddRange(allElements.OfType<PulseGenerator>());
			chRoms.AddRange(allElements.OfType<ChRom>());
			nonvolatileTriggers.AddRange(allElements.OfType<BaseOutImpulseTrigger>());
			functionalBlocks.AddRange(allElements.OfType<FunctionalBlockElement>());

			// LCD switch keys come first, in scheme order, followed by the other switch keys
			// sorted by the console address of their key block. InitESwitchKeyAddresses addresses
			// them in this order.
			IEnumerable<LogicSchemeElement> orderedESwitchKeys =
				(allElements.Where(x => x is LcdESwitchKeyLogicElement)
					.Concat(allElements.Where(x => x is ESwitchKeyLogicElement).OfType<ESwitchKeyLogicElement>()
					        	.OrderBy(x => x.ESwitchKeysBlock.ConsoleAddress)));

			// Fixed-position hard elements take a bit derived from their own number, word or type
			// rather than from a running counter. Only non-flex program linings are placed here;
			// the flex linings are numbered after them below.
			if (logicScheme.EnabledHardLogic)
			{
				InitProtectsAddresses(protectElements, logicScheme.DTBufferOffset);
				InitReceptionChainsAddresses(receptionChains);
				InitLogicConstantsAddresses(logicConstants);
				InitProgramLiningsAddresses(programLinings.Where(pl => !pl.IsFlex));
				InitMatrixInputsAddresses(matrixInputsList);
			}
			// These calls run whether or not hard logic is enabled. Each places only the flex
			// members, or, for reception chains, only the time-synchronization output.
			InitFlexMatrOutAdresses(receptionChains);
			InitFlexLogicConstantsAddresses(logicConstants);
			InitFlexProgramLiningsAddresses(programLinings);
			InitFlexMatrixInputsAddresses(matrixInputsList);
			InitESwitchKeyAddresses(orderedESwitchKeys);

			// Both starting indexes are word indexes. The count of non-flex program linings is
			// passed so overrides can place elements after the lining region; the default ignores
			// it. The nonvolatile bit index starts at zero, so non-flex RS triggers take the first
			// bits of the nonvolatile-state buffer.
			int initialSettingsBufferIndexForElements = GetElementsOffsetInLogicSettingsBuffer(logicScheme, programLinings.Count(p => !p.IsFlex));
			int initialTempBufferIndexForElements = GetElementsOffsetInTempLogicBuffer(logicScheme, programLinings.Count(p => !p.IsFlex));
			int nonvolatileStateBufferBitIndex = 0;
			int nonvolatileStateBufferBitIndexForChRom = 0;

			if (logicScheme.EnabledHardLogic)
			{
				// Sizes in words per element: a DT takes 2 settings and 2 temp, a counter 1 and 2,
				// a monostable 2 and 3, and a generator 2 settings (period, then pulse width) and
				// 1 temp. Example: starting at settings 10 and temp 20 with one DT and one
				// counter, the DT gets 10 and 20, the counter gets 12 and 22, and the counters end
				// at 13 and 24.
				foreach (var dt in GetOrderedDTs(dtsList).Where(elem => !elem.IsFlex))
				{
					dt.UstavkaAddress = new WordAddress(LogicBufferType.UstLogicBuffer, initialSettingsBufferIndexForElements);
					initialSettingsBufferIndexForElements += 2;
					dt.TempVariableAddress = new WordAddress(LogicBufferType.Temp, initialTempBufferIndexForElements);
					initialTempBufferIndexForElements += 2;
				}

				foreach (var counter in GetOrderdCounters(countersList).Where(elem => !elem.IsFlex))
				{
					counter.SettingValueAddress = new WordAddress(LogicBufferType.UstLogicBuffer, initialSettingsBufferIndexForElements);
					initialSettingsBufferIndexForElements++;
					counter.TempVariableAddress = new WordAddress(LogicBufferType.Temp, initialTempBufferIndexForElements);
					initialTempBufferIndexForElements += 2;
				}

				foreach (var m in GetOrderdMOCs(tmocsList, imocsList).Where(elem => !elem.IsFlex))
				{
					m.SettingValueAddress = new WordAddress(LogicBufferType.UstLogicBuffer, initialSettingsBufferIndexForElements);
					initialSettingsBufferIndexForElements += 2;
					m.TempVariableAddress = new WordAddress(LogicBufferType.Temp, initialTempBufferIndexForElements);
					initialTempBufferIndexForElements += 3;
				}

				foreach (var gen in GetOrderdPulseGenerators(generatorsList).Where(elem => !elem.IsFlex))
				{
					gen.PeriodAddress = new WordAddress(LogicBufferType.UstLogicBuffer, initialSettingsBufferIndexForElements++);
					gen.PulseWidthAddress = new WordAddress(LogicBufferType.UstLogicBuffer, initialSettingsBufferIndexForElements++);
					gen.TempVariableAddress = new WordAddress(LogicBufferType.Temp, initialTempBufferIndexForElements++);
				}
				
				// Returns the first nonvolatile-state word after the non-flex ChRoms, which is a
				// word index despite the variable name. It also advances the settings and temp
				// counters by ref for the ChRoms.
				nonvolatileStateBufferBitIndexForChRom = InitNonvolatileElementsAddresses(rstriggersList, nonvolatileStateBufferBitIndex, chRoms, ref initialSettingsBufferIndexForElements, ref initialTempBufferIndexForElements);

				// Each non-flex impulse trigger gets one temp word for its previous clock state,
				// placed after the ChRom temp words.
				foreach (var nonvolatileTrigger in nonvolatileTriggers.Where(elem => !elem.IsFlex))
				{
					nonvolatileTrigger.CLKPrevAddress = new WordAddress(LogicBufferType.Temp, initialTempBufferIndexForElements++);
				}


				// Functional blocks are grouped through the Owner collection of the first
				// element's LzgFB: definitions are visited in Owner order, and the elements of one
				// definition are sorted by Index. Only elements whose definition appears in that
				// collection enter the list.
				if (functionalBlocks.Any())
				{
					var list = new List<FunctionalBlockElement>();
					var fbList = functionalBlocks.First().FunctionalBlock.LzgFB.Owner;
					foreach (var block in fbList)
					{
						var fb1 = block;
						list.AddRange(functionalBlocks.Where(fb => fb.FunctionalBlock.LzgFB == fb1).OrderBy(fb => fb.FunctionalBlock.Index));
					}
				
					foreach (var fbe in list)
					{
						// Each block takes the sizes its definition declares: settings words, temp
						// words, and nonvolatile-state words that follow the ChRom words. A size
						// of zero leaves the matching offset untouched.
						if (fbe.FunctionalBlock.LzgFB.Settings.Count > 0)
						{
							fbe.FBSettingOffset = new WordAddress(LogicBufferType.UstLogicBuffer, initialSettingsBufferIndexForElements);
							initialSettingsBufferIndexForElements += fbe.FunctionalBlock.LzgFB.Settings.LogicBufferSize;
						}

						if (fbe.FunctionalBlock.LzgFB.TempBufferSize > 0)
						{
							fbe.FBTempOffset = new WordAddress(LogicBufferType.Temp, initialTempBufferIndexForElements);
							initialTempBufferIndexForElements += fbe.FunctionalBlock.LzgFB.TempBufferSize;
						}

						if (fbe.FunctionalBlock.LzgFB.RomBufferSize > 0)
						{
							fbe.FBRomOffset = new WordAddress(LogicBufferType.NonvolatileElementsState, nonvolatileStateBufferBitIndexForChRom);
							nonvolatileStateBufferBitIndexForChRom += fbe.FunctionalBlock.LzgFB.RomBufferSize;
						}
					}
				}
			}

			// Snapshot of every hard-logic output connector, subsystems included. It is used to
			// find RAM connectors and to locate the highest hard temp bit before flex temp bits
			// are handed out.
			var hardLogicElementsOutputs =
				allElements.OfType<LogicalElement>()
					.Where(elem => !elem.IsFlex)
					.SelectMany(elem => elem.Outputs).ToList();

			// Deferred query: BufferCode is read only when InitFlexNonvolatileElementsAddresses
			// enumerates it, after all the hard addresses above have been written.
			var rams = hardLogicElementsOutputs.Where(connector => connector.BufferCode == LogicBufferType.NonvolatileElementsState);

			// The flex settings and temp counters start at offsets that may depend on the flex
			// lining count; the defaults return 0. The loops below use the same per-element sizes
			// as the hard loops, but in the flex buffers.
			int settingsFlexBufferWordIndex = GetElementsOffsetInFlexLogicSettingsBuffer(programLinings.Count(p => p.IsFlex));
			int tempFlexBufferWordIndex = GetElementsOffsetInTempFlexLogicBuffer(programLinings.Count(p => p.IsFlex));

			foreach (var dt in GetOrderedDTs(dtsList).Where(elem => elem.IsFlex))
			{
				dt.UstavkaAddress = new WordAddress(LogicBufferType.SettingsFlexLogicBuffer, settingsFlexBufferWordIndex);
				settingsFlexBufferWordIndex += 2;
				dt.TempVariableAddress = new WordAddress(LogicBufferType.TempFlexLogicBuffer, tempFlexBufferWordIndex);
				tempFlexBufferWordIndex += 2;
			}

			foreach (var counter in GetOrderdCounters(countersList).Where(elem => elem.IsFlex))
			{
				counter.SettingValueAddress = new WordAddress(LogicBufferType.SettingsFlexLogicBuffer, settingsFlexBufferWordIndex);
				settingsFlexBufferWordIndex++;
				counter.TempVariableAddress = new WordAddress(LogicBufferType.TempFlexLogicBuffer, tempFlexBufferWordIndex);
				tempFlexBufferWordIndex += 2;
			}

			foreach (var m in GetOrderdMOCs(tmocsList, imocsList).Where(elem => elem.IsFlex))
			{
				m.SettingValueAddress = new WordAddress(LogicBufferType.SettingsFlexLogicBuffer, settingsFlexBufferWordIndex);
				settingsFlexBufferWordIndex += 2;
				m.TempVariableAddress = new WordAddress(LogicBufferType.TempFlexLogicBuffer, tempFlexBufferWordIndex);
				tempFlexBufferWordIndex += 3;
			}

			foreach (var gen in GetOrderdPulseGenerators(generatorsList).Where(elem => elem.IsFlex))
			{
				gen.PeriodAddress = new WordAddress(LogicBufferType.SettingsFlexLogicBuffer, settingsFlexBufferWordIndex++);
				gen.PulseWidthAddress = new WordAddress(LogicBufferType.SettingsFlexLogicBuffer, settingsFlexBufferWordIndex++);
				gen.TempVariableAddress = new WordAddress(LogicBufferType.TempFlexLogicBuffer, tempFlexBufferWordIndex++);
			}

			// Only the temp counter comes back. Flex ChRoms are the last users of the flex
			// settings counter, while the flex impulse triggers continue the temp counter.
			tempFlexBufferWordIndex = InitFlexNonvolatileElementsAddresses(
					logicScheme, rams, nonvolatileStateBufferBitIndexForChRom, chRoms, rstriggersList,
					settingsFlexBufferWordIndex, tempFlexBufferWordIndex);

			foreach (var nonvolatileTrigger in nonvolatileTriggers.Where(elem => elem.IsFlex))
			{
				nonvolatileTrigger.CLKPrevAddress = new WordAddress(LogicBufferType.TempFlexLogicBuffer, tempFlexBufferWordIndex++);
			}

			// Order matters here. Hard connector temp bits are placed first;
			// CalculateFlexConnectorsTempAddressesFirstBit then moves _tempBufBitNumber just past
			// the highest of them, and flex connector bits follow, so the two families never share
			// a bit.
			if (logicScheme.EnabledHardLogic)
				InitializeConnectorsTempAddresses(logicScheme, tempAddresses);

			CalculateFlexConnectorsTempAddressesFirstBit(logicScheme, hardLogicElementsOutputs);

			InitializeFlexConnectorsTempAddresses(logicScheme, tempAddressesFlexLogic);

		}

		/// <summary>
		/// Non-flex RS triggers each take one bit of the nonvolatile-state buffer, DspBitNumber
		/// bits per word, starting at nonvolatileStateBufferBitIndex. Non-flex ChRoms then start at
		/// the next whole word and each take 7 settings words, one nonvolatile word and one temp
		/// word. The return value is the nonvolatile word just after the last ChRom.
		/// </summary>
		protected virtual int InitNonvolatileElementsAddresses(List<NonvolatileRSTriggerByR> nonvolatileRsTriggersByR, int nonvolatileStateBufferBitIndex,
			List<ChRom> chRoms, ref int settingsBufferWordIndex, ref int tempBufferWordIndex)
		{
			foreach (NonvolatileRSTriggerByR trigger in nonvolatileRsTriggersByR.Where(elem => !elem.IsFlex))
			{
				// Bit index n maps to word n / DspBitNumber and bit n % DspBitNumber; the
				// trigger's first output holds the stored state.
				SetBlockConnectorAddress(trigger.Outputs[0], LogicBufferType.NonvolatileElementsState, nonvolatileStateBufferBitIndex / DspBitNumber, nonvolatileStateBufferBitIndex % DspBitNumber, 0, 0);
				nonvolatileStateBufferBitIndex++;
			}

			// Rounds the used bit count up to whole words so that ChRom words never share a word
			// with trigger bits. Zero triggers give word 0, anywhere from one to DspBitNumber
			// triggers give word 1, and DspBitNumber + 1 triggers give word 2.
			int nonvolatileStateBufferBitIndexForChRom = nonvolatileStateBufferBitIndex > 0 ? ((nonvolatileStateBufferBitIndex - 1) / DspBitNumber) + 1 : 0;
			foreach (ChRom chRom in GetOrderdChRoms(chRoms).Where(elem => !elem.IsFlex))
			{
				chRom.UstAddress = new WordAddress(LogicBufferType.UstLogicBuffer, settingsBufferWordIndex);
				settingsBufferWordIndex += 7;
				chRom.TempVariableAddress = new WordAddress(LogicBufferType.NonvolatileElementsState, nonvolatileStateBufferBitIndexForChRom++);
				chRom.TempVariable1Address = new WordAddress(LogicBufferType.Temp, tempBufferWordIndex++);
			}

			return nonvolatileStateBufferBitIndexForChRom;
		}

		/// <summary>
		/// Places flex RS triggers and flex ChRoms in the nonvolatile-state buffer after everything
		/// hard logic holds there, using the same bit and word rules as
		/// InitNonvolatileElementsAddresses. It returns the advanced flex temp counter.
		/// </summary>
		protected virtual int InitFlexNonvolatileElementsAddresses(MainLogicScheme logicScheme,
			IEnumerable<BlockConnector> ramConnectors, int nonvolatileStateBufferWordIndexForChRom, List<ChRom> chRoms,
			List<NonvolatileRSTriggerByR> nonvolatileRsTriggersByR,
			int settingsFlexBufferWordIndex, int tempFlexBufferWordIndex)
		{
			var list = ramConnectors as BlockConnector[] ?? ramConnectors.ToArray();
			// With hard logic enabled, the start is the word passed in, which already includes
			// ChRom and functional-block words. Otherwise the start is the highest word among
			// connectors currently coded as nonvolatile state, plus one word per non-flex ChRom,
			// plus one; with no such connectors it is just the non-flex ChRom count. Example: RAM
			// words up to 2 and three non-flex ChRoms start the flex triggers at word 6.
			int nonvolatileStateBufferBitIndex =
				logicScheme.EnabledHardLogic
					? nonvolatileStateBufferWordIndexForChRom * DspBitNumber
					: list.Any()
						  ? (list.Max(ramconn => ramconn.GetAddress(0)) +
						     chRoms.Count(elem => !elem.IsFlex) + 1) *
						    DspBitNumber
						  : chRoms.Count(elem => !elem.IsFlex) * DspBitNumber;
			{
				foreach (NonvolatileRSTriggerByR trigger in nonvolatileRsTriggersByR.Where(elem => elem.IsFlex))
				{
					SetBlockConnectorAddress(trigger.Outputs[0], LogicBufferType.NonvolatileElementsState, nonvolatileStateBufferBitIndex / DspBitNumber, nonvolatileStateBufferBitIndex % DspBitNumber, 0, 0);
					nonvolatileStateBufferBitIndex++;
				}

				// Same rounding up to a whole word as in the hard version, so flex ChRom words
				// follow the flex trigger bits without overlap.
				int nonvolatileStateBufferBitIndexForChRom = nonvolatileStateBufferBitIndex > 0
					                                             ? ((nonvolatileStateBufferBitIndex - 1) / DspBitNumber) + 1
					                                             : 0;
				foreach (ChRom chRom in GetOrderdChRoms(chRoms).Where(elem => elem.IsFlex))
				{
					chRom.UstAddress = new WordAddress(LogicBufferType.SettingsFlexLogicBuffer, settingsFlexBufferWordIndex);
					settingsFlexBufferWordIndex += 7;
					chRom.TempVariableAddress = new WordAddress(LogicBufferType.NonvolatileElementsState, nonvolatileStateBufferBitIndexForChRom++);
					chRom.TempVariable1Address = new WordAddress(LogicBufferType.TempFlexLogicBuffer, tempFlexBufferWordIndex++);
				}

				return tempFlexBufferWordIndex;
			}
		}

		/// <summary>
		/// Sets _tempBufBitNumber to one past the highest bit used by a hard-logic output in the
		/// temp buffer, counting only words below the temp size so that switch-resource bits at
		/// that offset are ignored. The bit inside a word is recovered as log2 of the mask, which
		/// holds for single-bit masks. Example: an output at word 3 with mask 0x20 gives bit 3 *
		/// DspBitNumber + 5, and the counter becomes one more. With no such output the counter
		/// restarts at 0.
		/// </summary>
		protected virtual void CalculateFlexConnectorsTempAddressesFirstBit(MainLogicScheme logicScheme, List<BlockConnector> hardLogicElementsOutputs)
		{
			IEnumerable<BlockConnector> tempElements =
				hardLogicElementsOutputs.Where(
					connector =>
					connector.BufferCode == LogicBufferType.Temp &&
					connector.GetAddress(0) * DspBitNumber <
					logicScheme.LzgLogicBuffers.GetTempSizeInTempLogicBuffer() * DspBitNumber);
			var list = tempElements as BlockConnector[] ?? tempElements.ToArray();
			_tempBufBitNumber = (list.Any()
				                     ? (list.Max(tempconn =>
				                                 tempconn.GetAddress(0) * DspBitNumber +
				                                 (int)Math.Round(Math.Log(tempconn.GetMask(), 2))) + 1)
				                     : 0);
		}

		/// <summary>
		/// Only the first time-synchronization output chain is placed. It takes the Word of the
		/// first settings-output chain, or 0 if there is none. Each of its outputs goes to the
		/// Output buffer at that word plus BitNumber / DspBitNumber.
		/// </summary>
		private void InitFlexMatrOutAdresses(IEnumerable<ReceptionChain> receptionChains)
		{
			var list = receptionChains as ReceptionChain[] ?? receptionChains.ToArray();
			ReceptionChain settingsOutputElement =
				list.FirstOrDefault(rc => rc.ReceptionChainElement == ReceptionChainElementType.SettingsOutput);
			ReceptionChain tsOutputElement =
				list.FirstOrDefault(rc => rc.ReceptionChainElement == ReceptionChainElementType.TimeSynchronizationOutput);
			if (tsOutputElement != null)
			{
				tsOutputElement.Word = settingsOutputElement != null ? settingsOutputElement.Word : 0;
				foreach (BlockConnector connector in tsOutputElement.Outputs)
				{
					SetBlockConnectorAddress(connector, LogicBufferType.Output,
					                         tsOutputElement.Word + connector.BitNumber/DspBitNumber,
					                         connector.BitNumber%DspBitNumber, 0, 0);
				}
			}
		}

		/// <summary>
		/// Flex matrix inputs are numbered after all inputs of the first non-flex MatrixInputs
		/// element, counting from word OutputBufferBaseAddr of the flex input buffer. Example: 10
		/// hard inputs put the first flex input at overall bit 10. Only the first FlexMatrixInputs
		/// element is placed.
		/// </summary>
		private void InitFlexMatrixInputsAddresses(IEnumerable<MatrixInputs> matrixInputsList)
		{
			var list = matrixInputsList as MatrixInputs[] ?? matrixInputsList.ToArray();
			FlexMatrixInputs flexMatrixInputsElement = list.OfType<FlexMatrixInputs>().FirstOrDefault();
			MatrixInputs matrixInputsElement = list.FirstOrDefault(mi => !(mi is FlexMatrixInputs));
			int initialBitNumber = matrixInputsElement != null ? matrixInputsElement.Inputs.Count : 0;
			if (flexMatrixInputsElement != null)
			{
				foreach (BlockConnector connector in flexMatrixInputsElement.Inputs)
				{
					SetBlockConnectorAddress(connector, LogicBufferType.FlexInputBuffer,
					                         OutputBufferBaseAddr + initialBitNumber / DspBitNumber, initialBitNumber % DspBitNumber, 0, 0);
					initialBitNumber++;
				}
			}
		}

		/// <summary>
		/// Constants need no storage of their own. A Logical_0 output points at bit 0, and any
		/// other constant type at bit 1, of word 0 in the constant buffer; this is the same address
		/// the hard pass gives.
		/// </summary>
		private void InitFlexLogicConstantsAddresses(IEnumerable<LogicalConstantElement> logicConstants)
		{
			foreach (LogicalConstantElement lc in logicConstants.Where(lc => lc.IsFlex))
			{
				BlockConnector connector = lc.Outputs[0];
				int initialBitNumber = lc.ConstantType == LogicalConstantType.Logical_0 ? 0 : 1;
				SetBlockConnectorAddress(connector, LogicBufferType.Constant, initialBitNumber / DspBitNumber, initialBitNumber % DspBitNumber, 0, 0);
			}
		}

		protected virtual void InitFlexProgramLiningsAddresses(IEnumerable<ProgramLining> programLinings)
		{
			// Flex linings are numbered after the non-flex ones, in LogicElementIndex order,
			// within the same temp region as hard linings. Example: with 5 non-flex linings, the
			// first flex lining takes bit 5 counted from ProgramLiningsOffsetInTheTempBuffer.
			int initialBitNumber = (programLinings is IList<ProgramLining> ? programLinings : programLinings.ToArray()).Count(pl => !pl.IsFlex);
			foreach (ProgramLining pl in programLinings.Where(pl => pl.IsFlex).OrderBy(x => x.LogicElementIndex))
			{
				SetBlockConnectorAddress(pl.Outputs[0], LogicBufferType.Temp
						                , ProgramLiningsOffsetInTheTempBuffer + initialBitNumber / DspBitNumber
						                , initialBitNumber % DspBitNumber, 0, 0);
				initialBitNumber++;
			}
		}

		/// <summary>
		/// Runs two passes at each scheme level. The first lets a flex input fed directly by a hard
		/// output read that output's buffer, address and mask instead of getting a bit of its own.
		/// The second hands out temp bits to flex elements from _tempBufBitNumber and recurses into
		/// flex subschemes, so the first pass also runs at every nested level.
		/// </summary>
		private void InitializeFlexConnectorsTempAddresses(LogicScheme logicScheme, IList<BlockConnector> tempAddresses)
		{
			//Инициализация временных входов и выходов для Flex блоков
			foreach (LogicalElement elem in logicScheme.Elements.OfType<LogicalElement>().Where(elem => !elem.IsFlex))
			{
				foreach (BlockConnector output in elem.Outputs)
				{
					// Only children whose element is flex are taken; links between hard elements
					// are handled by InitConnectorsTempAddresses. Inputs of own-buffer elements
					// and inputs that already have a buffer code are left alone.
					var flexOnIns = output.GetChildConnectors().Where(conn => conn.Parent.IsFlex).Cast<BlockConnector>();
					foreach (BlockConnector flexOnIn in flexOnIns)
					{
						if (BlockConnectorHasOwnBuffer(flexOnIn) || flexOnIn.BufferCode != LogicBufferType.None)
						{
							continue;
						}
						flexOnIn.BufferCode = output.BufferCode;
						flexOnIn.SetAddress(output.GetAddress(0));
						flexOnIn.SetMask(output.GetMask(), false, false);
					}
				}
			}

			LogicBufferType bufferTypeFlex = GetTempBufFlex();
			foreach (LogicalElement elem in logicScheme.Elements.OfType<LogicalElement>().Where(elem => elem.IsFlex))
			{
				if (elem.Subscheme != null)
				{
					InitializeFlexConnectorsTempAddresses(elem.Subscheme, tempAddresses);
				}
				else
				{
					foreach (BlockConnector input in elem.Inputs)
					{
						// Skipped inputs are those excluded from compilation, those not drawn as a
						// direct line, and those that already have an invert slot; the last check
						// keeps a repeated visit from allocating twice.
						if (input.NotUsedInCompile || input.connectLineMode != ConnectLineMode.Direct ||
						    input.RealInvertMask > 0 || input.RealInvertAddress > 0)
							continue;
						var connectedOutput = input.ConnectedOutputConnector() as BlockConnector;
						// A driving output without an address gets the next bit first, so the
						// input's slot follows its source. Each allocated connector is appended to
						// tempAddresses.
						if (connectedOutput != null && connectedOutput.GetAddress(-1) < 0)
						{
							SetBlockConnectorAddress(connectedOutput, bufferTypeFlex, _tempBufBitNumber / DspBitNumber, _tempBufBitNumber % DspBitNumber, 0, 0);
							_tempBufBitNumber++;
							tempAddresses.Add(connectedOutput);
						}
						// The input also gets its own slot: word _tempBufBitNumber / DspBitNumber,
						// with bit _tempBufBitNumber % DspBitNumber set in the mask. Example: a
						// counter value of DspBitNumber + 3 gives word 1 and mask 8.
						input.realBufferCode = bufferTypeFlex;
						input.RealInvertAddress = _tempBufBitNumber / DspBitNumber;
						input.RealInvertMask = 1 << _tempBufBitNumber % DspBitNumber;
						_tempBufBitNumber++;
						tempAddresses.Add(input);
					}

					// Outputs still unaddressed after the input loop get consecutive bits.
					foreach (BlockConnector output in elem.Outputs.Where(item => item.GetAddress(-1) < 0))
					{
						SetBlockConnectorAddress(output, bufferTypeFlex, _tempBufBitNumber / DspBitNumber, _tempBufBitNumber % DspBitNumber, 0, 0);
						_tempBufBitNumber++;
						tempAddresses.Add(output);
					}

					// A flex RS trigger with a direct output gets an extra invert slot on that
					// output, after its regular address.
					var nvelem = elem as RSTriggerElement;
					if (nvelem != null)
					{
						var output = nvelem.Outputs[0];
						if (output.connectLineMode == ConnectLineMode.Direct)
						{
							output.realBufferCode = bufferTypeFlex;
							output.RealInvertAddress = _tempBufBitNumber / DspBitNumber;
							output.RealInvertMask = 1 << _tempBufBitNumber % DspBitNumber;
							_tempBufBitNumber++;
							tempAddresses.Add(output);
						}
					}
				}
			}
		}

		/// <summary>
		/// Each protect output lands in the Input buffer at its element's Word plus the connector's
		/// BitNumber, so a BitNumber of DspBitNumber or more spills into the following words.
		/// Example: Word 4 with BitNumber DspBitNumber + 2 gives word 5, bit 2.
		/// </summary>
		protected override void InitProtectsAddresses(IEnumerable<ProtectElement> protectElements, int dtBufferOffset)
		{
			foreach (var element in protectElements)
			{
				int word = element.Word;

				foreach (var connector in element.Outputs)
				{
					int bitNumber = word * DspBitNumber + connector.BitNumber;
					SetBlockConnectorAddress(connector, LogicBufferType.Input, bitNumber / DspBitNumber, bitNumber % DspBitNumber, 0, 0);
				}
			}
		}
		/// <summary>
		/// Hard linings are placed by the number in their name, not by their order: number k takes
		/// bit k - 1 counted from ProgramLiningsOffsetInTheTempBuffer. A name number below 1 throws
		/// ArgumentOutOfRangeException naming the lining.
		/// </summary>
		protected override void InitProgramLiningsAddresses(IEnumerable<ProgramLining> programLinings)
		{
			foreach (var pl in programLinings)
			{
				var connector = pl.Outputs[0];

				int bitNum = pl.GetAbsNumberFromName() - 1;
				if (bitNum < 0)
					throw new System.ArgumentOutOfRangeException("bitNum", "Порядковый номер элемента программной накладки " + pl.Name + " неизвестен.");
				SetBlockConnectorAddress(connector, LogicBufferType.Temp, ProgramLiningsOffsetInTheTempBuffer + bitNum / DspBitNumber, bitNum % DspBitNumber, 0, 0);
			}
		}
		/// <summary>
		/// Every constant, flex or not, points at bit 0 (Logical_0) or bit 1 (any other type) of
		/// constant word 0.
		/// </summary>
		protected override void InitLogicConstantsAddresses(IEnumerable<LogicalConstantElement> logicConstants)
		{
			foreach (var lc in logicConstants)
			{
				var connector = lc.Outputs[0];
				int bitNumber = lc.ConstantType == LogicalConstantType.Logical_0 ? 0 : 1;
				SetBlockConnectorAddress(connector, LogicBufferType.Constant, bitNumber / DspBitNumber, bitNumber % DspBitNumber, 0, 0);
			}
		}

		/// <summary>
		/// Buffer that receives hard connector temp bits; overrides can redirect them.
		/// </summary>
		protected virtual LogicBufferType GetTempBuf()
		{
			return LogicBufferType.Temp;
		}
		/// <summary>
		/// By default flex connector temp bits use the same temp buffer as hard ones, which is why
		/// the flex allocation must start above the hard one.
		/// </summary>
		protected virtual LogicBufferType GetTempBufFlex()
		{
			return LogicBufferType.Temp;
		}

		/// <summary>
		/// Hard counterpart of the flex second pass. For non-flex elements, recursing into their
		/// subschemes, it gives driving outputs, inputs, outputs and RS-trigger outputs consecutive
		/// bits from _tempBufBitNumber in the GetTempBuf buffer, and appends each to tempAddresses.
		/// </summary>
		protected void InitConnectorsTempAddresses(LogicScheme logicScheme, IList<BlockConnector> tempAddresses)
		{
			LogicBufferType bufferType = GetTempBuf();
			// Holds one shared bit for unused functional-block outputs. Being local, it gives each
			// scheme level, nested subschemes included, its own shared bit, allocated at most
			// once.
			int tempAddr = -1;

			foreach (LogicalElement elem in logicScheme.Elements.OfType<LogicalElement>().Where(elem => !elem.IsFlex))
			{
				if (elem.Subscheme != null)
				{
					InitConnectorsTempAddresses(elem.Subscheme, tempAddresses);
				}
				else
				{
					foreach (BlockConnector input in elem.Inputs)
					{
						// Same skip rules as the flex pass: excluded from compilation, not a
						// direct line, or already given an invert slot.
						if (input.NotUsedInCompile || input.connectLineMode != ConnectLineMode.Direct
							|| input.RealInvertMask > 0 || input.RealInvertAddress > 0)
							continue;

						BlockConnector connectedOutput = input.ConnectedOutputConnector() as BlockConnector;

						if (connectedOutput != null && connectedOutput.GetAddress(-1) < 0)
						{
							SetBlockConnectorAddress(connectedOutput, bufferType,
								_tempBufBitNumber / DspBitNumber, _tempBufBitNumber % DspBitNumber, 0, 0);
							_tempBufBitNumber++;
							tempAddresses.Add(connectedOutput);
						}

						input.realBufferCode = bufferType;
						input.RealInvertAddress = _tempBufBitNumber / DspBitNumber;
						input.RealInvertMask = 1 << _tempBufBitNumber % DspBitNumber;
						_tempBufBitNumber++;
						tempAddresses.Add(input);
					}

					//Нужно для того, что бы создавались буфера на неподключенные элементы 
					//в протоколе СЦБ, в котором выходы из элементов могут не использоваться
					foreach (BlockConnector output in elem.Outputs.Where(item => item.GetAddress(-1) < 0))
					{
						// All unused outputs of functional blocks at this level point at one
						// single bit, allocated the first time one is met, instead of each taking
						// a bit of its own.
						if (output.NotUsedInCompile && elem is FunctionalBlockElement)
						{
							if (tempAddr < 0)
							{
								tempAddr = _tempBufBitNumber;
								_tempBufBitNumber++;
							}
							SetBlockConnectorAddress(output, bufferType, tempAddr / DspBitNumber, tempAddr % DspBitNumber, 0, 0);
							tempAddresses.Add(output);
						}
						else
						{
							SetBlockConnectorAddress(output, bufferType,
								_tempBufBitNumber / DspBitNumber, _tempBufBitNumber % DspBitNumber, 0, 0);
							_tempBufBitNumber++;
							tempAddresses.Add(output);
						}
					}


					// A direct RS trigger output gets an extra invert slot after its regular
					// address.
					var nvelem = elem as RSTriggerElement;
					if (nvelem != null)
					{
						var output = nvelem.Outputs[0];

						if (output.connectLineMode == ConnectLineMode.Direct)
						{
							output.realBufferCode = bufferType;
							output.RealInvertAddress = _tempBufBitNumber / DspBitNumber;
							output.RealInvertMask = 1 << _tempBufBitNumber % DspBitNumber;
							_tempBufBitNumber++;
							tempAddresses.Add(output);
						}
					}
				}
			}
		}

		/// <summary>
		/// Routes the base-class hook to InitConnectorsTempAddresses.
		/// </summary>
		protected override void InitializeConnectorsTempAddresses(LogicScheme logicScheme, IList<BlockConnector> tempAddresses)
		{
			InitConnectorsTempAddresses(logicScheme, tempAddresses);
		}

		/// <summary>
		/// Connectors of these element kinds get fixed addresses in their own placement step, so
		/// the flex first pass must not overwrite them with a hard output's address.
		/// </summary>
		protected override bool BlockConnectorHasOwnBuffer(BlockConnector bconn)
		{
			LogicalElement parent = bconn.Parent;
			return (parent is ProtectElement || parent is LogicalConstantElement || parent is ProgramLining || parent is ReceptionChain) || parent is MatrixInputs;
		}
		
		/// <summary>
		/// Switch-resource chains get Word = SwitchResourcesOffsetInTheTempBuffer, and their
		/// outputs go to the temp buffer through InitSwitchResourceConnectorAddress. Other chains
		/// go to the buffer ElementBufferLink maps their type to, at Word + BitNumber /
		/// DspBitNumber. A type missing from ElementBufferLink leaves its connectors unaddressed.
		/// </summary>
		protected override void InitReceptionChainsAddresses(IEnumerable<ReceptionChain> receptionChains)
		{
			foreach (ReceptionChain receptionChain in receptionChains)
			{
				if (receptionChain.ReceptionChainElement == ReceptionChainElementType.SwitchResourceReceiving)
					receptionChain.Word = SwitchResourcesOffsetInTheTempBuffer;
				foreach (BlockConnector conn in receptionChain.Outputs)
				{
					if (receptionChain.ReceptionChainElement == ReceptionChainElementType.SwitchResourceReceiving)
						InitSwitchResourceConnectorAddress(conn, receptionChain);
					else if (ElementBufferLink.Keys.Any(key => key == receptionChain.ReceptionChainElement))
						SetBlockConnectorAddress(conn, ElementBufferLink[receptionChain.ReceptionChainElement], receptionChain.Word + conn.BitNumber / DspBitNumber, conn.BitNumber % DspBitNumber, 0, 0);
				}
			}
		}

		protected virtual void InitSwitchResourceConnectorAddress(BlockConnector connector, ReceptionChain receptionChain)
		{
			SetBlockConnectorAddress(connector, LogicBufferType.Temp, receptionChain.Word + connector.BitNumber / DspBitNumber, connector.BitNumber % DspBitNumber, 0, 0);
		}

		/// <summary>
		/// DTs are ordered by the number parsed from their name, so placement follows that
		/// numbering rather than the element list order.
		/// </summary>
		protected virtual IEnumerable<DTElement> GetOrderedDTs(IEnumerable<DTElement> dtElements)
		{
			return dtElements.OrderBy<DTElement, int>(GetElementNumberFromName);
		}

		/// <summary>
		/// Timed monostables come first, then interrupted ones, each group sorted by name number.
		/// Union drops an element that appears in both lists, so it gets only one slot.
		/// </summary>
		protected virtual IEnumerable<MonostableConstantBase> GetOrderdMOCs(IEnumerable<MonostableConstantBase> tmocs, IEnumerable<MonostableConstantBase> imocs)
		{
			return tmocs.OrderBy<MonostableConstantBase, int>(GetElementNumberFromName)
				.Union(imocs.OrderBy<MonostableConstantBase, int>(GetElementNumberFromName));
		}

		/// <summary>
		/// Counters are sorted by GetAbsNumber.
		/// </summary>
		protected virtual IEnumerable<CounterElement> GetOrderdCounters(IEnumerable<CounterElement> counters)
		{
			return counters.OrderBy(cntr => cntr.GetAbsNumber()).ToArray();
		}

		/// <summary>
		/// Generators keep the order in which they appear in the element list; no sorting is
		/// applied.
		/// </summary>
		protected virtual IEnumerable<PulseGenerator> GetOrderdPulseGenerators(List<PulseGenerator> pulseGenerators)
		{
			return pulseGenerators.ToArray();
		}

		/// <summary>
		/// ChRoms are ordered by LogicElementIndex, for both hard and flex placement.
		/// </summary>
		protected virtual IEnumerable<ChRom> GetOrderdChRoms(List<ChRom> chRoms)
		{
			return chRoms.OrderBy(x => x.LogicElementIndex).ToArray();
		}

		/// <summary>
		/// The default start of hard element settings words comes from the scheme's buffer layout.
		/// The lining count is unused here and is available to overrides.
		/// </summary>
		protected virtual int GetElementsOffsetInLogicSettingsBuffer(MainLogicScheme logicScheme, int programLiningCount)
		{
			return logicScheme.LzgLogicBuffers.GetElementsOffsetInLogicSettingsBuffer();
		}

		protected virtual int GetElementsOffsetInTempLogicBuffer(MainLogicScheme logicScheme, int programLiningCount)
		{
			return logicScheme.LzgLogicBuffers.GetElementsOffsetInTempLogicBuffer();
		}

		/// <summary>
		/// Flex settings and flex temp words start at word 0 by default.
		/// </summary>
		protected virtual int GetElementsOffsetInFlexLogicSettingsBuffer(int programLiningCount)
		{
			return 0;
		}

		protected virtual int GetElementsOffsetInTempFlexLogicBuffer(int programLiningCount)
		{
			return 0;
		}

		protected virtual int GetProgramLiningsOffsetInTempLogicBuffer(MainLogicScheme logicScheme)
		{
			return logicScheme.LzgLogicBuffers.GetProgramLiningsOffsetInTempLogicBuffer();
		}

		/// <summary>
		/// Switch resources start right at the end of the temp region, the same bound
		/// CalculateFlexConnectorsTempAddressesFirstBit uses.
		/// </summary>
		protected virtual int GetSwitchResourcesOffsetInTempLogicBuffer(MainLogicScheme logicScheme)
		{
			return logicScheme.LzgLogicBuffers.GetTempSizeInTempLogicBuffer();
		}

		/// <summary>
		/// Maps each reception-chain type to the buffer its outputs are placed in by
		/// InitReceptionChainsAddresses. One buffer can serve several types, for example
		/// SwitchKeybordStartReby for both KeyOnPanelStart and TurnOffIndication; their bits are
		/// then placed at each chain's own Word.
		/// </summary>
		protected Dictionary<ReceptionChainElementType, LogicBufferType> ElementBufferLink = new Dictionary
			<ReceptionChainElementType, LogicBufferType>
			{
				{ReceptionChainElementType.TimeSynchronizationInput, LogicBufferType.Input},
				{ReceptionChainElementType.SettingsOutput, LogicBufferType.Output},
				{ReceptionChainElementType.OscillographStartInput, LogicBufferType.OscillographicControlInBuffer},
				{ReceptionChainElementType.SettingsGroupChangingFlagOutput, LogicBufferType.CommonOutputBuffer},
				{ReceptionChainElementType.ErrorOfGeneralFunctioningFlag, LogicBufferType.COMTRADEBuffer},
				{ReceptionChainElementType.AlarmOnFlag, LogicBufferType.AlarmCOMTRADEBuffer},
				{ReceptionChainElementType.ActivationFunctionOutput, LogicBufferType.InputEmulation},
				{ReceptionChainElementType.SettingsGroupChangingFlagInput, LogicBufferType.ReceptionBuffer},
				{ReceptionChainElementType.SettingsGroupChangingOutput, LogicBufferType.SwitchGroupReby},
				{ReceptionChainElementType.KeyOnPanelBlock, LogicBufferType.SwitchKeybordBlockReby},
				{ReceptionChainElementType.KeyOnPanelStop, LogicBufferType.SwitchKeybordStopReby},
				{ReceptionChainElementType.KeyOnPanelStart, LogicBufferType.SwitchKeybordStartReby},
				{ReceptionChainElementType.KeyOnPanelOscillograph, LogicBufferType.SwitchKeybordOscillographReby},
				{ReceptionChainElementType.KeyOnPanelReset, LogicBufferType.SwitchKeybordResetReby},
				{ReceptionChainElementType.MatrixInputs, LogicBufferType.MatrixInputBuffer},
				{ReceptionChainElementType.MatrixOutput, LogicBufferType.MatrixOutputBuffer},
				{ReceptionChainElementType.TriggerSchemeFlagInput, LogicBufferType.TriggerSchemeReceptionBuffer},
				{ReceptionChainElementType.TriggerSchemeFlagOutput, LogicBufferType.TriggerSchemeOutputBuffer},
				{ReceptionChainElementType.TriggerSchemeFlag, LogicBufferType.TriggerSchemeCOMTRADEBuffer},
				{ReceptionChainElementType.TurnOffIndication, LogicBufferType.SwitchKeybordStartReby},
				{ReceptionChainElementType.IndicatorSB, LogicBufferType.INSBuffer},
				{ReceptionChainElementType.IndicatorSR, LogicBufferType.INSRBuffer},
				{ReceptionChainElementType.OscillographStart, LogicBufferType.OscillographicControlOutBuffer},
				{ReceptionChainElementType.IndicatorCombination, LogicBufferType.IndicatorCombinationBuffer},
				{ReceptionChainElementType.DKI3Onotputs, LogicBufferType.DKI3OutputBuffer},
				{ReceptionChainElementType.KeyOnPanelChoice, LogicBufferType.SwitchKeybordСhoiceReby},
				{ReceptionChainElementType.KeyOnPanelIndication, LogicBufferType.SwitchKeyboardIndicationEmulation },
				{ReceptionChainElementType.OveloadInputFlag, LogicBufferType.OverloadCOMTRADEBuffer},
				{ReceptionChainElementType.DefenceFlagModuleOut, LogicBufferType.DevelopmentGroupOutput},
				{ReceptionChainElementType.KeypadKeyChoice, LogicBufferType.SwitchKeybordСhoiceEmulation },
				{ReceptionChainElementType.KeypadKeyBlock, LogicBufferType.SwitchKeybordBlockEmulation},
				{ReceptionChainElementType.KeypadKeyStop, LogicBufferType.SwitchKeybordStopEmulation},
				{ReceptionChainElementType.KeypadKeyStart, LogicBufferType.SwitchKeybordStartEmulation},
				{ReceptionChainElementType.KeypadKeyOscillograph, LogicBufferType.SwitchKeybordOscillographEmulation},
				{ReceptionChainElementType.KeypadKeyReset, LogicBufferType.SwitchKeybordResetEmulation},
				{ReceptionChainElementType.ExtendedInput1, LogicBufferType.ExtendedInputBuffer1},
				{ReceptionChainElementType.ExtendedInput2, LogicBufferType.ExtendedInputBuffer2},
				{ReceptionChainElementType.ExtendedInput3, LogicBufferType.ExtendedInputBuffer3},
				{ReceptionChainElementType.ExtendedInput4, LogicBufferType.ExtendedInputBuffer4},
				{ReceptionChainElementType.ExtendedOutput1, LogicBufferType.ExtendedOutputBuffer1},
				{ReceptionChainElementType.ExtendedOutput2, LogicBufferType.ExtendedOutputBuffer2},
				{ReceptionChainElementType.ExtendedOutput3, LogicBufferType.ExtendedOutputBuffer3},
				{ReceptionChainElementType.ExtendedOutput4, LogicBufferType.ExtendedOutputBuffer4},
				{ReceptionChainElementType.ExtendedFlag1, LogicBufferType.ExtendedFlagBuffer1},
				{ReceptionChainElementType.ExtendedFlag2, LogicBufferType.ExtendedFlagBuffer2},
				{ReceptionChainElementType.ExtendedFlag3, LogicBufferType.ExtendedFlagBuffer3},
				{ReceptionChainElementType.ExtendedFlag4, LogicBufferType.ExtendedFlagBuffer4},
				{ReceptionChainElementType.ExtendedFlag5, LogicBufferType.ExtendedFlagBuffer5}
			};
	}
}
