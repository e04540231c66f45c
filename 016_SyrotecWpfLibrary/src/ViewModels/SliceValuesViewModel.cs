/*
 * Pairs a date with an observable list of SliceValueItem rows; the constructor creates the list
 * empty.
 */
using System;
using System.Collections.ObjectModel;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Syrotec.WpfLibrary.ViewModels
{
    public class SliceValuesViewModel
    {
        public DateTime Date { get; set; }

        public ObservableCollection<SliceValueItem> Items { get; set; }

        public SliceValuesViewModel()
        {
            Items = new ObservableCollection<SliceValueItem>();
        }
    }
}
