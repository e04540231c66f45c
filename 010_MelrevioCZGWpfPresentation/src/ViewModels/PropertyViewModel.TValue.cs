/*
 * Generic property view model that reads and writes the host's TValue property by reflection and
 * exposes a command for committing a text box. The command pushes the text box's Text binding to
 * its source. It then moves focus to the next element only when that update leaves no validation
 * error.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Melrevio.CZGWpfPresentation.Commands;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
	public class PropertyViewModel<TPropertyHost, TValue> : PropertyViewModel
	{
		public TValue PropertyValue
		{
            get { return (TValue)typeof(TPropertyHost).GetProperty(PropertyName).GetValue(PropertyHost,null); }
            // The setter raises no notification; PropertyValue refreshes only when the base class
            // relays the host's own PropertyChanged.
            set { typeof(TPropertyHost).GetProperty(PropertyName).SetValue(PropertyHost, value,null); }
		}

	    public string TypeString { get { return typeof (TValue).Name; } }

		public PropertyViewModel(TPropertyHost propertyHost, string propertyName, string title) : base(propertyHost, propertyName, title)
        {
        }

        public ICommand CmdName
        {
            get
            {
                // The command is created on first access and reused afterwards.
                return _cmdName ?? (_cmdName = new DelegateCommand<object>(ExecuteMethod));
            }
        }

        private DelegateCommand<object> _cmdName;

        private void ExecuteMethod(object o)
        {
            var tb = (TextBox)o;
            var binding =
                BindingOperations.GetBindingExpression(tb as DependencyObject,
                                                       TextBox.TextProperty);

            if (binding != null)
            {
                binding.UpdateSource();
            }

            if(binding==null||binding.ValidationError==null) 
                tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }
	}
}
