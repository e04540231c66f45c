/*
 * Holds one extra protocol parameter: a name whose text is read and written through LzgObject
 * helpers on Name_Param, which starts with three empty strings, plus a limit and the limit's name.
 */
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [global::System.Serializable]
    public class LzgProgramProtocolAdditionalParameter
    {
        public string Name
        {
            get => Melrevio.CZGLib.LZG.LzgObject.GetLzgLangStringParameterValue(Name_Param);
            set => Melrevio.CZGLib.LZG.LzgObject.SetLzgLangStringParameterValue(Name_Param, value);
        }

        public LZGLangStringParameter Name_Param = new LZGLangStringParameter("", "", "");

        public LzgLimitBase LzgLimit { get; set; }

        public string LzgLimitName;
    }
}
