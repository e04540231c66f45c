/*
 * Tests client-side SmartMonitor code: command parameter encoding, terminal password helpers, a
 * TermConnection talking to a TerminalSimulator server over a loopback TCP socket, protocol
 * counter view models, a culture-dependent setting description and the live discrete inputs page.
 * Where types are non-public or need WPF set-up, the tests reach them by reflection and build
 * objects without running constructors, setting only the members the method under test reads. The
 * socket tests share one pattern: a data file describes the simulated terminal, a listener on a
 * free port serves one client on a background task, and the listener and the file are cleaned up
 * in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Arm4.Model;
using Arm4.View;
using Melrevio.Base;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using TerminalSimulator;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 012 SmartMonitor: the model code that builds without WPF (ACL command parameters, terminal passwords).
    /// </summary>
    public class SmartMonitorTests
    {
        /// <summary>
        /// Resolved once. Call invokes this type's public static methods by name, so the tests do
        /// not bind to their signatures at compile time.
        /// </summary>
        private static readonly Type TermPassword = typeof(global::Arm4.Model.TermPassword);

        private static string Call(string method, params object[] args)
            => (string)TermPassword.GetMethod(method, BindingFlags.Public | BindingFlags.Static).Invoke(null, args);

        [Fact]
        public void AclCommandParametersAreSizePrefixedLittleEndian()
        {
            // user administration: each ACL argument goes out as its size in words, then its value
            Assert.Equal(new byte[] { 2, 0, 0x04, 0x03, 0x02, 0x01 }, new IntCmdParam(0x01020304).GetBytes().ToArray());
            Assert.Equal(new byte[] { 1, 0, 0x34, 0x12 }, new UshortCmdParam(0x1234).GetBytes().ToArray());
        }

        [Fact]
        public void TerminalPasswordRoundTrip()
        {
            // login to a terminal: the password is padded to 16 chars, scrambled and sent as hex
            string sent = Call("GeneratePassword", "Adm1n");
            // 16 padded characters give 16 bytes written as two hex digits each, 32 characters in
            // all, using uppercase digits only.
            Assert.Equal(32, sent.Length);
            Assert.Matches("^[0-9A-F]+$", sent);
            // Changing one character changes the output, and GetPassword reverses both the
            // scrambling and the padding.
            Assert.NotEqual(Call("GeneratePassword", "Adm1m"), sent);
            Assert.Equal("Adm1n", Call("GetPassword", sent));
        }

        [Fact]
        public void GammaCryptRoundTripRepeatsTheKey()
        {
            // The key is shorter than the text, so the round trip checks that the key is repeated
            // along it.
            string crypted = Call("GammaCrypt", "password-longer-than-key", "key");
            Assert.NotEqual("password-longer-than-key", crypted);
            Assert.Equal("password-longer-than-key", Call("GammaDecrypt", crypted, "key"));
        }
    
        [Fact]
        public void TermConnectionReadsAndWritesTerminalMemoryWithWordsInHostOrder()
        {
            // connect to a terminal (Modbus TCP, the stand-in on 127.0.0.1): memory blocks are read
            // with the long-address function and each word's bytes are swapped to host order
            var data = Path.GetTempFileName();
            // The unit line matches the third TermConnection argument below. The hr line gives
            // registers 100 and 101 their values.
            File.WriteAllText(data, "unit 1\nid TERMINAL-1 SIM\nhr 100 0x1234 0x5678\n");
            // Port 0 lets the system choose a free port, which is then read back from
            // LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The server task accepts exactly one client and serves it until that connection ends.
            var server = Task.Run(() => Program.Serve(listener.AcceptTcpClient(), Terminal.Load(data), false));
            try
            {
                using (var connection = new TermConnection(ConnectionType.Tcp, "127.0.0.1", 1, 0, port))
                {
                    Assert.True(connection.Client.Connect(false));
                    var block = new MemoryBlock(100, 2);
                    Assert.True(connection.ReadMemoryIntoBlock(block));
                    // 0x1234 arrives as 34 12 and 0x5678 as 78 56: each word's low byte comes
                    // first.
                    Assert.Equal(new byte[] { 0x34, 0x12, 0x78, 0x56 }, block.Data);
                    // Writing 07 00 to register 101 sets it to 7, and reading the block with
                    // offset 1 then returns that register's two bytes.
                    Assert.True(connection.WriteMemoryLaddr(101, new byte[] { 0x07, 0x00 }));
                    Assert.True(connection.ReadMemoryWithOffset(block, 1));
                    Assert.Equal(new byte[] { 0x07, 0x00 }, block.Data);
                    // The data file defines no register 102, so the read returns false.
                    Assert.False(connection.ReadMemoryIntoBlock(new MemoryBlock(102, 1))); // no such register
                    Assert.Null(new MemoryBlock(102, 1).Data);
                }
                // Once the connection is disposed, the server task must finish within five
                // seconds.
                Assert.True(server.Wait(5000));
            }
            finally
            {
                listener.Stop();
                File.Delete(data);
            }
        }

        [Fact]
        public void TerminalDescriptionGivesTheNumberOfTheIdentityBlock()
        {
            // connect to a terminal (the stand-in's terminal 7 over Modbus TCP): its description, as
            // GetDescription makes it (whose log line needs WPF), numbers it from the identity block's
            // mFacilitySerialNo, high byte first
            var data = Path.GetTempFileName();
            // terminfo lists key=value pairs separated by |, and the number must come out as 7.
            File.WriteAllText(data, "unit 7\nterminfo czg=bay1.arh|caption=Substation 1|name=Bay 7|num=7|version=7.1.0.9\n");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var server = Task.Run(() => Program.Serve(listener.AcceptTcpClient(), Terminal.Load(data), false));
            try
            {
                using (var connection = new TermConnection(ConnectionType.Tcp, "127.0.0.1", 7, 0, port))
                {
                    Assert.True(connection.Client.Connect(false));
                    // The term info is fetched by the caller and passed into TermDescription, and
                    // Num is the string 7.
                    Assert.Equal("7", new TermDescription(connection.Client, connection.Client.GetTermInfo()).Num);
                }
                Assert.True(server.Wait(5000));
            }
            finally
            {
                listener.Stop();
                File.Delete(data);
            }
        }

        [Fact]
        public void NetworkDiagnosticsCounterValuesFollowTheirType()
        {
            // network diagnostics: a protocol counter is read from its words in the block by its type key
            string Read(int typeKey, int sizeWords, byte[] block)
            {
                // Key selects how the counter's words are shown, and Size is its length in words.
                var counter = new Melrevio.CZGLib.LZG2.LzgProgramProtocolCounter
                {
                    Type = new Melrevio.CZGLib.LZG2.LzgProgramProtocolCounterType { Key = typeKey, Size = sizeWords }
                };
                // The view model and the MemBlockNumber enum are looked up by name in the
                // IntCmdParam assembly. The constructor, which may be non-public, gets the
                // counter, a string, 1, region value 0 and 0.
                var vmType = typeof(IntCmdParam).Assembly.GetType("Arm4.ViewModel.NetworkDiagnostics.ProtocolCounterViewModel");
                var region = Enum.ToObject(typeof(IntCmdParam).Assembly.GetType("Cfg.ArmSybenor.MemBlockNumber"), 0);
                var vm = Activator.CreateInstance(vmType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    new object[] { counter, "g", 1, region, 0 }, null);
                // UpdateValue takes the whole block, and Value is the formatted text.
                vmType.GetMethod("UpdateValue").Invoke(vm, new object[] { block });
                return (string)vmType.GetProperty("Value").GetValue(vm);
            }

            // Two 0xFF bytes, then four bytes that form the address.
            var data = new byte[] { 0xFF, 0xFF, 192, 168, 0, 5 };
            Assert.Equal("192.168.0.5", Read(8, 2, data));      // IP address
            // Type 1 with one word reads 192 and 168 with 168 as the high byte: 168 × 256 + 192 =
            // 43200.
            Assert.Equal("43200", Read(1, 1, data));            // unsigned word 0xA8C0
            // Type 8 with only one word cannot form an address, so Value is empty and no exception
            // is thrown.
            Assert.Equal(string.Empty, Read(8, 1, data));       // two bytes are no address: empty, no exception
        }

        [Fact]
        public void MiniConfigDoubleSettingReadsDotDecimalsUnderEnglishCulture()
        {
            // device description (Arm.xml) opened with the English interface: limits and the typed value use a dot
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The thread culture is switched for this test and restored in finally, so later tests
            // keep their own.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
            try
            {
                var doc = new System.Xml.XmlDocument();
                // default, min, max and step are written with dots, and the checks confirm they
                // parse under en-US.
                doc.LoadXml("<SettingDesc settingDescIndex=\"1\" name=\"k\" settingType=\"double\" default=\"0.5\" min=\"0\" max=\"1.5\" step=\"0.1\" />");
                var desc = new global::Arm4.Model.Mini.DoubleSettingDesc(new global::Arm4.Model.MiniCfg(), doc.DocumentElement);
                Assert.Equal(0.5, (double)desc.Default);
                Assert.Equal(1.5, desc.Max);
                // ValidData parses the typed text and returns the value, 1.25, which lies between
                // min 0 and max 1.5.
                Assert.Equal(1.25, (double)desc.ValidData("1.25"));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void LiveDiscreteInputsOfTheNextBlockStartAfterASwitchgearBlocksInputWords()
        {
            // live discrete inputs page (a configuration with two switchgear-control blocks of 10
            // modules: 10 relay outputs, 20 inputs each): the first block's inputs take words 0-1,
            // so the second block's inputs start at word 2 (bit 32), as the settings page counts them
            const CzgConfigType type = CzgConfigType.v07_Cf_Target_FreqIndependent;
            var adv = CZGVersionsRegistry.GetAdvVersionsFor(type).Last();
            var lzgVersion = CZGVersionsRegistry.GetLzgVersionForCzg(CZGVersionsRegistry.GetCzgVersionForAdv(adv)).ToString();
            var title = CzgConfigTypeManager.GetCZGConfigTypeTitle(type);
            // The shipped library sits beside the factory assembly under LZG, then the type title,
            // then the library version.
            var shipped = Path.Combine(Path.GetDirectoryName(typeof(CzgConfigFactory).Assembly.Location), "LZG", title, lzgVersion);
            var dir = Path.Combine(Path.GetTempPath(), "smartmonitor-inputs-" + Guid.NewGuid().ToString("N"));
            var lib = Path.Combine(dir, title, lzgVersion);
            Directory.CreateDirectory(lib);
            // Builds a new [LIB] header: the version with dots replaced by semicolons, the
            // advanced version, and the core version for that type.
            var header = "[LIB]\nver=" + lzgVersion.Replace('.', ';') + "\nadv=" + adv + "\ncore=" + CZGVersionsRegistry.GetCoreVersionByAdv(type, adv) + "\n";
            // The regex replaces the original [LIB] section, up to the next [, with the new header
            // and keeps the rest of the shipped file.
            File.WriteAllText(Path.Combine(lib, "Shlib.lzg"), Regex.Replace(File.ReadAllText(Path.Combine(shipped, "Shlib.lzg")), @"\[LIB\][^\[]*", header));
            File.Copy(Path.Combine(shipped, "shlib.xml"), Path.Combine(lib, "shlib.xml"));
            try
            {
                // The factory is pointed at the copied library folder instead of the shipped one.
                var config = (CzgConfig2)new CzgConfigFactory(dir).Create(type, adv, CzgConfigLanguage.Russian, null);
                for (var i = 0; i < 2; i++)
                {
                    // Each of the two blocks has OutputBitCount 10 and a name object, is added
                    // both to the library and to the configuration, and is placed in the first
                    // cassette.
                    var lzg = new LzgSwitchgearControlBlock { OutputBitCount = 10, SwitchgearControlName = new LzgSwitchgearControlName() };
                    config.LZGConfig.SwitchgearControlBlocks.Add(lzg);
                    config.BlockList.Add(new CzgSwitchgearControlBlock(lzg) { Cassette = config.LZGConfig.CassetteList.First() });
                }

                // the page reads the open terminal's configuration through MainViewModel
                var main = (MainViewModel)FormatterServices.GetUninitializedObject(typeof(MainViewModel));
                var terminal = (T200)FormatterServices.GetUninitializedObject(typeof(T200));
                typeof(T200).GetProperty("Config").SetValue(terminal, config);
                typeof(MainViewModel).GetProperty("ITerminal").SetValue(main, terminal);
                typeof(MainViewModel).GetProperty("Instance").SetValue(null, main);
                var page = (DiscreteInputsViewModel)FormatterServices.GetUninitializedObject(typeof(DiscreteInputsViewModel));
                // The page's private register group field is set to the registrator's Prc group
                // before OnUpdate builds the signals.
                typeof(DiscreteInputsViewModelBase).GetField("DiscreteInputsRegGroup", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(page, config.Registrator["Prc"]);
                typeof(DiscreteInputsViewModel).GetMethod("OnUpdate", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(CzgConfig2) }, null)
                    .Invoke(page, new object[] { config });

                var bit = typeof(DiscreteInputViewModel).GetField("_bitIndex", BindingFlags.NonPublic | BindingFlags.Instance);
                var bits = page.Signals.Select(s => (int)bit.GetValue(s)).ToList();
                // Each block has 20 inputs. The first block takes bits 0–19, and the second starts
                // at bit 32, after two full 16-bit words, and takes bits 32–51.
                Assert.Equal(40, bits.Count);
                Assert.Equal(Enumerable.Range(0, 20), bits.Take(20));
                Assert.Equal(Enumerable.Range(32, 20), bits.Skip(20));
            }
            finally
            {
                // Instance is static and must be cleared so later tests do not see this terminal.
                typeof(MainViewModel).GetProperty("Instance").SetValue(null, null);
                Directory.Delete(dir, true);
            }
        }
    }
}
