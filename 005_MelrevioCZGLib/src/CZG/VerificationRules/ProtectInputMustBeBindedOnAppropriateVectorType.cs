/*
 * Checks that each bound input of a real protection is bound to a vector of a matching measured
 * quantity, adding an error per mismatch. Unbound inputs and protections of other types are not
 * checked here.
 */
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.VerificationRules
{
    public class ProtectInputMustBeBindedOnAppropriateVectorType : CzgProtectVerificationRule
    {
        protected override void VerifyProtect(CZGProtect protect, CzgConfigVerificationResult verificationResult)
        {
            // Only protections of type Protect are checked; others pass this rule.
            if (protect.ProtectType == CZGProtectType.Protect)
            {
                foreach (CZGProtectInput input in protect.InputList)
                {
                    CZGVector vector = input.Binding;
                    // Unbound inputs are skipped here.
                    if (vector != null)
                    {
                        ProtectInputMeasurandType inputMeasurandType = input.LZGProtectInput.MeasurandType;
                        VectorMeasurandType vectorMeasurandType = vector.MeasurandType;
                        bool equal = false;
                        // Compares the input's required measurand, taken from its LZG description,
                        // with the bound vector's measurand.
                        switch (inputMeasurandType)
                        {
                            case ProtectInputMeasurandType.Current:
                                equal = (vectorMeasurandType == VectorMeasurandType.Current);
                                break;
                            case ProtectInputMeasurandType.Voltage:
                                equal = (vectorMeasurandType == VectorMeasurandType.Voltage);
                                break;
                            case ProtectInputMeasurandType.VoltageOrCurrent:
                                // VoltageOrCurrent accepts either kind but no other.
                                equal =
                                    ((vectorMeasurandType == VectorMeasurandType.Current)
                                    || (vectorMeasurandType == VectorMeasurandType.Voltage));
                                break;
                            case ProtectInputMeasurandType.Resistance:
                                equal = (vectorMeasurandType == VectorMeasurandType.Resistance);
                                break;
                        }

                        // Any input measurand not handled above leaves equal false, so it is
                        // reported as a mismatch.
                        if (!equal)
                        {
                            verificationResult.AddErrorMessage(string.Format(
                                Resources.
                                    ProtectInputMustBeBindedOnAppropriateVectorType_VerifyProtect_Вход_с_номером__0__защиты__1____2___привязан_к_неверному_вектору__тип_входа_отличается_от_типа_привязанного_вектора_,
                                input.Index + 1, protect.Index + 1, protect));
                        }
                    }
                }
            }
        }
    }
}
