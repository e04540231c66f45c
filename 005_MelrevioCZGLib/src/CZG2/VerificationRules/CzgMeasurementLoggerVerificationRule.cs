/*
 * Warns about each registrator log of a CzgConfig2 that has no triggers or no measurements, naming
 * the log in the message. A log lacking both gets two warnings, and other config types are
 * ignored.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
  public class CzgMeasurementLoggerVerificationRule : CzgConfigVerificationRule
  {
    public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
    {
      var czgConfig2 = czgConfig as CzgConfig2;
      if (czgConfig2 == null)
        return;

      // The two checks are independent per log, and an empty log list adds no messages.
      foreach (var registratorLog in czgConfig2.RegistratorLogList)
      {
        if (registratorLog.TriggerSettingList.IsEmpty())
          verificationResult.AddWarningMessage(string.Format(Resources.RL_NotContainTriggers, registratorLog.Name));

        if (registratorLog.MeasurementSettingList.IsEmpty())
          verificationResult.AddWarningMessage(string.Format(Resources.RL_NotContainMeasurements, registratorLog.Name));
      }
    }
  }
}
