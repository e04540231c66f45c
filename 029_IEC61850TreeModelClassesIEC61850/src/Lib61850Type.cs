/*
 * Holds one child entry of a DA or DO type as read by Lib61850; Lib61850DO adds the LN-level DO
 * fields, including the DO type resolved at load.
 */
using System.Collections.Generic;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class Lib61850Type
    {
        /// <summary>
        /// Set by parsing the XML element's local name.
        /// </summary>
        public Lib61850Class Type;

        public string Name;
        public string Class;
        public List<Lib61850Link> Links = new List<Lib61850Link>();

        public string Fc;
        public string Use;
        public bool Lastrp;
        public bool UseNumericSuffix;

        /// DA attribs
        public bool Dchg;
        public bool Qchg;
        public bool Dupd;
    }

    public class Lib61850DO : Lib61850Type
    {
        public string Desc;
        public int Custom;
        public int SInst;
        public int FInst;
        public Lib61850DOType DoType;
    }
}
