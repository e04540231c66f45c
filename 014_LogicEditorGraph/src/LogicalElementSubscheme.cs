/*
 * A serializable scheme, built with a null base argument, that requires unique element names and
 * can switch emulation on or off for all of its elements at once.
 */
using LogicEditor.Graph.LogicElements;

namespace LogicEditor.Graph
{
    [System.Serializable]
    public class LogicalElementSubscheme : LogicScheme
    {
        public LogicalElementSubscheme() : base(null)
        {
        }

        public override bool ElementNameShouldBeUnique
        {
            get { return true; }
        }

        internal void SetEmulation(bool emulation)
        {
            foreach (LogicSchemeElement element in Elements)
            {
                element.SetEmulation(emulation);
            }
        }

        public ILogicSchemeEditor SchemeEditor { get; set; }
    }
}
