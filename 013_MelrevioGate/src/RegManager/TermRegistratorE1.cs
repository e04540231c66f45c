/*
 * Stores IEC 103 time-tagged events for one terminal in a fixed-size ring file,
 * EventsRegistry.reg1, in the terminal's base path. The first 4 bytes of a 128-byte header hold
 * the offset for the next 12-byte record. Append reads that offset, writes each record there,
 * wraps back to 128 on reaching 600128, and writes the new offset back. A ManualResetEventSlim
 * used as a gate lets only one Append run at a time, and callers can also hold it through Lock and
 * UnLock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using Melrevio.Gate.Properties;

namespace Melrevio.Gate.RegManager
{
	internal class TermRegistratorE1
	{
		public string FileName
		{
			get
			{
				return this._fileName;
			}
		}

        public GateTerminal Owner
		{
			get
			{
				return this._terminal;
			}
		}

        public TermRegistratorE1(GateTerminal terminal)
		{
			this._terminal = terminal;
			this.Initialize();
		}

		private void Initialize()
		{
			// The gate starts signaled, so the first Lock passes without waiting.
			this._shared = new ManualResetEventSlim(true);
			this._fileName = Path.Combine(this._terminal.BasePath, "EventsRegistry.reg1");
			// A new file is 128 zero bytes whose first 4 bytes hold 128, meaning no events yet and
			// the next write goes right after the header.
			if (!File.Exists(this._fileName))
			{
				using (FileStream fileStream = File.Create(this._fileName))
				{
					fileStream.Write(new byte[128], 0, 128);
					fileStream.Seek(0L, SeekOrigin.Begin);
					fileStream.Write(BitConverter.GetBytes(128), 0, 4);
				}
			}
		}

		/// <summary>
		/// Wait then Reset run under a monitor, so only one thread can pass between the two calls.
		/// </summary>
		public void Lock()
		{
			lock (this._shared)
			{
				// The waiting thread keeps the monitor, so any later Lock caller queues on the
				// monitor until UnLock sets the gate and this thread resets it again.
				this._shared.Wait();
				this._shared.Reset();
			}
		}

		public void UnLock()
		{
			this._shared.Set();
		}

        public void Append(List<AsduOfTimeTaggedMessage> asduOfTimeTaggedMessages)
		{
			this.Lock();
			try
			{
				try
				{
					using (FileStream fileStream = File.Open(this._fileName, FileMode.Open, FileAccess.ReadWrite))
					{
						byte[] array = new byte[4];
						fileStream.Read(array, 0, 4);
						int num = BitConverter.ToInt32(array, 0);
                        // A stored offset at or beyond 600128 (128 + 50000 × 12) is treated as
                        // past the end and restarts at 128.
                        if (num >= 600128)
                        {
                            num = TermRegistratorE1.HeaderSize;
                        }
						fileStream.Seek((long)num, SeekOrigin.Begin);
                        if (asduOfTimeTaggedMessages.Count > 0)
                            this._terminal.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format( Resources.TermRegistratorE1_Append_Добавление_в_файл__0__событий_в_количестве__1_, this._fileName, asduOfTimeTaggedMessages.Count));
                        foreach (
                            AsduOfTimeTaggedMessage current in asduOfTimeTaggedMessages)
                        {
                            List<byte> list = new List<byte>();
                            list.Add(current.Fun);
                            list.Add(current.Inf);
                            list.Add(Convert.ToByte(current.Value));
                            // Each record is 12 bytes: Fun, Inf, Value, 8 bytes of ticks and the
                            // TimeIsInvalid flag. The ticks are today's date plus the message's
                            // Time, so Time is treated as a time of day.
                            list.AddRange(BitConverter.GetBytes(DateTime.Now.Date.Ticks + current.Time.Ticks));
                            list.Add(Convert.ToByte(current.TimeIsInvalid));
                            this._terminal.Owner.AppendToLog(NLog.LogLevel.Trace, string.Format("CauseOfTransmission={0}, Fun={1}, Inf={2}, Time={3}, TimeIsInvalid={4}, Value={5}", new object[]
			                	{
			                	    current.CauseOfTransmission, 
                                    current.Fun, 
                                    current.Inf,
                                    current.Time,
                                    current.TimeIsInvalid,
                                    current.Value
			                	}));
                            fileStream.Write(list.ToArray(), 0, list.Count);
                            num += TermRegistratorE1.EventSize;
                            // Example: the last slot starts at 600116 (128 + 49999 × 12). After
                            // that write the offset reaches 600128, so writing resumes at 128 and
                            // overwrites the oldest record.
                            if (num >= 600128)
                            {
                                num = TermRegistratorE1.HeaderSize;
                                fileStream.Seek((long)num, SeekOrigin.Begin);
                            }
                        }
						// The header offset is updated only after all records are written, so a
						// failure midway keeps the old offset even though some records were
						// already written.
						fileStream.Seek(0L, SeekOrigin.Begin);
						fileStream.Write(BitConverter.GetBytes(num), 0, 4);
					}
				}
				catch (Exception exception)
				{
					// Errors are logged and not rethrown, and the finally block always reopens the
					// gate.
					this._terminal.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.TermRegistratorE1_Append_Ошибка_при_добавлении_событий_в_файл__0_, this._fileName), exception);
				}
			}
			finally
			{
				this.UnLock();
			}
		}

		private const int HeaderSize = 128;

		private const int EventSize = 12;

		/// <summary>
		/// 50000 records of EventSize bytes after HeaderSize give the 600128-byte limit checked in
		/// Append.
		/// </summary>
		private const int MaxEventsCount = 50000;


		private string _fileName;

		private GateTerminal _terminal;

		private ManualResetEventSlim _shared;
	}
}
