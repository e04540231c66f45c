using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.LZG2.Protects
{
    class LzgProtectListLoadAlgorithm_4_1_0_6 : LzgProtectListLoadAlgorithm_4_1_0_4
    {
        protected override void LoadProtectGeneralParameters(IETALElementReader elementReader, LzgProtect2 protect)
        {
            base.LoadProtectGeneralParameters(elementReader, protect);
            // Runs after the base, so every older general parameter is set before this flag.
            protect.IsUnsupported = elementReader.ParameterAsBool(9);
        }

        protected override void LoadSettings(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            base.LoadSettings(componentReader, protect);
            // The element count under prefix "U" drives the loop.
            int settCount = componentReader.GetElementsCount("U");
            for (int settIndex = 0; settIndex < settCount; settIndex++)
            {
                IETALElementReader elementReader = componentReader.Element("U" + (settIndex + 1));
                // The n-th U element maps to Settings[n - 1], so the base load must have created
                // the settings in the same order and at least as many.
                LzgProtectSetting2 lzgSetting = protect.Settings[settIndex];
                lzgSetting.SettingsLimitName = elementReader.ParameterAsString(17);
            }
        }
    }
}
