/*
 * Turns the terminal's queued memory reader and writer into blocking calls. Each method enqueues
 * one request with itself as the subscriber, then waits up to 25 seconds on a single
 * AutoResetEvent. The Handle and HandleError callbacks set that event after storing the result in
 * _data or _writeFailed. Because this state and the event are shared, only one request may be
 * outstanding at a time.
 */
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Melrevio.ARMLib.ADCParamCalc
{
	public class TermProvider : ISubscriber, ISubscriberWrite, IDisposable
	{
		private const int TimeoutResponse = 25000;
		public readonly Terminal Term;
		private byte[] _data;
		private bool _writeFailed;
		private readonly AutoResetEvent _event = new AutoResetEvent(false);
		private readonly Logger _log = LogManager.GetLogger("Melrevio.ARM");

		public TermProvider(Terminal term)
		{
			Term = term;
		}
		public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			// The first four bytes of each read response are dropped; the rest is the payload.
			_data = data.Skip(4).ToArray();
			SetEvent();
		}

		public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			_data = null;
			SetEvent();
		}

		/// <summary>
		/// Write completion, whether success or error, releases the waiter. An error makes
		/// WriteMemoryLaddr return false.
		/// </summary>
		public void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
		{
			_writeFailed = false;
			SetEvent();
		}

		public void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
		{
			_writeFailed = true;
			SetEvent();
		}
		private bool WaitEvent()
		{
			try
			{
				// A timeout and a disposed event both give false.
				var b = _event.WaitOne(TimeoutResponse);
				return b;
			}
			catch(Exception)
			{
				return false;
			}
		}
		private void SetEvent()
		{
			try
			{
				_event.Set();
			}
			catch(Exception ex)
			{
				_log.Info(ex.Message);
			}
		}
		public bool ReadMemoryIntoBlock(int bufIdx, out byte[] data)
		{
			_data = null;
			var block = Term.MemMapManager[bufIdx];
			Term.MemoryReader.Add(new MemReaderInfo(block.Address, block.Size, 0, null), this, 1);
			var res = WaitEvent();
			data = _data != null ? _data.ToArray() : null;
			// Block sizes count 16-bit words, so success needs exactly Size * 2 bytes; a 10-word
			// block must return 20 bytes. The caller gets a copy of the payload, or null.
			return res && _data != null && _data.Length == block.Size * 2;
		}
		public bool ReadMemoryWithSize(int bufIdx, out byte[] data, int words)
		{
			_data = null;
			var block = Term.MemMapManager[bufIdx];
			Term.MemoryReader.Add(new MemReaderInfo(block.Address, words, 0, null), this, 1);
			var res = WaitEvent();
			// Unlike ReadMemoryIntoBlock, this hands out the payload array itself rather than a
			// copy.
			data = _data;
			return res && _data != null && _data.Length == words * 2;
		}
		public bool WriteMemoryLaddr(int bufIdx, byte[] data)
		{
			var block = Term.MemMapManager[bufIdx];
			// The word count passed on is half the byte length.
			Term.MemoryWriter.Add(new MemWriterInfo(block.Address, data.Length / 2, data.ToList(), 0, null), this, 1);
			return WaitEvent() && !_writeFailed;
		}
		public bool WriteWord(int bufIdx, int data)
		{
			var block = Term.MemMapManager[bufIdx];
			Term.MemoryWriter.Add(new MemWriterInfo(block.Address, 1, BitConverter.GetBytes((ushort)data).ToList(), 0, null), this, 1);
			return WaitEvent() && !_writeFailed;
		}
		public void Dispose()
		{
			_event.Dispose();
		}
	}
}
