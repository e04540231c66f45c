/*
 * Describes one matrix command link: a 0-based transmitter command index and line interface paired
 * with an IMOS command, collected in a MatrixCommandList. The load algorithm builds these from
 * 1-based file numbers by subtracting one, and the save algorithm adds one back when writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    public class MatrixCommand : CZGObject<LineInterfaceSignalList>
    {
        public int TransmitterCommandIndex { get; set; }

        public int LineInterface { get; set; }

        public CzgImos2 UserCommand { get; set; }

        /// <summary>
        /// The line interface is stored as given; the load algorithm passes it already 0-based.
        /// </summary>
        public MatrixCommand(int transmitterCommandIndex, int transmitterLineInterface, CzgImos2 userCommand)
        {
            TransmitterCommandIndex = transmitterCommandIndex;
            LineInterface = transmitterLineInterface;
            UserCommand = userCommand;
        }
    }

    [Serializable]
    public class MatrixCommandList : CzgChildObjectList<MatrixCommand>
    {
        public MatrixCommandList(CzgConfig2 owner)
            : base(owner)
        {
        }

        public void Add(MatrixCommand signal)
        {
            base.Add(signal);
        }

        public void AddRange(IList<MatrixCommand> signals)
        {
            signals.ToList().ForEach(s => Add(s));
        }

        public void RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        public void RemoveAll()
        {
            Clear();
        }
    }
}
