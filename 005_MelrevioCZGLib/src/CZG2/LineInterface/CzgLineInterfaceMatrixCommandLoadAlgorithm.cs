/*
 * Rebuilds the matrix commands of a line interface from a configuration section, turning each
 * stored element into one or more MatrixCommand entries. An element names a transmitter command,
 * its line interface, an optional receiver command and a list of further user commands. Entries
 * whose indexes fall outside the current IMOS list are skipped. The IMOS list comes from the
 * matrix component, so this load declares that the matrix must be loaded first.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    #region LoadAlgorithm

    class CzgLineInterfaceMatrixCommandLoadAlgorithm : CzgComponentLoadAlgorithm2<LineInterfaceMatrixCommands>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, LineInterfaceMatrixCommands czgComponent)
        {
            // An empty IMOS list gives the stored numbers nothing to point at, so loading stops
            // here as it does for a missing section.
            if (!czgLoader.SectionExists(sectionName) || !czgComponent.Owner.Matrix.ImosList.Any())
                return;

            if (czgComponent.Owner.BlockList.LineInterfaceBlock == null)
                return;

            var elementsCount = czgLoader.GetElementsCount(sectionName);
            var receiverCommands = czgComponent.Owner.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgReceiverLineInterfaceSignal).ToList();
            var transmitterCommands = czgComponent.Owner.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgTransmitterLineInterfaceSignal).ToList();

            // Receiver signals of the second line are listed after those of the first, so this
            // count is the offset added for them.
            var signalCountInBlock = czgComponent.Owner.BlockList.LineInterfaceBlock.SignalsCount;

            for (int i = 1; i <= elementsCount; i++)
            {
                // Stored numbers are 1-based, and subtracting one gives a list index. A missing
                // value (0) becomes -1, which skips the whole element.
                var transmitterCommandIndex = czgLoader.ReadElementParameterAsInt(sectionName, i, 0, 0) - 1;
                if (transmitterCommandIndex < 0 || transmitterCommandIndex >= transmitterCommands.Count)
                    continue;

                var transmitterLineInterface = czgLoader.ReadElementParameterAsInt(sectionName, i, 1, 1);

                var receiverIndex = czgLoader.ReadElementParameterAsInt(sectionName, i, 2, 0) - 1;
                // Parameter 3 picks the receiver's line, and any value above 1 moves the index
                // past the first block. For example, parameter 2 = 3, parameter 3 = 2 and 16
                // signals per block give index 18.
                receiverIndex += czgLoader.ReadElementParameterAsInt(sectionName, i, 3, 0) > 1 ? signalCountInBlock : 0;
                if ((receiverIndex >= 0) && (receiverIndex < receiverCommands.Count))
                    czgComponent.UserCommands.Add(new MatrixCommand(transmitterCommandIndex, transmitterLineInterface - 1, receiverCommands[receiverIndex]));

                // Parameters 5 onward hold this many 1-based IMOS numbers. Each valid one is added
                // as a command for the same transmitter and line interface.
                var userCommandsCount = czgLoader.ReadElementParameterAsInt(sectionName, i, 4, 0);
                Enumerable.Range(0, userCommandsCount).Each(n =>
                                                            {
                                                                var userCodeIndex = czgLoader.ReadElementParameterAsInt(sectionName, i, (n + 5), 1) - 1;
                                                                if ((userCodeIndex < 0) || (userCodeIndex >= czgComponent.Owner.Matrix.ImosList.Count))
                                                                    return;

                                                                var userCommand = czgComponent.Owner.Matrix.ImosList[userCodeIndex];
                                                                czgComponent.UserCommands.Add(new MatrixCommand(transmitterCommandIndex, transmitterLineInterface - 1, userCommand));
                                                            });
            }
        }

        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig,
                                                                IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);

            required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.Loaded);
        }
    }
    #endregion LoadAlgorithm
}
