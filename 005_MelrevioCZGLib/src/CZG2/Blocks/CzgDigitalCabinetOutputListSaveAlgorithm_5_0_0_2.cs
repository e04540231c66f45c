using Melrevio.CZGLib.ETAL;
using NLog;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.OutputList;
using Melrevio.CZGLib.CZG2.OutputList;
using Melrevio.CZGLib.LZG.OutputList;
using Melrevio.CZGLib.CZG2.Functions;
using Melrevio.CZGLib.CZG2.Functions.AnalogFuncztions;
using Melrevio.CZGLib.CZG.Functions;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Functions.Mapping.Protection;
using Melrevio.CZGLib.CZG2.Functions.Mapping.Measure;
using Melrevio.CZGLib.CZG2.Functions.Mapping.ControlLogic;
using Melrevio.CZGLib.CZG2.Functions.Mapping.InformationSignalization;
using Melrevio.CZGLib.CZG2.Functions.Mapping.Diagnostics;
using Melrevio.CZGLib.CZG2.Functions.Mapping.Metering;
using Melrevio.CZGLib.CZG2.Functions.Mapping.DiscreteInputsProcessing;
using Melrevio.CZGLib.CZG2.Functions.Mapping.Synchrophasor;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgDigitalCabinetOutputListSaveAlgorithm_5_0_0_2 : CzgDigitalCabinetOutputListSaveAlgorithm_4_5_0_9
    {
    }
}
