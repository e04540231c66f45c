using Melrevio.ARMLib.Terminals;
using static Melrevio.Common.Types;

namespace Melrevio.ARMLib.Data
{
    /// <summary>
    /// Tag of a node of the terminals' menu tree: the menu line, the rights the user has on its form, and the terminal.
    /// </summary>
    public class ARMMenuInfo
    {
        public XmlCommon XmlData;
        public FormMode TermFormMode;
        public BaseTerminal Terminal;

        public ARMMenuInfo(XmlCommon xmlData, FormMode termFormMode, BaseTerminal terminal)
        {
            XmlData = xmlData;
            TermFormMode = termFormMode;
            Terminal = terminal;
        }
    }
}
