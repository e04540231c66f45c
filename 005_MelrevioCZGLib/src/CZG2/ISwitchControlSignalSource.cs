using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// A configuration element that may be bound to a switch control's state, enable and control
    /// lists (matrix signals, reception circuits, incoming GOOSE entries).
    /// </summary>
    public interface ISwitchControlSignalSource : ICzgElement
    {
    }
}
