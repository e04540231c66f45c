/*
 * Unit tests for the shared utilities: INI reading and writing, ZIP packing, isolated-storage
 * helpers, licence and rights checks, settings encryption, file filtering, string and number
 * helpers, a DSP value decoder and an auto-closing dialog. Each test works on its own. File-based
 * tests write only inside the temporary folder that the constructor creates and Dispose deletes
 * with everything in it. xUnit makes a new instance for every test, so no test sees another test's
 * files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Ionic.Zip;
using Melrevio.Common;
using Melrevio.Common.ZIP;
using Melrevio.Licensing;
using Melrevio.UUtils;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// Melrevio.Common (008, 027, 032) and Melrevio.UUtils (021).
    /// </summary>
    public class CommonTests : IDisposable
    {
        /// <summary>
        /// A new GUID in the name gives each instance its own folder, so tests that run in parallel
        /// do not share files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "CommonTests_" + Guid.NewGuid().ToString("N"));

        public CommonTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void IniReaderKeepsValuesAndCommentsThroughSaveAndLoad()
        {
            var file = Path.Combine(dir, "a.ini");
            // Comments sit before a section, to the right of a section header, before a key and at
            // the end of the file, so the save below has to keep each of these positions.
            File.WriteAllLines(file, new[] { "# before section", "[Main] # right of section", "; before key", "Port=502", "Name=Term 1", "[Other]", "Ratio=1.5", "# at end" });

            var ini = new XmlINIReader(file, false);
            Assert.True(ini.IsLoad);
            Assert.Equal(502, ini.ReadInt("Main", "Port", 0));
            Assert.Equal("Term 1", ini.ReadString("Main", "Name", ""));
            Assert.Equal("dflt", ini.ReadString("Main", "Missing", "dflt"));
            // With the last argument true, a key missing from an existing section is created.
            // Count is read back from the saved copy below.
            Assert.True(ini.WriteInt("Other", "Count", 7, true));
            // With false, writing to a section the file lacks is refused and returns false.
            Assert.False(ini.WriteInt("Nope", "Count", 7, false));

            var copy = Path.Combine(dir, "b.ini");
            // The copy goes to a second path, so the checks below read what SaveIni wrote and not
            // the source file.
            ini.SaveIni(copy);
            var text = File.ReadAllText(copy);
            Assert.Contains("# before section", text);
            Assert.Contains("# right of section", text);
            Assert.Contains("; before key", text);
            Assert.Contains("# at end", text);

            var again = new XmlINIReader(copy, false);
            Assert.Equal(502, again.ReadInt("Main", "Port", 0));
            Assert.Equal(7, again.ReadInt("Other", "Count", 0));
            // Compared to 3 decimal places, so text formatting of 1.5 cannot fail the test.
            Assert.Equal(1.5, again.ReadDouble("Other", "Ratio", 0), 3);
        }

        [Fact]
        public void IniReaderSavesEachAddedKeyAndSectionOnItsOwnLine()
        {
            var file = Path.Combine(dir, "c.ini");
            File.WriteAllLines(file, new[] { "[Main]", "Port=502" });

            var ini = new XmlINIReader(file, false);
            // Two keys added to one section and a key in a new section show that each addition is
            // written as a separate line that reads back. Joined lines would give a wrong value or
            // the default 0.
            Assert.True(ini.WriteInt("Main", "Count", 7, true));
            Assert.True(ini.WriteInt("Main", "Speed", 9600, true));
            Assert.True(ini.WriteInt("Extra", "Mode", 3, true));
            var copy = Path.Combine(dir, "d.ini");
            ini.SaveIni(copy);

            var again = new XmlINIReader(copy, false);
            Assert.Equal(502, again.ReadInt("Main", "Port", 0));
            Assert.Equal(7, again.ReadInt("Main", "Count", 0));
            Assert.Equal(9600, again.ReadInt("Main", "Speed", 0));
            Assert.Equal(3, again.ReadInt("Extra", "Mode", 0));
        }

        [Fact]
        public void IniReaderRefusesMissingFile()
        {
            // The constructor throws rather than returning an unloaded reader.
            Assert.Throws<FileNotFoundException>(() => new XmlINIReader(Path.Combine(dir, "none.ini"), false));
        }

        [Fact]
        public void ZipPackerPacksFilesAtArchiveRoot()
        {
            var src = Directory.CreateDirectory(Path.Combine(dir, "src")).FullName;
            File.WriteAllText(Path.Combine(src, "one.txt"), "first file");
            File.WriteAllText(Path.Combine(src, "two.txt"), "second file");
            var zip = Path.Combine(dir, "out.zip");

            // AddFiles returns the packer, so Zip runs on the same instance before using disposes
            // it.
            using (var packer = new ZipPacker(zip))
                packer.AddFiles(Directory.GetFiles(src)).Zip();

            using (var archive = ZipFile.Read(zip))
            {
                // Bare names with no folder part prove the files sit at the archive root. Sorting
                // removes any dependence on entry order.
                Assert.Equal(new[] { "one.txt", "two.txt" }, archive.Entries.Select(e => e.FileName).OrderBy(x => x));
                var outDir = Path.Combine(dir, "unpacked");
                archive.ExtractAll(outDir);
                Assert.Equal("second file", File.ReadAllText(Path.Combine(outDir, "two.txt")));
            }
        }

        [Fact]
        public void HiddenStorageRoundTripThroughIsolatedStorage()
        {
            // The extension helpers below work inside the per-user, per-assembly isolated store.
            using (var store = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                // Level 1 with CreateDirAndOpen must yield a non-empty subfolder path, which then
                // prefixes the test file.
                var sub = store.GetDirByLevel(1, HiddenStorage.HStorageOpenMode.CreateDirAndOpen);
                Assert.False(string.IsNullOrEmpty(sub));
                var name = Path.Combine(sub, "CommonTests_" + Guid.NewGuid().ToString("N") + ".dat");
                try
                {
                    // Cyrillic text checks that WriteText and ReadText agree on an encoding beyond
                    // ASCII.
                    store.WriteText(name, "запись 1");
                    Assert.Equal("запись 1", store.ReadText(name));
                    // the level directory comes back as "/<id>/" when this call creates it and as "<id>/" after
                    Assert.Contains(name.TrimStart('/', '\\'), store.GetFileNamesByLevel(1, "CommonTests_*.dat").Select(n => n.TrimStart('/', '\\')));
                }
                finally
                {
                    // The leading separator is trimmed so DeleteFile gets a path relative to the
                    // store root, whichever form the level folder came back in.
                    store.DeleteFile(name.TrimStart('/', '\\'));
                }
            }
        }

        [Fact]
        public void LicenceChecksRefuseWithoutAKey()
        {
            // no key: the signed-licence parser gives nothing, and no paid edition is granted
            Assert.Equal(string.Empty, LicenseCollector.ParseLicence("not a licence"));
            // Even text in the settings cipher, with three '#'-separated parts, is refused just as
            // plain text is.
            Assert.Equal(string.Empty, LicenseCollector.ParseLicence(CryptographyHelper.Encrypt("payload#sign#00ff")));
            Assert.Equal(CzgGeneratorLicense.Free, LicenseCollector.GetLicenseByFuncCode());

            var missing = Path.Combine(dir, "License.lic");
            // With no file at the path, each check answers with its negative value instead of
            // throwing.
            Assert.False(CryptographyHelper.IsVerifyProgram(missing, DalbezaProgram.CZGGen));
            Assert.Equal(DalbezaProgram.None, CryptographyHelper.GetProgrammsAllows(missing));
            var info = LicenseInfo.Parse(missing);
            Assert.False(info.LicenseFileExist);
            Assert.False(info.AllowLogicEditor);

            // a file that is not an encrypted licence is refused with LicenseException
            File.WriteAllText(missing, "plain text");
            // Once a file exists that fails to decrypt, the check throws LicenseException instead
            // of returning false.
            Assert.Throws<LicenseException>(() => CryptographyHelper.IsVerifyProgram(missing, DalbezaProgram.ARM));
        }

        [Fact]
        public void ProgramRightsArePackedFourBitsPerProgram()
        {
            // Starting from the empty record 0, each call ORs one program's rights into that
            // program's own four-bit field.
            var record = CryptographyHelper.AddProgramToRightsRecord(0, DalbezaProgram.LogicEditor, (int)LogicEditorRight.LogicSim);
            record = CryptographyHelper.AddProgramToRightsRecord(record, DalbezaProgram.CZGGen, (int)CzgGeneratorRights.Unlimited);
            // Two fields are set, holding 2 and 3, so the record is 0x23. Any overlap between the
            // fields would change this number.
            Assert.Equal(0x23, record);
            Assert.Equal((int)LogicEditorRight.LogicSim, CryptographyHelper.GetProgramRights(record, DalbezaProgram.LogicEditor));
            Assert.Equal((int)CzgGeneratorRights.Unlimited, CryptographyHelper.GetProgramRights(record, DalbezaProgram.CZGGen));
            // A program that was never added reads back as 0 from its empty field.
            Assert.Equal(0, CryptographyHelper.GetProgramRights(record, DalbezaProgram.ARM));
        }

        [Fact]
        public void SettingsTextEncryptionRoundTrip()
        {
            var hex = CryptographyHelper.Encrypt("password 1");
            Assert.NotEqual("password 1", hex);
            // The cipher text is upper-case hex groups separated by single spaces.
            Assert.Matches("^[0-9A-F]+( [0-9A-F]+)*$", hex);
            Assert.Equal("password 1", CryptographyHelper.Decrypt(hex));
        }

        [Fact]
        public void FileSystemFilterMatchesExtensionsAndRefusesPlainFilesForAnEncoding()
        {
            var file = Path.Combine(dir, "cfg.CZG");
            File.WriteAllText(file, "not encrypted");
            // ".czg" matches "cfg.CZG", so the extension comparison ignores case.
            var filter = new FileSystemFilter { Extentions = new List<string> { ".czg" } };
            Assert.True(filter.MatchFile(file));
            // cfg.txt is rejected on its extension alone; the file does not even exist.
            Assert.False(filter.MatchFile(Path.Combine(dir, "cfg.txt")));

            filter.Encoding = "4";
            // Once Encoding is set, a matching file that is plain text is refused.
            Assert.False(filter.MatchFile(file));
            // The second argument true makes the same file match again.
            Assert.True(filter.MatchFile(file, true));
        }

        [Fact]
        public void TestGroupNamesRoundTrip()
        {
            // Each enum value must come back from its name, so no two values share a name and none
            // is left out.
            foreach (TestGroupEnum g in Enum.GetValues(typeof(TestGroupEnum)))
                Assert.Equal(g, SybenorEnum.GetTestGroupType(SybenorEnum.GetTestGroupName(g)));
        }

        [Fact]
        public void ZeroBasedTerminalStringsRoundTrip()
        {
            // The byte array ends with the zero terminator after the three characters.
            var bytes = EncodingHelper.GetZeroBazedByteArrayFromString("ABC");
            Assert.Equal(0, bytes.Last());
            // Reading from offset 0 stops at the terminator and gives back the same three
            // characters.
            Assert.Equal("ABC", EncodingHelper.GetStringFromZeroBasedByteArray(bytes, 0));
        }

        [Fact]
        public void GetAngleOfVectorStraightDownIsThreeHalvesPi()
        {
            // vector diagrams / hodograph: X = 0, Y < 0 points straight down, 270°
            Assert.Equal(3 * Math.PI / 2, global::Melrevio.Common.Common.GetAngle(0, -1), 12);
            // Straight up is π/2. Both results are compared to 12 decimal places.
            Assert.Equal(Math.PI / 2, global::Melrevio.Common.Common.GetAngle(0, 1), 12);
        }

        [Fact]
        public void DspFunc19ReadsTopMantissaBitsAsQ47()
        {
            // Exponent 0, then the 48-bit mantissa 0x4000_0000_0000 (0.5 in Q47), low byte first.
            var data = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x40 };

            // The top mantissa byte 0x40 comes last, so the mantissa is 2^46. In Q47 that is 2^46
            // / 2^47 = 0.5, compared to 9 decimal places.
            Assert.Equal(0.5, DSPFuncCalculator.Calculate(19, 0, data, 1.0), 9);
        }

        [Fact]
        public void AutoClosingDialogTickAfterCloseDoesNotThrow()
        {
            // The forms need an X display under Mono; LogicEditorTests starts a private Xvfb if none is set.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LogicEditorTests).TypeHandle);
            // The fields and tick handler read below are private instance members, so reflection
            // needs these flags.
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var type = typeof(Melrevio.Common.Dialogs.AutoClosingDialog);
            // The true argument lets Activator call a non-public parameterless constructor.
            var dialog = (System.Windows.Forms.Form)Activator.CreateInstance(type, true);
            dialog.Show();
            // DoEvents handles the window messages, so the Show and then the Close take effect
            // before the next step.
            System.Windows.Forms.Application.DoEvents();
            dialog.Close();                     // FormClosed disposes the dialog, as OK does
            System.Windows.Forms.Application.DoEvents();
            Assert.True(dialog.IsDisposed);

            // a countdown tick that was already running when the dialog closed
            type.GetField("delaySec", flags).SetValue(dialog, 3);
            // Invoking the handler directly on the disposed dialog stands in for a timer tick that
            // arrives late. Record.Exception catches anything it throws instead of failing the
            // test there.
            var error = Record.Exception(() => type.GetMethod("TmrCloseTick", flags).Invoke(dialog, new object[] { null }));

            Assert.Null(error);
        }

        /// <summary>
        /// frexp splits a negative value like a positive one: -0.25 is -0.5 times 2 to the -1, and -8
        /// is -0.5 times 2 to the 4.
        /// </summary>
        [Fact]
        public void FrexpOfASmallNegativeValueReturnsItsMantissaAndExponent()
        {
            int exponent = 0;
            // Running frexp on a task and waiting at most 5 seconds makes a call that never
            // returns fail the test instead of stopping the run.
            var mantissa = System.Threading.Tasks.Task.Run(() => Utils.frexp(-0.25, ref exponent));
            Assert.True(mantissa.Wait(5000));
            Assert.Equal(-0.5, mantissa.Result);
            Assert.Equal(-1, exponent);
            // -8 = -0.5 × 2^4, so the exponent comes back as 4.
            Assert.Equal(-0.5, Utils.frexp(-8, ref exponent));
            Assert.Equal(4, exponent);
        }
    }
}
