/*
 * Minimal INotifyPropertyChanged base; the event starts with an empty handler, so
 * NotifyPropertyChanged can invoke it without a null check.
 */
using System.ComponentModel;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class ItemViewModel : INotifyPropertyChanged
    {
        protected void NotifyPropertyChanged(string propName)
        {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        public event PropertyChangedEventHandler PropertyChanged = (a, b) => { };
    }
}
