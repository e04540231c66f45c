/*
 * Describes one diagnostic code of a block type: an integer code that is matched against set error
 * bits, a localized message, warning and error kinds, and registration flags.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgBlockErrorCode : LzgElement
    {
        /// <summary>
        /// GetBlockStateStr matches this against 1-based error bit positions, so code 1 corresponds
        /// to bit index 0.
        /// </summary>
        public int Code { get; set; }
        public string Message
        {
            get
            {
                // Message has no storage of its own; reads and writes go through MessageParam via
                // the element's language-string helpers.
                return GetLzgLangStringParameterValue(MessageParam);
            }
            set
            {
                SetLzgLangStringParameterValue(MessageParam, value);
            }
        }
        public bool IsWarning { get; set; }
        public bool IsError { get; set; }
        public string SectionKey { get; set; }
        public int RegStateKey { get; set; }

        public bool Visible { get; set; }
        /// <summary>
        /// Флаг показывает сработан ли регистратор по умолчанию
        /// </summary>
        public bool RegisterDefault { get; set; }
        /// <summary>
        /// Флаг показывает можно ли включать регистратор
        /// </summary>
        public bool AllowChangeRegister { get; set; }
        /// <summary>
        /// Флаг показывает необходимость регистрации
        /// </summary>
        public bool AllowRegister { get; set; }

        /// <summary>
        /// Starts with three empty strings, so Message is empty until it is set.
        /// </summary>
        public LZGLangStringParameter MessageParam = new LZGLangStringParameter(string.Empty, string.Empty, string.Empty);
    }
}
