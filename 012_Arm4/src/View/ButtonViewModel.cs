using System;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Matrix;
using Telerik.Windows.Controls;


namespace Arm4.View
{
    /// <summary>
    /// Base view model for an assignable button: it wraps a source entity and forwards the add and
    /// remap clicks to the delegates supplied by the owner.
    /// </summary>
    public class ButtonViewModel : ViewModelBase
    {
        # region Fields

        protected ClickCommandDelegate addClickCommandFunc;
        protected ClickCommandDelegate remapClickCommandFunc;

        #endregion

        # region Properties

        /// <summary>
        /// Get the name of the button. The derived class should override this property.
        /// </summary>
        public virtual string Name { get; set; }

        protected CzgConfig2 Config { get; set; }

        /// <summary>
        /// Get or set entity, associated with the button model.
        /// </summary>
        public object Source { get; set; }

        public int Index { get; set; }

        public bool _enabled;

        /// <summary>
        /// Get or set whether button is enabled.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                // Notification is raised only on an actual change, so bindings that write back do
                // not loop.
                if (_enabled == value)
                    return;
                _enabled = value;
                OnPropertyChanged("Enabled");
            }
        }

        public bool _enabledTemp;

        /// <summary>
        /// Get or set whether button is enabled.
        /// </summary>
        public bool EnabledTemp
        {
            get { return _enabledTemp; }
            set
            {
                if (_enabledTemp == value)
                    return;
                _enabledTemp = value;
                OnPropertyChanged("EnabledTemp");
            }
        }

        public bool _isSelected;
        /// <summary>
        /// Get whether button is selected. Has one-way binding on the component side.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Unlike Enabled, this notifies even when the value is unchanged.
                _isSelected = value; OnPropertyChanged("IsSelected");
            }
        }

        # endregion


        # region Constructors

        public ButtonViewModel()
        {
        }

        /// <summary>
        /// Create a new instance of <see cref="ButtonViewModel"/>.
        /// </summary>
        /// <param name="source">Source entity.</param>
        /// <param name="config">Configuration in which button is (must be specified, optionally) defined.</param>
        public ButtonViewModel(object source, CzgConfig2 config, ClickCommandDelegate addClickCommand, ClickCommandDelegate remapClickCommand, int index = -1)
        {
            Source = source;
            Config = config;
            addClickCommandFunc = addClickCommand;
            remapClickCommandFunc = remapClickCommand;
            Index = index;
        }
        #endregion

        #region ICommands

        /// <summary>
        /// Get command for adding a new key combination for button.
        /// </summary>
        public System.Windows.Input.ICommand AddClick
        {
            get
            {
                // A new command object is built on each get, so bindings hold no state between
                // reads. Null delegates make the click a no-op.
                return new DelegateCommand(o =>
                {
                    if (addClickCommandFunc != null)
                        addClickCommandFunc(this);
                });
            }
        }
        /// <summary>
        /// Get command for remapping the button.
        /// </summary>
        public System.Windows.Input.ICommand RemapClick
        {
            get
            {
                return new DelegateCommand(o =>
                {
                    if (remapClickCommandFunc != null)
                        remapClickCommandFunc(this);
                });
            }
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// References are dropped so the view model no longer holds the configuration or the
        /// owner's delegates after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Config = null;
            Source = null;
            addClickCommandFunc = null;
            remapClickCommandFunc = null;
        }

        #endregion
    }

    /// <summary>
    /// Represent a button that is a virtual key in Shift+Control+ButtonNumber combination. Valid when
    /// <see cref="CzgConfig2.ElectronicKeysSettings"/> is not null.
    /// </summary>
    /// <seealso cref="ButtonViewModel"/>
    public class ECKButtonViewModel : ButtonViewModel
    {
        # region Properties

        /// <summary>
        /// Get the electronic key for which this model is created.
        /// </summary>
        public ElectronicKey ECK
        {
            get { return Source as ElectronicKey; }
        }

        /// <summary>
        /// Get the name of the button. Localized if got from the indication block.
        /// </summary>
        public override string Name 
        {
            get 
            {
                if (Config == null || Config.ElectronicKeysSettings == null || Config.ElectronicKeysSettings.ElectronicKeyList == null)
                    return null;

                // IndexOf returns -1 when this key is not in the list; every branch below then
                // returns null instead of indexing.
                int key = Config.ElectronicKeysSettings.ElectronicKeyList.IndexOf(ECK);
                // Localized names are used only when the indication block has a name at position
                // key. When that list is null, the null-conditional comparison is false and the
                // generated label is used instead.
                if (Config.BlockList?.IndicationBlock?.LzgBlock.OperationalKeysNames?.Count > key)
                    return key >= 0 ? Config.BlockList.IndicationBlock.LzgBlock.OperationalKeysNames[key].GetValue() : null;
                else
                    return key >= 0 ? (key % 2 == 0 ? "" : "Shift+") + "S" + ((key / 2) + 1).ToString() : null;
            }
        }

        #endregion

        # region Constructors

        /// <summary>
        /// Create a new instance of <see cref="ECKButtonViewModel"/>.
        /// </summary>
        /// <param name="electronicKey">Electronic key for which this model will be created.</param>
        /// <param name="config">Configuration.</param>
        public ECKButtonViewModel(ElectronicKey electronicKey, CzgConfig2 config, ClickCommandDelegate addClickCommandFunc, ClickCommandDelegate remapClickCommandFunc)
            :base(electronicKey, config, addClickCommandFunc, remapClickCommandFunc)
        {
            // The base constructor has already run when this check fires, and the names returned
            // by ECK depend on a non-null source.
            if (electronicKey == null)
                throw new ArgumentException("The electronicKey cannot be null", "electronicKey");
        }
        #endregion

    }

    /// <summary>
    /// Represent a virtual button.
    /// </summary>
    /// <seealso cref="ButtonViewModel"/>
    public class ImosButtonViewModel : ButtonViewModel
    {
        #region Properties

        /// <summary>
        /// Get a imos object for which this view model is created.
        /// </summary>
        public CzgImos2 Imos
        {
            get { return Source as CzgImos2; }
        }

        /// <summary>
        /// Get the name of the button to display in user interface.
        /// </summary>
        /// <remarks>
        /// This property should not be memorized in a local variable, because the indexes of buttons
        /// may be get updated at anytime.
        /// </remarks>
        public override string Name
        {
            // This is read live so that it follows Imos.Index after buttons are renumbered. The
            // index is zero-based and shown from 1, so index 2 named "Trip" gives "3: Trip".
            get { return String.Format("{0}: {1}", Imos.Index + 1, Imos.Name); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Create a new instance of <see cref="ImosButtonViewModel"/>.
        /// </summary>
        /// <param name="imos">Imos object for which this model will be created.</param>
        /// <param name="config">Configuration.</param>
        public ImosButtonViewModel(CzgImos2 imos, CzgConfig2 config, ClickCommandDelegate addClickCommandFunc, ClickCommandDelegate remapClickCommandFunc, int index)
            : base(imos, config, addClickCommandFunc, remapClickCommandFunc, index)
        {
            // This check runs after the base constructor. Without it, Name would fail later on a
            // null Imos.
            if (imos == null)
                throw new ArgumentNullException("imos");
        }
        #endregion
    }
}
