/*
 * Base for the model classes: NotifyPropertyChanged raises PropertyChanged for one property name.
 */
using System.ComponentModel;

namespace AutoUnionOscilCore.ViewModel
{
    public class ObservableObject : INotifyPropertyChanged
    {
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The empty delegate means the event is never null, so the raise call needs no null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
    }
}
