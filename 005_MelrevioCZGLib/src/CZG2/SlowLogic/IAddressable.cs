namespace Melrevio.CZGLib.CZG2.SlowLogic
{
    /// <summary>
    /// Объект, имеющий адрес.
    /// </summary>
    public interface IAddressable
    {
        /// <summary>
        /// Адрес.
        /// </summary>
        string Address { get; set; }
        /// <summary>
        /// Устанавливает адрес.
        /// </summary>
        void SetAddress(string value);
    }
}
