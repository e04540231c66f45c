using Melrevio.CZGLib.ETAL;
using NLog;
using Melrevio.CZGLib.CZG2.OutputList;
using Melrevio.CZGLib.CZG.OutputList;
using Melrevio.CZGLib.LZG.OutputList;
using Melrevio.CZGLib.CZG2.Functions.AnalogFuncztions;
using Melrevio.CZGLib.CZG2.Functions;
using Melrevio.CZGLib.CZG2.Functions.Mapping;
using Melrevio.CZGLib.CZG.Functions;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Functions.Mapping.Protection;
using Melrevio.CZGLib.CZG2.Functions.Mapping.Measure;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgCabinetDigitalOutputListLoadAlgorithm_5_0_0_2 : CzgCabinetDigitalOutputListLoadAlgorithm_4_5_0_9
    {
    }
}
