using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 019's editor points the configurator's logic views (031 LogicViewForm/LogicView2) build on: the
    /// add-elements hook they extend to register elements in the config, and restoring the scheme
    /// from a memento (what the document's command manager does on undo of a config command).
    /// </summary>
    public class LogicViewsTests
    {
        // The editor needs an X display under Mono; LogicEditorTests starts a private Xvfb if none is set.
        static LogicViewsTests() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LogicEditorTests).TypeHandle);

        private sealed class View : LogicEditor.LogicSchemeEditor
        {
            public readonly List<LogicSchemeElement> Registered = new List<LogicSchemeElement>();
            public View() { LogicScheme = new LogicEditor.MainLogicScheme(); }
            public void AddElements(params LogicSchemeElement[] elements) { AddElementsIntoLogicSchemeCommand_Execute(elements); }

            protected override void AddElementsIntoLogicSchemeCommand_Executing(IList<LogicSchemeElement> addingElements)
            {
                base.AddElementsIntoLogicSchemeCommand_Executing(addingElements);
                Registered.AddRange(addingElements);
            }
        }

        private static CommonElement Element(CommonElementType type, int x)
        {
            return new CommonElement(new Point(x, 20), new Size(40, 40)) { CommonElementType = type };
        }

        [Fact]
        public void AddHookSeesAddedElementsAndMementoRestoresTheEarlierScheme()
        {
            using (var view = new View())
            {
                var and = Element(CommonElementType.And, 20);
                view.AddElements(and);
                var memento = view.LogicScheme.GetMemento();
                view.AddElements(Element(CommonElementType.Or, 200));
                Assert.Equal(2, view.Registered.Count);
                Assert.Equal(2, view.Elements.OfType<CommonElement>().Count());

                view.RestoreFromMemento(memento);
                Assert.Equal(CommonElementType.And, Assert.Single(view.Elements.OfType<CommonElement>()).CommonElementType);
                Assert.True(view.SchemeChanged);
            }
        }
    }
}
