/*
 * None (0) or one of two programmable value kinds, 1 and 2.
 */
namespace Melrevio.CZGLib.LZG2
{
    public enum ProgrammableDigitalInputType
    {
        None = 0,
        ProgrammableValue = 1,
        ProgrammableValuePPS = 2,
    }
}
