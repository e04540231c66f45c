namespace Melrevio.MnemoArt.ViewModels
{
    using System.Linq.Expressions;
    using System.Windows.Input;

    using Syrotec.AltFXtension;

    using Melrevio.CZGLib.CZG2.Measurings;
    using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
    using Melrevio.CZGWpfPresentation.Commands;

    /// <summary>
    /// The user dynamic element state signal item model.
    /// </summary>
	public class UserDynamicElementStateSignalItemModel
	{
        /// <summary>
        /// The owner.
        /// </summary>
        private readonly ElementPropertiesViewModel _owner;

        /// <summary>
        /// The remove signal command.
        /// </summary>
        private ICommand _removeSignalCommand;

		/// <summary>
		/// Gets or sets the index.
		/// </summary>
	    public int Index { get; set; }

		/// <summary>
		/// Gets or sets the state.
		/// </summary>
	    public UserDynamicElementState State { get; set; }

        /// <summary>
        /// Gets or sets the element.
        /// </summary>
        public UserDynamicElement Element { get; set; }

        /// <summary>
        /// Gets the number vm.
        /// </summary>
        public string NumberVm
        {
            get
            {
                // Index is zero-based, while the label shown to the user is one-based, so Index 0
                // displays as "1:".
                return string.Format("{0}:", this.Index + 1);
            }
        }

        /// <summary>
        /// Gets or sets the signal value vm.
        /// </summary>
        public bool SignalValueVm
        {
            get
            {
                // With no State selected this reads false. Index must be within Element.Signals or
                // the indexer throws.
                return this.State.Maybe(x => x.ActivarionCondition.GetValueOfSignal(this.Element.Signals[this.Index]), false);
            }

            set
            {
                // Does nothing when State is null. The value is stored in the state's activation
                // condition against the signal at Index.
                this.State.IfNotNull(x => x.ActivarionCondition.SetValueOfSignal(this.Element.Signals[this.Index], value));
            }
        }

        /// <summary>
        /// Gets or sets the signal vm.
        /// </summary>
        public CalculatedMeasuring SignalVm
        {
            get
            {
                // Returns null when Element is null. Otherwise this is the source of the signal at
                // Index.
                return this.Element.Maybe(x => x.Signals[this.Index].Source, default(CalculatedMeasuring));
            }

            set
            {
                // Maybe is used only for its null check; the assignment's result is thrown away.
                this.Element.Maybe(x => x.Signals[this.Index].Source = value, default(CalculatedMeasuring));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserDynamicElementStateSignalItemModel"/> class.
        /// </summary>
        /// <param name="owner">
        /// The owner.
        /// </param>
        public UserDynamicElementStateSignalItemModel(ElementPropertiesViewModel owner)
		{
            this._owner = owner;
        }

        /// <summary>
        /// Gets the remove signal command.
        /// </summary>
        public ICommand RemoveSignalCommand
        {
            get
            {
                // Created once and cached. Removal is allowed only while the element has more than
                // one signal, so at least one signal always remains.
                return this._removeSignalCommand
                       ?? (this._removeSignalCommand =
                           new DelegateCommand(
                               () => this._owner.RemoveUserDynamicElementCurrentStateSignal(this.Index),
                               () => this.Element.Maybe(x => x.Signals.Count > 1, false)));
            }
        }
	}
}
