/*
 * Tests for the configuration library: creating configurations through CzgConfigFactory, saving
 * and opening archives, verifying, XML export and import, upgrading, DZG files, and single model
 * operations. Before any test runs, the constructor builds a library collection in a temporary
 * folder from the shipped LZG files, for the newest loader version and the one before it. Only
 * then does it create the factory on that folder. Create and the old-type tests all get their
 * libraries through that factory. Some tests instead build a configuration with
 * ReportsTests.CreateConfig, or build model objects directly and call one method on them. Dispose
 * removes the folder, and with it every archive, XML and DZG file the tests wrote.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.ElectricityMetering;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.DZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Export;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;
using NLog;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 005 Melrevio.CZGLib: the jobs the library offers its callers, through CzgConfigFactory and
    /// the configuration itself: create from a device library, save, open, verify, export to XML
    /// and import back, upgrade to a newer version, settings of an old configuration in a DZG file;
    /// and the file writers these jobs stand on (CZG sections, the DZG header).
    /// </summary>
    public class CzgConfigTests : IDisposable
    {
        /// <summary>
        /// The default type for Create and WriteLzg. The old-type tests pass v03 explicitly.
        /// </summary>
        private const CzgConfigType Type = CzgConfigType.v07_Cf_Target_FreqIndependent;
        /// <summary>
        /// Each test instance gets a separate folder, so the files written by tests that run in
        /// parallel do not collide.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "czgconfig-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The factory is rooted at _dir, so Create and Open look for libraries in the collection
        /// that WriteLzg builds.
        /// </summary>
        private readonly CzgConfigFactory _factory;

        /// <summary>
        /// The newest loader (ADV) version the registry knows for the type, and the one before it.
        /// </summary>
        private static readonly CZGVersion Adv = CZGVersionsRegistry.GetAdvVersionsFor(Type).Last();
        /// <summary>
        /// Reverse().ElementAt(1) picks the second newest loader version. The registry must list at
        /// least two versions for this type, or ElementAt throws.
        /// </summary>
        private static readonly CZGVersion OlderAdv = CZGVersionsRegistry.GetAdvVersionsFor(Type).Reverse().ElementAt(1);

        public CzgConfigTests()
        {
            Directory.CreateDirectory(_dir);
            // Both loader versions get a library, so Create(Adv) and Create(OlderAdv) each find
            // one to build from.
            WriteLzg(Adv);
            WriteLzg(OlderAdv);
            // as the configurator does: the factory hands its log on to the configurations
            _factory = new CzgConfigFactory(_dir) { Logger = LogManager.GetLogger(nameof(CzgConfigTests)) };
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The device library 005 ships (LZG beside its assembly) laid out in the test's library
        /// collection as the shipped one is (type title\library version\Shlib.lzg, its text
        /// resources shlib.xml beside it), under the [LIB] header of the versions the registry
        /// pairs for the loader version: the shipped one itself for the newest.
        /// </summary>
        private void WriteLzg(CZGVersion adv, CzgConfigType type = Type)
        {
            // The source is always the shipped library for Type at the newest version, whatever is
            // passed in. Every library written here is that text with only its [LIB] header
            // changed.
            var shipped = Path.Combine(Path.GetDirectoryName(typeof(CzgConfigFactory).Assembly.Location), "LZG",
                CzgConfigTypeManager.GetCZGConfigTypeTitle(Type), CZGVersionsRegistry.GetLzgVersionForCzg(CZGVersionsRegistry.GetCzgVersionForAdv(Adv)).ToString());
            // The library version comes from the chain loader version → CZG version → LZG version.
            // It names the folder and goes into the header.
            var lzg = CZGVersionsRegistry.GetLzgVersionForCzg(CZGVersionsRegistry.GetCzgVersionForAdv(adv));
            var dir = Path.Combine(_dir, CzgConfigTypeManager.GetCZGConfigTypeTitle(type), lzg.ToString());
            Directory.CreateDirectory(dir);
            var header = "[LIB]\nver=" + lzg.ToString().Replace('.', ';') + "\nadv=" + adv + "\ncore=" + CZGVersionsRegistry.GetCoreVersionByAdv(type, adv) + "\n";
            // The pattern runs from "[LIB]" up to the next '[', which replaces the whole old
            // header section with the new one.
            var text = Regex.Replace(File.ReadAllText(Path.Combine(shipped, "Shlib.lzg")), @"\[LIB\][^\[]*", header);
            // a type before v06 keeps recorder masks for six groups: no GOOSE inputs
            if (type < CzgConfigType.v06_Cf_Target_FreqIndependent) text = text.Replace("7=GooseIn\n", "");
            // The text resources are copied unchanged beside Shlib.lzg, since the library folder
            // is expected to hold both files.
            File.WriteAllText(Path.Combine(dir, "Shlib.lzg"), text);
            File.Copy(Path.Combine(shipped, "shlib.xml"), Path.Combine(dir, "shlib.xml"));
        }

        /// <summary>
        /// The cast to CzgConfig2 holds for Type. The old-type tests cast to CZGConfig instead.
        /// </summary>
        private CzgConfig2 Create(CZGVersion adv)
        {
            // no library path: the factory takes the newest library for the loader version
            return (CzgConfig2)_factory.Create(Type, adv, CzgConfigLanguage.Russian, null);
        }

        [Fact]
        public void CreatedConfigurationSavedToArchiveOpensWithItsValues()
        {
            var created = Create(Adv);
            // A new configuration takes the CZG version that the registry pairs with the loader
            // version.
            Assert.Equal(CZGVersionsRegistry.GetCzgVersionForAdv(Adv), created.CzgVersion);
            created.Client.Name = "Bay 7";
            created.Client.DeliveryName = "Substation North";
            var arh = Path.Combine(_dir, "bay7.arh");
            // The Client fields are set before saving, so the open below can only report them if
            // they went through the archive.
            created.Save(arh);

            var opened = (CzgConfig2)_factory.Open(arh, CzgConfigLanguage.Russian);
            Assert.Equal("Bay 7", opened.Client.Name);
            Assert.Equal("Substation North", opened.Client.DeliveryName);
            Assert.Equal(created.CzgVersion, opened.CzgVersion);
            Assert.Equal(Adv, opened.AdvVersion);
            Assert.Equal(Type, opened.ConfigType);
            // The oscillograph time is not set by the test. It only has to survive the round trip
            // with whatever value the library gave it.
            Assert.Equal(created.Soft.OscillographySettings.TimeBeforeCrash, opened.Soft.OscillographySettings.TimeBeforeCrash);
        }

        [Fact]
        public void VerifierReportsATooLongDeliveryName()
        {
            var config = Create(Adv);
            // The message is found by its exact resource text, so any change to that resource
            // string must also reach this test.
            var tooLong = Resources.CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Наименование_поставки__превышает_31_символ;
            config.Client.DeliveryName = "Substation North";
            // A 16-character delivery name produces no such message.
            Assert.DoesNotContain(new CzgConfigVerifier().Verify(config).Messages, m => m.Text == tooLong);

            config.Client.DeliveryName = new string('N', 32);
            var result = new CzgConfigVerifier().Verify(config);
            // Single requires exactly one message with this text for the 32-character name. Two
            // would fail as surely as none.
            var message = Assert.Single(result.Messages, m => m.Text == tooLong);
            Assert.Equal(CzgConfigVerificationMessageLevel.Error, message.Level);
        }

        [Fact]
        public void GatewayResolverDoesNotOfferThePortsOwnAddress()
        {
            // the verifier offers this resolver when the gateway lies outside the port's subnet
            var config = Create(Adv);
            var port = config.Soft.TerminalNetworkSettings.EthernetPorts[0];
            port.Address = System.Net.IPAddress.Parse("192.168.1.1");
            port.NetworkMask = System.Net.IPAddress.Parse("255.255.255.0");
            port.GatewayAddress = System.Net.IPAddress.Parse("10.0.0.1");

            new Melrevio.CZGLib.CZG2.VerificationRules.GatewayResolver(port, "Ethernet 1").Resolve(config);

            Assert.Equal(System.Net.IPAddress.Parse("192.168.1.2"), port.GatewayAddress);
        }

        [Fact]
        public void ExportedXmlImportsBackTheOscillographyTimes()
        {
            // the library's oscillograph start, recorded in the oscillograms, gives the record its size
            var config = Create(Adv);
            var oscill = config.Soft.OscillographySettings;
            var before = oscill.TimeBeforeCrash;
            var xml = Path.Combine(_dir, "bay7.xml");
            ExportXml.Save(config, xml);

            // The value is changed after export, so the import must overwrite it with the exported
            // time to pass.
            oscill.TimeBeforeCrash = before + TimeSpan.FromSeconds(0.5);
            // An empty result means the import reported no problems.
            Assert.Empty(ImportXml.Import(config, xml));
            Assert.Equal(before, oscill.TimeBeforeCrash);
        }

        [Fact]
        public void OlderConfigurationOpensUpgradedToTheNewerVersion()
        {
            var old = Create(OlderAdv);
            old.Client.Name = "Bay 3";
            var arh = Path.Combine(_dir, "bay3.arh");
            old.Save(arh);

            ICzgConfig upgraded, opened;
            // opened holds the archive as saved, at the older version; upgraded holds the same
            // data moved to Adv.
            _factory.OpenWithUpgrading(arh, CzgConfigLanguage.Russian, Type, Adv, false, null, "", out upgraded, out opened);
            Assert.Equal(CZGVersionsRegistry.GetCzgVersionForAdv(OlderAdv), opened.CzgVersion);
            Assert.Equal(CZGVersionsRegistry.GetCzgVersionForAdv(Adv), upgraded.CzgVersion);
            Assert.Equal(Adv, upgraded.AdvVersion);
            // The client name checks that data carries over into the upgraded copy, not only the
            // version numbers.
            Assert.Equal("Bay 3", ((CzgConfig2)upgraded).Client.Name);
        }
    
        [Fact]
        public void OldConfigurationSettingsGoToADzgFileAndBack()
        {
            const CzgConfigType oldType = CzgConfigType.v03_Cf_Target_FreqIndependent;
            var adv = CZGVersionsRegistry.GetAdvVersionsFor(oldType).Last();
            // This type needs its own library folder, which is written before the factory creates
            // a configuration of it.
            WriteLzg(adv, oldType);
            var config = (CZGConfig)_factory.Create(oldType, adv, CzgConfigLanguage.Russian, null);
            // Single throws if the registry holds anything but exactly one version set for this
            // type and CZG version.
            Assert.Equal(CZGVersionsRegistry.GetVersionsSet(oldType, config.CzgVersion).Single()[CZGVersionType.DZG], config.DzgVersion);
            // the times are kept in periods of the working frequency
            config.Soft.OscillographParameters.OscillographyTime = 1.5;
            config.Soft.OscillographParameters.PreModeOscillographyTime = 0.2;
            var dzg = Path.Combine(_dir, "bay1.dzg");
            // The loader version and a user name are written with the settings.
            config.SaveDZG(dzg, adv, "tester");

            // A second, fresh configuration loads the file, so the values can only come from the
            // DZG.
            var loaded = (CZGConfig)_factory.Create(oldType, adv, CzgConfigLanguage.Russian, null);
            loaded.LoadDZG(dzg);
            Assert.Equal(1.5, loaded.Soft.OscillographParameters.OscillographyTime, 3);
            Assert.Equal(0.2, loaded.Soft.OscillographParameters.PreModeOscillographyTime, 3);
        }
    
        [Fact]
        public void WriterWritesTheSectionsTheFileTemplateDoesNotPlace()
        {
            // as the save algorithms write a configuration: section by section, part by part
            var writer = new CZGWriter(CZGVersionsRegistry.GetCzgVersionForAdv(Adv));
            // Parameters are written out of the file template's order: Version first, then Client.
            writer.WriteElementParameter("Version", "Ver", 0, "4.5.1.2");
            // A component part is opened for Client Name before indexes 0 and 1 are written to it.
            writer.NewComponentPart("Client", "Name");
            writer.WriteElementParameter("Client", "Name", 0, "Bay 7");
            writer.WriteElementParameter("Client", "Name", 1, "Bay 7 en");
            var text = new StringWriter();
            // The text is read back with ETALReader, as a saved file would be.
            writer.Save(text, false);

            var reader = ETALReader.LoadString(text.ToString());
            Assert.Equal("4.5.1.2", reader.ReadElementParameterAsString("Version", "Ver", 0, ""));
            Assert.Equal("Bay 7 en", reader.ReadElementParameterAsString("Client", "Name", 1, ""));
            // The sections appear in the order written, Version before Client.
            Assert.True(text.ToString().IndexOf("[Version]") < text.ToString().IndexOf("[Client]"));
        }

        [Fact]
        public void DzgFileKeepsItsVersionInItsHeader()
        {
            var dzg = Path.Combine(_dir, "header.dzg");
            // The file must be closed by the end of this using before it is opened again below.
            using (var file = new DZGFile(dzg, FileMode.Create))
            {
                file.DzgVesion = "3.3.1.0";
                // One record of length 2 holding the ushort 75.
                file.AddRecord(2).Write((ushort)75);
            }
            using (var file = new DZGFile(dzg, FileMode.Open))
            {
                // The header version reads back as the same CZGVersion that was written as text.
                Assert.Equal((CZGVersion)"3.3.1.0", file.DzgVesion);
                Assert.Equal(2, file.NextRecordLength);
                Assert.Equal(75, file.ReadRecord().ReadUInt16());
                // After the single record, the file is at its end.
                Assert.True(file.EOF);
            }
        }

        [Fact]
        public void PhaseGroupsAreSettledPastAChainWithAOneLetterName()
        {
            const CzgConfigType oldType = CzgConfigType.v03_Cf_Target_FreqIndependent;
            var adv = CZGVersionsRegistry.GetAdvVersionsFor(oldType).Last();
            WriteLzg(adv, oldType);
            var config = (CZGConfig)_factory.Create(oldType, adv, CzgConfigLanguage.Russian, null);
            // The one-letter chain "I" comes before the three voltage chains, and the grouping has
            // to work past it.
            config.ChainList.AddRealChain("I");
            var a = config.ChainList.AddRealChain("U A");
            var b = config.ChainList.AddRealChain("U B");
            var c = config.ChainList.AddRealChain("U C");

            // as CZGChainListLoadAlgorithm.OnLoaded does after a load
            config.ChainList.SettleChainsPhaseGroups();

            // All three phases share one non-zero group. Zero would mean they were left ungrouped.
            Assert.NotEqual(0, a.PhaseGroup);
            Assert.Equal(a.PhaseGroup, b.PhaseGroup);
            Assert.Equal(a.PhaseGroup, c.PhaseGroup);
        }

        [Fact]
        public void MoveToTheCountPutsTheElementLast()
        {
            const CzgConfigType oldType = CzgConfigType.v03_Cf_Target_FreqIndependent;
            var adv = CZGVersionsRegistry.GetAdvVersionsFor(oldType).Last();
            WriteLzg(adv, oldType);
            var config = (CZGConfig)_factory.Create(oldType, adv, CzgConfigLanguage.Russian, null);
            var first = config.ChainList.AddRealChain("U A");
            config.ChainList.AddRealChain("U B");
            var count = config.ChainList.Count;

            // The index equal to Count is one past the last position, which moves the first chain
            // to the end.
            config.ChainList.MoveTo(config.ChainList.Count, first);

            // A move neither adds nor drops an element.
            Assert.Equal(count, config.ChainList.Count);
            Assert.Same(first, config.ChainList.Last());
        }

        [Fact]
        public void CheckLanguageKeepsAnExistingTranslationAndFillsOnlyTheEmptyOne()
        {
            // The thread's UI culture is saved and restored in finally, so other tests on this
            // thread are not left in Russian.
            var saved = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru");
                // The arguments are the Russian, English and Spanish texts, and the Spanish one is
                // empty.
                var name = new LangStringParameter("Вход 1", "Input 1", string.Empty);

                name.CheckLanguage();

                Assert.Equal("Вход 1", name.Ru);
                Assert.Equal("Input 1", name.En);
                // Only the empty Spanish text is filled, with the Russian one. The English text
                // stays as it was.
                Assert.Equal("Вход 1", name.Es);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = saved;
            }
        }

        [Fact]
        public void ProgrammableValueTemplateKeepsFractionalCurrentsThroughSaveAndOpen()
        {
            var created = Create(Adv);
            var template = new CzgProgrammableValue();
            template.Name_Param.Ru = "Шаблон 1";
            template.Name_Param.En = "Template 1";
            // Fractional values show that the save and open do not round currents to whole
            // numbers.
            template.TriggeredCurrent = 2.5;
            template.UnTriggeredCurrent = 1.25;
            created.ProgrammableValues.AddValue(template);
            var arh = Path.Combine(_dir, "templates.arh");
            created.Save(arh);

            var opened = (CzgConfig2)_factory.Open(arh, CzgConfigLanguage.Russian);
            // The added template is the last value in the opened list.
            var loaded = opened.ProgrammableValues.Last();
            Assert.Equal(2.5, loaded.TriggeredCurrent, 3);
            Assert.Equal(1.25, loaded.UnTriggeredCurrent, 3);
        }

        [Fact]
        public void RemovingAMatrixRowClearsOnlyTheUserDataOfTheMatrixGroup()
        {
            var config = ReportsTests.CreateConfig();
            var row = config.Matrix.AddRow();
            // A user-data item's Id is the row's Imos index plus one.
            var key = row.Imos.Index + 1;
            var matrixItem = new CzgUserDataItem(config.UserData);
            var protectItem = new CzgUserDataItem(config.UserData);
            config.UserData.DataItems.Add(matrixItem);
            config.UserData.DataItems.Add(protectItem);
            matrixItem.Group = 2;   // MatrixIMOS
            matrixItem.Id = key;
            protectItem.Group = 4;  // ProtectList: a protect that has the same number
            protectItem.Id = key;

            config.Matrix.RemoveRow(row);

            // Only the item in the matrix group with this Id is cleared to 0. The protect item
            // with the same number keeps it.
            Assert.Equal(0, matrixItem.Id);
            Assert.Equal(key, protectItem.Id);
        }

        [Fact]
        public void CpLogicTimerAfterATriggerKeepsItsDelayAfterSaveAndOpen()
        {
            var config = Create(Adv);
            // The trigger comes first, so the timer is the element that follows a trigger.
            config.LogicElementsCP.Add(new Trigger(TriggerType.FTrig));
            var delay = new Delay(DelayType.Work);
            config.LogicElementsCP.Add(delay);
            // The delay is set after the timer is added to the list, so it is the live element's
            // value that gets saved.
            delay.DelayValue = 2.5;
            var arh = Path.Combine(_dir, "cplogic.arh");
            config.Save(arh);

            var opened = (CzgConfig2)_factory.Open(arh, CzgConfigLanguage.Russian);
            // The last Delay in the opened list is the one added here.
            Assert.Equal(2.5, opened.LogicElementsCP.OfType<Delay>().Last().DelayValue);
        }

        [Fact]
        public void DisablingRegistrationOnOneInterfaceShowsTheEventsOverallState()
        {
            var config = Create(Adv);
            var state = config.Matrix.AddRow().Imos.RegistratorEvent.RegistrationState;

            state.SetRegistrationEnable(config.InterfaceList[0], false);

            // the other interfaces are still enabled, so the changed parameter shows the event as enabled
            var changed = state.m_ChildEntities.OfType<CZGParameter<bool>>().First(p => p.IsChanged);
            Assert.False(changed.Value);
            Assert.Equal("True", changed.ValueString);
            // The text values show the overall state after the change, True, and the state before
            // it, False.
            Assert.Equal("False", changed.OldValueString);
        }

        [Fact]
        public void StartSwitchesListsOfAPhaseHaveThatPhaseAsOwner()
        {
            var config = Create(Adv);
            // a switch of this version takes its resource defaults from the library, which the shipped one lacks
            foreach (var name in new[] { "SwitchResurs_5", "SwitchResurs_6" })
                config.LZGConfig.LimitsList.Add(new LzgLimitRange { Name = name, DefaultValue = "0" });
            var phase = config.SwitchList.CreateThreeSwitch().GetPhase(0);

            // Both start tables of the first phase, Off and On, have that phase as their owner and
            // not the three-phase switch.
            Assert.Same(phase, phase.GetStartSwitchTable(SwitchTableInfoType.Off).Owner);
            Assert.Same(phase, phase.GetStartSwitchTable(SwitchTableInfoType.On).Owner);
        }

        /// <summary>
        /// The input-block step of the 4.5.1.2 corrector, which runs on opening a 4.5.1.2 file.
        /// </summary>
        private class BlockBICorrector : CzgConfigCorrectorAlgorithm_4_5_1_2
        {
            /// <summary>
            /// This public wrapper gives the test access to the protected input-block step alone.
            /// </summary>
            public void Run(CzgConfig2 config) => CorrectBlockBI(config);
        }

        [Fact]
        public void ExtendedInputBlocksWithoutTheHeadPrefixAreNumberedOnFromTheHeadBlock()
        {
            var config = Create(Adv);
            // an input block of 4 circuits with two extended blocks (AddedBlockCount counts the head)
            var lzg = new LzgDigitalInputsBlock { CircuitsCount = 4, AddedBlockCount = 3 };
            config.LZGConfig.DigitalInputsBlocks.Add(lzg);
            var head = new CzgDigitalInputsBlock(lzg) { Cassette = config.LZGConfig.CassetteList.First() };
            config.BlockList.Add(head);
            // Add makes the extensions itself only where the version supports BI extensions
            while (head.ExtendedBlocks.Count < 2)
                config.BlockList.AddExtendedBlock(head, new CzgDigitalInputsBlock(lzg));

            // Returns the circuit's matrix signal if it has one. Otherwise it adds a matrix row
            // bound directly to the circuit.
            CzgImos2 ImosOf(CzgReceptBlockCircuit2 circuit)
            {
                var imos = circuit.GetImos;
                if (imos != null) return imos;
                imos = config.Matrix.AddRow().Imos;
                imos.DiscreteSignal = new CzgReceptCircuitDirectDiscreteSignal(circuit);
                return imos;
            }
            // The head's first circuit, P7.1, sets the prefix that the extensions should take.
            ImosOf(head.Circuits[0]).FSAddress = "P7.1";
            // circuits of an old file: the extensions do not carry the head's prefix
            var extended = head.ExtendedBlocks.SelectMany(b => b.Circuits).OfType<CzgReceptBlockCircuit2>().ToList();
            for (var i = 0; i < extended.Count; i++)
                ImosOf(extended[i]).FSAddress = "Q." + (i + 1);

            new BlockBICorrector().Run(config);

            // Range(5, 8) gives P7.5 to P7.12: after the step, the numbering goes on from the
            // head's four circuits.
            Assert.Equal(Enumerable.Range(5, 8).Select(n => "P7." + n),
                extended.Select(c => c.GetImos.FSAddress));
        }

        [Fact]
        public void CopiedMeteringPointSettingsKeepTheirOwnTariffZones()
        {
            // as the "Copy settings" command does: CopySettingsOfEMP -> CopySettings -> DayCategoryList copy
            var config = Create(Adv);
            var source = new ElectricityMeteringPoint(config);
            var copy = new ElectricityMeteringPoint(config);
            // The copy starts from the source's settings, and its tariff zones are then changed.
            copy.CopySettings(source);

            var zones = copy.CategoryList[0].TariffZones;
            zones[0].TariffNumber = 5;
            // Changing and splitting the copy's first zone must leave the source untouched.
            zones.SplitTariffZone(zones[0]);

            var sourceZones = source.CategoryList[0].TariffZones;
            Assert.NotSame(sourceZones, zones);
            // The source keeps its own list of two zones with tariff 0, so the copy did not share
            // its lists.
            Assert.Equal(2, sourceZones.Count);
            Assert.Equal(0, sourceZones[0].TariffNumber);
        }

        [Fact]
        public void SortKeyListKeepsEveryKeyOfAnOddCount()
        {
            // the order the settings-group key list in Arm4 shows: even indexes first, then odd
            var list = new ElectronicKeyList(Create(Adv));
            var keys = Enumerable.Range(0, 5).Select(i => new ElectronicKey(new CzgReceptBlockCircuit2())).ToArray();
            foreach (var key in keys) list.Add(key);

            // The expected order is indexes 0, 2 and 4, then 1 and 3. With an odd count of five,
            // every key must still appear exactly once.
            Assert.Equal(new[] { keys[0], keys[2], keys[4], keys[1], keys[3] }, list.SortKeyList());
        }

        [Fact]
        public void EntryAddedByTheUserToA5000ListGetsAFreeVirtualInputBlockAndBit()
        {
            var config = ReportsTests.CreateConfig();
            // A 16-circuit virtual input block gives the list free bits to hand out.
            var vInput = new CzgVirtualInputsBlock(new LzgVirtualInputsBlock { Name = "VInput", CircuitsCount = 16 });
            config.BlockList.Add(vInput);
            // the shipped library has no GOOSE-in limits, so the packet is built unowned and then attached
            var packet = new Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketSettings(null) { Owner = config.Iec61850Settings.InGooseSettings };
            var entries = new Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntryList_5000(packet);
            var dps = new Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntry(packet) { DataType = Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntryType.dps };

            // A dps entry, which is a double-point status in IEC 61850, needs two bits.
            entries.AddByUser(dps);

            Assert.Same(vInput, dps.Block1);
            Assert.Same(vInput, dps.Block2);
            // Both bits are in the same virtual block but at different positions.
            Assert.NotEqual(dps.BitIndex1, dps.BitIndex2);
        }

        [Fact]
        public void DotConnectorBreakerAndSwitchAreNamedByTheirOwnTexts()
        {
            // Each name comes from its own resource text, so a shared or swapped text would fail
            // one of these checks.
            Assert.Equal(Resources.DotConnector, new Melrevio.CZGLib.CZG2.MnemoScheme.Elements.DotConnector().Description);
            Assert.Equal(Resources.Switch_Breaker, SwitchControlType.CurrentBreaker.GetName());
            Assert.Equal(Resources.Switch_Switch, SwitchControlType.Switch.GetName());
        }

        [Fact]
        public void PathOfAFreshProtectLogicalInputEndsWithItsOwnName()
        {
            var config = ReportsTests.CreateConfig();
            var lzg = config.LZGConfig.ProtectList[0];
            lzg.AddLogicInput().Name = "Block input";
            var protect = new Melrevio.CZGLib.CZG2.Protects.CzgProtect2(lzg);
            // The input has no signal bound, so its path can come only from its list and its own
            // name.
            var input = protect.LogicalInputs[0];   // no signal bound yet

            // The path is the list's path, the separator and then the input's name.
            Assert.Equal(protect.LogicalInputs.GetPath() + Melrevio.CZGLib.Features.PathSeparationSymbol + "Block input", input.GetPath());
        }

        [Fact]
        public void ConversionToTheUnifiedProtectKeepsTheOldProtectWhenTheLibraryLacksIt()
        {
            var config = ReportsTests.CreateConfig();            // the library has MTZ only, no "Id5"
            var lzg = config.LZGConfig.ProtectList[0];
            lzg.Name = "IdT_2";                                  // an old protect the conversion matches
            var protect = new Melrevio.CZGLib.CZG2.Protects.CzgProtect2(lzg);
            config.ProtectList.Add(protect);

            config.ProtectList.ReplaceToIdT5();

            // The old protect stays in the list instead of being removed for a replacement the
            // library cannot supply.
            Assert.Contains(protect, config.ProtectList);
        }

        [Fact]
        public void BlockErrorEventTakesRegistrationFromAllowRegisterAndEditingFromAllowChangeRegister()
        {
            var config = ReportsTests.CreateConfig();
            var group = config.Registrator.OfType<Melrevio.CZGLib.CZG2.Registrator.CzgRegistratorGroup2>().First();
            var block = new CzgDigitalInputsBlock(new LzgDigitalInputsBlock { CircuitsCount = 4 });
            // The two flags have opposite values, so each assertion shows which flag feeds which
            // property.
            var code = new LzgBlockErrorCode { AllowRegister = true, AllowChangeRegister = false };
            var ev = new Melrevio.CZGLib.CZG2.Registrator.Events.CzgBlocksErrorsRegistratorEvent2(group, block, code, 1);

            Assert.True(ev.RegistrationAllowed);
            Assert.False(ev.EditingAllowed);
        }

        [Fact]
        public void OldConfigurationExportedXmlImportsBackTheFaultTime()
        {
            const CzgConfigType oldType = CzgConfigType.v03_Cf_Target_FreqIndependent;
            var adv = CZGVersionsRegistry.GetAdvVersionsFor(oldType).Last();
            WriteLzg(adv, oldType);
            var config = (CZGConfig)_factory.Create(oldType, adv, CzgConfigLanguage.Russian, null);
            var oscill = config.Soft.OscillographParameters;
            // These times are set before export, then changed, so the import has to restore them.
            oscill.OscillographyTime = 1.5;
            oscill.PreModeOscillographyTime = 0.3;
            var xml = Path.Combine(_dir, "bay1.xml");
            ExportXml100.Save(config, xml);

            oscill.OscillographyTime = 3;
            oscill.PreModeOscillographyTime = 0.5;
            // The 100 exporter and importer for the old configuration class are used here in place
            // of ExportXml and ImportXml.
            Assert.Empty(ImportXml100.Import(config, xml));
            Assert.Equal(0.3, oscill.PreModeOscillographyTime, 3);
            Assert.Equal(1.5, oscill.OscillographyTime, 3);
        }

        [Fact]
        public void ProtectListOfA4112LibraryLoadsPhysicalValuesAndVersion()
        {
            var config = Create(Adv);
            var lzg = Path.Combine(_dir, CzgConfigTypeManager.GetCZGConfigTypeTitle(Type), config.LZGConfig.LZGVersion.ToString(), "Shlib.lzg");
            // the shipped library's protection МТЗ with a physical input, a physical output and a version
            var text = File.ReadAllText(lzg).Replace("[MTZ]\n", "[MTZ]\nX1=Ток;Current;1\nM1=Сопротивление;Resistance;1\nver=2;3\n");
            var list = new Melrevio.CZGLib.LZG2.Protects.LzgProtectsList2(config.LZGConfig);

            // The list loads from the edited text only, not from the file on disk.
            list.Load(ETALReader.LoadString(text));

            // The shipped library holds a single protection, MTZ.
            var mtz = Assert.Single(list);
            Assert.Single(mtz.PhysInputs);
            Assert.Single(mtz.PhysOutputs);
            Assert.Equal((CZGVersion)"2.3.0.0", mtz.Version);
        }

        /// <summary>
        /// A check rule that fails while verifying is reported as an error, so a configuration it
        /// could not check is not passed as valid.
        /// </summary>
        [Fact]
        public void VerificationReportsARuleThatFailsAsAnError()
        {
            var config = Create(Adv);
            var verifier = new CzgConfigVerifier();
            // Reflection swaps the private v06 rule set for the single failing rule. The one
            // message asserted below shows this set is the one used for this configuration.
            typeof(CzgConfigVerifier).GetField("m_VerificationRules_v06", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(verifier, new CzgConfigVerificationRule[] { new FailingRule() });

            // The exception does not escape Verify. It comes back as exactly one message.
            var message = Assert.Single(verifier.Verify(config).Messages);
            Assert.Equal(CzgConfigVerificationMessageLevel.Error, message.Level);
        }

        private sealed class FailingRule : CzgConfigVerificationRule
        {
            public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult result)
            {
                // Always throws, to stand for a rule that breaks in the middle of checking.
                throw new InvalidOperationException("rule failed");
            }
        }
    }
}
