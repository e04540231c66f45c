using System;
using System.IO;
using System.Linq;
using Melrevio.CZGLib.CZGFileIO;
using Xunit;

namespace Melrevio.Tests
{
    // The archive calls the configurator's document views make when saving images and wave fault
    // location files (031 CzgDocument2/CzgDocumentBase).
    public class CzgFormsArhTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "h54arh_" + Guid.NewGuid().ToString("N"));

        public CzgFormsArhTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { Directory.Delete(_dir, true); }

        private string Write(string name, string text)
        {
            var path = Path.Combine(_dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void AddedFilesAreListedAndExtractedWithTheirContent()
        {
            var arh = Path.Combine(_dir, "p.arh");
            ArhFile.AddFilesToArh(new[] { Write("a.czg", "config"), Write("b.flc", "flc") }, arh, ArhVersion.Version2);

            Assert.Equal(ArhVersion.V1100, ArhFile.GetArhVersion(arh));
            using (var file = new ArhFile(arh))
            {
                Assert.Equal(new[] { "a.czg", "b.flc" }, file.GetFiles().ToArray());
                var target = Path.Combine(_dir, "out", "b.flc");
                file.ExtractFileTo("b.flc", target);
                Assert.Equal("flc", File.ReadAllText(target));
            }
        }

        [Fact]
        public void RemovedFolderIsGoneAfterRepackAndOtherFilesStay()
        {
            var arh = Path.Combine(_dir, "p.arh");
            Directory.CreateDirectory(Path.Combine(_dir, "omp"));
            ArhFile.AddFolderToArh(Path.Combine(_dir, "omp"), "omp", arh);
            using (var file = new ArhFile(arh))
            {
                file.AddFile(Write("x.flc", "1"), Path.Combine("omp", "x.flc"));
                file.AddFile(Write("keep.czg", "2"), null);
            }
            using (var file = new ArhFile(arh))
                file.RemoveFoldersFromArh("omp", "missing");
            using (var file = new ArhFile(arh))
                Assert.Equal(new[] { "keep.czg" }, file.GetFiles().ToArray());
        }
    }
}
