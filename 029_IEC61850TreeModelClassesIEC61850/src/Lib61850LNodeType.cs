/*
 * Holds one LN type from the library and finds the DO entry that matches an instance DO name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class Lib61850LNodeType
    {
        public string LnClass;
        public string Desc;
        public int Custom;
        public bool Conf;
        public int SInst;
        public int FInst;
        public bool UseNumericSuffix;

        public Lib61850DO GetDoTypeByName(string name)
        {
            // Plain entries need an exact name; suffix entries match the name plus digits, e.g.
            // "Ind" matches "Ind", "Ind3" or "Ind12" but not "IndA"; the first match wins, and
            // SInst/FInst are not checked.
            return DoList.FirstOrDefault(x => (!x.UseNumericSuffix && x.Name == name ) || (x.UseNumericSuffix && Regex.IsMatch(name, string.Format("^{0}\\d*$", x.Name))));
        }

        public List<Lib61850DO> DoList = new List<Lib61850DO>();
    }
}
