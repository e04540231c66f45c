/*
 * TypeConverter that turns text into an IPAddress: strings are parsed with IPAddress.TryParse, and
 * every other source type is left to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Net;

namespace Melrevio.IEC103.IO.AuxClasses
{
    /// <summary>
    /// Преобразует строковое представление адреса в объект типа <see cref="IPAddress"/>.
    /// </summary>
    public class IPAddressConverter : TypeConverter
    {
        /// <summary>
        /// Определяет, возможно ли преобразование из указанного типа.
        /// </summary>
        /// <param name="context">Контекст форматирования.</param>
        /// <param name="sourceType">Исходный тип.</param>
        /// <returns><c>true</c>, если преобразование возможно, в противном случае <c>false</c>.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Strings are the only source type added; for any other type the base class answers.
            if (sourceType == typeof(string)) return true;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Преобразует значение в объект типа <see cref="IPAddress"/>.
        /// </summary>
        /// <param name="context">Контекст форматирования.</param>
        /// <param name="culture">Язык и региональные параметры.</param>
        /// <param name="value">Преобразуемое значение.</param>
        /// <returns>Объект типа <see cref="IPAddress"/> или <c>null</c>, если строка не является адресом.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                IPAddress address;
                // Text that does not parse yields null instead of an exception, so callers must
                // check the result.
                if (IPAddress.TryParse(value as string, out address))
                    return address;
                return null;
            }
            // Non-string values, including null, go to the base class, which throws
            // NotSupportedException for them.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
