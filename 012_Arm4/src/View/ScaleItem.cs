/*
 * Provides the fixed list of zoom factors, each labelled as a percentage, with 100% checked by
 * default.
 */
using Telerik.Windows.Controls;

using System.Collections.Generic;
using System.Linq;
namespace Arm4.View
{
public class ScaleItem : ViewModelBase
{
private bool _checked;

public string Header
{
// The value is truncated to a whole percent, so 1.5 gives "150%" and 0.0025 gives "0%".
get { return ((int)(Value * 100)) + "%"; }
}

public bool Checked
{
get { return _checked; }
set
{
_checked = value;
OnPropertyChanged(() => Checked);
}
}

public double Value { get; set; }

public static List<ScaleItem> CreateList()
{
var values = new[] { 0.001, 0.0025, 0.005, 0.01, 0.025, 0.05, 0.1, 0.25, 0.5, 0.75, 1.0, 1.5, 2.0, 3.0, 4.0, 6.0, 8.0, 10, 20, 50, 100, 200, 500, 1000 };
return values.Select(k => new ScaleItem { Value = k, Checked = k.Equals(1.0) }).ToList();
}
}
}
