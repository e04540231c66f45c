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
    }
}
