/*
 * Four kinds of JSON packet data: fatal exception, exception, mail, install.
 */
using System;

namespace Arm4.Model
{
    internal enum PacketJsonDataType
    {
        ExceptionFatal,
        Exception,
        Mail,
        Install,
    }
}
