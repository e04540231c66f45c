namespace Arm4.View
{
    using Arm4.Model;

    using Melrevio.CZGLib.CZG2.Matrix;

    /// <summary>
    /// The imos signal view model.
    /// </summary>
    internal class ImosSignalViewModel : ViewModelBase<IEmulatin>, IEmulatinItem
    {
        public void SetImosValue(int index, bool value)
        {
            // Writes into the shared emulation block and not only this row, so the change is sent
            // to the terminal.
            _logicOutMemoryBlockData.WriteBitValue(index, value);
        }

        #region Fields

        /// <summary>
        /// The _imos.
        /// </summary>
        private readonly CzgImos2 _imos;

        /// <summary>
        /// The logic out memory block data.
        /// </summary>
        private readonly EmulationMemoryBlockData _logicOutMemoryBlockData;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ImosSignalViewModel"/> class.
        /// </summary>
        /// <param name="owner">
        /// The owner.
        /// </param>
        /// <param name="imos">
        /// The imos.
        /// </param>
        public ImosSignalViewModel(IEmulatin owner, CzgImos2 imos, EmulationMemoryBlockData logicOutMemoryBlockData)
            : base(owner)
        {
            this._imos = imos;
            _logicOutMemoryBlockData = logicOutMemoryBlockData;
            // Shown numbering starts at 1; the bit position stays the zero-based imos.Index.
            this.Index = imos.Index + 1;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get
            {
                return this._imos.Name;
            }
        }

        /// <summary>
        /// Gets the index.
        /// </summary>
        public int Index { get; }

        /// <summary>
        /// Gets or sets a value indicating whether value.
        /// </summary>
        public bool Value
        {
            get
            {
                // Reads as false whenever test mode is off, whatever the bit holds.
                return this.Owner.TestMode && _logicOutMemoryBlockData.GetBitValue(_imos.Index);
            }

            set
            {
                // Changes made outside test mode are ignored and write nothing.
                if (this.Owner.TestMode)
                {
                    SetImosValue(this._imos.Index, value);
                    this.OnPropertyChanged(nameof(this.Value));
                }
            }
        }
        #endregion

        #region Методы

        /// <summary>
        /// The notify update.
        /// </summary>
        public void NotifyUpdate()
        {
            // Re-raises Value so the grid reads the bit again after the block is refreshed.
            this.OnPropertyChanged(nameof(this.Value));
        }
        #endregion
    }
}
