using System.Collections.Generic;

namespace Melrevio.CZGLib.ETAL
{
    /// <summary>
    /// Интерфейс класса, предоставляющего доступ к секции из ETAL-документа
    /// </summary>
    public interface IETALSectionReader
    {
        /// <summary>
        /// Свойство, возвращающее ETAL-документ, которому принадлежит данная секция
        /// </summary>
        IETALReader DocumentReader { get; }

        /// <summary>
        /// Свойство, возвращающее имя секции
        /// </summary>
        string SectionName { get; }

        /// <summary>
        /// Keys of the elements in this section.
        /// </summary>
        List<string> GetElementsKeys();

        /// <summary>
        /// Number of elements in this section.
        /// </summary>
        int GetElementsCount();

        /// <summary>
        /// Counts only the elements whose key matches the mask.
        /// </summary>
        int GetElementsCount(string elementKeyMask);
        
        /// <summary>
        /// Returns a reader for one element of this section.
        /// </summary>
        IETALElementReader Element(string elementKey);

        IETALElementReader Element(int elementKey);
        
        /// <summary>
        /// Key of the element at the given position.
        /// </summary>
        string ElementKey(int index);

        /// <summary>
        /// Returns whether this section holds the given key.
        /// </summary>
        bool KeyExists(string elementKey);
    }
}
