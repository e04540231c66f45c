/*
 * Defines the exception types used by the gate's device protocols. Each takes its message from the
 * resources, except the ModbusException constructor that accepts a caller-supplied message.
 * ModbusException also carries a numeric code alongside its message.
 */
using System;
using Melrevio.Gate.Properties;

namespace Melrevio.Gate.DeviceProtocols
{
    /// <summary>
    /// Code keeps the number passed in. The one-argument constructor pairs it with the resource
    /// message, and the two-argument one with the caller's text.
    /// </summary>
    class ModbusException : Exception
    {
        public int Code;

        public ModbusException(int code)
            : base(Resources.ModbusException_ModbusException)
        {
            Code = code;
        }

        public ModbusException(string message, int code)
            : base(message)
        {
            Code = code;
        }
    }

    class ModbusFunctionException : Exception
    {
        public ModbusFunctionException()
            :
                base(Resources.ModbusFunctionException_ModbusFunctionException)
        { }
    }

    class ModbusAddressException : Exception
    {
        public ModbusAddressException()
            :
                base(Resources.ModbusAddressException_ModbusAddressException)
        { }
    }

    class ModbusValueException : Exception
    {
        public ModbusValueException()
            : base(Resources.ModbusValueException_ModbusValueException)
        { }
    }

    class ModbusProcessException : Exception
    {
        public ModbusProcessException()
            :
                base(Resources.ModbusProcessException_ModbusProcessException)
        { }
    }
    /// <summary>
    /// Thrown by ModbusDeviceProtocol's read methods when asked to read from slave address 0.
    /// </summary>
    class BroadcastNotSupportedException : Exception
    {
        public BroadcastNotSupportedException()
            :
                base(Resources.BroadcastNotSupportedException_BroadcastNotSupportedException)
        { }
    }

    class ProtocolTimeoutException : Exception
    {
        public ProtocolTimeoutException()
            :
                base(Resources.ProtocolTimeoutException_ProtocolTimeoutException)
        { }
    }

    class CrcException : Exception
    {
        public CrcException()
            : base(Resources.CrcException_CrcException)
        { }
    }
}
