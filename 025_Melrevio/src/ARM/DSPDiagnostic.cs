/*
 * Polls a terminal's DSP diagnostic memory on a timer and decodes it into per-area time labels,
 * per-sample minimum times and interrupt figures. Assigning the terminal sizes the result arrays
 * from the configured sample count and looks up the three memory blocks. Run then starts a timer
 * whose ticks queue reads of those blocks on the terminal's memory reader, with this object as the
 * subscriber. Handle or HandleError counts each reply, and the third one raises CompleteHandler
 * and sets Done, which lets the next tick start a new cycle. Stop and Dispose end polling by
 * disposing the timer.
 */
using Debug = Melrevio.ARMLib.Debug;
using MemoryMap = Melrevio.ARMLib.MemoryMap;
using Properties = Melrevio.ARMLib.Properties;
using Terminals = Melrevio.ARMLib.Terminals;

namespace Melrevio.ARM
{
	/// <summary>
	/// Analog Processing Diagnostic Tool.
	/// </summary>
    public class DSPDiagnostic : MemoryMap.ISubscriber, System.IDisposable
	{
		/// <summary>
		/// Terminal.
		/// </summary>
        private Terminals.TerminalE3.Terminal m_Terminal;
        /// <summary>
        /// Use getter/setter in current class.
        /// </summary>
        private Terminals.TerminalE3.Terminal Terminal
        {
            get
            {
                return m_Terminal;
            }
            set
            {
                m_Terminal = value;
                if (m_Terminal == null)
                    return;

                // Reassigning a terminal replaces the arrays and discards earlier results; until a
                // terminal is set, CountTimes keeps its default of 24 and the arrays stay null.
                CountTimes = m_Terminal.Config.WorkingFrequency.CountSamples;

                MinTimes = new double[CountTimes];
                TimeLabels = new double[CountAreas, CountTimes];

                // ReadDataMethod skips any of these three fields that is null.
                lzgMemoryBlockTimeLabel = m_Terminal.MemMapManager[(int)StartupMemInitClient.DspTimeLabels];
                lzgMemoryBlockNint = m_Terminal.MemMapManager[(int)StartupMemInitClient.DspNintDiagnostics];
                lzgMemoryBlockMinVal = m_Terminal.MemMapManager[(int)StartupMemInitClient.MinRmsValues];
            }
        }

        #region Constants

        /// <summary>
        /// Count analog processing areas.
        /// </summary>
        private const int CountAreas = 20;
        /// <summary>
        /// Operation count.
        /// </summary>
        private int Count;
        /// <summary>
        /// Client identifier. Timer labels sample processing.
        /// </summary>
        private const int TimeLabelID = 1;
        /// <summary>
        /// Client identifier. Minimum time sample processing.
        /// </summary>
        private const int MinValID = 2;
        /// <summary>
        /// Client identifier. nInterrupts recordings.
        /// </summary>
        private const int NintID = 3;

        #endregion

        private CZGLib.LZG.Memory.LZGMemoryBlock lzgMemoryBlockMinVal;
        private CZGLib.LZG.Memory.LZGMemoryBlock lzgMemoryBlockNint;
        private CZGLib.LZG.Memory.LZGMemoryBlock lzgMemoryBlockTimeLabel;

        /// <summary>
        /// Timer for obtaining memory information.
        /// </summary>
        private System.Threading.Timer m_Timer;

        public event System.EventHandler CompleteHandler = null;

        /// <summary>
        /// Results overwritten in place by Handle: MinTimes per sample and TimeLabels as [area,
        /// sample], each a raw two-byte unsigned value stored as double.
        /// </summary>
        public double[]             MinTimes;
        public NIntStruct           NInt;
        public double[,]            TimeLabels;
        private int                 CountTimes = 24;
        /// <summary>
        /// True while no read cycle is in flight; ReadDataMethod starts a cycle only when it is
        /// true, so timer ticks that come while replies are pending are skipped rather than
        /// overlapping.
        /// </summary>
        private bool                Done = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="terminal">Terminal.</param>
        public DSPDiagnostic(Terminals.TerminalE3.Terminal terminal)
        {
            this.Terminal = terminal;
        }

        /// <summary>
        /// Start diagnostic.
        /// </summary>
        public void Run()
        {
            // Setting Done lets the first tick start a cycle; the timer waits one
            // TerminalMeasuresPeriod before that tick and then repeats at the same period.
            this.Done = true;
            this.m_Timer = new System.Threading.Timer(this.ReadDataMethod, this.m_Terminal, this.m_Terminal.TerminalMeasuresPeriod, this.m_Terminal.TerminalMeasuresPeriod);
        }

        /// <summary>
        /// Run reading data processing from memory.
        /// </summary>
        /// <param name="stateInfo">Client identifier.</param>
        private void ReadDataMethod(object stateInfo)
        {
            if (this.Done)
            {
                this.Done = false;
                // For example, with only the MinVal block null, Count starts at 1 and the two
                // queued replies bring it to 3.
                this.Count = (this.lzgMemoryBlockTimeLabel == null ? 1 : 0) + (this.lzgMemoryBlockMinVal == null ? 1 : 0) + (this.lzgMemoryBlockNint == null ? 1 : 0);
                // Each read covers the whole block, and the client id passed here selects the
                // parsing branch in Handle.
                if (this.lzgMemoryBlockTimeLabel != null)
                    this.Terminal.MemoryReader.Add(new MemoryMap.MemReaderInfo(this.lzgMemoryBlockTimeLabel.Address, this.lzgMemoryBlockTimeLabel.Size, 0, null), this, TimeLabelID);
                if (this.lzgMemoryBlockMinVal != null)
                    this.Terminal.MemoryReader.Add(new MemoryMap.MemReaderInfo(this.lzgMemoryBlockMinVal.Address, this.lzgMemoryBlockMinVal.Size, 0, null), this, MinValID);
                if (this.lzgMemoryBlockNint != null)
                    this.Terminal.MemoryReader.Add(new MemoryMap.MemReaderInfo(this.lzgMemoryBlockNint.Address, this.lzgMemoryBlockNint.Size, 0, null), this, NintID);
            }
        }

