using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Melrevio.ARM;
using Melrevio.ARMForms.Switch;
using Melrevio.ARMLib.Data;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary> 035 terminal screens and 011 options, jobs that run without a device or a window. </summary>
    public class ARMFormsTests
    {
        private class SwitchReportProbe : SwitchReportBaseForm
        {
            public static void Save(SwitchReportSettings s, string file) => SaveSwitchReportSettings(s, file);
            public static SwitchReportSettings Load(string file) => LoadSwitchReportSettings(file);
        }

        /// <summary> Switch registrator: the report panel keeps its width, auto-hide portion and column widths. </summary>
        [Fact]
        public void SwitchReportPanelSettingsRoundTrip()
        {
            var file = Path.GetTempFileName();
            try
            {
                SwitchReportProbe.Save(new SwitchReportSettings { FormWidth = 320, AHPortion = 0.25, ColWidthes = new List<int> { 80, 120, 60 } }, file);
                var read = SwitchReportProbe.Load(file);
                Assert.Equal(320, read.FormWidth);
                Assert.Equal(0.25, read.AHPortion);
                Assert.Equal(new[] { 80, 120, 60 }, read.ColWidthes);
            }
            finally { File.Delete(file); }
        }

        /// <summary> Options: an exported options file, edited, is taken back on import. </summary>
        [Fact]
        public void OptionsExportImportRoundTrip()
        {
            var file = Path.GetTempFileName();
            try
            {
                ArmSettings.SaveTo(file);
                var doc = XDocument.Load(file);
                var period = doc.Root.Elements("Setting").Single(e => (string)e.Attribute("Name") == "MeasurePeriod");
                var old = period.Value;
                period.Value = "4321";
                doc.Save(file);
                Assert.True(ArmSettings.Restore(file));

                ArmSettings.SaveTo(file);
                Assert.Contains("<Setting Name=\"MeasurePeriod\">4321</Setting>", File.ReadAllText(file));
                period.Value = old;
                doc.Save(file);
                ArmSettings.Restore(file);
            }
            finally { File.Delete(file); }
        }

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
    }
}
