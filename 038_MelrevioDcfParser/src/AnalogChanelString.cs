/*
 * Parses one analog-channel line whose column layout depends on the format version passed to the
 * constructor. Ver must be set before Parse runs, because version 4 inserts an oscillogram name at
 * column 11 and shifts the C37 columns one place right. Numeric columns treat an empty string as
 * zero; the two scaling factors are parsed with English number formatting and the two attribute
 * words as hexadecimal. GetClone copies every property but shares the C37, AttribC and AttribD
 * objects with the original.
 */
using System;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;

namespace Melrevio.DcfParser {
    public sealed class AnalogChanelString : ConfigElem {
        /// <summary>
        /// Not set by Parse; it is only carried over by GetClone.
        /// </summary>
        public string SpaCommand;
        /// <summary>
        /// Defaults to 2 for the parameterless constructor; any value other than 4 selects the
        /// shorter layout.
        /// </summary>
        public byte Ver = 2;
        private double _rankOfSecond;

        public AnalogChanelString(string s, byte ver) {
            Ver = ver;
            LaunchVirtFunct(s);
        }

        public AnalogChanelString() {}

        public byte ChanelNumber { get; set; }
        public string NameSms { get; set; }
        public string Unit1 { get; set; }
        public string Unit2 { get; set; }
        public double Kt { get; set; }

        public double RankOfSecond
        {
            get { return _rankOfSecond; }
            set { _rankOfSecond = value; }
        }

        public string ConnectionName { get; set; }
        public string Phase { get; set; }
        public AttribC AttribC { get; set; }
        public AttribD AttribD { get; set; }
        public string IndName { get; set; }
        public string OscName { get; set; }
        public Ieeec372 C37 { get; set; }
        public GIN Gin { get; set; }

        private void LaunchVirtFunct(string s) {
            Parse(s);
        }

        protected override int GetMaxElemCount() {
            return 16;
        }

        public override void Parse(string s) {
            string[] tmp = Split(s);
            ChanelNumber = Convert.ToByte(tmp[0].Equals(string.Empty) ? "0" : tmp[0]);
            NameSms = tmp[1];
            Unit1 = tmp[2];
            Unit2 = tmp[3];
            // The English NumberFormat makes "0.5" parse as 0.5 whatever the current thread
            // culture is.
            Kt = Double.Parse((tmp[4].Equals(string.Empty) ? "0" : tmp[4]),
                new System.Globalization.CultureInfo("en", false).NumberFormat);
            _rankOfSecond = Double.Parse((tmp[5].Equals(string.Empty) ? "0" : tmp[5]),
                new System.Globalization.CultureInfo("en", false).NumberFormat);
            ConnectionName = tmp[6];
            Phase = tmp[7];
            // Both attribute columns are hexadecimal: "8105" becomes 0x8105, which AttribC reads
            // as primary present, measured for SCADA, channel 5.
            AttribC = new AttribC(Convert.ToUInt16(tmp[8].Equals(string.Empty) ? "0" : tmp[8], 16));
            AttribD = new AttribD(Convert.ToUInt16(tmp[9].Equals(string.Empty) ? "0" : tmp[9], 16));
            IndName = tmp[10];
            // With Ver 4 the columns run 11 OscName, 12 Function, 13 FuncType, 14 Order, 15
            // DataNumber; otherwise Function starts at 11 and DataNumber ends at 14.
            if (Ver == 4) {
                OscName = tmp[11];
                C37 = new Ieeec372 {
                                       Function = Convert.ToUInt16(tmp[12].Equals(string.Empty) ? "0" : tmp[12]),
                                       FuncType = tmp[13],
                                       Order = Convert.ToUInt16(tmp[14].Equals(string.Empty) ? "0" : tmp[14]),
                                       DataNumber = Convert.ToUInt16(tmp[15].Equals(string.Empty) ? "0" : tmp[15])
                                   };
                // Both branches build the GIN from the constant 1 and the parsed channel number.
                Gin = new GIN(1, ChanelNumber);
            }
            else {
                // Older layouts have no oscillogram name, so OscName is empty rather than null.
                OscName = string.Empty;
                C37 = new Ieeec372 {
                                       Function = Convert.ToUInt16(tmp[11].Equals(string.Empty) ? "0" : tmp[11]),
                                       FuncType = tmp[12],
                                       Order = Convert.ToUInt16(tmp[13].Equals(string.Empty) ? "0" : tmp[13]),
                                       DataNumber = Convert.ToUInt16(tmp[14].Equals(string.Empty) ? "0" : tmp[14])
                                   };

                Gin = new GIN(1, ChanelNumber);
            }
        }

        public override ConfigElem GetClone() {
            return new AnalogChanelString {
                                              Ver = Ver,
                                              SpaCommand = SpaCommand,
                                              IndName = IndName,
                                              ChanelNumber = ChanelNumber,
                                              NameSms = NameSms,
                                              Unit1 = Unit1,
                                              Unit2 = Unit2,
                                              Kt = Kt,
                                              ConnectionName = ConnectionName,
                                              Phase = Phase,
                                              AttribC = AttribC,
                                              AttribD = AttribD,
                                              OscName = OscName,
                                              C37 = C37,
                                              Gin = Gin,
                                              RankOfSecond = RankOfSecond
                                          };
        }

    }
}
