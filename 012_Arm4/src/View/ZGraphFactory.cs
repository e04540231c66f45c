/*
 * Recognises nine base names and, for each, supplies the graph to build, the characteristic curves
 * and the vector indices returned by GetZVectorIndex, GetIVectorIndex and GetUVectorIndex. Every
 * lookup upper-cases the name with the current culture before matching. IsZ accepts exactly the
 * names the GetZGraph switch handles, which is why ProtectGraphFactory2 can hand those names over
 * without a null check. FZGraph subtracts the protection's input count from GetZVectorIndex to
 * find its first phase.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Protects;

namespace Arm4.View
{
    internal class ZGraphFactory
    {
        /// <summary>
        /// Constants are upper-case because every comparison is made against an upper-cased name.
        /// </summary>
        public const string FIndex = "B_Z_AB<3ST";
        public const string FzIndex = "B_FZETNEW";
        public const string ZIndex = "B_FF<_W_DZ";
        public const string ZIndex1 = "B_1Z<_W_DZ";
        public const string ZIndex2 = "B_3Z<";
        public const string ZIndex3 = "B_1Z<";
        public const string ZIndex4 = "B_3Z<_U";
        public const string ZIndex5 = "B_3Z<_W_DZ";
        public const string ZIndex6 = "B_3Z<_I";

        /// <summary>
        /// B_FZETNEW gets FZGraph, B_Z_AB&lt;3ST gets FGraph, and the seven other names get
        /// ZGraph2; any other name returns null.
        /// </summary>
        public static Graph GetZGraph(T200 terminal, CzgProtect2 czgProtect, Control control)
        {
            switch (czgProtect.LzgProtect.BaseProtectName.ToUpper(System.Globalization.CultureInfo.CurrentCulture))
            {
                case ZIndex:
                case ZIndex1:
                case ZIndex2:
                case ZIndex3:
                case ZIndex4:
                case ZIndex5:
                case ZIndex6:
                    return new ZGraph2(control, terminal, czgProtect);
                case FIndex:
                    return new FGraph(control, terminal, czgProtect);
                case FzIndex:
                    return new FZGraph(control, terminal, czgProtect);
            }
            return null;
        }

        /// <summary>
        /// Returns 12 for B_3Z&lt;, B_3Z&lt;_U, B_3Z&lt;_W_DZ and B_3Z&lt;_I, and 8 for everything
        /// else, including unknown names, so the cases that return 8 give the same result as the
        /// default.
        /// </summary>
        public static int GetZVectorIndex(CzgProtect2 protect)
        {
            switch (protect.LzgProtect.BaseProtectName.ToUpper(System.Globalization.CultureInfo.CurrentCulture))
            {
                case ZIndex:
                case ZIndex3:
                case ZIndex1:
                    return 8;
                case ZIndex2:
                case ZIndex4:
                case ZIndex5:
                case ZIndex6:
                    return 12;
                case FIndex:
                    return 8;
                case FzIndex:
                    return 8;
            }
            return 8;
        }
        /// <summary>
        /// Returns 6 for every recognised name and 2 for any other name.
        /// </summary>
        public static int GetIVectorIndex(CzgProtect2 protect)
        {
            switch (protect.LzgProtect.BaseProtectName.ToUpper(System.Globalization.CultureInfo.CurrentCulture))
            {
                case ZIndex:
                case ZIndex3:
                case ZIndex1:
                    return 6;
                case ZIndex2:
                case ZIndex4:
                case ZIndex5:
                case ZIndex6:
                    return 6;
                case FIndex:
                    return 6;
                case FzIndex:
                    return 6;
            }
            return 2;
        }
        /// <summary>
        /// Returns 9 for the four B_3Z&lt; names, 7 for the other recognised names and 2 for
        /// unknown ones.
        /// </summary>
        public static int GetUVectorIndex(CzgProtect2 protect)
        {
            switch (protect.LzgProtect.BaseProtectName.ToUpper(System.Globalization.CultureInfo.CurrentCulture))
            {
                case ZIndex:
                case ZIndex3:
                case ZIndex1:
                    return 7;
                case ZIndex2:
                case ZIndex4:
                case ZIndex5:
                case ZIndex6:
                    return 9;
                case FIndex:
                    return 7;
                case FzIndex:
                    return 7;
            }
            return 2;
        }
        /// <summary>
        /// A null zcode throws on ToUpper.
        /// </summary>
        public static bool IsZ(string zcode)
        {
            zcode = zcode.ToUpper(System.Globalization.CultureInfo.CurrentCulture);

            if (zcode == FIndex || zcode == ZIndex || zcode == FzIndex || zcode == ZIndex1 || zcode == ZIndex2 || zcode == ZIndex3 || zcode == ZIndex4 || zcode == ZIndex5 || zcode == ZIndex6) return true;
            return false;
        }

        /// <summary>
        /// Delegates to the static GetCharacteristic of the matching graph class, so the curves can
        /// be had without building a graph. Unknown names return null, whereas
        /// FZGraph.GetCharacteristic returns an empty list for a null protection.
        /// </summary>
        public static List<ProtCharacteristicData> GetZCharacteristic(CzgProtect2 czgProtect)
        {
            switch (czgProtect.LzgProtect.BaseProtectName.ToUpper(System.Globalization.CultureInfo.CurrentCulture))
            {
                case FIndex:
                    return FGraph.GetCharacteristic(czgProtect);
                case ZIndex:
                case ZIndex1:
                case ZIndex2:
                case ZIndex3:
                case ZIndex4:
                case ZIndex5:
                case ZIndex6:
                    return ZGraph2.GetCharacteristic(czgProtect);
                case FzIndex:
                    return FZGraph.GetCharacteristic(czgProtect);
            }
            return null;
        }
    }
}
