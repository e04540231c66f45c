using System;
using System.Linq;
using System.Text.RegularExpressions;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    public class Iec61850Helper
    {
        const string TemplateCharRus = @"[А-Яа-я]";
        const string TemplateCharNumber = @"\d";

        const string charRus = "[А..Я], [а..я]";
        const string charNumber = "[0..9]";

        public const int MaxLengthChars61850 = 32;

        public static bool GooseIdIsValid(string name, CZG.ICzgConfig czgConfig = null)
        {
            // A null config falls to 65, so a 100-character id fails unless the config version is
            // at least 4.5.0.6.
            var maxLength = czgConfig != null && czgConfig.CzgVersion >= (CZGVersion)"4.5.0.6" ? 129 : 65;
            return name.Length <= maxLength;
        }

        public static bool GooseNameIsValid(string name, CZG.ICzgConfig czgConfig = null, int max=0)
        {
            var maxLength = czgConfig != null && czgConfig.CzgVersion >= (CZGVersion) "4.5.0.6" ? 129 : 65;
            // Any positive max replaces the version-based limit, whichever is larger.
            if( max > 0 ) maxLength = max;

            if (name.Length > maxLength)
                return false;

            const string alphabet = "abcdefghijklmnopqrstuvwxyz0123456789_";
            foreach (var c in name)
            {
                // Each character is lowercased before lookup, so A-Z pass as well, while a space
                // or '-' rejects the name; an empty name passes.
                if (!alphabet.Contains(c.ToString().ToLower()))
                    return false;
            }

            return true;
        }

        public static bool IsValidName(string name, bool allowUseRusChars, bool allowUseDigits, string field, out string msg)
        {
            msg = "";

            // && binds tighter than ||, so each regex check applies only when its own flag forbids
            // that kind of character.
            if (!allowUseDigits && Regex.Match(name, TemplateCharNumber).Success ||
                !allowUseRusChars && Regex.Match(name, TemplateCharRus).Success)
            {
                msg = string.IsNullOrEmpty(field)
                    ? Resources.ValidNotCharNotParameter
                    : string.Format(Resources.ValidNotChar, field);

                // The message gets a suffix for each forbidden range, so forbidding both yields
                // the Cyrillic ranges followed by ",[0..9]".
                msg += allowUseRusChars ? "" : charRus;
                msg += allowUseDigits ? "" : $",{charNumber}";

                return false;
            }

            return true;
        }
    }
}
