/*
 * Splits a length-prefixed byte buffer into terminal records. Each record is deserialized as
 * TermInfo through a binder that rejects every other type, and only records matching the host
 * application's functionality code are kept. A record that fails to deserialize is logged and
 * skipped, and the read offset still moves past it so later records stay aligned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Melrevio.ARMLib.Debug;
using Melrevio.Common;
using Melrevio.UUtils;

namespace Melrevio.ARMLib
{
    internal class CommandParser
    {
        public static TermInfo[] ServTerminalInfo(byte[] data, Terminals.TerminalE3.TerminalHostApp hostApp)
        {
            var list = new List<TermInfo>();

            //количество пакетов
            int count = BitConverter.ToInt32(data, 0);
            // The first 4 bytes hold the packet count, and each packet is an 8-byte length
            // followed by that many bytes. Example: a count of 2 and a first length of 10 put that
            // packet's body at bytes 12..21 and the next length at byte 22.
            int start = 4;
            for (int i = 0; i < count; i++)
            {
                long length = BitConverter.ToInt64(data, start);
                start += 8;

                // Only this packet's bytes go into the read-only stream, so the formatter cannot
                // read into the next packet.
                using (var ms = new MemoryStream(data.Skip(start).Take((int)length).ToArray(), false))
                {
                    try
                    {
                        var serializer = new BinaryFormatter { Binder = new TermInfoBinder() };
                        var info = (TermInfo)serializer.Deserialize(ms);

                        // && binds tighter than ||, so an ARMLAPNU host keeps only ECS_LAPNU
                        // records, an ARMUPASK host keeps only UPASK records, and any other host
                        // keeps every record.
                        bool skip = hostApp == Terminals.TerminalE3.TerminalHostApp.ARMLAPNU && info.GetFuncCode() != FunctionalityCode.ECS_LAPNU ||
                                    hostApp == Terminals.TerminalE3.TerminalHostApp.ARMUPASK && info.GetFuncCode() != FunctionalityCode.UPASK;
                        if (!skip)
                            list.Add(info);
                    }
                    catch (SerializationException se)
                    {
                        DebugManager.AppendDebugMessageWithLevel(Properties.Resources.CommandParser_ServTerminalInfo_SerializationException, se, DebugLevel.SystemMessage);
                    }
                    catch (InvalidCastException ice)
                    {
                        DebugManager.AppendDebugMessageWithLevel(Properties.Resources.CommandParser_ServTerminalInfo_ErrorTransformDBObjects, ice, DebugLevel.SystemMessage);
                    }
                    finally
                    {
                        // This runs after a success and after either caught failure, so the offset
                        // always lands on the next length field.
                        start += (int)length;
                    }
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Допускает при десериализации записи терминала от шлюза только TermInfo (её поля - простых типов).
        /// </summary>
        private sealed class TermInfoBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError false, a name that cannot be resolved gives null, which also
                // fails the check below and is rejected.
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != typeof(TermInfo))
                    throw new SerializationException("Type is not allowed: " + typeName);
                return type;
            }
        }
    }
}
