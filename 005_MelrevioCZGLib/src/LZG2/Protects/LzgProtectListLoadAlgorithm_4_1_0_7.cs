using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.LZG2.Protects
{
    class LzgProtectListLoadAlgorithm_4_1_0_7 : LzgProtectListLoadAlgorithm_4_1_0_6
    {
        protected override void LoadSettings(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            base.LoadSettings(componentReader, protect);
            int settCount = componentReader.GetElementsCount("U");
            for (int settIndex = 0; settIndex < settCount; settIndex++)
            {
                IETALElementReader elementReader = componentReader.Element("U" + (settIndex + 1));
                LzgProtectSetting2 lzgSetting = protect.Settings[settIndex];
                // Only the value 1 turns this flag on; a missing value counts as 0.
                lzgSetting.DisableUniqueValues = (elementReader.ParameterAsInt(18, 0) == 1);
            }
        }
    }
}
