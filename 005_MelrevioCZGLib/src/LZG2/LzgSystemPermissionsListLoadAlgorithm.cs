using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    internal class LzgSystemPermissionsListLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            Load(lzgReader, (LzgSystemPermissionsList)component);
        }

        protected virtual void Load(IETALReader lzgReader, LzgSystemPermissionsList systemPermission)
        {
            string componentName = systemPermission.ComponentName;
            int count = lzgReader.GetElementsCount(componentName);
            // Positions run from 0 to count − 1. Unlike the loaders that use 1-based element
            // numbers, this one resolves each position to an element key and reads by that key.
            foreach (var number in Enumerable.Range(0, count))
            {
                string accessGroupId = lzgReader.ReadElementKey(componentString: componentName, number: number);
                LzgSystemPermission systemPermissionType = new LzgSystemPermission();
                systemPermission.Add(systemPermissionType);
                systemPermissionType.Name = lzgReader.ReadElementParameterAsString(componentString: componentName, elementKey: accessGroupId, paramNumber: 0, defaultValue: string.Empty);
                systemPermissionType.Description_Param.Ru = lzgReader.ReadElementParameterAsString(componentString: componentName, elementKey: accessGroupId, paramNumber: 1, defaultValue: string.Empty);
                systemPermissionType.Description_Param.En = lzgReader.ReadElementParameterAsString(componentString: componentName, elementKey: accessGroupId, paramNumber: 2, defaultValue: string.Empty);
            }
        }
    }
    internal class LzgSystemPermissionsListLoadAlgorithm_4_1_0_9 : LzgSystemPermissionsListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgReader, LzgSystemPermissionsList permissionsList)
        {
            base.Load(lzgReader, permissionsList);

            string componentName = permissionsList.ComponentName;
            var keys = lzgReader.GetElementsKeys(permissionsList.ComponentName);
            // The loop is bounded by the list's count, and permissions are paired with keys by
            // position, which holds when the base added them in key order.
            for (int idx = 0; idx < permissionsList.Count; idx++)
                lzgReader.ReadElementNamedParameterFromResource(componentName, keys[idx], 1, string.Empty, permissionsList[idx].Description_Param);
        }
    }
    internal class LzgSystemPermissionsListLoadAlgorithm_5_0_0_2 : LzgSystemPermissionsListLoadAlgorithm_4_1_0_9
    {
    }
}
