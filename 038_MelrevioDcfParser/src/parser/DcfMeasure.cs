/*
 * Parses one measurement line made of an optional quoted name followed by four comma-separated
 * fields, without using the inherited Split.
 */
using System;

namespace parser {
    public sealed class DcfMeasure : Melrevio.DcfParser.ConfigElem {
        public DcfMeasure() {
        }

        public DcfMeasure(string s) {
            LaunchVirtFunct(s);
        }

        public string SmsName { get; set; }
        public int Parameter2 { get; set; }
        public int VarNumber { get; set; }
        public int Parameter4 { get; set; }
        public string Unit { get; set; }

        private void LaunchVirtFunct(string s) {
            Parse(s);
        }

        protected override int GetMaxElemCount() {
            return 5;
        }

        /// <summary>
        /// A leading quoted name is kept with its quotes and the character after the closing quote
        /// is skipped: the line "Ua",1,2,3,V gives SmsName "Ua" with quotes and leaves 1,2,3,V.
        /// Without a leading quote SmsName stays null. The first three fields must be integers,
        /// surrounding spaces allowed; Unit keeps its spaces.
        /// </summary>
        public override void Parse(string s) {
            string tempStr = s.Trim();
            s = tempStr;
            if (s.Length > 0 && s[0] == '"') // определяем название измерения
            {
                int index = s.IndexOf('"', 1);
                SmsName = s.Substring(0, index + 1);
                s = s.Substring(index + 2);
            }
            string[] tempMassive = s.Split(',');
            Parameter2 = Convert.ToInt32(tempMassive[0].Trim());
            VarNumber = Convert.ToInt32(tempMassive[1].Trim());
            Parameter4 = Convert.ToInt32(tempMassive[2].Trim());
            Unit = tempMassive[3];
        }

        public override Melrevio.DcfParser.ConfigElem GetClone() {
            return new DcfMeasure {
                                      SmsName = SmsName,
                                      Parameter2 = Parameter2,
                                      VarNumber = VarNumber,
                                      Parameter4 = Parameter4,
                                      Unit = Unit
                                  };
        }
    }
}
