/*
 * Validators that test a string or value against a range, a pattern or a fixed list, and return a
 * bool with a Russian message for the user. Each CheckForMatch override runs its own test first
 * and calls its base class only when that test passes, so the rules of the base types are added on
 * top. The physical-connection and P-type checks accept a value when either of two verifiers
 * shared through Veryfyers accepts it.
 */
namespace IEC61850.Types
{
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    /// A value passes only when its runtime type is T and it lies in the inclusive range [MinValue,
    /// MaxValue]; for MinMaxVerifyer&lt;int&gt;(0,10), 10 passes, 11 fails, and a long 5 fails on
    /// the type test.
    /// </summary>
    public class MinMaxVerifyer<T> : ValueVerifyer where T : IComparable<T>
    {
        public MinMaxVerifyer(T min, T max)
        {
            this.MinValue = min;
            this.MaxValue = max;
        }

        public T MaxValue { get;set; }
        public T MinValue { get;set; }


        public override bool Verify(object value, out string message)
        {
            if ((value is T) && (((IComparable)value).CompareTo(this.MinValue) >= 0) && (((IComparable)value).CompareTo(this.MaxValue) <= 0))
            {
                message = "";
                return true;
            }
            message = string.Format("Значение должно быть в диапазоне [{0},{1}]", this.MinValue, this.MaxValue);
            return false;
        }

        public override bool CheckForMatch(string value, out string message)
        {
            object parsed;
            try
            {
                // Convert.ChangeType parses with the current culture; text that cannot be parsed
                // becomes null, and Verify rejects null with the range message, so "abc" for int
                // reports "[min,max]".
                parsed = Convert.ChangeType(value, typeof(T));
            }
            catch (Exception)
            {
                parsed = null;
            }
            return this.Verify(parsed, out message);
        }
    }

    public class MacAddressVerifyer : ValueVerifyer
    {
        /// <summary>
        /// Six hyphen-separated hex pairs in either case, e.g. "0a-1B-2c-3D-4e-5F"; colon
        /// separators fail.
        /// </summary>
        private string pattern = @"^(?:[0-9a-fA-F]{2}-){5}[0-9a-fA-F]{2}$";

        public override bool CheckForMatch(string value, out string message)
        {
            if (!Regex.IsMatch(value, pattern))
            {
                message = "Значение доджно быть MAC-адресом в формате XX-XX-XX-XX-XX-XX";
                return false;
            }
            return base.CheckForMatch(value, out message);
        }
    }

    public class tPredefinedPTypeEnum : Name
    {
        public override bool CheckForMatch(string value, out string message)
        {
            // The list lookup is an exact, case-sensitive string match.
            if(!CidEnums.PredefinedPTypeEnumValueList.Contains(value))
            {
                message = "Возможные значения: " + string.Join(", ", CidEnums.PredefinedPTypeEnumValueList);
                return false;
            }

            return base.CheckForMatch(value, out message);
        }
    }

    public class tExtensionPTypeEnum : normalizedString
    {
        /// <summary>
        /// The first character must be an uppercase letter, followed by letters, digits or hyphens;
        /// "Fiber-2" passes and "fiber" fails.
        /// </summary>
        string pattern = @"^[A-Z][0-9A-Za-z\-]*$";

        public override bool CheckForMatch(string value, out string message)
        {
            if (!Regex.IsMatch(value, pattern))
            {
                // The message shows the pattern with its anchors removed.
                message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$'));
                return false;
            }

            return base.CheckForMatch(value, out message);
        }
    }

    public class tPredefinedPhysConnTypeEnum : normalizedString
    {
        public override bool CheckForMatch(string value, out string message)
        {
            // Enum.IsDefined with a string matches member names exactly and is case-sensitive.
            if (!Enum.IsDefined(typeof(CidEnums.PredefinedPhysConnTypeEnum), value))
            {
                message = "Возможные значения: " + string.Join(", ", CidEnums.PredefinedPhysConnTypeEnum.Connection, CidEnums.PredefinedPhysConnTypeEnum.RedConn);
                return false;
            }

            return base.CheckForMatch(value, out message);
        }
    }

    public class tExtensionPhysConnTypeEnum : normalizedString
    {
        string pattern = @"^[A-Z][0-9A-Za-z\-]*$";

        public override bool CheckForMatch(string value, out string message)
        {
            if (!Regex.IsMatch(value, pattern))
            {
                message = string.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$'));
                return false;
            }

            return base.CheckForMatch(value, out message);
        }
    }

    public class tPhysConnTypeEnum : normalizedString
    {
        public override bool CheckForMatch(string value, out string message)
        {
            // Passes when either the predefined or the extension verifier accepts; on failure the
            // message is replaced by the shared pattern text.
            if (!Veryfyers.tPredefinedPhysConnTypeEnum.Verify(value, out message) && !Veryfyers.tExtensionPhysConnTypeEnum.Verify(value, out message))
            {
                message = string.Format("Значение должно соответствовать шаблону {0}", @"[A-Z][0-9A-Za-z\-]*");
                return false;
            }

            return base.CheckForMatch(value, out message);
        }

    }

    public class tPredefinedPTypePhysConnEnum : Name
    {
        public override bool CheckForMatch(string value, out string message)
        {
            if (!Enum.IsDefined(typeof(CidEnums.PredefinedPTypePhysConnEnum), value))
            {
                // The message lists every member of the enum, in declaration order.
                message = "Возможные значения: " + string.Join(", ", Enum.GetValues(typeof(CidEnums.PredefinedPTypePhysConnEnum)).Cast<CidEnums.PredefinedPTypePhysConnEnum>());
                return false;
            }

            return base.CheckForMatch(value, out message);
        }
    }

    public class tPTypePhysConnEnum : Name
    {
        public override bool CheckForMatch(string value, out string message)
        {
            // Same either-or test as tPhysConnTypeEnum, here with the PTypePhysConn names and the
            // P-type extension pattern.
            if (!Veryfyers.tPredefinedPTypePhysConnEnum.Verify(value, out message) && !Veryfyers.tExtensionPTypeEnum.Verify(value, out message))
            {
                message = string.Format("Значение должно соответствовать шаблону {0}", @"[A-Z][0-9A-Za-z\-]*");
                return false;
            }

            return base.CheckForMatch(value, out message);
        }
    }
}
