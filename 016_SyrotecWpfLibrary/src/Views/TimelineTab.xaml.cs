/*
 * Code-behind for a timeline view whose DataContext must be a TimelineTabViewModel. It passes
 * period changes, refresh, save and open on to the view model's Owner, and keeps the names list,
 * HLineScroll and the diagram pane scrolling together. Mouse actions and event selection move the
 * view model's Marker and scroll the diagram pane. Row heights follow the view model's
 * LayoutChanged event, which is subscribed on Loaded. Search and filter dialogs rebuild the event
 * list through UpdateEventList.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syrotec.WpfLibrary.Helpers;
using Syrotec.WpfLibrary.ViewModels;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Syrotec.WpfLibrary.Views
{
    /// <summary>
    /// Interaction logic for TimelineTab.xaml
    /// </summary>
    public partial class TimelineTab
    {
        /// <summary>
        /// A direct cast: a DataContext of another type throws, and a null DataContext gives null.
        /// </summary>
        private TimelineTabViewModel ViewModel { get { return (TimelineTabViewModel)DataContext; } }

        public TimelineTab()
        {
            InitializeComponent();
        }

        private void LayoutChanged(object sender, EventArgs eventArgs)
        {
            // The sender must be a boxed byte. A value of 2 hides the table, 1 hides the diagram,
            // and any other value shows both at two stars each; for example, 2 gives RowTable 0
            // and RowDiagram 2*.
            RowTable.Height = (byte)sender == 2 ? new GridLength(0) : new GridLength(2, GridUnitType.Star);
            RowDiagram.Height = (byte)sender == 1 ? new GridLength(0) : new GridLength(2, GridUnitType.Star);
        }

        private void ChangePeriodClick(object sender, RoutedEventArgs e)
        {
            // The button's sender and event args are passed unchanged, so Owner can see which
            // control raised the change.
            ViewModel.Owner.ChangePeriod(sender, e);
        }

        // Прокрутка области диаграмм сигналов
        private void ScrollPane_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // The diagram pane drives the other two viewers: its horizontal offset goes to
            // HLineScroll and its vertical offset goes to the names list.
            double x = ((ScrollViewer)sender).HorizontalOffset;
            double y = ((ScrollViewer)sender).VerticalOffset;
            HLineScroll.ScrollToHorizontalOffset(x);
            ScrollNames.ScrollToVerticalOffset(y);
        }
        // Увеличить масштаб переходных процессов
        private void ButtonPlusClick(object sender, RoutedEventArgs e)
        {
            // The current offset is multiplied by the value ScaleUp returns; for example, offset
            // 300 and a returned 2 scroll to 600.
            ScrollPane.ScrollToHorizontalOffset(ScrollPane.HorizontalOffset * ViewModel.ScaleUp());
        }
        // Уменьшить масштаб переходных процессов
        private void ButtonMinusClick(object sender, RoutedEventArgs e)
        {
            ScrollPane.ScrollToHorizontalOffset(ScrollPane.HorizontalOffset * ViewModel.ScaleDown());
        }
        // Прокрутка области с названиями терминалов
        private void ScrollNamesScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var y = ((ScrollViewer)sender).VerticalOffset;
            // Only vertical scrolling is copied back, because the names list has no horizontal
            // link to the diagram pane.
            ScrollPane.ScrollToVerticalOffset(y);
        }
        // Нажата левая кнопка  мыши на область диаграмм сигналов - маркер на точке
        private void PanelPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var coord = e.GetPosition(((System.Windows.Controls.Panel)sender));
            // The marker is placed at the click's X position in the panel's own coordinates; other
            // buttons do not move it.
            if (e.ChangedButton == MouseButton.Left)
                ViewModel.Marker = coord.X;
        }

        // Мышь движется на область диаграмм сигналов (возможно зажата кнопка мыши) - движение маркера за мышью
        // и прокрутка, если мышь у границы области просмотра
        private void PanelPreviewMouseMove(object sender, MouseEventArgs e)
        {
            Point coord = e.GetPosition(((System.Windows.Controls.Panel)sender));
            // Only the left button drags the marker. Either button can scroll the pane at its
            // edges.
            if (e.LeftButton == MouseButtonState.Pressed)
                ViewModel.Marker = coord.X;
            if (e.LeftButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed)
            {
                // The right edge zone is 50 units wide. With width 800, offset 1000 and X 1770,
                // the threshold is 1750 and the pane scrolls to 1020, which keeps the pointer 50
                // units from the edge.
                if (coord.X > ScrollPane.ActualWidth + ScrollPane.HorizontalOffset - 50)
                {
                    var h = ScrollPane.HorizontalOffset + (coord.X - (ScrollPane.ActualWidth + ScrollPane.HorizontalOffset - 50));
                    ScrollPane.ScrollToHorizontalOffset(h);
                }
                // The left edge zone is 30 units wide. With offset 1000 and X 1010 the pane
                // scrolls to 980, which is X minus 30.
                if (coord.X < ScrollPane.HorizontalOffset + 30)
                {
                    var h = ScrollPane.HorizontalOffset - (ScrollPane.HorizontalOffset + 30 - coord.X);
                    ScrollPane.ScrollToHorizontalOffset(h);
                }
            }
        }

        // В поисковой строке нажат Enter - поиск событий, подходящих для строки поиска
        private void SearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // The search text is lowercased before it is passed on, so UpdateEventList
                // receives lowercase text.
                ViewModel.UpdateEventList(SearchTextBox.Text.ToLower());
            }
        }

        private void RefreshClick(object sender, RoutedEventArgs e)
        {
            // The search box is cleared before the refresh, so the box no longer shows a search
            // term afterwards.
            SearchTextBox.Text = String.Empty;
            ViewModel.Owner.Refresh(sender, e);
        }

        // Клик по кнопке "Терминалы" в контекстном меню - вывод окна фильтра устройств и событий
        private void TerminalsFilterClick(object sender, RoutedEventArgs e)
        {
            var deviceFilter = new DeviceFilterView() { Owner = this.FindVisualParent<Window>(), DataContext = ViewModel };
            // ShowDialog blocks until the filter window closes, so the list is rebuilt with the
            // filter already applied. Passing null rebuilds it with no search text.
            deviceFilter.ShowDialog();
            SearchTextBox.Text = String.Empty;
            ViewModel.UpdateEventList(null);
        }

        // Клик по кнопке "Сигналы" в контекстном меню - вывод окна фильтра сигналов
        private void SignalsFilterClick(object sender, RoutedEventArgs e)
        {
            var signalFilter = new SignalsFilterView() { Owner = this.FindVisualParent<Window>(), DataContext = ViewModel };
            signalFilter.ShowDialog();
            SearchTextBox.Text = String.Empty;
            ViewModel.UpdateEventList(null);
        }

        // Смена выбранной строки в таблице событий - позиционирование области просмотра диаграмм сигналов
        // на событие и выделение сигнала события анимацией
        private void DataGridEvents_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var dataGrid = (DataGrid)sender;
            if (dataGrid.SelectedItem is RegEventViewModel)
            {
                var regEvent = (RegEventViewModel)dataGrid.SelectedItem;
                // First throws if no signal has the event's SignalId, so every event must refer to
                // a listed signal.
                var signal = ViewModel.Signals.First(s => s.Id == regEvent.SignalId);
                // The name row is brought into view and flashed with the "ColorAnimation"
                // storyboard. If no Grid is found, the step is skipped.
                Grid element = ItemsControlNames.ItemContainerGenerator.ContainerFromItem(signal).FindVisualChild<Grid>();
                if (element != null)
                {
                    element.BringIntoView();
                    var animation = (Storyboard)FindResource("ColorAnimation");
                    Storyboard.SetTarget(animation, element);
                    animation.Begin();
                }

                // The matching row in the signal diagrams gets the same flash, without scrolling.
                element = ItemsControlSignals.ItemContainerGenerator.ContainerFromItem(signal).FindVisualChild<Grid>();
                if (element != null)
                {
                    var animation = (Storyboard)FindResource("ColorAnimation");
                    Storyboard.SetTarget(animation, element);
                    animation.Begin();
                }

                // For example, an event 120000 ms after DateStart with Scale 100 gives 120000 ×
                // 1.67e-5 × 100 = 200.4 as the marker position.
                double horOffset = (regEvent.Time - ViewModel.DateStart).TotalMilliseconds * 1.67e-5 * ViewModel.Scale.Value;
                ViewModel.Marker = horOffset;
                // The view tries to centre the marker. When that would need a negative offset, the
                // pane is not scrolled and keeps its current position.
                var xPos = horOffset - ScrollPane.ActualWidth * 0.5;
                if (xPos > 0)
                    ScrollPane.ScrollToHorizontalOffset(xPos);
            }
        }

        private void UCTimeline_Loaded(object sender, RoutedEventArgs e)
        {
            // Row heights react to the view model only from this point on, so layout changes
            // raised before loading are not applied.
            ViewModel.LayoutChanged += LayoutChanged;
        }

        // Клик по кнопке "Установить начало отсчета" в контекстном меню - пересчет времени в относительное время,
        // равное 0 для выбранного события
        private void SetTimeOriginClick(object sender, RoutedEventArgs e)
        {
            var regEvent = DataGridEvents.SelectedItem as RegEventViewModel;
            if (regEvent == null) return;

            var origin = regEvent.Time;
            foreach (var item in ViewModel.Events)
            {
                var dt = item.Time - origin;
                // The "G" format shows days, hours, minutes, seconds and seven fraction digits. An
                // event 1.5 s after the origin becomes "+0:00:00:01.5000000", an earlier one keeps
                // its "-" sign, and the origin event itself gets no sign.
                var str = dt.ToString("G");
                if (str[0] != '-' && item.Time != origin)
                    str = "+" + str;
                item.RelTime = str;
            }

            ViewModel.RelTimeColumnVisible = true;
        }
        // Клик по кнопке "Сбросить начало отсчета" в контекстном меню - возвращение относительного времени в
        // исходное состояние
        private void ResetTimeOriginClick(object sender, RoutedEventArgs e)
        {
            // Only the column is hidden; the RelTime values stay on the events until the next
            // origin is set.
            ViewModel.RelTimeColumnVisible = false;
        }

        private void MenuItemSaveClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Owner.Save(sender, e);
        }

        private void LoadClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Owner.Open(sender, e);
        }
    }
}
