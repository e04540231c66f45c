/*
 * Base for the limit kinds of a parameter. It holds the default value as text, a unit,
 * editability, visibility and ordering data, and a per-language display name. ParamName reads and
 * writes ParamName_Param through the base element's helpers, which decide the language used.
 */
using System;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgLimitBase : LZG.LzgElement<LzgLimitsList>
    {
        public string DefaultValue { get; internal set; }
        public LZGUnit Unit { get; internal set; }

        public bool IsEditable { get; internal set; }
        public bool IsVisible { get; internal set; }
        public int OrderNumber { get; internal set; }
        public bool IsEditableInCZGGenerator { get; internal set; }

        public LZGLangStringParameter ParamName_Param = new LZGLangStringParameter("", "", "");

        public string ParamName
        {
            get { return GetLzgLangStringParameterValue(ParamName_Param); }
            set { SetLzgLangStringParameterValue(ParamName_Param, value); }
        }

        public LzgLimitType LimitType { get; internal set; }
    }
}
