using System;
using System.Collections.ObjectModel;
using System.Linq;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Syrotec.WpfLibrary.ViewModels
{
    /// <summary>
    /// The calendar of the period dialog: ColumnCount week columns of days, Monday first, the last
    /// column holding the current week. GoLeft and GoRight move it by one week; days with events
    /// of the tab are marked, and the days from DateStart to DateEnd are shown selected.
    /// </summary>
    public class SelectPeriodViewModel : ViewModelBase
    {
        public const int ColumnCount = 22;

        private DateTime _firstDay;
        private DateTime[] _eventDates = new DateTime[0];

        public ObservableCollection<DateItem> Dates { get; } = new ObservableCollection<DateItem>();

        public DateTime DateStart { get; set; }

        public DateTime DateEnd { get; set; }

        public SelectPeriodViewModel()
        {
            var today = DateTime.Now.Date;
            DateStart = today;
            DateEnd = today.AddDays(1).AddTicks(-1);
            _firstDay = today.AddDays(-(((int)today.DayOfWeek + 6) % 7) - 7 * (ColumnCount - 1));
            FillDates();
        }

        /// <summary>
        /// Takes the tab's event days and, when the tab already has a period, selects it.
        /// </summary>
        public void UpdateEventDates(TimelineTabViewModel tab)
        {
            _eventDates = tab.EventDates?.Select(d => d.Date).ToArray() ?? new DateTime[0];
            if (tab.DateEnd > tab.DateStart)
            {
                DateStart = tab.DateStart;
                DateEnd = tab.DateEnd;
            }
            FillDates();
        }

        public void GoLeft()
        {
            _firstDay = _firstDay.AddDays(-7);
            FillDates();
        }

        public void GoRight()
        {
            _firstDay = _firstDay.AddDays(7);
            FillDates();
        }

        public void UpdateSelection()
        {
            foreach (var item in Dates)
            {
                item.IsSelected = item.DateTime >= DateStart.Date && item.DateTime <= DateEnd;
                item.Background = item.IsSelected ? DateItem.BrushSelected : item.BackgroundNormal;
                item.NotifyPropertyChanged(nameof(DateItem.IsSelected));
                item.NotifyPropertyChanged(nameof(DateItem.Background));
            }
        }

        private void FillDates()
        {
            Dates.Clear();
            for (int i = 0; i < ColumnCount * 7; i++)
            {
                var day = _firstDay.AddDays(i);
                // Months alternate between the two normal brushes.
                var normal = day.Month % 2 == 0 ? DateItem.Brush1 : DateItem.Brush2;
                Dates.Add(new DateItem
                {
                    DateTime = day,
                    Column = i / 7,
                    HasEvents = _eventDates.Contains(day),
                    BackgroundNormal = normal,
                    Background = normal
                });
            }
            UpdateSelection();
        }
    }
}
