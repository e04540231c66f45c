using System.Collections.Generic;

namespace LogicEditor
{
    /// <summary>
    /// Группа элементов библиотеки. Предоставляет данные элементов библиотеки.
    /// </summary>
    public class LogicLibraryGroupItem : LogicLibraryItem
    {
        /// <summary>
        /// Элементы группы
        /// </summary>
        public List<LogicLibraryItem> SubItems { get; private set; }

        /// <summary>
        /// Инициализирует новый экземпляр класса.
        /// </summary>
        /// <param name="title">Наименование элемента.</param>
        public LogicLibraryGroupItem(string title)
            : base(title)
        {
            // The list is created here and its setter is private, so SubItems is never replaced.
            // Callers add and remove child items directly on it.
            this.SubItems = new List<LogicLibraryItem>();
        }
    }
}
