using System;

namespace Melrevio.ARMForms.Controls
{
    /// <summary>
    /// Mode of the matrix screen and its panels. GraphMatrixForm maps its mode combo (index + 1)
    /// onto Program..Diagnostic; the panels react to the Set/View modes.
    /// </summary>
    public enum GraphMatrixMode
    {
        None,
        Program,
        Configure,
        Monitoring,
        Diagnostic,
        SetAction,
        SetBackAction,
        ViewAction,
        ViewBackAction,
        SetFixation
    }

    /// <summary> Which circuits of a mixed input/output block get lamps. </summary>
    public enum DigInOutBlockViewMode
    {
        All,
        Inputs,
        Outputs
    }

    /// <summary> Raised by IMOSPanel when an output LED is switched. </summary>
    public delegate void IMOSStateChangeEventHandler(Object sender, IMOSStateChangeEventArgs e);
}
