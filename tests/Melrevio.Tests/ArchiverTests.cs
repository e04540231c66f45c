using System;
using System.IO;
using Melrevio.Archiver;
using Melrevio.CZGLib.CZGFileIO;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 024 Melrevio.Archiver. Packing and unpacking run in the native ArhLib64.dll (here its stand-in,
    /// stubs/ArhLib64); these tests cover that call and what the managed side decides around it.
    /// </summary>
    public class ArchiverTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "arh-tests-" + Guid.NewGuid().ToString("N"));

        public ArchiverTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void Unpacking_an_oscillogram_reports_the_archiver_failure_and_removes_its_temporary_folder()
        {
            var archive = Path.Combine(_dir, "rec.A4");
            File.WriteAllBytes(archive, new byte[] { 1, 2, 3 });

            // a file that is no archive comes back as the archiver's code 2
            var ex = Assert.Throws<ArhException>(() => ArhHelper.UnPackOscillogramm(archive));
            Assert.Contains("Archive extract error", ex.Message);
            Assert.Contains("Archiver message code 2", ex.Message);
            Assert.Empty(Directory.GetDirectories(_dir));
            Assert.False(File.Exists(Path.Combine(_dir, "rec.o4")));
        }

        [Fact]
        public void An_archive_written_by_ArhFile_unpacks_through_the_archiver()
        {
            // as the configurator writes a project archive and the workstation unpacks it
            var archive = Path.Combine(_dir, "Bay 7.arh");
            using (var arh = new ArhFile(archive, ArhVersion.HeaderVerion4))
            {
                using (var w = new StreamWriter(arh.OpenFile("Bay 7.czg", FileMode.Create, FileAccess.Write))) w.Write("<czg/>");
                using (var w = new StreamWriter(arh.OpenFile(Path.Combine("lcd_disp", "1.bmp"), FileMode.Create, FileAccess.Write))) w.Write("bmp");
            }

            var folder = Path.Combine(_dir, "Подстанция 5");
            ArhHelper.UnPack(archive, folder, "pass");
            Assert.Equal("<czg/>", File.ReadAllText(Path.Combine(folder, "Bay 7.czg")));
            Assert.Equal("bmp", File.ReadAllText(Path.Combine(folder, "lcd_disp", "1.bmp")));
            Assert.Equal(2, Directory.GetFileSystemEntries(folder).Length);
        }

        [Fact]
        public void Command_lines_with_characters_the_archiver_cannot_take_are_refused_before_the_call()
        {
            var ex = Assert.Throws<ArhException>(() => ArhHelper.SendCommandLine("-n \"Ostrava-é.arh\" -xt tmp", out _));
            Assert.Equal("Incorrect symbols in file path: é", ex.Message);

            // Cyrillic letters and the listed typographic signs pass; ѐ, Ѝ, ѝ and other scripts do not
            Assert.True(ArhHelper.CheckFilePathCorrectSymbols("Подстанция №5 «Юг» – 2024.arh", out var bad));
            Assert.Equal(string.Empty, bad);
            Assert.False(ArhHelper.CheckFilePathCorrectSymbols("ѝ.arh", out bad));
            Assert.Equal("ѝ", bad);
            Assert.False(ArhHelper.CheckFilePathCorrectSymbols("Ωmega.arh", out bad));
            Assert.Equal("Ω", bad);
        }

        [Fact]
        public void Return_codes_map_to_their_messages_and_unknown_codes_to_one_message()
        {
            Assert.Equal("Archiver message code 0", ArhHelper.GetArhReturnCodeDescription(0));
            Assert.Equal("Archiver message code 33", ArhHelper.GetArhReturnCodeDescription(33));
            Assert.Equal("Undefined code error", ArhHelper.GetArhReturnCodeDescription(34));
            Assert.Equal("Undefined code error", ArhHelper.GetArhReturnCodeDescription(-1));
        }

        [Fact]
        public void Too_long_target_paths_are_not_extracted()
        {
            var deep = Path.Combine(_dir, new string('d', 240));
            var archive = Path.Combine(deep, "rec.A4");
            // nothing is created or thrown; the expected oscillogram path comes back
            Assert.Equal(Path.Combine(deep, "rec.o4"), ArhHelper.UnPackOscillogramm(archive));
            Assert.False(Directory.Exists(deep));
        }
    }
}
