/*
 * Loads the terminal's list of settings sets from an XML-backed INI file and switches the active
 * set on the device. WriteSettingSet writes the chosen index into memory block 67. When the write
 * succeeds, a timer re-reads the same block every five seconds and reports the apply status until
 * the device stops reporting "applying". Writer and reader replies come back through the two
 * Handle and HandleError overloads, which tell the operations apart by argument type because both
 * client IDs are 1. The timer callback reuses the block address and size stored by
 * WriteSettingSet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.Properties;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.Common;


namespace Melrevio.ARMLib.ShIni
{
	public class ShConfigFile : ISubscriber, ISubscriberWrite
	{
		private const int SettingSetWriteID = 1;
		private const int SettingSetStateReadID = 1;

		private const string VersionSection = "Version";
		private const string ListUstSection = "ListUstUser";

		public List<SettingSet> SettingSetList = new List<SettingSet>();
		public int ActiveSettingIndex;
		private readonly string ShIniFileName = String.Empty;

		/// <summary>
		/// Терминал ТерминалE3
		/// </summary>
		private readonly Terminal Terminal;

		private Timer ReadStatusTimer;
		private LZGMemoryBlock lzgMemoryBlockSettingSetWrite;
		private string Version = String.Empty;

		/// <summary>
		/// If the file is missing, the list stays empty, ActiveSettingIndex stays 0 and Version
		/// stays empty.
		/// </summary>
		public ShConfigFile(Terminal terminal, string fileName)
		{
			Terminal = terminal;
			if (File.Exists(fileName))
			{
				ShIniFileName = fileName;
				Load(ShIniFileName);
			}
		}

		public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			switch (clientid)
			{
				case SettingSetStateReadID:
					{
                        // The status is the 16-bit value at byte offset 4 of the reply, so the
                        // reply needs at least six bytes.
                        short state = BitConverter.ToInt16(data.ToArray(), 4);
						string settingstatemessage = String.Empty;
						switch (state)
						{
							case -99:
								settingstatemessage = Resources.ShConfigFile_Handle_Exception;
								break;
							case 0:
								settingstatemessage = Resources.ShConfigFile_Handle_UncknownError;
								break;
							case 1:
								settingstatemessage = Resources.ShConfigFile_Handle_ApplyingSettings;
								break;
							case 2:
								settingstatemessage = Resources.ShConfigFile_Handle_SettingsApplyed;
								break;
							case -1:
								settingstatemessage = Resources.ShConfigFile_Handle_UnacceptableSettingsSet;
								break;
							case -2:
								settingstatemessage = Resources.ShConfigFile_Handle_UnpackError;
								break;
							case -3:
								settingstatemessage = Resources.ShConfigFile_Handle_ErrorWrittingSettingsToDSP;
								break;
						}

						if (!string.IsNullOrEmpty(settingstatemessage))
						{
							Terminal.AddMessage(settingstatemessage);
						}

						// State 1 means the settings are still being applied, so polling
						// continues. Any other value, including one with no message, stops the
						// timer and re-initializes ConfigFilesWaitObject.
						if (state != 1)
						{
							ReadStatusTimer.Dispose();
							Terminal.ConfigFilesWaitObject.ReInit();
						}
					}
					break;
				default:
					break;
			}
		}

		public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			switch (clientid)
			{
				case SettingSetStateReadID:
					Terminal.AddMessage(Resources.ShConfigFile_HandleError_Msg);
					break;
				default:
					break;
			}

			// A failed status read stops polling whatever the client ID.
			ReadStatusTimer.Dispose();
		}

		public void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
		{
			switch (clientid)
			{
				case SettingSetWriteID:
					{
						Terminal.AddMessage(Resources.ShConfigFile_Handle_ErrorMessage);
						// The first poll comes after 5000 ms and then every 5000 ms, with the
						// terminal passed as timer state.
						ReadStatusTimer = new Timer(ReadStatusTimerMethod, Terminal, 5000, 5000);
					}
					break;
				default:
					break;
			}
		}

		public void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
		{
			switch (clientid)
			{
				case SettingSetWriteID:
					Terminal.AddMessage(Resources.ShConfigFile_HandleError1);
					break;
				default:
					break;
			}
		}
        private void Load(string fileName)
        {
		    var xmlIni = new XmlINIReader(fileName, true);
		    if (xmlIni.SectionExists(VersionSection))
		    {
		        Version = xmlIni.ReadString(VersionSection, "Ver", string.Empty);
		    }
		    if (xmlIni.SectionExists(ListUstSection))
		    {
		        if (xmlIni.SectionKeyExists(ListUstSection, "UseSet"))
		            ActiveSettingIndex = xmlIni.ReadInt(ListUstSection, "UseSet", 0);

		        int i = 1;
		        // Reads keys S1, S2, ... in order and stops at the first missing number. Field 0
		        // of each value is the conf name and field 1 the description.
		        while (xmlIni.SectionKeyExists(ListUstSection, String.Format("S{0}", i)))
		        {
		            SettingSetList.Add(new SettingSet( xmlIni.ReadSubString(ListUstSection, String.Format("S{0}", i), 0, string.Empty),
                                                      xmlIni.ReadSubString(ListUstSection, String.Format("S{0}", i), 1, string.Empty)));
		            i++;
		        }
		    }

            
		}

		public void WriteSettingSet(UInt16 index)
		{
			if (Terminal != null)
			{
				lzgMemoryBlockSettingSetWrite = Terminal.MemMapManager[67];
				if (lzgMemoryBlockSettingSetWrite != null)
				{
					var buffer = new List<byte>();
					// The index is written as two bytes in machine byte order.
					buffer.AddRange(BitConverter.GetBytes(index));

					Terminal.MemoryWriter.Add(
                        new MemWriterInfo(lzgMemoryBlockSettingSetWrite.Address,
										  lzgMemoryBlockSettingSetWrite.Size,
										  buffer),
                        this,
						SettingSetWriteID
					);
				}
			}
		}

		private void ReadStatusTimerMethod(object stateInfo)
		{
			var terminal = stateInfo as Terminal;
			if (terminal != null)
				terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockSettingSetWrite.Address, lzgMemoryBlockSettingSetWrite.Size),
				                          this,
										  SettingSetStateReadID);
		}
	}
}
