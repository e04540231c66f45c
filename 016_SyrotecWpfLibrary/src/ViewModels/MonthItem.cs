/*
 * Holds a month label and its margin for display, without change notification.
 */
using System.Windows;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Syrotec.WpfLibrary.ViewModels
{
  public class MonthItem : ViewModelBase
  {
    public string Month { get; set; }

    public Thickness Margin { get; set; }
  }
}
