/*
 * Holds one functional-block setting as filled by LzgFBSettingsList.Load. It carries a logical
 * element type, an editable flag, a localized description and an ordered list of numeric
 * parameters, each with a unit.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.FuncBlocks
{
    [Serializable]
    public class LzgFBSetting : LZG.LzgElement<LzgFBSettingsList>
    {
        public LogicalElementType ElementType { get; set; }

        public bool IsEditable { get; set; }

        /// <summary>
        /// Has no backing field of its own; reads and writes go through LzgObject helpers over
        /// Description_Param.
        /// </summary>
        public string Description
        {
            get { return LZG.LzgObject.GetLzgLangStringParameterValue(Description_Param); }
            set { LZG.LzgObject.SetLzgLangStringParameterValue(Description_Param, value); }
        }

        public LZGLangStringParameter Description_Param = new LZGLangStringParameter("", "", "");
        public List<LzgFBSettingParameter> Parameters = new List<LzgFBSettingParameter>();
    }
}
