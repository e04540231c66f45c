/*
 * Holds the state of one device's oscillogram download as public fields, which other code reads
 * and updates, since the class has no methods besides its constructor. The state starts at Start,
 * and the constructor sets only the owning task.
 */
using System.Collections.ObjectModel;
using Melrevio.DcfParser;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using static Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor.Oscillogram;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor;

namespace Melrevio.Gate.OscManager {
    /// <summary>
    /// Класс описывает состояние загрузки осциллограмм 
    /// для одного из устройств, работающих по протоколу МЭК-103
    /// </summary>
    class IEC103GateOscTask {

        public static readonly int MaxAttemptsCount = 3;

        public IEC103OscillLoadOpState State = IEC103OscillLoadOpState.Start;


        public AsduOfAckForDisturbanceDataTransm Ack;
        public AsduOfOrderForDisturbDataTransm Order;
        public AnalogChannel Channel;
        public int AttemptsCount = 0;
        /// <summary>
        /// Starts at -1, a value no real channel count can take, while AttemptsCount and OscIndex
        /// start at 0.
        /// </summary>
        public int ChannelsCount = -1;
        public int OscIndex = 0;
        public ReadOnlyCollection<DisturbanceInfo> OscList;
        public Oscillogram Oscillogram = null;
        public PermanentAsdu Response;
        public BaseTask Task;

        public E1Device Dcf;
        public GIN MskGin;

        public bool[] AnalogMasks;
        public bool[] DiscreteMasks;

        public IEC103GateOscTask(BaseTask task) {
            Task = task;
        }
    }
}
