/*
 * Drives emulation of Imos matrix signals on the connected terminal. A 16-bit flag word in
 * LogicOutEmulFlag switches emulation on (value 1) or off. Signal bits live in one
 * EmulationMemoryBlockData shared with every ImosSignalViewModel. OnUpdate rebuilds the signals
 * and records in AlreadyRunning whether emulation was already on when the page loaded.
 * ChangeTestMode, OffEmulation and Deactivate write the flag, while Reset, Start and Stop drive
 * the bits. The periodic OnUpdateTimer steps an automatic walk through the signals and, when
 * emulation was found already running, watches for the flag being cleared.
 */
namespace Arm4.View
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using Arm4.Model;

    using Melrevio.CZGLib.CZG2.Matrix;

    using Cfg.Properties;

    using Telerik.Windows.Controls;

    /// <summary>
    /// The imos emulation view model.
    /// </summary>
    internal class ImosEmulationViewModel : TestPageViewModel, IEmulatin
    {
        #region Constants

        /// <summary>
        /// The on test mode.
        /// </summary>
        public const int OnTestMode = 1;

        #endregion

        #region Fields

        /// <summary>
        /// The _current.
        /// </summary>
        private int _wordsCount, _current;

        /// <summary>
        /// The _auto mode.
        /// </summary>
        private bool _autoMode;

        /// <summary>
        /// Created in OnUpdate and handed to each signal view model, so Reset's in-place changes to
        /// its Data are seen by every signal.
        /// </summary>
        public EmulationMemoryBlockData LogicOutMemoryBlockData;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the signals.
        /// </summary>
        public List<ImosSignalViewModel> Signals { get; private set; }

        /// <summary>
        /// Gets a value indicating whether already running.
        /// </summary>
        public bool AlreadyRunning { get; private set; }

        /// <summary>
        /// Gets the test mode msg.
        /// </summary>
        public override string TestModeMsg
        {
            get
            {
                // Three states: off, on and started here, or on when this page found it already on
                // at load.
                return Resources.EmulationModeSpace + (this.TestMode ? this.AlreadyRunning ? Resources.RunningOnAnotherComputer : Resources.ModeIsOn : Resources.ModeIsOff);
            }
        }

        /// <summary>
        /// Gets the test mode btn.
        /// </summary>
        public override string TestModeBtn
        {
            get
            {
                return this.TestMode && !this.AlreadyRunning ? Resources.Disable : Resources.Enable;
            }
        }

        /// <summary>
        /// The start enabled.
        /// </summary>
        public bool StartEnabled
        {
            get
            {
                return this.TestMode && !this._autoMode;
            }
        }

        /// <summary>
        /// The stop enabled.
        /// </summary>
        public bool StopEnabled
        {
            get
            {
                return this.TestMode && this._autoMode;
            }
        }
        #endregion


        public ImosEmulationViewModel()
        {
            this.DeactivateAction = this.Deactivate;
        }

        #region Helpers

        /// <summary>
        /// The on update.
        /// </summary>
        /// <param name="config">
        /// The config.
        /// </param>
        protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
        {
            var t200 = MainViewModel.T200Static;
            // Pairs the LogicOut and LogicOutEmulWrite blocks in one instance that every signal
            // created below shares.
            LogicOutMemoryBlockData = new EmulationMemoryBlockData(t200.MemoryMap.LogicOut, t200.MemoryMap.LogicOutEmulWrite); 
            this.Signals = config.Matrix.ImosList.Select(i => new ImosSignalViewModel(this, i, LogicOutMemoryBlockData)).ToList();
            // Reset writes twice this many bytes, two per word.
            this._wordsCount = WordsCount(this.Signals.Count, 16);
            this.OnPropertyChanged(nameof(this.Signals));

            // SynchData runs before UpdateData, so the signals' change notifications fire after
            // the shared buffer is refreshed.
            this.SynchData();
            this.UpdateData();

            // TestMode here is what UpdateData just read, so emulation already on at load is
            // treated as running elsewhere, and Deactivate will then leave it on.
            this.AlreadyRunning = this.TestMode;
            this.OnPropertyChanged(nameof(this.AlreadyRunning));
            this.OnPropertyChanged(nameof(this.TestModeMsg));
            this.OnPropertyChanged(nameof(this.TestModeBtn));
        }

        /// <summary>
        /// The change test mode.
        /// </summary>
        public void ChangeTestMode()
        {
            var t200 = MainViewModel.T200Static;

            if (!this.TestMode)
            {
                // A failed flag read (null) or a refused CheckTestMode cancels switching on.
                var resultCheckTestMode = RequestCurrentMode();
                if (!CheckTestMode(TerminalModes.TestBlock) || resultCheckTestMode == null)
                {
                    return;
                }
                // The device flag is already 1 although this page held it off, so the page reloads
                // instead of writing the flag.
                if (resultCheckTestMode == true)
                {
                    OnUpdate();
                    return;
                }
            }

            MainViewModel.WriteUserAction(this.TestMode ? Resources.MatrixInputsEmulationDisabled : Resources.MatrixInputEmulationEnabled);
            // Toggles the flag: writes 0 when on, OnTestMode (1) when off.
            t200.Connection.Client.WriteWord(t200.MemoryMap.LogicOutEmulFlag.Address, this.TestMode ? 0 : OnTestMode);
            this._autoMode = false;
            this.UpdateData();
            // Waits the configured CalcMeasurands interval, in milliseconds, before SynchData, so
            // the buffer is refreshed only after the terminal has had that time to apply the new
            // flag.
            Thread.Sleep((int)t200.Config.Soft.CalcMeasurands);
            this.SynchData();
            this.UpdateData();
        }

        /// <summary>
        /// The update data.
        /// </summary>
        protected void UpdateData()
        {
            var resultCheckTestMode = RequestCurrentMode();
            if (resultCheckTestMode == null)
            {
                return;
            }

            this.TestMode = (bool)resultCheckTestMode;

            this.OnPropertyChanged(nameof(this.TestMode));
            this.OnPropertyChanged(nameof(this.TestModeMsg));
            this.OnPropertyChanged(nameof(this.TestModeBtn));
            this.OnPropertyChanged(nameof(this.StartEnabled));
            this.OnPropertyChanged(nameof(this.StopEnabled));

            foreach (ImosSignalViewModel signal in this.Signals)
            {
                signal.NotifyUpdate();
            }
        }

        /// <summary>
        /// The request current mode.
        /// </summary>
        /// <returns>
        /// The <see cref="bool?"/>.
        /// </returns>
        private static bool? RequestCurrentMode()
        {
            var t200 = MainViewModel.T200Static;
            MemoryBlock block = t200.MemoryMap.LogicOutEmulFlag;
            if (!t200.Connection.ReadMemoryIntoBlock(block))
            {
                return null;
            }

            // Only a value of exactly 1 counts as on; any other value is off.
            short val = BitConverter.ToInt16(block.Data, 0);
            bool isTestMode = val == 1;
            return isTestMode;
        }

        private void SynchData()
        {
            LogicOutMemoryBlockData.SynchData();
        }
        #endregion

        public void Deactivate()
        {
            // Switches emulation off only when this page turned it on; emulation found already
            // running is left untouched.
            if (this.TestMode && !this.AlreadyRunning) this.ChangeTestMode();
        }

        public void OffEmulation()
        {
            var t200 = MainViewModel.T200Static;
            // Writes 0 regardless of TestMode or AlreadyRunning, so it also clears emulation this
            // page found already on, then reloads.
            t200.Connection.Client.WriteWord(t200.MemoryMap.LogicOutEmulFlag.Address, 0);
            OnUpdate();
        }

        public void Reset(bool v)
        {
            if (!this.TestMode)
            {
                return;
            }

            // Two bytes per 16-signal word, each set to 0xFF (every bit set) or 0x00.
            byte[] data = new byte[this._wordsCount << 1];
            byte val = (byte)(v ? 0xFF : 0x00);

            for (int i = 0; i < data.Length; i++)
            {
                data[i] = val;
            }
            // The shared buffer gets the same byte, so Value getters match the write without a
            // re-read.
            for (var i=0; i< LogicOutMemoryBlockData.Data.Length; i++) LogicOutMemoryBlockData.Data[i] = val;

            var t200 = MainViewModel.T200Static;
            t200.Connection.WriteMemoryLaddr(t200.MemoryMap.LogicOutEmulWrite.Address, data);

            this.UpdateData();
        }

        public void Start()
        {
            this._autoMode = true;
            this._current = 0;
            // Clears every signal so the walk starts from all off; Reset does nothing unless
            // TestMode is set.
            this.Reset(false);
            this.OnPropertyChanged(nameof(this.StartEnabled));
            this.OnPropertyChanged(nameof(this.StopEnabled));
        }

        public void Stop()
        {
            this._autoMode = false;
            this.OnPropertyChanged(nameof(this.StartEnabled));
            this.OnPropertyChanged(nameof(this.StopEnabled));
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            if (this.TestMode && this._autoMode)
            {
                // Each signal takes two ticks, one to set it and the next to clear it and move on.
                // With 3 signals: on 0, off 0, on 1, off 1, on 2, off 2, then Stop on the seventh
                // tick.
                if (this._current == this.Signals.Count)
                    this.Stop();
                else
                {
                    if (this.Signals[this._current].Value)
                    {
                        this.Signals[this._current].Value = false;
                        this._current++;
                    }
                    else
                    {
                        this.Signals[this._current].Value = true;
                    }
                }
            }

            // Only a page that found emulation already on polls the flag; when it reads 0 the page
            // reloads via OnUpdate, which recomputes AlreadyRunning.
            if (!this.AlreadyRunning)
            {
                return;
            }

            var resultCheckTestMode = RequestCurrentMode();
            if (resultCheckTestMode == null)
            {
                return;
            }

            if (!(bool)resultCheckTestMode)
            {
                this.OnUpdate();
            }
        }
    }
}
