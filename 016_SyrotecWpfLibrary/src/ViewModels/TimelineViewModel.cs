/*
 * Holds one timeline tab per server and tracks which tab is selected. The main constructor parses
 * a semicolon-separated server list and creates a service-backed tab for each server, all with the
 * same port.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel.Configuration;
using System.Windows;
using Melrevio.CZGWpfPresentation.ViewModels;
using Syrotec.WpfLibrary.EventService;
using Syrotec.WpfLibrary.Properties;
using Category = Syrotec.WpfLibrary.EventService.Category;

namespace Syrotec.WpfLibrary.ViewModels
{
  public class TimelineViewModel: ViewModelBase
  {
    public EventHandler ChangePeriod;
    public EventHandler Refresh;
    public EventHandler Open;
    public EventHandler Save;

    public ObservableCollection<TimelineTabViewModel> Tabs { get; set; }

    private TimelineTabViewModel _selectedTab;
    public TimelineTabViewModel SelectedTab
    {
      get { return _selectedTab; }
      set
      {
        _selectedTab = value;
        RaisePropertyChanged(() => SelectedTab);
      }
    }

    public TimelineViewModel(string serverlist, int port)
    {
      Tabs = new ObservableCollection<TimelineTabViewModel>();

      var servers = serverlist.Split(';').ToList();
      // Empty entries, such as the one after a trailing semicolon, are skipped, so "a;b;" gives
      // two tabs.
      foreach (var server in servers.Where(s => !String.IsNullOrEmpty(s)))
      {
        Tabs.Add(new TimelineTabViewModel(this, server, port));
      }
    }

    /// <summary>
    /// Тестовый конструкто
    /// </summary>
        public TimelineViewModel()
        {
            Tabs = new ObservableCollection<TimelineTabViewModel>();

            // A nonzero testcount means the tab gets no service client. Instead it is filled with
            // that many pairs of sample events, one pair here and two in the next tab.
            Tabs.Add(new TimelineTabViewModel(this, "127.0.0.1", 7499, 1));
            Tabs.Add(new TimelineTabViewModel(this, "192.168.8.38", 7499, 2));
        }
    }
}
