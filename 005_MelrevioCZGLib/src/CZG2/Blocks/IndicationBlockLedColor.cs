using static IEC61850.CidEnums;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.LZG2;
using MementoMaster;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Цвет светодиода.
    /// </summary>
    public enum IndicationBlockLedColor
    {
        //ВНИМАНИЕ!! Не менять и не добавлять сюда элементы! - СУиФЗО. В противном случае порушиться файловый формает *.arh
        Green,
        /// <summary>
        /// The .arh file format stores the implicit numbers, with Green as zero, so the order must
        /// stay fixed.
        /// </summary>
        Red,
        Yellow,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        Orange = 3
    }
}
