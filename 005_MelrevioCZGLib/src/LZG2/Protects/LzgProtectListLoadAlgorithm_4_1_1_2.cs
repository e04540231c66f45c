using System;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.LZG2.Protects
{
    class LzgProtectListLoadAlgorithm_4_1_1_2 : LzgProtectListLoadAlgorithm_4_1_1_0
    {
        protected override void Load(IETALReader lzgReader, LzgProtectsList2 protectsList)
        {
            base.Load(lzgReader, protectsList);

            foreach (LzgProtect2 protect in protectsList)
            {
                String protectSett = protect.BaseProtectName;
                if (String.IsNullOrEmpty(protectSett) || !lzgReader.SectionExists(protectSett))
                    continue;
                IETALSectionReader protSett = lzgReader.Section(protectSett);

                LoadProtectVersion(protSett, protect);
            }
        }

        protected virtual void LoadProtectVersion(IETALSectionReader componentReader, LzgProtect2 lzgProtect)
        {
            IETALReader lzgReader = componentReader.DocumentReader;
            String component = componentReader.SectionName;
            // A "ver" record with fewer than two parameters leaves Version unchanged. A record
            // holding 2 and 3 gives 2.3.0.0.
            if (lzgReader.GetRecordParametersCount(component, "ver") < 2)
                return;

            int major = lzgReader.ReadElementParameterAsInt(component, "ver", 0, 1);
            int minor = lzgReader.ReadElementParameterAsInt(component, "ver", 1, 0);
            lzgProtect.Version = new CZGVersion(major, minor, 0, 0);
        }
    }
}
