namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Base for result frames: pairs a user reference with a data object.
    /// </summary>
    public abstract class DataFrameBase
    {
        /// <summary>
        /// Ссылка на пользовательский объект.
        /// </summary>
        protected object Tag { get; set; }

        /// <summary>
        /// Данные.
        /// </summary>
        public object Data { get; set; }

        protected DataFrameBase(object tag, object data)
        {
            this.Tag = tag;
            this.Data = data;
        }
    }

    /// <summary>
    /// Результат выполнения проверки входных данных.
    /// </summary>
    public class CalculationBlockDataFrame : DataFrameBase
    {
        /// <summary>
        /// Признак корректности конфигурации.
        /// </summary>
        public bool SchemeIsCorrect { get; set; } = true;

        /// <summary>
        /// Сообщение об ошибке.
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;
        public CalculationBlockDataFrame() : base(null, null)
        {
        }

        public CalculationBlockDataFrame(object data) : base(null, data)
        {
        }
    }
}
