// Part of Syrotec.AltFXtension, the maker's own library, written from its callers.
namespace Syrotec.AltFXtension
{
    /// <summary>
    /// A closed range of integers, Min and Max included.
    /// </summary>
    public class IntegerRange
    {
        public IntegerRange(int min, int max)
        {
            Min = min;
            Max = max;
        }

        public int Min { get; }

        public int Max { get; }

        public bool Contains(int value)
        {
            return value >= Min && value <= Max;
        }
    }
}
