/*
 * Holds the display state for one day cell: its date, margin, brushes, selection, grid column and
 * event flag. It also works out whether the cell is today from the current clock.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Syrotec.WpfLibrary.ViewModels
{
  public class DateItem : ViewModelBase
  {
    /// <summary>
    /// These brushes and thicknesses are static, so every cell shares the same instances instead of
    /// creating its own.
    /// </summary>
    public static Brush Brush1 = new SolidColorBrush(Colors.LightGray);
    public static Brush Brush2 = new SolidColorBrush(Color.FromRgb(0xf0, 0xf0, 0xf0));
    public static Brush BrushSelected = new SolidColorBrush(Colors.LightGreen);
    public static Thickness Border0 = new Thickness(0.0);
    public static Thickness Border1 = new Thickness(1.0);

    public DateTime DateTime { get; set; }

    public int Day
    {
      get
      {
        return DateTime.Day;
      }
    }

    public Thickness Margin { get; set; }

    public Brush BackgroundNormal { get; set; }
    public Brush Background { get; set; }
    public Thickness BorderThickness
    {
        get
        {
            // The date is compared with DateTime.Now.Date on every read, so today's cell gets the
            // one-unit border; FontWeight below uses the same test to pick bold. The result can
            // only change when a binding reads the property again, because nothing raises a change
            // notification.
            return DateTime.Date == DateTime.Now.Date ? Border1 : Border0;
        }
    }
    public FontWeight FontWeight
    {
        get
        {
            return DateTime.Date == DateTime.Now.Date ? FontWeights.Bold : FontWeights.Normal;
        }
    }
    public bool IsSelected { get; set; }
    public int Column { get; set; }
    public bool HasEvents { get; set; }
  }
}
