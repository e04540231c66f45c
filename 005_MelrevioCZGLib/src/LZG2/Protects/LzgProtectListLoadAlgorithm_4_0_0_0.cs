/*
 * Loads protection definitions into an LzgProtectsList2 from the "LibProtection" section. Each
 * element there becomes one LzgProtect2 with its general parameters. When a section named after
 * the protect exists, that section supplies its settings, outputs, inputs, samples, logic inputs,
 * vectors, internal circuits and calculated measurands. Inside the protect section, items are read
 * from keys made of a letter prefix and a 1-based number, such as U1, O1, C1, V1, B1, G1, H1 and
 * I1. Every step is a protected virtual method, so subclasses can replace one step or the whole
 * sequence. Inputs must be loaded before vectors, because vector marking counts input phases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.LZG2.Protects
{
    internal class LzgProtectListLoadAlgorithm_4_0_0_0 : ILZGComponentLoadAlgorithm
    {
        /// <summary>
        /// Evaluated once per loader instance from the current UI culture. For example, "ru-RU"
        /// gives "ru", "es-MX" gives "es", and "de-DE" or "en-US" give "en". The 4_0_1_0 subclass
        /// uses it to choose the title column.
        /// </summary>
        protected string Lang = System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ru") ? "ru" : System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("es") ? "es" : "en";

        #region ILZGComponentLoadAlgorithm Members

        /// <summary>
        /// The cast throws InvalidCastException for any component that is not an LzgProtectsList2.
        /// </summary>
        public void Load(IETALReader lzgReader, Melrevio.CZGLib.LZG.LzgComponent component)
        {
            this.Load(lzgReader, (LzgProtectsList2)component);
        }

        #endregion

        /// <summary>
        /// Each key that 1.UpTo yields over the LibProtection element count is passed to
        /// componentReader.Element and produces one new protect.
        /// </summary>
        protected virtual void Load(IETALReader lzgReader, LzgProtectsList2 protectsList)
        {
            IETALSectionReader componentReader = lzgReader.Section("LibProtection");
            1.UpTo(componentReader.GetElementsCount()).Each(elementKey =>
            {
                // чтение данных по каждому элементу компонента
                LzgProtect2 protect = new LzgProtect2();
                // The protect is added before any parameters are read. The steps that follow reach
                // the configuration through protect.Owner, so this order must be kept.
                protectsList.Add(protect);
                IETALElementReader elementReader = componentReader.Element(elementKey);

                this.LoadProtectGeneralParameters(elementReader, protect);

                // имя секции в файле lzg == имени защиты
                if ((!string.IsNullOrEmpty(protect.Name)) && lzgReader.SectionExists(protect.Name))
                {
                    // A protect with an empty name, or with no section of that name, is left with
                    // only its general parameters.
                    IETALSectionReader protectReader = lzgReader.Section(protect.Name);

                    // LoadInputs must run before LoadProtectVectors, because the vector marking
                    // counts phases in protect.Inputs.
                    LoadSettings(protectReader, protect);
                    LoadOutputs(protectReader, protect);
                    LoadInputs(protectReader, protect);
                    LoadSamples(protectReader, protect);
                    LoadLogicInputs(protectReader, protect);
                    LoadProtectVectors(protectReader, protect);
                    LoadProtectInternalCircuits(protectReader, protect);
                    this.LoadProtectCalculatedMeasurands(protectReader, protect);
                }
            });
        }

        protected virtual void LoadProtectGeneralParameters(IETALElementReader elementReader, LzgProtect2 protect)
        {
            // The general element has this layout: 0 name, 1 protect object number (1-based), 2
            // code, 4 Russian client name, 7 English client name, 9 full name. Positions 3, 5, 6
            // and 8 are not read here. Title starts as a copy of Name.
            protect.Name = elementReader.ParameterAsString(0);
            protect.Title = protect.Name;

            // A stored 1 selects ProtectObjects[0]. A stored 0, or any value past the list's
            // count, leaves ProtectObject unchanged.
            int prOb = elementReader.ParameterAsInt(1) - 1;
            if (prOb >= 0 && prOb < protect.Owner.Owner.ProtectObjects.Count) protect.ProtectObject = protect.Owner.Owner.ProtectObjects[prOb];

            protect.Code = elementReader.ParameterAsString(2);
            protect.ClientName_Param.Ru_Param = elementReader.ParameterAsString(4);
            protect.ClientName_Param.En_Param = elementReader.ParameterAsString(7);
            // No Spanish text is read, so Spanish repeats the English client name.
            protect.ClientName_Param.Es_Param = protect.ClientName_Param.En_Param;
            protect.FullName = elementReader.ParameterAsString(9);
        }

        protected virtual void LoadSettings(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            IETALReader lzgReader = componentReader.DocumentReader;
            string settingsSection = componentReader.SectionName;
            // Settings are read from U1 through U{count}, where count is the number of keys with
            // prefix "U". Units come from the configuration's unit list.
            int settingsCount = lzgReader.GetElementsCount(settingsSection, "U");
            LZGUnitList units = protect.Owner.Owner.UnitList;

            for (int ind = 0; ind < settingsCount; ind++)
            {
                IETALElementReader childReader = componentReader.Element("U" + (ind + 1));
                LzgProtectSetting2 setting = protect.AddSetting();
                setting.Name = childReader.ParameterAsString(0);
                // The unit number is 1-based. It is checked against the range 1 to units.Count
                // with the missing-unit resource message, then shifted to a 0-based index.
                // Example: a stored 2 selects units[1].
                int unitIndex = CZGLoadChecking.WithCheckingInRange(childReader.Parameter(2), 1, units.Count, Resources.LzgProtectListLoadAlgorithm_4_0_0_0_LoadSettings_Не_найдена_единица_измерения_).AsInt() - 1;
                setting.Unit = units[unitIndex];
                // Limits, nominal and default are kept as strings with fallbacks "0.0" or "1.0".
                // Position 1 is not read.
                setting.Maximum = childReader.ParameterAsString(3, "0.0");
                setting.Minimum = childReader.ParameterAsString(4, "0.0");
                setting.VisibleForClient = childReader.ParameterAsString(5, "0");
                setting.EditableForClient = childReader.ParameterAsString(6, "0");
                // The raw integers are cast to UnitMode without any range check.
                setting.AvailableUnitModes = (UnitMode)childReader.ParameterAsInt(7);
                setting.Nominal = childReader.ParameterAsString(8, "1.0");
                setting.UnitMode = (UnitMode)childReader.ParameterAsInt(9);
                setting.DefaultValue = childReader.ParameterAsString(10, "0.0");
            }
        }

        protected virtual void LoadOutputs(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            IETALReader lzgReader = componentReader.DocumentReader;
            string outputSection = componentReader.SectionName;
            int outputsCount = lzgReader.GetElementsCount(outputSection, "O");
            for (int ind = 0; ind < outputsCount; ind++)
            {
                // The output layout is: 0 Russian name, 1 English name, 2 registration and
                // oscillography flag (default true), 3 output type, 6 IEC 61850 name. Positions 4
                // and 5 are skipped.
                string elementKey = "O" + (ind + 1);
                LzgProtectOutput2 output = protect.AddOutput();
                output.Name_Param.Ru = lzgReader.ReadElementParameterAsString(outputSection, elementKey, 0, string.Empty);
                output.Name_Param.En = lzgReader.ReadElementParameterAsString(outputSection, elementKey, 1, string.Empty);
                output.RegistrationAndStartOscillographyEnabled = lzgReader.ReadElementParameterAsBool(outputSection, elementKey, 2, true);
                output.OutputType = (ProtectOutputType)lzgReader.ReadElementParameterAsInt(outputSection, elementKey, 3, 0);
                string iec61850OutputRegexStr = lzgReader.ReadElementParameterAsString(outputSection, elementKey, 6, string.Empty);
                // Only a leading "ext:" is removed, followed by any leading whitespace. Example:
                // "ext: LLN0" becomes "LLN0", while "LLN0" is left unchanged.
                output.Iec61850Name = Regex.Replace(iec61850OutputRegexStr, @"^ext:", string.Empty).TrimStart();
            }
        }

        protected virtual void LoadInputs(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            IETALReader lzgReader = componentReader.DocumentReader;
            string inputSection = componentReader.SectionName;
            int inputsCount = lzgReader.GetElementsCount(inputSection, "C");
            for (int ind = 0; ind < inputsCount; ind++)
            {
                IETALElementReader inputElementReader = componentReader.Element("C" + (ind + 1));
                LzgProtectInput2 input = protect.AddInput();
                // The 0-based index is passed along only so that an error message can name the
                // input.
                LoadInput(protect, ind, input, inputElementReader);
            }
        }

        protected virtual void LoadInput(LzgProtect2 protect, int inputIndex, LzgProtectInput2 input, IETALElementReader elementReader)
        {
            // The input layout is: 0 phase usage, 1 chain mode, 2 measurand type code, 3 rule, 4
            // template name, 5 description.
            input.PhaseUsing = (ProtectInputPhaseUsingType)elementReader.ParameterAsInt(0);
            input.ChainMode = (ProtectInputChainMode)elementReader.ParameterAsInt(1);

            // Only code 1 (voltage) and code 2 (current) are accepted. Any other code throws
            // LzgLoadException with the 1-based input number and the protect name, and this
            // exception leaves Load unhandled.
            switch (elementReader.ParameterAsInt(2))
            {
                case 1: input.MeasurandType = ProtectInputMeasurandType.Voltage;
                    break;
                case 2: input.MeasurandType = ProtectInputMeasurandType.Current;
                    break;
                default: throw new LzgLoadException(String.Format(Resources.LzgProtectListLoadAlgorithm_4_0_0_0_LoadInputs_Неверный_тип_измерения_входа___0__защиты__1_, inputIndex + 1, protect.Name));
            }

            input.Rule = elementReader.ParameterAsString(3);
            input.TemplateName = elementReader.ParameterAsString(4);
            input.Description = elementReader.ParameterAsString(5);
        }

        protected virtual void LoadSamples(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            IETALReader lzgReader = componentReader.DocumentReader;
            string vectorSamplesSection = componentReader.SectionName;
            int vectorSamplesCount = lzgReader.GetElementsCount(vectorSamplesSection, "V");

            // чтение правила генерации (мин. кол-во, макс. кол-во, разрешено ли пользователю его корректировать)
            if (lzgReader.KeyExists(vectorSamplesSection, "V0"))
            {
                // V0 holds the generation rule (minimum count, maximum count, user may change),
                // not a sample. It is included in the "V" count, so the count is reduced by one.
                // Example: with keys V0, V1 and V2, the count is 3, the rule is read, and samples
                // V1 and V2 follow.
                protect.SampleGenerationRule.RuleEnabled = true;
                protect.SampleGenerationRule.MinimumSamplesCount = lzgReader.ReadElementParameterAsInt(vectorSamplesSection,
                    "V0", 0, 0);
                protect.SampleGenerationRule.MaximumSamplesCount = lzgReader.ReadElementParameterAsInt(vectorSamplesSection,
                    "V0", 1, 0);
                protect.SampleGenerationRule.UserChangeEnabled = lzgReader.ReadElementParameterAsBool(vectorSamplesSection,
                    "V0", 2, false);
                vectorSamplesCount -= 1;
            }

            for (int ind = 0; ind < vectorSamplesCount; ind++)
            {
                string elementKey = "V" + (ind + 1);
                LzgProtectSample2 sample = protect.AddSample();
                // The sample layout is: 0 default, 1 maximum, 2 minimum, each defaulting to 0.
                sample.DefaultValue = lzgReader.ReadElementParameterAsInt(vectorSamplesSection,
                    elementKey, 0, 0);
                sample.MaxValue = lzgReader.ReadElementParameterAsInt(vectorSamplesSection,
                    elementKey, 1, 0);
                sample.MinValue = lzgReader.ReadElementParameterAsInt(vectorSamplesSection,
                    elementKey, 2, 0);
            }
        }

        protected virtual void LoadLogicInputs(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            IETALReader lzgReader = componentReader.DocumentReader;
            string logicInputsSection = componentReader.SectionName;
            int logicInputsCount = lzgReader.GetElementsCount(logicInputsSection, "B");
            foreach (int ind in Enumerable.Range(0, logicInputsCount))
            {
                // The logic input layout is: 0 default value, 1 Russian name, 2 English name.
                string elementKey = "B" + (ind + 1);
                LzgProtectLogicInput logicIn = protect.AddLogicInput();
                logicIn.DefaultValue = lzgReader.ReadElementParameterAsInt(logicInputsSection,
                    elementKey, 0, 0);
                logicIn.Name_Param.Ru = lzgReader.ReadElementParameterAsString(logicInputsSection,
                    elementKey, 1, string.Empty);
                logicIn.Name_Param.En = lzgReader.ReadElementParameterAsString(logicInputsSection,
                    elementKey, 2, string.Empty);
                logicIn.Description = lzgReader.ReadElementParameterAsString(logicInputsSection,
                    elementKey, 2, string.Empty);
            }
        }

        protected virtual void LoadProtectVectors(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            IETALReader lzgReader = componentReader.DocumentReader;
            string protectVectorsSection = componentReader.SectionName;
            int protectVectorsCount = lzgReader.GetElementsCount(protectVectorsSection, "G");

            for (int ind = 0; ind < protectVectorsCount; ind++)
            {
                string elementKey = "G" + (ind + 1);
                IETALElementReader componentElementReader = componentReader.Element(elementKey);
                ProtectVectorType vectorType;

                // Position 4 selects the vector type: 1 real, 2 owned by the protect, 3 virtual.
                // Any other value throws LzgLoadException. The vector is created with its type
                // before its other fields are filled.
                switch (componentElementReader.ParameterAsInt(4))
                {
                    case 1: vectorType = ProtectVectorType.Real;
                        break;
                    case 2: vectorType = ProtectVectorType.OwnedByProtect;
                        break;
                    case 3: vectorType = ProtectVectorType.Virtual;
                        break;
                    default: throw new LzgLoadException("Unknown protect vector type.");
                }
                LzgProtectVector vector = protect.AddProtectVector(vectorType);
                // The vector layout is: 0 and 1 Russian and English names (Spanish copies
                // English), 2 phase, 3 visibility, 5 nominal, 6 transformation, 7 decimation, 8
                // harmonic, 9 to 13 sensor fields, 16 source chain. Positions 14 and 15 are not
                // read.
                vector.VectorName_Param.Ru_Param = componentElementReader.ParameterAsString(0);
                vector.VectorName_Param.En_Param = componentElementReader.ParameterAsString(1);
                vector.VectorName_Param.Es_Param = vector.VectorName_Param.En_Param;
                vector.PhaseName = componentElementReader.ParameterAsString(2);
                vector.Visible = componentElementReader.ParameterAsString(3);
                vector.Nominal = componentElementReader.ParameterAsString(5);
                vector.Transformation = componentElementReader.ParameterAsString(6);
                vector.DecimationCount = componentElementReader.ParameterAsString(7);
                vector.Harmonic = componentElementReader.ParameterAsInt(8);
                vector.SensorInputType = componentElementReader.ParameterAsString(9);
                vector.SensorInputValue = componentElementReader.ParameterAsString(10);
                vector.SensorOutputValue = componentElementReader.ParameterAsString(11);
                vector.SensorMinValue = componentElementReader.ParameterAsString(12);
                vector.SensorMaxValue = componentElementReader.ParameterAsString(13);
                vector.SourceChain = componentElementReader.ParameterAsString(16);
            }

            #region Пометка векторов, которые созданы и используются защитой

            // Counts input phases: each One input adds 1, each Three input adds 3, and any other
            // phase usage adds nothing. Example: one One input and one Three input give 4.
            int inputPhasesCount = 0;
            protect.Inputs.Each(x =>
                                    {
                                        if (x.PhaseUsing == ProtectInputPhaseUsingType.One)
                                            inputPhasesCount++;
                                        else if (x.PhaseUsing == ProtectInputPhaseUsingType.Three)
                                            inputPhasesCount += 3;
                                    });

            // The first inputPhasesCount Real vectors are left unmarked, and every Real vector
            // after them is marked as a protect vector. Example: 4 phases and 6 Real vectors mark
            // the last 2. With 6 or more phases, none are marked.
            List<LzgProtectVector> firstGeneratedVectors = protect.Vectors.Where(x => x.VectorType == ProtectVectorType.Real).ToList();
            if (inputPhasesCount < firstGeneratedVectors.Count) firstGeneratedVectors.Skip(inputPhasesCount).Each(x => x.IsProtectVector = true);
            // OwnedByProtect and Virtual vectors are always marked, whatever the inputs are.
            protect.Vectors.Where(x => x.VectorType == ProtectVectorType.OwnedByProtect).Each(x => x.IsProtectVector = true);
            protect.Vectors.Where(x => x.VectorType == ProtectVectorType.Virtual).Each(x => x.IsProtectVector = true);
            #endregion
        }

        protected virtual void LoadProtectInternalCircuits(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            IETALReader lzgReader = componentReader.DocumentReader;
            string componentName = componentReader.SectionName;
            int circuitsCount = lzgReader.GetElementsCount(componentName, "H");
            for (int ind = 0; ind < circuitsCount; ind++)
            {
                string elementKey = "H" + (ind + 1);
                LzgProtectInternalCircuit inCircuit = protect.AddInternalCircuit();
                // Position 0 gives the name expression and position 2 the phase name expression.
                // Position 1 is not read, and a missing value becomes an expression over an empty
                // string.
                inCircuit.NameExpression = new ProtectParameterExpression(lzgReader.ReadElementParameterAsString(componentName,
                    elementKey, 0, string.Empty));
                inCircuit.PhaseNameExpression = new ProtectParameterExpression(lzgReader.ReadElementParameterAsString(
                    componentName, elementKey, 2, string.Empty));
            }
        }

        protected virtual void LoadProtectCalculatedMeasurands(IETALSectionReader component, LzgProtect2 protect)
        {
            // The count and the elements come straight from the section reader, using keys I1
            // through I{count}.
            foreach (int index in Enumerable.Range(0, component.GetElementsCount("I")))
            {
                var element = component.Element("I" + (index + 1));

                var calcMeas = protect.AddCalculatedMeasurand();
                LoadCalculatedMeasure(element, calcMeas);
            }
        }

        protected virtual void LoadCalculatedMeasure(IETALElementReader element, LzgProtectCalculatedMeasurand calculatedMeasurand)
        {
            // Position 0 holds the Russian name expression and position 1 the English one. Spanish
            // repeats English.
            calculatedMeasurand.NameExpression_Param.Ru_Param = element.Parameter(0).AsString();
            calculatedMeasurand.NameExpression_Param.En_Param = element.Parameter(1).AsString();
            calculatedMeasurand.NameExpression_Param.Es_Param = calculatedMeasurand.NameExpression_Param.En_Param;
        }
    }
}
