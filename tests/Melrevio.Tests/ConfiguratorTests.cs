using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGGenerator;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 022 the configurator: its main window made as Program makes it, with no licence. A project
    /// cannot be made under Mono (the document holds a WPF view), so only the start is tested here.
    /// </summary>
    public class ConfiguratorTests
    {
        // The forms need an X display under Mono; LogicEditorTests starts a private Xvfb if none is set.
        static ConfiguratorTests() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LogicEditorTests).TypeHandle);

        [Fact]
        public void StartsWithoutALicenceAsTheFreeEdition()
        {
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
                }
            }
            finally
            {
                libs.ForEach(File.Delete);
                libDir?.Delete(true);
            }
        }
    }
}
