/*
 * Rebuilds the automatic settlement-cycle signal list from a stored section, then copies
 * per-signal name, address and oscillography settings onto the matching matrix images.
 * CreateElements reads each element's kind from stored parameters and, for specific signals, picks
 * an existing settlement-cycle signal, so those signals must already be created. LoadElementData
 * then looks up images in the matrix, which must already be loaded. After additional components
 * are read, each service type and each signal/type pair that no loaded element covers is recorded
 * as removed on the settlement cycle.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    internal class CzgAutoSettlementSignalsLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<AutoSettlementSignalsList, AutoSettlementSignal>
    {
        protected override void CreateElements(IETALSectionReader componentReader, AutoSettlementSignalsList component)
        {
            // Without an owning configuration there are no settlement-cycle signals to resolve
            // against, so nothing is created.
            var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(component);
            if (czgConfig == null) return;

            foreach (var key in componentReader.GetElementsKeys())
            {
                var element = componentReader.Element(key);

                // Parameter 2 picks the element kind: 0 is a service signal, and 1 to 4 select
                // which subtype of settlement-cycle signal parameter 4 points into. Any other
                // value leaves the list null, and the element is skipped.
                int type = element.ParameterAsInt(2, 0); 
                

                // For service elements parameter 4 is the service signal type itself; for specific
                // elements it is a 1-based position within the filtered subtype list.
                int serviceType = element.ParameterAsInt(4, 0);
                int specificType = element.ParameterAsInt(5, 0); 

                if (type == 0)
                {  
                    component.Add(new ServiceAutoSettlementSignal((ServiceSettlementCycleSignalType) serviceType));
                }
                else
                {
                    List<SettlementCycleSignal> list = null;

                    switch (type)
                    {
                        case 1:
                            list = czgConfig.SettlementCycle.SettlementCycleSignals.Where(x => x is TelesignalizationReceiving).ToList();
                            break;
                        case 2:
                            list = czgConfig.SettlementCycle.SettlementCycleSignals.Where(x => x is TelesignalizationCalculated).ToList();
                            break;
                        case 3:
                            list = czgConfig.SettlementCycle.SettlementCycleSignals.Where(x => x is TelemeasurementReceiving).ToList();
                            break;
                        case 4:
                            list = czgConfig.SettlementCycle.SettlementCycleSignals.Where(x => x is TelemeasurementCalculated).ToList();
                            break;
                    }

                    // Example: type 3 with serviceType 2 takes the second TelemeasurementReceiving
                    // signal in the cycle's order and pairs it with the stored specificType.
                    if (list != null) component.Add(new SpecificAutoSettlementSignal(list[serviceType - 1], (CycleSignalsImosType) specificType));
                }
            }
        }

        protected override void LoadElementData(IETALElementReader elementReader, AutoSettlementSignal element)
        {
            var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(element);
            if (czgConfig == null) return;

            // The image is found by identity of the signal wrapped in its discrete signal; when
            // none matches, the stored settings for this element are ignored.
            var image = czgConfig.Matrix.ImosList.FirstOrDefault(x => (x.DiscreteSignal as CzgSettlementDiscreteSignal)?.Signal == element);
            if (image != null)
            {
                image.Name_Param.Ru = elementReader.ParameterAsString(0, string.Empty);
                image.Name_Param.En = elementReader.ParameterAsString(1, string.Empty);
                // Called after the plain Ru and En reads, so whatever it places into Name_Param is
                // applied last.
                elementReader.ReadNamedParameterFromResource(0, string.Empty, image.Name_Param);
                image.FSAddress = elementReader.ParameterAsString(3, string.Empty);
                // Parameters 2, 4 and 5 are not read here because CreateElements already consumed
                // them.
                image.OscillographyStartEnabled = elementReader.ParameterAsBool(6, false);
                image.Oscillography = elementReader.ParameterAsBool(7, false);
                image.OscillographyStart0to1 = elementReader.ParameterAsBool(8, false);
                image.OscillographyStart1to0 = elementReader.ParameterAsBool(9, false);
                image.TransferToLogic = elementReader.ParameterAsBool(10, false);
            }
        }

        /// <summary>
        /// A type counts as present only if some element of the matching kind carries it; for
        /// specific elements, the cycle signal and the type must both match on the same element.
        /// </summary>
        protected void DefineRemovedTypes(AutoSettlementSignalsList component)
        {
            var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(component);
            if (czgConfig == null) return;

            var list = czgConfig.SettlementCycle.GetServiceSignalTypes();
            foreach (var type in list)
            {
                if (component.OfType<ServiceAutoSettlementSignal>().All(x => x.ServiceCalcCycleSignalType != type))
                    czgConfig.SettlementCycle.RemovedServiceSettlementCycleTypes.Add(type);
            }

            foreach (var cycleSignal in czgConfig.SettlementCycle.SettlementCycleSignals)
            {
                var cycleSignalsImosTypes = cycleSignal.GetSettlementCycleSignalsTypes();
                foreach (var type in cycleSignalsImosTypes)
                {
                    if (component.OfType<SpecificAutoSettlementSignal>().All(x => x.SCycleSignal != cycleSignal || x.SettlementCycleSignalType != type))
                        cycleSignal.RemovedCycleSignalsImosTypes.Add(type);
                }
            }
        }

        protected override void LoadElementsFromAdditionalComponents(IETALReader czgLoader, AutoSettlementSignalsList component)
        {
            // Removed types are computed only after the base call, so elements loaded from
            // additional components also count as present.
            base.LoadElementsFromAdditionalComponents(czgLoader, component);
            DefineRemovedTypes(component);
        }


        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig,
            CzgComponentLoadAlgorithmBase<AutoSettlementSignalsList, CzgConfig2>.IRequiredComponentForLoadAccepter @required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, @required);
            @required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.Loaded);
        }

        protected override void DefineComponentsRequiredForCreate(CzgConfig2 czgConfig,
           CzgComponentLoadAlgorithmBase<AutoSettlementSignalsList, CzgConfig2>.IRequiredComponentForLoadAccepter @required)
        {
            base.DefineComponentsRequiredForCreate(czgConfig, @required);

            // CreateElements indexes into these signals, so their elements must be created first.
            @required.ComponentWithState(czgConfig.SettlementCycle.SettlementCycleSignals, CzgComponentLoadState.ElementsCreated);
        }
    }
}
