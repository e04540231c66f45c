/*
 * Named limits group identified by Key. LzgHirschmannParamsGroup finds its display name by
 * matching keys against these groups.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgHirschmannLimitsGroup : LzgElement<LzgHirschmannParams>
    {
        /// <summary>
        /// Name reads and writes the language string held in Name_Param, which starts out as three
        /// empty strings.
        /// </summary>
        public string Name
        {
            get { return GetLzgLangStringParameterValue(Name_Param); }
            set { SetLzgLangStringParameterValue(Name_Param, value); }
        }

        public string Key { get; private set; }

        public LZGLangStringParameter Name_Param = new LZGLangStringParameter("", "", "");

        public LzgHirschmannLimitsGroup(LzgHirschmannParams owner, string key)
        {
            Owner = owner;
            Key = key;
        }
    }
}
