/*
 * Wraps System.IO.Ports.SerialPort as a non-seekable Stream, and each call works out its time
 * limits from the timeout set last stored by SetTimeouts. The constructor opens the port straight
 * away, and SetPortSettings then changes the line parameters on the open port. Read loops over
 * SerialPort.Read against a single deadline and returns a short count when time runs out. Write
 * makes one call and rethrows a timeout as SerialTimeoutException.
 */
using System;
using System.IO;
using System.IO.Ports;

namespace Melrevio.IEC103.IO.Serial.LeftSerialStream
{
	/// <summary>
	/// Поток последовательного порта (поверх System.IO.Ports.SerialPort) с таймаутами в духе
	/// COMMTIMEOUTS: общий таймаут = множитель * число байт + константа, по таймауту чтение
	/// возвращает прочитанное, запись бросает SerialTimeoutException.
	/// </summary>
	public class LeftSerialStream : Stream
	{
		/// <summary>
		/// These nested enums hide the System.IO.Ports types of the same name inside the class.
		/// That is why the port's own Parity and StopBits are written fully qualified below.
		/// </summary>
		public enum Parity { None, Odd, Even, Mark, Space }

		public enum FlowControl { None, XOnXOff, Hardware }

		public enum StopBits { One, OnePointFive, Two }

		private readonly SerialPort _port;
		private SerialTimeouts _timeouts;

		/// <summary>
		/// Открывает порт с указанным именем (например, "COM1").
		/// </summary>
		public LeftSerialStream(string portName)
		{
			_port = new SerialPort(portName);
			try
			{
				_port.Open();
			}
			catch (Exception ex)
			{
				throw new SerialStreamException(ex.Message);
			}
		}

		public SerialTimeouts Timeouts { get { return _timeouts; } }

		public void SetPortSettings(uint baudrate, FlowControl flowControl, Parity parity, byte databits, StopBits stopBits)
		{
			_port.BaudRate = (int)baudrate;
			_port.Handshake = flowControl == FlowControl.Hardware ? Handshake.RequestToSend
				: flowControl == FlowControl.XOnXOff ? Handshake.XOnXOff : Handshake.None;
			// Члены Parity идут в том же порядке, что и в System.IO.Ports.Parity.
			_port.Parity = (System.IO.Ports.Parity)parity;
			_port.DataBits = databits;
			// System.IO.Ports.StopBits starts with None, so its values do not line up with this
			// enum. Each case is therefore mapped by hand, and any value other than Two or
			// OnePointFive becomes One.
			_port.StopBits = stopBits == StopBits.Two ? System.IO.Ports.StopBits.Two
				: stopBits == StopBits.OnePointFive ? System.IO.Ports.StopBits.OnePointFive : System.IO.Ports.StopBits.One;
		}

		/// <summary>
		/// Нулевые общие таймауты означают ожидание без ограничения.
		/// </summary>
		public void SetTimeouts(int readIntervalTimeout, int readTotalTimeoutMultiplier, int readTotalTimeoutConstant,
			int writeTotalTimeoutMultiplier, int writeTotalTimeoutConstant)
		{
			_timeouts = new SerialTimeouts(readIntervalTimeout, readTotalTimeoutMultiplier, readTotalTimeoutConstant,
				writeTotalTimeoutMultiplier, writeTotalTimeoutConstant);
		}

		public int Read(byte[] buffer)
		{
			return Read(buffer, 0, buffer.Length);
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			// Example: multiplier 2, constant 100 and count 10 give a 120 ms budget for the whole
			// call. A total of zero or less means the call has no overall deadline.
			int total = _timeouts.ReadTotalTimeoutMultiplier * count + _timeouts.ReadTotalTimeoutConstant;
			DateTime deadline = DateTime.UtcNow.AddMilliseconds(total);
			int read = 0;
			while (read < count)
			{
				// SerialPort.Read returns as soon as at least one byte is available. The loop
				// therefore keeps asking for the rest, using the time left before the shared
				// deadline.
				int wait = total > 0 ? (int)(deadline - DateTime.UtcNow).TotalMilliseconds : SerialPort.InfiniteTimeout;
				if (total > 0 && wait <= 0) break;
				// После первого байта пауза между байтами не может превышать ReadIntervalTimeout.
				if (read > 0 && _timeouts.ReadIntervalTimeout > 0)
					wait = wait < 0 ? _timeouts.ReadIntervalTimeout : Math.Min(wait, _timeouts.ReadIntervalTimeout);
				_port.ReadTimeout = wait;
				try
				{
					read += _port.Read(buffer, offset + read, count - read);
				}
				catch (TimeoutException)
				{
					// A timeout ends the loop, and the bytes gathered so far are returned. A count
					// of zero skips the loop entirely and returns 0.
					break;
				}
			}
			return read;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			int total = _timeouts.WriteTotalTimeoutMultiplier * count + _timeouts.WriteTotalTimeoutConstant;
			// Example: multiplier 1, constant 500 and 100 bytes allow 600 ms for the whole write.
			// A total of zero or less waits without limit.
			_port.WriteTimeout = total > 0 ? total : SerialPort.InfiniteTimeout;
			try
			{
				_port.Write(buffer, offset, count);
			}
			catch (TimeoutException)
			{
				throw new SerialTimeoutException();
			}
		}

		public override bool CanRead { get { return _port.IsOpen; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return _port.IsOpen; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public override void Flush() { _port.BaseStream.Flush(); }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }

		protected override void Dispose(bool disposing)
		{
			// The port is closed only on an explicit Dispose and only if it is still open. After
			// that, CanRead and CanWrite report false.
			if (disposing && _port.IsOpen) _port.Close();
			base.Dispose(disposing);
		}
	}
}
