namespace Melrevio.CZGForms.ViewModels
{
    /// <summary>
    /// Элемент данных выпадающего списка
    /// </summary>
    public class ComboBoxDataItem
    {
        /// <summary>
        /// Отображаемый текст
        /// </summary>
        public string Txt { get; set; }

        /// <summary>
        /// Значение
        /// </summary>
        public object Val { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public ComboBoxDataItem()
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="txt">Отображаемый текст</param>
        /// <param name="val">Значение</param>
        public ComboBoxDataItem(string txt, object val)
        {
            // Val is kept as object, so the reader must cast it back to the type the list was
            // filled with.
            Txt = txt;
            Val = val;
        }
    }
}
