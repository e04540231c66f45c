/*
 * Verifies the settlement cycle of a CzgConfig2 that supports it, using four independent checks.
 * Each check reports all offending signal names in one message, joined by commas. A single list is
 * reused and cleared between checks, so names from an earlier check never appear in a later
 * message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
  class CzgSCycleSignalsVerificationRule : CzgConfigVerificationRule
  {
    public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
    {
      var czgConfig2 = czgConfig as CzgConfig2;

      // A null config makes the conditional yield null, which ?? turns into false, so both a wrong
      // config type and unsupported settlement cycles end verification here.
      if ((czgConfig2?.SettlementCycleSupported() ?? false) == false)
        return;
      List<string> incorrectSignals = new List<string>();

      foreach (var settlementCycleSignal in czgConfig2.SettlementCycle.SettlementCycleSignals)
      {
        // Only receiving signals are checked here, and one is flagged when its
        // SourceReceivingSignal is null.
        if (settlementCycleSignal is ReceivingSettlementCycleSignal receivingSignal && receivingSignal.SourceReceivingSignal==null)
          incorrectSignals.Add(settlementCycleSignal.Name);
      }
      if (incorrectSignals.Any())
        verificationResult.AddErrorMessage(
            String.Format(CultureInfo.CurrentCulture, Resources.CzgSCycleSignalsVerificationRule_SignalErrorMsg,
              string.Join(", ", incorrectSignals)));

      incorrectSignals.Clear();
      foreach (var settlementCycleSignal in czgConfig2.SettlementCycle.SettlementCycleSignals)
      {
        // Because && binds tighter than ||, a signal is flagged when it is a calculated
        // telemeasurement or telesignalization whose scheme is missing or not marked correct. A
        // null scheme counts as incorrect because null != true.
        if (settlementCycleSignal is TelemeasurementCalculated telemeasurementCalculated &&
            (telemeasurementCalculated.Scheme?.SchemeIsCorrect != true) ||
            (settlementCycleSignal is TelesignalizationCalculated telesignalizationCalculated &&
             telesignalizationCalculated.Scheme?.SchemeIsCorrect != true))
          incorrectSignals.Add(settlementCycleSignal.Name);
      }
      if (incorrectSignals.Any())
        verificationResult.AddErrorMessage(
          String.Format(CultureInfo.CurrentCulture, Resources.CzgSCycleSignalsVerificationRule_IncorrectScheme,
            string.Join(", ", incorrectSignals)));

      // Enabled synchronization with no role set produces a warning rather than an error, unlike
      // the other checks.
      if (czgConfig2.SettlementCycle.SyncEnabled == true  &&  czgConfig2.SettlementCycle.SyncRole == SCSyncRole.None)
      {
        verificationResult.AddWarningMessage(Resources.SettlementCicleVerificationRule_RoleNotSet);
      }

      incorrectSignals.Clear();
      foreach (var settlementCycleSignal in czgConfig2.SettlementCycle.SettlementCycleSignals)
      {
        // Manual entry needs both its entry signal and its allow signal, and if either is missing
        // the signal is flagged.
        if (settlementCycleSignal.ManualEnter && (settlementCycleSignal.ManualEnterSignal==null || settlementCycleSignal.AllowSignal == null))
          incorrectSignals.Add(settlementCycleSignal.Name);
      }
      if (incorrectSignals.Any())
        verificationResult.AddErrorMessage(
          String.Format(CultureInfo.CurrentUICulture, Resources.CzgConfigSettlementCycleVerificationRule_ManualEnterAndAllowSignal_errorMessage,
            string.Join(", ", incorrectSignals)));
    }
  }
}
