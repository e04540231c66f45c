/*
 * Maps a protection's upper-cased base name onto a graph class, three vector index numbers and a
 * characteristic point list, so callers get matching results from one name. Every method switches
 * on the same nine codes: seven go to ZGraph2, FIndex to FGraph and FzIndex to FZGraph. Names
 * outside the set give null from GetZGraph and GetZCharacteristic and fallback numbers from the
 * index getters. IsZ returns true for exactly the names these switches recognise, so a caller can
 * test a name before building a graph.
 */
using System.Collections.Generic;
using Melrevio.ARM.ARMGraph;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG2.Protects;

namespace Melrevio.ARM.ARMGraph2
{
    public class ZGraphFactory
    {
        /// <summary>
        /// The incoming name is upper-cased before every comparison, so these codes only match
        /// because their letters are already upper case.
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
        /// Each recognised graph gets the same control, terminal and protection; an unrecognised
        /// name returns null, so callers must check the result.
        /// </summary>
        public static Graph GetZGraph(Terminal terminal, CzgProtect2 czgProtect, System.Windows.Forms.Control control)
        {
            switch (czgProtect.LzgProtect.BaseProtectName.ToUpper())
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
                default:
                    return null;
            }
        }
        /// <summary>
        /// ZIndex, ZIndex1 and ZIndex3 give 8 while ZIndex2, ZIndex4, ZIndex5 and ZIndex6 give 12;
        /// FIndex, FzIndex and unknown names also give 8, so only the second Z group differs.
        /// </summary>
        public static int GetZVectorIndex(CzgProtect2 protect)
        {
            switch (protect.LzgProtect.BaseProtectName.ToUpper())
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
                default:
                    return 8;
            }
        }
        /// <summary>
        /// Every recognised name gives 6 and only an unrecognised name falls back to 2.
        /// </summary>
        public static int GetIVectorIndex(CzgProtect2 protect)
        {
            switch (protect.LzgProtect.BaseProtectName.ToUpper())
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
                default:
                    return 2;
            }
        }
        /// <summary>
        /// Follows the same grouping as GetZVectorIndex: 7 for the first Z group, FIndex and
        /// FzIndex, 9 for the second Z group, and 2 for an unknown name.
        /// </summary>
        public static int GetUVectorIndex(CzgProtect2 protect)
        {
            switch (protect.LzgProtect.BaseProtectName.ToUpper())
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
                default:
                    return 2;
            }
        }

        /// <summary>
        /// Upper-cases the code just as the switches do, so a lower-case input such as a mixed-case
        /// name still matches.
        /// </summary>
        public static bool IsZ(string zcode)
        {
            zcode = zcode.ToUpper();
            return (zcode == FIndex || zcode == ZIndex || zcode == FzIndex || zcode == ZIndex1 || zcode == ZIndex2 || zcode == ZIndex3 || zcode == ZIndex4 || zcode == ZIndex5 || zcode == ZIndex6);
        }

        /// <summary>
        /// Hands off to the static GetCharacteristic of the class GetZGraph would build for the
        /// same name, so the points match the graph; an unknown name gives null.
        /// </summary>
        public static List<ProtCharacteristicData> GetZCharacteristic(CzgProtect2 czgProtect)
        {
            switch (czgProtect.LzgProtect.BaseProtectName.ToUpper())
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
                default:
                    return null;
            }
        }
    }
}
