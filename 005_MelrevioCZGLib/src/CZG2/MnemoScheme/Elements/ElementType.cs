using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.LZG2;
using MementoMaster;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Тип мнемосхемы
    /// </summary>
    public enum ElementType
    {
        /// <summary>
        /// Explicit values; Common is zero and is the default.
        /// </summary>
        Common=0,//ОбщийВид - находится в Блоке управления
        Dialog=1 // ОкноДиалога - используется алгоритмами защит и входит в подгруппу "Математические функции" Группы алгоритмов
    }
}
