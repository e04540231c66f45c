/*
 * Extends the base save by writing each item's name parameter through the resource-aware writer at
 * parameter 5, after the base has written Ru there. Keys are one-based positions, as the 4_5_0_9
 * loader expects.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgUserDataSaveAlgorithm_4_5_0_9 : CzgUserDataSaveAlgorithm_4_5_0_3
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgUserData userData)
        {
            base.SaveComponentData(componentWriter, userData);
            var writer = componentWriter.DocumentWriter;
            for (int i = 0; i < userData.DataItems.Count; i++)
            {
                var item = userData.DataItems[i];
                var index = i + 1;

                writer.WriteElementNamedParameterToResource(CzgUserData.UserDataSectionName, index, 5, item.Name_Param);
            }
        }
    }
}
