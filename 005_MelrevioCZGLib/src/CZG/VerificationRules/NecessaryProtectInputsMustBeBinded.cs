/*
 * Reports an error for every input of a protection that must be bound to a signal but has no
 * binding. Input and protection indexes are shown 1-based in the message.
 */
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.VerificationRules
{
    public class NecessaryProtectInputsMustBeBinded : CzgProtectVerificationRule
    {
        protected override void VerifyProtect(CZGProtect protect, CzgConfigVerificationResult verificationResult)
        {
            foreach (var input in protect.InputList)
            {
                // Inputs marked as optional are allowed to stay unbound.
                if ((input.SignalBindingNecessity == ProtectInputSignalBindingNecessity.Necessery) && (input.Binding == null))
                    verificationResult.AddErrorMessage(
                        string.Format(
                        Resources.ProtectInputsMustBeBinded_VerifyProtect_Вход_с_номером__0__защиты__1____2___не_привязан_,
                        input.Index + 1,
                        protect.Index + 1,
                        protect));
            }
        }

    }
}
