/*
 * Holds one four-field configuration line as strings: the string constructor splits it with the
 * inherited Split and stores the fields in order, and GetClone copies those four strings into a
 * fresh instance.
 */
namespace Melrevio.DcfParser {
    public sealed class Ackt : ConfigElem {
        public Ackt() {}

        public Ackt(string s) {
            LaunchVirtFunct(s);
        }

        public string SmsName { get; set; }
        public string IndName { get; set; }
        public string StrMin { get; set; }
        public string StrMax { get; set; }

        protected override int GetMaxElemCount() {
            return 2;
        }

        /// <summary>
        /// The string constructor runs Parse through this private wrapper, so every field is filled
        /// once construction returns.
        /// </summary>
        private void LaunchVirtFunct(string s) {
            Parse(s);
        }

        public override void Parse(string s) {
            string[] tempStr = Split(s);
            SmsName = tempStr[0];
            IndName = tempStr[1];
            StrMin = tempStr[2];
            StrMax = tempStr[3];
        }

        public override ConfigElem GetClone() {
            return new Ackt {
                                SmsName = SmsName,
                                IndName = IndName,
                                StrMin = StrMin,
                                StrMax = StrMax
                            };
        }
    }
}
