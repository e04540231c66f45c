/*
 * Defines the general IEC 61850 string formats as a single-inheritance tree rooted at
 * normalizedString, which rejects tab, carriage return and line feed before ValueVerifyer accepts.
 * Each override tests its own length or regex rule and then calls base, so a value must satisfy
 * every rule from the class up to the root. The message comes from the first failing level,
 * checked from the most derived class downward. Several classes narrow a looser parent: tDataName
 * caps tRestrName1stU at 12 characters, and tLNInst adds a one-digit minimum to the 0–12 digits of
 * tLNInstOrEmpty. tEmpty alone skips the chain. A null value throws from the regex or Length call
 * in every class except tEmpty.
 */
using System;

namespace IEC61850
{
    namespace Types
    {
        /// <summary>
        /// Простое имя. Полное объявление типа. Тип - string. Маска - [A-Za-z_\:][A-Za-z0-9_\-\:\.]*
        /// </summary>
        public class Name : normalizedString
        {
            /// <summary>
            /// Requires a letter, underscore or colon first, then letters, digits, underscore,
            /// hyphen, colon or dot. At least one character is needed, so "" fails. Example:
            /// "_x.y-1" passes, while "1abc" fails.
            /// </summary>
            string pattern = @"^[A-Za-z_\:][A-Za-z0-9_\-\:\.]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }



        /// <summary>
        /// Accepts only the empty string and never calls base.
        /// </summary>
        public class tEmpty : normalizedString
        {
            /// <summary>
            /// Also accepts null, because IsNullOrEmpty is true for it. tLDInstOrEmpty relies on
            /// this class to admit the empty case.
            /// </summary>
            public override bool CheckForMatch(string value, out string message)
            {
                if (!string.IsNullOrEmpty(value))
                { message = "Значение должно быть пустой строкой"; return false; }
                message = string.Empty;
                return true;
            }
        }


        

