/*
 * Adapts an IBasePort to ISerialIO. Each receive clears the port's ReadData, asks the port to
 * read, and returns what was collected. TimeoutRate sets the port's own timeout to the rate times
 * 50.
 */
using System;
using System.Collections.Generic;
using Melrevio.UUtils;

namespace Melrevio.IEC103.IO.Iec60870Part5.IO
{
    public class SerialIO : ISerialIO
    {
        private readonly IBasePort _port;
        private float _timeoutRate = 1;

        public SerialIO(IBasePort port)
        {
            _port = port;
        }

        public float TimeoutRate
        {
            get { return _timeoutRate; }
            set
            {
                // Accepts 0.1 to 200. With the ×50 factor below, the port timeout ranges from 5 to
                // 10000.
                if (value < 0.1f || value > 200)
                {
                    throw new ArgumentOutOfRangeException(
                        "Ожидается значение от 0.1 до 200." + Environment.NewLine + "Свойство: TimeoutRate.");
                }
                _timeoutRate = value;
                _port.TimeOut = (int) (_timeoutRate*50);
            }
        }

        public void Send(IList<byte> buffer)
        {
            _port.Write(new List<byte>(buffer));
        }

        public byte[] Receive(int count)
        {
            // Clearing first means the returned array holds only the bytes collected by this call.
            // Its length is whatever the port placed in ReadData.
            _port.ReadData.Clear();
            var r = _port.Read(count);
            return _port.ReadData.ToArray();
        }

        public byte Receive()
        {
            _port.ReadData.Clear();
            var r = _port.Read(1);
            // Only the single-byte overload checks the read count, and it throws TimeoutException
            // when no byte arrived.
            if (r == 1)
                return _port.ReadData[0];
            throw new TimeoutException();
        }

        public bool isOpen { get { return _port.IsOpen; } }
    }
}
