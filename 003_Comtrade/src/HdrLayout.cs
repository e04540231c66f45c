namespace Comtrade
{
    using System;
    using System.Text;

    /// <summary>
    /// Класс представляющий заголовок файла [h].
    /// </summary>
    public class HdrLayout
    {
        #region Fields
        private Encoding _encoding;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HdrLayout"/> class.
        /// </summary>
        public HdrLayout()
        {
            // Starting with an empty string keeps ToString from throwing on an instance that was
            // never filled.
            Content = string.Empty;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Кодировка файла по умолчанию.
        /// </summary>
        /// <remarks>
        /// Стандарт IEEE C37.111-2013 – Приложение K, пункт K.4 – Чтение предыдущих версий файлов конфигурации и заголовка.
        /// </remarks>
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
                    throw new ArgumentNullException("Encoding");
                }

                _encoding = value;
            }
        }

        /// <summary>
        /// Полное содержимое заголовка файла осциллограмм.
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// Содержимое текста заголовка файла осциллограмм.
        /// </summary>
        public string TxtContent { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Выводит строковое представление текущего типа.
        /// </summary>
        /// <returns>Строковое представление текущего типа.</returns>
        public override string ToString()
        {
            return Content.ToString();
        }
        #endregion Methods

        /// <summary>
        /// Разделитель для перевода структуры в вид CFF.
        /// </summary>
        public static string CffSeparator = "--- file type: HDR ---";
    }
}
