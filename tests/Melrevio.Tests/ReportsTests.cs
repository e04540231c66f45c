/*
 * Tests report generation and import around configurations. It covers an Excel sheet written
 * through the helpers and read back, undo and redo in the command manager, text, Word and Excel
 * reports built from configurations made by CzgConfigFactory, the test-protocol workbook, Word
 * packing by DocxCreator and DocxTable, and the functional scheme import from a workbook or from
 * data objects. Most tests start from CreateConfig, pass the configuration to one generator or
 * import service, then open the result with an independent reader (ClosedXML, the Open XML SDK,
 * ZipFile) to check it. Files go to a per-instance temp folder that Dispose removes, except the
 * settings workbook, which is written to the system temp folder and deleted by its own test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using ClosedXML.Excel;
using Melrevio.CzgServices.DocxGenerator;
using Melrevio.CzgServices.Protocols;
using Melrevio.CzgServices.Reports;
using Melrevio.CzgServices.Reports_v6;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Melrevio.Tests
{
    /// <summary>015 reports: an Excel sheet written through ExcelHelper and read back; a .docx packed by DocxCreator.</summary>
    public class ReportsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own uniquely named
        /// folder and cannot see another test's files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ReportsTests_" + Guid.NewGuid().ToString("N"));

        public ReportsTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The delete is recursive because tests leave subfolders too, such as the protocol
            // texts folder.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ExcelReportCellsWrittenThroughExcelHelperAreReadBack()
        {
            var path = Path.Combine(dir, "report.xlsx");
            var app = new Excel.ApplicationClass();
            var wb = app.Workbooks.Add();
            var sheet = (Excel.Worksheet)wb.Worksheets[1];
            // GetCell takes column first, then row; GetRange left, top, width, height.
            sheet.GetCell(2, 3).Value2 = "Защита";
            // Column comes first, so GetCell(2, 3) is B3 and GetCell(3, 3) is C3, as the ClosedXML
            // checks below confirm.
            sheet.GetCell(3, 3).Value2 = 42;
            // Left 1, top 1, width 3 and height 1 cover A1:C1.
            var title = sheet.GetRange(1, 1, 3, 1);
            title.Merge();
            title.Value2 = "Уставки";
            title.Font.Bold = true;
            // This is range B3:C3; the bottom border is checked on C3, its right-hand cell.
            sheet.GetRange(2, 3, 2, 1).Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = Excel.XlBorderWeight.xlMedium;
            // Starting at column 2, the widths 20 and 30 go to columns B and C.
            sheet.SetSheetColsWidths(2, 20, 30);
            wb.SaveAs(path);
            // This Excel instance ends before ClosedXML reads the file; a second instance is
            // started below for the read-back through the helpers.
            app.Quit();

            using (var xl = new XLWorkbook(path))
            {
                var ws = xl.Worksheet(1);
                Assert.Equal("Защита", ws.Cell("B3").GetString());
                Assert.Equal(42, ws.Cell("C3").GetDouble());
                Assert.Equal("Уставки", ws.Cell("A1").GetString());
                Assert.True(ws.Cell("A1").Style.Font.Bold);
                Assert.Equal("A1:C1", ws.Cell("A1").MergedRange().RangeAddress.ToString());
                Assert.Equal(XLBorderStyleValues.Medium, ws.Cell("C3").Style.Border.BottomBorder);
                // Widths are compared to one decimal place rather than exactly.
                Assert.Equal(20, ws.Column(2).Width, 1);
                Assert.Equal(30, ws.Column(3).Width, 1);
            }

            // Read back through the same helpers, as the imports do.
            var reader = new Excel.ApplicationClass();
            var opened = reader.Workbooks.Open(path, true);
            var sheet2 = opened.GetSheet(((Excel.Worksheet)opened.Worksheets[1]).Name);
            Assert.Equal("Защита", sheet2.GetCell(2, 3).GetTrimmedText());
            // C1 lies inside the merged A1:C1. The first cell of its MergeArea is A1, which holds
            // the merged value.
            Assert.Equal("Уставки", sheet2.GetCell(3, 1).MergeArea.GetCell(1, 1).GetTrimmedText());
            reader.Quit();
        }

        [Fact]
        public void UndoRestoresTheStateBeforeTheCommandsAndRedoTheStateAfter()
        {
            // as the configurator does: the target's state is kept as mementos around each command
            var values = new List<int> { 1 };
            // The wrapper gets the target list, a snapshot function that copies it to an array,
            // and a restore action that clears the list and refills it from such an array.
            var manager = new CzgCommandManager
            {
                TargetResource = new CommandsTargetResourceWrapper<List<int>, int[]>(values, v => v.ToArray(), (v, m) => { v.Clear(); v.AddRange(m); })
            };
            manager.Execute(new CzgCommand("add 2", () => values.Add(2)));
            manager.Execute(new CzgCommand("add 3", () => values.Add(3)));
            // Undo commands are listed newest first.
            Assert.Equal(new[] { "add 3", "add 2" }, manager.GetUndoCommands().Select(c => c.Name).ToArray());

            // Undoing both commands restores the snapshot taken before the first one, so the list
            // is back to its single 1.
            manager.Undo(2);
            Assert.Equal(new[] { 1 }, values);
            Assert.Equal(2, manager.RedoCount);
            // Redo moves one step forward and re-applies only add 2; add 3 can still be redone.
            manager.Redo();
            Assert.Equal(new[] { 1, 2 }, values);

            // a failing command leaves the state as it was and is not recorded
            Assert.Throws<InvalidOperationException>(() => manager.Execute(new CzgCommand("bad", () => { values.Add(9); throw new InvalidOperationException(); })));
            Assert.Equal(new[] { 1, 2 }, values);
            Assert.Equal(1, manager.UndoCount);

            // a new command drops the redo branch; at most 20 steps are kept
            for (int i = 0; i < 25; i++) manager.Execute(new CzgCommand("add", () => values.Add(0)));
            Assert.Equal(0, manager.RedoCount);
            Assert.Equal(20, manager.UndoCount);
        }

        /// <summary>
        /// A configuration created as the configurator's New does, from the device library 005
        /// ships (LZG beside its assembly: type title\library version\Shlib.lzg).
        /// </summary>
        internal static CzgConfig2 CreateConfig()
        {
            // Last() picks the last advanced version the registry lists for this type.
            const CzgConfigType type = CzgConfigType.v07_Cf_Target_FreqIndependent;
            var adv = CZGVersionsRegistry.GetAdvVersionsFor(type).Last();
            // The factory result is cast to CzgConfig2 for its Matrix, Client, ChainList and Soft
            // members; the fourth argument is passed as null.
            return (CzgConfig2)new CzgConfigFactory().Create(type, adv, CzgConfigLanguage.Russian, null);
        }

        [Fact]
        public void ExcelSettingsReportOfACreatedConfigurationFillsTheTrippingMatrixOfTheShippedTemplate()
        {
            // as the configurator's menu runs it: the shipped template filled, then shown by Excel
            // (the stand-in writes the shown workbook to the temp folder under Excel's name for it)
            var config = CreateConfig();
            // AddRow returns the new matrix row. Its Imos is named and marked as used by the off
            // matrix, and the tripping-matrix sheet is expected to list it.
            var imos = config.Matrix.AddRow().Imos;
            imos.Name = "Trip";
            imos.UsedByOffMatrix = true;
            new CZGConfigSettingsExcelReportGenerator().GenerateReport(config);

            // The generator writes to the system temp folder under the resource file name with 1
            // appended to the base name, not to the test folder. The test therefore rebuilds that
            // path and deletes the file itself.
            var path = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Melrevio.CzgServices.Properties.Resources.ReportFileName_ReportOnSettings) + "1.xlsx");
            try
            {
                using (var xl = new XLWorkbook(path))
                {
                    var sheet = xl.Worksheet(Melrevio.CzgServices.Properties.Resources.ReportOnSettingsSheetName_TrippingMatrix);
                    // The defined name ImosRow marks the template row. That row must stay hidden,
                    // and the first data row is written directly below it.
                    var template = sheet.DefinedName("ImosRow").Ranges.Single().FirstRow().RowNumber();
                    Assert.True(sheet.Row(template).IsHidden);
                    // Column 2 holds the one-based number, so Index 0 would show as 1.
                    Assert.Equal(imos.Index + 1, sheet.Cell(template + 1, 2).GetDouble());
                    Assert.Equal("Trip", sheet.Cell(template + 1, 3).GetString());
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SettingsTxtReportOfACreatedConfigurationListsItsValues()
        {
            var config = CreateConfig();
            config.Client.Name = "Bay 7";
            config.Client.DeliveryName = "Substation North";
            var path = Path.Combine(dir, "settings.txt");
            new CzgConfigUstavkaTxtReportGenerator().GenerateReport2(config, path);

            // The file is read with the system default code page, and each value is expected at a
            // line end, after its label, a colon and a space.
            var lines = File.ReadAllLines(path, System.Text.Encoding.Default);
            Assert.Contains(lines, l => l.EndsWith(": Bay 7"));
            Assert.Contains(lines, l => l.EndsWith(": Substation North"));
        }

        [Fact]
        public void SettingsDocxReportOfACreatedConfigurationIsAWordDocumentWithItsValues()
        {
            var config = CreateConfig();
            config.Client.Name = "Bay 7";
            config.Client.DeliveryName = "Substation North";
            var path = Path.Combine(dir, "settings.docx");
            new CzgConfigUstavkaDocXReportGenerator().GenerateReport2(config, path);

            using (var doc = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(path, false))
            {
                // InnerText joins the text of every run in the body, so the check does not depend
                // on how the values are split across runs or tables.
                var text = doc.MainDocumentPart.Document.Body.InnerText;
                Assert.Contains("Bay 7", text);
                Assert.Contains("Substation North", text);
            }
        }

        [Fact]
        public void TerminalSettingsReportOfACreatedConfigurationIsAWordDocumentWithItsValues()
        {
            var config = CreateConfig();
            config.Soft.OscillographySettings.OscillogramsCount = 73;
            var path = Path.Combine(dir, "terminal.docx");
            // The creator takes the configuration, then system-info pairs, file version rows and
            // DSP idle times, all set before Create writes the package; Create gets 0 as its
            // second argument.
            new DocxSettingReportCreator(config)
            {
                SystemInfo = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("Terminal", "T200-42") },
                Data = new List<TermFileVersionInfo> { new TermFileVersionInfo { Name = "dsp.bin", Version = "3.8", ModifyTime = new DateTime(2020, 5, 1) } },
                DspIdleTimes91 = new List<double> { 0.003, 0.001 }
            }.Create(path, 0);

            using (var doc = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(path, false))
            {
                var text = doc.MainDocumentPart.Document.Body.InnerText;
                Assert.Contains("T200-42", text);
                Assert.Contains("dsp.bin", text);
                Assert.Contains("01.05.2020 00:00:00", text);
                // The oscillogram count is written right after its resource label, with a colon
                // and no space.
                Assert.Contains(Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr64 + ":73", text);
            }
        }

        [Fact]
        public void SettingsFormOfACreatedConfigurationFillsTheTemplateWithTheClient()
        {
            // as MainForm_Syctem does: a folder for the form, then the report (here run synchronously)
            var config = CreateConfig();
            config.Client.Name = "Bay 7";
            config.Client.DeliveryName = "Substation North";
            // SaveFolderPath points the form at the test folder, which is still empty, so
            // HasBlankFile is false beforehand.
            var generator = new SettingBlankDocXReportGenerator(config) { SaveFolderPath = dir };
            Assert.False(generator.HasBlankFile());
            generator.GenerateReport(config);

            Assert.True(generator.HasBlankFile());
            // Single requires exactly one Word file in the folder after generation.
            var path = Directory.GetFiles(dir, "*.docx").Single();
            using (var doc = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(path, false))
            {
                var text = doc.MainDocumentPart.Document.Body.InnerText;
                Assert.Contains("Cubicle: Bay 7", text);
                Assert.Contains("Delivery: Substation North", text);
                // no analogue chains: the transformation-ratio section goes with its markers
                Assert.DoesNotContain("<", text);
                Assert.DoesNotContain("Transformation ratios", text);
            }
        }

        [Fact]
        public void SettingsFormListsEachAnalogueChainGroupInTheTransformationRatioTable()
        {
            var config = CreateConfig();
            foreach (var mode in new[] { Melrevio.CZGLib.CZG2.Chains.CzgChainMode.Phase, Melrevio.CZGLib.CZG2.Chains.CzgChainMode.Linear })
            {
                // Each group is real-valued, gets one chain and is named after its mode, so the
                // table shows the names Phase and Linear.
                var group = config.ChainList.AddChainGroup(Melrevio.CZGLib.CZG2.Chains.CzgChainType2.Real, mode);
                group.AddChain();
                group.Name = mode.ToString();
            }
            new SettingBlankDocXReportGenerator(config) { SaveFolderPath = dir }.GenerateReport(config);

            using (var doc = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(Directory.GetFiles(dir, "*.docx").Single(), false))
            {
                var body = doc.MainDocumentPart.Document.Body;
                Assert.Contains("1. Transformation ratios", body.InnerText);
                // Only the first table of the body is read, and each row's InnerText joins its
                // cells without separators.
                var rows = body.Elements<DocumentFormat.OpenXml.Wordprocessing.Table>().First().Elements<DocumentFormat.OpenXml.Wordprocessing.TableRow>().Select(r => r.InnerText).ToArray();
                // A header row comes first, then one row per group in the order the groups were
                // added, each prefixed with ТТ as it stands.
                Assert.Equal(new[] { "TransformerRatio", "ТТ Phase", "ТТ Linear" }, rows);
            }
        }

        [Fact]
        public void TestProtocolsReportOfAFirstSeriesConfigurationWritesAProtocolSheetForEachProtection()
        {
            // a first-series configuration made as New makes it from the library 005 ships, its protection added
            // twice as the protections form adds it, saved and reopened
            const CzgConfigType type = CzgConfigType.v04_Cf_Target_FreqIndependent;
            // First-series configurations come back as CZGConfig, not CzgConfig2.
            var config = (CZGConfig)new CzgConfigFactory().Create(type, CZGVersionsRegistry.GetAdvVersionsFor(type).Last(), CzgConfigLanguage.Russian, null);
            config.Client.Name = "Bay 5";
            config.Client.Num = 7;
            foreach (var name in new[] { "MTZ-1", "MTZ-2" })
            {
                // Both protections are built from the first library protection and differ only by
                // name. LibProtect is set before each one is added to the list.
                var protect = new CZGProtect(null, config.LZGConfig.ProtectList[0], name);
                protect.LibProtect = config.ProtectList.GetFirstLibProtect(protect);
                config.ProtectList.AddProtectWithAddingProtectVectors(protect);
            }
            // Saving and reopening passes the configuration through its file before the protocol
            // generator reads it.
            config.Save(Path.Combine(dir, "bay5.czg"));
            config = (CZGConfig)new CzgConfigFactory().Open(Path.Combine(dir, "bay5.czg"), CzgConfigLanguage.Russian);

            // the generator reads its base beside the exe it runs as (here the test runner): it is put there for the test
            var source = Path.Combine(Path.GetDirectoryName(typeof(CabinetTestProtocolsGenerator).Assembly.Location), "ProtocolTemplate");
            // Application.StartupPath is the test runner's folder, where the generator looks for
            // its template.
            var target = Path.Combine(System.Windows.Forms.Application.StartupPath, "ProtocolTemplate");
            // A folder is filled, and later deleted, only if it did not exist, so an existing one
            // is left as it was.
            var copied = !Directory.Exists(target);
            if (copied)
                foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                {
                    // Adding 1 to source.Length skips the source folder and its separator, which
                    // leaves the path relative to that folder.
                    var to = Path.Combine(target, file.Substring(source.Length + 1));
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    File.Copy(file, to);
                }
            try
            {
                // as the handler runs it
                var generator = new CabinetTestProtocolsGenerator();
                // Before Run the folder has no protocol files for this configuration; after Run it
                // has them.
                Assert.False(generator.DirectoryContainsProtectsTestProtocolFiles(dir, config));
                generator.Run(config, dir);
                Assert.True(generator.DirectoryContainsProtectsTestProtocolFiles(dir, config));
            }
            finally
            {
                if (copied) Directory.Delete(target, true);
            }

            // the base's four leading sheets, then the protocol once per protection, its pages numbered on
            // from its one-page description, which is copied beside it
            using (var xl = new XLWorkbook(new MemoryStream(File.ReadAllBytes(Path.Combine(dir, "Bay 5 №7.xls")))))
            {
                // The workbook's name is built from the client name and number. Skip(4) passes the
                // template's leading sheets, and the remaining sheets are expected to be named
                // after the protections in the order they were added.
                var protocols = xl.Worksheets.Skip(4).ToArray();
                Assert.Equal(new[] { "MTZ-1", "MTZ-2" }, protocols.Select(sheet => sheet.Name));
                Assert.Equal(new int?[] { 2, 3 }, protocols.Select(sheet => sheet.PageSetup.FirstPageNumber));
            }
            // The description is expected as 1.docx in a subfolder of the output folder.
            Assert.True(File.Exists(Path.Combine(dir, "Тексты протоколов", "1.docx")));
        }

        /// <summary>
        /// A minimal DocxCreator subclass: one report row written as a bare document.xml, so the
        /// test checks only the packaging that DocxCreator adds around WriteDocumentXml.
        /// </summary>
        private class OneParagraphDocx : DocxCreator
        {
            public override IEnumerable<IEnumerable<string>> GenerateReport()
            {
                // One row of two cells, which WriteDocumentXml joins with a space.
                yield return new[] { "Группа", "1" };
            }

            /// <summary>
            /// Writes one paragraph per row from GenerateReport, each as a single run whose text
            /// ends with groupIndex + 1. Create(path, 1) therefore gives Группа 1 2.
            /// </summary>
            protected override void WriteDocumentXml(string path, int groupIndex)
            {
                const string w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
                using (var writer = XmlWriter.Create(path))
                {
                    writer.WriteStartElement("w", "document", w);
                    writer.WriteStartElement("w", "body", w);
                    foreach (var row in GenerateReport())
                    {
                        writer.WriteStartElement("w", "p", w);
                        writer.WriteStartElement("w", "r", w);
                        writer.WriteElementString("w", "t", w, string.Join(" ", row) + " " + (groupIndex + 1));
                        // Elements close in reverse order of opening: the run and the paragraph
                        // inside the loop, then the body and the document after it.
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
            }
        }

        [Fact]
        public void CabinetInputTableImportFillsTheConfigurationFromTheSchemeWorkbook()
        {
            // the functional scheme's sheets, smallest: two input signals, one matrix output, one
            // analogue input group, one cabinet current input; "Служебный" says where the input
            // sheet's columns are (the signal type column, four right of "АСУ", stays free)
            var path = Path.Combine(dir, "scheme.xlsx");
            // Writes the values left to right into row r, starting at column 1; ClosedXML cells
            // are 1-based.
            Action<IXLWorksheet, int, string[]> row = (sheet, r, values) =>
            {
                for (int c = 0; c < values.Length; c++) sheet.Cell(r, c + 1).Value = values[c];
            };
            using (var xl = new XLWorkbook())
            {
                var meta = xl.AddWorksheet("Служебный");
                var columns = new[] { "Адрес", "ID защиты", "ID сигнала защиты", "Вход", "Регистратор", "Осциллограф", "Пуск осциллографа", "АСУ", "Защита", "Сигнал защиты", "Предупредительная сигнализация", "Аварийная сигнализация" };
                for (int i = 0; i < columns.Length; i++)
                    row(meta, i + 2, new[] { "Защиты по объектам", string.Format("R1C{0}:R20C{0}", i < 11 ? i + 1 : i + 2), columns[i] });
                // The terminal source sheet's range is declared as rows 1 to 3, columns 1 to 4.
                row(meta, 14, new[] { "Исходник для клеммника", "R1C1:R3C4" });
                var inputs = xl.AddWorksheet("Защиты по объектам");
                inputs.Cell(1, 4).Value = "Вход";
                // The columns follow that mapping: address in 1, input number in 4, plus signs in
                // 5 (DI1) and 6 (DI2) under the registrator and oscillograph names, and the
                // protection name in 9.
                row(inputs, 2, new[] { "DI1", "", "", "1", "+", "", "", "", "Ввод 1 отключен" });
                row(inputs, 3, new[] { "DI2", "", "", "2", "", "+", "", "", "Ввод 2 отключен" });
                xl.AddWorksheet("Состав кассет").Cell(1, 1).Value = "Кассета";
                xl.AddWorksheet("Табл. сигнал.").Cell(1, 1).Value = "Сигнализация";
                var matrix = xl.AddWorksheet("Матрица");
                // Output KL1 and its name head column 4. The plus in row 5 below them links input
                // DI1 to that output; DI2 has no mark, so only input1 ends up used by the off
                // matrix.
                matrix.Cell(3, 4).Value = "KL1";
                matrix.Cell(4, 4).Value = "Отключение выключателя";
                matrix.Cell(5, 1).Value = "DI1";
                matrix.Cell(5, 4).Value = "+";
                xl.AddWorksheet("Блок реле").Cell(1, 1).Value = "Блоки";
                var analog = xl.AddWorksheet("Табл.анал.сигналов");
                analog.Cell(1, 1).Value = "Аналоговые сигналы";
                // Two rows with phases A and C share one group name, so they import as one group
                // of two chains.
                row(analog, 3, new[] { "1", "A", "Ввод 10 кВ", "", "5", "+" });
                row(analog, 4, new[] { "2", "C", "Ввод 10 кВ", "", "5" });
                xl.AddWorksheet("Блок анал.сигналов").Cell(1, 1).Value = "Датчики";
                var terminals = xl.AddWorksheet("Исходник для клеммника");
                terminals.Range("A1:D1").Merge().Value = "Цепи тока";
                // The two terminal rows share circuit name and last column and become one input:
                // the first row's terminal is the input side and the second row's the output side,
                // as asserted below.
                row(terminals, 2, new[] { "X1:1", "Aн", "ТТ ввода", "A1" });
                row(terminals, 3, new[] { "X1:2", "Aк", "ТТ ввода", "A1" });
                xl.SaveAs(path);
            }
            // two input rows for the two signals: the library's service input and one added
            var config = CreateConfig();
            config.Matrix.AddRow(1);

            // as the configurator's MainForm runs it: the options form with every part chosen
            using (var options = new Melrevio.CzgServices.CZGImport.ImportOptionsForm2 { FileName = path })
                Assert.Null(new Melrevio.CzgServices.CZGImport.CzgCabinetInputsTableImportService().ExecuteNotAsync(options, config));

            var input1 = config.Matrix.ImosList.Single(i => i.FSAddress == "DI1");
            var input2 = config.Matrix.ImosList.Single(i => i.FSAddress == "DI2");
            Assert.Equal("Ввод 1 отключен", input1.Name);
            Assert.Equal("Ввод 2 отключен", input2.Name);
            Assert.Equal("Отключение выключателя", config.OffMatrix.Single().Name);
            Assert.True(input1.UsedByOffMatrix);
            Assert.False(input2.UsedByOffMatrix);
            var group = config.ChainList.ChainGroups.Single();
            Assert.Equal("Ввод 10 кВ", group.Name);
            Assert.Equal(new[] { "A", "C" }, group.Chains.Select(c => c.Name).ToArray());
            var cabinetInput = config.AnalogInputs.Single();
            Assert.Equal("ТТ ввода A", cabinetInput.Name);
            Assert.Equal("X1:1", cabinetInput.InputTerminalName);
            Assert.Equal("X1:2", cabinetInput.OutputTerminalName);
        }

        [Fact]
        public void DocxCreatorPacksTheDocumentIntoAWordPackage()
        {
            var path = Path.Combine(dir, "settings.docx");
            new OneParagraphDocx().Create(path, 1);

            using (var doc = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(path, false))
                Assert.Equal("Группа 1 2", doc.MainDocumentPart.Document.Body.InnerText);
            using (var zip = ZipFile.OpenRead(path))
                Assert.Equal(new[] { "[Content_Types].xml", "_rels/.rels", "word/document.xml" }, zip.Entries.Select(e => e.FullName).ToArray());
        }
            [Fact]
        public void DocxTableSplitsWideDataIntoTablesThatAWordReaderReads()
        {
            var path = Path.Combine(dir, "blank.docx");
            // DocX.Create sets up a document for the path, and the file is written only by Save
            // below.
            var doc = Novacode.DocX.Create(path);
            // Five data columns, one frozen, at most three columns a table: two tables, each
            // repeating the frozen column.
            var data = new List<IList<string>>
            {
                new List<string> { "Уставка", "A", "B", "C", "D" },
                new List<string> { "Ток", "1", "2", "3", "4" },
            };
            // After the data come one frozen column and at most three columns per table, so data
            // columns 1–2 and 3–4 each go with column 0.
            var tables = DocxTable.WriteDataToTable(doc, data, 1, 3);
            Assert.Equal(2, tables.Count);
            foreach (var table in tables)
            {
                // The tables are returned without being inserted, so each one gets its borders and
                // is inserted here, before Save.
                table.SetLineBorder();
                doc.InsertTable(table);
            }
            doc.Save();

            using (var word = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(path, false))
            {
                var read = word.MainDocumentPart.Document.Body.Elements<DocumentFormat.OpenXml.Wordprocessing.Table>()
                    .Select(t => t.Elements<DocumentFormat.OpenXml.Wordprocessing.TableRow>().Select(r => string.Join("|", r.Elements<DocumentFormat.OpenXml.Wordprocessing.TableCell>().Select(c => c.InnerText))).ToArray())
                    .ToArray();
                // Cells in each row are joined with |, so each table repeats the Уставка/Ток
                // column ahead of its two data columns.
                Assert.Equal(new[] { "Уставка|A|B", "Ток|1|2" }, read[0]);
                Assert.Equal(new[] { "Уставка|C|D", "Ток|3|4" }, read[1]);
            }
        }

        /// <summary>
        /// Phases written with Cyrillic letters give the same chain groups as Latin ones: В is a
        /// one-channel group, ВС a two-channel one.
        /// </summary>
        [Fact]
        public void FunctionalSchemeImportReadsCyrillicPhaseNames()
        {
            var config = CreateConfig();
            var data = new Melrevio.CzgServices.CZGImport.FunctionalSchemeV6Data();
            // Only analogue inputs are imported. As the asserts show, a one-letter phase becomes a
            // Phase group and a two-letter phase a Linear group.
            data.AnalogInputs.Add(new Melrevio.CzgServices.CZGImport.ChainData { Name = "Ub", Phase = "\u0412" });
            data.AnalogInputs.Add(new Melrevio.CzgServices.CZGImport.ChainData { Name = "Ubc", Phase = "\u0412\u0421" });
            using (var options = new Melrevio.CzgServices.CZGImport.ImportOptionsForm2
            {
                ImportAnalogInputs = true, ImportBlocks = false, ImportProtectsAndDiscreteInputs = false, ImportMatrix = false, ImportTerminalBlock = false
            })
                new Melrevio.CzgServices.CZGImport.CzgConfigFromFunctionalSchemeV6Constructor().BuildCzgConfig(data, config, options);

            Assert.Equal(Melrevio.CZGLib.CZG2.Chains.CzgChainMode.Phase, config.ChainList.ChainGroups.Single(g => g.Name == "Ub").ChainMode);
            Assert.Equal(Melrevio.CZGLib.CZG2.Chains.CzgChainMode.Linear, config.ChainList.ChainGroups.Single(g => g.Name == "Ubc").ChainMode);
        }

        /// <summary>
        /// The matrix imported on its own joins each output circuit to the relay circuits of the
        /// configuration's block of the same name.
        /// </summary>
        [Fact]
        public void MatrixImportedWithoutBlocksJoinsOutputCircuitsToTheExistingRelayBlock()
        {
            var config = CreateConfig();
            // A library output block with four circuits is added to the configuration's library. A
            // configuration block built from it is placed in the first cassette and named K1.
            var lzg = new Melrevio.CZGLib.LZG2.Blocks.LzgDigitalOutputsBlock { CircuitsCount = 4 };
            config.LZGConfig.DigitalOutputsBlocks.Add(lzg);
            var relays = new Melrevio.CZGLib.CZG2.Blocks.CzgDigitalOutputsBlock(lzg) { Cassette = config.LZGConfig.CassetteList.First() };
            config.BlockList.Add(relays);
            relays.Name = "K1";
            var data = new Melrevio.CzgServices.CZGImport.FunctionalSchemeV6Data();
            // The imported block data carries the same name, K1, and the library block's name, and
            // its first circuit has the scheme address A1 that the matrix output refers to.
            var block = new Melrevio.CzgServices.CZGImport.BlockData("K1", lzg.Name);
            block.Circuits[0].FSAddress = "A1";
            data.SetBlocks(new[] { block });
            // ImportBlocks is false, so the matrix output A1 has to resolve to a circuit of the
            // existing K1 block.
            data.Matrix.OutputCircuits.Add(new Melrevio.CzgServices.CZGImport.OffMatrixOutputCircuitData("A1", "Trip"));
            using (var options = new Melrevio.CzgServices.CZGImport.ImportOptionsForm2
            {
                ImportAnalogInputs = false, ImportBlocks = false, ImportProtectsAndDiscreteInputs = false, ImportMatrix = true, ImportTerminalBlock = false
            })
                new Melrevio.CzgServices.CZGImport.CzgConfigFromFunctionalSchemeV6Constructor().BuildCzgConfig(data, config, options);

            // Assert.Same checks object identity: the off-matrix row's single circuit is the
            // existing block's first circuit itself.
            Assert.Same(relays.Circuits[0], Assert.Single(Assert.Single(config.OffMatrix).BlockCircuits));
        }
    }
}
