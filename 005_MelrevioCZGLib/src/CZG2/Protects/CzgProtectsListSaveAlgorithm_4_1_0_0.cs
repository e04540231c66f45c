using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Protects
{
    class CzgProtectsListSaveAlgorithm_4_1_0_0 : CzgElementListComponentSaveAlgorithm<CzgProtectsList2, CzgProtect2>
    {
        /// <summary>
        /// Short descriptions for keys B1, B2 and B3, in that order; SaveProtectLogicInputs indexes
        /// entries 0 to 2, so the array needs at least three entries.
        /// </summary>
        private static readonly string[] logicInputsDescriptions = new string[]
        {
            Resources.CzgProtectsListSaveAlgorithm_4_1_0_0_logicInputsDescriptions__0___Номер_буфера_в_логике__с_которой_выводится_защита___0____не_выводится__1___номер_бита_в_буфере_с_1,
            Resources.CzgProtectsListSaveAlgorithm_4_1_0_0_logicInputsDescriptions__0___Значение_устаки__Ввод_вывод_ио_,
            Resources.CzgProtectsListSaveAlgorithm_4_1_0_0_logicInputsDescriptions__0___Значение_устаки__Разрешение__ввода_вывода_защиты_
        };

        /// <summary>
        /// The protect's row in the list section is written first; then its own section is typed
        /// and filled.
        /// </summary>
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgProtect2 element)
        {
            var saver = elementWriter.DocumentWriter;
            var czgProtectsListSectionName = elementWriter.SectionName;
            var elmKey = elementWriter.ElementKey;

            // Общие параметры защиты
            SaveProtectGeneralParameters(saver, czgProtectsListSectionName, elmKey, element);

            var protectName = GetProtectSectionName(element);
            saver.SetComponentType(protectName, "ProtectDescription");

            // Параметры защищаемой компоненты управления
            SaveProtectParameters(saver, protectName, element);
        }
        protected virtual string GetProtectSectionName(CzgProtect2 protect)
        {
            // Protects that share an LzgProtect get the same name here.
            return !string.IsNullOrEmpty(protect.LzgProtect.Name) ? protect.LzgProtect.Name : protect.LzgProtect.ValueName;
        }
        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            // Parameters 0 and 1, the Russian and English names, are left-aligned.
            base.AlignParameters(saver, componentName);
            saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 1, ETALParameterAlignment.Left);
        }
        protected virtual void SaveProtectGeneralParameters(IETALWriter etalSaver, string componentName, string elementKey, CzgProtect2 protect)
        {
            etalSaver.WriteElementParameter(componentName, elementKey, 0, protect.Name_Param.Ru);
            etalSaver.WriteElementParameter(componentName, elementKey, 1, protect.Name_Param.En);

            // A protect without a work-state LED keeps an empty column name and index -1, which is
            // written as 0.
            var ledColumnName = string.Empty;
            var ledInColumnIndex = -1;
            var indicationCircuit = protect.WorkStateIndicationLED;
            if (indicationCircuit != null)
            {
                ledColumnName = indicationCircuit.ColumnName;
                ledInColumnIndex = indicationCircuit.IndexInTheColumn;
            }
            etalSaver.WriteElementParameter(componentName, elementKey, 2, ledColumnName);
            // Written 1-based, so an LED at IndexInTheColumn 2 is stored as 3.
            etalSaver.WriteElementParameter(componentName, elementKey, 3, ledInColumnIndex + 1);
            // Positions 4 to 7 hold the literal "r".
            etalSaver.WriteElementParameter(componentName, elementKey, 4, "r");
            etalSaver.WriteElementParameter(componentName, elementKey, 5, "r");
            etalSaver.WriteElementParameter(componentName, elementKey, 6, "r");
            etalSaver.WriteElementParameter(componentName, elementKey, 7, "r");
            // The LzgProtect index is written 1-based.
            etalSaver.WriteElementParameter(componentName, elementKey, 8, protect.LzgProtect.Index + 1);
        }

        protected virtual void SaveProtectParameters(IETALWriter etalSaver, string componentName, CzgProtect2 protect)
        {
            // Parts follow in a fixed order (outputs, settings, inputs, samples, logic inputs,
            // internal circuits), and each part starts with NewComponentPart before any of its
            // elements.
            etalSaver.SetComponentShortDescription(componentName, protect.Name);
            etalSaver.NewComponentPart(componentName, "ProtectOutputs");
            etalSaver.SetElementKeyAlignment(componentName, ETALParameterAlignment.Left);
            foreach (var czgProtectOutput in protect.Outputs)
            {
                // Each key is the part's letter plus Index + 1, so the output with Index 0 gets
                // key O1.
                var key = "O" + (czgProtectOutput.Index + 1);
                SaveProtectOutput(etalSaver, componentName, key, czgProtectOutput);
            }

            etalSaver.NewComponentPart(componentName, "ProtectSettings");
            etalSaver.SetElementKeyAlignment(componentName, ETALParameterAlignment.Left);
            foreach (var czgProtectSetting in protect.Settings)
            {
                // Settings use an element writer for key U{Index+1}, while the other parts go
                // through section-level writer calls.
                SaveProtectSetting(etalSaver.WriteSection(componentName).WriteElement("U" + (czgProtectSetting.Index + 1)), czgProtectSetting);
            }

            etalSaver.NewComponentPart(componentName, "ProtectInputs");
            etalSaver.SetElementKeyAlignment(componentName, ETALParameterAlignment.Left);
            foreach (var czgProtectInput in protect.Inputs)
            {
                var key = "C" + (czgProtectInput.Index + 1);
                SaveProtectInput(etalSaver, componentName, key, czgProtectInput);
            }

            etalSaver.NewComponentPart(componentName, "ProtectSamples");
            etalSaver.SetElementKeyAlignment(componentName, ETALParameterAlignment.Left);
            foreach (var czgProtectSample in protect.Samples)
            {
                var key = "V" + (czgProtectSample.Index + 1);
                SaveProtectSample(etalSaver, componentName, key, czgProtectSample);
            }

            etalSaver.NewComponentPart(componentName, "ProtectLogicInputs");
            // No key alignment call is needed here, since SaveProtectLogicInputs sets it itself.
            SaveProtectLogicInputs(etalSaver, componentName, protect);

            etalSaver.NewComponentPart(componentName, "ProtectInternalCircuits");
            etalSaver.SetElementKeyAlignment(componentName, ETALParameterAlignment.Left);
            foreach (var czgProtectInternalCircuit in protect.InternalCircuits)
            {
                var key = "H" + (czgProtectInternalCircuit.Index + 1);
                SaveProtectInternalCircuit(etalSaver, componentName, key, czgProtectInternalCircuit);
            }
        }

        protected virtual void SaveProtectSetting(IETALElementWriter elementWriter, CzgProtectSetting2 setting)
        {
            // The precision argument is two above the setting's own Precision, so a Precision of 1
            // writes with 3.
            var precision = setting.Precision + 2;
            // Positions are 0 unit mode, 1 value, 2 maximum, 3 minimum and 4 available unit modes,
            // with the enums written as integers; the setting name becomes the element's short
            // description.
            elementWriter.WriteParameter(0, (int)setting.UnitMode);
            elementWriter.WriteParameter(1, setting.Value, precision);
            elementWriter.WriteParameter(2, setting.Maximum, precision);
            elementWriter.WriteParameter(3, setting.Minimum, precision);
            elementWriter.WriteParameter(4, (int)setting.AvailableUnitModes);
            elementWriter.DocumentWriter.SetElementShortDescription(elementWriter.SectionName, elementWriter.ElementKey, setting.Name);
        }
        protected virtual void SaveProtectOutput(IETALWriter etalSaver, string componentName, string outputKey, CzgProtectOutput2 output)
        {
            // Only the Used flag is stored as a parameter; the output name becomes the short
            // description.
            etalSaver.WriteElementParameter(componentName, outputKey, 0, output.Used);
            etalSaver.SetElementShortDescription(componentName, outputKey, output.Name);
        }
        protected virtual void SaveProtectInput(IETALWriter etalSaver, string componentName, string inputKey, CzgProtectInput2 input)
        {
            // An input bound to the element with Index 4 is written as 5; with no binding the
            // value is -1, written as 0.
            var binding = input.Binding != null ? input.Binding.Index : -1;
            etalSaver.WriteElementParameter(componentName, inputKey, 0, binding + 1);
        }
        protected virtual void SaveProtectSample(IETALWriter etalSaver, string componentName, string sampleKey, CzgProtectSample2 sample)
        {
            etalSaver.WriteElementParameter(componentName, sampleKey, 0, sample.Value);
        }
        protected virtual void SaveProtectLogicInputs(IETALWriter etalSaver, string componentName, CzgProtect2 protect)
        {
            etalSaver.SetElementKeyAlignment(componentName, ETALParameterAlignment.Left);

            // B1 holds two parameters: 4 and the enable signal's 1-based index when a signal is
            // set, otherwise 0 and 0.
            if (protect.ProtectEnableLogicalSignal != null)
            {
                etalSaver.WriteElementParameter(componentName, "B" + 1, 0, 4);
                etalSaver.WriteElementParameter(componentName, "B" + 1, 1, protect.ProtectEnableLogicalSignal.Index + 1);
            }
            else
            {
                etalSaver.WriteElementParameter(componentName, "B" + 1, 0, 0);
                etalSaver.WriteElementParameter(componentName, "B" + 1, 1, 0);
            }
            // B2 stores whether the protect is enabled, and B3 stores whether changing that is
            // allowed.
            etalSaver.WriteElementParameter(componentName, "B" + 2, 0, protect.ProtectEnabled);
            etalSaver.WriteElementParameter(componentName, "B" + 3, 0, protect.ProtectEnableChangeAllowed);

            foreach (var inputIndex in Enumerable.Range(0, 3))
            {
                var inputKey = "B" + (inputIndex + 1);
                etalSaver.SetElementShortDescription(componentName, inputKey, logicInputsDescriptions[inputIndex]);
            }
        }
        protected virtual void SaveProtectInternalCircuit(IETALWriter etalSaver, string componentName, string sampleKey, CzgProtectInternalCircuit protectInternalCircuit)
        {
            // Each internal circuit stores only its Oscillography flag, at position 0.
            etalSaver.WriteElementParameter(componentName, sampleKey, 0, protectInternalCircuit.Oscillography);
        }
    }
}
