using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using System;
using NLog;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.LZG2
{
    internal class LzgUnitListLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            Load(lzgReader, (LZGUnitList)component);
        }

        protected virtual void Load(IETALReader lzgLoader, LZGUnitList unitList)
        {
            LZGConfig lzgConfig = unitList.Owner;
            string groupComponentName = unitList.GroupSectionName;
            string unitListComponentName = unitList.ComponentName;

            if (lzgConfig.LZGVersion >= "4.1.0.3")
            {
                // Adding 1 makes the loop cover element numbers 1 through the count; with 3
                // groups, idx takes 1, 2 and 3.
                int groupCount = lzgLoader.GetElementsCount(groupComponentName) + 1;
                for (int idx = 1; idx < groupCount; idx++)
                {
                    string key = lzgLoader.ReadElementParameterAsString(groupComponentName, idx, 0, string.Empty);
                    string groupNameRu = lzgLoader.ReadElementParameterAsString(groupComponentName, idx, 1, string.Empty);
                    string groupNameEn = groupNameRu;
                    unitList.Groups.Add(new UnitGroup(key, groupNameRu, groupNameEn));
                }
            }

            int unitListCount = lzgLoader.GetElementsCount(unitListComponentName);
            for (int idx = 0; idx < unitListCount; idx++)
            {
                // The key comes from the unit list itself, not from the reader.
                string key = unitList.GetUnitKey(idx);
                bool isCompiled = lzgLoader.ReadElementParameterAsBool(unitListComponentName, key, 2, false);
                string expression = lzgLoader.ReadElementParameterAsString(unitListComponentName, key, 3, string.Empty);

                UnitGroup unitGroup = null;
                if (lzgConfig.LZGVersion >= "4.1.0.3")
                {
                    // Parameter 6 is 1-based; a missing value gives -1, which falls outside
                    // Groups, so the lookup throws, a warning is logged and the unit gets no
                    // group.
                    int groupIndex = lzgLoader.ReadElementParameterAsInt(unitListComponentName, key, 6, 0) - 1;
                    try
                    {
                        unitGroup = unitList.Groups[groupIndex];
                    }
                    catch (Exception)
                    {
                        LogManager.GetLogger("Melrevio.CZGGenerator").Warn(Resources.ErrorDataLoad);
                    }
                }
                unitList.Add(new LZGUnit(
                    name: new LZGLangStringParameter(lzgLoader.ReadElementParameterAsString(unitListComponentName, key, 0, string.Empty), lzgLoader.ReadElementParameterAsString(unitListComponentName, key, 4, string.Empty), ""),
                    lcdName: new LZGLangStringParameter(lzgLoader.ReadElementParameterAsString(unitListComponentName, key, 1, string.Empty), lzgLoader.ReadElementParameterAsString(unitListComponentName, key, 5, string.Empty), ""),
                    canBeNominal: isCompiled,
                    nominalName: expression,
                    _group: unitGroup));
            }
        }
    }
}
