namespace Arm4.View
{
    /// <summary>
    /// The combobox item view model. Used when displaying combobox in the settings tree.
    /// </summary>
    /// <typeparam name="TValue">
    /// Value type.
    /// </typeparam>
    public class ComboboxItemModel<TValue>
    {
        /// <summary>
        /// Gets or sets the title text which is viewed in the UI.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public TValue Value { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComboboxItemModel{TValue}"/> class.
        /// </summary>
        public ComboboxItemModel()
        {
        }

        /// <summary>
        /// Creates an item whose title is shown in the combobox and whose value is bound.
        /// </summary>
        public ComboboxItemModel(string title, TValue value)
        {
            this.Title = title;
            this.Value = value;
        }
    }
}
