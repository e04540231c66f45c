/*
 * Menu entry that pairs a display header with a value of type T. When its command runs, it passes
 * that value to the callback given at construction. IsChecked raises change notification so the
 * menu can show a check mark.
 */
using System;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Элемент главного меню для выбора, и получения выбранного типа блока ТТ
    /// </summary>
    public class MenuItemViewModel<T> : ViewModelBase
    {
        public string Header { get; }
        public T Obj { get; }
        private readonly Action<T> _commandDelegate;
        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Each read creates a new DelegateCommand, and a null callback makes the command do
        /// nothing.
        /// </summary>
        public ICommand Command => new DelegateCommand(o => _commandDelegate?.Invoke(Obj));

        public MenuItemViewModel(string header, T obj, Action<T> commandDelegate)
        {
            Header = header;
            Obj = obj;
            _commandDelegate = commandDelegate;
        }
    }
}
