using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// Adds resource-backed names to the limits after the base pass. It assumes the base pass added
    /// one limit per key of a known limit type in order.
    /// </summary>
    internal class LzgLimitListLoadAlgorithm_4_1_0_9 : LzgLimitListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgLoader, LzgLimitsList limitsList)
        {
            base.Load(lzgLoader, limitsList);
            string componentName = limitsList.ComponentName;
            var keys = lzgLoader.GetElementsKeys(componentName);
            int count = lzgLoader.GetElementsCount(componentName);
            int listIndex = 0;
            for (int i = 0; i < count; i++)
            {
                string key = keys[i];
                LzgLimitType limitType = (LzgLimitType)lzgLoader.ReadElementParameterAsInt(componentName, key, 12, 0);
                // The base pass adds a limit only for the types Range to RadioButton and nothing for
                // others, so those are skipped here too and the list index advances only for added
                // limits.
                if (limitType < LzgLimitType.Range || limitType > LzgLimitType.RadioButton)
                    continue;
                LzgLimitBase lzgLimitBase = limitsList[listIndex++];
                switch (limitType)
                {
                    case LzgLimitType.EnumWithValue:
                        int ewvCount = lzgLoader.ReadElementParameterAsInt(componentName, key, 13, 0);
                        int ewvParamIndex = 14;
                        for (int j = 0; j < ewvCount; j++)
                        {
                            EnumWithValue ewv = ((LzgLimitEnumWithValue)lzgLimitBase).Values[j];
                            lzgLoader.ReadElementNamedParameterFromResource(componentName, key, ewvParamIndex, string.Empty, ewv.Name_Param);
                            // Each value takes three parameters (Russian name, English name,
                            // value), so the name of value j is at 14 + 3j. For example, the names
                            // are at 14, 17 and 20.
                            ewvParamIndex = ewvParamIndex + 3;
                        }
                        break;
                    case LzgLimitType.FlagsSet:
                        int fsvCount = lzgLoader.ReadElementParameterAsInt(componentName, key, 13, 0);
                        int fsvParamIndex = 14;
                        for (int j = 0; j < fsvCount; j++)
                        {
                            LimitFlagsSetValue fsv = ((LzgLimitFlagsSet)lzgLimitBase).Values[j];
                            lzgLoader.ReadElementNamedParameterFromResource(componentName, key, fsvParamIndex, string.Empty, fsv.Name_Param);
                            fsvParamIndex = fsvParamIndex + 3;
                        }
                        break;
                }
                // Parameter 10 is the Russian parameter name; this overlays the localized text on
                // it.
                lzgLoader.ReadElementNamedParameterFromResource(componentName, key, 10, string.Empty, lzgLimitBase.ParamName_Param);

            }
        }
    }

    internal class LzgLimitListLoadAlgorithm_5_0_0_2 : LzgLimitListLoadAlgorithm_4_1_0_9
    {
    }
}
