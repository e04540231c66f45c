/*
 * Loads switch control signal bindings in which each kind of signal has its own source type. It
 * re-reads the section after the base load and overwrites what that load set. For every control
 * and each of its four phase slots, it resolves the state, enable-open and enable-close,
 * substitution-sign and local-control signals. Each comes from a one-based index into a list
 * chosen by the source type: matrix IMOS, slow logic boolean or double-point outputs, or incoming
 * GOOSE data entries. The open and close receivers are resolved once per control. Loading requires
 * the matrix to be fully loaded first.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;
using System.Linq;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSwitchControlsLoadAlgorithm_4_5_1_1 : CzgSwitchControlsLoadAlgorithm_4_5_1_0
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CzgSwitchControls component)
        {
            base.LoadComponentData(czgLoader, componentName, component);

            int n = czgLoader.ReadElementParameterAsInt(componentName, "Count", 0);
            var imosList = component.Owner.Matrix.ImosList;
            var inGooseDataSignals = component.Owner.Iec61850Settings.InGooseSettings.PacketSettings.SelectMany(a => a.DataEntries).ToList();
            // Slow logic outputs are indexed within the IMOS entries of their own signal type, not
            // within the full IMOS list; IMOS with no discrete signal are left out of both lists.
            var brcbStates = imosList.Where(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.SL_Out_Bool).ToList();
            var brcbDpStates = imosList.Where(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.SL_Out_DP).ToList();

            for (int swCtrlNum = 0; swCtrlNum < n; swCtrlNum++)
            {
                CzgSwitchControl newSwCtrl = component[swCtrlNum];
                // Each control owns positions paramNumStart to paramNumStart+3 of every indexed
                // parameter; control 2, for example, uses positions 8 to 11.
                int paramNumStart = swCtrlNum * 4;//i*4

                // Source types use the first two positions of their parameter: the first for phase
                // slot 0 and, where a type has a phase variant, the second for slots 1 to 3.
                newSwCtrl.StateSignalSourceType = (SwitchSignalSourceType)czgLoader.ReadElementParameterAsInt(componentName, "OffSignalSrc", paramNumStart, 0);
                newSwCtrl.PhaseStateSignalSourceType = (SwitchSignalSourceType)czgLoader.ReadElementParameterAsInt(componentName, "OffSignalSrc", paramNumStart + 1, 0);
                newSwCtrl.OnOffEnableSourceType = (SwitchSignalSourceType)czgLoader.ReadElementParameterAsInt(componentName, "EnableOpenSrc", paramNumStart, 0);
                newSwCtrl.SubstitutionSignSourceType = (SwitchSignalSourceType)czgLoader.ReadElementParameterAsInt(componentName, "SubstitutionSignSrc", paramNumStart, 0);
                newSwCtrl.LocalControlSourceType = (SwitchSignalSourceType)czgLoader.ReadElementParameterAsInt(componentName, "LocalSrc", paramNumStart, 0);
                newSwCtrl.PhaseLocalControlSourceType = (SwitchSignalSourceType)czgLoader.ReadElementParameterAsInt(componentName, "LocalSrc", paramNumStart + 1, 0);
                // A missing receiver source defaults to 4, while the other source types default to
                // 0.
                newSwCtrl.OnOffSignalSourceType = (SwitchSignalSourceType)czgLoader.ReadElementParameterAsInt(componentName, "OffReceiverSrc", paramNumStart, 4);
                int sOff;
                int sOn;
                //all of them can be null if they are None
                for (var phaseNum = 0; phaseNum < 4; phaseNum++)
                {
                    // Slot 0 takes the main state source type and slots 1 to 3 take the phase
                    // source type.
                    SwitchSignalSourceType srcType = (phaseNum == 0 ? newSwCtrl.StateSignalSourceType : newSwCtrl.PhaseStateSignalSourceType);
                    sOff = czgLoader.ReadElementParameterAsInt(componentName, "OffSignalIdx", paramNumStart + phaseNum, 0);
                    sOn = czgLoader.ReadElementParameterAsInt(componentName, "OnSignalIdx", paramNumStart + phaseNum, 0);
                    // An index of 0 or less gives null. A source type without a case here leaves
                    // both slots as the base load set them.
                    switch (srcType)
                    {
                        case SwitchSignalSourceType.Imos:
                            component[swCtrlNum].OffOrDpStateSignals[phaseNum] = sOff > 0 ? imosList[sOff - 1] : null;
                            component[swCtrlNum].OnStateSignals[phaseNum] = sOn > 0 ? imosList[sOn - 1] : null;
                            break;
                        case SwitchSignalSourceType.Sl_Bool:
                            component[swCtrlNum].OffOrDpStateSignals[phaseNum] = sOff > 0 ? brcbStates[sOff - 1] : null;
                            component[swCtrlNum].OnStateSignals[phaseNum] = sOn > 0 ? brcbStates[sOn - 1] : null;
                            break;
                        case SwitchSignalSourceType.Sl_Dp:
                            // A double-point signal serves as both the off and the on state, so
                            // only OffSignalIdx is used.
                            component[swCtrlNum].OffOrDpStateSignals[phaseNum] = component[swCtrlNum].OnStateSignals[phaseNum] = sOff > 0 ? brcbDpStates[sOff - 1] : null;
                            break;
                        case SwitchSignalSourceType.InGoose_Dp:
                        case SwitchSignalSourceType.InGoose_Bool:
                            // Both arrays first get the off entry. For InGoose_Bool the on slot is
                            // then replaced using OnSignalIdx, while InGoose_Dp keeps the one
                            // shared entry.
                            component[swCtrlNum].OffOrDpStateSignals[phaseNum] = component[swCtrlNum].OnStateSignals[phaseNum] = sOff > 0 ? inGooseDataSignals[sOff - 1] : null;
                            if (srcType == SwitchSignalSourceType.InGoose_Bool) component[swCtrlNum].OnStateSignals[phaseNum] = sOn > 0 ? inGooseDataSignals[sOn - 1] : null;
                            break;
                    }
                    // The enable signals reuse sOff and sOn for the open and close indexes, and a
                    // single source type applies to all four slots.
                    sOff = czgLoader.ReadElementParameterAsInt(componentName, "EnableOpenIdx", paramNumStart + phaseNum, 0);
                    sOn = czgLoader.ReadElementParameterAsInt(componentName, "EnableCloseIdx", paramNumStart + phaseNum, 0);
                    srcType = newSwCtrl.OnOffEnableSourceType;
                    // Enable, substitution and local signals have no double-point case, so Sl_Dp
                    // and InGoose_Dp leave those slots unchanged.
                    switch (srcType)
                    {
                        case SwitchSignalSourceType.Imos:
                            component[swCtrlNum].EnableOpenIndexes[phaseNum] = sOff > 0 ? imosList[sOff - 1] : null;
                            component[swCtrlNum].EnableCloseIndexes[phaseNum] = sOn > 0 ? imosList[sOn - 1] : null;
                            break;
                        case SwitchSignalSourceType.Sl_Bool:
                            component[swCtrlNum].EnableOpenIndexes[phaseNum] = sOff > 0 ? brcbStates[sOff - 1] : null;
                            component[swCtrlNum].EnableCloseIndexes[phaseNum] = sOn > 0 ? brcbStates[sOn - 1] : null;
                            break;
                        case SwitchSignalSourceType.InGoose_Bool:
                            component[swCtrlNum].EnableOpenIndexes[phaseNum] = sOff > 0 ? inGooseDataSignals[sOff - 1] : null;
                            component[swCtrlNum].EnableCloseIndexes[phaseNum] = sOn > 0 ? inGooseDataSignals[sOn - 1] : null;
                            break;
                    }
                    sOff = czgLoader.ReadElementParameterAsInt(componentName, "SubstitutionSignIdx", paramNumStart + phaseNum, 0);
                    srcType = newSwCtrl.SubstitutionSignSourceType;
                    switch (srcType)
                    {
                        case SwitchSignalSourceType.Imos:
                            component[swCtrlNum].SubstitutionSignIndexes[phaseNum] = sOff > 0 ? imosList[sOff - 1] : null;
                            break;
                        case SwitchSignalSourceType.Sl_Bool:
                            component[swCtrlNum].SubstitutionSignIndexes[phaseNum] = sOff > 0 ? brcbStates[sOff - 1] : null;
                            break;
                        case SwitchSignalSourceType.InGoose_Bool:
                            component[swCtrlNum].SubstitutionSignIndexes[phaseNum] = sOff > 0 ? inGooseDataSignals[sOff - 1] : null;
                            break;
                    }
                    sOff = czgLoader.ReadElementParameterAsInt(componentName, "LocalIdx", paramNumStart + phaseNum, 0);
                    // Local control uses the same split as the state signals: slot 0 takes the
                    // main type and the other slots take the phase type.
                    srcType = (phaseNum == 0 ? newSwCtrl.LocalControlSourceType : newSwCtrl.PhaseLocalControlSourceType);
                    switch (srcType)
                    {
                        case SwitchSignalSourceType.Imos:
                            component[swCtrlNum].LocalControlIndexes[phaseNum] = sOff > 0 ? imosList[sOff - 1] : null;
                            break;
                        case SwitchSignalSourceType.Sl_Bool:
                            component[swCtrlNum].LocalControlIndexes[phaseNum] = sOff > 0 ? brcbStates[sOff - 1] : null;
                            break;
                        case SwitchSignalSourceType.InGoose_Bool:
                            component[swCtrlNum].LocalControlIndexes[phaseNum] = sOff > 0 ? inGooseDataSignals[sOff - 1] : null;
                            break;
                    }
                }
                // Receivers fill only slot 0 of the off and on arrays.
                switch (newSwCtrl.OnOffSignalSourceType)
                {
                    case SwitchSignalSourceType.Imos:
                        // For IMOS receivers no index is read. The first IMOS whose MMS signal
                        // belongs to this control with the matching off or on type is taken, or
                        // null if none matches.
                        component[swCtrlNum].OffSignalIndexes[0] = imosList.FirstOrDefault(x => ((x.DiscreteSignal as CzgMMSSignal)?.SwitchControl == newSwCtrl) && ((x.DiscreteSignal as CzgMMSSignal)?.SwitchSignalType == SwitchControlSignalTypes.OffSignal));
                        component[swCtrlNum].OnSignalIndexes[0] = imosList.FirstOrDefault(x => ((x.DiscreteSignal as CzgMMSSignal)?.SwitchControl == newSwCtrl) && ((x.DiscreteSignal as CzgMMSSignal)?.SwitchSignalType == SwitchControlSignalTypes.OnSignal));
                        break;
                    case SwitchSignalSourceType.VirtualInput:
                        var viBlocks = component.Owner.BlockList.OfType<CzgVirtualInputsBlock>().ToList();
                        // Virtual input receivers store a one-based block number at paramNumStart
                        // and a one-based circuit number at paramNumStart+1. Blocks are counted
                        // among the config's virtual input blocks only.
                        int blockOff = czgLoader.ReadElementParameterAsInt(componentName, "OffReceiver", paramNumStart, 0);
                        int circOff = czgLoader.ReadElementParameterAsInt(componentName, "OffReceiver", paramNumStart + 1, 0);
                        // The result is null when either number is 0 or the circuit number exceeds
                        // the block's CircuitCount. For example, block 2 and circuit 3, on a block
                        // with five circuits, give the third circuit of the second virtual input
                        // block.
                        component[swCtrlNum].OffSignalIndexes[0] = blockOff == 0 || circOff == 0 || circOff > viBlocks[blockOff - 1].CircuitCount ? null : viBlocks[blockOff - 1].Circuits[circOff - 1];
                        int blockOn = czgLoader.ReadElementParameterAsInt(componentName, "OnReceiver", paramNumStart, 0);
                        int circOn = czgLoader.ReadElementParameterAsInt(componentName, "OnReceiver", paramNumStart + 1, 0);
                        component[swCtrlNum].OnSignalIndexes[0] = blockOn == 0 || circOn == 0 || circOn > viBlocks[blockOn - 1].CircuitCount ? null : viBlocks[blockOn - 1].Circuits[circOn - 1];
                        break;
                }
            }
        }

        protected override void DefineComponentsRequiredForLoad(CzgConfigBase czgConfigBase, CzgComponentLoadAlgorithmBase<CzgSwitchControls, CzgConfigBase>.IRequiredComponentForLoadAccepter required)
        {
            // For a config that is not CzgConfig2, no requirements are declared at all, including
            // the base ones.
            var czgConfig = czgConfigBase as CzgConfig2;
            if (czgConfig == null) return;
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            // The matrix must reach Loaded, because the IMOS list indexed in the load comes from
            // it.
            required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.Loaded);
        }
    }
}
