using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
    /// <summary>
    /// Элемент библиотеки логики. Предоставляет данные о пользовательском элементе логики.
    /// </summary>
    public abstract class LogicLibraryItem
    {
        /// <summary>
        /// Наименование элемента библиотеки
        /// </summary>
        public LZGLangStringParameter Title_param = new LZGLangStringParameter("", "", "");
        /// <summary>
        /// Наименование элемента библиотеки
        /// </summary>
        public string Title
        {
            // Reads and writes go through the multilingual parameter, so the title value comes
            // from Title_param rather than a plain string field.
            get { return LzgObject.GetLzgLangStringParameterValue(Title_param); }
            set { LzgObject.SetLzgLangStringParameterValue(Title_param, value); }
        }

        /// <summary>
        /// Тип, к которому принадлежит данный элемент.
        /// </summary>
        public virtual LogicType Belonging { get; set; }

        /// <summary>
        /// Иниицирует новый экземпляр класса.
        /// </summary>
        /// <param name="title">Наименование элемента.</param>
        protected LogicLibraryItem(string title)
        {
            // The title is assigned through the property, so it lands in Title_param and derived
            // classes see it already set.
            Title = title;
        }
    }
}
