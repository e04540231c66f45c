/*
 * Represents one menu entry holding a header, an argument object and a callback; running Command
 * passes the stored object to the callback, and does nothing when the callback is null.
 */
using System;
using System.Windows.Input;
using Melrevio.CZGWpfPresentation.Commands;

namespace Melrevio.CZGWpfPresentation.ViewModels.MatrixInGoose
{
    public class MenuItemViewModel
    {
        private Action<object> _commandDelegate;
        public string Header { get; }

        private Object _obj;

        /// <summary>
        /// Each read of this property creates a new DelegateCommand.
        /// </summary>
        public ICommand Command => new DelegateCommand(() =>
        {
            _commandDelegate?.Invoke(_obj);
        });

        public MenuItemViewModel(string header, object obj, Action<object> commandDelegate)
        {
            Header = header;
            _obj = obj;
            _commandDelegate = commandDelegate;
        }
    }
}
