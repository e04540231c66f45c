/*
 * Runs the base unit list load and then refreshes the names of every group and unit from named
 * resources. A group's name comes from parameter 0 of its 1-based element, and a unit's name and
 * LCD name come from parameters 0 and 1 under its key. Groups and units are matched by position,
 * so the base load must have created them in element order.
 */
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using NLog;

namespace Melrevio.CZGLib.LZG2
{
    internal class LzgUnitListLoadAlgorithm_4_1_0_9 : LzgUnitListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgLoader, LZGUnitList unitList)
        {
            base.Load(lzgLoader, unitList);

            string groupComponentName = unitList.GroupSectionName;
            string unitListComponentName = unitList.ComponentName;

            int groupCount = lzgLoader.GetElementsCount(groupComponentName) + 1;
            for (int idx = 1; idx < groupCount; idx++)
            {
                UnitGroup group = unitList.Groups[idx - 1];
                lzgLoader.ReadElementNamedParameterFromResource(groupComponentName, idx, 0, string.Empty, group.GroupName_Param);
            }

            int unitListCount = lzgLoader.GetElementsCount(unitListComponentName);
            for (int idx = 0; idx < unitListCount; idx++)
            {
                string key = unitList.GetUnitKey(idx);
                LZGUnit unit = unitList[idx];
                lzgLoader.ReadElementNamedParameterFromResource(unitListComponentName, key, 0, string.Empty, unit.Name_Param);
                lzgLoader.ReadElementNamedParameterFromResource(unitListComponentName, key, 1, string.Empty, unit.LCDName_Param);
            }
        }
    }
}
