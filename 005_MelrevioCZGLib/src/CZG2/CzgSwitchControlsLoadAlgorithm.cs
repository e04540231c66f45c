/*
 * Rebuilds switch controls from a configuration section. It reads the element count and, for each
 * control, reads its type, originator, four off/DP and four on Imos signals, the virtual-input
 * circuits for off and on, the switch and its Russian and English names. It then appends the
 * control to the component. All references are stored as one-based indexes into lists the owner
 * already holds, so the matrix, block list and switch list must be loaded before this runs.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSwitchControlsLoadAlgorithm : CzgComponentLoadAlgorithmBase<CzgSwitchControls, CzgConfigBase>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName,
            CzgSwitchControls component)
        {
            int elementsCount = czgLoader.ReadElementParameterAsInt(componentName, "Count");

            for (int i = 0; i < elementsCount; i++)
            {
                var czgSwitchControl = new CzgSwitchControl(component.Owner);
                // Each control owns four consecutive parameter slots starting at i * 4. For
                // example, control 2 uses slots 8 to 11. Paired values such as interface and
                // protocol sit at j and j + 1.
                int j = i << 2;

                czgSwitchControl.Type = (SwitchControlType) czgLoader.ReadElementParameterAsInt(componentName, "Type",
                    j);

                czgSwitchControl.Originator.Interface = czgLoader.ReadElementParameterAsInt(componentName, "Originator",
                    j);
                czgSwitchControl.Originator.Protocol = czgLoader.ReadElementParameterAsInt(componentName, "Originator",
                    j + 1);

                {
                    var czgImoses = component.Owner.Matrix.ImosList;

                    // The four signal pairs use slots j to j + 3. An index of 0 or one past the
                    // Imos count leaves that signal null.
                    for (int signalIndex = 0; signalIndex < 4; signalIndex++)
                    {
                        int offOrDpStateSignal = czgLoader.ReadElementParameterAsInt(componentName, "OffSignalIdx",
                            j + signalIndex);
                        int onStateSignal = czgLoader.ReadElementParameterAsInt(componentName, "OnSignalIdx",
                            j + signalIndex);

                        // Если сигнал установлен
                        czgSwitchControl.OffOrDpStateSignals[signalIndex] =
                            (offOrDpStateSignal > 0) && (offOrDpStateSignal <= czgImoses.Count)
                                ? czgImoses[offOrDpStateSignal - 1]
                                : null;
                        // Same one-based Imos lookup as the off/DP signal above.
                        czgSwitchControl.OnStateSignals[signalIndex] = (onStateSignal > 0) && (onStateSignal <= czgImoses.Count)
                            ? czgImoses[onStateSignal - 1]
                            : null;
                    }
                }

                {
                    // Receiver indexes count only virtual inputs blocks, in block list order, not
                    // all blocks.
                    var czgVirtualInputsBlocks = component.Owner.BlockList.OfType<CzgVirtualInputsBlock>().ToList();

                    int offSignalReceiverIdx = czgLoader.ReadElementParameterAsInt(componentName, "OffReceiver", j);
                    int offSignalIdx = czgLoader.ReadElementParameterAsInt(componentName, "OffReceiver", j + 1);

                    // A receiver or circuit index of 0 means no circuit. Otherwise both are
                    // one-based: receiver 2 with circuit 3 picks the third circuit of the second
                    // virtual inputs block.
                    czgSwitchControl.OffSignalIndexes[0] = (offSignalReceiverIdx != 0) && (offSignalIdx != 0) &&
                                                           (offSignalIdx <= czgVirtualInputsBlocks[offSignalReceiverIdx - 1].CircuitCount)
                        ? czgVirtualInputsBlocks[offSignalReceiverIdx - 1].Circuits[offSignalIdx - 1]
                        : null;

                    int onSignalReceiverIdx = czgLoader.ReadElementParameterAsInt(componentName, "OnReceiver", j);
                    int onSignalIdx = czgLoader.ReadElementParameterAsInt(componentName, "OnReceiver", j + 1);

                    czgSwitchControl.OnSignalIndexes[0] = (onSignalReceiverIdx != 0) && (onSignalIdx != 0) &&
                                                          (onSignalIdx <= czgVirtualInputsBlocks[onSignalReceiverIdx - 1].CircuitCount)
                        ? czgVirtualInputsBlocks[onSignalReceiverIdx - 1].Circuits[onSignalIdx - 1]
                        : null;
                }

                {
                    int switchResourceIndex = czgLoader.ReadElementParameterAsInt(componentName, "SwitchResIdx", j);
                    // One-based index into the owner's switch list, where 0 means no switch.
                    czgSwitchControl.Switch = switchResourceIndex != 0 ? component.Owner.SwitchList[switchResourceIndex - 1] : null;
                }

                {
                    string switchNameRus = czgLoader.ReadElementParameterAsString(componentName, "SwitchNameRus", j);
                    string switchNameEng = czgLoader.ReadElementParameterAsString(componentName, "SwitchNameEng", j);

                    czgSwitchControl.SwitchName_param.Ru = switchNameRus;
                    czgSwitchControl.SwitchName_param.En = switchNameEng;
                }

                // Added only after every field is filled, so the component never holds a
                // half-loaded control.
                component.AddSwitchControl(czgSwitchControl);
            }
        }
    }
}
