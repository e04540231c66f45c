/*
 * Writes the matrix commands of a line interface as section elements, one element for every run of
 * commands that share a transmitter index and line interface. Commands are sorted by line
 * interface and then by transmitter, so each group is contiguous. A group is flushed when the pair
 * changes, and the last group is written after the loop. Within a group, a receiver-line command
 * is stored as a 1-based receiver number plus a line flag, and any other command goes into the
 * user-command list as its 1-based IMOS index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    #region SaveAlgorithm

    internal class CzgLineInterfaceMatrixCommandSaveAlgorithm : CzgComponentSaveAlgorithm<LineInterfaceMatrixCommands>
    {
        /// <summary>
        /// These fields carry the group being collected from SaveComponentData into
        /// WriteMatrixCommantCzgFile. They are set before each write and reset after it.
        /// </summary>
        List<int> userCommandList;
        int receiverIndex;
        bool isFirstReceiverCommand;
        string componentName;

        IETALWriter czgSaver;

        void WriteMatrixCommantCzgFile(int index, int transmitter, int lineInterface)
        {
            czgSaver.WriteElementParameter(componentName, index, 0, transmitter);
            czgSaver.WriteElementParameter(componentName, index, 1, lineInterface);
            // Parameters 2 and 3 are both 0 when the group has no receiver command. Otherwise the
            // flag is 1 for the first line and 2 for the second.
            czgSaver.WriteElementParameter(componentName, index, 2, receiverIndex >= 0 ?  receiverIndex + 1 : 0);
            czgSaver.WriteElementParameter(componentName, index, 3, receiverIndex >= 0 ? (isFirstReceiverCommand ? 1 : 2) : 0);
            czgSaver.WriteElementParameter(componentName, index, 4, userCommandList.Count);
            Enumerable.Range(0, userCommandList.Count).Each(n => czgSaver.WriteElementParameter(componentName, index, 5 + n, userCommandList[n]));
        }

        protected override void SaveComponentData(IETALSectionWriter componentWriter, LineInterfaceMatrixCommands czgComponent)
        {
            czgSaver = componentWriter.DocumentWriter;
            componentName = czgComponent.ComponentName;

            var receiverCommands = czgComponent.Owner.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgReceiverLineInterfaceSignal).ToList();
            var signalCountInBlock = czgComponent.Owner.BlockList.LineInterfaceBlock.SignalsCount;
            var matrixCommandIndex = 1;

            const int unassignedIndex = -1;

            var transmitterCommandIndex = unassignedIndex;
            var transmitterLineInterface = unassignedIndex;
            receiverIndex = unassignedIndex;
            userCommandList = new List<int>();

            // A null or empty command list writes no elements at all.
            if (czgComponent.UserCommands?.Any() == true)
            {
                foreach (var command in czgComponent.UserCommands.OrderBy(x => x.LineInterface).ThenBy(x => x.TransmitterCommandIndex).ToList())
                {
                    var tempTransmitterCommandIndex = command.TransmitterCommandIndex;
                    var tempTransmitterLineInterface = command.LineInterface;

                    if (tempTransmitterCommandIndex != transmitterCommandIndex || tempTransmitterLineInterface != transmitterLineInterface)
                    {
                        if (transmitterCommandIndex != unassignedIndex)
                        {
                            // A group is written only after a real pair has been seen, so the
                            // first command does not produce an empty element. matrixCommandIndex
                            // supplies 1-based element keys.
                            WriteMatrixCommantCzgFile(matrixCommandIndex++, transmitterCommandIndex + 1, transmitterLineInterface + 1);
                            userCommandList.Clear();
                            receiverIndex = unassignedIndex;
                        }
                    }

                    transmitterCommandIndex = tempTransmitterCommandIndex;
                    transmitterLineInterface = tempTransmitterLineInterface;

                    var isReceiverCommand = command.UserCommand.DiscreteSignal is CzgReceiverLineInterfaceSignal;
                    if (isReceiverCommand)
                    {
                        isFirstReceiverCommand =
                            command.UserCommand.DiscreteSignal is CzgReceiverLineIface1DiscreteSignal;
                        // Receiver indexes of the second line are stored relative to that line's
                        // own block. With 16 signals per block, a second-line receiver at list
                        // position 18 is saved as 3 with flag 2, and the load algorithm turns that
                        // back into 18.
                        receiverIndex = receiverCommands.IndexOf(command.UserCommand) -
                                        (isFirstReceiverCommand ? 0 : signalCountInBlock);
                    }
                    else
                        userCommandList.Add(command.UserCommand.Index + 1);
                }

                WriteMatrixCommantCzgFile(matrixCommandIndex, transmitterCommandIndex + 1, transmitterLineInterface + 1);
            }
        }
    }
    #endregion SaveAlgorithm
}
