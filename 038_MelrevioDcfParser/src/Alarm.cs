/*
 * Parses one discrete-signal line into an Alarm: name fields, a word and bit position, a
 * hexadecimal attribute word, C37 numbering and a protection byte, then derives Inf from the
 * position. Empty numeric fields read as zero, and malformed ones make Convert throw. GetMenu in
 * ConfigElem drops alarms whose Fun or Inf is zero, and GetClone is shallow, so a clone shares its
 * C37 object with the original.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.DcfParser {
    public class Alarm : ConfigElem {
        private IList<uint> indexesOfEditedSettings;
        public string NameSms { get; set; }
        public string IndName { get; set; }
        public uint WordNumber { get; set; }
        public uint BitNumber { get; set; }
        public Attrib870 Attrib870 { get; set; }
        public string AttribPl { get; set; }
        public Ieeec372 C37 { get; set; }
        public byte Protection { get; set; }
        public byte Fun { get; set; }
        public int Offset { get; set; }
        public byte Inf { get; set; }
        public UInt16 VarNumber { get; set; }
        public IList<uint> IndexesOfEditedSettings
        {
            // Created on first read, so the list is never null and a fresh instance starts with no
            // entries.
            get { return indexesOfEditedSettings ?? (indexesOfEditedSettings = new List<uint>()); }
        }
        public Boolean Initialized { get; set; }
        public UInt16 TypeOfConversion { get; set; }

        public Alarm(string s) {
            LaunchVirtFunct(s);
        }

        public Alarm() {}

        private void LaunchVirtFunct(string s) {
            Parse(s);
        }

        public sealed override void Parse(string s) {
            string[] tempStr = Split(s);
            NameSms = tempStr[0];
            IndName = tempStr[1];
            // WordNumber and BitNumber go through Convert.ToUInt16, so values above 65535 throw
            // even though the properties are uint.
            WordNumber = Convert.ToUInt16(tempStr[2].Equals(string.Empty) ? "0" : tempStr[2]);
            BitNumber = Convert.ToUInt16(tempStr[3].Equals(string.Empty) ? "0" : tempStr[3]);
            // The attribute column is hexadecimal: "1A" becomes 26.
            Attrib870 = new Attrib870(Convert.ToUInt32((tempStr[4].Equals(string.Empty) ? "0" : tempStr[4]), 16));
            AttribPl = tempStr[5];
            C37 = new Ieeec372 {
                                   Function = Convert.ToUInt16(tempStr[6].Equals(string.Empty) ? "0" : tempStr[6]),
                                   FuncType = tempStr[7],
                                   Order = Convert.ToUInt16(tempStr[8].Equals(string.Empty) ? "0" : tempStr[8]),
                                   DataNumber = Convert.ToUInt16(tempStr[9].Equals(string.Empty) ? "0" : tempStr[9]),
                               }
                ;
            Protection = Convert.ToByte(tempStr[10].Equals(string.Empty) ? "0" : tempStr[10]);
            // Fun is fixed at 10, which keeps every parsed alarm past the Fun check in GetMenu.
            Fun = 10;
            // Inf is WordNumber times 16 plus BitNumber plus 1, cut to a byte: word 2, bit 3 gives
            // 36; word 15, bit 15 gives 255; word 16, bit 0 gives 257, which wraps to 1.
            Inf = (byte)((ushort)(WordNumber << 4) + (ushort)BitNumber + 1);
        }

        protected override int GetMaxElemCount() {
            return 11;
        }

        public override ConfigElem GetClone() {
            return new Alarm {
                                 NameSms = NameSms,
                                 IndName = IndName,
                                 WordNumber = WordNumber,
                                 BitNumber = BitNumber,
                                 Attrib870 = Attrib870,
                                 AttribPl = AttribPl,
                                 C37 = C37,
                                 Protection = Protection,
                                 Fun = Fun,
                                 Inf = Inf,
                                 VarNumber = VarNumber,
                                 Offset = Offset
                             };
        }
    }
}
