using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.Protects
{
    /// <summary>Реализация алгоритма загрузки защит версии 4.1.0.3. Добавляет строки описания защиты</summary>
    class LzgProtectListLoadAlgorithm_4_1_0_3 : LzgProtectListLoadAlgorithm_4_0_3_1
    {
        protected override void LoadProtectGeneralParameters(IETALElementReader elementReader, LzgProtect2 protect)
        {
            base.LoadProtectGeneralParameters(elementReader, protect);

            // Parameters 15 and 16 of the protect's general element hold the Russian and English
            // full names, and Spanish reuses English.
            protect.FullName_Param.Ru_Param = elementReader.ParameterAsString(15);
            protect.FullName_Param.En_Param = elementReader.ParameterAsString(16);
            protect.FullName_Param.Es_Param = protect.FullName_Param.En_Param;
        }

        protected override void LoadSettings(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            base.LoadSettings(componentReader, protect);
            // U(k+1) fills Settings[k], and parameters 15 and 16 give the Russian and English
            // descriptions.
            int count = componentReader.GetElementsCount("U");
            for (int index = 0; index < count; index++)
            {
                var element = componentReader.Element("U" + (index + 1));
                var settingValue = protect.Settings[index];

                settingValue.Description_Param.Ru = element.ParameterAsString(15);
                settingValue.Description_Param.En = element.ParameterAsString(16);
            }
        }
    }
}
