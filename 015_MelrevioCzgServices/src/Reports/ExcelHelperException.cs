/*
 * Exception type that the Excel helpers throw, for example when a named range is missing from a
 * sheet, with the Excel error kept as the inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Melrevio.CzgServices.Reports
{
    [Serializable]
    public class ExcelHelperException : Exception
    {
        public ExcelHelperException() { }
        public ExcelHelperException(string message) : base(message) { }
        public ExcelHelperException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Deserialization constructor, which the Serializable attribute needs in order to rebuild
        /// the exception.
        /// </summary>
        protected ExcelHelperException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
