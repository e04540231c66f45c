using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melrevio.CZGForms;
using Melrevio.CZGGenerator;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 022 the configurator (MainForm over 031's document and views): its main window made as Program
    /// makes it (no licence: the Free edition), a new project through the New action's code, saved to
    /// a file and opened again, and the blocks view opened on it; under Mono (no WPF) New stops at the
    /// document, which holds a WPF view.
    /// </summary>
    public class ConfiguratorTests
    {
        // The forms need an X display under Mono; LogicEditorTests starts a private Xvfb if none is set.
        static ConfiguratorTests() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LogicEditorTests).TypeHandle);

        [Fact]
        public void StartsAsTheFreeEdition_NewProjectSavesOpensAgainAndShowsTheBlocksView()
        {
            // The create options dialog is answered with its own OK; any other dialog (a message box)
            // is noted and closed, so that the test can say what the program told the user.
            var told = new List<string>();
            EventHandler answer = (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    if (f is CZGConfigCreateOptionsForm) ((Button)f.AcceptButton).PerformClick();
                    else { told.Add(f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text))); f.Close(); }
            };
            Application.Idle += answer;
            var file = Path.Combine(Path.GetTempPath(), "cfg" + Guid.NewGuid().ToString("N") + ".czg");
            // The program loads its IEC 61850 type library from SclLibrary beside the exe it runs as
            // (here the test runner), by a backslashed path: without MONO_IOMAP Mono checks that name
            // as it stands and XmlDocument reads it as SclLibrary/, so both are put there for the test.
            var dir = Path.GetDirectoryName(Application.ExecutablePath);
            var libs = new[] { Path.Combine(dir, Melrevio.CZGLib.Features.SclLibrary), Path.Combine(dir, "SclLibrary", "lib61850.xml") }.Distinct().Where(f => !File.Exists(f)).ToList();
            var libDir = Directory.Exists(Path.Combine(dir, "SclLibrary")) ? null : Directory.CreateDirectory(Path.Combine(dir, "SclLibrary"));
            // NLog's configuration, which the exe reads from the NLog.config beside it.
            NLog.LogManager.Configuration = new NLog.Config.LoggingConfiguration();
            libs.ForEach(f => File.Copy(Path.Combine("SclLibrary", "lib61850.xml"), f, true));
            try
            {
                using (var main = new MainForm(new SplashScreenForm()))
                {
                    main.Show();
                    // No licence: the Free edition the licence map falls back to.
                    Assert.Equal(Melrevio.Common.HostApplicationType.CzgGeneratorFree, main.HostApplicationType);
                    if (Type.GetType("System.Windows.Window, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") == null)
                    {
                        // Mono has no WPF: the document (CzgDocument2 holds the WPF mnemo scheme view)
                        // cannot be loaded, so New stops at the document factory, after its dialog.
                        Assert.Contains("PresentationFramework", Assert.Throws<TypeLoadException>(() => main.NewDocument()).Message);
                        return;
                    }
                    var doc = main.NewDocument();
                    Assert.NotNull(doc);
                    // Save As with the file name the save dialog would give.
                    typeof(MainForm).GetMethod("SaveDocumentAs", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(ICzgDocument), typeof(string) }, null)
                        .Invoke(main, new object[] { doc, file });
                    Assert.True(File.Exists(file), string.Join("\n", told));
                    var opened = main.OpenDocument(file);
                    Assert.NotNull(opened);
                    Assert.Equal(doc.CzgConfig.ConfigType, opened.CzgConfig.ConfigType);
                    var view = ((CzgDocumentBase)opened).OpenDocumentView(CzgDocumentViewTypes2.BlocksView, true, true);
                    Assert.True(((Form)view).Visible);
                }
                Assert.Empty(told);
            }
            finally
            {
                Application.Idle -= answer;
                File.Delete(file);
                libs.ForEach(File.Delete);
                libDir?.Delete(true);
            }
        }
    }
}
