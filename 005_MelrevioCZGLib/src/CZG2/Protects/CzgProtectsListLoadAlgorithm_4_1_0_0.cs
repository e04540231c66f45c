/*
 * Reads the protect list from a file in format version 4.1.0.0. CreateElements makes one protect
 * per file element from the library protect that the element names. LoadElementData fills each
 * protect from its element and from a section named after its library protect. That section holds
 * keyed elements numbered from 1: O for outputs, C for inputs, U for settings, V for samples, B1
 * to B3 for enabling and H for internal circuits. Matrix elements and the chain list must be ready
 * first, because logical inputs and input bindings refer to them.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.CZG2.Protects
{
    /// <summary>
    /// Алгоритм загрузки CZG-представления перечня защит из CZG-файла версий 4.1.0.0.
    /// </summary>
    class CzgProtectsListLoadAlgorithm_4_1_0_0 : CzgElementListComponentLoadAlgorithm2<CzgProtectsList2, CzgProtect2>
    {

        protected override void CreateElements(IETALSectionReader componentReader, CzgProtectsList2 component)
        {
            //проверка
            int loadedElementsCount = componentReader.GetElementsCount();
            LzgProtectsList2 protectsInLzg = component.Owner.LZGConfig.ProtectList;
            for (int i = 0; i < loadedElementsCount; i++)
            {
                // File elements are keyed from 1, so loop index 0 reads element 1.
                int loadedElementKey = i + 1;
                IETALElementReader elementReader = componentReader.Element(loadedElementKey);
                int libraryProtectIndex = elementReader.ParameterAsInt(8, 0);
                // Parameter 8 holds a 1-based library protect index. A value of 3 becomes index 2,
                // while a missing value defaults to 0, becomes -1 and is rejected as no library
                // protect given.
                libraryProtectIndex--;
                if (libraryProtectIndex < 0)
                {
                    throw new CzgElementParameterLoadException(elementReader, 8,
                        Resources.CzgProtectsListLoadAlgorithm_4_1_0_0_CreateElements_Не_указана_библиотечная_защита_);
                }
                // An index at or past the library's protect count is reported as a protect not
                // found in the library.
                if (libraryProtectIndex >= protectsInLzg.Count)
                {
                    throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 8,
                        Resources.CzgProtectsListLoadAlgorithm_4_1_0_0_CreateElements_В_библиотеке_не_найдена_указанная_защита_);
                }



                CzgProtect2 czgProtect2 = new CzgProtect2(protectsInLzg[libraryProtectIndex]);
                // This calls the list's own Add, so for each created protect the samples are
                // initialized and ProtectAdded fires.
                component.Add(czgProtect2);
            }
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgProtect2 element)
        {
            // Parameters 0 and 1 hold the Ru and En names. The language check runs only for
            // configurations at or above the version threshold.
            element.Name_Param.Ru = elementReader.Parameter(0).AsString();    
            element.Name_Param.En = elementReader.Parameter(1).AsString();

            if (element.Owner.CzgConfig.CzgVersion >= "4.5.0.8")
                element.Name_Param.CheckLanguage();


            //ind
            string columnIndicatorGuid = elementReader.Parameter(2).AsString();
            // The indicator is stored as a column name plus a 1-based row. An empty name or a row
            // of 0 gives -1 and leaves the LED unset.
            int columnNumberInIndicationBlock = string.IsNullOrEmpty(columnIndicatorGuid) ? -1 : CzgIndicationBlock.IndexOfLedColumnWithName(columnIndicatorGuid);
            int rowNumberInIndicationBlock = elementReader.Parameter(3).AsInt(0) - 1;
            var indicationBlock = element.Owner.Owner.BlockList.IndicationBlock;
            if (columnNumberInIndicationBlock >= 0 && rowNumberInIndicationBlock >= 0 && indicationBlock != null)
            {
                int ledNumber = 0;
                // The LED's flat index counts all LEDs in earlier columns and then adds the row.
                // With columns of 8 and 6 LEDs, column index 2 and row 3 give 8 + 6 + 2 = 16.
                for (int k = 0; k < columnNumberInIndicationBlock; k++)
                {
                    ledNumber += indicationBlock.LzgBlock.Columns[k].LedsCount;
                }
                ledNumber += rowNumberInIndicationBlock;
                element.WorkStateIndicationLED = indicationBlock.Circuits[ledNumber]; 
            }


            // Everything read below comes from the section named after the library protect, not
            // from the element itself.
            string componentName = GetProtectSectionName(element);

            //выходы
            foreach (CzgProtectOutput2 protectOutput in element.Outputs)
            {
                // Output, input, setting, sample and circuit keys are the 0-based index plus 1, so
                // output index 0 reads O1.
                LoadProtectOutput(elementReader.DocumentReader, componentName, "O" + (protectOutput.Index + 1), protectOutput);
            }

            //вход
            foreach (CzgProtectInput2 protectInput in element.Inputs)
            {
                LoadProtectInput(
                    elementReader.DocumentReader.Section(componentName).Element("C" + (protectInput.Index + 1)),
                    protectInput);
            }

            // The setting count in the file should match the library's. When IsConverting or IsArm
            // is set, a mismatch is added to the load errors, logged, and loading continues;
            // otherwise it throws CzgLoadException.
            int settingsCountInFile = elementReader.DocumentReader.GetElementsCount(componentName, "U");
            if (settingsCountInFile != element.Settings.Count)
            {
                if (element.Owner.CzgConfig.IsConverting || element.Owner.CzgConfig.IsArm)
                {
                    element.Owner.CzgConfig.LoadErrorsList.Add(string.Format(Resources.CzgProtectsListLoadAlgorithm_4_1_0_0_LoadElementData_CountMsgDoesNotMatch, element.Name));
                    LogInfo(
                        string.Format(Resources.CzgProtectsListLoadAlgorithm_4_1_0_0_LoadElementData_InfoSettingsCountMsg,
                            element.Name));
                }
                else
                    throw new CzgLoadException(Resources.CzgProtectsListLoadAlgorithm_4_1_0_0_LoadProtectsDataErrorMsg);
            }
            //уставки
            foreach (CzgProtectSetting2 setting in element.Settings)
            {
                // Settings beyond the count in the file are skipped and keep their current values.
                if (setting.Index >= settingsCountInFile)
                    continue;

                LoadProtectSetting(elementReader.DocumentReader, componentName, "U" + (setting.Index + 1), setting);
            }

            if (element.SampleGenerationRule.RuleEnabled)
            {
                // With sample generation enabled, the sample list is refilled with as many zero
                // samples as the file has V elements, so the loop below reads each of them.
                int sampleCount = elementReader.DocumentReader.GetElementsCount(componentName, "V");
                element.Samples.FillSamples(Enumerable.Repeat(0, sampleCount));
            }

            //счётчики
            foreach (CzgProtectSample2 sample in element.Samples)
            {
                LoadProtectSample(elementReader.DocumentReader, componentName, "V" + (sample.Index + 1), sample);
            }

            //логические входы
            LoadLogicalInputs(elementReader.DocumentReader, componentName, element);

            //внутренние сигналы
            foreach (CzgProtectInternalCircuit circuit in element.InternalCircuits)
            {
                LoadProtectInternalCircuit(elementReader.DocumentReader, componentName, "H" + (circuit.Index + 1), circuit);
            }
        }

        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            // Logical inputs look up matrix IMOS entries and inputs bind to chains, so the matrix
            // must have its elements created and the chain list must be fully loaded before this
            // list.
            required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.ChainList, CzgComponentLoadState.Loaded);
        }

        protected virtual string GetProtectSectionName(CzgProtect2 protect)
        {
            // Falls back to the library ValueName when the library protect has no Name.
            return string.IsNullOrEmpty(protect.LzgProtect.Name) ? protect.LzgProtect.ValueName : protect.LzgProtect.Name;
        }

        protected virtual void LoadProtectSetting(IETALReader czgLoader, string componentName, string elementKey, CzgProtectSetting2 setting)
        {
            // Parameter 1 is the value, 0 the unit mode (defaulting to the library setting's
            // mode), 2 the maximum and 3 the minimum. Missing numbers read as 0.
            double value = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 1, 0);
            setting.UnitMode = (UnitMode)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, (int)setting.LzgSetting.UnitMode);

            setting.Value_Param.Value = value;

            // The nominal value is derived from the value just read, after the unit mode has been
            // assigned.
            setting.NominalValue = setting.ValueInNominal(value);

            double maximum = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 2, 0);
            double minimum = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 3, 0);
            setting.Maximum = maximum;
            setting.Minimum = minimum;
            // DiapasonIsUnique is always set once the range has been read from the file.
            setting.DiapasonIsUnique = true;

        }

        protected virtual void LoadProtectOutput(IETALReader czgLoader, string componentName, string elementKey, CzgProtectOutput2 output)
        {
            int outputsCount = czgLoader.Section(componentName).GetElementsCount(elementKey);
            // An output with no element in the file is marked unused. Otherwise parameter 0
            // decides, and a missing value counts as used.
            if (outputsCount == 0)
            {
                output.Used = false;
                return;
            }
            output.Used = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 0, true);
        }

        protected virtual void LoadProtectInput(IETALElementReader elementReader, CzgProtectInput2 input)
        {
            // Inputs with no protect are left untouched.
            if (input.Protect == null)
                return;

            CzgChainsList2 chainList = input.Protect.Owner.Owner.ChainList;
            // The chain number is 1-based and checked against the range 0 to Count. With 5 chains,
            // 5 binds chain index 4, and 0 clears the binding.
            int chainNumber = elementReader.Parameter(0).WithCheckingInRange(0, chainList.Count,
                Resources.CzgProtectsListLoadAlgorithm_4_1_0_0_LoadProtectInput_Не_найден_аналоговый_вход_).AsInt(0);
            chainNumber -= 1;

            CzgChain2 chainInput = null;
            if (chainNumber >= 0)
            {
                chainInput = chainList[chainNumber];
            }

            if (chainInput != null)
            {
                input.Binding = chainInput;
            }
            else
            {
                input.Binding = null;
            }
        }

        protected virtual void LoadProtectSample(IETALReader czgLoader, string componentName, string sampleKey,
            CzgProtectSample2 sample)
        {
            sample.Value = czgLoader.ReadElementParameterAsInt(componentName, sampleKey, 0, 0);
        }

        protected virtual void LoadLogicalInputs(IETALReader czgLoader, string componentName, CzgProtect2 protect)
        {
            CzgImos2 protectEnableLogicalSignal = null;
            //b1
            int whatToDoWithEnable = czgLoader.ReadElementParameterAsInt(componentName, "B1", 0, 0);
            // Only mode 4 binds a logical signal. Its parameter 1 is a 1-based IMOS index, and 0
            // or a number past the matrix list leaves the protect without an enable signal, as
            // does any other mode.
            if (whatToDoWithEnable == 4)
            {
                int logicalSignalIndex = czgLoader.ReadElementParameterAsInt(componentName, "B1", 1, 0);
                if (logicalSignalIndex > 0)
                {
                    logicalSignalIndex -= 1;
                    CzgMatrix2 matrix = protect.Owner.Owner.Matrix;
                    if (logicalSignalIndex < matrix.ImosList.Count)
                        protectEnableLogicalSignal = matrix.ImosList[logicalSignalIndex];
                }
            }
            // The enable signal is assigned even when null, replacing any earlier value. The
            // enabled flag (B2) and the change permission (B3) below default to true and false
            // when absent.
            protect.ProtectEnableLogicalSignal = protectEnableLogicalSignal;

            //b2
            protect.ProtectEnabled = czgLoader.ReadElementParameterAsBool(componentName, "B2", 0, true);

            //b3
            protect.ProtectEnableChangeAllowed = czgLoader.ReadElementParameterAsBool(componentName, "B3", 0, false);
        }

        protected virtual void LoadProtectInternalCircuit(IETALReader czgLoader, string componentName, string elementKey, CzgProtectInternalCircuit protectInternalCircuit)
        {
            // Oscillography for an internal circuit defaults to off when its H element has no
            // parameter.
            protectInternalCircuit.Oscillography = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 0, false);
        }
    }
}
