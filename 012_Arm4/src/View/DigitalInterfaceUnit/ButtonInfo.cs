/*
 * Bindable text, colour, command and flags for one button or label. Only Content and Color raise
 * change notifications, so the other properties should be set before the object is bound.
 */
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace Arm4.View.DigitalInterfaceUnit
{
    public class ButtonInfo : ViewModelBase
    {
        private string _content;

        public string Content
        {
            get { return _content; }
            set
            {
                _content = value;
                OnPropertyChanged("Content");
            }
        }

        public DelegateCommand Command { get; set; }

        public int LineInterface { get; set; }

        /// <summary>
        /// Plain auto-property: a later change is not announced to bindings, so the owner must set
        /// it before publishing the list.
        /// </summary>
        public bool ButtonVisible { get; set; }

        private SolidColorBrush color;

        public SolidColorBrush Color
        {
            get { return color; }
            set
            {
                color = value;
                OnPropertyChanged("Color");
            }
        }

        public bool ReadOnly { get; set; }
    }
}
