/*
 * Plain data holders for library entries: a typed link value, and an enumeration type with its
 * ordered ord/value pairs.
 */
using System.Collections.Generic;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class Lib61850Link
    {
        public string Value { get; set; }
        public int Type { get; set; }
    }

    public class EnumType
    {
        public string Id;
        public List<EnumVal> Values = new List<EnumVal>();
    }

    public class EnumVal
    {
        public int Ord;
        public string Val;
    }
}
