/*
 * Turns memory blocks read from a terminal, and the results of writes to it, into tag values for
 * this partial TermTagManager. Read results arrive in ISubscriber.Handle and are routed by client
 * id. Most branches check the block address in the first four bytes, unpack bits or doubles from
 * the bytes after it, save the tags, and set a TagWaitGroups flag in Current.
 * ISubscriber.HandleError sets the same flags and adds error bits to status, so a failed read
 * still counts toward completion. Write results go through Handle/HandleError with MemWriterInfo,
 * which either report through WriteSettingsComplete or chain to a further write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Memory;
using Melrevio.ARM;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Properties;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.UUtils;

namespace Melrevio.ARM;

public partial class TermTagManager : ISubscriber, ISubscriberWrite, IAnMeasuresSubscriber, IDisposable
{
	/// <summary>
	/// Returns an empty list unless the terminal has a config and IsADSP2191 is true. Otherwise it
	/// makes one tag per event of the first registrator group named "MatrixOut". The tag's index is
	/// the event's BitIndex, plus paddingBits for events at or after indicationCircuitCount.
	/// </summary>
	private List<TermTagInfo<object>> CreateDiscreteMatrixOutTags2()
	{
		List<TermTagInfo<object>> list = new List<TermTagInfo<object>>();
		if (m_Terminal?.Config != null && m_Terminal.IsADSP2191)
		{
			int paddingBits = 0;
			int indicationCircuitCount = 0;
			// Without an indication block both counters stay 0, so no event is shifted.
			if (m_Terminal.Config91.BlockList.IndicationBlock != null)
			{
				indicationCircuitCount = ((LzgDigitalBlock)m_Terminal.Config91.BlockList.IndicationBlock.LzgBlock).CircuitsCount;
				// Events past the indication circuits are shifted so they start on the next 16-bit
				// word. For example, 20 circuits leave 20 % 16 = 4 bits used, so paddingBits = 12 and
				// event 20 maps to bit BitIndex + 12.
				if (indicationCircuitCount % 16 != 0)
				{
					paddingBits = 16 - indicationCircuitCount % 16;
				}
			}
			foreach (CZGRegistratorGroup item in m_Terminal.Config91.Registrator)
			{
				if (!item.Name.Equals("MatrixOut"))
				{
					continue;
				}
				for (int i = 0; i < item.EventCount; i++)
				{
					// A blank event name is replaced by a number that restarts every 32 events.
					// For example, unnamed event 33 gives 33 % 32 + 1 = 2, so its tag is named
					// "[2]".
					list.Add(new TermTagInfo<object>($"{"Discrete"}.{"MatrixOut"}.[{((item[i].Name.Trim() == string.Empty) ? ((i % 32 + 1).ToString()) : item[i].Name.Trim())}]", item[i].BitIndex + ((i >= indicationCircuitCount) ? paddingBits : 0), 0));
				}
				// Only the first group named "MatrixOut" is used; later groups with the same name
				// are ignored.
				break;
			}
		}
		return list;
	}

	/// <summary>
	/// The handler unsubscribes itself first, so it runs once for each subscription. In delete mode
	/// it queues the deletions, reports Ok and returns without setting any wait group. Otherwise it
	/// records the newest file name and marks the oscillography group as done.
	/// </summary>
	private void TermOscillography_ReadOscFilesCompleteHandler(object sender, EventArgs e)
	{
		m_Terminal.TermOscillography.ReadOscFilesCompleteHandler -= TermOscillography_ReadOscFilesCompleteHandler;
		if (deleteAfterUpdateOsc)
		{
			// The loop runs over a copy made by ToList, so changes to OscillFiles while tasks are
			// queued do not disturb it.
			foreach (TermOscillography.OscillFileItem item in m_Terminal.TermOscillography.OscillFiles.ToList())
			{
				string path = Path.Combine(Features.OscillPath, item.Name);
				m_Terminal.fileManager.AddTask(1016, 0, FileOperationType.Delete, path, path, null, null);
				// Companion file names swap every ".a" in the name for "_o" and append an
				// extension. For example, "rec.a" gives "rec_o" followed by DatFileExtension.
				path = Path.Combine(Features.OscillPath, item.Name.Replace(".a", "_o") + Features.DatFileExtension);
				m_Terminal.fileManager.AddTask(1016, 0, FileOperationType.Delete, path, path, null, null);
				path = Path.Combine(Features.OscillPath, item.Name.Replace(".a", "_o") + Features.CfgFileExtension);
				m_Terminal.fileManager.AddTask(1016, 0, FileOperationType.Delete, path, path, null, null);
				path = Path.Combine(Features.OscillPath, item.Name.Replace(".a", "_o") + Features.HdrFileExtension);
				m_Terminal.fileManager.AddTask(1016, 0, FileOperationType.Delete, path, path, null, null);
			}
			// Ok is reported as soon as the tasks are queued; this method does not wait for them
			// to run.
			WriteSettingsComplete(SettingsWriteStatusCode.Ok);
			return;
		}
		// With no files the tag is set to an empty string; otherwise it takes the name of the file
		// with the latest FileInfo.Date.
		LastOscillFileNameTag.Value = (m_Terminal.TermOscillography.OscillFiles.Any() ? m_Terminal.TermOscillography.OscillFiles.OrderByDescending((TermOscillography.OscillFileItem x) => x.FileInfo.Date).FirstOrDefault().Name : string.Empty);
		LastOscillFileNameTag.Save();
		Current |= TagWaitGroups.OscillBuffersState;
		CheckForComplited();
	}

	/// <summary>
	/// With no config the method returns before setting any flag or calling CheckForComplited.
	/// Every case falls through to CheckForComplited. Any exception is logged and handed to
	/// HandleError, which marks the group and an error status so the update can still finish.
	/// </summary>
	void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
	{
		try
		{
			if (m_Terminal.Config == null)
			{
				return;
			}
			switch (clientid)
			{
			case 2:
			{
				// The first four bytes carry the block address; values start at byte 4.
				int blockAddress = Utils.ByteArrayToInt(data, 0);
				int offset = 4;
				if (blockAddress == lzgMemoryBlockAnaloguesData.Address)
				{
					DateTime now = DateTime.Now;
					lock (AnalogueTags)
					{
						// Tags are taken in groups of three, and only the first two of each group
						// are filled from consecutive doubles. For example, tags 0 and 1 read
						// bytes 4..11 and 12..19, tags 3 and 4 read bytes 20..35, and tag 2 is
						// left unchanged. The count must be a multiple of three.
						for (int i = 0; i < AnalogueTags.Count; i += 3)
						{
							AnalogueTags[i].Value = BitConverter.ToDouble(data.ToArray(), offset);
							AnalogueTags[i].Save();
							AnalogueTags[i].Date = now;
							offset += 8;
							AnalogueTags[i + 1].Value = BitConverter.ToDouble(data.ToArray(), offset);
							AnalogueTags[i + 1].Save();
							AnalogueTags[i + 1].Date = now;
							offset += 8;
						}
					}
					// The Analogue flag is set only when the address matches, unlike cases 15 to
					// 18, which set their flag for any address.
					Current |= TagWaitGroups.Analogue;
				}
				break;
			}
			case 15:
			{
				int blockAddress = Utils.ByteArrayToInt(data, 0);
				if (blockAddress == lzgMemoryBlockImos.Address)
				{
					DateTime now = DateTime.Now;
					foreach (TermTagInfo<object> imosTag in ImosTags)
					{
						// Bits are read least significant first from the byte Index / 8. For
						// example, Index 13 reads data[5] with mask 1 << 5 = 0x20.
						imosTag.Value = (((data[4 + imosTag.Index / 8] & (1 << imosTag.Index % 8)) > 0) ? 1 : 0);
						imosTag.Save();
						imosTag.Date = now;
					}
				}
				// The flag is set even when the address differs, so a reply for another block
				// still completes this group.
				Current |= TagWaitGroups.Imos;
				break;
			}
			case 16:
			{
				int blockAddress = Utils.ByteArrayToInt(data, 0);
				if (blockAddress == lzgMemoryBlockInOutProtect.Address)
				{
					DateTime now = DateTime.Now;
					foreach (TermTagInfo<object> inOutProtectTag in InOutProtectTags)
					{
						inOutProtectTag.Value = (((data[4 + inOutProtectTag.Index / 8] & (1 << inOutProtectTag.Index % 8)) > 0) ? 1 : 0);
						inOutProtectTag.Save();
						inOutProtectTag.Date = now;
					}
				}
				Current |= TagWaitGroups.InOutProtect;
				break;
			}
			case 17:
			{
				int blockAddress = Utils.ByteArrayToInt(data, 0);
				if (blockAddress == lzgMemoryBlockPrc.Address)
				{
					DateTime now = DateTime.Now;
					// Two leading bytes are skipped unless the supply-and-control block contains
					// digital inputs. With the offset of 2, Index 3 reads data[6], bit 3.
					int prcByteOffset = ((m_Terminal.Config91 != null && m_Terminal.Config91.BlockList.IsSupplyAndControlContainsDigitalInputs) ? 0 : 2);
					foreach (TermTagInfo<object> prcTag in PrcTags)
					{
						prcTag.Value = (((data[4 + prcByteOffset + prcTag.Index / 8] & (1 << prcTag.Index % 8)) > 0) ? 1 : 0);
						prcTag.Save();
						prcTag.Date = now;
					}
				}
				Current |= TagWaitGroups.Prc;
				break;
			}
			case 18:
			{
				int blockAddress = Utils.ByteArrayToInt(data, 0);
				if (blockAddress == lzgMemoryBlockMatrixOut.Address)
				{
					DateTime now = DateTime.Now;
					foreach (TermTagInfo<object> matrixOutTag in MatrixOutTags)
					{
						matrixOutTag.Value = (((data[4 + matrixOutTag.Index / 8] & (1 << matrixOutTag.Index % 8)) > 0) ? 1 : 0);
						matrixOutTag.Save();
						matrixOutTag.Date = now;
					}
				}
				Current |= TagWaitGroups.MatrixOut;
				break;
			}
			case 19:
			{
				int blockAddress = Utils.ByteArrayToInt(data, 0);
				// This case fills the same SSFTags as case 20 but compares against the PSW block
				// address from the memory map. Both cases set SSF only on a match.
				if (blockAddress == m_Terminal.MemMapManager.OPCServerPSWBlockAddress)
				{
					DateTime now = DateTime.Now;
					foreach (TermTagInfo<object> ssfTag in SSFTags)
					{
						ssfTag.Value = (((data[4 + ssfTag.Index / 8] & (1 << ssfTag.Index % 8)) > 0) ? 1 : 0);
						ssfTag.Save();
						ssfTag.Date = now;
					}
					Current |= TagWaitGroups.SSF;
				}
				break;
			}
			case 20:
			{
				int blockAddress = Utils.ByteArrayToInt(data, 0);
				if (blockAddress == lzgMemoryBlockSSF.Address)
				{
					DateTime now = DateTime.Now;
					foreach (TermTagInfo<object> ssfTag in SSFTags)
					{
						ssfTag.Value = (((data[4 + ssfTag.Index / 8] & (1 << ssfTag.Index % 8)) > 0) ? 1 : 0);
						ssfTag.Save();
						ssfTag.Date = now;
					}
					Current |= TagWaitGroups.SSF;
				}
				break;
			}
			case 4:
			{
				int blockAddress = Utils.ByteArrayToInt(data, 0);
				if (blockAddress == lzgMemoryBlockDC.Address)
				{
					// One counter runs across every output in config order, so ProtectOutputTags
					// must be built in the same order as these loops.
					int protectOutputTagIndex = 0;
					if (m_Terminal.IsADSP2191)
					{
						foreach (CzgProtect2 protect in m_Terminal.Config91.ProtectList)
						{
							foreach (CzgProtectOutput2 output in protect.Outputs)
							{
								ProtectOutputTags[protectOutputTagIndex].Value = (((data[4 + output.SrabBit / 8] & (1 << output.SrabBit % 8)) > 0) ? 1 : 0) != 0;
								ProtectOutputTags[protectOutputTagIndex].Save();
								ProtectOutputTags[protectOutputTagIndex].Date = DateTime.Now;
								protectOutputTagIndex++;
							}
						}
					}
					else
					{
						// On other terminals only entries of type Protect add outputs, so other
						// protect types take no tag slots.
						foreach (CZGProtect protect in m_Terminal.Config81.ProtectList)
						{
							if (protect.ProtectType != CZGProtectType.Protect)
							{
								continue;
							}
							foreach (CZGProtectOutput output in protect.OutputList)
							{
								ProtectOutputTags[protectOutputTagIndex].Value = (((data[4 + output.SRAB_ZA_Bit / 8] & (1 << output.SRAB_ZA_Bit % 8)) > 0) ? 1 : 0) != 0;
								ProtectOutputTags[protectOutputTagIndex].Save();
								ProtectOutputTags[protectOutputTagIndex].Date = DateTime.Now;
								protectOutputTagIndex++;
							}
						}
					}
				}
				Current |= TagWaitGroups.ProtectOutput;
				break;
			}
			case 7:
				// This read reports through WriteSettingsComplete instead of a wait group, and
				// returns Error on ADSP2191 terminals.
				if (!m_Terminal.IsADSP2191)
				{
					// DIGINPUTWORKEDTag holds "any input set" and DIGINPUTALLWORKEDTag "all inputs
					// set". An empty receptList gives 0 and 1.
					bool inputWorked = false;
					// The first loop stops at the first set input. The second loop below stops at
					// the first clear one.
					foreach (CZGReceptCircuit recept in receptList)
					{
						inputWorked = (data[4 + recept.BitIndex / 8] & (1 << recept.BitIndex % 8)) > 0;
						if (inputWorked)
						{
							break;
						}
					}
					DIGINPUTWORKEDTag.Value = (inputWorked ? 1 : 0);
					DIGINPUTWORKEDTag.Save();
					inputWorked = true;
					foreach (CZGReceptCircuit recept in receptList)
					{
						inputWorked = (data[4 + recept.BitIndex / 8] & (1 << recept.BitIndex % 8)) > 0;
						if (!inputWorked)
						{
							break;
						}
					}
					DIGINPUTALLWORKEDTag.Value = (inputWorked ? 1 : 0);
					DIGINPUTALLWORKEDTag.Save();
					WriteSettingsComplete(SettingsWriteStatusCode.Ok);
				}
				else
				{
					WriteSettingsComplete(SettingsWriteStatusCode.Error);
				}
				break;
			case 8:
			case 9:
			{
				// The payload after the address holds a mode word, then LED words, relay words,
				// virtual words and a second set of LED words. For example, with 2 LED, 3 relay
				// and 1 virtual word, LEDs are bytes 2..5, relays 6..11, virtual 12..13 and the
				// second LEDs 14..17.
				byte[] payload = data.Skip(4).ToArray();
				int byteCount = payload.Count();
				// A payload shorter than the buffer size in words is not decoded, but the group is
				// still marked.
				if (byteCount / 2 >= _testBlockBufSizeInWords)
				{
					TESTBLOCKMODETag.Value = BitConverter.ToInt16(payload, 0);
					TESTBLOCKMODETag.Save();
					int offset = 2;
					byte[] ledBytes = payload.Skip(offset).Take(2 * _ledWordsCount).ToArray();
					offset += ledBytes.Count();
					byte[] relayBytes = payload.Skip(offset).Take(2 * _relayWordsCount).ToArray();
					offset += relayBytes.Count();
					// The virtual bytes are read only to move the offset past them.
					byte[] virtualBytes = payload.Skip(offset).Take(2 * _virtualWordsCount).ToArray();
					offset += virtualBytes.Count();
					BitArray secondLedBits = new BitArray(payload.Skip(offset).Take(2 * _ledWordsCount).ToArray());
					int relayBitIndex = 0;
					int relayTagIndex = 0;
					BitArray sectionBits = new BitArray(relayBytes);
					// Each output block takes one word of relay bits: its enabled outputs first,
					// then a skip to the next word. For example, with a 16-bit word and 5 enabled
					// outputs, bits 0..4 are read and the next block starts at bit 16.
					foreach (CzgDigitalBlock digitalOutputBlock in digitalOutputBlockList)
					{
						int enabledOutputCount = digitalOutputBlock.Circuits.OfType<CzgDigitalOutputBlockCircuit>().Count((CzgDigitalOutputBlockCircuit circuit) => circuit.OutputEnabled);
						for (int j = 0; j < enabledOutputCount; j++)
						{
							RelayBitTags[relayTagIndex].Value = sectionBits[relayBitIndex++];
							RelayBitTags[relayTagIndex++].Save();
						}
						relayBitIndex += Features.WordBitsCount - enabledOutputCount;
					}
					sectionBits = new BitArray(ledBytes);
					for (int k = 0; k < LedBitTags.Count; k++)
					{
						// A clear first bit gives 0. If the first bit is set, a set second bit
						// gives 1 and a clear one gives 2.
						LedBitTags[k].Value = (LedState)(sectionBits[k] ? (secondLedBits[k] ? 1 : 2) : 0);
						LedBitTags[k].Save();
					}
				}
				Current |= TagWaitGroups.TestBlockState;
				break;
			}
			case 12:
			{
				byte[] payload = data.Skip(4).ToArray();
				// At least two bytes are needed for the flags word. Bit 0 feeds the emulation flag
				// and bit 1 the oscillography flag.
				if (payload.Count() > 1)
				{
					short modeFlags = BitConverter.ToInt16(payload, 0);
					LOGICBUFFEREMULFLAGTag.Value = (modeFlags & 1) != 0;
					LOGICBUFFEREMULFLAGTag.Save();
					BLOCKOSCILLOGRAPHYFLAGTag.Value = (modeFlags & 2) != 0;
					BLOCKOSCILLOGRAPHYFLAGTag.Save();
					payload = payload.Skip(2).ToArray();
					BitArray maskBits = new BitArray(payload);
					// Masks are updated only when the payload has a bit for every mask tag. An
					// entry marked NotNeededMask is always true, whatever its bit says.
					if (maskBits.Count >= LogicEmulBufferMaskTags.Count)
					{
						for (int l = 0; l < LogicEmulBufferMaskTags.Count; l++)
						{
							LogicEmulBufferMaskTags[l].Value = maskBits[l] || LogicBuffersTags[l].NotNeededMask;
							LogicEmulBufferMaskTags[l].Save();
						}
					}
				}
				Current |= TagWaitGroups.EmulLogicParamsState;
				break;
			}
			case 14:
				// Only ADSP2191 terminals parse hardware data. Other terminals still set the read
				// flag and the wait group.
				if (m_Terminal.IsADSP2191)
				{
					byte[] hardwareConfigurationData = data.Skip(4).ToArray();
					IList<BlockHardwareConfigurationData> hardwareConfigurationOfBlocks = TerminalCodeMemoryDataParser.GetHardwareConfigurationOfBlocks(hardwareConfigurationData);
					lock (HardwareModulesTags)
					{
						DateTime now = DateTime.Now;
						// The loop stops at the shorter of the tag list and the parsed block list.
						// Columns 2 to 8 are filled, and the loader version is written in hex, so
						// 255 becomes "FF".
						for (int moduleIndex = 0; moduleIndex < HardwareModulesTags.Count; moduleIndex++)
						{
							if (moduleIndex >= hardwareConfigurationOfBlocks.Count)
							{
								break;
							}
							HardwareModulesTags[moduleIndex][2].Value = hardwareConfigurationOfBlocks[moduleIndex].BarCode.ToString();
							HardwareModulesTags[moduleIndex][2].Save();
							HardwareModulesTags[moduleIndex][2].Date = now;
							HardwareModulesTags[moduleIndex][3].Value = hardwareConfigurationOfBlocks[moduleIndex].Code.ToString();
							HardwareModulesTags[moduleIndex][3].Save();
							HardwareModulesTags[moduleIndex][3].Date = now;
							HardwareModulesTags[moduleIndex][4].Value = hardwareConfigurationOfBlocks[moduleIndex].BlockType2.ToString();
							HardwareModulesTags[moduleIndex][4].Save();
							HardwareModulesTags[moduleIndex][4].Date = now;
							HardwareModulesTags[moduleIndex][5].Value = hardwareConfigurationOfBlocks[moduleIndex].BlockSubType2.ToString();
							HardwareModulesTags[moduleIndex][5].Save();
							HardwareModulesTags[moduleIndex][5].Date = now;
							HardwareModulesTags[moduleIndex][6].Value = hardwareConfigurationOfBlocks[moduleIndex].CardVersion.ToString();
							HardwareModulesTags[moduleIndex][6].Save();
							HardwareModulesTags[moduleIndex][6].Date = now;
							HardwareModulesTags[moduleIndex][7].Value = hardwareConfigurationOfBlocks[moduleIndex].BlockLoaderVersion.ToString("X");
							HardwareModulesTags[moduleIndex][7].Save();
							HardwareModulesTags[moduleIndex][7].Date = now;
							HardwareModulesTags[moduleIndex][8].Value = hardwareConfigurationOfBlocks[moduleIndex].BlockAKVersion.ToString();
							HardwareModulesTags[moduleIndex][8].Save();
							HardwareModulesTags[moduleIndex][8].Date = now;
						}
					}
				}
				hardwareConfigurtionOfBlocksReaded = true;
				Current |= TagWaitGroups.HardwareModulesState;
				break;
			}
			CheckForComplited();
		}
		catch (Exception ex)
		{
			// After logging, HandleError marks the client's group so that completion can still be
			// reached.
			DebugManager.AppendDebugMessageWithLevel(string.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_Error, ex.Message + Environment.NewLine + ex.StackTrace), DebugLevel.ServiceMessage);
			((ISubscriber)this).HandleError(data, memreaderinfo, clientid);
		}
	}

	/// <summary>
	/// Marks the client's wait group and adds an error code, so a failed read still counts as done.
	/// Case 7 only logs: it sets no flag and never calls WriteSettingsComplete. Completion here is
	/// tested directly against WaitGroups instead of through CheckForComplited.
	/// </summary>
	void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
	{
		if (m_Terminal.Config == null)
		{
			return;
		}
		switch (clientid)
		{
		case 2:
			Current |= TagWaitGroups.Analogue;
			status |= UpdateStatusCode.AnalogueError;
			break;
		case 15:
			Current |= TagWaitGroups.Imos;
			status |= UpdateStatusCode.DiscreteError;
			break;
		case 16:
			Current |= TagWaitGroups.InOutProtect;
			status |= UpdateStatusCode.DiscreteError;
			break;
		case 17:
			Current |= TagWaitGroups.Prc;
			status |= UpdateStatusCode.DiscreteError;
			break;
		case 18:
			Current |= TagWaitGroups.MatrixOut;
			status |= UpdateStatusCode.DiscreteError;
			break;
		case 19:
		case 20:
			Current |= TagWaitGroups.SSF;
			status |= UpdateStatusCode.DiscreteError;
			break;
		case 4:
			Current |= TagWaitGroups.ProtectOutput;
			status |= UpdateStatusCode.ProtectOutputError;
			break;
		case 7:
			DebugManager.AppendDebugMessageWithLevel(Resources.TermTagManager_ErrorReadingDigitalInputs, DebugLevel.AutoMessage);
			break;
		case 8:
		case 9:
			Current |= TagWaitGroups.TestBlockState;
			DebugManager.AppendDebugMessageWithLevel(Resources.TermTagManager_ErrorReadingRelayState, DebugLevel.AutoMessage);
			break;
		case 12:
			Current |= TagWaitGroups.EmulLogicParamsState;
			DebugManager.AppendDebugMessageWithLevel(Resources.TermTagManager_ErrorReadingAutotestParams, DebugLevel.AutoMessage);
			status |= UpdateStatusCode.DiscreteError;
			break;
		case 14:
			Current |= TagWaitGroups.HardwareModulesState;
			DebugManager.AppendDebugMessageWithLevel(Resources.TermTagManager_ErrorReadingAutotestParams, DebugLevel.AutoMessage);
			status |= UpdateStatusCode.DiscreteError;
			break;
		}
		if (Current == WaitGroups)
		{
			OnUpdateComplete(new UpdateTagsEventArgs(status));
		}
	}

	/// <summary>
	/// Handles write acknowledgements. Case 8 chains to a second test-block write instead of
	/// finishing. Case 10 only logs. Case 12 chains to WriteLogicBuffers when the emulation flag is
	/// set, so that tag must hold a bool. Unlisted client ids are ignored.
	/// </summary>
	public void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
	{
		switch (clientid)
		{
		case 5:
			DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_SetTestRelaySucc, DebugLevel.AutoMessage);
			WriteSettingsComplete(SettingsWriteStatusCode.Ok);
			break;
		case 6:
			DebugManager.AppendDebugMessageWithLevel(Resources.TermTagManager_Handle_ResetSuccess, DebugLevel.AutoMessage);
			WriteSettingsComplete(SettingsWriteStatusCode.Ok);
			break;
		case 9:
		case 11:
			DebugManager.AppendDebugMessageWithLevel(Resources.TermTagManager_Handle_TestBlockBuffer, DebugLevel.AutoMessage);
			WriteSettingsComplete(SettingsWriteStatusCode.Ok);
			break;
		case 10:
			DebugManager.AppendDebugMessageWithLevel(Resources.TermTagManager_Handle_TestBlockBuffer, DebugLevel.AutoMessage);
			break;
		case 8:
			DebugManager.AppendDebugMessageWithLevel(Resources.TermTagManager_Handle_TestBlockBuffer, DebugLevel.AutoMessage);
			WriteTestBlockBuffer(null, false);
			break;
		case 12:
			DebugManager.AppendDebugMessageWithLevel(Resources.TermTagManager_Handle_AutotestBufferSuccess, DebugLevel.AutoMessage);
			if ((bool)LOGICBUFFEREMULFLAGTag.Value)
			{
				WriteLogicBuffers(null);
			}
			else
			{
				WriteSettingsComplete(SettingsWriteStatusCode.Ok);
			}
			break;
		}
	}

	/// <summary>
	/// Any write failure ends the sequence with Error; cases 8 to 11 share one message.
	/// </summary>
	public void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
	{
		switch (clientid)
		{
		case 5:
			DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_SetTestRelayErr, DebugLevel.AutoMessage);
			WriteSettingsComplete(SettingsWriteStatusCode.Error);
			break;
		case 6:
			DebugManager.AppendDebugMessageWithLevel(Resources.TermTagManager_HandleError_ResetError, DebugLevel.AutoMessage);
			WriteSettingsComplete(SettingsWriteStatusCode.Error);
			break;
		case 8:
		case 9:
		case 10:
		case 11:
			DebugManager.AppendDebugMessageWithLevel(Resources.TermTagManager_HandleError_TestBlockBufferError, DebugLevel.AutoMessage);
			WriteSettingsComplete(SettingsWriteStatusCode.Error);
			break;
		case 12:
			DebugManager.AppendDebugMessageWithLevel(Resources.TermTagManager_HandleError_AutotestParametersBufferWriteError, DebugLevel.AutoMessage);
			WriteSettingsComplete(SettingsWriteStatusCode.Error);
			break;
		}
	}

	/// <summary>
	/// Subscribers run between the two log messages; the null-conditional call makes having no
	/// subscribers harmless.
	/// </summary>
	private void OnUpdateComplete(UpdateTagsEventArgs e)
	{
		DebugManager.AppendDebugMessageWithLevel(Resources.TermTagManager_UpdateStarted, DebugLevel.AutoMessage);
		this.UpdateCompleteHandler?.Invoke(this, e);
		DebugManager.AppendDebugMessageWithLevel(Resources.TermTagManager_CompletedUpdate, DebugLevel.AutoMessage);
	}

	private void OnWriteSettingsComplete(WriteTagsEventArgs e)
	{
		this.WriteSettingsCompleteHandler?.Invoke(this, e);
	}
}
