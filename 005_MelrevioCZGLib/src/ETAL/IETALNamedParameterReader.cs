/*
 * Reads a named parameter: IsEmpty can be tested first, and the conversions default to 0, 0.0 and
 * false.
 */
namespace Melrevio.CZGLib.ETAL
{
    public interface IETALNamedParameterReader
    {
        bool IsEmpty
        {
            get;
        }
        string AsString(string defaultValue);
        string AsString();
        int AsInt(int defaultValue=0);
        double AsDouble(double defaultValue=0.0);
        bool AsBoold(bool defaultValue=false);
    }
}
