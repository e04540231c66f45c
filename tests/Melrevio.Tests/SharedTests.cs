/*
 * Checks the Shared helpers against real temporary files and plain strings. It covers detection of
 * the encoding of Cyrillic configuration text, MD5 hashing of file content, and the
 * character-class name checks and replacement. Each test gets its own temporary folder, which is
 * deleted with its contents on disposal.
 */
using System;
using System.IO;
using System.Text;
using Shared;
using Xunit;

namespace Melrevio.Tests
{
    using Common = global::Shared.Common;

    /// <summary>036 Shared: encoding detection of oscillogram files, file hashes, name checks.</summary>
    public class SharedTests : IDisposable
    {
        /// <summary>
        /// A GUID without hyphens keeps the folder name unique, and xUnit builds a new instance for
        /// every test, so each test starts in an empty folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "shared-tests-" + Guid.NewGuid().ToString("N"));

        public SharedTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Theory]
        [InlineData("utf8bom", 65001, true)]
        [InlineData("utf8", 65001, false)]
        [InlineData("1251", 1251, false)]
        [InlineData("866", 866, false)]
        public void The_encoding_of_a_configuration_file_is_recognised(string kind, int codePage, bool bom)
        {
            // The Cyrillic letters give different bytes in each of the four encodings, while an
            // ASCII-only line would be identical in all of them.
            const string text = "Подстанция Южная,Терминал 7,1999\r\n";
            var path = Path.Combine(_dir, kind + ".cfg");
            byte[] bytes;
            switch (kind)
            {
                case "utf8bom": bytes = new UTF8Encoding(true).GetPreamble(); bytes = Concat(bytes, Encoding.UTF8.GetBytes(text)); break;
                case "utf8": bytes = Encoding.UTF8.GetBytes(text); break;
                default: bytes = Encoding.GetEncoding(codePage).GetBytes(text); break;
            }
            File.WriteAllBytes(path, bytes);

            var encoding = Common.GetFileEncoding(path);
            Assert.Equal(codePage, encoding.CodePage);
            Assert.Equal(bom, encoding.GetPreamble().Length > 0);
            // Decoding from just past the preamble must give back the exact text, so the detected
            // encoding must also read the file correctly.
            Assert.Equal(text, encoding.GetString(bytes, encoding.GetPreamble().Length, bytes.Length - encoding.GetPreamble().Length));
            // A path with no file yields null rather than an exception.
            Assert.Null(Common.GetFileEncoding(Path.Combine(_dir, "none.cfg")));
        }

        private static byte[] Concat(byte[] a, byte[] b)
        {
            var r = new byte[a.Length + b.Length];
            a.CopyTo(r, 0);
            b.CopyTo(r, a.Length);
            return r;
        }

        [Fact]
        public void File_hashes_identify_content_and_missing_files_give_an_empty_hash()
        {
            var path = Path.Combine(_dir, "a.cfg");
            File.WriteAllText(path, "abc");
            // The expected value is the MD5 of the three bytes "abc", written as uppercase hex
            // pairs joined by hyphens.
            Assert.Equal("90-01-50-98-3C-D2-4F-B0-D6-96-3F-7D-28-E1-7F-72", Common.CalculateMd5(path));
            Assert.Equal(string.Empty, Common.CalculateMd5(Path.Combine(_dir, "missing.cfg")));
        }

        [Fact]
        public void Name_checks_accept_only_their_alphabets_and_exclusions()
        {
            // The dot passes only because it is in the exclusion list.
            Assert.True("Ячейка.1a".StringContainsOnlyDigitalAndRusAndEngSymbolsExclusion(".".ToCharArray()));
            // A space is neither a letter, a digit nor excluded, so the check fails.
            Assert.False(Common.StringContainsOnlyDigitalAndRusAndEngSymbolsExclusion("Ячейка 1", ".".ToCharArray()));
            Assert.True(Common.StringContainsOnlyRusSymbols("ёлка"));
            Assert.False(Common.StringContainsOnlyEngSymbols("abc1"));
            Assert.True(Common.StringContainsOnlyNumeric(string.Empty));
            // The space and '!' are each replaced by '_' while the letters and digits stay, so the
            // length is kept.
            Assert.Equal("T1_2_", Common.ReplaceAllCharactersExceptRusNumericSymbolsExclusion("T1 2!", new char[0], '_'));
            Assert.Throws<ArgumentNullException>(() => "abc".Contains(null, StringComparison.Ordinal));
        }
    }
}
