/*
 * Reports a configuration error when a working-frequency change conflicts with the configured SV
 * sensor blocks. Verify returns early unless the config is a CzgConfig2 with the frequency change
 * enabled and IsCpSvVersion true. It then passes the new frequency and the block list to a
 * validation service built on top of the SV service.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks.SV.Services;
using Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
  class CzgConfigSvVerificationRule : CzgConfigVerificationRule
  {
    public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
    {
      var czgConfig2 = czgConfig as CzgConfig2;
      if (czgConfig2 == null || !czgConfig2.Soft.IsChangeWorkingFrequency || !czgConfig2.IsCpSvVersion())
        return;

      ICzgSvService czgSvService = new CzgSvService(czgConfig2);
      ICzgSvValidationService czgSvValidationService = new CzgSvValidationService(czgSvService, czgConfig2);

      int frequency = czgConfig2.Soft.WorkingFrequency.Frequency;
      IList<Blocks.SV.CzgSvBlock> svSensorBlocks = czgConfig2.BlockList.SVSensorBlocks;

      // A true result from this call means a conflict was found, not that validation passed.
      if (czgSvValidationService.ValidationChangeDspFrequency(frequency, svSensorBlocks))
        verificationResult.AddConfigErrorMessage(Resources.DspFrequencyErrorSvAsdu);
    }
  }
}
