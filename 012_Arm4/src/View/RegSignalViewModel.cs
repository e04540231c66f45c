/*
 * Models one registrator signal row. It keeps all of its events and a filtered subset of them. It
 * turns that subset into rectangles marking the time spans where the chosen bit, low or high, is
 * set. Positions use the owner's zoom scale and start date, and the Width and Marker values are
 * read from the owner.
 */
using TermainalRegistratorReader = Melrevio.Registrator.TermainalRegistratorReader;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melrevio.Registrator;

namespace Arm4.View
{
class RegSignalViewModel : ViewModelBase<RegistratorPageViewModel>
{
private int _value;

public const double KScale = 1.67e-05;
private bool _checked;

public int Id { get; set; }
public string Name { get; set; }

public int Value
{
get { return _value; }
set
{
_value = value;
OnPropertyChanged(() => Value);
// Marker reads the owner's value, but it is raised here as well so bindings refresh when the row
// value changes.
OnPropertyChanged(() => Marker);
}
}

public List<Rect> Rects { get; set; }
public List<RegEventViewModel> Events { get; set; }
public List<RegEventViewModel> EventsAll { get; set; }
public double Width => Owner.Width;

public double Marker
{
get => Owner.Marker;
set => Owner.Marker = value;
}

public double Offset { get; set; }
public TermainalRegistratorReader.EventGroupTypes GroupType { get; set; }
public bool IsLowBite { get; set; }


public bool Checked
{
get => _checked;
set
{
_checked = value;
OnPropertyChanged(() => Checked);
}
}

public RegSignalViewModel(RegistratorPageViewModel owner, int id, string name, int catId, bool isLowBite = true)
: base(owner)
{
_checked = true;
Id = id;
Name = name;
GroupType = (TermainalRegistratorReader.EventGroupTypes)catId;
Events = new List<RegEventViewModel>();
EventsAll = new List<RegEventViewModel>();
Rects = new List<Rect>();
IsLowBite = isLowBite;
}

/// <summary>
/// Keeps the events of EventsAll that also appear in the filter, in EventsAll order and without
/// duplicates. UpdateRects must be called afterwards to redraw.
/// </summary>
public void FilteringEvent(List<RegEventViewModel> filterEvent)
{
Events = EventsAll.Intersect(filterEvent).ToList();
}

public void UpdateRects()
{
Rects = new List<Rect>();
if (Events.Any())
{
var curEvent = Events[0];
var kscale = KScale * Owner.Scale.Value;
var width = (curEvent.Time - Owner.DateStart).TotalMilliseconds * kscale;
var curState = IsLowBite ? curEvent.BValueLow : curEvent.BValueHi;
// When the first event's bit is clear, the span from the range start up to that event is drawn.
if (!curState) Rects.Add(new Rect(0, 9, width, 10));
foreach (var eventViewModel in Events.Skip(1))
{
var val = IsLowBite ? eventViewModel.BValueLow : eventViewModel.BValueHi;
// Each span between two events is drawn only if the earlier event had the bit set. Spans narrower
// than 0.5 are dropped.
if (curState)
{
var w = (eventViewModel.Time - curEvent.Time).TotalMilliseconds * kscale;
if (w > 0.5) Rects.Add(new Rect((curEvent.Time - Owner.DateStart).TotalMilliseconds * kscale, 9, w, 10));
}
curEvent = eventViewModel;
curState = val;
}
// A bit that is still set after the last event is drawn on to DateEnd.
if (curState)
{
var posStart = (curEvent.Time - Owner.DateStart).TotalMilliseconds * kscale;
var w = (Owner.DateEnd - curEvent.Time).TotalMilliseconds * kscale;
Rects.Add(new Rect(posStart, 9, w, 10));
}
}

OnPropertyChanged(() => Rects);
OnPropertyChanged(() => Width);




}
}
}
