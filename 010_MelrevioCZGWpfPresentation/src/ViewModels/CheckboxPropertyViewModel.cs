/*
 * Base checkbox view model plus a factory that turns a bool property selector into the member name
 * the typed subclass uses for its reflection lookups.
 */
using System;
using System.Linq.Expressions;
using Syrotec.AltFXtension;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
	public class CheckboxPropertyViewModel : PropertyViewModel
    {
		public CheckboxPropertyViewModel(object	propertyHost, string propertyName, string title) : base(propertyHost, propertyName, title)
		{
		}

		public static CheckboxPropertyViewModel<TPropertyHost> From<TPropertyHost>(TPropertyHost propertyHost, Expression<Func<TPropertyHost, bool>> propertySelector, string title, string hint = "")
		{
			// The hint defaults to an empty string, which PropertyViewModel.Hint reports as null.
			return new CheckboxPropertyViewModel<TPropertyHost>(propertyHost, StaticReflection.GetMemberName(propertySelector), title) { Hint = hint };
		}
	}
}
