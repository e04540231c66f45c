/*
 * Tests for loading, saving and converting SCL (IEC 61850) files. The constructor writes a small
 * CID document into a fresh temporary directory and Dispose deletes it; xUnit builds a new
 * instance for each test, so every test starts from an untouched file. Cid loads the file;
 * CidProjectConverter turns it into the editable tree, and ICDFileGenerator writes that tree back
 * out so Cid can reload it. Tree-model tests first set the static Lib61850.Library from an empty
 * library file, because that library is shared global state.
 */
using System;
using System.IO;
using System.Linq;
using IEC61850.Cid;
using IEC61850TreeModel.Classes.IEC61850Project;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// The SCL model (assembly IEC61850) and the IEC 61850 tree model (IEC61850TreeModel): load a
    /// small CID file, read it back, save it, and build the editable tree from it.
    /// </summary>
    public class Iec61850ModelTests : IDisposable
    {
        /// <summary>
        /// The document has one IED with one access point and a server with timeout 45. Inside is
        /// logical device PROT holding LLN0 and a single XCBR node: prefix Q0, inst 1, with
        /// Pos.ctlModel set to status-only.
        /// </summary>
        const string Scl = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<SCL xmlns=""http://www.iec.ch/61850/2003/SCL"" version=""2007"" revision=""B"">
  <Header id=""T1"" />
  <IED name=""TERM1"" manufacturer=""SYBENOR"" type=""R1"" configVersion=""1.0"">
    <AccessPoint name=""AP1"" desc=""main"">
      <Server timeout=""45"">
        <Authentication />
        <LDevice inst=""PROT"">
          <LN0 lnClass=""LLN0"" inst="""" lnType=""LLN0_T"" />
          <LN prefix=""Q0"" lnClass=""XCBR"" inst=""1"" lnType=""XCBR_T"">
            <DOI name=""Pos"">
              <DAI name=""ctlModel""><Val>status-only</Val></DAI>
            </DOI>
          </LN>
        </LDevice>
      </Server>
    </AccessPoint>
  </IED>
  <DataTypeTemplates>
    <LNodeType id=""LLN0_T"" lnClass=""LLN0"" />
    <LNodeType id=""XCBR_T"" lnClass=""XCBR""><DO name=""Pos"" type=""DPC_T"" /></LNodeType>
    <DOType id=""DPC_T"" cdc=""DPC""><DA name=""ctlModel"" bType=""Enum"" fc=""CF"" /></DOType>
  </DataTypeTemplates>
</SCL>";

        /// <summary>
        /// A GUID in the name keeps directories apart across test instances and parallel runs.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "iec61850-" + Guid.NewGuid().ToString("N"));
        readonly string file;

        public Iec61850ModelTests()
        {
            Directory.CreateDirectory(dir);
            file = Path.Combine(dir, "term.cid");
            // Each test gets its own copy, so a test that rewrites the file leaves the others
            // untouched.
            File.WriteAllText(file, Scl);
        }

        /// <summary>
        /// Recursive delete removes the saved and generated files along with the source.
        /// </summary>
        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// Single() throws unless the node list holds exactly one node, so LLN0 must not be counted
        /// in LnList.
        /// </summary>
        static CidLn Xcbr(Cid cid) =>
            cid.IedList.Single().AccessPointList.Single().Server.LDeviceList.Single().LnList.Single();

        [Fact]
        public void LoadsIedLogicalNodeAndAttributeValue()
        {
            var cid = new Cid(file);

            // The file type follows the extension: .cid gives CID here, .xml gives UnKnown and
            // .icd gives ICD in the tests below.
            Assert.Equal(IEC61850.CidEnums.SCLFileType.CID, cid.SCLFileType);
            Assert.Equal("TERM1", cid.IedList.Single().name);
            Assert.Equal(45u, cid.IedList.Single().AccessPointList.Single().Server.timeout);
            var ln = Xcbr(cid);
            Assert.Equal("Q0", ln.prefix);
            // The LN's type is resolved through lnType to the XCBR_T template.
            Assert.Equal("XCBR", ln.LNodeType.lnClass);
            Assert.Equal("status-only", ln.DoiList.Single().DaiList.Single().ValList.Single().value);
        }

        [Fact]
        public void UnknownExtensionLoadsAsUnKnownFileType()
        {
            var other = Path.Combine(dir, "term.xml");
            File.Copy(file, other);
            Assert.Equal(IEC61850.CidEnums.SCLFileType.UnKnown, new Cid(other).SCLFileType);
        }

        [Fact]
        public void SavedFileLoadsBackWithTheSameContent()
        {
            var saved = Path.Combine(dir, "saved.cid");
            // Saving to a new path leaves the source file unchanged, so the reload below tests
            // only the saved copy.
            new Cid(file).Save(saved);

            var again = new Cid(saved);
            Assert.Equal("TERM1", again.IedList.Single().name);
            Assert.Equal("status-only", Xcbr(again).DoiList.Single().DaiList.Single().ValList.Single().value);
        }

        [Fact]
        public void TreeModelIsBuiltFromTheFile()
        {
            var lib = Path.Combine(dir, "lib61850.xml");
            File.WriteAllText(lib, "<lib><enums /><daTypes /><doTypes /><lnTypes /></lib>");
            // The library is static and must be set before the conversion runs.
            Lib61850.Library = new Lib61850(lib);

            var container = (DevContainer)CidProjectConverter.ConvertProject(new Cid(file));

            var ied = container.SubElements.OfType<IED>().Single();
            Assert.Equal("TERM1", ied.Name);
            var ap = ied.SubElements.OfType<AP>().Single();
            Assert.Equal("AP1", ap.Name);
            Assert.Equal("main", ap.Desc);
            var ln = ied.GetAllSubElements<LN>().Single();
            // The node name joins prefix, class and inst: Q0 + XCBR + 1.
            Assert.Equal("Q0XCBR1", ln.Name);
            Assert.True(ln.IsXCBR);
            Assert.Equal("Pos", ln.SubElements.OfType<DO>().Single().Name);
        }

        [Fact]
        public void NewProjectGetsIedAccessPointServerAndLogicalDevice()
        {
            var lib = Path.Combine(dir, "lib61850.xml");
            File.WriteAllText(lib, "<lib><enums /><daTypes /><doTypes /><lnTypes /></lib>");
            Lib61850.Library = new Lib61850(lib);

            // A new container comes with an IED named "IED", access point AP1, a server and a PROT
            // logical device, as the later asserts show.
            var container = new DevContainer(null, true);
            var server = container.GetAllSubElements<Server>().Single();
            Assert.Equal("AP1", server.GetParent<AP>().Name);
            // A second device with the default inst gets the first free suffix.
            Assert.Equal("PROT1", server.AddLD().Inst);
            Assert.Equal("PROT2", server.AddLD("PROT").Inst);

            var icd = Path.Combine(dir, "new.icd");
            ICDFileGenerator.GenerateICD(container).Save(icd);
            var ied = new Cid(icd).IedList.Single();
            Assert.Equal("IED", ied.name);
            var lds = ied.AccessPointList.Single().Server.LDeviceList.Select(x => x.inst);
            // The generated file keeps the devices in the order they were added.
            Assert.Equal(new[] { "PROT", "PROT1", "PROT2" }, lds);
        }

        [Fact]
        public void IcdGeneratedFromTheTreeLoadsBack()
        {
            var lib = Path.Combine(dir, "lib61850.xml");
            File.WriteAllText(lib, "<lib><enums /><daTypes /><doTypes /><lnTypes /></lib>");
            Lib61850.Library = new Lib61850(lib);
            var container = (DevContainer)CidProjectConverter.ConvertProject(new Cid(file));

            var icd = Path.Combine(dir, "out.icd");
            ICDFileGenerator.GenerateICD(container).Save(icd);

            var again = new Cid(icd);
            Assert.Equal(IEC61850.CidEnums.SCLFileType.ICD, again.SCLFileType);
            var ied = again.IedList.Single();
            Assert.Equal("TERM1", ied.name);
            Assert.Equal("AP1", ied.AccessPointList.Single().name);
            var ln = Xcbr(again);
            Assert.Equal("XCBR", ln.lnClass);
            Assert.Equal("XCBR", ln.LNodeType.lnClass);
        }

        [Fact]
        public void LogSettingsOfTheServicesReachTheGeneratedIcd()
        {
            // A Services element with LogSettings is inserted just before the access point, and
            // this test's copy of the file is overwritten.
            File.WriteAllText(file, Scl.Replace("<AccessPoint ", "<Services><LogSettings logEna=\"Dyn\" trgOps=\"Conf\" /></Services>\n    <AccessPoint "));
            var lib = Path.Combine(dir, "lib61850.xml");
            File.WriteAllText(lib, "<lib><enums /><daTypes /><doTypes /><lnTypes /></lib>");
            Lib61850.Library = new Lib61850(lib);
            var container = (DevContainer)CidProjectConverter.ConvertProject(new Cid(file));

            var icd = Path.Combine(dir, "out.icd");
            ICDFileGenerator.GenerateICD(container).Save(icd);

            var log = new Cid(icd).IedList.Single().Services.LogSettings;
            Assert.Equal(IEC61850.CidEnums.ServiceSettingsEnum.Dyn, log.logEna);
            Assert.Equal(IEC61850.CidEnums.ServiceSettingsEnum.Conf, log.trgOps);
            // intgPd is absent from the source, yet the generated file carries Fix.
            Assert.Equal(IEC61850.CidEnums.ServiceSettingsEnum.Fix, log.intgPd);
        }

        [Fact]
        public void ClonedAttributeKeepsEverySettingGroup()
        {
            var attr = new AttributeBool { GroupsCount = 3 };
            attr.SetValue(true, 2);
            // Switching the active group to 1 checks that the clone copies every group, not just
            // the active one.
            attr.SetActiveGroup(1);

            var copy = (AttributeBool)attr.Clone();

            Assert.Equal(3, copy.GroupsCount);
            Assert.Equal(true, copy.GetValue(2));
            // Group 0 was never set and reads false.
            Assert.Equal(false, copy.GetValue(0));
        }

        [Fact]
        public void DataSetEntryIsBoundToTheObjectItsSignalPathNamesInAnotherNode()
        {
            // as SyncConfigToDataModel runs its data-set step
            var lib = Path.Combine(dir, "lib61850.xml");
            File.WriteAllText(lib, "<lib><enums /><daTypes /><doTypes /><lnTypes /></lib>");
            // The data-set step works from IEDContainer.Library, a separate static that also needs
            // setting.
            Melrevio.CZGLib.IEC61850Model.IEDContainer.Library = new Lib61850(lib);
            var config = ReportsTests.CreateConfig();
            config.CreateIEDContainer();
            var ld = config.IEDContainer.DevContainer.IEDs.Single().GetAllSubElements<Server>().Single().AddLD("PROT");
            var own = new LN { LnClass = "GGIO", Inst = "1" };
            var other = new LN { LnClass = "GGIO", Inst = "2" };
            ld.AddElement(own);
            ld.AddElement(other);
            var ownInd = new DO { Name = "Ind1" };
            // Both logical nodes hold a DO named Ind1, so a match by name alone would pick the
            // wrong one.
            var otherInd = new DO { Name = "Ind1" };
            own.AddElement(ownInd);
            other.AddElement(otherInd);
            var dataSet = new Melrevio.CZGLib.CZG2.Iec61850.IecDataSet(Melrevio.CZGLib.CZG2.Iec61850.IecDataSetType.Discrete) { Name = "ds1", LogicalNode = own };
            config.Iec61850Settings.DataSets.Add(dataSet);
            dataSet.Signals.Add(new Melrevio.CZGLib.CZG2.Iec61850.IecSignal(
                new Melrevio.CZGLib.CZG2.Iec61850.SignalFromDO { SyncDataSet = { FullPathSignal = otherInd.Path } }));

            // SyncDataSet is non-public, so it is found by name; GetMethod returns null if the
            // name no longer matches, and Invoke then throws.
            typeof(Melrevio.CZGLib.CZG2.Iec61850.ConfigIec61850Synchronizer)
                .GetMethod("SyncDataSet", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(new Melrevio.CZGLib.CZG2.Iec61850.ConfigIec61850Synchronizer(config), null);

            // The data set appears as a DS named ds1 under the node set as its LogicalNode.
            var fcda = own.SubElements.OfType<DS>().Single(d => d.Name == "ds1").GetAllSubElements<FCDA>().Single();
            // Assert.Same requires the very object the path names, not an equal copy.
            Assert.Same(otherInd, fcda.Node);
        }

        /// <summary>
        /// An input reference with both preconfigured attributes and its bound address saves both.
        /// </summary>
        [Fact]
        public void ExtRefWithPreconfiguredAttributesSavesItsBoundAddressToo()
        {
            var source = new System.Xml.XmlDocument();
            source.LoadXml("<ExtRef iedName=\"IED1\" ldInst=\"LD0\" lnClass=\"XCBR\" lnInst=\"1\" doName=\"Pos\" pLN=\"XCBR\" />");
            var target = new System.Xml.XmlDocument();
            var inputs = target.CreateElement("Inputs");
            target.AppendChild(inputs);

            // Save returns the element it wrote, so the pLN and address attributes can be read
            // from the output.
            var saved = new CidExtRef(source.DocumentElement).Save(target, inputs);
            Assert.Equal("XCBR", saved.GetAttribute("pLN"));
            Assert.Equal("IED1", saved.GetAttribute("iedName"));
            Assert.Equal("Pos", saved.GetAttribute("doName"));
        }

        /// <summary>
        /// Tree-model copies and reloads keep what they were given: a data set's layout, a logical
        /// device's saved description, and equal input references hashing alike in a set.
        /// </summary>
        [Fact]
        public void DataSetCopyLogicalDeviceLoadAndExtRefComparerKeepTheirValues()
        {
            // The copy constructor must carry over the source's StructType.
            Assert.Equal(IEC61850.CidEnums.DataSetStructType.ValueQuality, new DS(new DS(IEC61850.CidEnums.DataSetStructType.ValueQuality)).StructType);

            var doc = new System.Xml.XmlDocument();
            var ied = doc.CreateElement("IED");
            doc.AppendChild(ied);
            new MMS_LD("LD1") { Desc = "Main" }.Save(doc, ied);
            var loaded = new MMS_LD();
            // The saved LD element is the IED's only child and is loaded back from it.
            loaded.Load((System.Xml.XmlElement)ied.FirstChild);
            Assert.Equal("Main", loaded.Desc);

            var refs = new[] { new ExtRef { IedName = "IED1", DoName = "Pos" }, new ExtRef { IedName = "IED1", DoName = "Pos" } };
            // Two separate instances with the same fields must compare equal and hash alike for
            // Distinct to keep only one.
            Assert.Single(refs.Distinct(new ExtRefComparer()));
        }
    }
}
