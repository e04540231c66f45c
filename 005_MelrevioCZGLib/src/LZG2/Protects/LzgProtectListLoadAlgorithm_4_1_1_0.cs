/*
 * Replaces the protect list load for files of this version. Each element of LibProtection becomes
 * a LzgProtect2 and its general parameters are read. Details then come from the section named by
 * BaseProtectName. A protect with no base name, or whose section is absent, keeps only the general
 * parameters. A section named after the protect itself, when present, is applied after the base
 * settings. Physical inputs (X elements) and physical outputs (M elements) are added too. Their
 * unit numbers resolve 1-based into the owner's UnitList.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.LZG2.Protects
{
    class LzgProtectListLoadAlgorithm_4_1_1_0 : LzgProtectListLoadAlgorithm_4_1_0_9
    {
        protected override void Load(IETALReader lzgReader, LzgProtectsList2 protectsList)
        {
            IETALSectionReader componentReader = lzgReader.Section("LibProtection");
            int protectsCount = componentReader.GetElementsCount();

            for (int elementIndex = 1; elementIndex <= protectsCount; elementIndex++)
            {
                LzgProtect2 lzgProtect = new LzgProtect2();
                // The protect is added before its sections are checked, so skipped protects still
                // appear in the list.
                protectsList.Add(lzgProtect);
                IETALElementReader elementReader = componentReader.Element(elementIndex);
                LoadProtectGeneralParameters(elementReader, lzgProtect);

                String protectSett = lzgProtect.BaseProtectName;
                if (String.IsNullOrEmpty(protectSett) || !lzgReader.SectionExists(protectSett))
                    continue;
                IETALSectionReader protSett = lzgReader.Section(protectSett);

                // Settings load first and the override pass from the protect's own section
                // follows. The remaining parts all come from the shared base section.
                LoadSettings(protSett, lzgProtect);
                
                // The protect's own section is keyed by its Name and is separate from the base
                // section, which several protects can name.
                if (!String.IsNullOrEmpty(lzgProtect.Name) && lzgReader.SectionExists(lzgProtect.Name))
                    LoadProtectSettingsOverwrittenParameters(lzgReader.Section(lzgProtect.Name), lzgProtect);

                LoadOutputs(protSett, lzgProtect);
                LoadInputs(protSett, lzgProtect);
                LoadSamples(protSett, lzgProtect);
                LoadLogicInputs(protSett, lzgProtect);
                LoadProtectVectors(protSett, lzgProtect);
                LoadProtectInternalCircuits(protSett, lzgProtect);
                LoadCalledFunctions(protSett, lzgProtect);
                LoadProtectCalculatedMeasurands(protSett, lzgProtect);
                LoadPhysInputs(protSett, lzgProtect);
                LoadPhysOutputs(protSett, lzgProtect);
            }
        }

        protected virtual void LoadPhysInputs(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            // Reads through the section's document reader, by component name and key X1, X2 and so
            // on. Each element gives a Ru name, an En name and a unit number.
            IETALReader lzgReader = componentReader.DocumentReader;
            String component = componentReader.SectionName;
            int physInpsCount = lzgReader.GetElementsCount(component, "X");

            LzgConfig2 owner = protect.GetOwner<LzgConfig2>();
            for (int physInpIndex = 0; physInpIndex < physInpsCount; physInpIndex++)
            {
                String elementKey = "X" + (physInpIndex + 1);
                LzgProtectPhysInput protectPhysInput = protect.AddPhysInput();
                protectPhysInput.Name_Param.Ru = lzgReader.ReadElementParameterAsString(component, elementKey, 0, String.Empty);
                protectPhysInput.Name_Param.En = lzgReader.ReadElementParameterAsString(component, elementKey, 1, String.Empty);
                // Unit numbers are 1-based: 3 selects UnitList[2]. The value 1 is passed as the
                // fallback argument.
                int unitId = lzgReader.ReadElementParameterAsInt(component, elementKey, 2, 1);
                protectPhysInput.Unit = owner.UnitList[unitId - 1];
            }
        }

        protected virtual void LoadPhysOutputs(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            IETALReader lzgReader = componentReader.DocumentReader;
            String component = componentReader.SectionName;
            int physOutputsCount = lzgReader.GetElementsCount(component, "M");
            LzgConfig2 owner = protect.GetOwner<LzgConfig2>();
            for (int physOutputIndex = 0; physOutputIndex < physOutputsCount; physOutputIndex++)
            {
                // Each M element gives, in order, the Ru and En names, a 1-based unit number, a
                // result address and a quality flag. It then gives MinOscValue and MaxOscValue,
                // read with fallback arguments 0 and 1000.
                String elementKey = "M" + (physOutputIndex + 1);
                LzgProtectPhysOutput protectPhysOutput = protect.AddPhysOutput();
                protectPhysOutput.Name_Param.Ru = lzgReader.ReadElementParameterAsString(component, elementKey, 0,
                                                                                          String.Empty);
                protectPhysOutput.Name_Param.En = lzgReader.ReadElementParameterAsString(component, elementKey, 1,
                                                                                          String.Empty);
                int unitId = lzgReader.ReadElementParameterAsInt(component, elementKey, 2, 1);
                protectPhysOutput.Unit = owner.UnitList[unitId - 1];
                protectPhysOutput.ResultAddress = lzgReader.ReadElementParameterAsString(component, elementKey, 3,
                                                                                          String.Empty);
                protectPhysOutput.QualityFlag = lzgReader.ReadElementParameterAsString(component, elementKey, 4,
                                                                                        String.Empty);
                protectPhysOutput.MinOscValue = lzgReader.ReadElementParameterAsInt(component, elementKey, 5, 0);
                protectPhysOutput.MaxOscValue = lzgReader.ReadElementParameterAsInt(component, elementKey, 6, 1000);
            }
        }
    }
}
