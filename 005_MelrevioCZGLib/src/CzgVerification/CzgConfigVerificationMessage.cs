/*
 * Holds one verification result: Level, Text and ErrorResolver are set only by the constructor,
 * while Force, ResolverCancel and DisableSaving have public setters and can change after creation.
 */
namespace Melrevio.CZGLib.CzgVerification
{
    public class CzgConfigVerificationMessage
    {
        public CzgConfigVerificationMessageLevel Level {
            get;
            private set;
        }

        public string Text {
            get;
            private set;
        }

        /// <summary>
        /// Null when the message was created without a resolver, which is the constructor default.
        /// </summary>
        public CzgConfigVerificationErrorResolver ErrorResolver {
            get;
            private set;
        }

        public bool Force {
            get; set;
        }

        public bool ResolverCancel {
            get; set;
        }

        public bool DisableSaving {
            get; set;
        }

        public CzgConfigVerificationMessage(CzgConfigVerificationMessageLevel level, string text, CzgConfigVerificationErrorResolver errorResolver = null, bool force = false, bool resolverCancel = false, bool disableSaving = false) {
            Level = level;
            Text = text;
            ErrorResolver = errorResolver;
            Force = force;
            ResolverCancel = resolverCancel;
            DisableSaving = disableSaving;
        }
    }
}
