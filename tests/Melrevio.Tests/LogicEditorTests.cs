using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using LogicEditor.Classes;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.SlowLogic;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 014 LogicEditor.Graph: the logic scheme model that the editor (019) and the configurator's
    /// logic views (031) build, save to a .lsf file, load back and emulate; 019 LogicEditor: the
    /// editor's commands with undo/redo, find, the element library file, the legacy LSF import, the compiler's
    /// connection rule, the selection (align) and the slow logic record lines.
    /// </summary>
    public class LogicEditorTests
    {
        /// <summary>
        /// The scheme model's shared cursors are WinForms cursors, which Mono makes only with an X
        /// display: with none set, a private Xvfb (local socket only) is started for this run.
        /// </summary>
        static LogicEditorTests()
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))) return;
            for (var n = 91; n < 120; n++)
            {
                if (File.Exists("/tmp/.X" + n + "-lock")) continue;
                Process xvfb;
                try { xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":" + n + " -nolisten tcp") { UseShellExecute = false }); }
                catch (System.ComponentModel.Win32Exception) { return; }
                for (var i = 0; i < 50 && !File.Exists("/tmp/.X11-unix/X" + n) && !xvfb.HasExited; i++) System.Threading.Thread.Sleep(100);
                if (xvfb.HasExited) continue;
                var display = n;
                AppDomain.CurrentDomain.ProcessExit += (s, e) =>
                {
                    try { xvfb.Kill(); xvfb.WaitForExit(2000); } catch (InvalidOperationException) { }
                    File.Delete("/tmp/.X" + display + "-lock");
                    File.Delete("/tmp/.X11-unix/X" + display);
                };
                Environment.SetEnvironmentVariable("DISPLAY", ":" + n);
                return;
            }
        }

        /// <summary>The editor's scheme (MainLogicScheme in 019) derives from this core; its constructor is protected.</summary>
        private sealed class Scheme : MainLogicSchemeCore { }

        private static CommonElement Element(CommonElementType type, int x)
        {
            return new CommonElement(new Point(x, 20), new Size(40, 40)) { CommonElementType = type };
        }

        /// <summary>The editor (019) with its command of adding elements reachable from the test.</summary>
        private sealed class Editor : LogicEditor.LogicSchemeEditor
        {
            public Editor() { LogicScheme = new LogicEditor.MainLogicScheme(); }
            public void AddElements(params LogicSchemeElement[] elements) { AddElementsIntoLogicSchemeCommand_Execute(elements); }
        }

        [Fact]
        public void EditorCommandAddingAnElementIsUndoneAndRedoneOnTheScheme()
        {
            using (var editor = new Editor())
            {
                editor.AddElements(Element(CommonElementType.And, 20));
                editor.AddElements(Element(CommonElementType.Or, 200));
                Assert.Equal(2, editor.Elements.OfType<CommonElement>().Count());

                editor.Undo();
                Assert.Equal(CommonElementType.And, Assert.Single(editor.Elements.OfType<CommonElement>()).CommonElementType);
                editor.Undo();
                Assert.Empty(editor.Elements.OfType<CommonElement>());
                editor.Undo(); // nothing left to undo
                Assert.Empty(editor.Elements.OfType<CommonElement>());

                editor.Redo();
                editor.Redo();
                Assert.Equal(new[] { CommonElementType.And, CommonElementType.Or },
                    editor.Elements.OfType<CommonElement>().OrderBy(e => e.Location.X).Select(e => e.CommonElementType).ToArray());
            }
        }

        [Fact]
        public void CompileStopsOnAPartlyConnectedGateNamingItButPassesAnUnconnectedOne()
        {
            var scheme = new LogicEditor.MainLogicScheme();
            var and = Element(CommonElementType.And, 20);
            var or = Element(CommonElementType.Or, 200);
            and.Name = "AND1";
            or.Name = "OR1";
            var spare = Element(CommonElementType.Or, 400);
            spare.Name = "SPARE";
            scheme.Elements.AddRange(new LogicSchemeElement[] { and, or, spare });
            scheme.Elements.Add(ComplexLine.CreateVisibleConnection(and.Outputs[0], or.Inputs[0], scheme.GenerateComplexLineID()));

            var error = Assert.Throws<LogicEditor.LogicSchemeCompilerException>(() => scheme.CompileLogicScheme(false));
            Assert.Contains("AND1", error.Message);
            Assert.Contains("OR1", error.Message);
            Assert.DoesNotContain("SPARE", error.Message);
        }

        [Fact]
        public void LibraryFileLoadsItsGroupsAndElementsWithTheSchemesTheyServe()
        {
            var file = Path.Combine(Path.GetTempPath(), "library-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<Library><Elements Name=\"Logic\" UsageInScheme=\"FP|CP\">"
                + "<Element Name=\"AND\" ElementType=\"Common\" CommonElementType=\"And\" UsageInScheme=\"FP\" />"
                + "<Element Name=\"RS\" ElementType=\"Common\" CommonElementType=\"RSTrigger\" UsageInScheme=\"FP|CB\" />"
                + "</Elements></Library>");
            try
            {
                var library = new LogicEditor.LogicLibrary();
                library.Load(file);

                var group = Assert.IsType<LogicEditor.LogicLibraryGroupItem>(Assert.Single(library.Items));
                Assert.Equal(LogicType.FP | LogicType.CP, group.Belonging);
                var items = group.SubItems.Cast<LogicEditor.LogicLibraryElementItem>().ToList();
                Assert.Equal(new[] { "AND(And)", "RS(RSTrigger)" }, items.Select(i => i.Title).ToArray());
                Assert.Equal(new[] { LogicType.FP, LogicType.FP | LogicType.CB }, items.Select(i => i.Belonging).ToArray());
                Assert.IsType<RSTriggerElement>(library.AllLibraryElements[1]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void EditorFindsElementsByPartOfTheirNameOrByTheWholeName()
        {
            using (var editor = new Editor())
            {
                var and = Element(CommonElementType.And, 20);
                var or = Element(CommonElementType.Or, 200);
                and.Name = "AND12";
                or.Name = "ORAND";
                editor.AddElements(and, or);

                Assert.Equal(2, editor.GetListLogicElementsByName(" and ").Count);
                Assert.Same(or, Assert.Single(editor.GetListLogicElementsByName("orand", true)));
                Assert.Empty(editor.GetListLogicElementsByName("AND", true));
            }
        }

        [Fact]
        public void LsfFileImportsItsBlockAsAGateWithItsLabelsAndInvertedInput()
        {
            var options = "Version=1;AddressBuffer1=0x100;AddressBuffer2=0x200;AddressBuffer3=0x300;AddressBuffer4=0x400;AddressBuffer5=0x500;"
                + "AddressBuffer6=0x600;AddressBuffer7=0x700;FixedSize=0;FixedWidth=800;FixedHeight=600;SnapToGrid=1;SnapInOout=1;GridX=10;GridY=10;"
                + "DisplayGrid=1;DisplayVerticalGrid=1;DisplayHorizGrid=1;VerticalGrid=10;HorizGrid=10;GridType=0;InOutColorOne=255;BGColor=16777215;"
                + "GridColor=0;ElColor=0;LineColor=0;BlockFontName=Arial;BlockFontSize=8;BlockFontColor=0;BlockFontStyle=;InOutFontName=Arial;"
                + "InOutFontSize=8;InOutFontColor=0;InOutFontStyle=;TextFontName=Arial;TextFontSize=8;TextFontColor=0;TextFontStyle=";
            var block = "Block1;{;Type=2;Left=100;Top=60;Width=40;Height=40;Input=2;Output=1;InputConditions=01;OutputConditions=0;"
                + "InputNames=IN1;IN2;OutputNames=OUT1;}";
            var file = Path.Combine(Path.GetTempPath(), "legacy-" + Guid.NewGuid().ToString("N") + ".lsf");
            File.WriteAllText(file, (options + ";" + block).Replace(";", "\r\n").Replace("InputNames=IN1\r\nIN2", "InputNames=IN1;IN2") + "\r\n");
            try
            {
                var scheme = new LogicEditor.MainLogicScheme();
                scheme.LoadLSFScheme(file);

                var gate = Assert.Single(scheme.Elements.OfType<CommonElement>());
                Assert.Equal(CommonElementType.And, gate.CommonElementType);
                Assert.Equal(new[] { "IN1", "IN2" }, gate.Inputs.Select(c => c.Label).ToArray());
                Assert.Equal(new[] { ConnectLineMode.Direct, ConnectLineMode.Inverse }, gate.Inputs.Select(c => c.connectLineMode).ToArray());
                Assert.Equal("OUT1", Assert.Single(gate.Outputs).Label);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SchemeSavedToFileLoadsBackWithItsElementsLineAndCompiledLogic()
        {
            var scheme = new Scheme();
            var and = Element(CommonElementType.And, 20);
            var or = Element(CommonElementType.Or, 200);
            scheme.Elements.Add(and);
            scheme.Elements.Add(or);
            scheme.Elements.Add(ComplexLine.CreateVisibleConnection(and.Outputs[0], or.Inputs[0], scheme.GenerateComplexLineID()));

            var file = Path.Combine(Path.GetTempPath(), "logic-" + Guid.NewGuid().ToString("N") + ".lsf");
            try
            {
                scheme.Save(file, "1.0", "AX0 = DM(0x100);", "0x100 And");
                var loaded = new Scheme();
                loaded.Load(file);

                var elements = loaded.Elements.OfType<CommonElement>().OrderBy(e => e.Location.X).ToList();
                Assert.Equal(new[] { CommonElementType.And, CommonElementType.Or }, elements.Select(e => e.CommonElementType).ToArray());
                Assert.Single(loaded.Elements.OfType<ComplexLine>());
                Assert.Same(elements[1].Inputs[0].ConnectedLine, elements[0].Outputs[0].ConnectedLine);
                Assert.Null(elements[1].Inputs[1].ConnectedLine);
                Assert.Equal("AX0 = DM(0x100);", loaded.compiledDSPLogic.Trim());
                Assert.Equal("0x100 And", loaded.compiledTempAdressMap.Trim());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void EmulatedAndGateFollowsItsInputsAndAnInvertedInput()
        {
            var and = Element(CommonElementType.And, 20);
            and.Inputs[0].SetSignalAndPropagate(1);
            and.Inputs[1].SetSignalAndPropagate(0);
            and.Emulate();
            Assert.Equal(0f, and.Outputs[0].Signal);

            and.Inputs[1].connectLineMode = ConnectLineMode.Inverse;
            and.Emulate();
            Assert.Equal(1f, and.Outputs[0].Signal);
        }

        [Fact]
        public void AlignLeftPutsTheSelectedElementsOnOneColumnAndAFlexElementIsNotMixedIn()
        {
            var selection = new SelectedPrimitiveCollection();
            var upper = Element(CommonElementType.And, 53);
            var lower = Element(CommonElementType.Or, 200);
            lower.MoveTo(new Point(200, 120));
            var flex = Element(CommonElementType.Or, 10);
            flex.IsFlex = true;
            selection.Add(upper);
            selection.Add(lower);
            selection.Add(flex);
            Assert.Equal(2, selection.Count);

            selection.Align(AlignKind.Left);
            Assert.Equal(upper.Location.X, lower.Location.X);
            Assert.InRange(upper.Location.X, 50, 55); // the leftmost element, snapped to the grid
            Assert.Equal(120, lower.Location.Y);
        }
    }
}
