namespace Comtrade
{
    using System;
    using System.Text;

    /// <summary>
    /// Класс представляющий информацию, учитываемый при дальнейшем развитии формата ОМФ (или не вошедшая в заголовок файла) [i].
    /// </summary>
    /// <remarks>
    /// В файл (*.inf) - должны записываться дополнительные инструкции по форматированию v2013 и сопоставленная информацию расширения v2013, необходимые для считывания и анализа файла.
    /// </remarks>
    public class InfLayout
    {
        private Encoding _encoding;

        /// <summary>
        /// Кодировка файла по умолчанию.
        /// </summary>
        public Encoding Encoding
        {
            get
            {
                return _encoding;
            }

            set
            {
                if (value == null)
                {
                    // A null encoding is rejected so that readers and writers always have one to
                    // use.
                    throw new ArgumentNullException("Encoding");
                }

                _encoding = value;
            }
        }

        /// <summary>
        /// Дополнительная информация с ключом.
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// Выводит строковое представление текущего типа.
        /// </summary>
        /// <returns>Строковое представление текущего типа.</returns>
        public override string ToString()
        {
            // This throws NullReferenceException when Content was never set; the constructor does
            // not initialize it.
            return Content.ToString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InfLayout"/> class.
        /// </summary>
        public InfLayout()
        {
        }

        /// <summary>
        /// Разделитель для перевода структуры в вид CFF.
        /// </summary>
        public static string CffSeparator = "--- file type: INF ---";
    }
}
