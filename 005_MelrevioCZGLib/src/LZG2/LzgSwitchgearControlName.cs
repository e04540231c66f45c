/*
 * Holds five multilingual name suffixes for one switchgear control entry.
 * LzgSwitchgearControlNames.Load fills them.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// Имя управления выключателем
    /// </summary>
    [Serializable]
    public class LzgSwitchgearControlName : LzgElement<LzgSwitchgearControlNames>
    {
        /// <summary>
        /// All five fields start with empty texts, so none is null before loading.
        /// </summary>
        public LZGLangStringParameter StateOutRelaySuffix_Param = new LZGLangStringParameter("", "","");
        public LZGLangStringParameter DelaysOutRelaySuffix_Param = new LZGLangStringParameter("", "","");
        public LZGLangStringParameter StateDiscreteInputSuffix_Param = new LZGLangStringParameter("", "","");
        public LZGLangStringParameter ModuleErrorsSuffix_Param = new LZGLangStringParameter("", "","");
        public LZGLangStringParameter DelaysDiscreteInputSuffix_Param = new LZGLangStringParameter("", "","");
    }

   
}
