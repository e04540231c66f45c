/*
 * Typed checkbox view model that reads and writes a bool property of the host by reflection,
 * looking the property up by PropertyName on TPropertyHost on every access.
 */
namespace Melrevio.CZGWpfPresentation.ViewModels
{
	public class CheckboxPropertyViewModel<TPropertyHost> : CheckboxPropertyViewModel
    {
		public bool PropertyValue
		{
			get  { return (bool)typeof(TPropertyHost).GetProperty(PropertyName).GetValue(PropertyHost,null); }
            set
            {
                // The setter raises PropertyValue itself, so a bound checkbox refreshes even when
                // the host does not notify.
                typeof(TPropertyHost).GetProperty(PropertyName).SetValue(PropertyHost, value,null);
                NotifyPropertyChanged("PropertyValue");
            }
		}

		public CheckboxPropertyViewModel(TPropertyHost propertyHost, string propertyName, string title) : base(propertyHost, propertyName, title)
		{
		}
		
	}
}
