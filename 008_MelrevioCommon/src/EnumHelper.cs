/*
 * Reads attributes attached to enum members and holds display names for CzgGeneratorLicense
 * values.
 */
using Melrevio.Licensing;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melrevio.Common
{
    public static class EnumHelper
    {
        /// <summary>
        /// Looks up the member named by enumVal.ToString(), so the value must be a single named
        /// member; a combined or undefined value has no such member and memInfo[0] throws. Returns
        /// the first attribute of type T, or null if there is none.
        /// </summary>
        public static T GetAttributeOfType<T>(Enum enumVal) where T : System.Attribute
        {
            var type = enumVal.GetType();
            var memInfo = type.GetMember(enumVal.ToString());
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            return (attributes.Length > 0) ? (T)attributes[0] : null;
        }

        public static Dictionary<CzgGeneratorLicense, string> GeneratorLicenseNames = new Dictionary<CzgGeneratorLicense, string>
        {
            { CzgGeneratorLicense.None, string.Empty },
            { CzgGeneratorLicense.All, "ALL" },
            { CzgGeneratorLicense.Full, "FULL" },
            { CzgGeneratorLicense.Pro, "PRO" },
            { CzgGeneratorLicense.Free, "FREE" },
            { CzgGeneratorLicense.FreeBC, "FREE Аdvanced" },
            { CzgGeneratorLicense.FreeBCInt, "FREE Bay Controller Int" },
            { CzgGeneratorLicense.FreeRPAInt, "FREE Protection Int" }
        };

        /// <summary>
        /// Falls back to the member name when no Description attribute is present.
        /// </summary>
        public static string GetAttributeDescription(Enum enumValue)
        {
            var descriptionAttribute = GetAttributeOfType<DescriptionAttribute>(enumValue);
            return descriptionAttribute == null ? enumValue.ToString() : descriptionAttribute.Description;
        }
    }
}
