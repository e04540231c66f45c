/*
 * Polls a terminal's memory through its MemoryReader and turns the replies into terminal state. A
 * timer calls ReadDataMethod once per TerminalMeasuresPeriod. It queues one-off reads of three
 * memory blocks only after the previous cycle has finished. Handle and HandleError count those
 * replies in Count until the completion step works out the minimum DSP time and sets Done again.
 * The Start/Stop methods add or remove subscriptions for Oscill state, DSP idle time, output
 * logic, the active setting group and electronic key states, and all their replies come back
 * through the same Handle switch, keyed by client id. The Terminal setter must run before Run,
 * because it sizes MinTimes and resolves the polled blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Melrevio.ARM;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Properties;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.UUtils;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
	/// <summary>
	/// TerminalState
	/// </summary>
	public class TerminalState : ISubscriber, IDisposable
	{
		/// <summary>
		/// Client ids are passed with each MemoryReader request and handed back to Handle and
		/// HandleError to choose the parser for the reply; NintID is also the reply count that ends
		/// a polling cycle.
		/// </summary>
		private const int MinValID = 1;

		private const int NintID = 2;

		private const int GetOscillStateID = 3;

		private const int GetMinDSPIdleTimeID = 4;

		private const int GetTerminalTimeID = 5;

		private const int GetOutLogicID = 6;

		private const int GetActiveSettingID = 7;

		private const int GetECKID = 8;

		/// <summary>
		/// Number of 16-bit minimum values read from the MinVal block; the Terminal setter replaces
		/// it with the configured sample count.
		/// </summary>
		private int CountTimes = 24;

		/// <summary>
		/// Replies from the MinVal and Nint reads received in the current cycle, failed ones
		/// included; it is reset to zero whenever a new cycle is queued.
		/// </summary>
		public int Count;

		/// <summary>
		/// Timer ticks skipped while a cycle is still open; once it reaches three, the next tick
		/// queues a new cycle even without completion.
		/// </summary>
		private int CountTimer;

		public double[] MinTimes;

		public NIntStruct NInt;

		private LZGMemoryBlock lzgMemoryBlockMinVal;

		private LZGMemoryBlock lzgMemoryBlockNint;

		private LZGMemoryBlock lzgMemoryBlockTime;

		/// <summary>
		/// True when no cycle is pending, so the next timer tick queues reads; it starts true so
		/// the first tick after Run polls straight away.
		/// </summary>
		private bool Done = true;

		public double Tmks { get; private set; }

		private System.Threading.Timer m_Timer;
		private Terminal m_Terminal;

		public event OscStateChangeEventHandler OscStateChangeHandler;

		public Terminal Terminal
		{
			get
			{
				return m_Terminal;
			}
			// Blocks and MinTimes are resolved only when both the terminal and its Config are
			// present; otherwise they keep their previous values.
			set
			{
				m_Terminal = value;
				if (m_Terminal != null && m_Terminal.Config != null)
				{
					CountTimes = m_Terminal.Config.WorkingFrequency.CountSamples;
					MinTimes = new double[CountTimes];
					lzgMemoryBlockNint = m_Terminal.MemMapManager[87];
					lzgMemoryBlockMinVal = m_Terminal.MemMapManager[43];
					lzgMemoryBlockTime = Terminal.MemMapManager[2];
				}
			}
		}

		public TerminalState(Terminal terminal)
		{
			Terminal = terminal;
		}

		public void Run()
		{
			// Polling starts only when Config91 exists; the timer first fires after one full
			// period and then repeats at that period.
			if (Terminal.Config91 != null)
			{
				Done = true;
				m_Timer = new System.Threading.Timer(ReadDataMethod, m_Terminal, m_Terminal.TerminalMeasuresPeriod, m_Terminal.TerminalMeasuresPeriod);
			}
		}

		/// <summary>
		/// With the three-tick rule, a cycle queued on tick 1 that never completes leaves
		/// CountTimer at 1, 2 and 3 on ticks 2 to 4, and tick 5 queues a fresh cycle.
		/// </summary>
		private void ReadDataMethod(object stateInfo)
		{
			if (Done || CountTimer == 3)
			{
				Done = false;
				Count = 0;
				CountTimer = 0;
				if (lzgMemoryBlockMinVal != null)
					Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockMinVal.Address, lzgMemoryBlockMinVal.Size), this, MinValID);
				// The Nint read is skipped while the ADC form is open, so Count can only reach one
				// in that cycle and completion waits for the three-tick restart.
				if (lzgMemoryBlockNint != null && !BaseTerminal.FormADCOpened)
					Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockNint.Address, lzgMemoryBlockNint.Size), this, NintID);
				if (lzgMemoryBlockTime != null)
					Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockTime.Address, lzgMemoryBlockTime.Size), this, GetTerminalTimeID);
			}
			else
				CountTimer++;
		}

		/// <summary>
		/// Marks the cycle finished and releases the timer; subscriptions added by the Start
		/// methods are not removed here.
		/// </summary>
		public void Stop()
		{
			Done = true;
			Count = 0;

			if (m_Timer != null)
				m_Timer.Dispose();
		}

		public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			switch (clientid)
			{
				case MinValID:
					// Values start after a four-byte header, two bytes each; with 24 values the
					// reply needs 52 bytes, and any entry past the end of a short reply keeps its
					// previous value.
					int iCurrent = 4;
					for (int i = 0; i < CountTimes; i++)
					{
						if (iCurrent + 1 < data.Count)
						{
							MinTimes[i] = BitConverter.ToUInt16(data.ToArray(), iCurrent);
						}
						iCurrent += 2;
					}

					Count++;
					break;
				case NintID:
					if (Terminal.Config91 != null && Terminal.Config91.CzgVersion >= "4.5.0.4")
					{
						NInt.InterruptsTime = BitConverter.ToUInt16(data.ToArray(), 4);
						NInt.CNTx_Scale = BitConverter.ToUInt16(data.ToArray(), 6);
						NInt.CpuFreq = BitConverter.ToUInt16(data.ToArray(), 8);
					}
					else
					{
						NInt.InterruptsTime = BitConverter.ToUInt16(data.ToArray(), 4);
						NInt.PerFreq = BitConverter.ToUInt16(data.ToArray(), 6);
						NInt.CpuFreq = BitConverter.ToUInt16(data.ToArray(), 8);
					}

					Count++;
					break;
				case GetOscillStateID:
					// Состояние туше в теккущий момент
					if (memreaderinfo.Subscribers.ContainsKey(this))
					{
						// The terminal to update comes from the reader that owns the request, not
						// from this instance's Terminal, and any other owner type is rejected with
						// an ArgumentException; replies are processed only while this instance is
						// still listed as a subscriber.
						TermMemReader owner = memreaderinfo.Owner as TermMemReader;
						if (owner == null) throw new ArgumentException("Owner of MemReaderInfo is invalid. Must be TermMemReader.");
						Terminal parserTerminal = owner.Terminal;

						var oscillStateUint16 = BitConverter.ToUInt16(data.ToArray(), 4);
						DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.TerminalState_Handle_OscState, oscillStateUint16), DebugLevel.OscillMessage);
						// The raw word is cast directly to OscillState after being logged, so a
						// value with no named member is still stored and raised in the event.
						var oscillState = (OscillState)oscillStateUint16;

						parserTerminal.SetTerminalState(TermStates.Oscill, oscillState);

						if (OscStateChangeHandler != null)
						{
							OscStateChangeHandler(this, new OscStateEventArgs(oscillState));
						}
					}

					break;
				case GetMinDSPIdleTimeID:
					if (memreaderinfo.Subscribers.ContainsKey(this))
					{
                        TermMemReader owner = memreaderinfo.Owner as TermMemReader;
						if (owner == null) throw new ArgumentException("Owner of MemReaderInfo is invalid. Must be TermMemReader.");
						Terminal parserTerminal = owner.Terminal;

						var minDSPTime = BitConverter.ToUInt16(data.ToArray(), 4);
						parserTerminal.SetTerminalState(TermStates.MinDSPTime, minDSPTime);
					}
					break;
				case GetTerminalTimeID:
					if (memreaderinfo.Subscribers.ContainsKey(this))
					{
						TermMemReader owner = memreaderinfo.Owner as TermMemReader;
						if (owner == null) throw new ArgumentException("Owner of MemReaderInfo is invalid. Must be TermMemReader.");
						Terminal parserTerminal = owner.Terminal;

						// Reads a 64-bit counter after the four-byte header and converts it to a
						// time using the configured working frequency.
						long lCounterValue = BitConverter.ToInt64(data.ToArray(), 4);
						parserTerminal.SetTerminalState(TermStates.Time, DspHelper.SamplesDsp2Time(lCounterValue, 0f, parserTerminal.Config.WorkingFrequency.Frequency));
					}
					break;
				case GetOutLogicID:
					if (memreaderinfo.Subscribers.ContainsKey(this))
					{
						TermMemReader owner = memreaderinfo.Owner as TermMemReader;
						if (owner == null) throw new ArgumentException("Owner of MemReaderInfo is invalid. Must be TermMemReader.");
						var parserTerminal = owner.Terminal;

						// Block 5 is the one StartControlMovelImosGetData subscribes to. An odd
						// block size gets two zero bytes appended, and the reply must hold Size
						// 16-bit words after the header or it is ignored.
						var imosMemBlock = parserTerminal.MemMapManager[5];
						if ((imosMemBlock.Size)%2 > 0)
							data.AddRange(new byte[2]);
						var tmpBuff = new ushort[imosMemBlock.Size];
						if (data.Count < ((imosMemBlock.Size << 1) + 4))
						{
							break;
						}
						for (int i = 0; i < imosMemBlock.Size; i++)
							tmpBuff[i] = BitConverter.ToUInt16(data.ToArray(), 4 + (i << 1));
						// Uses return rather than break, so a missing LocalControlImos also skips
						// the cycle completion check below.
						if (parserTerminal.Config91.ControlModeSource.LocalControlImos == null) return;
						var index = parserTerminal.Config91.ControlModeSource.LocalControlImos.Index;
						// Example of the bit lookup: index 19 reads bit 3 of word 1; an index at
						// or beyond words×16 leaves the mode at Local.
						var tmpSize = tmpBuff.Length << 4;
						var tmpResult = false;
						if (index < tmpSize)
							tmpResult = Convert.ToBoolean(tmpBuff[index/16] & (1 << (index%16)));
						parserTerminal.CurrentControlMode = tmpResult ? CzgControlModelMode.Remote : CzgControlModelMode.Local;
					}

					break;
				case GetActiveSettingID:
					var actSettingUint16 = BitConverter.ToUInt16(data.ToArray(), 4);
					// BitArray lists the int's 32 bits starting from the lowest, so IndexOf(true)
					// gives the lowest set bit; 0x0004 gives group 2, and a zero word gives -1 and
					// changes nothing.
					var barray = new BitArray(new int[] { actSettingUint16 });
					var actSettingIndex = barray.OfType<bool>().ToList().IndexOf(true);
					// The user is notified, the active index is updated and the refresh callback
					// is invoked only when the reported group differs and the terminal is not
					// emulated.
					if (actSettingIndex != -1 && m_Terminal.Config91.SettingSuiteList.ActiveSettingsIndex != actSettingIndex && !m_Terminal.Emulation)
					{
						Common.Common.ShowInfo(string.Format(Resources.TerminalState_ActiveSettingGroupChanged, m_Terminal.Config91.SettingSuiteList[actSettingIndex].Name));
						m_Terminal.Config91.SettingSuiteList.ActiveSettingsIndex = actSettingIndex;
						if (m_Terminal.UpdateGroupSettings != null)
							m_Terminal.UpdateGroupSettings();
					}

					break;
				case GetECKID://Получение состояния эл. ключей управления (ЭКУ)
					//Первые 4 байта посылки таргета - дата и время
					data.RemoveRange(0, 4);
					// After the header is removed, these words sit at reply offsets 6 and 8; the
					// first word fills ekustates 0 to 15 from its lowest bit up, and the second
					// fills 16 to 31.
					var ecktor1 = BitConverter.ToUInt16(data.ToArray(), 2);
					var ecktor2 = BitConverter.ToUInt16(data.ToArray(), 4);
					var ekustates = new bool[32];
					int iek32 = 0;
					for (int i = 0; i < 16; i++)
						ekustates[iek32++] = Convert.ToBoolean(ecktor1 & (1 << i));
					for (int i = 0; i < 16; i++)
						ekustates[iek32++] = Convert.ToBoolean(ecktor2 & (1 << i));
					// Key 0 decides Remote or Local only when the control source is ECK1; the full
					// state list is published in every case.
					if (this.Terminal.Config91.ControlModeSource.ControlMode == CzgControlSourceMode.ECK1)
					{
						this.Terminal.CurrentControlMode = ekustates[0] ? CzgControlModelMode.Remote : CzgControlModelMode.Local;
					}

					this.Terminal.EckStateDataList = ekustates.ToList();
					if (this.Terminal.UpdateECKState != null)
						this.Terminal.UpdateECKState();
					break;
			}
			// Completion runs once two MinVal or Nint replies have been counted; only those two
			// cases increment Count.
			if (Count == NintID)
			{
				//GetInterruptFrequency МОГ ВЫПОЛНЯТЬСЯ С ПРЕРЫВАНИЯМИ. VERSION<4.5.0.5
				if (Terminal.Config91 != null && Terminal.Config91.CzgVersion >= "4.5.0.4")
				{
					// Example for newer firmware: CNTx_Scale 8, CpuFreq 160 and a minimum of 400
					// give 400 × 0.05 = 20, reported as 20 / 0.03125 = 640.
					var tmksScale = 1.0 * NInt.CNTx_Scale / NInt.CpuFreq;
					var minMksValue = ((ushort)MinTimes.Min()) * tmksScale;
					m_Terminal.SetTerminalState(TermStates.MinDSPTime, minMksValue / 0.03125);
				}
				else
				{
					// Example for older firmware: a minimum of 320 with no DSP type gives Tmks =
					// 320 × 4 / 160 = 8, reported as 256; when a DSP type is configured, its
					// CpuFreq replaces 160.
					var minMksDspValue = (ushort)MinTimes.Min();
					if (m_Terminal.Config91?.BlockList?.CpuBlock?.LzgBlock?.DspType != null)
						Tmks = minMksDspValue * 4.0 / m_Terminal.Config91.BlockList.CpuBlock.LzgBlock.DspType.CpuFreq;
					else
						Tmks = minMksDspValue * 4.0 / 160.0;
					m_Terminal.SetTerminalState(TermStates.MinDSPTime, Tmks / 0.03125);
				}

				// Setting Done lets the next timer tick queue a fresh cycle.
				OnComplete(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Failed MinVal and Nint reads still count toward completion, so a cycle with errors can
		/// finish. A failed time read sets the time state to a fixed DateTime, and other failures
		/// are only logged.
		/// </summary>
		public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			DebugManager.AppendDebugMessageWithLevel(Resources.TerminalState_HandleError_DSPTimeError, DebugLevel.ServiceMessage);
			switch (clientid)
			{
				case MinValID:
				case NintID:
					Count++;
					break;

				case GetOscillStateID:
					break;

				case GetMinDSPIdleTimeID:
					break;

				case GetTerminalTimeID:
					if (memreaderinfo.Subscribers.ContainsKey(this))
					{
						TermMemReader owner = memreaderinfo.Owner as TermMemReader;
						if (owner == null) throw new ArgumentException("Owner of MemReaderInfo is invalid. Must be TermMemReader.");
						Terminal parserTerminal = owner.Terminal;

						parserTerminal.SetTerminalState(TermStates.Time, new DateTime(2000, 1, 1));
					}
					break;
			}

			// When errors complete the cycle, no MinDSPTime is computed; only Done is set.
			if (Count == NintID)
				OnComplete(EventArgs.Empty);
		}

		/// <summary>
		/// Only resets Done; the event arguments are not used.
		/// </summary>
		private void OnComplete(EventArgs e)
		{
			Done = true;
		}

		public void Dispose()
		{
			Stop();
		}

		/// <summary>
		/// True only when Online with a Config and when block 31, the block StartOscillStateGetData
		/// subscribes to, exists in the memory map.
		/// </summary>
		public bool CanHandStartOscill
		{
			get
			{
				if (Terminal.Config == null || Terminal.WorkMode != TerminalWorkMode.Online)
					return false;
				LZGMemoryBlock memoryBlock = Terminal.MemMapManager[31];
				return memoryBlock != null;
			}
		}

		/// <summary>
		/// Unlike the Start method, this does not check the work mode, so the subscription can be
		/// removed after leaving Online.
		/// </summary>
		public void StopOscillStateGetData()
		{
			if (Terminal.Config != null)
			{
				LZGMemoryBlock memoryBlock = Terminal.MemMapManager[31];
				if (memoryBlock != null)
				{
					Terminal.MemoryReader.Remove(new MemReaderInfo(memoryBlock.Address, memoryBlock.Size, Terminal.TerminalMeasuresPeriod), this, GetOscillStateID);
				}
			}
		}

		/// <summary>
		/// Removes the GetMinDSPIdleTimeID subscription under the same rules as
		/// StopOscillStateGetData.
		/// </summary>
		public void StopMinDSPIdleTimeGetData()
		{
			if (Terminal.Config == null) return;
			LZGMemoryBlock memoryBlock = Terminal.MemMapManager[42];
			if (memoryBlock != null)
			{
				Terminal.MemoryReader.Remove(new MemReaderInfo(memoryBlock.Address, memoryBlock.Size, Terminal.TerminalMeasuresPeriod), this, GetMinDSPIdleTimeID);
			}
		}

		/// <summary>
		/// Subscribes with TerminalMeasuresPeriod under GetOscillStateID, so replies reach the
		/// Oscill case of Handle.
		/// </summary>
		public void StartOscillStateGetData()
		{
			if (Terminal.WorkMode != TerminalWorkMode.Online || Terminal.Config == null) return;
			LZGMemoryBlock memoryBlock = Terminal.MemMapManager[31];
			if (memoryBlock != null)
			{
				Terminal.MemoryReader.Add(new MemReaderInfo(memoryBlock.Address, memoryBlock.Size, Terminal.TerminalMeasuresPeriod), this, GetOscillStateID);
			}
		}

		public void StartMinDSPIdleTimeGetData()
		{
			if (Terminal.WorkMode != TerminalWorkMode.Online || Terminal.Config == null) return;
			LZGMemoryBlock memoryBlock = Terminal.MemMapManager[42];
			if (memoryBlock != null)
			{
				Terminal.MemoryReader.Add(new MemReaderInfo(memoryBlock.Address, memoryBlock.Size, Terminal.TerminalMeasuresPeriod), this, GetMinDSPIdleTimeID);
			}
		}

		public void StartControlMovelImosGetData()
		{
			if ((Terminal.WorkMode != TerminalWorkMode.Online) || (Terminal.Config == null) || (Terminal.Config.CzgVersion < "4.5.0.7"))
				return;
			if (Terminal.Config91.ControlModeSource.ControlMode != CzgControlSourceMode.Imos) return;
			LZGMemoryBlock memoryBlock = Terminal.MemMapManager[5];
			if (memoryBlock != null)
			{
				Terminal.MemoryReader.Add(new MemReaderInfo(memoryBlock.Address, memoryBlock.Size, Terminal.TerminalMeasuresPeriod), this, GetOutLogicID);
			}
		}

		/// <summary>
		/// Also returns when LocalControlImos is null, a condition StartControlMovelImosGetData
		/// does not check.
		/// </summary>
		public void StopControlMovelImosGetData()
		{
			if ((Terminal.WorkMode != TerminalWorkMode.Online) || (Terminal.Config == null) || (Terminal.Config.CzgVersion < "4.5.0.7") || (Terminal.Config91.ControlModeSource.ControlMode != CzgControlSourceMode.Imos))
				return;
			if (Terminal.Config91.ControlModeSource.LocalControlImos == null) return;
			LZGMemoryBlock memoryBlock = Terminal.MemMapManager[5];
			if (memoryBlock != null)
			{
				Terminal.MemoryReader.Remove(new MemReaderInfo(memoryBlock.Address, memoryBlock.Size, Terminal.TerminalMeasuresPeriod), this, GetOutLogicID);
			}
		}

		/// <summary>
		/// Requires at least one setting suite, since Handle indexes SettingSuiteList by the
		/// reported group.
		/// </summary>
		public void StartActiveSettingGetData()
		{
			if ((Terminal.WorkMode != TerminalWorkMode.Online) || (Terminal.Config == null) || (Terminal.Config.CzgVersion < "4.5.0.7") || Terminal.Config91.SettingSuiteList.Count == 0)
				return;
			LZGMemoryBlock memoryBlock = Terminal.MemMapManager[141];
			if (memoryBlock != null)
			{
				Terminal.MemoryReader.Add(new MemReaderInfo(memoryBlock.Address, memoryBlock.Size, Terminal.TerminalMeasuresPeriod), this, GetActiveSettingID);
			}
		}

		public void StopActiveSettingGetData()
		{
			if ((Terminal.WorkMode != TerminalWorkMode.Online) || (Terminal.Config == null) || (Terminal.Config.CzgVersion < "4.5.0.7") || Terminal.Config91.SettingSuiteList.Count == 0)
				return;
			LZGMemoryBlock memoryBlock = Terminal.MemMapManager[141];
			if (memoryBlock != null)
			{
				Terminal.MemoryReader.Remove(new MemReaderInfo(memoryBlock.Address, memoryBlock.Size, Terminal.TerminalMeasuresPeriod), this, GetActiveSettingID);
			}
		}

		/// <summary>
		/// Subscribes only when the indication block has a nonzero OperationalKey and at least one
		/// electronic key is configured; the Stop method checks the same conditions.
		/// </summary>
		public void StartControlMovelECK1GetData()
		{
			if ((Terminal.WorkMode == TerminalWorkMode.Online) &&
				(Terminal.Config != null) &&
				(Terminal.Config.CzgVersion >= "4.5.0.7") &&
				(Terminal.Config91.BlockList.IndicationBlock != null) &&
				(Terminal.Config91.BlockList.IndicationBlock.LzgBlock != null) &&
				(Terminal.Config91.BlockList.IndicationBlock.LzgBlock.OperationalKey != 0) &&
				(Terminal.Config91.ElectronicKeysSettings.ElectronicKeyList.Any()))
			{
				var memoryBlock = Terminal.MemMapManager[149];
				if (memoryBlock != null)
				{
					Terminal.MemoryReader.Add(new MemReaderInfo(memoryBlock.Address, memoryBlock.Size,
						Terminal.TerminalMeasuresPeriod), this, GetECKID);
				}
			}
		}

		public void StopControlMovelECK1GetData()
		{
			if ((Terminal.WorkMode == TerminalWorkMode.Online) &&
				(Terminal.Config != null) &&
				(Terminal.Config.CzgVersion >= "4.5.0.7") &&
				(Terminal.Config91.BlockList.IndicationBlock != null) &&
				(Terminal.Config91.BlockList.IndicationBlock.LzgBlock != null) &&
				(Terminal.Config91.BlockList.IndicationBlock.LzgBlock.OperationalKey != 0) &&
				(Terminal.Config91.ElectronicKeysSettings.ElectronicKeyList.Any()))
			{
				var memoryBlock = Terminal.MemMapManager[149];
				if (memoryBlock != null)
				{
					Terminal.MemoryReader.Remove(new MemReaderInfo(memoryBlock.Address, memoryBlock.Size,
						Terminal.TerminalMeasuresPeriod), this, GetECKID);
				}
			}
		}
	}
}
