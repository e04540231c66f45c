using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib.Data;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary> 035 terminal screens and menu editor, jobs that run without a device or a window. </summary>
    public class ARMFormsTests
    {
        /// <summary> Menu editor: a stored menu is read from its XML, and a menu without a name takes the record's. </summary>
        [Fact]
        public void MenuEditorReadsStoredMenu()
        {
            const string xml = "<Group Name=\"\" ImageIndex=\"3\"><Form Name=\"Measures\" ClassName=\"AnalogueMeasures\" ImageIndex=\"9\" /></Group>";
            var record = new MenuRecord(5, "Operator", xml, "Operator", xml, "Operator", xml);

            var menu = ARMMenu.ReadMenu(record);

            Assert.Equal("Operator", menu.Name);
            Assert.Equal("AnalogueMeasures", menu.XmlForms.Single().ClassName);
            Assert.Equal(9, menu.XmlForms.Single().ImageIndex);
        }

        /// <summary> Registrator slice screen: the state of every signal at an event is the last value set up to it. </summary>
        [Fact]
        public void RegistratorSliceAtEventKeepsLastValues()
        {
            var reg = new Melrevio.Registrator.TermainalRegistratorReader.Registrator_3_0_x_x();
            reg.Groups.Add(new Melrevio.Registrator.TermainalRegistratorReader.RegGroup("DSP", 2));
            reg.Groups.Add(new Melrevio.Registrator.TermainalRegistratorReader.RegGroup("IMOS", 2));
            var imos = Melrevio.Registrator.TermainalRegistratorReader.EventGroupTypes.IMOS;
            var on = new Melrevio.Registrator.TermainalRegistratorReader.EventSlice { GroupType = imos, BitIndex = 1, Value = 1 };
            var off = new Melrevio.Registrator.TermainalRegistratorReader.EventSlice { GroupType = imos, BitIndex = 1, Value = 0 };
            reg.Slices.AddRange(new[] { on, off });

            Assert.Equal(1, reg.GetEventSlice(on)[1][1]);
            Assert.Equal(0, reg.GetEventSlice(off)[1][1]);
            Assert.Equal(0, reg.GetEventSlice(on)[0][0]);
        }

        /// <summary> Panels and dialogs are WinForms controls, which Mono makes only with an X display: LogicEditorTests starts a private one when none is set. </summary>
        private static void NeedDisplay() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LogicEditorTests).TypeHandle);

        /// <summary> Block diagnostics: a block's fault flags light its lamps row by row; a lamp column past the panel's is ignored. </summary>
        [Fact]
        public void SignalsPanelTakesFaultFlagsFromList()
        {
            NeedDisplay();
            using (var panel = new Melrevio.ARMForms.Controls.SignalsPanel1(3, 1, new[] { System.Drawing.Color.Red }, new[] { System.Drawing.Color.Gray }, null))
            {
                panel.SetValues(new List<bool> { true, false, true, true }, 0);
                Assert.Equal(5u, panel.GetUintValue(0));
                panel.SetValues(new List<bool> { false, true, false }, 1);
                Assert.Equal(5u, panel.GetUintValue(0));
            }
        }

        private sealed class ReadSubscriber : Melrevio.ARMLib.MemoryMap.ISubscriber
        {
            public List<byte> Data;
            public void Handle(List<byte> data, Melrevio.ARMLib.MemoryMap.MemReaderInfo memreaderinfo, int clientid) { Data = data; }
            public void HandleError(List<byte> data, Melrevio.ARMLib.MemoryMap.MemReaderInfo memreaderinfo, int clientid) { }
        }

        /// <summary> Состояние блоков and another screen on one periodic read (the inputs' block, client 2): each keeps the whole answer, its 4-byte head included. </summary>
        [Fact]
        public void BlocksScreenLeavesTheSharedReadWhole()
        {
            NeedDisplay();
            var reader = new Melrevio.ARMLib.MemoryMap.TermMemReader(null);
            Melrevio.ARMLib.MemoryMap.TermMemReader.NewReaderEventArgs request = null;
            reader.NewReaderHandler += (s, e) => request = e;
            var other = new ReadSubscriber();
            var terminal = new Melrevio.ARMLib.Terminals.TerminalE3.Terminal(null, Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.ARM, Melrevio.CZGLib.CZG.CzgConfigLanguage.Russian);
            using (var blocks = new Melrevio.ARMForms.E3.Measures.Discretes.BlocksForm2(System.IO.Path.GetTempPath()) { Term = terminal })
            {
                reader.Add(new Melrevio.ARMLib.MemoryMap.MemReaderInfo(0x105DC, 2, 1000), blocks, 2);
                reader.Add(new Melrevio.ARMLib.MemoryMap.MemReaderInfo(0x105DC, 2, 1000), other, 1);
                reader.Handle(new List<byte> { 0xDC, 0x05, 2, 0, 0, 0, 5, 0 }, request.ReaderInfo.ID);

                Assert.Equal(new byte[] { 0xDC, 0x05, 2, 0, 0, 0, 5, 0 }, other.Data);
            }
        }

        /// <summary> Registrator slice panel: after an event without a slice, the next event of the same registrator still fills the list. </summary>
        [Fact]
        public void SlicePanelFillsAfterAnEventWithoutSlice()
        {
            NeedDisplay();
            var owner = new Melrevio.ARM.Registrator.Registratorr();
            owner.RegDatas.Add(new Melrevio.ARM.Registrator.RegData("A", true, 0, true));
            using (var form = new Melrevio.ARMForms.Registrator.SliceForm2(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N"))))
            {
                form.SetSlice(new Melrevio.ARM.Registrator.RegEvent { Owner = owner });
                form.SetSlice(new Melrevio.ARM.Registrator.RegEvent { Owner = owner, slice = new byte[] { 1 } });

                var list = (System.Windows.Forms.ListView)typeof(Melrevio.ARMForms.Registrator.SliceForm2)
                    .GetField("listView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
                Assert.Equal(1, list.Items.Count);
            }
        }

        /// <summary> Documents screen: a size-timer tick before the screen has a terminal does nothing. </summary>
        [Fact]
        public void DocumentsScreenTickWithoutTerminalDoesNothing()
        {
            NeedDisplay();
            var type = typeof(Melrevio.ARMForms.Terminals.TerminalDocuments);
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            using (var form = new Melrevio.ARMForms.Terminals.TerminalDocuments())
            {
                // the screen's own timer is stopped, so only this tick runs
                ((System.Threading.Timer)type.GetField("updateSizeTimer", flags).GetValue(form)).Dispose();

                Assert.Null(Record.Exception(() => type.GetMethod("TimerEvent", flags).Invoke(form, new object[] { null })));
            }
        }

        /// <summary> Software update: a finished upload, and a failed one, take both their handlers off the terminal's file writer, so none is left for the closed dialog. </summary>
        [Fact]
        public void SoftwareUpdaterLeavesNoWriterHandlerAfterUpload()
        {
            NeedDisplay();
            var type = typeof(Melrevio.ARMForms.TerminalSoftwareUpdater);
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var terminal = new Melrevio.ARMLib.Terminals.TerminalE3.Terminal(null, Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.ARM, Melrevio.CZGLib.CZG.CzgConfigLanguage.Russian);
            // the dialog's constructor needs a loaded configuration and a terminal folder; only its upload is run here
            var form = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
            System.GC.SuppressFinalize(form);
            type.GetField("_terminal", flags).SetValue(form, terminal);
            type.GetField("_copyCfgFileNames", flags).SetValue(form, new List<string>());
            type.GetField("_copyCoreFileNames", flags).SetValue(form, new List<string>());
            var writer = terminal.FileWriterObject;
            System.Action upload = () => type.GetMethod("WriteFiles", flags).Invoke(form, new object[] { null, new Melrevio.ARMLib.MemoryMap.ARMIdentificatorEventArgs { CanWrite = true } });
            System.Func<string, bool> formOn = name => ((System.Delegate)writer.GetType().GetField(name, flags).GetValue(writer))?.GetInvocationList().Any(d => d.Target == form) == true;

            upload();
            writer.GetType().GetMethod("OnMultiWaitComplete", flags).Invoke(writer, null);
            Assert.False(formOn("FileErrorHandler"));

            upload();
            // the dialog's unlock is then posted to its window, which this one has not got
            Record.Exception(() => writer.GetType().GetMethod("OnFileError", flags).Invoke(writer, new object[] { null }));
            Assert.False(formOn("MultiWaitCompleteHandler"));
        }
    }
}
