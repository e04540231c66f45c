namespace Melrevio.CZGLib.ETAL
{
    /// <summary>
    /// Интерфейс класса, предоставляющего доступ к секции из ETAL-документа для записи данных в нее
    /// </summary>
    public interface IETALSectionWriter
    {
        /// <summary>
        /// Свойство, возвращающее ETAL-документ, которому принадлежит данная секция
        /// </summary>
        IETALWriter DocumentWriter { get; }

        /// <summary>
        /// Свойство, возвращающее имя секции
        /// </summary>
        string SectionName { get; }

        /// <summary>
        /// Starts writing an element with the given key and returns a writer for its parameters.
        /// </summary>
        IETALElementWriter WriteElement(string elementKey);

        /// <summary>
        /// Integer-key overload of WriteElement.
        /// </summary>
        IETALElementWriter WriteElement(int elementKey);
    }
}
