namespace Arm4.View
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The dsp диагностики view model.
    /// </summary>
    internal class DspDiagnosticsViewModel : PageViewModel
    {
        /// <summary>
        /// The areas count.
        /// </summary>
        public int AreasCount;

        /// <summary>
        /// The samples count.
        /// </summary>
        public int SamplesCount;

        #region Fields

        /// <summary>
        /// The _is v 300.
        /// </summary>
        private bool _isV300;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the rows.
        /// </summary>
        public List<DdRow> Rows { get; private set; }

        #endregion

        /// <summary>
        /// The on update.
        /// </summary>
        /// <param name="config">
        /// The config.
        /// </param>
        protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
        {
            // Selects the cell format for every later timer read and also adds a row below, so the
            // row list and the parsing only stay in step while both are set from the same config.
            this._isV300 = config.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.0";

            this.AreasCount = config.LZGConfig.ProgramSectionList.Count;
            this.SamplesCount = config.WorkingFrequency.CountSamples;
            // Area rows get 1-based index labels (the first section shows "1"), while summary rows
            // get an empty index; positions 0..AreasCount-1 are where OnUpdateTimer writes each
            // area's per-sample values.
            this.Rows = config.LZGConfig.ProgramSectionList.Select((s, i) => new DdRow((i + 1).ToString(), s.Name)).ToList();
            if (this._isV300)
            {
                this.Rows.Add(new DdRow(string.Empty, Cfg.Properties.Resources.CurrentTimeRemaining));
            }

            this.Rows.Add(new DdRow(
                string.Empty,
                config.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.1"
                    ? Cfg.Properties.Resources.MinimumRemainingTime
                    : Cfg.Properties.Resources.TheRestOfTime));

            // Last row; the timer fills only its first cell, with the interrupt time.
            this.Rows.Add(new DdRow(string.Empty, Cfg.Properties.Resources.InterruptTime));
        }

        /// <summary>
        /// The on update timer.
        /// </summary>
        /// <param name="connection">
        /// The connection.
        /// </param>
        /// <param name="memoryMap">
        /// The memory map.
        /// </param>
        protected override void OnUpdateTimer(Arm4.Model.TermConnection connection, Arm4.Model.MemoryMap memoryMap)
        {
            if (memoryMap == null)
            {
                return;
            }

            if (!connection.ReadMemoryIntoBlock(memoryMap.InterruptsTime))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.InterruptsTime);
                return;
            }

            // An empty block is reported and the update stops, because the three 16-bit reads
            // below need offsets 0, 2 and 4.
            if (memoryMap.InterruptsTime.Data?.Length == 0)
            {
                ErrorManager.ErrorUpdateTimer($"{nameof(memoryMap)}.{nameof(memoryMap.InterruptsTime)}.{nameof(memoryMap.InterruptsTime.Data)}.Length == 0");
                return;
            }

            ushort interruptElapsedFrq = BitConverter.ToUInt16(memoryMap.InterruptsTime.Data, 0);
            ushort void_S = BitConverter.ToUInt16(memoryMap.InterruptsTime.Data, 2);
            ushort interruptScanFrq = BitConverter.ToUInt16(memoryMap.InterruptsTime.Data, 4);
            // Scale applied to every 2-byte cell on older versions, e.g. void_S 500 and
            // interruptScanFrq 1000 give 0.5, so a raw cell of 20 shows as "10.000".
            double outOfBand = 1.0 * void_S / interruptScanFrq;

            int cellSize = this._isV300 ? 4 : 2;
            int currenRow = 0;

            if (!connection.ReadMemoryIntoBlock(memoryMap.DspExecutingTimes))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.DspExecutingTimes);
                return;
            }

            byte[] data = memoryMap.DspExecutingTimes.Data;

            for (int i = 0; i < this.AreasCount; i++)
            {
                int start = i * this.SamplesCount;
                string[] values = new string[this.SamplesCount];
                for (int j = 0; j < this.SamplesCount; j++)
                {
                    int startOffset = this._isV300
                                          ? ((j * this.AreasCount) + i) * cellSize
                                          : (start + j) * cellSize;
                    // Stops this area at the first cell past the end of the block; entries not
                    // reached stay null in the row.
                    if (startOffset + 1 >= data?.Length)
                    {
                        break;
                    }

                    if (this._isV300)
                    {
                        values[j] = BitConverter.ToInt32(data, startOffset).ToString();
                    }
                    else
                    {
                        ushort val = BitConverter.ToUInt16(data, startOffset);
                        values[j] = $"{val * outOfBand:F3}";
                    }
                }

                // currenRow advances in the same order the rows were added in OnUpdate, so each
                // block lands on its own row.
                this.Rows[currenRow++].SetValues(values);
            }

            if (this._isV300)
            {
                string[] values = new string[this.SamplesCount];
                for (int j = 0; j < this.SamplesCount; j++)
                {
                    int sum = 0;
                    for (int i = 0; i < this.AreasCount; i++)
                    {
                        // Re-reads the strings just stored in the area rows; Convert.ToInt32 turns
                        // a null entry into 0.
                        sum += Convert.ToInt32(this.Rows[i].Values[j]);
                    }

                    // E.g. area values 300 and 450 for one sample give 250.
                    values[j] = (1000 - sum).ToString();
                }

                this.Rows[currenRow++].SetValues(values);
            }

            var report = memoryMap.DspIdleTime;
            // Without an idle block, or if its read fails, the idle and interrupt rows keep their
            // previous values.
            if (report == null)
            {
                return;
            }

            if (!connection.ReadMemoryIntoBlock(report))
            {
                return;
            }

            {
                // Idle
                string[] values = new string[this.SamplesCount];
                for (int i = 0; i < this.SamplesCount; i++)
                {
                    if (this._isV300)
                    {
                        // 4-byte cells at i*4, one per sample, shown as raw integers.
                        values[i] = BitConverter.ToInt32(memoryMap.DspIdleTime.Data, i << 2).ToString();
                    }
                    else
                    {
                        // 2-byte cells at i*2, scaled by outOfBand like the area cells.
                        int startOffset = i << 1;

                        if (startOffset >= report.Data.Length)
                        {
                            break;
                        }

                        ushort val = BitConverter.ToUInt16(report.Data, startOffset);
                        values[i] = $"{val * outOfBand:F3}";
                    }
                }

                this.Rows[currenRow++].SetValues(values);
            }

            {
                // Interrupt Time
                string[] values = new string[this.SamplesCount];
                // Only the first cell is filled and the rest of the row stays null; e.g. 250 /
                // 1000 shows as "0.250".
                double interruptTime = 1.0 * interruptElapsedFrq / interruptScanFrq;
                values[0] = $"{interruptTime:F3}";
                this.Rows[currenRow++].SetValues(values);
            }
        }
    }

    /// <summary>
    /// The dd row.
    /// </summary>
    internal class DdRow : Telerik.Windows.Controls.ViewModelBase
    {
        #region Public Properties

        /// <summary>
        /// Gets the index.
        /// </summary>
        public string Index { get; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets the values.
        /// </summary>
        public string[] Values { get; private set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The set values.
        /// </summary>
        /// <param name="values">
        /// The values.
        /// </param>
        public void SetValues(string[] values)
        {
            // Replaces the whole array and raises the change notification so bound cells re-read
            // Values; changing entries in place would raise nothing.
            this.Values = values;
            this.OnPropertyChanged(nameof(this.Values));
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DdRow"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="title">The title.</param>
        public DdRow(string index, string title)
        {
            this.Index = index;
            this.Title = title;
        }
    }
}
