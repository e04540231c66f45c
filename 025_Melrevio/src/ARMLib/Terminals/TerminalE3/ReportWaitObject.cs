/*
 * Gathers everything a terminal report needs and signals once all of it has arrived. The
 * constructor fixes the expected parts as ReportWaitType flags in WaitObjects, then starts memory
 * reads or a DSP diagnostic run. Replies arrive by three paths: file replies through
 * IFileWaitObject.Handle, memory replies through ISubscriber.Handle and HandleError, and DSP
 * results through the diagnostic's completion event. Each path ORs its flag into Current and then
 * checks whether every expected flag is set. When they are, Done becomes true and
 * WaitCompleteHandler is raised, and the collected file infos and idle times stay in public fields
 * for the report code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melrevio.ARM;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.LZG2.Memory;
using Melrevio.CzgServices.Reports;
using static Melrevio.Common.Types;
using Melrevio.UUtils;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
	public class ReportWaitObject : IFileWaitObject, ISubscriber
	{
		/// <summary>
		/// Client ids passed to MemoryReader.Add and matched again in both subscriber handlers to
		/// tell the replies apart.
		/// </summary>
		private const int MinDSPTimeID = 1;
		private const int DSPTimesID = 2;
		/// <summary>
		/// Number of DSP idle samples copied from the diagnostic. It stays 24 only when no terminal
		/// is given; otherwise the constructor takes it from the working frequency.
		/// </summary>
		private readonly int SamplesCount = 24;
		/// <summary>
		/// Flags that must all be present in Current before completion. Only the constructor
		/// changes them.
		/// </summary>
		private readonly ReportWaitType WaitObjects = ReportWaitType.None;
		readonly Terminal m_Terminal;
		public FileInfoObject AdcBnmInfo;
		public FileInfoObject CoreArhInfo;
		private StringComparison currentCultureCmp = StringComparison.CurrentCultureIgnoreCase;
		public FileInfoObject CzgInfo;
		/// <summary>
		/// Flags received so far. It may hold bits that are not in WaitObjects, and the completion
		/// test masks those out.
		/// </summary>
		private ReportWaitType Current = ReportWaitType.None;
		public bool Done = false;
		public List<ushort> DspIdleTimes = new List<ushort>();
		public List<double> DspIdleTimes91 = new List<double>();
		public FileInfoObject DzgInfo;
		public FileInfoObject LoadAdcRunInfo;
		public FileInfoObject LogInfo;
		public FileInfoObject LsfInfo;
		public FileInfoObject MainMapInfo;
		public FileInfoObject MainRunInfo;
		public ushort MinDspTime;
		public FileInfoObject MnuInfo;
		public FileInfoObject MvnInfo;
		public string ReportFileName;
		public FileInfoObject ShInfo;
		public FileInfoObject ShLibInfo;
		public FileInfoObject ShRtbInfo;
		public FileInfoObject StartlcdInfo;
		public FileInfoObject XmlInfo;
		public bool ToPrint = false;
		public bool IsMailMaker = false;
		public FileInfoObject MainPrjInfo;
		public LZGMemoryBlock lzgMemoryBlockDspIdleMinTime;

		public IList<BlockHardwareConfigurationData> BlockHardwareConfigurationDataList { get; set; }

		public LZGMemoryBlock lzgMemoryBlockDspIdleTimes;

		public event WaitComplete WaitCompleteHandler = null;

		public ReportWaitObject(Terminal terminal, string fileName)
		{
			ReportFileName = fileName;
			m_Terminal = terminal;

			DspIdleTimes91.Clear();

			if (m_Terminal != null)
			{
				SamplesCount = terminal.Config.WorkingFrequency.CountSamples;
				// An exact, case-sensitive match of the XML file extension picks which of the two
				// full flag sets is expected. The later steps only remove or add single flags.
				WaitObjects = Path.GetExtension(m_Terminal.FullXmlName) == Features.XmlFileExtension
				                  ? ReportWaitType.ReportAllObjectsE24
				                  : ReportWaitType.ReportAllObjectsE22;
				if (m_Terminal.Config.Versions.GetVersion(CZGVersionType.CZG) >= (CZGVersion)"4.0.3.0")
				{
					WaitObjects &= ~ReportWaitType.ShChipLoader;
					WaitObjects &= ~ReportWaitType.ShExe;
				}
				if (m_Terminal.Config.Versions.GetVersion(CZGVersionType.CZG) < (CZGVersion)"4.1.0.0")
					WaitObjects &= ~ReportWaitType.StartLcdExe;


				// Both blocks are looked up for every version. The else branch below replaces the
				// idle-times block with another one.
				lzgMemoryBlockDspIdleMinTime = m_Terminal.MemMapManager[42];
				lzgMemoryBlockDspIdleTimes = m_Terminal.MemMapManager[43];

				// Older versions read the idle data straight from terminal memory. Each block that
				// is found queues a read and adds its flag, so a block missing from the map is not
				// awaited.
				if (m_Terminal.Config.Versions[CZGVersionType.CZG] < (CZGVersion)"4.1.0.0")
				{
					if (lzgMemoryBlockDspIdleMinTime != null)
					{
						m_Terminal.MemoryReader.Add(
							new MemReaderInfo(lzgMemoryBlockDspIdleMinTime.Address, lzgMemoryBlockDspIdleMinTime.Size, 0),
							this, MinDSPTimeID);
						WaitObjects |= ReportWaitType.MinDspIdle;
					}

					if (lzgMemoryBlockDspIdleTimes != null)
					{
						m_Terminal.MemoryReader.Add(
							new MemReaderInfo(lzgMemoryBlockDspIdleTimes.Address, lzgMemoryBlockDspIdleTimes.Size, 0),
							this, DSPTimesID);
						WaitObjects |= ReportWaitType.DspIdleTimes;
					}
				}
				else
				{
					// Newer versions take the idle times from DSPDiagnostic instead of a memory
					// read, and they may also read the block hardware configuration.
					var us = m_Terminal.Config91;
					//Hardware configurations of blocks
					if (((LZGConfig)us.LZGConfig).CodeLibMap.ContainsBlockWithIndex(52))
					{
						LZGMemoryBlock hardwareConfigOfBlocksMemoryBlock = m_Terminal.MemMapManager[95];
						if (hardwareConfigOfBlocksMemoryBlock != null)
						{
							// 262144 is the client id for this read, and it is matched in both
							// subscriber handlers.
							m_Terminal.MemoryReader.Add(
								new MemReaderInfo(hardwareConfigOfBlocksMemoryBlock.Address, hardwareConfigOfBlocksMemoryBlock.Size, 0),
								this, 262144);
							WaitObjects |= ReportWaitType.HardwareConfigurationOfBlocks;
						}
					}
					lzgMemoryBlockDspIdleTimes = m_Terminal.MemMapManager[86];
					// Idle times are awaited only when both the block and the diagnostic exist.
					// The handler is attached before Run so that its completion reaches this
					// object, and OnWaitComplete detaches it again.
					if (lzgMemoryBlockDspIdleTimes != null && m_Terminal.DSPDiagnostic != null)
					{
						WaitObjects |= ReportWaitType.DspIdleTimes;
						m_Terminal.DSPDiagnostic.CompleteHandler += DSPDiagnostic_CompleteHandlerRpt;
						m_Terminal.DSPDiagnostic.Run();
					}
				}
			}

			Done = false;
		}

		/// <summary>
		/// Builds one version entry for each file info that has arrived, in a fixed order, and
		/// skips parts that never came. Sizes are cast to uint and names come from Terminal. If no
		/// info has arrived, the list is empty.
		/// </summary>
		public List<TermFileVersionInfo> CreateInfoFilesList()
		{
			List<TermFileVersionInfo> list = new List<TermFileVersionInfo>();
			if (ShInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullShName, Size = (uint)ShInfo.Size, ModifyTime = ShInfo.Date });
			if (ShRtbInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullShRtbName, Size = (uint)ShRtbInfo.Size, ModifyTime = ShRtbInfo.Date });
			if (MainRunInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullMainRunName, Size = (uint)MainRunInfo.Size, ModifyTime = MainRunInfo.Date });
			if (MainMapInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullMainMapName, Size = (uint)MainMapInfo.Size, ModifyTime = MainMapInfo.Date });
			if (MnuInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullMnuName, Size = (uint)MnuInfo.Size, ModifyTime = MnuInfo.Date });
			if (MvnInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullMvnName, Size = (uint)MvnInfo.Size, ModifyTime = MvnInfo.Date });
			if (ShLibInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullLzgName, Size = (uint)ShLibInfo.Size, ModifyTime = ShLibInfo.Date });
			if (LogInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullLogName, Size = (uint)LogInfo.Size, ModifyTime = LogInfo.Date });
			if (LsfInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullLsfName, Size = (uint)LsfInfo.Size, ModifyTime = LsfInfo.Date });
			if (XmlInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullXmlName, Size = (uint)XmlInfo.Size, ModifyTime = XmlInfo.Date });
			if (CzgInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullCzgName, Size = (uint)CzgInfo.Size, ModifyTime = CzgInfo.Date });
			if (DzgInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullDzgName, Size = (uint)DzgInfo.Size, ModifyTime = DzgInfo.Date });
			if (AdcBnmInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullAdcBnmName, Size = (uint)AdcBnmInfo.Size, ModifyTime = AdcBnmInfo.Date });
			if (LoadAdcRunInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullLoadAdcRunName, Size = (uint)LoadAdcRunInfo.Size, ModifyTime = LoadAdcRunInfo.Date });
			if (StartlcdInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullStartlcdName, Size = (uint)StartlcdInfo.Size, ModifyTime = StartlcdInfo.Date });
			if (CoreArhInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullCoreArhName, Size = (uint)CoreArhInfo.Size, ModifyTime = CoreArhInfo.Date });
			if (MainPrjInfo != null)
				list.Add(new TermFileVersionInfo { Name = Terminal.FullMainPrjName, Size = (uint)MainPrjInfo.Size, ModifyTime = MainPrjInfo.Date });
			return list;
		}

		public Terminal Terminal
		{
			get { return m_Terminal; }
		}

		private void DSPDiagnostic_CompleteHandlerRpt(object sender, EventArgs e)
		{
			var diags = sender as DSPDiagnostic;
			if (diags != null)
			{
				double m_divider;
				if ((Terminal.Config91 != null) && (((CzgConfigBase)Terminal.Config91).CzgVersion >= (CZGVersion)"4.5.0.4"))
					m_divider = (double)diags.NInt.CNTx_Scale / (double)diags.NInt.CpuFreq;
				else
					m_divider = 2.0 / (double)diags.NInt.PerFreq;

				// Appends entries 0 to SamplesCount - 1 of MinTimes, so the list grows by
				// SamplesCount on each call.
				for (int i = 0; i < SamplesCount; i++)
					DspIdleTimes91.Add(diags.MinTimes[i] * m_divider);
			}

			Current |= ReportWaitType.DspIdleTimes;
			// Fires only when every expected flag is set, as in the other handlers.
			if ((Current & WaitObjects) == WaitObjects)
			{
				Done = true;
				OnWaitComplete();
			}
		}

		/// <summary>
		/// Detaches from and stops the diagnostic before raising the event, so no later diagnostic
		/// result reaches this object. The handler receives this object.
		/// </summary>
		private void OnWaitComplete()
		{
			if (m_Terminal.DSPDiagnostic != null)
			{
				m_Terminal.DSPDiagnostic.CompleteHandler -= DSPDiagnostic_CompleteHandlerRpt;
				m_Terminal.DSPDiagnostic.Stop();
			}

			if (WaitCompleteHandler != null)
				WaitCompleteHandler(this);
		}

		void IFileWaitObject.HandleError(object filetask_)
		{
		}

		/// <summary>
		/// A finished task, or one that failed only with FileInfoError, counts as a received file.
		/// Its source name is compared case-insensitively with the terminal's full file names, and
		/// the matching info is stored together with its flag. Any other state sets nothing, but
		/// the completion test at the end still runs.
		/// </summary>
		void IFileWaitObject.Handle(object filetask_)
		{
			FileTask filetask = filetask_ as FileTask;
			if (filetask == null)
				return;
			if (filetask.State == FileState.Done || (filetask.State == FileState.Error && filetask.ErrorCode == FileErrorCode.FileInfoError))
			{
				if (Terminal.Config.CzgVersion >= (CZGVersion)"4.1.0.0")
				{
					Current |=
						ReportWaitType.MainRun | ReportWaitType.MainMap |
						ReportWaitType.Mnu | ReportWaitType.Mvn | ReportWaitType.AdcBnm |
						ReportWaitType.LoadADCRun | ReportWaitType.StartLcdExe;
				}

				var curFileName = filetask.SourceFileName;
				if (string.Equals(curFileName, Terminal.FullMainPrjName, currentCultureCmp))
				{
					// MainPrj, ShExe and ShRtb accept only their first reply. A repeat returns at
					// once, skips the completion test and keeps the stored info. The other files
					// overwrite their info on every reply.
					if((Current & ReportWaitType.MainPrj) > 0)
						return;
					Current |= ReportWaitType.MainPrj;
					// If ParamForWaitObject is not a FileInfoObject, the field becomes null while
					// the flag is still set, so CreateInfoFilesList leaves that file out.
					MainPrjInfo = filetask.ParamForWaitObject as FileInfoObject;
				}
				else if (string.Equals(curFileName, Terminal.FullShName, currentCultureCmp))
				{
					if ((Current & ReportWaitType.ShExe) > 0) return;
					Current |= ReportWaitType.ShExe;
					ShInfo = filetask.ParamForWaitObject as FileInfoObject;
				}
				else if (string.Equals(curFileName, Terminal.FullShRtbName, currentCultureCmp))
				{
					if ((Current & ReportWaitType.ShRtb) > 0) return;
					Current |= ReportWaitType.ShRtb;
					ShRtbInfo = filetask.ParamForWaitObject as FileInfoObject;
				}
				else if (string.Equals(curFileName, Terminal.FullLzgName, currentCultureCmp))
				{
					Current |= ReportWaitType.ShLib;
					ShLibInfo = filetask.ParamForWaitObject as FileInfoObject;
				}
				else if (string.Equals(curFileName, Terminal.FullMainRunName, currentCultureCmp))
				{
					Current |= ReportWaitType.MainRun;
					MainRunInfo = filetask.ParamForWaitObject as FileInfoObject;
				}
				else if (string.Equals(curFileName, Terminal.FullMainMapName, currentCultureCmp))
				{
					Current |= ReportWaitType.MainMap;
					MainMapInfo = filetask.ParamForWaitObject as FileInfoObject;
				}
				else if (string.Equals(curFileName, Terminal.FullMnuName, currentCultureCmp))
				{
					MnuInfo = filetask.ParamForWaitObject as FileInfoObject;
					Current |= ReportWaitType.Mnu;
				}
				else if (string.Equals(curFileName, Terminal.FullMvnName, currentCultureCmp))
				{
					MvnInfo = filetask.ParamForWaitObject as FileInfoObject;
					Current |= ReportWaitType.Mvn;
				}
				else
				if (string.Equals(curFileName, Terminal.FullLogName, currentCultureCmp))
				{
					Current |= ReportWaitType.Log;
					LogInfo = filetask.ParamForWaitObject as FileInfoObject;
				}
				else if (string.Equals(curFileName, Terminal.FullLsfName, currentCultureCmp))
				{
					Current |= ReportWaitType.Lsf;
					LsfInfo = filetask.ParamForWaitObject as FileInfoObject;
				}
				else if (string.Equals(curFileName, Terminal.FullXmlName, currentCultureCmp))
				{
					Current |= ReportWaitType.Xml;
					XmlInfo = filetask.ParamForWaitObject as FileInfoObject;
				}
				else if (string.Equals(curFileName, Terminal.FullCzgName, currentCultureCmp))
				{
					Current |= ReportWaitType.Czg;
					CzgInfo = filetask.ParamForWaitObject as FileInfoObject;
				}
				else if (string.Equals(curFileName, Terminal.FullDzgName, currentCultureCmp))
				{
					Current |= ReportWaitType.Dzg;
					DzgInfo = filetask.ParamForWaitObject as FileInfoObject;
				}
				else if (string.Equals(curFileName, Terminal.FullAdcBnmName, currentCultureCmp))
				{
					Current |= ReportWaitType.AdcBnm;
					AdcBnmInfo = filetask.ParamForWaitObject as FileInfoObject;
				}
				else if (string.Equals(curFileName, Terminal.FullLoadAdcRunName, currentCultureCmp))
				{
					Current |= ReportWaitType.LoadADCRun;
					LoadAdcRunInfo = filetask.ParamForWaitObject as FileInfoObject;
				}
				else if (string.Equals(curFileName, Terminal.FullStartlcdName, currentCultureCmp))
				{
					Current |= ReportWaitType.StartLcdExe;
					StartlcdInfo = filetask.ParamForWaitObject as FileInfoObject;
				}
				else if (string.Equals(curFileName, Terminal.FullCoreArhName, currentCultureCmp))
				{
					Current |= ReportWaitType.CoreArh;
					CoreArhInfo = filetask.ParamForWaitObject as FileInfoObject;
				}
			}
			// Example: WaitObjects = Xml | Czg. After only Xml, Current & WaitObjects equals Xml,
			// so nothing fires. Once Czg arrives, the masked value equals WaitObjects and
			// completion runs.
			if ((Current & WaitObjects) == WaitObjects)
			{
				Done = true;
				OnWaitComplete();
			}
		}

		/// <summary>
		/// Each reply starts with a 4-byte address, which is compared with the expected block
		/// address, and the data follows from offset 4. A reply for another address skips the copy
		/// but still sets the flag.
		/// </summary>
		void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			switch (clientid)
			{
				case MinDSPTimeID:

					int addr = Utils.ByteArrayToInt(data, 0);
					if (addr == lzgMemoryBlockDspIdleMinTime.Address)
					{
						// The minimum time is the ushort right after the address. It is kept in
						// MinDspTime and also as an entry of DspIdleTimes.
						MinDspTime = Utils.ByteArrayToUShort(data, 4);
						DspIdleTimes.Add(MinDspTime);
					}

					Current |= ReportWaitType.MinDspIdle;

					break;

				case DSPTimesID:
					addr = Utils.ByteArrayToInt(data, 0);

					if (addr == lzgMemoryBlockDspIdleTimes.Address)
					{
						// Reads Size two-byte values, with entry i at offset 4 + 2i; for example,
						// i = 3 sits at offset 10.
						for (int i = 0; i < lzgMemoryBlockDspIdleTimes.Size; i++)
							DspIdleTimes.Add(Utils.ByteArrayToUShort(data, 4 + (i << 1)));
					}

					Current |= ReportWaitType.DspIdleTimes;

					break;
				case 262144:
					// The address prefix is skipped and the rest goes to the parser, whose result
					// is stored as an array.
					BlockHardwareConfigurationDataList = TerminalCodeMemoryDataParser.GetHardwareConfigurationOfBlocks(data.Skip(4)).ToArray();
					Current |= ReportWaitType.HardwareConfigurationOfBlocks;
					break;
			}

			if ((Current & WaitObjects) == WaitObjects)
			{
				Done = true;
				OnWaitComplete();
			}
		}

		/// <summary>
		/// A failed read still sets its flag, so one failing block does not hold up completion. A
		/// null hardware list marks that no hardware data came.
		/// </summary>
		void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			switch (clientid)
			{
				case MinDSPTimeID:
					Current |= ReportWaitType.MinDspIdle;
					break;

				case DSPTimesID:
					Current |= ReportWaitType.DspIdleTimes;
					break;

				case 262144:
					BlockHardwareConfigurationDataList = null;
					Current |= ReportWaitType.HardwareConfigurationOfBlocks;
					break;
			}

			if ((Current & WaitObjects) == WaitObjects)
			{
				Done = true;
				OnWaitComplete();
			}
		}

		/// <summary>Какие отчёты по уставкам делать (сводный/полный).</summary>
		public ConfigReportTypes ConfigReportType = ConfigReportTypes.None;
		/// <summary>Папка, куда писать отчёты по уставкам.</summary>
		public string SaveReportPath = string.Empty;
	}
}
