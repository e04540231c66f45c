/*
 * Structural equality helpers for groups, string items and the three item lists. Two lists match
 * when their counts agree and each element matches the element at the same index in the other
 * list, so content decides rather than object identity.
 */
using System.Linq;

namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    public static class OpControlSettingsExtention
    {
        public static bool StructEquals(this OcsGroup g1, OcsGroup g2)
        {
            // Identical references, including two nulls, are equal. Otherwise group names decide,
            // so distinct group objects with the same name match.
            if (g1 == g2)
                return true;
            return g1?.GroupName == g2?.GroupName;
        }

        public static bool StructEquals(this OcsGroupList gl1, OcsGroupList gl2)
        {
            if (gl1 == null || gl2 == null)
                return false;
            if (gl1.Count != gl2.Count)
                return false;
            // The indexed Where pairs each group with the group at the same position in the other
            // list, and Any stops at the first mismatch.
            return !gl1.Where((ocsGroup, i) => !ocsGroup.StructEquals(gl2[i])).Any();
        }

        public static bool StructEquals(this CzgStringItem item1, CzgStringItem item2)
        {
            if (item1 == null || item2 == null)
                return false;
            return item1.Name == item2.Name;
        }

        public static bool StructEquals(this VirtualKeyOcsItemList vl1, VirtualKeyOcsItemList vl2)
        {
            if (vl1 == null || vl2 == null)
                return false;
            if (vl1.Count != vl2.Count)
                return false;
            return !vl1.Where((ocsItem, i) => !ocsItem.StructEquals(vl2[i])).Any();
        }

        public static bool StructEquals(this MatrixOcsItemList ml1, MatrixOcsItemList ml2)
        {
            if (ml1 == null || ml2 == null)
                return false;
            if (ml1.Count != ml2.Count)
                return false;
            return !ml1.Where((ocsItem, i) => !ocsItem.StructEquals(ml2[i])).Any();
        }

        public static bool StructEquals(this VariableOcsItemList vl1, VariableOcsItemList vl2)
        {
            if (vl1 == null || vl2 == null)
                return false;
            if (vl1.Count != vl2.Count)
                return false;
            return !vl1.Where((ocsItem, i) => !ocsItem.StructEquals(vl2[i])).Any();            
        }
    }
}
