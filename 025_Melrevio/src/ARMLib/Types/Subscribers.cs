using System.Collections.Generic;

namespace Melrevio.ARMLib.MemoryMap
{
    /// <summary>
    /// Receives the answers to a memory read that TermMemReader runs for it (MemReaderInfo.Subscribers).
    /// </summary>
    public interface ISubscriber
    {
        void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid);
        void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid);
    }

    /// <summary>
    /// Receives the result of a memory write that TermMemWriter runs for it.
    /// </summary>
    public interface ISubscriberWrite
    {
        void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid);
        void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid);
    }

    /// <summary>
    /// Receives the measures that AnMeasuresManager has read and converted, by MeasureType.
    /// </summary>
    public interface IAnMeasuresSubscriber
    {
        void HandleMeasures(List<AnalogueData> analoguedata);
        void HandleCalcMeasures(List<double> calcMeasures);
        void HandleAnalogueInputs(List<AnalogueInputData> analogueInputs);
        void HandleProtectMeasures(List<AnalogueInputData> protectMeasures);
    }

    /// <summary>
    /// Receives the measures of a series-100 terminal from AnMeasuresManagerSerie100.
    /// </summary>
    public interface IAnMeasuresSeries100Subscriber
    {
        void HandleMeasures(List<AnalogueDataSerie100> analoguedata);
    }
}
