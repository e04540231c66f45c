namespace Melrevio.CZGLib.CZG2.Measurings
{
    using System.Collections.Generic;
    using System.Linq;
    using Syrotec.AltFXtension;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2.Chains;
    using Melrevio.CZGLib.CZG2.Protects;
    using Melrevio.CZGLib.CZGFileIO;
    using Melrevio.CZGLib.ETAL;
    using Melrevio.CZGLib.Properties;

    /// <summary>
    /// The virtual hooks below have empty or fixed bodies in this class and read nothing from the
    /// file. A layout-specific subclass can override them to read the button index, mnemo scheme
    /// data, ECK items, or protect output and calculated measurand data.
    /// </summary>
    internal class IndicationMeasuringsLoadAlgorithm_4_1_1_0 : CzgElementListComponentLoadAlgorithm2<IndicationMeasuringList, IndicationMeasuring>
    {
        protected override void CreateElements(IETALSectionReader componentReader, IndicationMeasuringList component)
        {
            // These lists are fetched once, outside the per-element loop. Each element below
            // indexes exactly one of them, chosen by its kind.
            var chainList = component.Owner.ChainList;
            var protectList = component.Owner.ProtectList;
            var calculatedMeasurings = component.Owner.CalculatedMeasuringList;

            // Element keys start at 1 and each key gets its own reader. An exception from any
            // element propagates out of CreateElements, and the elements after it are not
            // processed.
            1.UpTo(componentReader.GetElementsCount()).Select(elementKey => componentReader.Element(elementKey)).Each(elementReader =>
                {
                    // This is read before the kind switch so every branch that takes a button
                    // index gets the same value. In this class it is always 0.
                    var buttonIndex = this.GetButtonIndex(elementReader);
                    // Parameter 5 selects the kind: 1 is a chain, 2 is something inside a protect,
                    // 3 is a calculated measuring, 4 is a mnemo scheme, and 5 and 6 go to the ECK
                    // hooks. Any other value matches no case, so the element is skipped without an
                    // error.
                    switch (elementReader.ParameterAsInt(5))
                    {
                        case 1:
                            {
                                // The position is stored 1-based. A file value of 3 selects
                                // chainList[2], while a value of 0 gives -1, fails the check below
                                // and throws an exception that names parameter 6.
                                var analogInputIndex = elementReader.ParameterAsInt(6) - 1;
                                if (analogInputIndex < 0 || analogInputIndex >= chainList.Count)
                                {
                                    throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 6, Resources.IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найден_указанный_аналоговый_вход_);
                                }

                                var analogType = chainList[analogInputIndex];
                                component.AddMeasuring(analogType, buttonIndex);
                            }

                            break;
                        case 2:
                            {
                                // Parameter 6 picks the protect by 1-based position. Parameter 7
                                // then picks which collection inside that protect is indexed by
                                // parameter 8.
                                var protectIndex = elementReader.ParameterAsInt(6) - 1;
                                if (protectIndex < 0 || protectIndex >= protectList.Count)
                                {
                                    throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 6, Resources.IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найдена_указанная_защита_);
                                }

                                var protect = protectList[protectIndex];
                                // The sub-kinds are 1 output, 2 analog input, 3 vector and 4
                                // calculated measurand. Any other value adds nothing for this
                                // element and raises no error.
                                switch (elementReader.ParameterAsInt(7))
                                {
                                    case 1:
                                        {
                                            // This follows the same 1-based rule, so a file value
                                            // of 1 is Outputs[0]. On failure the exception names
                                            // parameter 8, the sub-index, not the protect position
                                            // in parameter 6.
                                            var outputIndex = elementReader.ParameterAsInt(8) - 1;
                                            if (outputIndex < 0 || outputIndex >= protect.OutputCount)
                                            {
                                                throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 8, Resources.IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найден_указанный_выход_защиты_);
                                            }

                                            var output = protect.Outputs[outputIndex];
                                            component.AddMeasuring(output, buttonIndex);
                                        }

                                        break;
                                    case 2:
                                        {
                                            var inputIndex = elementReader.ParameterAsInt(8) - 1;
                                            if (inputIndex < 0 || inputIndex >= protect.InputCount)
                                            {
                                                throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 8, Resources.IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найден_указанный_аналоговый_вход_защиты_);
                                            }

                                            var input = protect.Inputs[inputIndex];
                                            component.AddMeasuring(input, buttonIndex);
                                        }

                                        break;
                                    case 3:
                                        {
                                            var vectorIndex = elementReader.ParameterAsInt(8) - 1;
                                            if (vectorIndex < 0 || vectorIndex >= protect.Vectors.Count)
                                            {
                                                throw new CzgElementParameterOutOfRangeLoadExcepton(
                                                    elementReader, 8, Resources.IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найден_указанный_вектор_защиты_);
                                            }

                                            var vector = protect.Vectors[vectorIndex];
                                            component.AddMeasuring(vector, buttonIndex);
                                        }

                                        break;
                                    case 4:
                                        {
                                            var cmIndex = elementReader.ParameterAsInt(8) - 1;
                                            if (cmIndex < 0 || cmIndex >= protect.CalculatedMeasurands.Count)
                                            {
                                                throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 8, Resources.IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найдено_вычисляемое_измерение_защиты);
                                            }

                                            var cm = protect.CalculatedMeasurands[cmIndex];
                                            component.AddMeasuring(cm, buttonIndex);
                                        }

                                        break;
                                }
                            }

                            break;
                        case 3:
                            {
                                // This indexes the owner's calculated measuring list, not the
                                // per-protect calculated measurands handled by sub-kind 4 of kind
                                // 2.
                                var cmIndex = elementReader.ParameterAsInt(6) - 1;
                                if (cmIndex < 0 || cmIndex >= calculatedMeasurings.Count)
                                {
                                    throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 6, Resources.IndicationMeasuringsLoadAlgorithm_4_1_1_0_CreateElements_Не_найдено_указанное_вычисляемое_измерение_);
                                }

                                var cm = calculatedMeasurings[cmIndex];
                                component.AddMeasuring(cm, buttonIndex);
                            }

                            break;
                        case 4:
                            {
                                // Unlike the other branches, this hook receives no button index.
                                LoadMnemoMeasuring(component, elementReader);
                            }

                            break;
                        case 5:
                            {
                                // Kinds 5 and 6 go to hooks that do nothing in this class, so such
                                // elements are read but produce no measuring.
                                LoadECKMenuItemMeasuring(component, elementReader, buttonIndex);
                            }

                            break;
                        case 6:
                            {
                                LoadECKCommandMeasuring(component, elementReader, buttonIndex);
                            }

                            break;
                    }
                });
        }

        /// <summary>
        /// This is the hook for layouts that store a button index. This layout stores none, so
        /// every measuring gets 0.
        /// </summary>
        protected virtual int GetButtonIndex(IETALElementReader elementReader)
        {
            return 0;
        }

        protected virtual void LoadMnemoMeasuring(IndicationMeasuringList component, IETALElementReader elementReader)
        {
            // The base version ignores the reader and adds one mnemo measuring with fixed
            // arguments for each element of kind 4.
            component.AddMnemoSchemeMeasuring(-1, 0);
        }

        protected virtual void LoadECKMenuItemMeasuring(IndicationMeasuringList component, IETALElementReader elementReader, int buttonIndex)
        {
        }

        protected virtual void LoadECKCommandMeasuring(IndicationMeasuringList component, IETALElementReader elementReader, int buttonIndex)
        {
        }

        /// <summary>
        /// This dispatches on the type the element received when it was created. Each cast relies
        /// on AddMeasuring having created the matching subclass; otherwise it throws
        /// InvalidCastException. Types without a case here (calculated measuring, mnemo, ECK) get
        /// no extra data.
        /// </summary>
        protected override void LoadElementData(IETALElementReader elementReader, IndicationMeasuring element)
        {
            switch (element.MeasuringType)
            {
                case MeasuringType.AnalogInput:
                    LoadAnalogInput(elementReader, (IndicationAnalogInput)element);
                    break;
                case MeasuringType.ProtectAnalogInput:
                    LoadProtectAnalogInput(elementReader, (IndicationProtectAnalogInput)element);
                    break;
                case MeasuringType.ProtectVector:
                    LoadProtectVector(elementReader, (IndicationProtectVector)element);
                    break;
                case MeasuringType.ProtectOutput:
                    LoadProtectOutput(elementReader, (IndicationProtectOutput)element);
                    break;
                case MeasuringType.ProtectCalculatedMeasurand:
                    LoadProtectCalculatedMeasurand(elementReader, (IndicationProtectCalculatedMeasurand)element);
                    break;
            }
        }

        protected virtual void LoadAnalogInput(IETALElementReader elementReader, IndicationAnalogInput analogInput)
        {
            // The component code sits in parameter 7, directly after the chain position in
            // parameter 6.
            analogInput.AnalogMeasuringComponent = LoadAnalogMeasuringComponent(elementReader, 7);
        }

        protected virtual void LoadProtectAnalogInput(IETALElementReader elementReader, IndicationProtectAnalogInput protectAnalogInput)
        {
            // The phase is stored 1-based like the positions, so a file value of 1 becomes
            // PhaseIndex 0. Parameters 6 to 9 hold the protect, sub-kind, input and phase, which
            // pushes the component code to 10.
            protectAnalogInput.PhaseIndex = elementReader.ParameterAsInt(9) - 1;
            protectAnalogInput.AnalogMeasuringComponent = LoadAnalogMeasuringComponent(elementReader, 10);
        }

        protected virtual void LoadProtectVector(IETALElementReader elementReader, IndicationProtectVector protectVector)
        {
            // Vectors have no phase parameter, so the component code sits at 9, right after the
            // vector position in 8.
            protectVector.AnalogMeasuringComponent = LoadAnalogMeasuringComponent(elementReader, 9);
        }

        protected virtual void LoadProtectOutput(IETALElementReader elementReader, IndicationProtectOutput protectOutput)
        {
        }

        protected virtual void LoadProtectCalculatedMeasurand(IETALElementReader elementReader, IndicationProtectCalculatedMeasurand protectCalculatedMeasurand)
        {
        }

        /// <summary>
        /// Creating elements indexes into ChainList, ProtectList and CalculatedMeasuringList, so
        /// all must already have their elements created before this component is built.
        /// </summary>
        protected override void DefineComponentsRequiredForCreate(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            // The base class's requirements are kept, and the three list dependencies are added to
            // them.
            base.DefineComponentsRequiredForCreate(czgConfig, required);
            required.ComponentWithState(czgConfig.ChainList, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.ProtectList, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.CalculatedMeasuringList, CzgComponentLoadState.ElementsCreated);
        }

        /// <summary>
        /// This maps a stored code from 0 to 4 onto the enum: for example, a stored 3 yields Angle.
        /// Any other code leaves TryGetValue's out value at default(AnalogMeasuringComponent), so
        /// an unknown code does not fail the load.
        /// </summary>
        private static AnalogMeasuringComponent LoadAnalogMeasuringComponent(IETALElementReader elementReader, int paramIndex)
        {
            // The table is rebuilt on each call. It must stay the inverse of the table in the save
            // algorithm's WriteAnalogMeasuringComponent so that values round-trip.
            var map = new Dictionary<int, AnalogMeasuringComponent>
                        {
                            { 0, AnalogMeasuringComponent.MagnitudeInNominals },
                            { 1, AnalogMeasuringComponent.MagnitudeInAbsolute },
                            { 2, AnalogMeasuringComponent.MagnitudeInPrimary },
                            { 3, AnalogMeasuringComponent.Angle },
                            { 4, AnalogMeasuringComponent.Frequency }
                        };

            AnalogMeasuringComponent analogMeasuringComponent;
            map.TryGetValue(elementReader.ParameterAsInt(paramIndex), out analogMeasuringComponent);
            return analogMeasuringComponent;
        }
    }
}
