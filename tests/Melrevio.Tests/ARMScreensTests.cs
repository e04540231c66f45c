using System.Reflection;
using System.Windows.Forms;
using Melrevio.ARM;
using Melrevio.ARM.ARMCZGForms;
using Melrevio.ARM.ARMGraph;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Xunit;
using static Melrevio.Common.Types;
using ZGraphFactory2 = Melrevio.ARM.ARMGraph2.ZGraphFactory;

namespace Melrevio.Tests
{
    /// <summary> 011 terminal screens: the calculations behind the hodograph and protection graphs. </summary>
    public class ARMScreensTests
    {
        /// <summary> Hodograph (old terminals): a protection has a Z locus by its 1-based code, asked with the 0-based LZGProtect.Index. </summary>
        [Fact]
        public void HodographPicksZProtectionsByZeroBasedIndex()
        {
            Assert.True(ZGraphFactory.IsZ(ZGraphFactory.Z1Index - 1));
            Assert.True(ZGraphFactory.IsZ(ZGraphFactory.ZLIndex - 1));
            Assert.False(ZGraphFactory.IsZ(ZGraphFactory.ZLIndex));   // code 48: no Z protection
            Assert.False(ZGraphFactory.IsZ(0));
        }

        /// <summary> Hodograph (E3 terminals): a protection has a Z locus by its base name, in any letter case. </summary>
        [Fact]
        public void HodographPicksE3ZProtectionsByBaseName()
        {
            Assert.True(ZGraphFactory2.IsZ("b_3z<_i"));
            Assert.False(ZGraphFactory2.IsZ("B_I>"));
        }

        /// <summary>
        /// Workstation: a line of a terminal's menu tree (its ClassName names a TerminalForm) opens
        /// its screen through MainForm.OpenForm: the settings view for that name, registered for the
        /// terminal and shown in the document area under the line's name.
        /// </summary>
        [Fact]
        public void MenuLineOpensItsSettingsScreenForTheTerminal()
        {
            // NLog's configuration, which the exe reads from the NLog.config beside it.
            NLog.LogManager.Configuration = new NLog.Config.LoggingConfiguration();
            using (var main = new MainForm())
            {
                var terminal = new Terminal(null, TerminalHostApp.ARM, CzgConfigLanguage.Russian);
                var root = new TreeNode("Bay 7") { Tag = new ARMMenuInfo(null, FormMode.None, terminal) };
                var line = new TreeNode("Protection settings") { Tag = new ARMMenuInfo(new XmlForm("Protection settings", "ProtectUst"), FormMode.All, null) };
                root.Nodes.Add(line);
                var tree = (TreeView)Field(main, "treeViewTerminalMenu");
                tree.Nodes.Add(root);
                tree.SelectedNode = line;

                typeof(MainForm).GetMethod("OpenFormBySelectedNode", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);

                var form = ((Melrevio.ARMForms.FormList)Field(main, "_forms")).FindForm(terminal, TerminalForm.ProtectUst);
                Assert.IsType<ARMCZGProtectsForm>(form);
                Assert.Same(terminal, ((ARMCZGProtectsForm)form).Term);
                Assert.Equal("Protection settings", form.TabText);
                Assert.Same(Field(main, "dockPanelMain"), form.DockPanel);
            }
        }

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Workstation login: MainForm.HandleResponse reads the user's rights from the Gate's
        /// AuthorizationAllowed answer (FormAllows, BinaryFormatter); an answer of another type is
        /// refused before anything of it is built.
        /// </summary>
        [Fact]
        public void LoginAnswerReadsOnlyTheUsersRights()
        {
            NLog.LogManager.Configuration = new NLog.Config.LoggingConfiguration();
            using (var main = new MainForm())
            {
                var connection = new Melrevio.ARMLib.TCPConnection(new byte[] { 127, 0, 0, 1 }, 7500) { tcpClient = null }; // sends are dropped
                var allows = new FormAllows
                {
                    UserAdminMode = FormMode.All,
                    MenuList = new[] { new MenuRecord(1, "Main", "<menu/>", "", "", "", "") },
                    FormModes = new System.Collections.Generic.Dictionary<TerminalForm, FormMode> { { TerminalForm.ProtectUst, FormMode.All } },
                    UserRec = new UserRecord(5, "admin", "p", BDIDs.AdminGroupId),
                    UserGroup = new UserGroupRecord { Id = BDIDs.AdminGroupId, Name = "Admins", Accesses = { new AccessRightsRecord(1, 105, BDIDs.AdminGroupId, true) } },
                    UserBelonging = Belonging.OwnAndOther
                };

                main.HandleResponse(connection, null, Answer(allows));
                var read = (FormAllows)Field(main, "FormAllowsModes");
                Assert.Equal("admin", read.UserRec.Name);
                Assert.Equal(FormMode.All, read.FormModes[TerminalForm.ProtectUst]);
                Assert.Equal(105, System.Linq.Enumerable.Single(read.UserGroup.Accesses).RightID);
                Assert.Equal(Belonging.OwnAndOther, read.UserBelonging);

                var tag = System.Guid.NewGuid().ToString();
                main.HandleResponse(connection, null, Answer(new ArmLibTests.DeserializationProbe { Tag = tag }));
                Assert.DoesNotContain(tag, ArmLibTests.DeserializationProbe.Built);
            }
        }

