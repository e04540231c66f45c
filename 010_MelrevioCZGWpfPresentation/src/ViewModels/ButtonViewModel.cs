/*
 * Wraps a configuration object (an electronic key or an Imos object) as a bindable button. Each
 * button carries a display name, an Enabled flag and two commands that call back into the owner
 * with the button itself. The base class keeps Enabled in a local field. The key and Imos
 * subclasses read and write Enabled through the wrapped object's UsedByIndicationMeasuring flag
 * instead. They also derive Name from the shared CzgConfig2. EnabledTemp is a separate flag that
 * the measuring tree nodes toggle.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.ElectronicKeys;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class ButtonViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Either delegate may be null, and the matching command then does nothing when executed.
        /// </summary>
        protected ClickCommandDelegate addClickCommandFunc;
        protected ClickCommandDelegate remapClickCommandFunc;
        public ButtonViewModel() { }

        public ButtonViewModel(object source, CzgConfig2 config, ClickCommandDelegate addClickCommand, ClickCommandDelegate remapClickCommand)
        {
            this.Source = source;
            this.Config = config;
            this.addClickCommandFunc = addClickCommand;
            this.remapClickCommandFunc = remapClickCommand;
        }
        public virtual string Name { get; set; }
        protected CzgConfig2 Config { get; set; }
        public object Source { get; set; }
        /// <summary>
        /// Every read builds a new DelegateCommand. It passes this view model to the delegate, so
        /// one handler can serve many buttons and still tell which one was clicked.
        /// </summary>
        public ICommand AddClick { get { return new DelegateCommand(() => { if (addClickCommandFunc != null) { addClickCommandFunc(this); } }); } }
        public ICommand RemapClick { get { return new DelegateCommand(() => { if (remapClickCommandFunc != null) { remapClickCommandFunc(this); } }); } }

        public bool _enabled = false;
        public virtual bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
                OnPropertyChanged("Enabled");
            }
        }

        /// <summary>
        /// Kept apart from Enabled. ButtonTreeNode reads and writes only this flag, so ticking a
        /// tree checkbox does not change Enabled or the wrapped object.
        /// </summary>
        public bool _enabledTemp = false;
        public bool EnabledTemp
        {
            get
            {
                return _enabledTemp;
            }
            set
            {
                _enabledTemp = value;
                OnPropertyChanged("EnabledTemp");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class ECKButtonViewModel : ButtonViewModel
    {
        public ECKButtonViewModel(ElectronicKey electronicKey, CzgConfig2 config, ClickCommandDelegate addClickCommandFunc, ClickCommandDelegate remapClickCommandFunc) : base(electronicKey, config, addClickCommandFunc, remapClickCommandFunc)
        {
            // The null check runs only after the base constructor has already stored the key as
            // Source.
            if (electronicKey == null) { throw new ArgumentException("electronicKey"); }
        }

        public ElectronicKey ECK
        {
            get { return Source as ElectronicKey; }
        }

        /// <summary>
        /// Prefers the operational key name whose position matches the key's position in
        /// ElectronicKeyList. Otherwise it builds an S-number label. It returns an empty string
        /// when the key list is missing, and null when the key is not in the list.
        /// </summary>
        public override string Name
        {
            get
            {
                if (Config?.ElectronicKeysSettings?.ElectronicKeyList == null)
                    return String.Empty;
                int index = Config.ElectronicKeysSettings.ElectronicKeyList.IndexOf(ECK);
                bool shift = false;
                var operationKeys1Names = Config.BlockList?.IndicationBlock?.LzgBlock.OperationalKeysNames;
                if (operationKeys1Names != null && operationKeys1Names.Any() && index >=0 && index < operationKeys1Names.Count)
                    return operationKeys1Names[index].GetValue();
                else
                {
                    // Shift mode is on when the first LCD e-switch block matches, by Id, an entry
                    // in the LZG e-switch list that is marked IsINDBlock.
                    var block = Config.BlockList?.ESwitchKeysBlocksLcd?.FirstOrDefault();                  
                    if (block != null)
                        shift = Config.LZGConfig.ESwitchKeyBlocksList.Any(x => (block.LzgBlock.Id == x.Id) && x.IsINDBlock);
                    // Without shift, keys pair up: index 2 gives "S2" and index 3 gives
                    // "Shift+S2". With shift, each index gets its own number with no prefix, so
                    // index 3 gives "S4".
                    return index >=0 ? $"{(index % 2 == 0 | shift ? "" : "Shift+")}S{(shift ? index : index / 2) + 1}" : null;
                }
            }
        }

        private int Index
        {
            get
            {
                return Config.ElectronicKeysSettings.ElectronicKeyList.IndexOf(ECK) + 1;
            }
        }

        public override bool Enabled
        {
            // Bypasses _enabled entirely and stores the state on the electronic key itself.
            get { return ECK.UsedByIndicationMeasuring; }
            set
            {
                ECK.UsedByIndicationMeasuring = value;
                OnPropertyChanged("Enabled");
            }
        }
    }

    public class ImosButtonViewModel : ButtonViewModel
    {
        public ImosButtonViewModel(CzgImos2 imos, CzgConfig2 config, ClickCommandDelegate addClickCommandFunc, ClickCommandDelegate remapClickCommandFunc) : base(imos, config, addClickCommandFunc, remapClickCommandFunc)
        {
            if (imos == null) { throw new ArgumentException("imos"); }
        }

        public CzgImos2 Imos
        {
            get { return Source as CzgImos2; }
        }

        public override string Name
        {
            get
            {                            
                // Uses a one-based index, so Index 0 with Name "Pump" gives "1: Pump".
                return string.Format("{0}: {1}", Imos.Index + 1, Imos.Name);
            }
        }

        public override bool Enabled
        {
            // Bypasses _enabled and stores the state on the Imos object itself.
            get { return Imos.UsedByIndicationMeasuring; }
            set
            {
                Imos.UsedByIndicationMeasuring = value;
                OnPropertyChanged("Enabled");
            }
        }
    }
}
