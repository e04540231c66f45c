/*
 * Adds IEC 61850 name-format checks for logical-node classes, association kinds, application IDs
 * and PType values. Each check is a verifier class whose CheckForMatch tests its own rule first
 * and then calls base, so every rule up the inheritance chain must pass. A failed check returns
 * false with a user-facing message. A passing check ends at ValueVerifyer, which sets an empty
 * message and returns true. Composite verifiers such as tLNClassEnum and tDomainLNEnum delegate to
 * the shared instances in Veryfyers instead of creating their own, so those static fields must
 * already be assigned when they run.
 */
using System;
using System.Linq;
using System.Reflection;

namespace IEC61850
{
    namespace Types
    {
        /// <summary>
        /// Exception that carries only a message text, which defaults to an empty string.
        /// </summary>
        public class IncorrectIEC61850Format : Exception
        {
            public IncorrectIEC61850Format(string mess = "") : base(mess)
            {

            }
        }



        public class tLNClassEnum : Name
        {
            /// <summary>
            /// Accepts a value if either the predefined or the extension LN-class verifier accepts
            /// it, then still applies the Name pattern through base. Both inner verifiers write to
            /// message, but the combined hint replaces it on failure and base overwrites it on
            /// success, so their texts never reach the caller. Example: a four-capital value such
            /// as "ABCD" can pass through the extension branch even when the predefined check
            /// rejects it.
            /// </summary>
            public override bool CheckForMatch(string value, out string message)
            {
                if (!Veryfyers.tPredefinedLNClassEnum.Verify(value, out message)
                    && !Veryfyers.tExtensionLNClassEnum.Verify(value, out message))
                {
                    message = String.Format("Значение должно соответствовать шаблону {0}", @"[ACGIMPRSTXYZ][A-Z]* или [A-Z]{4}"); return false;
                }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tPredefinedLNClassEnum : Name
        {

            /// <summary>
            /// Accepts a member name of LPHDEnum or LLN0Enum (Enum.IsDefined with a string compares
            /// names, case-sensitively), or a value the shared tDomainLNEnum verifier accepts. The
            /// &amp;&amp; chain short-circuits, so the domain check runs only when neither enum
            /// matches; in that case message is unassigned here, and the success path relies on
            /// base to assign it.
            /// </summary>
            public override bool CheckForMatch(string value, out string message)
            {
                if (!Enum.IsDefined(typeof(CidEnums.LPHDEnum), value)
                        && !Enum.IsDefined(typeof(CidEnums.LLN0Enum), value)
                        && !Veryfyers.tDomainLNEnum.Verify(value, out message))
                { message = String.Format("Значение должно соответствовать шаблону {0}", @"[ACGIMPRSTXYZ][A-Z]* или быть равным 'LLN0' или 'LPHD'"); return false; }
                return base.CheckForMatch(value, out message);
            }
        }
        public class tDomainLNEnum : Name
        {
            /// <summary>
            /// Built once per instance from the group verifiers held in Veryfyers. The delegates
            /// bind to the objects those fields hold at construction time, so reassigning a
            /// Veryfyers field later does not change this list.
            /// </summary>
            System.Collections.Generic.List<VerifyDelegate> verifyList = new System.Collections.Generic.List<VerifyDelegate>() 
            {  Veryfyers.tDomainLNGroupAEnum.Verify,
            Veryfyers.tDomainLNGroupCEnum.Verify,
            Veryfyers.tDomainLNGroupGEnum.Verify,
            Veryfyers.tDomainLNGroupIEnum.Verify,
            Veryfyers.tDomainLNGroupMEnum.Verify,
            Veryfyers.tDomainLNGroupPEnum.Verify,
            Veryfyers.tDomainLNGroupREnum.Verify,
            Veryfyers.tDomainLNGroupSEnum.Verify,
            Veryfyers.tDomainLNGroupTEnum.Verify,
            Veryfyers.tDomainLNGroupXEnum.Verify,
            Veryfyers.tDomainLNGroupYEnum.Verify,
                Veryfyers.tDomainLNGroupZEnum.Verify};
            /// <summary>
            /// Rejects only when every group verifier rejects, and All stops at the first delegate
            /// that returns true. The per-group messages land in the discarded local mes. Example:
            /// for "MMXU" the M verifier's pattern ^M[A-Z]*$ matches, so one delegate returns true,
            /// All is false, and the value goes on to the Name pattern.
            /// </summary>
            public override bool CheckForMatch(string value, out string message)
            {
                string mes;
                if (verifyList.All(x => x(value, out mes) == false))
                { message = String.Format("Значение должно соответствовать шаблону {0}", @"[ACGIMPRSTXYZ][A-Z]*"); return false; }
                return base.CheckForMatch(value, out message);
            }
        }

        /// <summary>
        /// Each tDomainLNGroup*Enum verifier accepts either its group capital followed only by
        /// capitals, or a member name of the listed enum, and then requires the Name pattern.
        /// Example for this class: "ARCO" matches ^A[A-Z]*$; "A1" fails the pattern and passes only
        /// if it is a member name of DomainLNGroupAEnum.
        /// </summary>
        public class tDomainLNGroupAEnum : Name
        {
            string pattern = @"^A[A-Z]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if ((!System.Text.RegularExpressions.Regex.IsMatch(value, pattern)
                        && !Enum.IsDefined(typeof(CidEnums.DomainLNGroupAEnum), value)))
                { message = String.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tDomainLNGroupCEnum : Name
        {
            string pattern = @"^C[A-Z]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if ((!System.Text.RegularExpressions.Regex.IsMatch(value, pattern)
                        && !Enum.IsDefined(typeof(CidEnums.DomainLNGroupAEnum), value)))
                { message = String.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tDomainLNGroupGEnum : Name
        {
            string pattern = @"^G[A-Z]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if ((!System.Text.RegularExpressions.Regex.IsMatch(value, pattern)
                        && !Enum.IsDefined(typeof(CidEnums.DomainLNGroupGEnum), value)))
                { message = String.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tDomainLNGroupIEnum : Name
        {
            string pattern = @"^I[A-Z]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if ((!System.Text.RegularExpressions.Regex.IsMatch(value, pattern)
                        && !Enum.IsDefined(typeof(CidEnums.DomainLNGroupIEnum), value)))
                { message = String.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tDomainLNGroupMEnum : Name
        {
            string pattern = @"^M[A-Z]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if ((!System.Text.RegularExpressions.Regex.IsMatch(value, pattern)
                        && !Enum.IsDefined(typeof(CidEnums.DomainLNGroupMEnum), value)))
                { message = String.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tDomainLNGroupPEnum : Name
        {
            string pattern = @"^P[A-Z]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if ((!System.Text.RegularExpressions.Regex.IsMatch(value, pattern)
                        && !Enum.IsDefined(typeof(CidEnums.DomainLNGroupPEnum), value)))
                { message = String.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tDomainLNGroupREnum : Name
        {
            string pattern = @"^R[A-Z]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if ((!System.Text.RegularExpressions.Regex.IsMatch(value, pattern)
                        && !Enum.IsDefined(typeof(CidEnums.DomainLNGroupREnum), value)))
                { message = String.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tDomainLNGroupSEnum : Name
        {
            string pattern = @"^S[A-Z]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if ((!System.Text.RegularExpressions.Regex.IsMatch(value, pattern)
                        && !Enum.IsDefined(typeof(CidEnums.DomainLNGroupSEnum), value)))
                { message = String.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tDomainLNGroupTEnum : Name
        {
            string pattern = @"^T[A-Z]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if ((!System.Text.RegularExpressions.Regex.IsMatch(value, pattern)
                        && !Enum.IsDefined(typeof(CidEnums.DomainLNGroupTEnum), value)))
                { message = String.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tDomainLNGroupXEnum : Name
        {
            string pattern = @"^X[A-Z]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if ((!System.Text.RegularExpressions.Regex.IsMatch(value, pattern)
                        && !Enum.IsDefined(typeof(CidEnums.DomainLNGroupXEnum), value)))
                { message = String.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tDomainLNGroupYEnum : Name
        {
            string pattern = @"^Y[A-Z]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if ((!System.Text.RegularExpressions.Regex.IsMatch(value, pattern)
                        && !Enum.IsDefined(typeof(CidEnums.DomainLNGroupYEnum), value)))
                { message = String.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tDomainLNGroupZEnum : Name
        {
            string pattern = @"^Z[A-Z]*$";
            public override bool CheckForMatch(string value, out string message)
            {
                if ((!System.Text.RegularExpressions.Regex.IsMatch(value, pattern)
                        && !Enum.IsDefined(typeof(CidEnums.DomainLNGroupZEnum), value)))
                { message = String.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }



        public class tExtensionLNClassEnum : Name
        {
            /// <summary>
            /// Exactly four uppercase ASCII letters: "ABCD" passes, while "ABC" and "ABCDE" fail.
            /// The Name pattern checked afterwards accepts every such value.
            /// </summary>
            string pattern = @"^[A-Z]{4}$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = String.Format("Значение должно соответствовать шаблону {0}", pattern.TrimStart('^').TrimEnd('$')); return false; }
                return base.CheckForMatch(value, out message);
            }
        }




        public class tAssociationKindEnum : normalizedString
        {
            /// <summary>
            /// Validates through the enum's TypeDescriptor converter instead of a regex, so the
            /// accepted texts are whatever that converter treats as valid for AssociationKindEnum.
            /// The converter is looked up again on each call.
            /// </summary>
            public override bool CheckForMatch(string value, out string message)
            {
                System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(CidEnums.AssociationKindEnum));
                if (!converter.IsValid(value))
                {
                    // The hint is built from the converter's text for the predefined and
                    // preestablished members rather than from literals.
                    message = "Возможные значения: " + converter.ConvertToString(CidEnums.AssociationKindEnum.predefined) + ", " + converter.ConvertToString(CidEnums.AssociationKindEnum.preestablished);
                    return false;
                }

                return base.CheckForMatch(value, out message);
            }
        }



        public class tAppID : normalizedString
        {
            /// <summary>
            /// Allows zero to 128 characters from the Basic Latin block (U+0000–U+007F), so the
            /// empty string passes. Basic Latin includes tab, CR and LF, which the normalizedString
            /// check in base then rejects. Example: "App_01" passes; a 129-character value or any
            /// Cyrillic letter fails.
            /// </summary>
            string pattern = @"^\p{IsBasicLatin}{0,128}$";
            public override bool CheckForMatch(string value, out string message)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
                { message = "Значение должно содержать только базовые латинские символы и быть длиной от 0 до 128 символов"; return false; }
                return base.CheckForMatch(value, out message);
            }
        }


        public class tPTypeEnum : Name
        {
            /// <summary>
            /// Uses the same either-or shape as tLNClassEnum: a value is accepted if the predefined
            /// or the extension PType verifier accepts it, and is then checked against the Name
            /// pattern. The inner messages are always replaced.
            /// </summary>
            public override bool CheckForMatch(string value, out string message)
            {
                if (!Veryfyers.tPredefinedPTypeEnum.Verify(value, out message)
                    && !Veryfyers.tExtensionPTypeEnum.Verify(value, out message))
                {
                    message = String.Format("Значение должно соответствовать шаблону {0}", @"[A-Z][0-9A-Za-z\-]*"); return false;
                }
                return base.CheckForMatch(value, out message);
            }
        }


    }
}