        private static Melrevio.ARMLib.GetModBusPacket Answer(object payload)
        {
            // an 8-byte head makes a valid packet; message and data are then set as the Gate answers
            return new Melrevio.ARMLib.GetModBusPacket(new System.Collections.Generic.List<byte> { 4, 0, 0, 0, 0, 0, 0, 0 })
            {
                Message = Messages.AuthorizationAllowed,
                Data = new System.Collections.Generic.List<byte>(ArmLibTests.Image(payload))
            };
        }

        private static void SetField(object owner, string name, object value)
        {
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);
        }

        /// <summary>
        /// File manager: with write rights F5 (copy) and F8 (delete) keep what the selection gives them;
        /// read-only, F5 only downloads from the terminal and F8 only deletes local files.
        /// </summary>
        [Fact]
        public void FileManagerLimitsCopyAndDeleteOnlyWithoutWriteRights()
        {
            var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ExplorerFormTest_" + System.Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            try
            {
                using (var form = new ExplorerForm(dir))
                {
                    var f5 = (Button)Field(form, "buttonF5");
                    var f8 = (Button)Field(form, "buttonF8");
                    var setAccessRights = typeof(ExplorerForm).GetMethod("SetAccessRights", BindingFlags.NonPublic | BindingFlags.Instance);
                    SetField(form, "lastListView", Field(form, "listViewLocalHDD"));

                    f5.Enabled = f8.Enabled = true;
                    setAccessRights.Invoke(form, new object[] { FormMode.All });
                    Assert.True(f5.Enabled);   // upload of the selected local files
                    Assert.True(f8.Enabled);

                    setAccessRights.Invoke(form, new object[] { FormMode.Read });
                    Assert.False(f5.Enabled);
                    Assert.True(f8.Enabled);   // local files only

                    SetField(form, "lastListView", Field(form, "listViewTerm"));
                    f5.Enabled = f8.Enabled = true;
                    setAccessRights.Invoke(form, new object[] { FormMode.All });
                    Assert.True(f8.Enabled);   // delete on the terminal
                }
            }
            finally
            {
                System.IO.Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Vector diagram: after the selection dialog (its own thread) is confirmed, the graphs are
        /// pruned on the window's thread, which draws them, not on the dialog's.
        /// </summary>
        [Fact]
        public void VectorSelectionPrunesTheGraphsOnTheWindowsThread()
        {
            NLog.LogManager.Configuration = new NLog.Config.LoggingConfiguration();
            var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "VectorsFormTest_" + System.Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            try
            {
                using (var form = new Melrevio.ARM.Forms.VectorsForm(dir))
                {
                    form.CreateControl();
                    var handle = form.Handle;
                    // no channel panel or diagram view: the dialog thread invokes nothing before the pruning
                    SetField(form, "vectorChannelsForm", null);
                    SetField(form, "vectorGraphForm", null);
                    var graph = ((System.Collections.Generic.List<VectorGraph>)Field(form, "AvailableGraphs"))[0];
                    var vector = new VectorData();
                    graph.Vectors.Add(vector);
                    vector.Graph = graph;

                    typeof(Melrevio.ARM.Forms.VectorsForm).GetMethod("toolStripButtonSelectVectors_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(form, new object[] { null, System.EventArgs.Empty });
                    Form dialog = null;
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    while ((dialog == null || !dialog.IsHandleCreated || !dialog.Visible) && watch.ElapsedMilliseconds < 10000)
                    {
                        System.Threading.Thread.Sleep(50);
                        dialog = (Form)Field(form, "selectVectorsForVectorsForm");
                    }
                    Assert.NotNull(dialog);
                    dialog.Invoke(new System.Action(() => dialog.DialogResult = DialogResult.OK));   // nothing selected

                    // the window's thread (this one) pumps nothing yet: the graph keeps its vector
                    System.Threading.Thread.Sleep(1000);
                    Assert.Same(graph, vector.Graph);
                    Assert.Single(graph.Vectors);

                    watch.Restart();
                    while (graph.Vectors.Count > 0 && watch.ElapsedMilliseconds < 10000)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                    }
                    Assert.Empty(graph.Vectors);
                    Assert.Null(vector.Graph);
                }
            }
            finally
            {
                System.IO.Directory.Delete(dir, true);
            }
        }

        private class MeasuresForm : Melrevio.ARM.FormsBaseClasses.AnalogueMeasuresFormBase
        {
            public MeasuresForm()
            {
                listViewMeasures = new ListView();
                for (int i = 0; i <= AverageColumnIndex; i++)
                {
                    listViewMeasures.Columns.Add("c" + i, 60);
                    DictColWidths[i] = 70 + i;
                }
                listViewMeasures.Columns[AverageColumnIndex].Width = 0;   // Average hidden
                toolStripButtonUseRC = new ToolStripButton();
            }

            public const string AverageAttribute = AverageColumnWidthAttributeName;
        }

        /// <summary>
        /// Analogue measures: settings saved with no terminal chosen and the Average column hidden keep
        /// that column's stored width.
        /// </summary>
        [Fact]
        public void MeasuresSettingsWithoutATerminalKeepTheHiddenAverageWidth()
        {
            using (var form = new MeasuresForm())
            {
                var doc = new System.Xml.XmlDocument();
                var root = doc.CreateElement("AnalogueMeasuresForm");
                form.setValues(null, false);

                form.SaveUserSettings(doc, root, doc.CreateAttribute("NameColumnWidth"));

                Assert.Equal("76", root.Attributes[MeasuresForm.AverageAttribute].Value);
            }
        }

        /// <summary>
        /// Workstation: a terminal that connects while the terminals' status window is open is added
        /// to that window.
        /// </summary>
        [Fact]
        public void ConnectedTerminalJoinsTheOpenStatusWindow()
        {
            NLog.LogManager.Configuration = new NLog.Config.LoggingConfiguration();
            var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "StatusFormTest_" + System.Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            try
            {
                using (var main = new MainForm())
                using (var status = new Melrevio.ARM.Forms.TerminalsStatusForm(dir))
                {
                    SetField(main, "m_TerminalsStatusForm", status);
                    var terminal = new Terminal(null, TerminalHostApp.ARM, CzgConfigLanguage.Russian);

                    typeof(MainForm).GetMethod("Terminals_AutonomicInitHandler", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(main, new object[] { null, new InitEventHandlerArgs(terminal) });

                    Assert.True(status.ContainsTerminal(terminal));
                    SetField(main, "m_TerminalsStatusForm", null);   // disposed by its own using
                }
            }
            finally
            {
                System.IO.Directory.Delete(dir, true);
            }
        }
    }
}
