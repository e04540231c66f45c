/*
 * Code-behind for the logic scheme view. It handles zooming, panning and zoom-to-rectangle inside
 * the ScrollLogic scroll viewer and keeps the LogicViewModel told about the visible area. In hand
 * mode a left drag pans the scheme, and the pan ends on a mouse-up caught at control level.
 * Otherwise a right drag draws a selection box, and releasing the button zooms to fit that box.
 * Each zoom first computes the ratio of new scale to old scale, then lets the view model change
 * its scale, then scrolls so the chosen point ends up in the middle of the viewport.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Gma.System.MouseKeyHook;
using Point = System.Windows.Point;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for LogicView.xaml
    /// </summary>
    public partial class LogicView : UserControl
    {
        /// <summary>
        /// Press position in TheGrid coordinates. It is the fixed anchor for both pan deltas and
        /// the selection box corner.
        /// </summary>
        private Point _gridMouseDownPos;

        /// <summary>
        /// Created when a pan starts and disposed when that pan's mouse-up arrives.
        /// </summary>
        private IKeyboardMouseEvents _mGlobalHook;

        private LogicViewModel ViewModel => (LogicViewModel)DataContext;

        /// <summary>
        /// Set by a left press in hand mode. Grid_MouseMove pans only while this is true.
        /// </summary>
        private bool _gridMouseDownLeftFlag = false;

        /// <summary>
        /// Set by a right press outside hand mode. It gates resizing the selection box and the zoom
        /// on release.
        /// </summary>
        private bool _gridMouseDownRightFlag = false;

        private bool _cursorHandMode;
        /// <summary>
        /// The setter applies the matching cursor at once, so toggling the mode mid-session updates
        /// the grid.
        /// </summary>
        public bool CursorHandMode
        {
            get => _cursorHandMode;
            set
            {
                _cursorHandMode = value;
                UpdateCursorMode();
            }
        }

        public LogicView()
        {
            InitializeComponent();
        }

        public void ChangedCursorHandMode(bool val)
        {
            CursorHandMode = val;
        }

        /// <summary>
        /// Pushes the viewport to the view model once layout sizes are real, and applies the
        /// initial cursor.
        /// </summary>
        private void LogicView_OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateWindow();
            UpdateCursorMode();
        }

        private void UpdateCursorMode()
        {
            TheGrid.Cursor = CursorHandMode ? GrabbingCursor.Grab : Cursors.Arrow;
        }

        /// <summary>
        /// With Ctrl held, each wheel event zooms one step about the viewport centre, and only the
        /// sign of Delta counts. With Shift held, Delta is subtracted from the horizontal offset: a
        /// Delta of +120 at offset 500 scrolls to 380. The event is marked handled only in those
        /// two cases, so a plain wheel still reaches the scroll viewer for vertical scrolling.
        /// </summary>
        private void UserControl_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) > 0)
                ScaleRelativeCenterScreen(e.Delta > 0);
            else if ((Keyboard.Modifiers & ModifierKeys.Shift) > 0)
                ScrollLogic.ScrollToHorizontalOffset(ScrollLogic.HorizontalOffset - e.Delta);
            e.Handled = ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) > 0);
        }

        private void UIElement_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The cast throws unless the sender's DataContext is a UserElementViewModel. The
            // scheme is the slow one for a slow-logic view; otherwise it is the flex or hard
            // scheme, chosen by the element's IsFlex flag.
            var viewModel = (UserElementViewModel) ((FrameworkElement)sender).DataContext;
            var logicViewModel = ViewModel.IsSlowLogic 
                ? new LogicViewModel(MainViewModel.T200Static.SlowLogicScheme, viewModel.Element)
                : new LogicViewModel(viewModel.Element.IsFlex 
                ? MainViewModel.T200Static.FlexLogicScheme
                : MainViewModel.T200Static.HardLogicScheme, viewModel.Element);

            var vm = new LogicPageViewModel(logicViewModel);
            if (Application.Current.MainWindow != null)
            {
                // The window is sized to the content plus a 30 by 50 margin, capped at the main
                // window size minus 100. For example, content 1200 wide in a main window 1000 wide
                // gives a width of 900.
                var window = new UserElementWindow
                    {
                        Title = viewModel.Element.Name,
                        Width = Math.Min(logicViewModel.Width + 30, Application.Current.MainWindow.ActualWidth - 100),
                        Height = Math.Min(logicViewModel.Height + 50, Application.Current.MainWindow.ActualHeight - 100),
                        Owner = Application.Current.MainWindow,
                        DataContext = vm
                    };
                // Exposes the nested logic to the view model while the dialog is shown. It is
                // reset below once ShowDialog returns, and also when there is no main window.
                ViewModel.UserElementWindowLogic = logicViewModel;
                DialogService.ShowDialog(window);
            }

            ViewModel.UserElementWindowLogic = null;
        }
        
        private void ScrollLogic_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // ScrollChanged can fire before the control has loaded or while DataContext is unset.
            if (!IsLoaded || ViewModel == null)
                return;

            UpdateWindow();
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Recorded for every button, before the mode is checked.
            _gridMouseDownPos = e.GetPosition(TheGrid);

            if (CursorHandMode)
            {
                if (e.ChangedButton == MouseButton.Left)
                {
                    _gridMouseDownLeftFlag = true;
                    TheGrid.Cursor = GrabbingCursor.Grabbing;

                    // Mouse-up is also handled on this control, and the grid captures the mouse,
                    // so a release is caught after the pointer leaves the grid, ending the pan.
                    _mGlobalHook = Hook.GlobalEvents();
                    Mouse.AddMouseUpHandler(this, MGlobalHookOnMouseUp);
                    // Capture keeps move events coming to the grid while the pointer is outside
                    // it.
                    TheGrid.CaptureMouse();
                }
            }
            else
            {
                if (e.ChangedButton == MouseButton.Right)
                {
                    _gridMouseDownRightFlag = true;
                    TheGrid.CaptureMouse();
                    // The box starts with zero size at the press point; Grid_MouseMove then grows
                    // it.
                    Canvas.SetLeft(selectionBox, _gridMouseDownPos.X);
                    Canvas.SetTop(selectionBox, _gridMouseDownPos.Y);
                    selectionBox.Width = 0;
                    selectionBox.Height = 0;
                    selectionBox.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Ends the pan on any button release. It removes itself so handlers do not pile up across
        /// pans, restores the idle cursor, releases capture and disposes the hook created at press
        /// time.
        /// </summary>
        private void MGlobalHookOnMouseUp(object sender, MouseButtonEventArgs e)
        {
            _gridMouseDownLeftFlag = false;
            UpdateCursorMode();

            Mouse.RemoveMouseUpHandler(this, MGlobalHookOnMouseUp);
            TheGrid.ReleaseMouseCapture();
            _mGlobalHook.Dispose();
        }

        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!CursorHandMode)
            {
                if (e.ChangedButton == MouseButton.Right && _gridMouseDownRightFlag)
                {
                    var pos = e.GetPosition(TheGrid);
                    TheGrid.ReleaseMouseCapture();

                    // The box centre is read before the box is hidden; it is the point that will
                    // be centred after zooming.
                    var centerX = Canvas.GetLeft(selectionBox) + selectionBox.Width / 2;
                    var centerY = Canvas.GetTop(selectionBox) + selectionBox.Height / 2;

                    selectionBox.Visibility = Visibility.Hidden;

                    // A drag under 2 pixels on both axes counts as a click. Capture is already
                    // released and the box hidden, but no zoom happens.
                    if (Math.Abs(_gridMouseDownPos.X - pos.X) < 2 && Math.Abs(_gridMouseDownPos.Y - pos.Y) < 2)
                        return;

                    _gridMouseDownLeftFlag = false;
                    var screenWidth = MainGrid.ActualWidth;
                    var screenHeight = MainGrid.ActualHeight;

                    var originScale = ViewModel.Scale;
                    // The box size is divided by the current scale, giving the size the view model
                    // treats as unscaled content.
                    ViewModel.ScaleOptimizedRectangle(selectionBox.Width / ViewModel.Scale, selectionBox.Height / ViewModel.Scale, screenWidth, screenHeight);
                    // newK is the ratio of new scale to old scale. For example, a box centre x of
                    // 400, a scale going from 1 to 2 and a width of 800 give an offset of 400 × 2
                    // − 400 = 400.
                    var newK = ViewModel.Scale / originScale;

                    ScrollLogic.ScrollToHorizontalOffset(centerX * newK - screenWidth / 2);
                    ScrollLogic.ScrollToVerticalOffset(centerY * newK - screenHeight / 2);
                }
            }
        }

        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            var pos = e.GetPosition(TheGrid);
            if (CursorHandMode)
            {
                if (!_gridMouseDownLeftFlag) return;

                // Both branches compute offset − (pos − press), so the content follows the
                // pointer. A press at x = 100 with the pointer now at x = 130 lowers the offset by
                // 30.
                if (_gridMouseDownPos.X < pos.X)
                {
                    ScrollLogic.ScrollToHorizontalOffset(ScrollLogic.HorizontalOffset - (pos.X - _gridMouseDownPos.X));
                }
                else
                {
                    ScrollLogic.ScrollToHorizontalOffset(ScrollLogic.HorizontalOffset + (_gridMouseDownPos.X - pos.X));
                }

                if (_gridMouseDownPos.Y < pos.Y)
                {
                    ScrollLogic.ScrollToVerticalOffset(ScrollLogic.VerticalOffset - (pos.Y - _gridMouseDownPos.Y));
                }
                else
                {
                    ScrollLogic.ScrollToVerticalOffset(ScrollLogic.VerticalOffset + (_gridMouseDownPos.Y - pos.Y));
                }
            }
            else
            {
                if (!_gridMouseDownRightFlag) return;

                // Each axis is normalised so the box's left or top is the smaller coordinate and
                // its size is non-negative, since WPF rejects negative Width and Height.
                if (_gridMouseDownPos.X < pos.X)
                {
                    Canvas.SetLeft(selectionBox, _gridMouseDownPos.X);
                    selectionBox.Width = pos.X - _gridMouseDownPos.X;
                }
                else
                {
                    Canvas.SetLeft(selectionBox, pos.X);
                    selectionBox.Width = _gridMouseDownPos.X - pos.X;
                }

                if (_gridMouseDownPos.Y < pos.Y)
                {
                    Canvas.SetTop(selectionBox, _gridMouseDownPos.Y);
                    selectionBox.Height = pos.Y - _gridMouseDownPos.Y;
                }
                else
                {
                    Canvas.SetTop(selectionBox, pos.Y);
                    selectionBox.Height = _gridMouseDownPos.Y - pos.Y;
                }
            }
        }

        public void ScaleRelativeCenterScreen(bool isUp)
        {
            // The viewport centre in content coordinates is the scroll offset plus half the
            // viewport size.
            var screenCenterX = ScrollLogic.ContentHorizontalOffset + ScrollLogic.ActualWidth / 2;
            var screenCenterY = ScrollLogic.ContentVerticalOffset + ScrollLogic.ActualHeight / 2;
            ScaleRelativePoint(screenCenterX, screenCenterY, isUp);
        }

        public void ScaleRelativePoint(double x, double y, bool isUp)
        {
            // Zooming in needs a next scale step and zooming out needs a previous one; otherwise
            // nothing changes.
            if (ViewModel != null && (ViewModel.AnyNext() || !isUp) && (ViewModel.AnyPrevios() || isUp))
            {
                var screenWidth = ScrollLogic.ActualWidth;
                var screenHeight = ScrollLogic.ActualHeight;

                // k must be taken before ScaleUpDown changes Scale. With the centre at 600, a
                // scale going from 1 to 1.5 and a width of 800, the new offset is 900 − 400 = 500.
                var k = isUp ? ViewModel.NextScale() / ViewModel.Scale : ViewModel.PreviousScale() / ViewModel.Scale;

                ViewModel.ScaleUpDown(isUp ? 1 : -1);

                ScrollLogic.ScrollToHorizontalOffset(x * k - screenWidth / 2);
                ScrollLogic.ScrollToVerticalOffset(y * k - screenHeight / 2);
            }
        }

        public void ScaleToOriginal()
        {
            // When the scale is already original, nothing happens.
            if (ViewModel.IsScaleOriginal)
                return;

            var screenCenterX = ScrollLogic.ContentHorizontalOffset + ScrollLogic.ActualWidth / 2;
            var screenCenterY = ScrollLogic.ContentVerticalOffset + ScrollLogic.ActualHeight / 2;
            var screenWidth = ScrollLogic.ActualWidth;
            var screenHeight = ScrollLogic.ActualHeight;
            // Resets to scale 1. With Scale 2 and a centre x of 1000, the point moves to 500, and
            // the offset becomes 500 minus half the width.
            var k = 1d / ViewModel.Scale;
            ViewModel.ScaleOriginal();
            ScrollLogic.ScrollToHorizontalOffset(screenCenterX * k - screenWidth / 2);
            ScrollLogic.ScrollToVerticalOffset(screenCenterY * k - screenHeight / 2);
        }

        internal void ScrollToElement(PrimitiveViewModel element)
        {
            Point pos;
            Size size;

            // pos is scaled and truncated to whole pixels only when the scale is not original,
            // while size is always multiplied by Scale. Both scrolls then centre the element in
            // the viewport.
            element.GetActualPos(out pos, out size);

            if (!ViewModel.IsScaleOriginal)
            {
                pos.X = (int) (pos.X * ViewModel.Scale);
                pos.Y = (int) (pos.Y * ViewModel.Scale);
            }

            ScrollLogic.ScrollToHorizontalOffset(pos.X + size.Width / 2 * ViewModel.Scale -
                                                 ScrollLogic.ActualWidth / 2);
            ScrollLogic.ScrollToVerticalOffset(pos.Y + size.Height / 2 * ViewModel.Scale -
                                               ScrollLogic.ActualHeight / 2);
        }

        private void ScaleUpButton_OnClick(object sender, RoutedEventArgs e)
        {
            ScaleRelativeCenterScreen(true);
        }

        private void ScaleDownButton_OnClick(object sender, RoutedEventArgs e)
        {
            ScaleRelativeCenterScreen(false);
        }

        private void LogicView_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A new DataContext receives the current viewport at once. A null context is tolerated
            // by UpdateWindow.
            UpdateWindow();
        }

        private void UpdateWindow()
        {
            // The ViewModel cast throws if DataContext holds something other than a
            // LogicViewModel. The null-conditional covers only a null context.
            ViewModel?.UpdateWindow(ScrollLogic.HorizontalOffset, ScrollLogic.VerticalOffset, ScrollLogic.ActualWidth, ScrollLogic.ActualHeight);
        }

    }
}