        /// <summary>
        ///  Тип — string.
        /// </summary>
        public class normalizedString : ValueVerifyer
        {
            /// <summary>
            /// pattern matches every string, including the empty one, so only badPattern can
            /// reject. A single tab, CR or LF anywhere fails. Example: "a b" passes, while "a\tb"
            /// fails.
            /// </summary>
            string pattern = @"[\s\S]*";
            string badPattern = @"[\r\n\t]+";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern) || System.Text.RegularExpressions.Regex.IsMatch(value, badPattern))
                { message = @"Не допустимы символы переноса строки, возврата каретки и знак табуляции"; return false; }
                return base.CheckForMatch(value, out message);
            }
        }

        /// <summary>
        /// Тип — string. Тип — string. Объявляет нечто, пославшее просьбу, использует более вольные ограничения, чтобы позволить задачу SCL для большего обобщения.
        /// </summary>
        public class tAnyName : normalizedString
        {
        }
        


        /// <summary>
        /// Тип — string. Любой строке требуется по крайней мере 1 буква в длину.
        /// </summary>
        public class tPAddr : normalizedString
        {
            /// <summary>
            /// Adds only a non-empty rule on top of normalizedString. The Length check throws on
            /// null before the regex runs.
            /// </summary>
            public override bool CheckForMatch(string value, out string message)
            {
                if (value.Length == 0)
                { message = "Значение не должно быть пустой строкой"; return false; }
                return base.CheckForMatch(value, out message);
            }
        }



        /// <summary>
        /// Объявляет имя.. Тип — string. Любой строке требуется по крайней мере 1 буква в длину.
        /// </summary>
        public class tName : tAnyName
        {
            /// <summary>
            /// Applies the same non-empty rule as tPAddr, reached through tAnyName; tRptID and
            /// tSclVersion build on it.
            /// </summary>
            public override bool CheckForMatch(string value, out string message)
            {
                if (value.Length == 0)
                { message = "Значение не должно быть пустой строкой"; return false; }
                return base.CheckForMatch(value, out message);
            }
        }



        /// <summary>
        /// Тип — string. Имя главного элемента типа подстановочное знаком для @name: ^[A-Z][0-9A-Za-z]*$
        /// </summary>
        public class tRestrName1stU : Name
        {
            /// <summary>
            /// Requires a capital first, then letters and digits only. The Name pattern checked by
            /// base accepts all such values, so this is the binding rule. Example: "Beh" passes,
            /// while "beh" and "Beh_1" fail.
            /// </summary>
            string pattern = @"^[A-Z][0-9A-Za-z]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }



        public class tRestrName1stL : Name
        {
            /// <summary>
            /// Lower-case counterpart of tRestrName1stU: "stVal" passes, while "StVal" fails.
            /// </summary>
            string pattern = @"^[a-z][0-9A-Za-z]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }



        public class tFullDOName : normalizedString
        {
            /// <summary>
            /// Allows a capital plus up to 11 letters or digits (1–12 characters), then optionally
            /// one dot segment that starts lower-case and may carry a numeric index in parentheses.
            /// Examples: "Pos", "Pos.stVal" and "Pos.sub(3)" pass; "Pos.sub.x" fails because only
            /// one segment is allowed.
            /// </summary>
            string pattern = @"^[A-Z][0-9A-Za-z]{0,11}(\.[a-z][0-9A-Za-z]*(\([0-9]+\))?)?$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }

        public class tFullAttributeName : normalizedString
        {
            /// <summary>
            /// Allows any number of dot-separated segments, each a letter followed by letters or
            /// digits with an optional parenthesised index. Example: "origin(2).orCat" passes,
            /// while "q..validity" and "1q" fail.
            /// </summary>
            string pattern = @"^[a-zA-Z][a-zA-Z0-9]*(\([0-9]+\))?(\.[a-zA-Z][a-zA-Z0-9]*(\([0-9]+\))?)*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }

        /// <summary>
        /// Restricted string to use with Association.
        /// </summary>
        public class tAssociationID : normalizedString
        {
            /// <summary>
            /// Requires one or more ASCII letters or digits, so empty strings and underscores fail.
            /// </summary>
            string pattern = @"^[0-9A-Za-z]+$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }

        /// <summary>
        /// Restricted string as name of AccessPoint
        /// </summary>
        public class tAccessPointName : normalizedString
        {
            string pattern = @"[A-Za-z0-9][0-9A-Za-z_]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }

        public class tRptID : tName
        {
            /// <summary>
            /// Requires one or more Basic Latin characters. Base then requires non-empty again and
            /// rejects tab, CR and LF, so other control characters in U+0000–U+007F still pass.
            /// </summary>
            string pattern = @"^\p{IsBasicLatin}+$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = "Значение должно соответствовать одному или нескольким базовым латинским символам"; return false; }
                return base.CheckForMatch(value, out message);
            }
        }



        public class tSclRevision : Name
        {
            /// <summary>
            /// Exactly one capital letter, such as "B"; the Name pattern in base accepts any such
            /// value.
            /// </summary>
            string pattern = @"^[A-Z]$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tLDName : normalizedString
        {
            /// <summary>
            /// A letter followed by up to 63 letters, digits or underscores, giving 1 to 64
            /// characters: "LD0" passes, while "0LD" fails.
            /// </summary>
            string pattern = @"^[A-Za-z][0-9A-Za-z_]{0,63}$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tLDInst : normalizedString
        {
            string pattern = @"^[A-Za-z][0-9A-Za-z_]{0,63}$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }



        public class tLDInstOrEmpty : normalizedString
        {
            /// <summary>
            /// Tries tEmpty first and tLDInst only if the value is non-empty. Either success goes
            /// on to base, and on failure the combined message replaces theirs. Example: "" and
            /// "LD1" pass, while "1LD" fails.
            /// </summary>
            public override bool CheckForMatch(string value, out string message)
            {
                if (!Types.Veryfyers.tEmpty.Verify(value, out message)
                    && !Types.Veryfyers.tLDInst.Verify(value, out message))
                { message = string.Format("Значение должно соответствовать шаблону {0}", @"[A-Za-z][0-9A-Za-z_]{0,63}"); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tRef : normalizedString
        {
            /// <summary>
            /// Requires four non-empty parts separated by slashes. Because .+ is greedy and may
            /// contain slashes, extra parts are accepted too. Example: "a/b/c/d" and "a/b/c/d/e"
            /// pass, while "a/b/c" and "a//b/c" fail.
            /// </summary>
            string pattern = @"^.+/.+/.+/.+$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tPrefix : normalizedString
        {
            /// <summary>
            /// Either a letter followed by up to 10 letters, digits or underscores (1 to 11
            /// characters), or the empty string. Example: "Q0" and "" pass, while "_Q" fails.
            /// </summary>
            string pattern = @"^[A-Za-z][0-9A-Za-z_]{0,10}$|^$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        /// <summary>
        /// Тип — string
        /// </summary>
        public class tLNInstOrEmpty : normalizedString
        {
            /// <summary>
            /// Allows zero to 12 digits, so the empty string passes here; tLNInst narrows this.
            /// </summary>
            string pattern = @"^[0-9]{0,12}$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }

        /// <summary>
        /// tLNInst
        /// </summary>
        public class tLNInst : tLNInstOrEmpty
        {
            /// <summary>
            /// Requires one or more digits, then base caps the count at 12. "1" passes, "" fails
            /// here, and a 13-digit value fails in base with the [0-9]{0,12} message.
            /// </summary>
            string pattern = @"^[0-9]+$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }



        public class tSclVersion : tName
        {
            /// <summary>
            /// Requires four characters beginning with 20, such as "2007". Base then applies the
            /// non-empty and normalizedString rules of tName, not the Name pattern.
            /// </summary>
            string pattern = @"^20[0-9]{2}$"; 
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tIEDName : tAcsiName
        {
            public override bool CheckForMatch(string value, out string message)
            {
                // Checks length only; the character rules come from tAcsiName and Name. An empty
                // string passes this check but fails tAcsiName, which needs a leading letter, so
                // accepted IED names are 1 to 64 characters.
                int maxLength = 64;
                if (value.Length > maxLength)
                { message = String.Format("Значение должно быть длиной от {0} до {1} символов", 0, maxLength); return false; }
                return base.CheckForMatch(value, out message);
            }
        }

        public class tLogName : tAcsiName
        {
            public override bool CheckForMatch(string value, out string message)
            {
                int maxLength = 64;
                if (value.Length > maxLength)
                { message = String.Format("Значение должно быть длиной от {0} до {1} символов", 0, maxLength); return false; }
                return base.CheckForMatch(value, out message);
            }
        }

        public class tCBName : tAcsiName
        {
            public override bool CheckForMatch(string value, out string message)
            {
                // Same scheme as tIEDName with a 32-character cap; tDataSetName uses the same cap.
                int maxLength = 32;
                if (value.Length > maxLength)
                { message = String.Format("Значение должно быть длиной от {0} до {1} символов", 0, maxLength); return false; }
                return base.CheckForMatch(value, out message);
            }
        }

        public class tDataSetName : tAcsiName
        {
            public override bool CheckForMatch(string value, out string message)
            {
                int maxLength = 32;
                if (value.Length > maxLength)
                { message = String.Format("Значение должно быть длиной от {0} до {1} символов", 0, maxLength); return false; }
                return base.CheckForMatch(value, out message);
            }
        }
        public class tDataName : tRestrName1stU
        {
            public override bool CheckForMatch(string value, out string message)
            {
                // The 12-character limit is checked before the capital-first pattern of
                // tRestrName1stU. "Mod" passes, and a 13-character name fails here even if its
                // characters are valid.
                int maxLength = 12;
                if (value.Length > maxLength)
                { message = String.Format("Значение должно быть длиной от {0} до {1} символов", 0, maxLength); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tAcsiName : Name
        {
            /// <summary>
            /// Requires a letter, then letters, digits or underscores. Base then applies the looser
            /// Name pattern, which every such value also meets. The IED, log, control-block and
            /// data-set name types share this rule.
            /// </summary>
            string pattern = @"^[A-Za-z][0-9A-Za-z_]*$";

            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }
    }
}
