/*
 * Defines a functionality-code element and a list component that holds such elements under the
 * name TerminalFunctionalityCode. Each element pairs a language-string parameter for its name with
 * a plain code string. The Name property reads and writes through that parameter.
 */
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.ETAL;
using System;


namespace Melrevio.CZGLib.LZG
{
    [Serializable]
    public class LZGFunctionalityCode : LzgElement
    {
        /// <summary>
        /// Hides the base Name with new, so code holding the object as an LzgElement reads the base
        /// member, not Name_Param.
        /// </summary>
        new public string Name
        {
            get { return GetLzgLangStringParameterValue(Name_Param); }
            set { SetLzgLangStringParameterValue(Name_Param, value); }
        }

        public string FunctionalityCode
        {
            get { return FunctionalityCode_Param; }
            set { FunctionalityCode_Param = value; }
        }

        public LZGLangStringParameter Name_Param = new LZGLangStringParameter("", "", "");
        public string FunctionalityCode_Param;

        public LZGFunctionalityCode(LZGLangStringParameter name, string code)
        {
            // Replaces the field initializer's empty parameter. A null argument is stored as
            // given.
            Name_Param = name;
            FunctionalityCode_Param = code;
        }
    }


    [Serializable]
    public class LZGFunctionalityCodeList : LzgElementListComponent<LZGFunctionalityCode>
    {
        public const string _ComponentName = "TerminalFunctionalityCode";
        public override string ComponentName { get { return _ComponentName; } }

        public LZGFunctionalityCodeList(LZGConfig owner) : base(owner) { }
    }
}
