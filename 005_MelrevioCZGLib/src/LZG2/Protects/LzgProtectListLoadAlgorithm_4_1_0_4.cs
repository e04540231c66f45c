using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.LZG2.Protects
{
    class LzgProtectListLoadAlgorithm_4_1_0_4 : LzgProtectListLoadAlgorithm_4_1_0_3
    {
        protected override void LoadProtectGeneralParameters(IETALElementReader elementReader, LzgProtect2 protect)
        {
            base.LoadProtectGeneralParameters(elementReader, protect);
            // Slot 10 defaults to false when the file has no such field.
            protect.EnabledWithNonstandartFrequency = elementReader.ParameterAsBool(10, false);
        }
    }
}
