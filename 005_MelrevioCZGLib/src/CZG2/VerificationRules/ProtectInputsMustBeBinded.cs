/*
 * Checks the visible inputs of one protect in three passes. Unbound inputs are reported as errors
 * when their index falls inside the range the protect is expected to use. Protects named "Id5" get
 * a warning when a calculated sum input combines two chains from different groups and those chains
 * are not both fed by CzgCpuSvBlock sensors. Bound inputs whose sensor input mode differs from
 * their binding's mode are errors, unless the owner-level BlockAIBIProtectInputSensorModCorrect
 * check accepts them.
 */
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class ProtectInputsMustBeBinded : CzgProtectVerificationRule2
    {
        protected override void VerifyProtect(CzgProtect2 protect, CzgConfigVerificationResult verificationResult)
        {
            var czgProtectSetting2 = protect.Settings.ToList().Find(x => x.Name == "N входов");

            // When the setting is absent, ushort.MaxValue is used, which makes the bound below
            // large enough to cover practically every unbound input.
            var num1 = czgProtectSetting2 != null ? czgProtectSetting2.Value : ushort.MaxValue;
            var owner = OwnerHelper.GetOwner<CzgConfig2>(protect);
            foreach (var protectInput in protect.Inputs.Where(item => item.Visible && item.Binding == null))
            {
                // Counts the distinct names of chains this input could bind to, after the three
                // character replacements in the names, so names made equal by them count once.
                var maxCount = owner.ChainList.Where(item => protectInput.AllowedBindingSensorInputTypes.Contains(item.SensorInputType) &&
                            protectInput.AllowedBindingChainModes.Contains(item.ChainGroup.ChainMode) &&
                            (!protectInput.HasСheckSensorInputMode || protectInput.SensorInputMode == item.SensorInputMode))
                    .Select(phase => phase.Name.Replace("А", "A").Replace("В", "B").Replace("С", "C"))
                    .Distinct().Count();
                // Indexes are zero-based. With num1 = 2 and three distinct names, inputs 0..5 must
                // be bound, and the message shows them as 1..6.
                if ((protectInput.Index < num1 * maxCount))
                    verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.ProtectInputsMustBeBinded_VerifyProtect_Вход_с_номером__0__защиты__1____2___не_привязан_, protectInput.Index + 1, protect.Index + 1, protect));
            }

            //проверка корректности привязки входов защиты
            if (protect.LzgProtect.Name == "Id5")
            {
                foreach (var input in protect.Inputs.Where(item => item.Visible && item.Binding != null))
                {
                    if (input.Binding.ChainGroup.ChainType == CzgChainType2.Calculated)
                    {
                        var binding = input.Binding as CzgCalculatedChain2;
                        if (binding != null && binding.Function.LzgFunction.Index == 1 && binding.Function.Operands.Count == 2) //проверка на сумму в первично фиксированном значении
                        {
                            var ch1 = binding.Function.Operands[0].Value as CzgChain2;
                            var ch2 = binding.Function.Operands[1].Value as CzgChain2;
                            if (ch1 != null && ch2 != null && ch1.SensorOutput != null && ch2.SensorOutput != null && ch1.ChainGroup != ch2.ChainGroup) //найдены привязанные к входу сигналы
                            {
                                if (ch1.SensorOutput.Sensor is CzgCpuSvBlock && ch2.SensorOutput.Sensor is CzgCpuSvBlock)
                                {
                                    //сигнал в порядке
                                }
                                else
                                {
                                    verificationResult.AddWarningMessage(string.Format(Resources.ProtectId5InputsError,protect.Name)); //Проверьте корректность привязки входов защиты {0}
                                    // Stops after the first warning, so each protect gets at most
                                    // one such warning.
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            foreach (var protectInput in protect.Inputs.Where(item => item.Visible && item.Binding != null))
            {
                // Only inputs that check their sensor mode and disagree with their binding go
                // further.
                if (!(protectInput.HasСheckSensorInputMode && protectInput.SensorInputMode != protectInput.Binding.SensorInputMode))
                    continue;
                if (CzgConfigExtension.BlockAIBIProtectInputSensorModCorrect(owner, protectInput))
                    continue;
                verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.ProtectInputsMustBeBinded_InputIsNotCorrectAssigned, protectInput.Index + 1, protect.Index + 1, protect));
            }
        }
    }
}
