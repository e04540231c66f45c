/*
 * Base for bindable objects. The event starts with an empty handler, so raising it needs no null
 * check.
 */
using System.ComponentModel;

namespace Melrevio.Comtrade.ViewModels.Base
{
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged = (a, c) => { };
    }
}
