/*
 * Same minimal change-notification base: the empty initial handler means raising PropertyChanged
 * never meets a null delegate.
 */
using System.ComponentModel;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class ObservableObject : INotifyPropertyChanged
    {
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged = (a, b) => { };
    }
}
