using System;


namespace Melrevio.IEC103.IO.AuxClasses
{
    /// <summary>
    /// Базовый класс для исключений, используемых в пользовательских оболочках для библиотеки Melrevio.IO.
    /// </summary>
    /// <remarks>
    /// При обрабатывании данного типа исключений следует обращаться как к <see cref="Exception"/>.
    /// </remarks>
    public class CustomException : Exception
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса CustomException.
        /// </summary>
        public CustomException()
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса CustomException со заранее заданным сообщением о возникшей ошибке.
        /// </summary>
        /// <param name="message">Объект String, содержащий сообщение об ошибке.</param>
        public CustomException(string message) : base(message)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса CustomException с заранее заданным сообщением о возникшей ошибке и внутренним объектом исключения, вызвавшим текущее исключение.
        /// </summary>
        /// <param name="message">Объект String, содержащий сообщение об ошибке.</param>
        /// <param name="innerException">Объект исключения, вызвавший текущее исключение.</param>
        public CustomException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса CustomException со заранее заданным форматом сообщения с описанием причины возникшей ошибки и объектом, являющимся аргументом.
        /// </summary>
        /// <param name="format">Строка формата составного числового аргумента, содержащий, ноль или больше элементов формата.</param>
        /// <param name="args">Объект для форматирования.</param>
        public CustomException(string format, params object[] args) : this(string.Format(format, args))
        {
        }
    }
}
