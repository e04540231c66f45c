using System;
using System.IO;
using System.Linq;
using System.Text;
using Irony.Interpreter;
using Irony.Parsing;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.LZG2;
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
            // as CZGWriter.SaveAsArh and then SaveResourcesToArh do: the .czg first, then its
            // .rsx.xml added to the same archive, which must keep the .czg
            using (var arh = new ArhFile(arhName, ArhVersion.None))
            {
                arh.ArhVersion = ArhVersion.V1102;
                Write(arh, "device.czg", "[Client]\nName=0; Bay 1\n");
                arh.Save(arhName);
            }
            using (var arh = new ArhFile(arhName, ArhVersion.None))
            {
                arh.ArhVersion = ArhVersion.V1102;
                Write(arh, "device.rsx.xml", "<config_resourses/>");
                arh.Save(arhName);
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

        private static string Evaluate(string script)
        {
            // as ProtectParameterExpressionEvaluator runs a protect parameter expression: the
            // parameter values as "name = value" lines, then the expression
            var parser = new Parser(new ParameterExpressionGrammar());
            var app = new ScriptApp(parser.Language);
            app.Evaluate(script);
            return app.GetOutput().Trim();
        }

        [Fact]
        public void ProtectParameterExpressionEvaluatesWithItsParameterValues()
        {
            Assert.Equal("10", Evaluate("ktC1 = 4\nsiC1 = 2.5\nsiC1*ktC1"));
            Assert.Equal("7", Evaluate("1+2*3"));
            Assert.Equal("-10", Evaluate("-(2+3)*2"));
            Assert.Equal("5", Evaluate("sqrt(16)+Less(1, 2)"));
            Assert.Equal("0", Evaluate("GreatEqual(1, 2)"));
            // an expression that does not parse is reported, not evaluated
            Assert.True(new Parser(new ParameterExpressionGrammar()).Parse("2*").HasErrors());
            Assert.Throws<ScriptException>(() => Evaluate("siC1*2"));
        }
        [Fact]
        public void IcdOfOneIedYieldsItsGooseDataSetAndSignals()
        {
            // an ICD as the IEC 61850 signal report and the GOOSE import read it: one IED, its
            // GOOSE control block with address and data set, a GGIO with named signals
            var icd = Path.Combine(_dir, "bay.icd");
            File.WriteAllText(icd, @"<SCL xmlns=""http://www.iec.ch/61850/2003/SCL"">
  <Communication><SubNetwork name=""W1""><ConnectedAP iedName=""BAY7"" apName=""AP1"">
    <GSE ldInst=""PROT"" cbName=""gcb01""><Address><P type=""MAC-Address"">01-0C-CD-01-00-07</P><P type=""APPID"">0007</P><P type=""VLAN-ID"">00A</P><P type=""VLAN-PRIORITY"">4</P></Address></GSE>
  </ConnectedAP></SubNetwork></Communication>
  <IED name=""BAY7""><AccessPoint name=""AP1""><Server><LDevice inst=""PROT"">
    <LN0 lnClass=""LLN0"" inst="""" lnType=""LLN0_T"">
      <DataSet name=""ds01""><FCDA ldInst=""PROT"" lnClass=""GGIO"" lnInst=""1"" doName=""Ind1"" daName=""stVal"" fc=""ST""/><FCDA ldInst=""PROT"" lnClass=""GGIO"" lnInst=""1"" doName=""AnIn1"" fc=""MX""/></DataSet>
      <GSEControl name=""gcb01"" datSet=""ds01"" appID=""BAY7/gcb01"" confRev=""3""/>
    </LN0>
    <LN lnClass=""GGIO"" inst=""1"" lnType=""GGIO_T"">
      <DOI name=""Ind1""><DAI name=""dU""><Val>Trip</Val></DAI></DOI>
      <DOI name=""AnIn1""><DAI name=""dU""><Val>U A</Val></DAI><SDI name=""mag""><DAI name=""f""/></SDI></DOI>
    </LN>
  </LDevice></Server></AccessPoint></IED>
  <DataTypeTemplates>
    <LNodeType id=""GGIO_T"" lnClass=""GGIO""><DO name=""Ind1"" type=""SPS_T""/><DO name=""AnIn1"" type=""MV_T""/></LNodeType>
    <DOType id=""SPS_T"" cdc=""SPS""><DA name=""stVal"" bType=""BOOLEAN"" fc=""ST""/></DOType>
    <DOType id=""MV_T"" cdc=""MV""><DA name=""mag"" bType=""Struct"" type=""AV_T"" fc=""MX""/></DOType>
    <DAType id=""AV_T""><BDA name=""f"" bType=""FLOAT32""/></DAType>
  </DataTypeTemplates>
</SCL>");
            var parser = new Melrevio.CZGLib.Export.IcdParser();
            var emptyType = true;
            Assert.True(parser.Parse(icd, ref emptyType));
            Assert.False(emptyType);
            var gse = parser.GSEList.Single();
            Assert.Equal(new object[] { "01-0C-CD-01-00-07", 7, 10, 4, "ds01", "BAY7/gcb01", 3 },
                new object[] { gse.MacAddress, gse.AppId, gse.VLanId, gse.VLanPriority, gse.DataSet, gse.GooseId, gse.GooseConfigVersion });
            Assert.Equal(new[] { "GGIO1.Ind1.stVal BOOLEAN", "GGIO1.AnIn1 FLOAT32" }, gse.PacketData.Select(d => d.Name + " " + d.Type).ToArray());

            parser.ParseSignals(icd);
            Assert.Equal("BAY7", parser.IedName);
            Assert.Equal("Trip GGIO1.Ind1", parser.DiscreteSignals.Select(s => s.Name + " " + s.Address).Single());
            Assert.Equal("U A GGIO1.AnIn1", parser.AnalogueSignals.Select(s => s.Name + " " + s.Address).Single());
        }

        [Fact]
        public void IcdWhoseDataObjectHasNoTypeStillYieldsItsGooseData()
        {
            // a data set entry on a whole data object the templates do not describe: its type
            // stays unknown, and the rest of the file is still read
            var icd = Path.Combine(_dir, "untyped.icd");
            File.WriteAllText(icd, @"<SCL xmlns=""http://www.iec.ch/61850/2003/SCL"">
  <Communication><SubNetwork name=""W1""><ConnectedAP iedName=""BAY7"" apName=""AP1"">
    <GSE ldInst=""PROT"" cbName=""gcb01""><Address><P type=""APPID"">0007</P></Address></GSE>
  </ConnectedAP></SubNetwork></Communication>
  <IED name=""BAY7""><AccessPoint name=""AP1""><Server><LDevice inst=""PROT"">
    <LN0 lnClass=""LLN0"" inst="""" lnType=""LLN0_T"">
      <DataSet name=""ds01""><FCDA ldInst=""PROT"" lnClass=""GGIO"" lnInst=""1"" doName=""Alm1"" fc=""ST""/></DataSet>
      <GSEControl name=""gcb01"" datSet=""ds01"" appID=""BAY7/gcb01"" confRev=""1""/>
    </LN0>
    <LN lnClass=""GGIO"" inst=""1"" lnType=""GGIO_T""/>
  </LDevice></Server></AccessPoint></IED>
  <DataTypeTemplates><LNodeType id=""GGIO_T"" lnClass=""GGIO""/></DataTypeTemplates>
</SCL>");
            var parser = new Melrevio.CZGLib.Export.IcdParser();
            var emptyType = false;
            Assert.True(parser.Parse(icd, ref emptyType));
            Assert.True(emptyType);
            Assert.Equal("GGIO1.Alm1", parser.GSEList.Single().PacketData.Single().Name);
        }
    }
}
