/*
 * Abstract base for editable property rows: it holds the host object, the property name and a
 * title, plus display state for a hint, an image, read-only and visibility. When the host
 * implements INotifyPropertyChanged, the constructor relays changes of the named property as
 * PropertyValue and TypeString changes, which the generic subclasses expose. The From factory
 * builds the generic subclass and then applies hint, read-only and image through their setters, so
 * each one raises its notifications.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Syrotec.AltFXtension;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public abstract class PropertyViewModel : INotifyPropertyChanged
	{
        protected PropertyViewModel(object propertyHost, string propertyName, string title)
        {
            PropertyHost = propertyHost;
            PropertyName = propertyName;
            Title = title;
            var npc = propertyHost as INotifyPropertyChanged;
            if (npc != null)
            {
                // The lambda captures this, so the host keeps this view model reachable while it
                // is subscribed; nothing here removes the handler.
                npc.PropertyChanged += (_, e) =>
                {
                    // Only an exact name match is relayed; a host that raises a null or empty name
                    // to mean all properties does not refresh this row.
                    if (e.PropertyName == PropertyName)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("PropertyValue"));
                        PropertyChanged(this, new PropertyChangedEventArgs("TypeString"));
                    }
                };
            }
        }

		public string Title { get; private set; }
        public string PropertyName { get; private set; }
        public object PropertyHost { get; private set; }
        private string _hint;
        private string _image;
        private bool _readOnly;

		public string Image
		{
			get { return _image; }
		    set
		    {
		        _image = value;
				PropertyChanged(this, new PropertyChangedEventArgs("Image"));
			}
		}

		public string Hint
		{
			// Empty and null hints both read as null, so the factory's default hint of "" shows no
			// hint.
			get { return string.IsNullOrEmpty(_hint) ? null : _hint; }
			set
			{
                _hint = value;
				PropertyChanged(this, new PropertyChangedEventArgs("Hint"));
				PropertyChanged(this, new PropertyChangedEventArgs("IsText"));
				PropertyChanged(this, new PropertyChangedEventArgs("Image"));
				PropertyChanged(this, new PropertyChangedEventArgs("IsTextImg"));
				PropertyChanged(this, new PropertyChangedEventArgs("IsImg"));
			}
		}

		public bool IsImg
		{
			get { return Image != null; }
		}

		public bool IsText
		{
			get { return !string.IsNullOrEmpty(_hint); }
		}

		public bool IsTextImg
		{
			// True when either a hint or an image is present; for example, hint "" with image
			// "a.png" gives IsText false, IsImg true and IsTextImg true.
			get { return !string.IsNullOrEmpty(_hint) || Image != null; }
		}

		public bool IsEnabled { get { return !ReadOnly; } }
		public bool ReadOnly { get {return _readOnly;}
		    set {
		        _readOnly = value;
                PropertyChanged(this, new PropertyChangedEventArgs("ReadOnly"));
                PropertyChanged(this, new PropertyChangedEventArgs("IsEnabled"));
            }
		}

		public static PropertyViewModel<TPropertyHost, TPropertyValue> From<TPropertyHost, TPropertyValue>(TPropertyHost propertyHost, Expression<Func<TPropertyHost, TPropertyValue>> propertySelector, string title, bool readOnly = false, string hint = "", string _image = null)
		{
			return new PropertyViewModel<TPropertyHost, TPropertyValue>(propertyHost, StaticReflection.GetMemberName(propertySelector), title) { Hint = hint, ReadOnly = readOnly, Image = _image };
		}

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool _visible = true;
        public bool Visible
        {
            get { return _visible; }
            set
            {
                // Unlike ReadOnly, Visible raises its event only on an actual change.
                if (_visible == value) return;
                _visible = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Visible"));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged = (a, b) => { };
	}
}
