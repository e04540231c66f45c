/*
 * Forms the base of register events kept as a compact byte record. The record holds type, code,
 * two data bytes, a 4-byte RtcJD, a 2-byte Millis and a length-prefixed UTF-8 device name.
 * FromBytes reads the type byte first and picks the subclass (warning, operational, technological
 * or AC), whose Name and State overrides then interpret the code and data. RtcDT is not stored; it
 * is rebuilt from RtcJD and Millis when reading.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using ToolsAndServices;
using HFTransceiverClasses;

namespace HFTransceiverClasses {
    public abstract class RegEvent {
        public EventEnums.RegEventTypes EventType { get; set; }
        public byte EventCode { get; set; }
        public byte Data1 { get; set; }
        public byte Data2 { get; set; }

        /// <summary>
        /// Data1 is the high byte; for example, Data1 0x12 and Data2 0x34 give 0x1234.
        /// </summary>
        public UInt16 Data { get { return (UInt16)(this.Data1 << 8 | Data2); } }

        public UInt32 RtcJD { get; set; }
        public DateTime RtcDT { get; set; }
        public UInt16 Millis { get; set; }

        private int _hash = 0;
        protected RegEvent(EventEnums.RegEventTypes type) {
            this.EventType = type;
            // Device starts empty, so GetHashCode, which calls Device.GetHashCode, has a value
            // even for events built without a device name.
            this.Device = string.Empty;
        }

        public virtual string Name {
            get { return EventType.ToString(); }
        }

        public virtual string State { get { return String.Empty; } }

        public string Device { get; set; }

        public override int GetHashCode() {
            // The sum is cached in _hash on first use, and later field changes do not alter a
            // cached value; a sum of exactly 0 is not kept and is worked out again on each call.
            if (_hash == 0) _hash = Device.GetHashCode()
                                  + EventCode.GetHashCode()
                                  + EventType.GetHashCode()
                                  + Data1.GetHashCode()
                                  + Data2.GetHashCode()
				                  + RtcDT.ToString().GetHashCode() 
                                  + Millis.GetHashCode();
            return _hash; 
        }

        public byte[] GetBytes() {
            var res = new List<byte> {
                (byte)EventType,
                EventCode,
                Data1,
                Data2
            };
            res.AddRange(BitConverter.GetBytes(RtcJD));
            res.AddRange(BitConverter.GetBytes(Millis));
            // The length goes out as one byte in front of the UTF-8 bytes, and a null or empty
            // Device both give a single 0; "AB" makes the record 11 + 2 = 13 bytes.
            if(Device != null) {
                var tArr = Encoding.UTF8.GetBytes(Device);
                res.Add((byte)tArr.Length);
                res.AddRange(tArr);
            }
            else
                res.Add(0);
            return res.ToArray();
        }

        public static RegEvent FromBytes(byte[] bytes, ref int index) {
            // Needs the 10 fixed bytes, up to and including Millis, from index on; the length byte
            // and the name are checked on their own further down.
            if (bytes == null || bytes.Length < index + 10) return null;
            RegEvent ev;
            var t = (EventEnums.RegEventTypes) bytes[index++];
            var code = bytes[index++];
            switch (t) {
                case EventEnums.RegEventTypes.Warning:
                    ev = new WarningEvent(code);
                    break;
                case EventEnums.RegEventTypes.Operational:
                    ev = new OperationalEvent(code);
                    break;
                case EventEnums.RegEventTypes.Technological:
                    ev = new TechnologicalEvent(code);
                    break;
                case EventEnums.RegEventTypes.AC:
                    ev = new ACEvent(code);
                    break;
                // An unknown type returns null with index already moved past the type and code
                // bytes.
                default:
                    return null;
            }
            ev.Data1 = bytes[index++];
            ev.Data2 = bytes[index++];
            ev.RtcJD = BitConverter.ToUInt32(bytes, index);
            index += 4;
            ev.Millis = BitConverter.ToUInt16(bytes, index);
            index += 2;
            ev.RtcDT = FuncHelper.FromJulianDate(ev.RtcJD, ev.Millis);

            if (bytes.Length < index + 1) return null;
            var l = bytes[index++];
            if (bytes.Length < index + l) return null;
            // A zero length leaves Device as the empty string set by the constructor.
            if (l > 0) {
                ev.Device = Encoding.UTF8.GetString(bytes, index, l);
                index += l;
            }
            return ev;
        }
    }
}
