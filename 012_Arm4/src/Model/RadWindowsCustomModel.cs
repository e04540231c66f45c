/*
 * Holds the bindable state of a custom Telerik dialog: header, text, image, input values, owner
 * window and the OK handler, all set by the caller. Every setter raises PropertyChanged under the
 * property's own name so bound controls refresh. Typing input can decide whether OK is enabled,
 * but only once LockButtonOk is true.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace Arm4.Model
{
    public class RadWindowsCustomModel : ViewModelBase
    {
        public object ContentUiElement { get; set; } = null;
        private string _inputString;
        public string InputString
        {
            get { return _inputString; }
            set
            {
                _inputString = value;
                // LockButtonOk is a plain field that defaults to false, so unless a caller sets it
                // this setter leaves OK alone. When it is set, blank or whitespace input disables
                // OK and any other text enables it.
                if (LockButtonOk)
                    ButtonEnableOk = !string.IsNullOrWhiteSpace(value);
                OnPropertyChanged("InputString");
            }
        }

        private object _inputObject;
        public object InputObject
        {
            get { return _inputObject; }
            set
            {
                _inputObject = value;
                OnPropertyChanged("InputObject");
            }
        }

        private int _inputInt;
        public int InputInt
        {
            get { return _inputInt; }
            set
            {
                _inputInt = value;
                OnPropertyChanged("InputInt");
            }
        }
        /// <summary>
        /// Backs ButtonEnableOk and starts true, so OK is enabled until input text or a caller
        /// turns it off.
        /// </summary>
        private bool _lockButtonOk = true;
        public bool LockButtonOk;
        public bool ButtonEnableOk
        {
            get { return _lockButtonOk; }
            set
            {
                _lockButtonOk = value;
                OnPropertyChanged("ButtonEnableOk");
            }

        }
        private string _header;
        public string Header
        {
            get { return _header; }
            set
            {
                _header = value;
                OnPropertyChanged("Header");
            }
        }
        private string _textContent;
        public string TextContent
        {
            get { return _textContent; }
            set
            {
                _textContent = value;
                OnPropertyChanged("TextContent");
            }
        }

        private string _imageContent;
        public string ImageContent
        {
            get { return $"pack://application:,,,/{Utility.AppName};component/Images/" + _imageContent; }
            set
            {
                _imageContent = value;
                OnPropertyChanged("ImageContent");
            }
        }

        private Window _owner;
        public Window Owner
        {
            get { return _owner; }
            set
            {
                _owner = value;
                OnPropertyChanged("Owner");
            }
        }

        private System.EventHandler _buttonOkEvent; 
        public System.EventHandler ButtonOkEvent
        {
            get { return _buttonOkEvent; }
            set
            {
                _buttonOkEvent = value;
                OnPropertyChanged("ButtonOkEvent");
            }
        }
    }
}
