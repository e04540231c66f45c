/*
 * Serializable pair linking a component name to its language string parameter.
 */
using System;

namespace Melrevio.CZGLib.CZG
{
    [Serializable]
    public class ComponentLanguageInfo
    {
        public LangStringParameter ComponentLangStringParameter;
        public string ComponentName;
    }
}
