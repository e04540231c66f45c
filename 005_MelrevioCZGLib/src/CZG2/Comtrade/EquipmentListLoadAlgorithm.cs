/*
 * Rebuilds an EquipmentList from a CZG section. It first empties the list. It then adds one blank
 * Equipment for each element the section reports. After that, each equipment is filled from its
 * element's positional parameters. Positions 0 to 31 follow a fixed order, with a fallback value
 * for each read.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Comtrade
{
    internal class EquipmentListLoadAlgorithm: CzgElementListComponentLoadAlgorithm2<EquipmentList, Equipment>
    {
        protected override void CreateElements(IETALSectionReader componentReader, EquipmentList component)
        {
            // Emptying the list first means a reload replaces the previous contents instead of
            // appending to them.
            component.RemoveAll();

            // Each element goes through EquipmentList.Add, so each new equipment is registered and
            // SyncInfAndHdr runs once per element.
            componentReader.GetElementsCount().Times(() => component.Add(new Equipment()));
        }

        protected override void LoadElementData(IETALElementReader elementReader, Equipment element)
        {
            // The reads depend on file position, not on property order. Inserting or moving a read
            // shifts every later value.
            int index = 0;
            // Positions 0 to 5 are the Ru/En pairs for Name, DispatchName and ShortName.
            element.Name_Param.Ru = elementReader.ParameterAsString(index++, string.Empty);
            element.Name_Param.En = elementReader.ParameterAsString(index++, string.Empty);
            element.DispatchName_Param.Ru = elementReader.ParameterAsString(index++, string.Empty);
            element.DispatchName_Param.En = elementReader.ParameterAsString(index++, string.Empty);
            element.ShortName_Param.Ru = elementReader.ParameterAsString(index++, string.Empty);
            element.ShortName_Param.En = elementReader.ParameterAsString(index++, string.Empty);
            // Position 6 is the voltage class, which falls back to 0.04 rather than the
            // constructor's 110.
            element.VoltageClass = elementReader.ParameterAsDouble(index++, 0.04);
            // Position 7 is the type. The integer is cast straight to EquipmentType, so any stored
            // number becomes a value of that type, defined member or not.
            element.EquipmentType = (EquipmentType)elementReader.ParameterAsInt(index++, (int)Comtrade.EquipmentType.None);
            // Positions 8 to 15 are the four dispatch-name pairs, including the two Obsolete ones.
            element.ThreePhaseCurrentDispatchName_Param.Ru = elementReader.ParameterAsString(index++, string.Empty);
            element.ThreePhaseCurrentDispatchName_Param.En = elementReader.ParameterAsString(index++, string.Empty);
            element.ZeroCurrentDispatchName_Param.Ru = elementReader.ParameterAsString(index++, string.Empty);
            element.ZeroCurrentDispatchName_Param.En = elementReader.ParameterAsString(index++, string.Empty);
            element.ThreePhaseVoltageDispatchName_Param.Ru = elementReader.ParameterAsString(index++, string.Empty);
            element.ThreePhaseVoltageDispatchName_Param.En = elementReader.ParameterAsString(index++, string.Empty);
            element.ZeroVoltageDispatchName_Param.Ru = elementReader.ParameterAsString(index++, string.Empty);
            element.ZeroVoltageDispatchName_Param.En = elementReader.ParameterAsString(index++, string.Empty);
            // From position 16 onward, the integers fall back to 0, unlike the constructor's -1.
            element.ThreePhaseCurrentChain = elementReader.ParameterAsInt(index++, 0);
            element.ZeroCurrentChain = elementReader.ParameterAsInt(index++, 0);
            element.ThreePhaseVoltageChain = elementReader.ParameterAsInt(index++, 0);
            element.ZeroVoltageChain = elementReader.ParameterAsInt(index++, 0);
            element.DirectVoltageStart = elementReader.ParameterAsInt(index++, 0);
            element.DirectVoltageOperational = elementReader.ParameterAsInt(index++, 0);
            element.ThreePhaseFrequency = elementReader.ParameterAsInt(index++, 0);
            element.HdrCurrentChainApv = elementReader.ParameterAsInt(index++, 0);
            element.HdrZeroCurrentChainApv = elementReader.ParameterAsInt(index++, 0);
            element.HdrVoltageChainApv = elementReader.ParameterAsInt(index++, 0);
            element.HdrZeroVoltageChainApv = elementReader.ParameterAsInt(index++, 0);
            element.HdrSuccessfulOapv = elementReader.ParameterAsInt(index++, 0);
            element.HdrUnsuccessfulOapv = elementReader.ParameterAsInt(index++, 0);
            element.HdrSuccessfulTapv = elementReader.ParameterAsInt(index++, 0);
            element.HdrUnsuccessfulTapv = elementReader.ParameterAsInt(index++, 0);
            // Position 31 is the last value read, so the index is not incremented here.
            element.HdrDurationOfNoCurrentPause = elementReader.ParameterAsInt(index, 0);
        }
    }
}
