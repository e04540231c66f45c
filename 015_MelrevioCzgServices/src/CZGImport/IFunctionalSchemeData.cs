/*
 * Read-only contract over the data collected from all pages of one connection-scheme document.
 * Every member is a getter, so consumers cannot swap the collections, though the IList members
 * still allow element edits; ShkafInputSignals is only enumerable.
 */
using System.Collections.Generic;
using Melrevio.CZGLib;

namespace Melrevio.CzgServices.CZGImport
{
    /// <summary>
    /// данные со всех страниц схемы подключения (одного документа)
    /// </summary>
    public interface IFunctionalSchemeData
    {
        IEnumerable<ShkafInputSignal> ShkafInputSignals { get; }
        OffMatrixData OffMatrixData { get; }
        IList<BlockData> Blocks { get; }
        IList<ChainData> ADC1RealChains { get; }
        IList<ChainData> ADC2RealChains { get; }
        IList<ChainData> CalculatedChains { get; }
        IList<DTData> DTList { get; }
        ClientData ClientData { get; }

        IList<AnalogInputData> AnalogInputs { get; }
        IList<ShkafDigitalOutputData> ShkafDigitalOutputs { get; }
    }
}
