using System;

namespace Melrevio.IEC103.IO.Serial
{
    /// <summary>
    /// Класс исключения, что-то неприятное в связном порту
    /// </summary>
    public class SerialStreamException : Exception
    {
        /// <summary>
        /// Конструктор "по умолчанию", создает исключение с сообщением "Ошибка последовательного порта" 
        /// </summary>
        public SerialStreamException() : base("Ошибка последовательного порта")
        {
        }

        /// <summary>
        /// Конструктор исключения
        /// </summary>
        /// <param name="message">Сообщение ошибки</param>
        public SerialStreamException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Класс исключения, превышает таймаут
    /// </summary>
    public class SerialTimeoutException : SerialStreamException
    {
        /// <summary>
        /// Конструктор "по умолчанию", создает исключение с сообщением "Превышено время ожидания" 
        /// </summary>
        public SerialTimeoutException() : base("Превышено время ожидания")
        {
        }

        /// <summary>
        /// Конструктор исключения
        /// </summary>
        /// <param name="message">Сообщение ошибки</param>
        public SerialTimeoutException(string message) : base(message)
        {
        }
    }
}
