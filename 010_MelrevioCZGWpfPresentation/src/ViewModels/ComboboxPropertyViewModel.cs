/*
 * Combobox view models bind a host property to a list of title and value choices. The non-generic
 * From factory reduces the selector expression to a member name and builds the generic subclass.
 * That subclass reads and writes the host property by reflection on TPropertyHost and keeps the
 * choices as a list in ItemsSource. ComboboxItemModel pairs a display title with a value of the
 * property's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Syrotec.AltFXtension;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class ComboboxPropertyViewModel : PropertyViewModel
    {
        public ComboboxPropertyViewModel(object propertyHost, string propertyName, string title) : base(propertyHost, propertyName, title)
        {
        }

        public static ComboboxPropertyViewModel<TPropertyHost, TPropertyValue> From<TPropertyHost, TPropertyValue>(TPropertyHost propertyHost, Expression<Func<TPropertyHost, TPropertyValue>> propertySelector, string title, IEnumerable<ComboboxItemModel<TPropertyValue>> itemsSource)
        {
            return new ComboboxPropertyViewModel<TPropertyHost, TPropertyValue>(propertyHost, StaticReflection.GetMemberName(propertySelector), title, itemsSource);
        }
    }
    public class ComboboxPropertyViewModel<TPropertyHost, TValue> : ComboboxPropertyViewModel
    {

        public TValue PropertyValue
        {
            // PropertyName must name a public property of TPropertyHost whose value casts to
            // TValue; otherwise GetProperty yields null and the access throws.
            get { return (TValue)typeof(TPropertyHost).GetProperty(PropertyName).GetValue(PropertyHost, null); }
            set
            {
                typeof(TPropertyHost).GetProperty(PropertyName).SetValue(PropertyHost, value, null);
                NotifyPropertyChanged("PropertyValue");
            }
        }

        private IList<ComboboxItemModel<TValue>> _itemsSource;

        public IList<ComboboxItemModel<TValue>> ItemsSource
        {
            get { return _itemsSource; }
            set { _itemsSource = value.Maybe(x => x.ToList());
                NotifyPropertyChanged("ItemsSource");
            }
        }

        public ComboboxPropertyViewModel(TPropertyHost propertyHost, string propertyName, string title, IEnumerable<ComboboxItemModel<TValue>> itemsSource) :
            base(propertyHost, propertyName, title)
        {
            // ToList throws ArgumentNullException for a null itemsSource, so a choice list is
            // required at construction.
            ItemsSource = itemsSource.ToList();
        }



    }

    public class ComboboxItemModel<TValue>
    {
        public string Title { get; set; }
        public TValue Value { get; set; }

        /// <summary>
        /// Leaves Title null and Value at its type's default.
        /// </summary>
        public ComboboxItemModel()
        {
        }

        public ComboboxItemModel(string title, TValue value)
        {
            Title = title;
            Value = value;
        }
    }

}
