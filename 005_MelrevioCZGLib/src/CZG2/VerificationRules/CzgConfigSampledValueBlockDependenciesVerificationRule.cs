using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class CzgConfigSampledValueBlockDependenciesVerificationRule : CzgConfigVerificationRule
    {
        public sealed override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // блоки SV должны корректно зависить друг от друга

            var czgConfig2 = (CzgConfig2) czgConfig;

            // Only configurations for which IsCpSvVersion holds are checked; for any other the
            // rule reports nothing.
            if(!CzgConfigExtension.IsCpSvVersion(czgConfig2)) return;

            var dspFreqs = new[] { 500, 600, 1000, 1200 };
            // Any SMV input module requires the working frequency to be one of these values, else
            // one error is added.
            if (czgConfig2.BlockList.Any(block => block.LzgBlock.BlockType == LZG2.Blocks.LzgBlockType2.Module_SmvInput) &&
                !dspFreqs.Contains(czgConfig2.Soft.WorkingFrequency.Frequency))
            {
                verificationResult.AddErrorMessage(Resources.CzgConfigSVBlockDependenciesVerificationRuleDSP, null);
            }

            var svSensorBlocks = czgConfig2.BlockList.SVSensorBlocks;

            // The uniqueness checks span every ASDU of every SVSensor block, owners and reserves
            // together.
            var svListFromSvSensorBlocks =
                svSensorBlocks.SelectMany(x => x.ASDUsOnOwnersAndReservs).ToArray();

            // проверяем на наличие блоков SVSensor
            if(svListFromSvSensorBlocks.IsEmpty()) 
                return;

            // проверяем на повторения во всех блоках SV MAC-адресов
            var macAddressesAreDifferent = svListFromSvSensorBlocks.Select(x => x.SVID.MAC_Address).GroupBy(x => x).Any(g => g.Count() > 1);

            // проверяем на повторения во всех блоках SV App-ID
            var appIdDecAreDifferent = svListFromSvSensorBlocks.Select(x => x.AppIdDec).GroupBy(x => x).Any(g => g.Count() > 1);

            // проверяем на повторения во всех блоках SV AppIdHex
            var appIdHexAreDifferent = svListFromSvSensorBlocks.Select(x => x.AppIdHex).GroupBy(x => x).Any(g => g.Count() > 1);

            // проверяем на повторения во всех блоках SV SVIDs
            var sMV_IDsAreDifferent = svListFromSvSensorBlocks.Select(x => x.SVID.SMV_ID).GroupBy(x => x).Any(g => g.Count() > 1);

            // Despite the variable names, each flag is true when a duplicate exists; one combined
            // message covers all four fields.
            var test = macAddressesAreDifferent || appIdDecAreDifferent || appIdHexAreDifferent || sMV_IDsAreDifferent;

            if (test)
                verificationResult.AddConfigErrorMessage(Resources.ValidationMacOrAppIdOrSvId, null, false, false, true);
        }
    }
}
