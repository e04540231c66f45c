/*
 * A simple mutable holder for two values of independent types.
 */
namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    public class Pair <T1, T2>
    {
        public T1 Value1 { get; set; }
        public T2 Value2 { get; set; }

        public Pair(T1 va1, T2 val2)
        {
            Value1 = va1;
            Value2 = val2;
        }
    }
}
