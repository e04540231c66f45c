/*
 * After the base load, each item's name parameter is read again through the resource-aware reader
 * at parameter 5, using the item's one-based position in DataItems as the element key.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgUserDataLoadAlgorithm_4_5_0_9 : CzgUserDataLoadAlgorithm_4_5_0_3
    {
        protected override void LoadComponentData(IETALReader reader, string componentName, CzgUserData userData)
        {
            base.LoadComponentData(reader, componentName, userData);

            for (int i = 0; i < userData.DataItems.Count; i++)
            {
                var item = userData.DataItems[i];
                var index = i + 1;
                reader.ReadElementNamedParameterFromResource(CzgUserData.UserDataSectionName, index, 5, string.Empty, item.Name_Param);
            }
        }
    }
}
