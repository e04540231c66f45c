using System;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.Helpers
{
    public static class LzgLimitsExtensions
    {
        /// <summary>
        /// Получить от строкового представления значения размерное значение в соответствии с типом ограничения
        /// </summary>
        /// <param name="limit">Ограничение, которому соответствует значение</param>
        /// <param name="val">Значение</param>
        /// <returns>Размерное представление в соответствии с типом ограничения</returns>
        public static object StringToObj(this LzgLimitBase limit, string val)
        {
            if (limit != null)
                switch (limit.LimitType)
                {
                    case LzgLimitType.Range:
                    case LzgLimitType.EnumWithValue:
                    case LzgLimitType.FlagsSet:
                        // Range, enum and flag-set values are all stored as integers.
                        return Convert.ToInt32(val);
                    case LzgLimitType.Flag:
                        return Convert.ToBoolean(val);
                    default:
                        // Other limit types keep the text unchanged.
                        return val;
                }
            return null;
        }

        public static string RemoveLeadingZerosFromIpAddress(this string IP)
        {
            if (string.IsNullOrEmpty(IP))
                return IP;
            return System.Text.RegularExpressions.Regex.Replace(IP, @"0*([0-9]+)", "${1}");
        }
    }
}
