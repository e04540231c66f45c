/*
 * Holds the matrix commands of one line interface: the MatrixCommand list filled by loading or
 * editing, plus transmitter, IMOS and receiver command lists. The constructor creates all four
 * collections and registers them as child entities of this component, built on the configuration
 * passed in.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    [Serializable]
    public class LineInterfaceMatrixCommands : CzgComponent2
    {
        public int LineInterface;
        public MatrixCommandList UserCommands;
        public int MaxMatrixCommands = 12;

        /// <summary>
        /// The save algorithm writes its elements under this fixed section name.
        /// </summary>
        public override string ComponentName { get { return "DigitalInterfaceUnit_MatrixCommands"; } }

        public List<CzgImos2> TransmitterCommands { get; set; }

        public List<CzgImos2> ImosCommands { get; set; }

        public List<CzgImos2> ReceiverCommands { get; set; }

        public LineInterfaceMatrixCommands(CzgConfig2 config)
            : base(config)
        {
            // ReceiverCommands is created here together with the other command lists.
            this.RegisterChildEntities(UserCommands = new MatrixCommandList(Owner));

            this.RegisterChildEntitiesCollection(TransmitterCommands = new List<CzgImos2>());
            this.RegisterChildEntitiesCollection(ImosCommands = new List<CzgImos2>());
            this.RegisterChildEntitiesCollection(ReceiverCommands = new List<CzgImos2>());
        }

        /// <summary>
        /// При true считаем, что набор команд (TransmitterCommands, ImosCommands, ReceiverCommands) формируются из матрицы
        /// </summary>
        public bool ImosReadOnly { get; set; }
    }
}
