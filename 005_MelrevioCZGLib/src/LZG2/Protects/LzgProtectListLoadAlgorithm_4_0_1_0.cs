/*
 * Loads protections whose definitions live in a shared base section. Each LibProtection element
 * can name a base protect, and the base protect's section supplies settings, outputs, inputs,
 * samples, logic inputs, vectors, internal circuits, called functions and calculated measurands.
 * The protect's own section only overrides individual setting fields. The load also reads a
 * display order, a visibility formula and a value step for each setting, and it picks the title
 * column according to Lang.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.LZG2.Protects
{
    internal class LzgProtectListLoadAlgorithm_4_0_1_0 : LzgProtectListLoadAlgorithm_4_0_0_0
    {

        /// <summary>
        /// Unlike the base loader, every part is read from the section named by BaseProtectName.
        /// When that name is empty or has no section, the protect keeps only its general
        /// parameters, even if a section with its own name exists.
        /// </summary>
        protected override void Load(IETALReader lzgReader, LzgProtectsList2 protectsList)
        {
            IETALSectionReader componentReader = lzgReader.Section("LibProtection");

            1.UpTo(componentReader.GetElementsCount()).Each(elementKey =>
            {
                // чтение данных по каждому элементу компонента
                LzgProtect2 protect = new LzgProtect2();
                protectsList.Add(protect);
                IETALElementReader elementReader = componentReader.Element(elementKey);

                LoadProtectGeneralParameters(elementReader, protect);

                // определение базовой защиты
                string baseProtectName = protect.BaseProtectName;

                if ((!string.IsNullOrEmpty(baseProtectName)) && lzgReader.SectionExists(baseProtectName))
                {
                    IETALSectionReader baseProtectReader = lzgReader.Section(baseProtectName);

                    // загрузка определений защиты
                    LoadSettings(baseProtectReader, protect);

                    // загрузка перезаписанных значений параметров уставок защиты (в секции защиты)
                    if ((!string.IsNullOrEmpty(protect.Name)) && lzgReader.SectionExists(protect.Name))
                    {
                        // Overrides are applied right after LoadSettings, because they index into
                        // protect.Settings, which that call has just filled.
                        LoadProtectSettingsOverwrittenParameters(lzgReader.Section(protect.Name), protect);
                    }

                    LoadOutputs(baseProtectReader, protect);
                    LoadInputs(baseProtectReader, protect);
                    LoadSamples(baseProtectReader, protect);
                    LoadLogicInputs(baseProtectReader, protect);
                    LoadProtectVectors(baseProtectReader, protect);
                    LoadProtectInternalCircuits(baseProtectReader, protect);
                    // Called functions come after vectors, because LoadCalledFunction looks up its
                    // generated vector in protect.Vectors.
                    LoadCalledFunctions(baseProtectReader, protect);
                    LoadProtectCalculatedMeasurands(baseProtectReader, protect);
                }
            });
        }

        protected override void LoadProtectGeneralParameters(IETALElementReader elementReader, LzgProtect2 protect)
        {
            // The base general parameters are read first. Position 5 is the base protect name. The
            // title comes from position 6 when Lang is "ru" and from position 7 otherwise, which
            // includes "es".
            base.LoadProtectGeneralParameters(elementReader, protect);

            protect.BaseProtectName = elementReader.ParameterAsString(5);
            protect.Title = Lang == "ru" ? elementReader.ParameterAsString(6) : elementReader.ParameterAsString(7);
        }

        /// <summary>
        /// For each already loaded setting at index k, key U{k+1} in the protect's own section
        /// overrides that setting when the key is present. Most reads default to the setting's
        /// current value, so an absent position keeps the base value. VisibleForClient and
        /// EditableForClient instead fall back to "0", and ValueStep to "0.001".
        /// </summary>
        protected virtual void LoadProtectSettingsOverwrittenParameters(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            var units = protect.Owner.Owner.UnitList;

            int count = protect.Settings.Count;
            foreach (int index in Enumerable.Range(0, count))
            {
                string sectionKey = "U" + (index + 1);
                // An element count above zero for this key serves as the test that the override
                // entry exists.
                if (componentReader.GetElementsCount(sectionKey) > 0)
                {
                    LzgProtectSetting2 setting = protect.Settings[index];
                    IETALElementReader linkedElement = componentReader.Element(sectionKey);

                    setting.Name = linkedElement.ParameterAsString(0, setting.Name);

                    // The unit number is 1-based. A stored 0, or an absent position, gives -1 and
                    // keeps the base unit.
                    int unitIndex = linkedElement.ParameterAsInt(2, 0) - 1;
                    if (unitIndex >= 0) setting.Unit = units[unitIndex];

                    setting.Maximum = linkedElement.ParameterAsString(3, setting.Maximum.Formula);
                    setting.Minimum = linkedElement.ParameterAsString(4, setting.Minimum.Formula);

                    setting.VisibleForClient = linkedElement.ParameterAsString(5, "0");
                    setting.EditableForClient = linkedElement.ParameterAsString(6, "0");

                    setting.AvailableUnitModes = (UnitMode)linkedElement.ParameterAsInt(7, (int)setting.AvailableUnitModes);
                    setting.Nominal = linkedElement.ParameterAsString(8, setting.Nominal.Formula);
                    setting.UnitMode = (UnitMode)linkedElement.ParameterAsInt(9, (int)setting.UnitMode);
                    setting.DefaultValue = linkedElement.ParameterAsString(10, setting.DefaultValue.Formula);

                    setting.DisplayOrder = linkedElement.ParameterAsInt(12, setting.DisplayOrder);
                    setting.Visible = linkedElement.ParameterAsString(13, setting.Visible.Formula);
                    setting.ValueStep = linkedElement.ParameterAsString(14, "0.001");

                    setting.Description_Param.Ru = linkedElement.ParameterAsString(15, setting.Description_Param.Ru);
                    setting.Description_Param.En = linkedElement.ParameterAsString(16, setting.Description_Param.En);
                }
            }
        }

        /// <summary>
        /// base.LoadSettings appends one setting per U element. This pass then reads positions 12,
        /// 13 and 14 of the same elements into protect.Settings[ind]. The pairing holds only while
        /// Settings holds exactly these settings in that same order.
        /// </summary>
        protected override void LoadSettings(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            base.LoadSettings(componentReader, protect);

            int settingsCount = componentReader.GetElementsCount("U");

            for (int ind = 0; ind < settingsCount; ind++)
            {
                var element = componentReader.Element("U" + (ind + 1));
                LzgProtectSetting2 setting = protect.Settings[ind];
                setting.DisplayOrder = element.Parameter(12).AsInt();
                // If position 13 is absent, the visibility formula falls back to "1" and the value
                // step to "0.001".
                setting.Visible = element.ParameterAsString(13, "1");
                setting.ValueStep = element.ParameterAsString(14, "0.001");
            }
        }

        protected virtual void LoadCalledFunctions(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            // Elements D1, D2 and so on come from the base section, and each one gets a new entry
            // from AddCalledFunction.
            var calledFunctionElements = 1.UpTo(componentReader.GetElementsCount("D")).Select(index => componentReader.Element("D" + index));

            foreach (var element in calledFunctionElements)
            {
                LoadCalledFunction(element, protect.AddCalledFunction());
            }
        }

        /// <summary>
        /// The called function layout is: 0 name, 1 oscillography flag, 2 maximum, 3 minimum, 4
        /// Russian result name, 5 N, 6 English result name, 7 generated vector number, 9 library
        /// function number. Both numbers are 1-based, and position 8 is not read.
        /// </summary>
        protected virtual void LoadCalledFunction(IETALElementReader elementReader, LzgProtectCalledFunction calledFunction)
        {
            calledFunction.Name = elementReader.Parameter(0).AsString();
            calledFunction.OscillographyEnabled = elementReader.Parameter(1).AsBool();

            var protect = calledFunction.Owner;

            // ElementAtOrDefault returns null for an index out of range. A stored 0 gives -1 and
            // no generated vector, while a stored 3 gives the third vector of the protect.
            var generatedVectorIndex = elementReader.Parameter(7).AsInt() - 1;
            calledFunction.GeneratedVector = protect.Vectors.ElementAtOrDefault(generatedVectorIndex);

            calledFunction.Max = elementReader.Parameter(2).AsDouble();
            calledFunction.Min = elementReader.Parameter(3).AsDouble();

            calledFunction.ResultName_Param.Ru = elementReader.Parameter(4).AsString();
            calledFunction.N = elementReader.Parameter(5).AsInt();
            calledFunction.ResultName_Param.En = elementReader.Parameter(6).AsString();

            // The library function list is reached through three Owner steps from the called
            // function. A number of 0, or one past the list's count, gives null.
            var libFunctionIdx = elementReader.Parameter(9).AsInt() - 1;
            var libFunctionList = calledFunction.Owner.Owner.Owner.LibFunctionList;
            calledFunction.LibFunction = libFunctionIdx >= 0 && libFunctionIdx < libFunctionList.Count ? libFunctionList[libFunctionIdx] : null;
        }
    }
}
