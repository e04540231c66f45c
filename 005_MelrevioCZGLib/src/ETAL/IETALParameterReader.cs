/*
 * Reads one indexed parameter, exposing its index, whether it is empty and its parent element
 * reader. It converts the value with defaults of 0, 0.0 and false.
 */
namespace Melrevio.CZGLib.ETAL
{
    public interface IETALParameterReader
    {
        IETALElementReader ElementReader
        {
            get;
        }
        int ParamterIndex
        {
            get;
        }
        bool IsEmpty
        {
            get;
        }
        string AsString();
        string AsString(string defaultValue);
        int AsInt(int defaultValue = 0);
        double AsDouble(double defaultValue = 0.0);
        bool AsBool(bool defaultValue = false);
    }
}
