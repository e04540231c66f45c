using System;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class ProjectParametersVerificationRule : CzgConfigVerificationRule
    {
        public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var lzg = CZG.Version.CZGVersionsRegistry.GetLzgVersionForCzg(czgConfig.CzgVersion); 
            if (czgConfig.LzgVersion < lzg)
            {
                var dot = '.';
                // Takes major, minor and release from the LZG version but the build number from
                // the CZG version. The result is passed as the second format argument.
                var stringBuilder = $"{czgConfig.LzgVersion.Major}{dot}{czgConfig.LzgVersion.Minor}{dot}{czgConfig.LzgVersion.Release}{dot}{czgConfig.CzgVersion.Build}";


                verificationResult.AddWarningMessage(String.Format(Resources.LZGversionBelowRecommended, czgConfig.LzgVersion, stringBuilder)); 
            }
            if (czgConfig.AdvVersion == "4.3.0.9" && czgConfig.OldAdvVersion <= "4.3.0.8")
                return;

            if (czgConfig.CzgVersion < "4.5.0.9" || czgConfig.CzgVersion == "5.0.0.0" || czgConfig.CzgVersion == "5.0.0.1")
                return;

            // Reads the archive header version from the file named by the configuration.
            ArhVersion arhVersion = ArhFile.GetArhVersion(czgConfig.FileName);
            if (arhVersion < ArhVersion.HeaderVerion4)
                verificationResult.AddWarningMessage(Resources.ProjectParametersVerificationRule_OutdatedVersionOfArchive); //В конфигурации установлена устаревшая версия файла архива. После сохранения конфигурации будет установлена версия 4.
        }
    }
}
