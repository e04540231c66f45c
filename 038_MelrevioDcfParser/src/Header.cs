/*
 * Turns one delimited text record into a header: the text is split, and fields are read by
 * position into names, two GIN values, an Ieeec372 block and a protection number. The string
 * constructor parses at once and copies SmsName into Name.
 */
namespace Melrevio.DcfParser
{
    using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;

    public class Header : BaseHeader
    {
        protected ushort Protection;
        protected int ElemCount = 13;

        public Header() { }
        public Header(string s)
        {
            // Parse is sealed, so no further override can run here before a derived constructor
            // body.
            LaunchVirtFunct(s);
            Name = SmsName;
        }

        public string SmsName { get; set; }
        public string IndName { get; set; }
        public string OpcName { get; set; }
        public string IndShortName { get; set; }

        public GIN GinGroup { get; set; }
        public GIN Gin { get; set; }
        public Ieeec372 C37 { get; set; }
        private void LaunchVirtFunct(string s)
        {
            Parse(s);
        }
        public sealed override void Parse(string s)
        {
            string[] b = Split(s);

            SmsName = b[0];
            Name = SmsName;
            IndName = b[1];
            OpcName = b[4];
            IndShortName = b[5];
            ushort temp2 = 0;
            // Hex field: "0A05" gives 0x0A05, whose high byte 0x0A is the first GIN argument and
            // low byte 0x05 the second; an empty field becomes 0.
            temp2 = System.Convert.ToUInt16(b[6].Equals(string.Empty) ? "0" : b[6], 16);
            GinGroup = new GIN(((byte)((temp2 & 0xFF00) >> 8)), ((byte)(temp2 & 0x00FF)));
            temp2 = System.Convert.ToUInt16(b[7].Equals(string.Empty) ? "0" : b[7], 16);
            Gin = new GIN(((byte)((temp2 & 0xFF00) >> 8)), ((byte)(temp2 & 0x00FF)));
            // These three numbers are read as decimal, unlike the hex GIN fields; empty means 0.
            C37 = new Ieeec372()
                      {
                          Function = System.Convert.ToUInt16(b[8].Equals(string.Empty) ? "0" : b[8]),
                          FuncType = b[9],
                          Order = System.Convert.ToUInt16(b[10].Equals(string.Empty) ? "0" : b[10]),
                          DataNumber = System.Convert.ToUInt16(b[11].Equals(string.Empty) ? "0" : b[11])
                      };

            Protection = System.Convert.ToUInt16(b[12].Equals(string.Empty) ? "0" : b[12]);
        }

        /// <summary>
        /// The highest index Parse reads is 12, so a record needs 13 fields.
        /// </summary>
        protected override int GetMaxElemCount()
        {
            return 13;
        }
    }
}
