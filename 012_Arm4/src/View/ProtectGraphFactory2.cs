/*
 * Chooses the graph class for a protection from its base name. Names that ZGraphFactory recognises
 * are handed to it first; the rest are upper-cased with the current culture and matched against
 * the constants below, so matching ignores case. HasProtectGraph returns true for exactly the
 * names GetProtectGraph can build, so it tells in advance whether GetProtectGraph will return
 * null. IsReactingBody recognises a smaller subset of the names that get a ReactingBodyGraph.
 */
using System;
using Melrevio.CZGLib.CZG2.Protects;
using System.Windows.Forms;
using Arm4.Model;

namespace Arm4.View
{
    /// <summary>
    /// Every method reads czgProtect.LzgProtect.BaseProtectName, so the protection, its LzgProtect
    /// and the name must all be non-null.
    /// </summary>
    class ProtectGraphFactory2
    {
        /// <summary>
        /// Base-name constants, all upper-case so they can match the upper-cased name.
        /// </summary>
        const string IdG2Index = "B_IDG2";
        const string IdG3Index = "B_IDG3";
        const string IdT2Index = "B_IDT2";
        const string IdT3Index = "B_IDT3";
        const string IdT3NewIndex = "B_IDT_3_NEW";
        const string Id5 = "B_ID5";

        const string ALARIndex = "B_ALAR_F";
        const string ALARFMIndex = "B_ALAR_FM";

        const string I1Index = "B_I_IO";
        const string I2Index = "B_I2";

        const string UPRO_more = "B_UPRO>";
        const string UPRO_more_fast = "B_UPRO>_FAST";
        const string IPRO_more = "B_IPRO>";
        const string IPRO_more_fast = "B_IPRO>_FAST";
        const string UTRO_more = "B_UTRO>";
        const string UTRO_more_fast = "B_UTRO>_FAST";
        const string ITRO_more = "B_ITRO>";
        const string ITRO_more_fast = "B_ITRO>_FAST";
        const string UPRO_less = "B_UPRO<";
        const string IPRO_less = "B_IPRO<";
        const string UTRO_less = "B_UTRO<";
        const string UTRO_less_fast = "B_UTRO<_FAST";
        const string ITRO_less = "B_ITRO<";
        const string ITRO_less_fast = "B_ITRO<_FAST";
        const string UoG = "B_U0>";
        const string UoG_fast = "B_U0>_FAST";
        const string U_more = "B_UPRO>(L)";
        const string Um_more = "B_UMIN>";
        const string B_MCP = "B_MCP";
        const string UTRO_less_L = "B_UTRO<(L)";
        const string UTRO_less_L_fast = "B_UTRO<(L)_FAST";
        const string KIN = "B_KIN";
        const string RE = "B_RE<";

        const string UN_100 = "B_UN(100)";
        const string INF25 = "B_R_INF25";

        /// <summary>
        /// Z names return whatever ZGraphFactory builds, and that is never null for a name IsZ
        /// accepts; unknown names give null.
        /// </summary>
        public static Graph GetProtectGraph(CzgProtect2 czgProtect, Control control, T200 terminal)
        {
            // IsZ upper-cases the name itself, so it is passed as is.
            if (ZGraphFactory.IsZ(czgProtect.LzgProtect.BaseProtectName)) return ZGraphFactory.GetZGraph(terminal, czgProtect, control);
            switch (czgProtect.LzgProtect.BaseProtectName.ToUpper(System.Globalization.CultureInfo.CurrentCulture))
            {
                case IdG2Index:
                case IdG3Index:
                case IdT2Index:
                case IdT3Index:
                case IdT3NewIndex:
                case Id5:
                    return new IdGGraphic(control, terminal, czgProtect);
                case I1Index:
                case I2Index:
                    return new IntegralGraphicBase(control, terminal, czgProtect);
                // Twenty-two names, including the fast and (L) variants, all map to
                // ReactingBodyGraph.
                case UPRO_more:
                case IPRO_more:
                case UTRO_more:
                case ITRO_more:
                case UPRO_more_fast:
                case IPRO_more_fast:
                case UTRO_more_fast:
                case ITRO_more_fast:
                case UPRO_less:
                case IPRO_less:
                case UTRO_less:
                case ITRO_less:
                case UTRO_less_fast:
                case ITRO_less_fast:
                case KIN:
                case UoG:
                case UoG_fast:
                case U_more:
                case Um_more:
                case B_MCP:
                case UTRO_less_L:
                case UTRO_less_L_fast:
                    return new ReactingBodyGraph(control, terminal, czgProtect);
                case ALARIndex:
                case ALARFMIndex:
                    return new ALARGraphic(control, terminal, czgProtect);
                case UN_100:
                    return new Un100Graph(control, terminal, czgProtect);
            }
            return null;
        }

        /// <summary>
        /// Lists the same names as GetProtectGraph; a name added to one switch and not the other
        /// makes the two disagree.
        /// </summary>
        public static bool HasProtectGraph(CzgProtect2 czgProtect)
        {
            if (ZGraphFactory.IsZ(czgProtect.LzgProtect.BaseProtectName)) return true;
            switch (czgProtect.LzgProtect.BaseProtectName.ToUpper(System.Globalization.CultureInfo.CurrentCulture))
            {
                case IdG2Index:
                case IdG3Index:
                case IdT2Index:
                case IdT3Index:
                case IdT3NewIndex:
                case Id5:
                    return true;
                case I1Index:
                case I2Index:
                    return true;
                case UPRO_more:
                case IPRO_more:
                case UTRO_more:
                case ITRO_more:
                case UPRO_more_fast:
                case IPRO_more_fast:
                case UTRO_more_fast:
                case ITRO_more_fast:
                case UPRO_less:
                case IPRO_less:
                case UTRO_less:
                case ITRO_less:
                case UTRO_less_fast:
                case ITRO_less_fast:
                case KIN:
                case UoG:
                case UoG_fast:
                case U_more:
                case Um_more:
                case B_MCP:
                case UTRO_less_L:
                case UTRO_less_L_fast:
                    return true;
                case ALARIndex:
                case ALARFMIndex:
                    return true;
                case UN_100:
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true for 17 of the 22 ReactingBodyGraph names. B_KIN, B_UPRO&gt;(L), B_MCP,
        /// B_UTRO&lt;(L) and B_UTRO&lt;(L)_FAST get that graph but return false here.
        /// </summary>
        public static bool IsReactingBody(CzgProtect2 czgProtect)
        {
            switch (czgProtect.LzgProtect.BaseProtectName.ToUpper(System.Globalization.CultureInfo.CurrentCulture))
            {
                case UPRO_more:
                case IPRO_more:
                case UTRO_more:
                case ITRO_more:
                case UPRO_more_fast:
                case IPRO_more_fast:
                case UTRO_more_fast:
                case ITRO_more_fast:
                case UPRO_less:
                case IPRO_less:
                case UTRO_less:
                case ITRO_less:
                case UTRO_less_fast:
                case ITRO_less_fast:
                case UoG:
                case UoG_fast:
                case Um_more:
                    return true;
            }
            return false;
        }
    }
}
