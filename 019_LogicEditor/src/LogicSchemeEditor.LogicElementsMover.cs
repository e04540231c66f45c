using Melrevio.CZGLib; using Melrevio.Common; using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor {
    public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor {
        private static partial class LogicElementsMover {
        }
    }

}
