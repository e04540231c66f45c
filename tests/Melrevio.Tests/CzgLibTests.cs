using System;
using System.IO;
using System.Linq;
using System.Text;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZGFileIO;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 005 Melrevio.CZGLib: the project archive (.arh) a configuration is saved into and opened
    /// from, and the version rules that pick the load/save algorithms and the archive version.
    /// </summary>
    public class CzgLibTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "czglib-tests-" + Guid.NewGuid().ToString("N"));

        public CzgLibTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static void Write(ArhFile arh, string name, string text)
        {
            using (var stream = arh.OpenFile(name, FileMode.Create, FileAccess.Write))
            {
                var bytes = Encoding.UTF8.GetBytes(text);
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        [Fact]
        public void ConfigurationSavedIntoArchiveOpensAgainWithItsResourcesAndVersion()
        {
            var arhName = Path.Combine(_dir, "project.arh");
            // as CZGWriter.SaveAsArh and SaveResourcesToArh do: one archive, the .czg and its .rsx.xml
            using (var arh = new ArhFile(arhName, ArhVersion.None))
            {
                arh.ArhVersion = ArhVersion.V1102;
                Write(arh, "device.czg", "[Client]\nName=0; Bay 1\n");
                Write(arh, "device.rsx.xml", "<config_resourses/>");
            }

            Assert.Equal(ArhVersion.HeaderVerion4, ArhFile.GetArhVersion(arhName));
            Assert.True(ArhFile.ArhContainsFiles(arhName, "device.czg", "device.rsx.xml"));
            Assert.False(ArhFile.ArhContainsFiles(arhName, "device.cid.xml"));

            // as CzgConfigBase.Load does: the first *.czg of the archive, then its rsx beside it
            string tempDir;
            using (var arh = new ArhFile(arhName, ArhVersion.None))
            {
                var czgName = arh.GetFiles("*.czg").Single();
                Assert.Equal("device.czg", czgName);
                Assert.Equal("device.rsx.xml", arh.GetFiles(Path.GetFileNameWithoutExtension(czgName) + ".rsx.xml").Single());
                using (var reader = new StreamReader(arh.OpenFile(czgName, FileMode.Open, FileAccess.Read)))
                    Assert.Equal("[Client]\nName=0; Bay 1\n", reader.ReadToEnd());
                Assert.Equal(Encoding.UTF8.GetByteCount("[Client]\nName=0; Bay 1\n"), arh.GetFileSize(czgName));
                tempDir = arh.TempDir;
            }
            // reading leaves the archive as it was and removes the unpacked files
            Assert.False(Directory.Exists(tempDir));
            Assert.Equal(ArhVersion.V1102, ArhFile.GetArhVersion(arhName));
        }

        [Fact]
        public void ArchiveFileThatIsMissingOrNoArchiveHasNoVersion()
        {
            Assert.Equal(ArhVersion.None, ArhFile.GetArhVersion(Path.Combine(_dir, "none.arh")));
            var plain = Path.Combine(_dir, "plain.czg");
            File.WriteAllText(plain, "[Client]");
            Assert.Equal(ArhVersion.None, ArhFile.GetArhVersion(plain));
            // an archive saved by a version before the header-4 format counts as outdated
            Assert.True(ArhVersion.V1022 < ArhVersion.HeaderVerion4);
            Assert.True(ArhVersion.V0999 < ArhVersion.V1000);
        }

        [Fact]
        public void VersionsCompareByNumberNotByText()
        {
            CZGVersion v4509 = "4.5.0.9";
            Assert.True(v4509 < "4.5.0.10");
            Assert.True((CZGVersion)"4.10.0.0" > "4.9.9.9");
            Assert.True((CZGVersion)"5.0.0.0" >= "4.5.1.3");
            Assert.Equal("4.5.0.9", v4509.ToString());
            // a malformed version reads as 0.0.0.0, below every real one
            Assert.True((CZGVersion)"4.5" == CZGVersion.Null);
            Assert.False(CZGVersion.TryParse("4.5.0", out _));
        }
    }
}
