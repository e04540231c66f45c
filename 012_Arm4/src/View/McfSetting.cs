namespace Arm4.View
{
    /// <summary>
    /// Уставка защиты для детального расчета защит нагрузки в ОМП 
    /// </summary>
    public class McfSetting
    {
        /// <summary>
        /// True when the file's first field for this setting is greater than zero.
        /// </summary>
        public bool IsNominal { get; set; }
        public double Value { get; set; }
    }
}
