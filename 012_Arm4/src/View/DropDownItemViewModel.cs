/*
 * Item of a drop-down list. It carries a display name, a checked flag fixed at construction, an
 * optional tag and an action to run. Its enabled state and its image path notify bindings when
 * they change.
 */
using System;
using Arm4.Model;
using System.Windows.Media;
using Cfg;
using Telerik.Windows.Controls.Docking;
using Telerik.Windows.Controls;
using Cfg.Properties;
using System.Windows;
using System.Windows.Threading;
using Melrevio.CZGLib.CZG2;
using Telerik.Windows.Controls.GridView;
using Melrevio.Registrator;
using System.Windows.Controls;

namespace Arm4.View
{
  public class DropDownItemViewModel : ViewModelBase
  {
    public string Name { get; }

    public bool IsChecked { get; }

    public bool State { get; set; }

    public object Tag { get; }

    public Action Action { get; set; }
    public string _imageFile { get; set; }
    private bool _isEnabled = true;

    public bool IsEnabled
    {
      get => _isEnabled;
      set
      {
        if (_isEnabled == value) return;
        _isEnabled = value;
        OnPropertyChanged("IsEnabled");
      }
    }

    public string ImageFile
    {
      get => _imageFile;
      // Announces ImageSource, because that path is built from this file name.
      set
      {
        _imageFile = value;
        OnPropertyChanged("ImageSource");
      }
    }

    /// <summary>
    /// Resource path inside the application's assembly. For example, file "a.png" gives
    /// "/&lt;AppName&gt;;component/Images/a.png".
    /// </summary>
    public string ImageSource => $"/{Utility.AppName};component/Images/{ImageFile}";

    public DropDownItemViewModel(string name, bool isChecked = false, object tag = null)
    {
      Name = name;
      IsChecked = isChecked;
      // A no-op default, so Action can be invoked before a caller assigns one.
      Action = () => { };
      Tag = tag;
    }

    public DropDownItemViewModel(string name, object tag, object activeTag)
    {
      Name = name;
      // Checked when this item's tag equals the active tag; a null tag is never checked.
      IsChecked = tag != null ? tag.Equals(activeTag) : false;
      Action = () => { };
      Tag = tag;
    }
  }
}
