using static IEC61850.CidEnums;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.LZG2;
using MementoMaster;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Server
{
    /// <summary>
    /// Группа команд
    /// </summary>
    public enum Iec104CommandGroup
    {
        /// <summary>
        /// The order is implicit from zero, so adding a group anywhere except the end renumbers the
        /// others.
        /// </summary>
        SingleCommand,
        DoubleCommand,
        SetPointCommand,
        RegulatingStepCommand,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        AnalogGroup,
        BinaryGroup,
        DoubleBinaryGroup,
        StepPositionGroup
    }
}
