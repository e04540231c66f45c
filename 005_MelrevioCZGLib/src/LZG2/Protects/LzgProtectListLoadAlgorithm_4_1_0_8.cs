using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.LZG2.Protects
{
    class LzgProtectListLoadAlgorithm_4_1_0_8 : LzgProtectListLoadAlgorithm_4_1_0_7
    {
        protected override void LoadSettings(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            base.LoadSettings(componentReader, protect);

            int settingsCount = componentReader.GetElementsCount("U");
            for (int index = 0; index < settingsCount; index++)
            {
                var element = componentReader.Element("U" + (index + 1));
                var settingValue = protect.Settings[index];

                // Only the integer 1 turns the value step on, and a missing parameter defaults to
                // 0, which gives false.
                settingValue.NeedToUseValueStep = element.ParameterAsInt(19, 0) == 1;
                // A missing transformation defaults to the text "1.0", which classifies as a
                // double constant but not an int one.
                settingValue.TransFormation =  (ProtectParameterExpression)element.ParameterAsString(20, "1.0");
            }
        }

        protected override void LoadCalledFunctions(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            base.LoadCalledFunctions(componentReader, protect);
            var calledFunCount = componentReader.GetElementsCount("D");

            for (int index = 0; index < calledFunCount; index++)
            {
                var element = componentReader.Element("D" + (index + 1));
                var function = protect.CalledFunctions[index];

                // D(k+1) maps to CalledFunctions[k], and its parameter 1 is passed as an integer
                // to the oscillography unit setter.
                function.SetOscillographyUnit(element.ParameterAsInt(1));
            }
        }

        protected override void LoadInput(LzgProtect2 protect, int inputIndex, LzgProtectInput2 input, IETALElementReader elementReader)
        {
            // Parameters 0 and 1 are cast directly to enum values.
            input.PhaseUsing = (ProtectInputPhaseUsingType)elementReader.ParameterAsInt(0);
            input.ChainMode = (ProtectInputChainMode)elementReader.ParameterAsInt(1);

            var sensorId = elementReader.ParameterAsInt(2);
            // Codes map as 1 AC voltage, 2 AC current, 3 DC voltage, 4 DC current. Any other code
            // stops loading with an LzgLoadException naming the input number counted from 1 and
            // the protect name.
            switch (sensorId)
            {
                case 1:
                    input.MeasurandType = ProtectInputMeasurandType.Voltage;
                    input.SensorMode = InputSensorMode.AC;
                    break;
                case 2:
                    input.MeasurandType = ProtectInputMeasurandType.Current;
                    input.SensorMode = InputSensorMode.AC;
                    break;
                case 3:
                    input.MeasurandType = ProtectInputMeasurandType.Voltage;
                    input.SensorMode = InputSensorMode.DC;
                    break;
                case 4:
                    input.MeasurandType = ProtectInputMeasurandType.Current;
                    input.SensorMode = InputSensorMode.DC;
                    break;
                default:
                    throw new LzgLoadException(string.Format(Properties.Resources.LzgProtectListLoadAlgorithm_4_0_0_0_LoadInputs_Неверный_тип_измерения_входа___0__защиты__1_, inputIndex + 1, protect.Name));
            }

            input.Rule = elementReader.ParameterAsString(3);
            input.TemplateName = elementReader.ParameterAsString(4);
            input.Description = elementReader.ParameterAsString(5);
            input.Visible = (ProtectParameterExpression)elementReader.ParameterAsString(6);
        }
    }
}
