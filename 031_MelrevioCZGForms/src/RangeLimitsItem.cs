namespace Melrevio.CZGForms
{
    /// <summary>
    /// Шесть пределов диапазонов измерения (по возрастанию), редактируемые вместе.
    /// </summary>
    public class RangeLimitsItem
    {
        public double RangeLimit1 { get; set; }
        public double RangeLimit2 { get; set; }
        public double RangeLimit3 { get; set; }
        public double RangeLimit4 { get; set; }
        public double RangeLimit5 { get; set; }
        public double RangeLimit6 { get; set; }

        /// <summary>
        /// Пределы по порядку, от первого до шестого.
        /// </summary>
        public double[] Limits => new[] { RangeLimit1, RangeLimit2, RangeLimit3, RangeLimit4, RangeLimit5, RangeLimit6 };
    }
}
