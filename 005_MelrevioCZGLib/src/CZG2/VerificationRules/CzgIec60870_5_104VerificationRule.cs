/*
 * Checks IEC 60870-5-104 server addressing for negative and duplicate addresses. Verify runs only
 * for a CzgConfig2 that supports the IEC 104 server. It checks the command list and then the
 * signals of the first client entry, and each finding adds its own error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
  class CzgIec60870_5_104VerificationRule : CzgConfigVerificationRule
  {
    public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
    {
      var czgConfig2 = czgConfig as CzgConfig2;
      if (czgConfig2 == null || !czgConfig2.Iec104ServerSupported())
        return;

      CheckIec104ServerCommands(czgConfig2, verificationResult);
      CheckIec104ServerSignals(czgConfig2, verificationResult);
    }

    private void CheckIec104ServerCommands(CzgConfig2 config, CzgConfigVerificationResult verificationResult)
    {
      if (config.Iec104CommandList.Any(c => c.Address < 0))
        verificationResult.AddErrorMessage(Resources.Iec104S_IncorrectAddresses);

      // Addresses used by more than one command are grouped and their keys joined into one
      // message; for example, commands at 5, 5 and 7 report just "5".
      var incorrectAddressGroups = config.Iec104CommandList
        .GroupBy(c => c.Address)
        .Where(add => add.Count() > 1);
      if (incorrectAddressGroups.Any())
        verificationResult.AddErrorMessage(string.Format(Resources.Iec104S_IncorrectAddresses0, string.Join(", ", incorrectAddressGroups.Select(z=>z.Key))));
    }
    private void CheckIec104ServerSignals(CzgConfig2 config, CzgConfigVerificationResult verificationResult)
    {
      // Only the first entry of Iec104ClientList is inspected. When that list is empty, the
      // null-conditional yields null, which the ==true comparison below treats as no duplicates.
      IEnumerable<IGrouping<int, CzgIec104ClientSignal>> incorrectAddressSignalGroups = config.Iec104ClientList.FirstOrDefault()?
        .Groups.SelectMany(x => x.Signals)
        .GroupBy(s => s.Address)
        .Where(a => a.Count() > 1);
      if (incorrectAddressSignalGroups?.Any()==true)
        verificationResult.AddErrorMessage(string.Format(Resources.Iec104S_IncorrectAddresses2, string.Join(", ", incorrectAddressSignalGroups.Select(x => x.Key))));

      bool hasIncorrectSignalAddress = config.Iec104ClientList.FirstOrDefault()?
        .Groups.SelectMany(x => x.Signals).Any(s => s.Address < 0)==true;
      if (hasIncorrectSignalAddress)
        verificationResult.AddErrorMessage(Resources.Iec104S_IncorrectAddresses3);
    }
  }
}
