/*
 * Tests the logic scheme editor and its scheme model under xUnit. The static constructor first
 * makes sure an X display exists. Each test then builds small schemes from CommonElement gates
 * (made by Element), protection outputs and matrix inputs. These are put either straight into
 * MainLogicScheme.Elements or through the Editor subclass, which opens up the protected add
 * command and a canvas refresh. SmallScheme is shared by the compile, save/load and connector
 * round-trip tests. Several tests reach non-public formatter, resizer and dialog members by
 * reflection, so renaming those members breaks the tests at run time, not at compile time.
 * Temporary files are removed in finally blocks.
 */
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
    /// connection rule and its DSP text at each scheme version the editor offers, the selection
    /// (align) and the slow logic record lines.
    /// </summary>
    public class LogicEditorTests
    {
        /// <summary>
        /// The scheme model's shared cursors are WinForms cursors, which Mono makes only with an X
        /// display: with none set, a private Xvfb (local socket only) is started for this run.
        /// </summary>
        static LogicEditorTests()
        {
            // A DISPLAY that is already set is used as it is; the search for a free display number
            // runs only when the variable is null or empty.
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))) return;
            // Display numbers 91 to 119 are tried in turn; if none of them yields a running
            // server, the loop ends with DISPLAY still unset.
            for (var n = 91; n < 120; n++)
            {
                // An existing lock file means an X server already claims that number, so the
                // number is skipped without starting anything.
                if (File.Exists("/tmp/.X" + n + "-lock")) continue;
                Process xvfb;
                // With UseShellExecute false the Xvfb binary is launched directly. If it cannot be
                // started at all (Win32Exception), the constructor returns at once instead of
                // trying further numbers.
                try { xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":" + n + " -nolisten tcp") { UseShellExecute = false }); }
                catch (System.ComponentModel.Win32Exception) { return; }
                // Waits at most 50 × 100 ms = 5 s for the server's socket file, stopping early if
                // the process exits. A server that is still running after the wait is adopted even
                // if its socket never appeared.
                for (var i = 0; i < 50 && !File.Exists("/tmp/.X11-unix/X" + n) && !xvfb.HasExited; i++) System.Threading.Thread.Sleep(100);
                // A server process that has exited means this number failed, so the loop moves on
                // to the next one.
                if (xvfb.HasExited) continue;
                // Copies n into a local that the exit handler captures, so the cleanup deletes the
                // files of the display that was actually started.
                var display = n;
                // When the test process ends, the server is killed and its lock and socket files
                // are deleted, so a later run finds the number free.
                AppDomain.CurrentDomain.ProcessExit += (s, e) =>
                {
                    // Kill throws InvalidOperationException when the process has already exited;
                    // catching it lets the file cleanup below still run.
                    try { xvfb.Kill(); xvfb.WaitForExit(2000); } catch (InvalidOperationException) { }
                    File.Delete("/tmp/.X" + display + "-lock");
                    File.Delete("/tmp/.X11-unix/X" + display);
                };
                // DISPLAY is set in this process's environment before any WinForms object exists,
                // so the cursors and controls created later connect to this server.
                Environment.SetEnvironmentVariable("DISPLAY", ":" + n);
                return;
            }
        }

        /// <summary>
        /// Makes a 40 × 40 gate with its top-left at (x, 20). The tests pick x values such as 20,
        /// 200 and 400 so that gates do not overlap and can be ordered by Location.X.
        /// </summary>
        private static CommonElement Element(CommonElementType type, int x)
        {
            return new CommonElement(new Point(x, 20), new Size(40, 40)) { CommonElementType = type };
        }

        /// <summary>The editor (019) with its command of adding elements and its canvas reachable from the test.</summary>
        private sealed class Editor : LogicEditor.LogicSchemeEditor
        {
            /// <summary>
            /// Each editor starts on its own new MainLogicScheme, so tests never share elements.
            /// </summary>
            public Editor() { LogicScheme = new LogicEditor.MainLogicScheme(); }
            /// <summary>
            /// Routes through the editor's add command, the same path that records an undo step for
            /// the add.
            /// </summary>
            public void AddElements(params LogicSchemeElement[] elements) { AddElementsIntoLogicSchemeCommand_Execute(elements); }
            /// <summary>The scheme drawn on the screen (the canvas' paint handler, through its buffer).</summary>
            public void Redraw() { SchemeCanvas.Refresh(); }
        }

        /// <summary>
        /// Each AddElements call is one undoable command. Two undos remove Or and then And, a third
        /// undo on the empty history changes nothing, and two redos bring both gates back.
        /// </summary>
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
                // Sorting by X (And at 20, Or at 200) makes the check independent of the order in
                // which Elements holds the restored gates.
                Assert.Equal(new[] { CommonElementType.And, CommonElementType.Or },
                    editor.Elements.OfType<CommonElement>().OrderBy(e => e.Location.X).Select(e => e.CommonElementType).ToArray());
            }
        }

        /// <summary>
        /// AND1's output feeds only OR1's first input, so each of them has an unconnected pin. The
        /// compiler names both in its error, while SPARE, which has no connections at all, passes
        /// unmentioned.
        /// </summary>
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
            // A fresh id from GenerateComplexLineID is taken for each connection line added to the
            // scheme.
            scheme.Elements.Add(ComplexLine.CreateVisibleConnection(and.Outputs[0], or.Inputs[0], scheme.GenerateComplexLineID()));

            // For this scheme CompileLogicScheme(false) throws LogicSchemeCompilerException rather
            // than returning a result.
            var error = Assert.Throws<LogicEditor.LogicSchemeCompilerException>(() => scheme.CompileLogicScheme(false));
            Assert.Contains("AND1", error.Message);
            Assert.Contains("OR1", error.Message);
            Assert.DoesNotContain("SPARE", error.Message);
        }

        [Fact]
        public void LibraryFileLoadsItsGroupsAndElementsWithTheSchemesTheyServe()
        {
            // the library the editor ships beside its exe, where MainForm looks for it
            var library = new LogicEditor.LogicLibrary();
            // The path is taken from the editor assembly's location, so Library.xml has to be in
            // the test output folder beside that assembly.
            library.Load(Path.Combine(Path.GetDirectoryName(typeof(LogicEditor.MainForm).Assembly.Location), "Library.xml"));

            var group = Assert.IsType<LogicEditor.LogicLibraryGroupItem>(Assert.Single(library.Items));
            // The group flags cover FP and CP together, while each element carries its own flags;
            // the RS trigger's are FP and CB.
            Assert.Equal(LogicType.FP | LogicType.CP, group.Belonging);
            var items = group.SubItems.Cast<LogicEditor.LogicLibraryElementItem>().ToList();
            Assert.Equal(new[] { "AND(And)", "OR(Or)", "RS(RSTrigger)" }, items.Select(i => i.Title).ToArray());
            Assert.Equal(new[] { LogicType.FP, LogicType.FP, LogicType.FP | LogicType.CB }, items.Select(i => i.Belonging).ToArray());
            // Index 2 matches the third title, RS(RSTrigger), which the library loads as an
            // RSTriggerElement instance.
            Assert.IsType<RSTriggerElement>(library.AllLibraryElements[2]);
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

                // The part-name search trims the spaces and ignores case, so " and " matches both
                // AND12 and ORAND.
                Assert.Equal(2, editor.GetListLogicElementsByName(" and ").Count);
                // The whole-name search (second argument true) also ignores case but needs the
                // full name: "orand" finds only ORAND, and "AND" below matches neither gate.
                Assert.Same(or, Assert.Single(editor.GetListLogicElementsByName("orand", true)));
                Assert.Empty(editor.GetListLogicElementsByName("AND", true));
            }
        }

        [Fact]
        public void LsfFileImportsItsBlockAsAGateWithItsLabelsAndInvertedInput()
        {
            // Option lines of a legacy LSF file, written here with ';' as the separator and turned
            // into CRLF lines when the file is written.
            var options = "Version=1;AddressBuffer1=0x100;AddressBuffer2=0x200;AddressBuffer3=0x300;AddressBuffer4=0x400;AddressBuffer5=0x500;"
                + "AddressBuffer6=0x600;AddressBuffer7=0x700;FixedSize=0;FixedWidth=800;FixedHeight=600;SnapToGrid=1;SnapInOout=1;GridX=10;GridY=10;"
                + "DisplayGrid=1;DisplayVerticalGrid=1;DisplayHorizGrid=1;VerticalGrid=10;HorizGrid=10;GridType=0;InOutColorOne=255;BGColor=16777215;"
                + "GridColor=0;ElColor=0;LineColor=0;BlockFontName=Arial;BlockFontSize=8;BlockFontColor=0;BlockFontStyle=;InOutFontName=Arial;"
                + "InOutFontSize=8;InOutFontColor=0;InOutFontStyle=;TextFontName=Arial;TextFontSize=8;TextFontColor=0;TextFontStyle=";
            // The assertions expect this Type=2 block to load as an And gate, and
            // InputConditions=01 to leave IN1 direct and make IN2 inverse.
            var block = "Block1;{;Type=2;Left=100;Top=60;Width=40;Height=40;Input=2;Output=1;InputConditions=01;OutputConditions=0;"
                + "InputNames=IN1;IN2;OutputNames=OUT1;}";
            // A GUID in the file name keeps concurrent runs from overwriting each other's temp
            // file.
            var file = Path.Combine(Path.GetTempPath(), "legacy-" + Guid.NewGuid().ToString("N") + ".lsf");
            // Every ';' becomes a CRLF line break, then the one inside "IN1;IN2" is put back,
            // because both input names sit on a single InputNames line. The trailing CRLF ends the
            // last line.
            File.WriteAllText(file, (options + ";" + block).Replace(";", "\r\n").Replace("InputNames=IN1\r\nIN2", "InputNames=IN1;IN2") + "\r\n");
            try
            {
                var scheme = new LogicEditor.MainLogicScheme();
                scheme.LoadLSFScheme(file);

                var gate = Assert.Single(scheme.Elements.OfType<CommonElement>());
                Assert.Equal(CommonElementType.And, gate.CommonElementType);
                Assert.Equal(new[] { "IN1", "IN2" }, gate.Inputs.Select(c => c.Label).ToArray());
                // Reads connectLineMode per input: Direct for IN1 and Inverse for IN2, which
                // follows InputConditions=01.
                Assert.Equal(new[] { ConnectLineMode.Direct, ConnectLineMode.Inverse }, gate.Inputs.Select(c => c.connectLineMode).ToArray());
                Assert.Equal("OUT1", Assert.Single(gate.Outputs).Label);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Two outputs of a protection feed an AND, whose output passes through an OR (its other
        /// input a third protection output) to the matrix inputs, so the AND's output takes a temp
        /// buffer bit. Flex logic is off, as the editor compiles without a configuration. Made in a
        /// shown editor, it goes the user's way: the elements are placed and drawn, then wired a
        /// line at a time, the editor updating and redrawing the scheme after each.
        /// </summary>
        private static LogicEditor.MainLogicScheme SmallScheme(LogicEditor.LogicSchemeVersion version, Editor editor = null)
        {
            // With an editor passed in, the scheme is the editor's own, so elements added through
            // the editor's command land in the scheme returned here.
            var scheme = editor == null ? new LogicEditor.MainLogicScheme() : (LogicEditor.MainLogicScheme)editor.LogicScheme;
            scheme.LogicSchemeVersion = version;
            scheme.EnabledFlexLogic = false;
            // Two AddOutput calls give the protect element the outputs at indices 0 to 2, which
            // the loop then numbers as bits 0, 1 and 2.
            var protect = new ProtectElement(new Point(20, 20), new Size(40, 60)) { Word = 1 };
            protect.AddOutput();
            protect.AddOutput();
            for (var i = 0; i < 3; i++) protect.Outputs[i].BitNumber = i;
            var and = Element(CommonElementType.And, 120);
            var or = Element(CommonElementType.Or, 220);
            and.Name = "AND1";
            or.Name = "OR1";
            var matrix = new MatrixInputs(new Point(320, 20), new Size(40, 40));
            var elements = new LogicSchemeElement[] { protect, and, or, matrix };
            // Without an editor, the elements go straight into the list and skip the command path;
            // with one, they go through the add command and are drawn once before any wiring.
            if (editor == null) scheme.Elements.AddRange(elements);
            else { editor.AddElements(elements); editor.Redraw(); }
            // Five connections: protect bits 0 and 1 into AND1, AND1 into OR1's input 0, protect
            // bit 2 into OR1's input 1, and OR1 into the matrix's first input.
            foreach (var link in new[] { Tuple.Create(protect.Outputs[0], and.Inputs[0]), Tuple.Create(protect.Outputs[1], and.Inputs[1]),
                Tuple.Create(and.Outputs[0], or.Inputs[0]), Tuple.Create(protect.Outputs[2], or.Inputs[1]), Tuple.Create(or.Outputs[0], matrix.Inputs[0]) })
            {
                scheme.Elements.Add(ComplexLine.CreateVisibleConnection(link.Item1, link.Item2, scheme.GenerateComplexLineID()));
                if (editor == null) continue;
                // Only the editor case refreshes the view and repaints after each line, so every
                // partly wired state is drawn once.
                editor.UpdateSchemeView();
                editor.Redraw();
            }
            return scheme;
        }

        [Fact]
        public void SmallSchemeCompilesToDspTextAtEachVersionTheEditorOffers()
        {
            // Every version in the editor's SchemeVersions list is compiled in its own shown
            // editor, so the paint path runs for each version.
            foreach (var version in LogicEditor.LogicSchemeEditor.SchemeVersions)
                using (var editor = new Editor())
                {
                    // Show creates the control's window, which the Redraw calls in SmallScheme
                    // paint into.
                    editor.Show();
                    var result = SmallScheme(version, editor).CompileLogicScheme(false);
                    // The message carries the version and its error count, so a failure names the
                    // version that broke.
                    Assert.True(result.ErrorCount == 0, version + ": " + result.ErrorCount + " errors");
                    // Each gate appears in the DSP text as a block that starts with "{ " followed
                    // by its name and " -".
                    Assert.Contains("{ AND1 -", result.DspFormattedLogic);
                    Assert.Contains("{ OR1 -", result.DspFormattedLogic);
                }
        }

        [Fact]
        public void SchemeSavedToFileLoadsBackWithItsElementsLinesAndCompiledLogic()
        {
            // Version_5_0 is set before saving so the load can be checked to bring the same
            // version back.
            var scheme = SmallScheme(LogicEditor.LogicSchemeVersion.Version_5_0);
            var compiled = scheme.CompileLogicScheme(false);

            var file = Path.Combine(Path.GetTempPath(), "logic-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                // The compiled DSP text and temp address map are saved with the scheme, and come
                // back as compiledDSPLogic and compiledTempAdressMap.
                scheme.Save(file, "1.0", compiled.DspFormattedLogic, compiled.TempAddressMap);
                var loaded = new LogicEditor.MainLogicScheme();
                loaded.Load(file);

                Assert.Equal(LogicEditor.LogicSchemeVersion.Version_5_0, loaded.LogicSchemeVersion);
                var gates = loaded.Elements.OfType<CommonElement>().OrderBy(e => e.Location.X).ToList();
                Assert.Equal(new[] { CommonElementType.And, CommonElementType.Or }, gates.Select(e => e.CommonElementType).ToArray());
                Assert.Single(loaded.Elements.OfType<ProtectElement>());
                Assert.Single(loaded.Elements.OfType<MatrixInputs>());
                // Five lines, matching the five connections SmallScheme made.
                Assert.Equal(5, loaded.Elements.OfType<ComplexLine>().Count());
                // After loading, OR1's first input and AND1's output resolve to the same line
                // object, which shows that connections are rebuilt rather than only the line
                // elements restored.
                Assert.Same(gates[1].Inputs[0].ConnectedLine, gates[0].Outputs[0].ConnectedLine);
                // Trim makes the comparison ignore leading and trailing whitespace around the
                // stored text.
                Assert.Equal(compiled.DspFormattedLogic.Trim(), loaded.compiledDSPLogic.Trim());
                Assert.Equal(compiled.TempAddressMap.Trim(), loaded.compiledTempAdressMap.Trim());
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
            // Inputs 1 and 0 give AND = 0. Marking the second input Inverse turns its 0 into 1, so
            // the output becomes 1.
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
            // Lower is moved to (200, 120) so the two selected gates sit in different rows.
            lower.MoveTo(new Point(200, 120));
            var flex = Element(CommonElementType.Or, 10);
            // A flex element is refused by the selection, so the count stays at 2 after three Add
            // calls.
            flex.IsFlex = true;
            selection.Add(upper);
            selection.Add(lower);
            selection.Add(flex);
            Assert.Equal(2, selection.Count);

            // Left alignment moves both gates to the leftmost X, 53 here, snapped into 50 to 55,
            // and leaves their Y values unchanged.
            selection.Align(AlignKind.Left);
            Assert.Equal(upper.Location.X, lower.Location.X);
            Assert.InRange(upper.Location.X, 50, 55); // the leftmost element, snapped to the grid
            Assert.Equal(120, lower.Location.Y);
        }

        [Fact]
        public void ConnectorKeepsItsSubBufferAddressAndSwitchPositionThroughSaveAndLoad()
        {
            var scheme = SmallScheme(LogicEditor.LogicSchemeVersion.Version_5_0);
            var compiled = scheme.CompileLogicScheme(false);
            // Bit 2 is the protect output that feeds OR1's second input.
            var output = scheme.Elements.OfType<ProtectElement>().Single().Outputs.Single(c => c.BitNumber == 2);
            // These connector values are set after compiling, so only the file round trip can
            // carry them back.
            output.SubBufferType = 2;
            output.Address = 77;
            output.IndexSwitchPosition = 3;

            var file = Path.Combine(Path.GetTempPath(), "logic-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                scheme.Save(file, "1.0", compiled.DspFormattedLogic, compiled.TempAddressMap);
                var loaded = new LogicEditor.MainLogicScheme();
                loaded.Load(file);

                var back = loaded.Elements.OfType<ProtectElement>().Single().Outputs.Single(c => c.BitNumber == 2);
                Assert.Equal(2, back.SubBufferType);
                Assert.Equal(77, back.Address);
                Assert.Equal(3, back.IndexSwitchPosition);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AnalogSignalElementAndItsCopyAreTypedAnalog()
        {
            var element = new AnalogSignalElement();

            Assert.Equal(CommonElementType.AnalogSignal, element.CommonElementType);
            Assert.Equal(CommonElementType.AnalogSignal, ((AnalogSignalElement)element.Copy()).CommonElementType);
        }

        /// <summary>
        /// The DSP logic numbers counters in the order of the numbers in their names: C2 before C10.
        /// </summary>
        [Fact]
        public void CountersAreOrderedByTheNumberAtTheEndOfTheirNames()
        {
            // Reflection on a non-public static method: the type name and the method name must
            // both match exactly, or GetType or GetMethod returns null.
            var compare = typeof(LogicEditor.LogicSchemeEditor).Assembly.GetType("LogicEditor.CompiledLogicSchemeDspFormatter")
                .GetMethod("CompareCounterElementNames", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // "C2" against "C10" compares the numbers 2 and 10, giving a negative result, whereas
            // plain string order would put "C10" first.
            Assert.True((int)compare.Invoke(null, new object[] { "C2", "C10" }) < 0);
            Assert.True((int)compare.Invoke(null, new object[] { "C10", "C2" }) > 0);
        }

        /// <summary>
        /// Dragging a top-level element by a corner (the corner GetCursorAt names) moves that corner
        /// with the mouse and keeps the opposite one where it was.
        /// </summary>
        [Fact]
        public void CornerDragMovesThatCornerAndKeepsTheOppositeOne()
        {
            const System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // LogicElementsResizer is a non-public nested type. Its NotifyLogicSchemeMouseMove
            // takes the editor and the mouse dx and dy, and returns a bool.
            var resize = typeof(LogicEditor.LogicSchemeEditor).GetNestedType("LogicElementsResizer", System.Reflection.BindingFlags.NonPublic)
                .GetMethod("NotifyLogicSchemeMouseMove");
            // element at (50, 20), 40 x 40; each corner dragged 10 px outwards
            var drags = new[]
            {
                Tuple.Create(MousePos.LeftTop, -10, -10, new Rectangle(40, 10, 50, 50)),
                Tuple.Create(MousePos.RightTop, 10, -10, new Rectangle(50, 10, 50, 50)),
                Tuple.Create(MousePos.RightBottom, 10, 10, new Rectangle(50, 20, 50, 50)),
                Tuple.Create(MousePos.LeftBottom, -10, 10, new Rectangle(40, 20, 50, 50)),
            };
            // For each tuple (corner, dx, dy, expected rectangle): dragging LeftTop by (-10, -10)
            // moves the top-left from (50, 20) to (40, 10). The bottom-right stays at (90, 60),
            // giving a 50 × 50 rectangle.
            using (var editor = new Editor())
                foreach (var drag in drags)
                {
                    // a frame off the canvas: it draws no rubber band
                    var element = new Frame { Location = new Point(50, 20), EmulationSize = new Size(40, 40) };
                    // Sets CurrentElement and _mousePosCursor, the editor state the resizer reads
                    // to know which element and which corner are being dragged.
                    typeof(LogicEditor.LogicSchemeEditor).GetProperty("CurrentElement", hidden).SetValue(editor, element);
                    typeof(LogicEditor.LogicSchemeEditor).GetField("_mousePosCursor", hidden).SetValue(editor, drag.Item1);

                    // A true result means the resizer handled the move for this corner.
                    Assert.True((bool)resize.Invoke(null, new object[] { editor, drag.Item2, drag.Item3 }));
                    // The result is checked on EmulationLocation and EmulationSize, the values the
                    // drag changes.
                    Assert.Equal(drag.Item4, new Rectangle(element.EmulationLocation, element.EmulationSize));
                }
        }

        /// <summary>
        /// A switch-key chain shows its bits one higher; OK on the unchanged dialog stores them as they were.
        /// </summary>
        [Fact]
        public void SwitchKeyChainKeepsItsBitsWhenItsDialogIsConfirmedUnchanged()
        {
            // A SwitchKeys chain whose single output is stored with bit 3, which the dialog shows
            // as 4.
            var chain = new ReceptionChain(new Point(0, 0), new Size(40, 40), false) { ReceptionChainElement = ReceptionChainElementType.SwitchKeys };
            chain.AddOutput("Key 1", 3, "K1", 0);
            using (var form = new LogicEditor.Views.LogicElementPropertiesViews.ReceptionChainsPropertiesForm { ReceptionChain = chain })
            {
                // Calls the OK handler directly, with nothing edited, so the shown value goes back
                // through the dialog's conversion.
                form.GetType().GetMethod("buttonOK_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
                // Bit 3 is stored again, not 4: the shown one-higher value is mapped back when
                // saved.
                Assert.Equal(3, chain.Outputs[0].BitNumber);
            }
        }

        /// <summary>
        /// An RS trigger with an inverted output writes the bit its output invertor reads: the same
        /// temp word and mask.
        /// </summary>
        [Fact]
        public void RsTriggerWithAnInvertedOutputWritesTheBitItsInvertorReads()
        {
            const System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var editorTypes = typeof(LogicEditor.LogicSchemeEditor).Assembly;
            // The DSP formatter for Version_3 is made through the compiler factory, the same way
            // the compiler gets it.
            var formatter = editorTypes.GetType("LogicEditor.LogicSchemeCompilerFactory").GetMethod("CreateCompiledLogicSchemeDspFormatter")
                .Invoke(null, new object[] { LogicEditor.LogicSchemeVersion.Version_3 });
            var lineGenerator = formatter.GetType().GetProperty("LogicLineGenerator", hidden).GetValue(formatter);
            // The line the generator writes for mask 4, the mask the invertor reads below.
            var invertMaskLine = (string)lineGenerator.GetType().GetMethod("GetBitMask", new[] { typeof(long) }).Invoke(lineGenerator, new object[] { 4L });
            // Checks both the RS trigger by R and the plain RS trigger.
            foreach (var trigger in new RSTriggerElement[] { new RSTriggerByRElement(), new RSTriggerElement() })
            {
                // Every connector is put in the Temp buffer, both its BufferCode and
                // realBufferCode.
                foreach (var connector in trigger.Inputs.Concat(trigger.Outputs))
                    connector.BufferCode = connector.realBufferCode = LogicBufferType.Temp;
                var output = trigger.Outputs[0];
                output.connectLineMode = ConnectLineMode.Inverse;
                // The output is inverse with mask 1, while its invertor reads address 1 with mask
                // 4; the trigger has to write that invertor bit.
                output.SetMask(1, false);
                output.RealInvertAddress = 1;
                output.RealInvertMask = 4;
                // Formats the trigger with index 0 and splits the text into lines, to count the
                // lines that equal the mask-4 line.
                var lines = ((string)formatter.GetType().GetMethod("GetFormattedFunction", hidden)
                    .Invoke(formatter, new object[] { trigger, 0 })).Split('\n');
                // the trigger's write and the invertor's read of the temp bit
                Assert.Equal(2, lines.Count(line => line.Trim() == invertMaskLine));
            }
        }

        /// <summary>
        /// A row added to an access-matrix chain's grid becomes an output under the name typed in
        /// its own name cell.
        /// </summary>
        [Fact]
        public void NewChainRowTakesTheNameTypedInItsOwnCell()
        {
            const System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // An AccessMatrixOutput chain that starts with one output named F1.
            var chain = new ReceptionChain(new Point(0, 0), new Size(40, 40), false) { ReceptionChainElement = ReceptionChainElementType.AccessMatrixOutput };
            chain.AddOutput("L1", 0, "F1", 0);
            using (var form = new LogicEditor.Views.LogicElementPropertiesViews.ReceptionChainsPropertiesForm { ReceptionChain = chain })
            {
                // the count spinner adds the row
                ((System.Windows.Forms.NumericUpDown)form.GetType().GetField("numericUpDownOutputCount", hidden).GetValue(form)).Value = 2;
                // Row 1 is the row the spinner added; column 2 is its name cell.
                var grid = (System.Windows.Forms.DataGridView)form.GetType().GetField("dataGridViewOutputs", hidden).GetValue(form);
                grid.Rows[1].Cells[2].Value = "F2";
                // OK turns the grid rows into outputs, so the new row becomes output F2 after F1.
                form.GetType().GetMethod("buttonOK_Click", hidden).Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.Equal(new[] { "F1", "F2" }, chain.Outputs.Select(output => output.InOutName));
            }
        }
    }
}
