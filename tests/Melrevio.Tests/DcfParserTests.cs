/*
 * Reads a small terminal description file through E1Device.CreateDeviceFromDcf and checks what
 * each block yields: device properties, analogue channels, discrete signals, alarm LEDs, the menu
 * XML and the settings XML. The text is encoded in code page 1251 before parsing, because the
 * parser reads a byte stream. One test first passes the same bytes through the IEC 103 file
 * transfer double in Iec103Tests, so the parser sees what the gate would load. Other tests edit
 * the text, cutting off the settings block or inserting a reset setting and a measures block, to
 * reach single cases.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Melrevio.DcfParser;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>038 Melrevio.DcfParser: a terminal description file (DCF) read as the ARM and the gate read it.</summary>
    public class DcfParserTests
    {
        // A small description file: device constants, two analogue channels, discrete signals,
        // alarms (LEDs), current values with a repeated value and a fault entry, and one setting.
        private const string Dcf = @"; test terminal
[Устройство]
Версия,4
Название,""Ш2607""
Название объекта,""ПС Северная""
Место установки,""Ввод 10 кВ""
Версия программы,""1.2""
Аналоговые каналы,2
[Аналоговые каналы]
1,Ia,А,А,200,0.05,Ввод,A,1,0,Ia,Ia,,,,
2,Ib,А,А,200,0.05,Ввод,B,1,0,Ib,Ib,,,,
[DS]
Пуск МТЗ,ПускМТЗ,0,0,0,,,,,,
Срабатывание МТЗ,СрабМТЗ,0,1,0,,,,,,
[ALARM]
Неисправность ТН,НеиспрТН,2,3,0,,,,,,
[Текущие величины]
{
Токи,Токи,,,,,0A00,,,,,,
I,I,I,3,77,0,100,0,,0,,,0,,А,0A01,,,,,
Нуль,Нуль,Нуль,,77,0,100,0,,0,,,0,,А,0000,,,,,
}
N1,Неисправность,Неисправность,,0,,,0,,0,,,0,,,0B01,,,,,
[Уставки]
{
МТЗ,МТЗ,,,,,0C00,,,,,,
S1,Режим МТЗ,Режим МТЗ,,05,0,1,0,,0,,,0,""Выведено,Введено"",,0C01,,,,,
}
";

        /// <summary>
        /// Each call parses a fresh device, so tests share no parsed state.
        /// </summary>
        private static E1Device Parse(string text)
        {
            return E1Device.CreateDeviceFromDcf(new MemoryStream(Encoding.GetEncoding(1251).GetBytes(text)));
        }

        [Fact]
        public void ParsesDeviceChannelsSignalsAndMenu()
        {
            var device = Parse(Dcf);

            Assert.Equal("Ш2607", device.Properties["Название"]);
            Assert.Equal("ПС Северная", device.Properties["Название объекта"]);

            var channels = device.GetBlockContent("Аналоговые каналы").Cast<AnalogChanelString>().ToList();
            Assert.Equal(new[] { "Ia", "Ib" }, channels.Select(c => c.NameSms));
            // Channel fields are split by comma: 0.05 is the sixth field of the Ib line and B is
            // the eighth.
            Assert.Equal(0.05, channels[1].RankOfSecond);
            Assert.Equal("B", channels[1].Phase);

            var signals = device.GetBlockContent("DS").Cast<Alarm>().ToList();
            Assert.Equal(new[] { "Пуск МТЗ", "Срабатывание МТЗ" }, signals.Select(s => s.NameSms));
            // The word and bit fields 0,0 and 0,1 give the variable numbers 1 and 2.
            Assert.Equal(new ushort[] { 1, 2 }, signals.Select(s => s.VarNumber));

            var menu = device.GetMenu().OuterXml;
            Assert.Contains("Name=\"Токи\"", menu);
            // The N1 line sits after the closing brace, outside the braced group, and is expected
            // in the menu as an E1Malfunction item.
            Assert.Contains("ClassName=\"E1Malfunction\"", menu);

            var settings = device.GetSettings().DocumentElement;
            Assert.Equal("Уставки", settings.GetAttribute("Name"));
            // The XPath searches the whole settings document, and S1 is its only
            // AnalogValueString.
            Assert.Equal("Режим МТЗ", ((System.Xml.XmlElement)settings.SelectSingleNode("//AnalogValueString")).GetAttribute("Name"));
        }

        [Fact]
        public void DcfLoadedFromTheTerminalOverIec103IsRead()
        {
            // As the gate does: the terminal's description file comes over IEC 103, then is parsed.
            var bytes = Encoding.GetEncoding(1251).GetBytes(Dcf);
            // StationPort serves these bytes as the ConfigDcf file, and the loaded bytes must
            // parse like the text given directly.
            var loaded = Iec103Tests.LoadFileAsTheGate(new Iec103Tests.StationPort(Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor.FileNumber.ConfigDcf, bytes),
                Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor.FileNumber.ConfigDcf);
            var device = E1Device.CreateDeviceFromDcf(new MemoryStream(loaded));
            Assert.Equal("Ввод 10 кВ", device.Properties["Место установки"]);
            Assert.Equal(2, device.GetBlockContent("Аналоговые каналы").Count);
        }

        [Fact]
        public void AlarmSectionNumbersVariablesFrom0x81AndMakesLeds()
        {
            var device = Parse(Dcf);
            // Word 2, bit 3 in ALARM: 0x81 + 2 * 16 + 3 = 164, FUN 14, INF 36.
            var led = Assert.Single(device.Leds);
            Assert.Equal(164, led.VarNumber);
            Assert.Equal(14, led.Fun);
            Assert.Equal(36, led.Inf);
        }

        [Fact]
        public void NumericChannelCountExpandsAndZeroGinIsDropped()
        {
            var device = Parse(Dcf);
            // GetAllSubItems walks the whole tree from Root, so values from every braced group are
            // collected.
            var values = device.Root.GetAllSubItems().OfType<AnalogValueString>().ToList();
            var currents = values.Where(v => v.SmsName.StartsWith("I")).ToList();
            Assert.Equal(new[] { "I1", "I2", "I3" }, currents.Select(v => v.SmsName));
            Assert.Equal(new byte[] { 1, 2, 3 }, currents.Select(v => v.Gin.Entry));
            Assert.All(currents, v => Assert.Equal(0x0A, v.Gin.Group));
            // The Нуль line has GIN 0000, and a zero GIN keeps it out of the values.
            Assert.DoesNotContain(values, v => v.SmsName == "Нуль");
        }

        [Fact]
        public void SettingListTakesIdsFromTheMinimum()
        {
            var device = Parse(Dcf);
            var setting = device.Root.GetAllSubItems().OfType<AnalogValueString>().Single(v => v.SmsName == "Режим МТЗ");
            Assert.True(setting.IsSetting);
            Assert.Equal(new[] { "Выведено", "Введено" }, setting.PossibleSettingValues.Select(p => p.Name));
            // Ids start at the minimum field, 0, and step by one through the quoted list, so the
            // two names get 0 and 1.
            Assert.Equal(new object[] { 0, 1 }, setting.PossibleSettingValues.Select(p => p.Id));
            // Interprete maps the raw value 1 to the list entry whose id is 1.
            Assert.Equal("Введено", setting.Interprete((ushort)1));
        }

        [Fact]
        public void QuotedCommaStaysInItsField()
        {
            // Split always returns the requested four fields. The quoted comma stays inside b,c,
            // the quotes are dropped, and the missing fields come back as empty strings.
            Assert.Equal(new[] { "a", "b,c", "", "" }, DcfRegex.Split("a,\"b,c\"", 4));
        }

        [Fact]
        public void MissingSettingsBlockIsReported()
        {
            var device = Parse(Dcf.Substring(0, Dcf.IndexOf("[Уставки]", StringComparison.Ordinal)));
            // Without the settings block, GetSettings throws ArgumentNullException instead of
            // returning an empty document.
            Assert.Throws<ArgumentNullException>(() => device.GetSettings());
        }

        [Fact]
        public void IndentedMeasureLineIsOfferedToTheResetSettings()
        {
            // a reset setting (conversion type 0x3B) chooses from the measures, here one indented line
            var device = Parse(Dcf.Replace("S1,Режим", "S2,Сброс,Сброс,,3B,0,1,0,,0,,,0,,,0C02,,,,,\nS1,Режим") + "[Измерения]\n  \"Ia\",1,2,3,A\n");
            var reset = device.Root.GetAllSubItems().OfType<AnalogValueString>().Single(v => v.SmsName == "Сброс");
            // The list starts with a "-" entry, followed by one entry built from the measure line,
            // so its leading spaces do not keep it out.
            Assert.Equal(new[] { "-", "2 \"Ia\"" }, reset.PossibleSettingValues.Select(p => p.Name));
        }
    }
}
