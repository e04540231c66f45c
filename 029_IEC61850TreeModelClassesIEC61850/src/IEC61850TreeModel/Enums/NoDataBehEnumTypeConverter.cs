/*
 * Converts NoDataBehEnum values to and from two fixed English labels for display, and leaves every
 * other conversion to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace IEC61850TreeModel.Enums {
    /// <summary>
    /// Shows NoDataBehEnum members in the property grid as readable text and reads that text (or
    /// the member name) back.
    /// </summary>
    public class NoDataBehEnumTypeConverter : EnumConverter {
        public NoDataBehEnumTypeConverter() : base(typeof(NoDataBehEnum)) { }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (destinationType == typeof(string) && value is NoDataBehEnum)
                return (NoDataBehEnum)value == NoDataBehEnum.PreviousValue ? "Previous value" : "Default value";
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            var text = value as string;
            if (text == "Previous value") return NoDataBehEnum.PreviousValue;
            if (text == "Default value") return NoDataBehEnum.DefaultValue;
            // Label matching is exact and case-sensitive; any other text, such as a member name,
            // is handed to EnumConverter, which rejects text it cannot parse.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
