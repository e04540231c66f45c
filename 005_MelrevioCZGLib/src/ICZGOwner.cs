namespace Melrevio.CZGLib {
    /// <summary>
    /// Parent link for items in the configuration hierarchy; GetPath gives the item's place in that
    /// hierarchy.
    /// </summary>
    public interface ICZGOwner {
        /// <summary>
        /// Объект, которому принадлежит данный
        /// </summary>
        ICZGOwner Owner { get; }

        /// <summary>
        /// Путь к данному элементу в иерархии
        /// </summary>
        /// <returns></returns>
        string GetPath();

        /// <summary>
        /// Установить объект, которому принадлежит данный
        /// </summary>
        /// <param name="owner"></param>
        void SetOwner(ICZGOwner owner);
    }
}
