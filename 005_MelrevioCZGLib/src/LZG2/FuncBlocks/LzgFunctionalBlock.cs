/*
 * Describes one library functional block as filled by LzgFunctionalBlocksList.Load. It holds a
 * version, a belonging, two localized names and the logic function. It also holds input and output
 * section lists, its own settings list, and a temp buffer element with temp and ROM buffer sizes.
 */
using System;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.FuncBlocks
{
    [Serializable]
    public class LzgFunctionalBlock : LZG.LzgElement<LzgFunctionalBlocksList>
    {
        public String Version { get; set; }

        public LogicBelonging Belonging { get; set; }

        /// <summary>
        /// Имя элемента
        /// </summary>
        public string FSName
        {
            get { return LZG.LzgObject.GetLzgLangStringParameterValue(FSName_Param); }
            set { LZG.LzgObject.SetLzgLangStringParameterValue(FSName_Param, value); }
        }

        public LzgLogicFunc LogicFunc { get; set; }

        public LzgBaseSectionList Inputs { get; set; }

        public LzgBaseSectionList Outputs { get; set; }

        public LzgFBSettingsList Settings { get; set; }

        public LzgTempBufferElement TempBuffer { get; set; }

        public int TempBufferSize { get; set; }

        public int RomBufferSize { get; set; }


        /// <summary>
        /// Язковое имя функционального элемента
        /// </summary>
        public LZGLangStringParameter FSName_Param=new LZGLangStringParameter ("","","");
    }
}
