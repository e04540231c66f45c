/*
 * Writes the group id counters under UserDataIds and each item's seven parameters under UserData,
 * both keyed by one-based position. The order and parameter indexes match what the 4_5_0_3 loader
 * reads.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgUserDataSaveAlgorithm_4_5_0_3 : CzgComponentSaveAlgorithm<CzgUserData>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgUserData userData)
        {
            var writer = componentWriter.DocumentWriter;
            for (int i = 0; i < userData.UserDataIds.Count; i++)
            {
                var id = userData.UserDataIds[i];
                // One-based keys let the loader subtract one to get back the counter index.
                var index = i + 1;
                writer.WriteElementParameter(CzgUserData.UserDataIdsSectionName, index, 0, id);
            }
            for (int i = 0; i < userData.DataItems.Count; i++)
            {
                var item = userData.DataItems[i];
                var index = i + 1;

                writer.WriteElementParameter(CzgUserData.UserDataSectionName, index, 0, item.Group);
                writer.WriteElementParameter(CzgUserData.UserDataSectionName, index, 1, item.Id);
                writer.WriteElementParameter(CzgUserData.UserDataSectionName, index, 2, item.SrcType);
                writer.WriteElementParameter(CzgUserData.UserDataSectionName, index, 3, item.DstType);
                // The loader parses this value back as decimal or as 0x-prefixed hex.
                writer.WriteElementParameter(CzgUserData.UserDataSectionName, index, 4, item.Address);
                writer.WriteElementParameter(CzgUserData.UserDataSectionName, index, 5, item.Name_Param.Ru);
                writer.WriteElementParameter(CzgUserData.UserDataSectionName, index, 6, item.Name_Param.En);
            }
        }
    } 
}
