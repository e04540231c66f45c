/*
 * A struct pairing a signal's name with its address, copied on assignment.
 */
namespace Melrevio.CZGLib.Export
{
    public struct SignalData
    {
        public string Name;
        public string Address;
    }
}
