/*
 * Reads user data only when both sections exist. The per-group id counters are read first, then
 * one item is built for each key in the UserData section from parameters 0 through 6.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgUserDataLoadAlgorithm_4_5_0_3 : CzgComponentLoadAlgorithm2<CzgUserData>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CzgUserData userData)
        {
            if (!czgLoader.SectionExists(CzgUserData.UserDataIdsSectionName) || !czgLoader.SectionExists(CzgUserData.UserDataSectionName))
                return;

            List<string> keys = czgLoader.GetElementsKeys(CzgUserData.UserDataIdsSectionName);
            foreach (var key in keys)
            {
                // Keys are one-based group numbers, so key "2" sets UserDataIds[1], and a missing
                // value defaults to 1. The counter list must already have that many entries from
                // the constructor.
                var index = int.Parse(key) - 1;
                var id = czgLoader.ReadElementParameterAsInt(CzgUserData.UserDataIdsSectionName, key, 0, 1);
                userData.UserDataIds[index] = id;
            }

            keys = czgLoader.GetElementsKeys(CzgUserData.UserDataSectionName);
            foreach (var key in keys)
            {
                // Group is assigned first in the initializer because its setter resets Id and both
                // types; assigning those afterwards keeps the stored values.
                var item = new CzgUserDataItem(userData)
                {
                    Group = czgLoader.ReadElementParameterAsInt(CzgUserData.UserDataSectionName, key, 0, 0),
                    Id = czgLoader.ReadElementParameterAsInt(CzgUserData.UserDataSectionName, key, 1, 0),
                    SrcType = czgLoader.ReadElementParameterAsInt(CzgUserData.UserDataSectionName, key, 2, 0),
                    DstType = czgLoader.ReadElementParameterAsInt(CzgUserData.UserDataSectionName, key, 3, 0)
                };
                String address = czgLoader.ReadElementParameterAsString(CzgUserData.UserDataSectionName, key, 4, string.Empty);
                // The address may be stored as decimal or as "0x"-prefixed hex: "26" and "0x1A"
                // both give 26, and an empty string gives 0.
                if (string.IsNullOrEmpty(address))
                    item.Address = 0;
                else if (address.StartsWith("0x"))
                    item.Address = Convert.ToInt32(address, 16);
                else
                    item.Address = Convert.ToInt32(address);
                // Parameters 5 and 6 hold the Ru and En name texts.
                item.Name_Param.Ru = czgLoader.ReadElementParameterAsString(CzgUserData.UserDataSectionName, key, 5, string.Empty);
                item.Name_Param.En = czgLoader.ReadElementParameterAsString(CzgUserData.UserDataSectionName, key, 6, string.Empty);

                userData.DataItems.Add(item);
            }
        }
    }
}
