/*
 * Extends the earlier protect-list loading steps with more fields for settings, inputs and
 * calculated measurands. Each override first runs the base loader and then reads later parameter
 * positions of the same element. So the base step must already have created the settings, inputs
 * and measurands being filled. Settings are matched to 'U' elements by position: element U(k+1)
 * fills protect.Settings[k].
 */
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.LZG2.Protects
{
    using System;
    using System.Threading;

    using Melrevio.CZGLib.ETAL;

    using Properties;

    /// <summary>Алгоритм загрузки списка защит версии 4.0.2.0 и выше</summary>
    class LzgProtectListLoadAlgorithm_4_0_2_0 : LzgProtectListLoadAlgorithm_4_0_1_0
    {
        protected override void LoadSettings(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            base.LoadSettings(componentReader, protect);

            // The number of 'U' elements drives the loop, and Settings is indexed with the same
            // position as the element key.
            int count = componentReader.GetElementsCount("U");
            // Reached through two Owner links and indexed below by the DimensionlessQuantity enum
            // value, so its order must follow that enum.
            var units = protect.Owner.Owner.UnitList;
            for (int index = 0; index < count; index++)
            {
                var element = componentReader.Element("U" + (index + 1));
                var settingValue = protect.Settings[index];

                // Parameters 0 and 1 hold the Russian and English setting names and overwrite
                // whatever the base step put there.
                settingValue.Name_Param.Ru = element.ParameterAsString(0);
                settingValue.Name_Param.En = element.ParameterAsString(1);
                if (settingValue.Unit != null && settingValue.Unit.NominalName != null)
                {
                    // When the setting allows Nominal and Percent, the nominal name is replaced by
                    // the percent-of-nominal unit name. That happens for "In" or "Un", or for any
                    // name when the UI culture language is not "ru" (any region, e.g. "ru-RU",
                    // counts as "ru"). Otherwise the name is kept.
                    var unitNominalName =
                        (settingValue.Unit.NominalName.Equals("In") ||
                         settingValue.Unit.NominalName.Equals("Un") ||
                         Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName != "ru"
                         ) && settingValue.AvailableUnitModes == Melrevio.CZGLib.LZG.Units.UnitMode.NominalOrAbsolute
                            ? units[(int)Melrevio.CZGLib.LZG.Units.Unit.DimensionlessQuantity].Name
                            : settingValue.Unit.NominalName;
                    settingValue.Unit.SetNominalName(unitNominalName);
                }
            }
        }

        protected override void LoadInput(LzgProtect2 protect, int inputIndex, LzgProtectInput2 input, IETALElementReader elementReader)
        {
            base.LoadInput(protect, inputIndex, input, elementReader);
            // Parameter 6 becomes the visibility expression; the string converts implicitly into a
            // ProtectParameterExpression.
            input.Visible = (ProtectParameterExpression)elementReader.ParameterAsString(6);
        }

        protected override void LoadCalculatedMeasure(IETALElementReader element, LzgProtectCalculatedMeasurand calculatedMeasurand)
        {
            base.LoadCalculatedMeasure(element, calculatedMeasurand);

            // Parameters 2, 3 and 5 to 10 become expressions, and parameter 4 is not read in this
            // step.
            calculatedMeasurand.Unit = (ProtectParameterExpression)element.Parameter(2).AsString();
            calculatedMeasurand.ShowNominal = (ProtectParameterExpression)element.Parameter(3).AsString();
            calculatedMeasurand.MinMaxUsage = (ProtectParameterExpression)element.Parameter(5).AsString();
            calculatedMeasurand.Min = (ProtectParameterExpression)element.Parameter(6).AsString();
            calculatedMeasurand.Max = (ProtectParameterExpression)element.Parameter(7).AsString();
            calculatedMeasurand.Format_Param.Ru_Param = (ProtectParameterExpression)element.Parameter(8).AsString();
            calculatedMeasurand.Format_Param.En_Param = (ProtectParameterExpression)element.Parameter(9).AsString();
            // There is no Spanish format column, so Spanish copies the English expression.
            calculatedMeasurand.Format_Param.Es_Param = calculatedMeasurand.Format_Param.En_Param;
            calculatedMeasurand.Visible = (ProtectParameterExpression)element.Parameter(10).AsString();
        }

    }
}
