namespace Melrevio.CZGLib.CZG2.Measurings
{
    using System.Collections.Generic;
    using Syrotec.AltFXtension;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.ETAL;

    internal class IndicationMeasuringsSaveAlgorithm_4_1_1_0 : CzgElementListComponentSaveAlgorithm<IndicationMeasuringList, IndicationMeasuring>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, IndicationMeasuring element)
        {
            elementWriter.WriteParameter(0, element.Name);
            // Parameters 1 to 4 always get the same "r" whatever the element holds, and the loader
            // reads nothing from them.
            1.UpTo(4).Each(paramIndex => elementWriter.WriteParameter(paramIndex, "r"));

            // This is called before the kind code so an override can write a button index. Here
            // nothing is written, which matches the loader's fixed 0.
            SaveButtonIndex(elementWriter, element.ButtonIndex);

            // All four protect-based types share code 2, and the sub-kind each Save method writes
            // to parameter 7 tells them apart on load. These codes must match the cases of the
            // loader's parameter-5 switch.
            var map = new Dictionary<MeasuringType, int>
                          {
                              { MeasuringType.AnalogInput, 1 },
                              { MeasuringType.ProtectOutput, 2 },
                              { MeasuringType.ProtectAnalogInput, 2 },
                              { MeasuringType.ProtectVector, 2 },
                              { MeasuringType.ProtectCalculatedMeasurand, 2 },
                              { MeasuringType.CalculatedMeasuring, 3 },
                              { MeasuringType.MnemoScheme, 4 },
                              { MeasuringType.ECKMenuItem, 5 },
                              { MeasuringType.ECKCommand, 6 }
                          };

            int type;
            // A type missing from the map leaves type at 0. No loader case handles 0, so such an
            // element is skipped when it is read back.
            map.TryGetValue(element.MeasuringType, out type);
            elementWriter.WriteParameter(5, type);

            // Each cast assumes the element's MeasuringType matches its runtime subclass. A
            // mismatch throws InvalidCastException.
            switch (element.MeasuringType)
            {
                case MeasuringType.AnalogInput:
                    {
                        var analogInput = (IndicationAnalogInput)element;
                        SaveAnalogInput(elementWriter, analogInput);
                    }

                    break;
                case MeasuringType.ProtectOutput:
                    {
                        var protectOutput = (IndicationProtectOutput)element;
                        SaveProtectOutput(elementWriter, protectOutput);
                    }

                    break;
                case MeasuringType.ProtectAnalogInput:
                    {
                        var protectAnalogInput = (IndicationProtectAnalogInput)element;
                        SaveProtectAnalogInput(elementWriter, protectAnalogInput);
                    }
                    
                    break;
                case MeasuringType.ProtectVector:
                    {
                        var protectVector = (IndicationProtectVector)element;
                        SaveProtectVector(elementWriter, protectVector);
                    }

                    break;
                case MeasuringType.ProtectCalculatedMeasurand:
                    {
                        var protectCm = (IndicationProtectCalculatedMeasurand)element;
                        SaveProtectCm(elementWriter, protectCm);
                    }

                    break;
                case MeasuringType.CalculatedMeasuring:
                    {
                        var indicationCalculatedMeasuring = (IndicationCalculatedMeasuring)element;
                        SaveCalculatedMeasuring(elementWriter, indicationCalculatedMeasuring);
                    }

                    break;
                case MeasuringType.MnemoScheme:
                    {
                        var indicationCalculatedMeasuring = (IndicationMnemoScheme)element;
                        this.SaveMnemoschemeMeasuring(elementWriter, indicationCalculatedMeasuring);
                    }

                    break;
                case MeasuringType.ECKMenuItem:
                    {
                        this.SaveECKMenuItemMeasuring(elementWriter, (IndicationECKMenuItemMeasuring)element);
                    }

                    break;
                case MeasuringType.ECKCommand:
                    {
                        this.SaveECKCommandMeasuring(elementWriter, (IndicationECKCommandMeasuring)element);
                    }

                    break;
            }
        }

        protected virtual void SaveButtonIndex(IETALElementWriter elementWriter, int buttonIndex)
        {
        }

        protected virtual void SaveAnalogInput(IETALElementWriter elementWriter, IndicationAnalogInput analogInput)
        {
            // Index is 0-based in memory and 1-based in the file, so a chain at Index 2 is written
            // as 3.
            elementWriter.WriteParameter(6, analogInput.AnalogInput.Index + 1);

            WriteAnalogMeasuringComponent(elementWriter, 7, analogInput.AnalogMeasuringComponent);
        }

        protected virtual void SaveProtectOutput(IETALElementWriter elementWriter, IndicationProtectOutput indicationProtectOutput)
        {
            // The order is protect position, sub-kind 1, then output position, which is what the
            // loader's sub-kind 1 branch under kind 2 reads.
            elementWriter.WriteParameter(6, indicationProtectOutput.ProtectOutput.Protect.Index + 1);
            elementWriter.WriteParameter(7, 1);
            elementWriter.WriteParameter(8, indicationProtectOutput.ProtectOutput.Index + 1);
        }

        protected virtual void SaveProtectAnalogInput(IETALElementWriter elementWriter, IndicationProtectAnalogInput analogInput)
        {
            elementWriter.WriteParameter(6, analogInput.ProtectAnalogInput.Protect.Index + 1);
            elementWriter.WriteParameter(7, 2);
            elementWriter.WriteParameter(8, analogInput.ProtectAnalogInput.Index + 1);
            // The phase is written after the input position, which puts the component code at 10,
            // where the loader reads it.
            elementWriter.WriteParameter(9, analogInput.PhaseIndex + 1);

            WriteAnalogMeasuringComponent(elementWriter, 10, analogInput.AnalogMeasuringComponent);
        }

        protected virtual void SaveProtectVector(IETALElementWriter elementWriter, IndicationProtectVector protectVector)
        {
            elementWriter.WriteParameter(6, protectVector.ProtectVector.Protect.Index + 1);
            elementWriter.WriteParameter(7, 3);
            elementWriter.WriteParameter(8, protectVector.ProtectVector.Index + 1);

            WriteAnalogMeasuringComponent(elementWriter, 9, protectVector.AnalogMeasuringComponent);
        }

        protected virtual void SaveProtectCm(IETALElementWriter elementWriter, IndicationProtectCalculatedMeasurand protectCm)
        {
            // Here the protect is taken from the element itself, not through the referenced object
            // as in the other protect methods.
            elementWriter.WriteParameter(6, protectCm.Protect.Index + 1);
            elementWriter.WriteParameter(7, 4);
            elementWriter.WriteParameter(8, protectCm.CalculatedMeasurand.Index + 1);

            WriteAnalogMeasuringComponent(elementWriter, 9, protectCm.AnalogMeasuringComponent);
        }

        protected virtual void SaveCalculatedMeasuring(IETALElementWriter elementWriter, IndicationCalculatedMeasuring indicationCalculatedMeasuring)
        {
            // Only the list position is written, because kind 3 has no analog component parameter.
            elementWriter.WriteParameter(6, indicationCalculatedMeasuring.CalculatedMeasuring.Index + 1);
        }

        protected virtual void SaveMnemoschemeMeasuring(IETALElementWriter elementWriter, IndicationMnemoScheme indicationCalculatedMeasuring)
        {
        }

        protected virtual void SaveECKMenuItemMeasuring(IETALElementWriter elementWriter, IndicationECKMenuItemMeasuring indicationECKMenuItemMeasuring)
        {
        }

        protected virtual void SaveECKCommandMeasuring(IETALElementWriter elementWriter, IndicationECKCommandMeasuring indicationECKCommandMeasuring)
        {
        }

        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            // The base class's alignment settings are kept, and parameter 0, the name, is set to
            // left alignment on top of them.
            base.AlignParameters(saver, componentName);
            saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
        }

        /// <summary>
        /// This is the inverse of the loader's table, mapping the enum to 0 to 4. Any enum value
        /// not in the table is written as 0, which reads back as MagnitudeInNominals.
        /// </summary>
        private static void WriteAnalogMeasuringComponent(IETALElementWriter elementWriter, int paramIndex, AnalogMeasuringComponent analogMeasuringComponent)
        {
            var map = new Dictionary<AnalogMeasuringComponent, int>
                          {
                              { AnalogMeasuringComponent.MagnitudeInNominals, 0 },
                              { AnalogMeasuringComponent.MagnitudeInAbsolute, 1 },
                              { AnalogMeasuringComponent.MagnitudeInPrimary, 2 },
                              { AnalogMeasuringComponent.Angle, 3 },
                              { AnalogMeasuringComponent.Frequency, 4 }
                          };
            int analogMeasuringComponentIndex;
            map.TryGetValue(analogMeasuringComponent, out analogMeasuringComponentIndex);
            elementWriter.WriteParameter(paramIndex, analogMeasuringComponentIndex);
        }
    }
}
