/*
 * Maps the base name of a protection setting to the graph object that draws it, and answers yes/no
 * questions about which group a protection name belongs to. Names that ZGraphFactory recognizes
 * are handed to it first. Every other name is upper-cased and compared with the constant strings
 * below, so stored names match regardless of their case. All members are static and keep no state.
 */
namespace Melrevio.ARM.ARMGraph2
{
    using Melrevio.ARM.ARMGraph;
    using Melrevio.ARMLib.Terminals;
    using Melrevio.ARMLib.Terminals.TerminalE3;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Protects;
    using Melrevio.CZGLib.DZG;
    using System;
    using System.Windows.Forms;

    public class ProtectGraphFactory2
    {
        #region Константы

        /// <summary>
        /// Base protection names, written upper-case because every comparison in this class is made
        /// against the upper-cased name.
        /// </summary>
        private const string IdG2Index = "B_IDG2";
        private const string IdG3Index = "B_IDG3";
        private const string IdT2Index = "B_IDT2";
        private const string IdT3Index = "B_IDT3";
        private const string IdT3NewIndex = "B_IDT_3_NEW";
        private const string Id5 = "B_ID5";
        private const string IPIndex = "B_IP_W_DTR";
        private const string ALARIndex = "B_ALAR_F";
        private const string ALARFMIndex = "B_ALAR_FM";
        private const string I1Index = "B_I_IO";
        private const string I2Index = "B_I2";

        private const string UPRO_more = "B_UPRO>";
        private const string IPRO_more = "B_IPRO>";
        private const string UTRO_more = "B_UTRO>";
        private const string ITRO_more = "B_ITRO>";
        private const string UPRO_less = "B_UPRO<";
        private const string IPRO_less = "B_IPRO<";
        private const string UTRO_less = "B_UTRO<";
        private const string ITRO_less = "B_ITRO<";
        private const string UoG = "B_U0>";
        private const string U_more = "B_UPRO>(L)";
        private const string Um_more = "B_UMIN>";
        private const string B_MCP = "B_MCP";
        private const string UTRO_less_L = "B_UTRO<(L)";
        private const string KIN = "B_KIN";
        private const string RE = "B_RE<";
        private const string UN_100 = "B_UN(100)";
        private const string INF25 = "B_R_INF25";
        #endregion


        public static ARMGraph.Graph GetProtectGraph(CzgProtect2 czgProtect, Control control, Terminal terminal)
        {
            // This check runs before the switch, so a name ZGraphFactory accepts gets its graph
            // even if it also equals one of the constants below.
            if (ZGraphFactory.IsZ(czgProtect.LzgProtect.BaseProtectName))
            {
                return ZGraphFactory.GetZGraph(terminal, czgProtect, control);
            }

            // Each case group selects one graph class. A name that is not listed, including B_RE<
            // and B_R_INF25, yields null, and callers must handle that.
            switch (czgProtect.LzgProtect.BaseProtectName.ToUpper())
            {
                // These six names share IdGGraphic, and the three names in the next group share
                // IntegralGraphicBase.
                case IdG2Index: case IdG3Index:
                case IdT2Index: case IdT3Index: case IdT3NewIndex: case Id5:
                    return new IdGGraphic(control, terminal, czgProtect);
                case IPIndex:
                case I1Index: case I2Index:
                    return new IntegralGraphicBase(control, terminal, czgProtect);
                case UPRO_more:
                case IPRO_more:
                case UTRO_more:
                case ITRO_more:
                case UPRO_less:
                case IPRO_less:
                case UTRO_less:
                case ITRO_less:
                case KIN:
                case UoG:
                case U_more:
                case Um_more:
                case B_MCP:
                case UTRO_less_L:
                    return new ReactingBodyGraph(control, terminal, czgProtect);
                case ALARIndex:
                case ALARFMIndex:
                    return new ALARGraphic(control, terminal, czgProtect);
                case UN_100:
                    return new Un100Graph(control, terminal, czgProtect);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only the ten names below count here. B_KIN, B_UPRO&gt;(L), B_MCP and B_UTRO&lt;(L) are
        /// drawn with ReactingBodyGraph by GetProtectGraph but return false from this method.
        /// </summary>
        public static bool IsReactingBody(CzgProtect2 czgProtect)
        {
            string name = czgProtect.LzgProtect.BaseProtectName.ToUpper();
            switch (name)
            {
                case UPRO_more:
                case IPRO_more:
                case UTRO_more:
                case ITRO_more:
                case UPRO_less:
                case IPRO_less:
                case UTRO_less:
                case ITRO_less:
                case UoG:
                case Um_more:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The empty-name test comes first, so a null or empty base name returns false without
        /// reaching ToUpper. The comparison ignores case, so "b_re&lt;" also matches.
        /// </summary>
        public static bool IsReProtect(CzgProtect2 czgProtect)
        {
            if (!string.IsNullOrEmpty(czgProtect.LzgProtect.BaseProtectName) && czgProtect.LzgProtect.BaseProtectName.ToUpper() == RE)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same test as IsReProtect, but against B_R_INF25.
        /// </summary>
        public static bool IsInf25Protect(CzgProtect2 czgProtect)
        {
            if (!string.IsNullOrEmpty(czgProtect.LzgProtect.BaseProtectName) && czgProtect.LzgProtect.BaseProtectName.ToUpper() == INF25)
            {
                return true;
            }

            return false;
        }

        public static IntegralGraphicBase GetIntegralProtectGraph(CzgProtect2 czgProtect, Control control, CzgConfig2 czgConfig)
        {
            return null;
        }


    }
}
