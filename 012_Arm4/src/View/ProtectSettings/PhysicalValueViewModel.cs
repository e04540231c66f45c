/*
 * Wraps an IPhysicalValue for binding and exposes its index, name and oscillography flag. Every
 * read and write goes straight to the wrapped object, so the view model keeps no state of its own.
 */
using System;
using Melrevio.CZGLib.CZG;
using Telerik.Windows.Controls;

namespace Arm4.View.ProtectSettings;

class PhysicalValueViewModel : ViewModelBase
{
    public IPhysicalValue PhysicalValue { get; }

    public int Number => PhysicalValue.Index2;

    public string Name => PhysicalValue.Name;

    public bool Oscillography 
    {
        get => PhysicalValue.Oscillography;
        set
        {
            if (PhysicalValue.Oscillography == value)
                return;
            PhysicalValue.Oscillography = value;
            // Only OscillographyChanged is announced, so views bound to that flag refresh after a
            // real change; writes that change nothing return early above.
            OnPropertyChanged("OscillographyChanged");
        }
    }

    public bool OscillographyChanged => PhysicalValue.OscillographyChanged;

    public PhysicalValueViewModel(IPhysicalValue value)
    {
        PhysicalValue = value ?? throw new NullReferenceException(@"Physical value is null");
    }
}
