// Part of Syrotec.AltFXtension, the maker's own library, written from its callers.
namespace Syrotec.AltFXtension
{
    /// <summary>
    /// A closed range of real numbers, Min and Max included.
    /// </summary>
    public class RealRange
    {
        public RealRange(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; }

        public double Max { get; }

        public bool Contains(double value)
        {
            return value >= Min && value <= Max;
        }
    }

    public static class RealNumberExtension
    {
        public static bool InRange(this double value, RealRange range)
        {
            return range.Contains(value);
        }

        public static bool NotInRange(this double value, RealRange range)
        {
            return !range.Contains(value);
        }

        public static bool InRange(this double value, double min, double max)
        {
            return value >= min && value <= max;
        }

        public static bool NotInRange(this double value, double min, double max)
        {
            return !value.InRange(min, max);
        }
    }
}
