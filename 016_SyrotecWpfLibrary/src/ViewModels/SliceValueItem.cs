/*
 * Holds a name, value and vertical-position row and raises PropertyChanged from every setter,
 * passing the property name as a string. Renaming a property means changing its string in the
 * setter as well, or bindings stop updating.
 */
using System.ComponentModel;

namespace Syrotec.WpfLibrary.ViewModels
{
  public class SliceValueItem : INotifyPropertyChanged
  {
    private string _name;
    private string _value;
    private string _yposition;
    private int _y;

    public string Name
    {
      get { return _name; }
      set
      {
        _name = value;
        OnPropertyChanged("Name");
      }
    }

    public string Value
    {
      get { return _value; }
      set
      {
        _value = value;
        OnPropertyChanged("Value");
      }
    }

    public string YPosition
    {
      get { return _yposition; }
      set
      {
        _yposition = value;
        OnPropertyChanged("YPosition");
      }
    }

    public int Y
    {
      get { return _y; }
      set
      {
        _y = value;
        OnPropertyChanged("Y");
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(string property)
    {
      // With no subscribers the event is null, so nothing is raised.
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(property));
    }
  }
}
