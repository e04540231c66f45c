/*
 * A dialog for choosing a date range by pressing on a DateItem cell and dragging across others.
 * The press stores an anchor date, each move while the button is held orders the anchor and
 * hovered date into DateStart and DateEnd, and release ends the drag. The range always runs from
 * midnight of the earlier day to the last tick of the later day.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Syrotec.WpfLibrary.ViewModels;

namespace Syrotec.WpfLibrary.Views
{
  /// <summary>
  /// Interaction logic for SelectPeriodView.xaml
  /// </summary>
  public partial class SelectPeriodView : Window
  {
    /// <summary>
    /// True between a left-button press on a date and its release; gates DateMouseMove.
    /// </summary>
    private bool _mouseDown;
    /// <summary>
    /// Anchor date of the current drag, compared against each hovered date.
    /// </summary>
    private DateTime _dateOnMouseDown;

    public SelectPeriodViewModel ViewModel
    {
      get { return ((SelectPeriodViewModel) DataContext); }
    }

    public SelectPeriodView()
    {
      InitializeComponent();
    }

    private void ButtonOkClick(object sender, RoutedEventArgs e)
    {
      DialogResult = true;
    }

    private void ButtonGoLeftClick(object sender, RoutedEventArgs e)
    {
      ViewModel.GoLeft();
    }

    private void ButtonGoRightClick(object sender, RoutedEventArgs e)
    {
      ViewModel.GoRight();
    }

    private void DateMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      _mouseDown = true;
      var dateItem = (DateItem)((FrameworkElement)sender).DataContext;
      _dateOnMouseDown = dateItem.DateTime;
      ViewModel.DateStart = dateItem.DateTime.Date;
      // One tick before the next midnight, so a single click on 5 March selects 5 March 00:00
      // through 23:59:59.9999999.
      ViewModel.DateEnd = dateItem.DateTime.Date.AddDays(1).AddTicks(-1);
      ViewModel.UpdateSelection();
      // Capturing DatesField with SubTree keeps move and release events coming to the date cells
      // while the button is held.
      Mouse.Capture(DatesField, CaptureMode.SubTree);
    }

    private void DateMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      _mouseDown = false;
      Mouse.Capture(DatesField, CaptureMode.None);
    }

    private void DateMouseMove(object sender, MouseEventArgs e)
    {
      if (_mouseDown)
      {
        var dateItem = (DateItem)((FrameworkElement)sender).DataContext;
        // Orders the range regardless of drag direction. With the anchor on the 10th and the hover
        // on the 7th, the else branch gives the 7th 00:00 to the end of the 10th; the same day
        // also takes the else branch and yields that one day.
        if (_dateOnMouseDown < dateItem.DateTime)
        {
          ViewModel.DateStart = _dateOnMouseDown.Date;
          ViewModel.DateEnd = dateItem.DateTime.Date.AddDays(1).AddTicks(-1);
        }
        else
        {
          ViewModel.DateStart = dateItem.DateTime.Date;
          ViewModel.DateEnd = _dateOnMouseDown.Date.AddDays(1).AddTicks(-1);
        }
        // Hovering column 0 or 21 calls GoLeft or GoRight, as the arrow buttons do, instead of
        // UpdateSelection.
        switch (dateItem.Column)
        {
          case 0: ViewModel.GoLeft(); break;
          case 21: ViewModel.GoRight(); break;
          default: ViewModel.UpdateSelection(); break;
        }
      }
    }
  }
}
