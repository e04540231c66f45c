/*
 * A group node in the configuration tree: it parses nothing and only carries a name, a group GIN,
 * an owning device and a bit array. GetSettings writes a Group element holding that array as a
 * string of 1s and 0s plus the settings of every child that returns one, and the two static
 * helpers convert between that string and a bool array.
 */
using System.Linq;
using System.Xml;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;

namespace Melrevio.DcfParser {
    public class BaseHeader:ConfigElem {
        public BaseHeader(string s) {
            Name = s;
        }

        public BaseHeader() {}

        private bool[] _Value;

        public GIN GroupGin { get; set; }
        public E1Device Owner { get; set; }

        public bool[] Value
        {
            get { return _Value; }
            set { _Value = value; gotValue = true;  }
        }

        public bool gotValue;

        public override void Parse(string s) {

        }

        protected override int GetMaxElemCount() {
            return 0;
        }

        public override ConfigElem GetClone() {
            return new BaseHeader {
                                      GroupGin = GroupGin,
                                      Owner = Owner,
                                      Name = Name
                                  };
        }

        public override XmlElement GetSettings()
        {
            XmlDocument xml = new XmlDocument();
            XmlElement node = xml.CreateElement("Group");
            node.SetAttribute("Name", Name);
            // The Value attribute is written only when GroupGin is set; a null Value then gives an
            // empty string.
            if (GroupGin != null)
                node.SetAttribute("Value", boolArrayToString(Value));
            if (Items.Count > 0)
            {
                var nodeList =
                    from element in Items.Select(e => e.GetSettings())
                    where element != null
                    select element;
                foreach (XmlElement element in nodeList)
                {
                    // Child elements come from other XmlDocuments, so each is deep-imported before
                    // appending.
                    node.AppendChild(xml.ImportNode(element, true));
                }
            }
            return node;
        }

        public static string boolArrayToString(bool[] array)
        {
            string retval = string.Empty;
            if (array == null)
                return retval;
            // For example {true, false, true} gives "101".
            return array.Aggregate(retval, (current, b) => current + (b ? "1" : "0"));
        }

        /// <summary>
        /// Any character other than '1' becomes false, so "1x0" gives {true, false, false}; a null
        /// string throws.
        /// </summary>
        public static bool[] StringToboolArray(string str)
        {
            bool[] retval = new bool[str.Length];
            for (int i = 0; i < str.Length; i++) {
                retval[i] = (str[i] == '1' ? true : false);
            }
            return retval;
        }
                                               
    }
}
