/*
 * Holds one Z entry: its index, the current and voltage names it pairs, its value and angle, its P
 * and Q values, and a bit index string.
 */
namespace Arm4.Model
{
    internal class UserZItemInfo
    {
        public int IndexZ { get; set; }

        /* Имя тока. */
        public string CurrentNameZ { get; set; }

        /* Имя напряжения. */
        public string VoltageNameZ { get; set; }

        /* Значение. */
        public double ValueZ { get; set; }

        public double AngleZ { get; set; }
        public double P { get; set; }
        public double Q { get; set; }

        public string BitIndex { get; set; }
    }
}
