/*
 * Draws a one-month grid of 42 day cells under two header rows: the month title with previous and
 * next arrows, then the weekday names. Each day is filled with the color stored for it and
 * outlined if it is selected. SetColorToDate stores colors in a dictionary keyed by date and marks
 * the year as used. Every assignment to SelectedDate resets the selection to that single day and
 * runs OnSelectedDateChanged. That method raises SelectedUnusedYear the first time a year is
 * reached, calls SetDayColor only when the month changed, and then raises SelectedDateChanged.
 * Clicks on the header arrows change the month, and clicks on the grid pick a day or toggle it
 * with Ctrl.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Календарь одного месяца с цветом у каждого дня (цвет категории дня) и выбором нескольких дней
    /// (щелчок с Ctrl добавляет день к выбору). Переход на год, дни которого ещё не раскрашивались,
    /// сообщается событием SelectedUnusedYear, после чего вызывается SetDayColor для раскраски месяца.
    /// </summary>
    public class MonthCalendarExtension : UserControl
    {
        /// <summary>
        /// Height in pixels of each header row. The title row and the weekday row together take 2 *
        /// HeaderHeight above the grid, and the arrow click zones are HeaderHeight squares.
        /// </summary>
        private const int HeaderHeight = 24;
        /// <summary>
        /// Keys hold only the date part, so the lookups in OnPaint, which use midnight cell dates,
        /// find them whatever time of day was passed in.
        /// </summary>
        private readonly Dictionary<DateTime, Color> _dayColors = new Dictionary<DateTime, Color>();
        /// <summary>
        /// Years for which a color was set or SelectedUnusedYear was already raised. This keeps
        /// that event to one raise per year.
        /// </summary>
        private readonly HashSet<int> _usedYears = new HashSet<int>();
        /// <summary>
        /// Holds SelectedDate plus any days added with Ctrl. Ctrl toggling is limited to the shown
        /// month, so every entry belongs to that month.
        /// </summary>
        private readonly List<DateTime> _selectedDates = new List<DateTime>();
        private DateTime _selectedDate = DateTime.Today;

        /// <summary>
        /// Раскраска дней показанного месяца (вызывается при смене месяца).
        /// </summary>
        public Action SetDayColor;

        public event EventHandler SelectedUnusedYear;

        public event EventHandler SelectedDateChanged;

        public MonthCalendarExtension()
        {
            DoubleBuffered = true;
            // The initial day is also the first member of the multi-selection, so the selection is
            // not empty at start.
            _selectedDates.Add(_selectedDate);
        }

        public DateTime SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                // The time is dropped so the value matches the dictionary keys and the cell dates
                // compared in OnPaint and OnMouseDown.
                DateTime date = value.Date;
                // The comparison uses the old value before it is overwritten. Moving from 31 Jan
                // to 1 Feb counts as a month change and triggers recoloring; moving within a month
                // does not.
                bool monthChanged = date.Year != _selectedDate.Year || date.Month != _selectedDate.Month;
                _selectedDate = date;
                // Any assignment, even of the same date again, discards a Ctrl multi-selection.
                _selectedDates.Clear();
                _selectedDates.Add(date);
                OnSelectedDateChanged(monthChanged);
            }
        }

        /// <summary>
        /// Выбранные дни (по порядку дат).
        /// </summary>
        public List<DateTime> SelectedDates => _selectedDates.OrderBy(d => d).ToList();

        public void SetColorToDate(DateTime date, Color color)
        {
            _dayColors[date.Date] = color;
            _usedYears.Add(date.Year);
            Invalidate();
        }

        private void OnSelectedDateChanged(bool monthChanged)
        {
            // The year is marked used before the event is raised, so a handler that sets colors or
            // changes the date again gets no second notice for that year.
            if (!_usedYears.Contains(_selectedDate.Year))
            {
                _usedYears.Add(_selectedDate.Year);
                SelectedUnusedYear?.Invoke(this, EventArgs.Empty);
            }
            // The order is: year notice first so handlers can prepare that year, then recoloring
            // of the month, then the general change event, and the repaint last.
            if (monthChanged) SetDayColor?.Invoke();
            SelectedDateChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        private DateTime FirstCellDate
        {
            get
            {
                var first = new DateTime(_selectedDate.Year, _selectedDate.Month, 1);
                // Days from the week's first day back to the 1st, using the current culture. If
                // the 1st is a Wednesday (3) and weeks start on Monday (1), shift = (3 - 1 + 7) %
                // 7 = 2, so the grid starts two days earlier. Adding 7 keeps the result
                // non-negative when the 1st precedes the first day in enum order.
                int shift = ((int)first.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7;
                return first.AddDays(-shift);
            }
        }

        private Rectangle CellBounds(int index)
        {
            // Integer division leaves leftover pixels unused at the right and bottom. Six rows of
            // seven cells always fit a month, because the grid starts at most six days before the
            // 1st.
            int w = ClientSize.Width / 7, h = (ClientSize.Height - HeaderHeight * 2) / 6;
            // Indices run left to right and then down, so index 9 is column 2, row 1. OnPaint also
            // passes indices 0-6 for the weekday labels and uses only their X and width.
            return new Rectangle(index % 7 * w, HeaderHeight * 2 + index / 7 * h, w, h);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var format = CultureInfo.CurrentCulture.DateTimeFormat;
            var g = e.Graphics;
            var header = new Rectangle(0, 0, ClientSize.Width, HeaderHeight);
            TextRenderer.DrawText(g, "<", Font, new Rectangle(0, 0, HeaderHeight, HeaderHeight), ForeColor);
            TextRenderer.DrawText(g, ">", Font, new Rectangle(ClientSize.Width - HeaderHeight, 0, HeaderHeight, HeaderHeight), ForeColor);
            TextRenderer.DrawText(g, _selectedDate.ToString("MMMM yyyy", format), Font, header, ForeColor);
            for (int i = 0; i < 7; i++)
            {
                // Rotates the weekday enum so that column 0 is the culture's first day. With
                // Monday first, i = 6 gives (1 + 6) % 7 = 0, which is Sunday.
                var dayOfWeek = (DayOfWeek)(((int)format.FirstDayOfWeek + i) % 7);
                Rectangle cell = CellBounds(i);
                TextRenderer.DrawText(g, format.GetShortestDayName(dayOfWeek), Font,
                    new Rectangle(cell.X, HeaderHeight, cell.Width, HeaderHeight), SystemColors.GrayText);
            }
            DateTime date = FirstCellDate;
            for (int i = 0; i < 42; i++, date = date.AddDays(1))
            {
                Rectangle cell = CellBounds(i);
                Color color;
                if (_dayColors.TryGetValue(date, out color))
                    using (var brush = new SolidBrush(color))
                        g.FillRectangle(brush, cell);
                // Contains compares whole DateTime values. This matches because both sides carry
                // only a date part.
                if (_selectedDates.Contains(date))
                    g.DrawRectangle(SystemPens.Highlight, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
                // Days of the neighboring months that fill the grid are drawn in gray.
                TextRenderer.DrawText(g, date.Day.ToString(CultureInfo.CurrentCulture), Font, cell,
                    date.Month == _selectedDate.Month ? ForeColor : SystemColors.GrayText);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // In the title row only the arrow squares react. Clicks in the weekday row reach the
            // loop below, but no cell contains them, so nothing happens.
            if (e.Y < HeaderHeight)
            {
                // AddMonths clamps the day to the month's length, so 31 March minus one month
                // becomes the last day of February.
                if (e.X < HeaderHeight) SelectedDate = _selectedDate.AddMonths(-1);
                else if (e.X > ClientSize.Width - HeaderHeight) SelectedDate = _selectedDate.AddMonths(1);
                return;
            }
            for (int i = 0; i < 42; i++)
            {
                if (!CellBounds(i).Contains(e.Location)) continue;
                DateTime date = FirstCellDate.AddDays(i);
                // Ctrl toggles only days of the shown month, without raising events; a Ctrl click
                // on a gray day selects it normally and moves the month. Without Ctrl, a left
                // click always selects the single day. Any other button keeps the multi-selection
                // when it lands on a day that is already selected, and otherwise selects that day
                // alone.
                if ((ModifierKeys & Keys.Control) != 0 && date.Month == _selectedDate.Month)
                {
                    if (_selectedDates.Contains(date)) _selectedDates.Remove(date);
                    else _selectedDates.Add(date);
                    Invalidate();
                }
                else if (e.Button == MouseButtons.Left || !_selectedDates.Contains(date))
                    SelectedDate = date;
                return;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Cell sizes depend on ClientSize, so the whole grid must be repainted after a resize.
            Invalidate();
        }
    }
}