        /// <summary>
        /// Stop diagnostic.
        /// </summary>
        public void Stop()
        {
            // Disposing the timer stops further ticks; Done and Count are reset so that a later
            // Run starts a fresh cycle.
            this.Done = true;
            this.Count = 0;
            if(m_Timer != null)
                this.m_Timer.Dispose();
        }

        /// <inheritdoc/>
        public void Handle(System.Collections.Generic.List<byte> data, MemoryMap.MemReaderInfo memreaderinfo, int clientid)
        {
            switch (clientid)
            {
                case TimeLabelID:
                    byte[] b_timer = data.ToArray();
                    // Bytes per area in the new layout: one two-byte value per sample.
                    int lengthCountTimes = this.CountTimes * 2;
                    // Bytes per sample in the old layout: 40, which is one two-byte value for each
                    // of the 20 areas.
                    int old2__oldDataLength = 10 * 2 * 2;


                    bool isInNewFormat = this.Terminal.Config91!=null && this.Terminal.Config91.CzgVersion >= "4.5.0.4";

                    for (int i = 0; i < CountAreas; i++)
                    {
                        for (int j = 0; j < this.CountTimes; j++)
                        {
                            // The first 4 bytes of the reply are skipped; the new layout is
                            // area-major and the old one sample-major. With 24 samples, area 1
                            // sample 2 is at 4 + 1*48 + 2*2 = 56 in the new layout and at 4 + 2*40
                            // + 1*2 = 86 in the old one.
                            int startIndex = 4 + (isInNewFormat ? (i * lengthCountTimes + j * 2) : (j * old2__oldDataLength + i * 2));
                            // A value whose two bytes lie past the end of the reply is left as it
                            // was, keeping the previous cycle's value or zero.
                            if (startIndex + 1 < data.Count)
                                this.TimeLabels[i, j] = System.BitConverter.ToUInt16(b_timer, startIndex);
                        }
                    }
                    this.Count++;
                    break;
                case MinValID:
                    byte[] timeValue = data.ToArray();
                    for (int j = 0; j < this.CountTimes; j++)
                    {
                        // Minimum times use the same 4-byte lead as one two-byte value per sample,
                        // so sample 3 is read from offset 10.
                        int startIndex = 4 + j*2;
                        if (startIndex + 1 < data.Count)
                            this.MinTimes[j] = System.BitConverter.ToUInt16(timeValue, startIndex);
                    }
                    this.Count++;
                    break;
                case NintID:
                    byte[] b_nint = data.ToArray();
                    // Both layouts read two-byte values at offsets 4, 6 and 8; only the middle one
                    // differs, CNTx_Scale in the new layout and PerFreq in the old, so the other
                    // of those two fields keeps whatever it held before.
                    if (this.Terminal.Config91 != null && this.Terminal.Config91.CzgVersion >= "4.5.0.4")
                    {
                        this.NInt.InterruptsTime = System.BitConverter.ToUInt16(b_nint, 4);
                        this.NInt.CNTx_Scale = System.BitConverter.ToUInt16(b_nint, 6);
                        this.NInt.CpuFreq = System.BitConverter.ToUInt16(b_nint, 8);
                    }
                    else
                    {
                        this.NInt.InterruptsTime = System.BitConverter.ToUInt16(b_nint, 4);
                        this.NInt.PerFreq = System.BitConverter.ToUInt16(b_nint, 6);
                        this.NInt.CpuFreq = System.BitConverter.ToUInt16(b_nint, 8);
                    }
                    this.Count++;
                    break;
            }
            // Three replies, one per client, make a full cycle. A block that was never queued
            // is counted in advance by ReadDataMethod.
            if (this.Count == 3)
                this.OnComplete(System.EventArgs.Empty);
        }

        /// <inheritdoc/>
        public void HandleError(System.Collections.Generic.List<byte> data, MemoryMap.MemReaderInfo memreaderinfo, int clientid)
        {
            // A failed read still counts toward the three replies, so it does not stall the cycle,
            // and the arrays keep their previous values for that block; a client id outside the
            // three is logged but not counted.
            Debug.DebugManager.AppendDebugMessageWithLevel(Properties.Resources.DSPDiagnostic_HandleError_TimeError, Debug.DebugLevel.ServiceMessage);
            switch (clientid)
            {
                case TimeLabelID:
                case MinValID:
                case NintID:
                    this.Count++;
                    break;
            }
            if (this.Count == 3)
                this.OnComplete(System.EventArgs.Empty);
        }

        /// <summary>
        /// Complete diagnostic.
        /// </summary>
        /// <param name="e">Arguments.</param>
        private void OnComplete(System.EventArgs e)
        {
            System.EventHandler handler = this.CompleteHandler;
            handler?.Invoke(this, e);
            // Done is set only after the handlers return, so a tick arriving while a handler runs
            // does not start a new cycle.
            this.Done = true;
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            this.Stop();
        }
    }
}
