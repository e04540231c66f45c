using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2;
using Melrevio.CzgServices.Utils;
using Novacode;
using Paragraph = Novacode.Paragraph;
using Table = Novacode.Table;
using CZGVersion = Melrevio.CZGLib.CZG.Version.CZGVersion;


namespace Melrevio.CzgServices.Reports_v6
{
    /// <summary>
    /// Cubicle name and number are fixed from the constructor's configuration. SaveFolderPath and
    /// SaveFileName are set by the caller before generation.
    /// </summary>
    public class SettingBlankDocXReportGenerator : ReportGenerator
    {
        /// <summary>
        /// Matches the four SetProccessing calls made by each Generate run, so a run over N suites
        /// can spread 100 percent across 4 × N steps.
        /// </summary>
        private const int StageCount = 4;
        private const string Docx = ".docx";

        /// <summary>
        /// Protections are built in this scratch document under the temp path and then merged into
        /// the main document, so each run overwrites it.
        /// </summary>
        private const string ProtectionsTemporaryFileName = "protections.tmp";   
        private const string SwtichesTemporaryFileName = "switch.tmp";

        /// <summary>
        /// Applied to every scratch document, so that merged sections keep these margins.
        /// </summary>
        private const int DocumentMarginLeftInPt = 85;
        private const int DocumentMarginTopInPt = 57;
        private const int DocumentMarginRightInPt = 28;
        private const int DocumentMarginBottomInPt = 57;

        /// <summary>
        /// Source templates live in a "ReportTemplates" folder beside the executing assembly.
        /// Generate never opens them directly, only their temp copies.
        /// </summary>
        private readonly string _templateFilesFolderPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ReportTemplates");
        private readonly string _tempPath = Path.GetTempPath();

        private readonly string SettingSheetTemplateFileName = Properties.Resources.ReportSheetName_SettingSheetTemplate;
        private readonly string SettingSheetTableTemplateFileName = Properties.Resources.ReportSheetTableName_SettingSheetTableTemplate;

        /// <summary>
        /// Percent added by each SetProccessing call. GenerateReportCore recomputes it for the
        /// multi-suite case.
        /// </summary>
        private int _proccessingStep = 10;

        private string _settingSheetTemplateFileNamePath;
        private string _settingSheetTableTemplateFileNamePath;
        private AsyncOperation _asyncOperation;
        /// <summary>
        /// Suite index for the current Generate call. GetValue(_groupIndex) in the fill helpers
        /// reads it to take that suite's value.
        /// </summary>
        private int _groupIndex;
        /// <summary>
        /// Running progress percent. It is reset to 0 at the start of each GenerateReportCore.
        /// </summary>
        private int _proccessing;
        private readonly string _cubicleName;
        private int _cubicleNum;


        private CzgConfig2 _czgConfig;

        public SettingBlankDocXReportGenerator(CzgConfig2 czgConfig) : base()
        {
            _czgConfig = czgConfig;
            _cubicleName = czgConfig.CzgVersion < (CZGVersion)"4.5.0.7" 
                ? czgConfig.Client.Name 
                : (!string.IsNullOrEmpty(czgConfig.Client.CubicleName))
                    ? czgConfig.Client.CubicleName
                    : czgConfig.Client.Name;
            _cubicleNum = czgConfig.CzgVersion < (CZGVersion)"4.5.0.7"
                ? czgConfig.Client.Num 
                : (czgConfig.Client.UniqueNum != 0)
                    ? czgConfig.Client.UniqueNum
                    : czgConfig.Client.Num;
        }

        /// <summary>
        /// Folder prepended by GetFileName and checked by HasBlankFile. A null value makes
        /// GetFileName return a bare file name.
        /// </summary>
        public string SaveFolderPath;

        /// <summary>
        /// Explicit output path. In the multi-suite case it becomes a base name: "out.docx" yields
        /// "out_1.docx", "out_2.docx" and so on in the same folder.
        /// </summary>
        public string SaveFileName; 

        /// <summary>
        /// Entry point from the ReportGenerator base. It must run SetTemplateFileNamePath before
        /// any Generate call, because Generate loads the temp template copies that method creates.
        /// The header fields still come from the constructor's configuration, not from the
        /// czgConfig passed here.
        /// </summary>
        protected sealed override void GenerateReportCore(CzgConfig2 czgConfig, AsyncOperation asyncOperation)
        {
            _asyncOperation = asyncOperation;
            _proccessing = 0;
            NotifyProgress(5, Properties.Resources.SettingBlankDocXReportGenerator_FormationSettingForm, _asyncOperation);
            SetTemplateFileNamePath();

            if (czgConfig.CzgVersion < (CZGVersion)"4.5.0.7" || czgConfig.SettingSuiteList.Count == 1)
            {
                Generate(czgConfig, SaveFileName ?? GetFileName(czgConfig));
                _proccessingStep = 25;
            }
            else
            {
                // Integer division: with 3 suites the step is 100 / 12 = 8. The twelve
                // SetProccessing calls then reach 96.
                _proccessingStep = 100 / (StageCount * czgConfig.SettingSuiteList.Count);
                for (int groupIndex = 0; groupIndex < czgConfig.SettingSuiteList.Count; groupIndex++)
                {
                    var czgConfig2 = czgConfig;
                    // Without SaveFileName the name comes from GetFileName with a 1-based suffix,
                    // so suite 0 yields "..._1.docx".
                    var fileName = string.IsNullOrEmpty(SaveFileName) 
                        ? GetFileName(czgConfig, groupIndex + 1) 
                        : Path.Combine(Path.GetDirectoryName(SaveFileName), string.Format("{0}_{1}{2}", Path.GetFileNameWithoutExtension(SaveFileName), groupIndex + 1, Docx));
                    Generate(czgConfig2, fileName, groupIndex);
                }
            }
        }

        /// <summary>
        /// Fills the resource name pattern with cubicle name, client UniqueNum and delivery name. A
        /// non-zero groupIndex adds "_N", then ".docx". Every character invalid in a file name
        /// becomes a space; for example "A/B" becomes "A B". This runs before joining with
        /// SaveFolderPath, so the folder separators survive.
        /// </summary>
        public string GetFileName(CzgConfigBase czgConfig2, int groupIndex = 0)
        {
            string fileName = string.Format(Properties.Resources.SettingBlankDocXReportGenerator_SettingFormFileName, 
                _cubicleName, czgConfig2.Client.UniqueNum.ToString(CultureInfo.CurrentCulture), czgConfig2.Client.DeliveryName);
            if (groupIndex != 0) fileName += "_" + groupIndex;
            fileName += Docx;
            fileName = Path.GetInvalidFileNameChars().Aggregate(fileName, (current, charInvalid) => current.Replace(charInvalid, ' '));
            var resultFileName = Path.Combine(SaveFolderPath ?? string.Empty, fileName);
            return resultFileName;
        }

        /// <summary>
        /// Returns true only when every file that GenerateReportCore would name already exists. It
        /// uses the same single-versus-multi-suite test and 1-based suffixes. With no
        /// SaveFolderPath it returns false without checking.
        /// </summary>
        public bool HasBlankFile()
        {
            if (string.IsNullOrEmpty(SaveFolderPath)) return false;
            var has = true;
            
            if (_czgConfig.CzgVersion < (CZGVersion)"4.5.0.7" || _czgConfig.SettingSuiteList.Count == 1)
            {
                var file = Path.Combine(SaveFolderPath, GetFileName(_czgConfig));
                has = File.Exists(file);
            }
            else
            {
                for (int groupIndex = 0; groupIndex < _czgConfig.SettingSuiteList.Count; groupIndex++)
                {
                    var file = Path.Combine(SaveFolderPath, GetFileName(_czgConfig, groupIndex + 1));
                    has &= File.Exists(file);
                }
            }
            return has;
        }

        /// <summary>
        /// Copies both templates into the temp folder and stores the copy paths. An existing copy
        /// is deleted first because File.Copy without the overwrite flag throws when the target
        /// exists.
        /// </summary>
        private void SetTemplateFileNamePath()
        {
            string templateSettingSheetFileNamePath = Path.Combine(_templateFilesFolderPath, SettingSheetTemplateFileName);
            string templateSettingSheetTableFileNamePath = Path.Combine(_templateFilesFolderPath, SettingSheetTableTemplateFileName);
            _settingSheetTemplateFileNamePath = Path.Combine(_tempPath, Path.GetFileName(templateSettingSheetFileNamePath));
            if (File.Exists(_settingSheetTemplateFileNamePath)) File.Delete(_settingSheetTemplateFileNamePath);
            File.Copy(templateSettingSheetFileNamePath, _settingSheetTemplateFileNamePath);

            _settingSheetTableTemplateFileNamePath = Path.Combine(_tempPath, Path.GetFileName(templateSettingSheetTableFileNamePath));
            if (File.Exists(_settingSheetTableTemplateFileNamePath)) File.Delete(_settingSheetTableTemplateFileNamePath);
            File.Copy(templateSettingSheetTableFileNamePath, _settingSheetTableTemplateFileNamePath);
        }

        /// <summary>
        /// Adds one step and reports it, but only while the running value is within 0–100. With a
        /// step of 25, four calls go 25, 50, 75, 100.
        /// </summary>
        private void SetProccessing()
        {
            if (_proccessing >= 0 && _proccessing <= 100)
            {
                _proccessing += _proccessingStep;
                NotifyProgress(_proccessing, Properties.Resources.SettingBlankDocXReportGenerator_FormationSettingProcces, _asyncOperation);
            }
        }

        /// <summary>
        /// Builds and saves one document for the suite at groupIndex. Each section is appended to
        /// the end of the document in turn, so the call order of the sections below sets the page
        /// order. sectionNum and tableNum count upward across sections; for example, when the
        /// coefficient section is present, protections become section 2.
        /// </summary>
        public void Generate(CzgConfig2 czgConfig2, string fileName, int groupIndex = 0)
        {
            _groupIndex = groupIndex;

            DocX document, template;
            try
            {
                document = DocX.Load(_settingSheetTemplateFileNamePath);
                template = DocX.Load(_settingSheetTableTemplateFileNamePath);
            }
            catch (Exception exc)
            {
                // A template that cannot be loaded is reported as InvalidOperationException with a
                // localized message carrying the inner message.
                throw new InvalidOperationException(string.Format(Properties.Resources.SettingBlankDocXReportGenerator_ErrorOpenFile, exc.Message));
            }

            int sectionNum = 1;
            int tableNum = 1;

            // Template placeholders are replaced by literal text. <field2> and <runningTitleName>
            // both receive the cubicle name.
            document.ReplaceText("<runningTitleName>", _cubicleName);
            document.ReplaceText("<field1>", GetFunctionalityCabinetName(czgConfig2));
            document.ReplaceText("<field2>", _cubicleName);
            document.ReplaceText("<field3>", _cubicleNum.ToString());
            document.ReplaceText("<field4>", GetHalfName((int)czgConfig2.Client.Half));
            document.ReplaceText("<field5>", czgConfig2.Client.DeliveryName);
            document.ReplaceText("<field6>", czgConfig2.Client.ProtectObject);
            SetProccessing();

            // Only Real chain groups in Phase or Linear mode go into the coefficient table.
            var chainGroupList = czgConfig2.ChainList.ChainGroups.Where(ch => ch.ChainType == CzgChainType2.Real && (ch.ChainMode == CzgChainMode.Phase || ch.ChainMode == CzgChainMode.Linear)).ToList();
            // Template tables are found by their caption text. This table's row 1 is the prototype
            // for each chain group row.
            var coeffTransformationTable1 = document.Tables.FirstOrDefault(t => t.GetCaption() == "coeffTransformationTable");
            if (chainGroupList.Any())
            {
                int chainGroupNum = 1;
                // Row chainGroupNum is filled, and a copy of row 1 is inserted below it while
                // groups remain. With 3 groups: fill row 1, insert at 2, fill row 2, insert at 3,
                // fill row 3, stop.
                foreach (CzgChainGroup chainGroup in chainGroupList)
                {
                    // The prefix depends only on whether the sensor input is Voltage, followed by
                    // the group name.
                    string chainGroupName = string.Format("{0} {1}", chainGroup.SensorInputType == SensorInputType.Voltage ? "ТН" : "ТТ", chainGroup.Name);
                    // Inserted rows are copies of row 1, which already holds the first group's
                    // name, so any inherited text is cleared before the new name is appended.
                    if (coeffTransformationTable1.Rows[chainGroupNum].Cells[0].Paragraphs.First().Text.Any())
                    {
                        coeffTransformationTable1.Rows[chainGroupNum].Cells[0].Paragraphs.First().RemoveText(0);
                    }
                    coeffTransformationTable1.Rows[chainGroupNum].Cells[0].Paragraphs.First().Append(chainGroupName).SetFontStyle(SettingBlankFontStyle.tableContents);
                    // The second cell is only styled and left empty.
                    coeffTransformationTable1.Rows[chainGroupNum].Cells[1].Paragraphs.First().SetFontStyle(SettingBlankFontStyle.tableContents);
                    if (chainGroupNum < chainGroupList.Count)
                    {
                        chainGroupNum++;
                        coeffTransformationTable1.InsertRow(coeffTransformationTable1.Rows[1],chainGroupNum);
                    }
                }

                // The two marker paragraphs are removed one at a time. The end marker is searched
                // only after the start marker is gone, because removal shifts paragraph indexes.
                var startMarker = document.Paragraphs.FindIndex(p => p.Text.Contains("<SectionCoefficientsTransformation>"));
                document.Paragraphs[startMarker].Remove(false);
                var endMarker = document.Paragraphs.FindIndex(p => p.Text.Contains("</SectionCoefficientsTransformation>"));
                document.Paragraphs[endMarker].Remove(false);
                document.ReplaceText("<CoefficientsTransformation_SectionNum>", sectionNum.ToString());
                sectionNum++;
                document.ReplaceText("<CoefficientsTransformation_TableNum>", tableNum.ToString());
                tableNum++;
            }
            else
            {
                // With no qualifying chain groups the table is removed. Then endMarker −
                // startMarker + 1 paragraphs are removed at the start index, deleting both markers
                // and everything between them. The document's last paragraph is also removed.
                coeffTransformationTable1.Remove();
                var startMarker = document.Paragraphs.FindIndex(p => p.Text.Contains("<SectionCoefficientsTransformation>"));
                var endMarker = document.Paragraphs.FindIndex(p => p.Text.Contains("</SectionCoefficientsTransformation>"));
                for (int i = 0; i < endMarker - startMarker + 1; i++)
                {
                    document.Paragraphs[startMarker].Remove(false);
                }
                document.Paragraphs.Last().Remove(false);
            }
            SetProccessing();
            
            // The whole protections section is built in a scratch document and merged into the
            // main document only when the config has protects.
            if (czgConfig2.ProtectList.Any())
            {
                using (var documentProtections = DocX.Create(Path.Combine(_tempPath, ProtectionsTemporaryFileName)))
                {
                    documentProtections.SetDocumentMargins(DocumentMarginLeftInPt, DocumentMarginTopInPt, DocumentMarginRightInPt, DocumentMarginBottomInPt);
                    var protectionsSectionParagraph = documentProtections.InsertParagraph();
                    // A page break follows an empty paragraph, so the section heading starts on a
                    // new page.
                    protectionsSectionParagraph.InsertPageBreakAfterSelf();
                    documentProtections.InsertParagraph().Append(string.Format(Properties.Resources.SettingBlankDocXReportGenerator_DeviceSettings, sectionNum++)).SetFontStyle(SettingBlankFontStyle.sectionName);

		            // The device table comes from the table template. Its rows 2–5 act as
		            // prototypes for the group row, the protect and setting rows, and the two data
		            // rows used below.
		            Table deviceSettingsTable = template.Tables.FirstOrDefault(t => t.GetCaption() == "deviceSettingsTable");
		            Table programLiningNoteTable = template.Tables.FirstOrDefault(t => t.GetCaption() == "ProgramLiningNoteTable");
		            // This single template paragraph is reused for every group. Its star prefix is
		            // added and then stripped in each pass.
		            Paragraph programLiningNotePragraph = programLiningNoteTable.Paragraphs[0];

                    Row protectRow = deviceSettingsTable.Rows[2];
                    Row protectSettingRow = deviceSettingsTable.Rows[3];
                    Row data1SectionRow = deviceSettingsTable.Rows[4];
                    Row data2SectionRow = deviceSettingsTable.Rows[5];

                    for (int i = 0; i < czgConfig2.ProtectGroupList.Count; i++)
                    {
                        var protectGroup = czgConfig2.ProtectGroupList[i];
                        // Groups with neither logic elements nor protects are skipped, and they
                        // take no table number.
                        var logicElements = new LogicElementsOfProtectGroup(czgConfig2, protectGroup, true);
                        if (!logicElements.Any() && !protectGroup.Protects.Any()) continue;
                        var header = string.Format(Properties.Resources.SettingBlankDocXReportGenerator_TableSettingBlank, tableNum++, protectGroup.Name);
                        Paragraph headerParagraph = documentProtections.InsertParagraph().Append(header);
                        headerParagraph.SetFontStyle(SettingBlankFontStyle.tableName);
                        // A copy of the device table is inserted after the header and cut down to
                        // rows 0–2. When the group has no protects, row 2 is dropped as well and
                        // only rows 0–1 remain.
                        Table blankTable = headerParagraph.InsertTableAfterSelf(deviceSettingsTable);
                        while (blankTable.RowCount > 3)
                        {
                            blankTable.Rows[blankTable.RowCount - 1].Remove();
                        }
                        if (!protectGroup.Protects.Any()) blankTable.Rows[blankTable.RowCount - 1].Remove();

                        int protectRowStart = 2;
                        // Only settings with a description get a row. Each protect adds 1 +
                        // described-settings rows. Column 0 is merged over that block's rows: with
                        // protectRowStart 2 and 2 described settings, rows 3–5 are merged and
                        // protectRowStart becomes 5.
                        foreach (var protect in protectGroup.Protects)
                        {
                            var processedSettings = protect.Settings.Count(s => !string.IsNullOrEmpty(s.Description));
                            var protectRows = blankTable.InsertCloneRow(protectSettingRow, processedSettings + 1);
                            if (processedSettings > 0) blankTable.MergeCellsInColumn(0, protectRowStart + 1, protectRowStart + processedSettings + 1);
                            FillWithDataProtect(protectRows, protect);
                            protectRowStart += processedSettings + 1;
                        }

                        // Each ++ gives one more star. Program lining gets "**", pulse generator
                        // "***" and ChRom "****", matching the fixed 3 and 4 stars in the note row
                        // below.
                        int programLiningNoteNum = 1;
                        AddLogicElementsToTable(blankTable, protectRow, data1SectionRow, Properties.Resources.SettingBlankDocXReportGenerator_DelayWork, logicElements.WorkDtList);
                        AddLogicElementsToTable(blankTable, protectRow, data1SectionRow, Properties.Resources.SettingBlankDocXReportGenerator_DelayReturn, logicElements.ReturnDtList);
                        AddLogicElementsToTable(blankTable, protectRow, data1SectionRow, Properties.Resources.SettingBlankDocXReportGenerator_ProgramLining + new string('*', ++programLiningNoteNum),
                                            logicElements.ProgramLiningList);
                        AddLogicElementsToTable(blankTable, protectRow, data1SectionRow, Properties.Resources.SettingBlankDocXReportGenerator_Counter, logicElements.CounterList);
                        AddLogicElementsToTable(blankTable, protectRow, data1SectionRow, Properties.Resources.SettingBlankDocXReportGenerator_MonostableConstantNotInterrupted, logicElements.MonostableConstantTypeNotInterruptedList);
                        AddLogicElementsToTable(blankTable, protectRow, data1SectionRow, Properties.Resources.SettingBlankDocXReportGenerator_MonostableConstantInterrupted, logicElements.MonostableConstantTypeInterruptedList);
                        AddLogicElementsToTable(blankTable, protectRow, data1SectionRow, Properties.Resources.SettingBlankDocXReportGenerator_PulseGenerator + new string('*', ++programLiningNoteNum),
                                            logicElements.PulseGeneratorList);
                        AddLogicElementsToTable(blankTable, protectRow, data1SectionRow, Properties.Resources.SettingBlankDocXReportGenerator_chRom + new string('*', ++programLiningNoteNum),
                                            logicElements.ChRomList);

			            // Reset so that the program lining note starts with the same two stars as
			            // its label.
			            programLiningNoteNum = 1;
                        // One note row is added to every table, even when none of the starred
                        // lists has entries.
                        Row programLiningNoteRow = blankTable.InsertRow(data2SectionRow);
                        if (logicElements.ProgramLiningList.Any())
                        {
				            // Stars are prefixed to the shared template paragraph, which is copied
				            // into the cell. The stars are then removed so the next group starts
				            // from clean text.
				            programLiningNotePragraph.InsertText(0, new string('*', ++programLiningNoteNum));
                            programLiningNoteRow.Cells[0].InsertParagraph(programLiningNotePragraph).SetFontStyle(SettingBlankFontStyle.tableContentsLeft);
				            programLiningNotePragraph.ReplaceText("*", "");
                        }
                        if (logicElements.PulseGeneratorList.Any())
                            programLiningNoteRow.Cells[0].Paragraphs.Last().Append(Environment.NewLine + new string('*', 3) + Properties.Resources.SettingBlankDocXReportGenerator_PulseGeneratorSpecifiedFormat)
                                    .SetFontStyle(SettingBlankFontStyle.tableContentsLeft);
                        if (logicElements.ChRomList.Any())
                            programLiningNoteRow.Cells[0].Paragraphs.Last().Append(Environment.NewLine + new string('*', 4) + Properties.Resources.SettingBlankDocXReportGenerator_ChRomSpecifiedFormat)
                                    .SetFontStyle(SettingBlankFontStyle.tableContentsLeft);

                        blankTable.SetLineBorder();
                    }
                    // Merges the finished protections scratch document into the main document
                    // after all groups are built.
                    document.InsertDocument(documentProtections);
                }
            }
            SetProccessing();
            
            // Switch controls without a Switch are ignored here and again in the off-matrix
            // page-break test.
            var switchControls = czgConfig2.SwitchControls.Where(s => s.Switch != null).ToList();
            if (switchControls.Any())
            {
                // The section heading starts a new page. sectionNum is only incremented after the
                // loop, so every subsection shares it.
                var switchSectionParagraph = document.InsertParagraph();
                switchSectionParagraph.Append(string.Format(Properties.Resources.SettingBlankDocXReportGenerator_SwitchingDevicesSection, sectionNum)).SetFontStyle(SettingBlankFontStyle.sectionName);
                switchSectionParagraph.InsertPageBreakBeforeSelf();	

                var switchControl_ManufacturerData = template.Tables.FirstOrDefault(t => t.GetCaption() == "SwitchControl_ManufacturerData");
                var switchControl_ThreePhase_ExpendedResource = template.Tables.FirstOrDefault(t => t.GetCaption() == "SwitchControl_ThreePhase_ExpendedResource");
                var switchControl_ThreePhase_TripSettings = template.Tables.FirstOrDefault(t => t.GetCaption() == "SwitchControl_ThreePhase_TripSettings");
                var switchControl_SignalPropagationTimes = template.Tables.FirstOrDefault(t => t.GetCaption() == "SwitchControl_SignalPropagationTimes");
                var switchControl_SinglePhase_ExpendedResource = template.Tables.FirstOrDefault(t => t.GetCaption() == "SwitchControl_SinglePhase_ExpendedResource");
                var switchControl_SinglePhase_TripSettings = template.Tables.FirstOrDefault(t => t.GetCaption() == "SwitchControl_SinglePhase_TripSettings");

                int switchSectionNum = 1;

                foreach (CzgSwitchControl switchControl in switchControls)
                {
                    // Each control gets its own scratch file, prefixed with its subsection number,
                    // for example "1switch.tmp".
                    using (var documentSwitch = DocX.Create(Path.Combine(_tempPath, string.Concat(switchSectionNum, SwtichesTemporaryFileName))))
                    {
                        documentSwitch.SetDocumentMargins(DocumentMarginLeftInPt, DocumentMarginTopInPt, DocumentMarginRightInPt, DocumentMarginBottomInPt);
                        var headerParagraph = documentSwitch.InsertParagraph();
                        // The heading reads "section.subsection name", for example "3.1 Q1".
                        headerParagraph.Append(string.Format("{0}.{1} {2}", sectionNum, switchSectionNum++, switchControl.Switch.Name)).SetFontStyle(SettingBlankFontStyle.sectionName);

                        Paragraph table1HeaderParagraph = documentSwitch.InsertParagraph();
                        table1HeaderParagraph.Append(string.Format(Properties.Resources.SettingBlankDocXReportGenerator_SwitchTable1Name, tableNum++)).SetFontStyle(SettingBlankFontStyle.tableName);
                        table1HeaderParagraph.InsertTableAfterSelf(switchControl_ManufacturerData).SetLineBorder();

                        documentSwitch.InsertParagraph(Properties.Resources.SettingBlankDocXReportGenerator_SwitchTable1Comment).SetFontStyle(SettingBlankFontStyle.commentSwitchTable);

                        Paragraph table2HeaderParagraph = documentSwitch.InsertParagraph();
                        table2HeaderParagraph.Append(string.Format(Properties.Resources.SettingBlankDocXReportGenerator_SwitchTable2Name, tableNum++)).SetFontStyle(SettingBlankFontStyle.tableName);
                        // A PhaseCount of exactly 3 selects the three-phase template tables. Any
                        // other count selects the single-phase ones.
                        table2HeaderParagraph.InsertTableAfterSelf(switchControl.Switch.PhaseCount == 3
                                                                ? switchControl_ThreePhase_ExpendedResource
                                                                : switchControl_SinglePhase_ExpendedResource).SetLineBorder();

                        documentSwitch.InsertParagraph(Properties.Resources.SettingBlankDocXReportGenerator_SwitchTable2Comment).SetFontStyle(SettingBlankFontStyle.commentSwitchTable);
                        
                        Paragraph table3HeaderParagraph = documentSwitch.InsertParagraph();
                        table3HeaderParagraph.Append(string.Format(Properties.Resources.SettingBlankDocXReportGenerator_SwitchTable3Name, tableNum++)).SetFontStyle(SettingBlankFontStyle.tableName);
                        table3HeaderParagraph.InsertTableAfterSelf(switchControl_SignalPropagationTimes).SetLineBorder();

                        documentSwitch.InsertParagraph(Properties.Resources.SettingBlankDocXReportGenerator_SwitchTable3Comment).SetFontStyle(SettingBlankFontStyle.commentSwitchTable);
                        
                        Paragraph table4HeaderParagraph = documentSwitch.InsertParagraph();
                        table4HeaderParagraph.Append(string.Format(Properties.Resources.SettingBlankDocXReportGenerator_SwitchTable4Name, tableNum++)).SetFontStyle(SettingBlankFontStyle.tableName);
                        table4HeaderParagraph.InsertTableAfterSelf(switchControl.Switch.PhaseCount == 3
                                                                ? switchControl_ThreePhase_ExpendedResource
                                                                : switchControl_SinglePhase_ExpendedResource).SetLineBorder();

                        documentSwitch.InsertParagraph(Properties.Resources.SettingBlankDocXReportGenerator_SwitchTable4Comment).SetFontStyle(SettingBlankFontStyle.commentSwitchTable);

                        Paragraph table5HeaderParagraph = documentSwitch.InsertParagraph();
                        table5HeaderParagraph.Append(string.Format(Properties.Resources.SettingBlankDocXReportGenerator_SwitchTable5Name, tableNum++)).SetFontStyle(SettingBlankFontStyle.tableName);
                        table5HeaderParagraph.InsertTableAfterSelf(switchControl.Switch.PhaseCount == 3
                                                                ? switchControl_ThreePhase_TripSettings
                                                                : switchControl_SinglePhase_TripSettings).SetLineBorder();

                        document.InsertDocument(documentSwitch);
                    }
                }
                sectionNum++;
            }
            SetProccessing();

            // The off-matrix section is built when there are off-matrix signals, or when the
            // matrix reports inputs used by the off matrix.
            if (czgConfig2.OffMatrix.Any() || czgConfig2.Matrix.GetImosUsedByOffMatrix().Any())
            {
                var offMatrixSectionParagraph = document.InsertParagraph().Append(string.Format(Properties.Resources.SettingBlankDocXReportGenerator_OffMatrixSectionName, sectionNum));
                offMatrixSectionParagraph.SetFontStyle(SettingBlankFontStyle.sectionName);
                // A page break goes before the heading only when no switch section was written.
                if (!czgConfig2.SwitchControls.Where(s => s.Switch != null).ToList().Any()) 
                    offMatrixSectionParagraph.InsertPageBreakBeforeSelf();
                List<ICzgImos> offMatrixImos = new List<ICzgImos>();
                offMatrixImos.Clear();
                offMatrixImos.AddRange(czgConfig2.Matrix.GetImosUsedByOffMatrix());
                var columns = new List<IList<string>>();
                // Each list starts with two empty entries for the two label columns, then holds
                // one name per off-matrix signal. An empty name becomes a single space.
                IList<string> outputSignalNamesToSop = new List<string> { "", "" };
                foreach (var signalName in czgConfig2.OffMatrix)
                {
                    outputSignalNamesToSop.Add(string.IsNullOrEmpty(signalName.Name) ? " " : signalName.Name);
                }
                columns.Add(outputSignalNamesToSop);
                IList<string> outputSignalShortNamesToSop = new List<string> { "", "" };
                foreach (var signalName in czgConfig2.OffMatrix)
                {
                    outputSignalShortNamesToSop.Add(string.IsNullOrEmpty(signalName.ShortName) ? " " : signalName.ShortName);
                }
                columns.Add(outputSignalShortNamesToSop);

                // Returns one or more tables. Each one is styled and captioned below, and every
                // table after the first is preceded by a page break.
                var offSopTables = DocxTable.WriteDataToTable(document, columns, 2, 22);
                foreach (var table in offSopTables)
                {
                    table.AutoFit = AutoFit.ColumnWidth;
                    foreach (var row in table.Rows)
                    {
                        // Columns from index 2 on, the signal columns, have all four cell margins
                        // set to zero.
                        for (int i = 2; i < table.ColumnCount; i++)
                        {
                            row.Cells[i].MarginRight = row.Cells[i].MarginTop = row.Cells[i].MarginLeft = row.Cells[i].MarginBottom = 0;
                        }
                    }
                    table.SetTableColumnWidth(0, 855);
                    table.SetTableColumnWidth(1, 2835);
                    
                    // Signal headers in rows 0 and 1 are rotated bottom-to-top. The longest text
                    // in each row sets that row's height.
                    int maxLengthName = 0, maxLengthShortName = 0;
                    for (int i = 2; i < table.ColumnCount; i++)
                    {
                        table.SetTableCellTextDirection(0, i, TableTextDirection.btLr);
                        table.SetTableCellTextDirection(1, i, TableTextDirection.btLr);
                        maxLengthName = Math.Max(maxLengthName, table.Rows[0].Cells[i].Paragraphs.First().Text.Length);
                        maxLengthShortName = Math.Max(maxLengthShortName, table.Rows[1].Cells[i].Paragraphs.First().Text.Length);
                        table.SetTableColumnWidth(i, 284);
                    }

                    const int heightTextCorrectiveConstant = 6;
                    const int heightMinimum = 50;

                    const double protectHeightCorrectiveConstant = 25, exitsHeightCorrectiveConstant = 10, calcHeightCorrectiveConstantt = 20;

                    const double heightVerticalTextHeader = 18;

                    // Height is length × 6 + 5 with a floor of 50. For example, 20 characters
                    // gives 125, and 5 characters gives 35, raised to 50.
                    table.Rows[0].Height = Math.Max(maxLengthName * heightTextCorrectiveConstant + 5, heightMinimum);
                    table.Rows[1].Height = Math.Max(maxLengthShortName * heightTextCorrectiveConstant + 5, heightMinimum);

                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        for (int j = 0; j < table.Rows[i].Cells.Count; j++)
                        {
                            var paragraph = table.Rows[i].Cells[j].Paragraphs[0];
                            paragraph.SetFontStyle(SettingBlankFontStyle.tableContentsLeft);
                            if (!string.IsNullOrEmpty(paragraph.Text))
                            {
                                // After the font style is applied, the existing text is removed
                                // and appended again.
                                var text = paragraph.Text;
                                paragraph.RemoveText(0);
                                paragraph.Append(text);
                            }
                            if (i < 2) table.Rows[i].Cells[j].FillColor = Color.LightGray;
                        }
                    }
                    // The two label columns are merged across the two header rows. A diagonal
                    // border splits cell (0,1) between its two labels.
                    table.MergeCellsInColumn(0, 0, 1);
                    table.SetTableCellTextDirection(0, 0, TableTextDirection.btLr);
                    table.MergeCellsInColumn(1, 0, 1);
                    table.Rows[0].Cells[0].Paragraphs[0]
                                    .InsertParagraphAfterSelf(Properties.Resources.SettingBlankDocXReportGenerator_OffMatrixSignalNumber).Bold()
                                    .SetFontStyle(SettingBlankFontStyle.tableContents);
                    table.Rows[0].Cells[1].SetBorder(TableCellBorderType.TopLeftToBottomRight,
                                                new Border(BorderStyle.Tcbs_single, BorderSize.two, 0, Color.Black));
                    table.Rows[0].Cells[1].Paragraphs[0]
                                    .InsertParagraphAfterSelf(Properties.Resources.SettingBlankDocXReportGenerator_OffMatrixSignalName).Bold()
                                    .SetFontStyle(SettingBlankFontStyle.tableContentsLeft);

                    // Counts blank paragraphs used to push the label in cell (0,1) down. With
                    // heights 125 and 50: (175 − 25 − 10 − 20) / 18 ≈ 6.67, and the loop adds 7
                    // blanks (i = 0..6).
                    var enters = ((table.Rows[0].Height + table.Rows[1].Height - protectHeightCorrectiveConstant - exitsHeightCorrectiveConstant -
                                    calcHeightCorrectiveConstantt)/heightVerticalTextHeader);
                    for (int i = 0; i < enters; i++)
                        table.Rows[0].Cells[1].Paragraphs[0]
                                    .InsertParagraphBeforeSelf("").SetFontStyle(SettingBlankFontStyle.tableContents);
                    // Two labels are stacked above the blanks. Their order depends on
                    // IsEnglishConfigLanguage.
                    table.Rows[0].Cells[1].Paragraphs[0]
                                    .InsertParagraphBeforeSelf(
                                         (czgConfig2.IsEnglishConfigLanguage
                                        ? Properties.Resources.SettingBlankDocXReportGenerator_OffMatrixs + Environment.NewLine + Properties.Resources.SettingBlankDocXReportGenerator_Exits
                                        : Properties.Resources.SettingBlankDocXReportGenerator_Exits + Environment.NewLine + Properties.Resources.SettingBlankDocXReportGenerator_OffMatrixs)).Bold()
                                    .SetFontStyle(SettingBlankFontStyle.tableContentsRight);

                    if (template != null)
                    {
                        // The row prototype is chosen by signal-column count: a table with 22
                        // cells looks for caption "OffMatrixTableRow20".
                        var offSopTableRow = template.Tables.FirstOrDefault(t => t.GetCaption() == "OffMatrixTableRow" + (table.Rows[0].Cells.Count - 2));

                        // Every table in the sequence receives a row for every used input,
                        // labelled "I" plus the 1-based index, for example Index 0 gives "I1". The
                        // name is converted from the configured terminal encoding to Unicode.
                        foreach (var signal in offMatrixImos)
                        {
                            table.InsertRow(offSopTableRow.Rows[0]);
                            table.Rows.Last().Cells[0].Paragraphs[0].Append("I" + (signal.Index + 1));
                            table.Rows.Last().Cells[1].Paragraphs[0].Append(EncodingHelper.ConvertTerminalEncodingToUnicode(signal.Name, czgConfig2.Versions.CzgEncoding));
                        }
                    }
                    table.SetLineBorder();

                    if (table != offSopTables[0]) document.InsertParagraph().InsertPageBreakBeforeSelf();

                    // The first table gets the normal caption. Later ones get the continuation
                    // caption with the same table number.
                    var offSopTableNameParagraph = (table == offSopTables[0]) ? document.InsertParagraph(string.Format(Properties.Resources.SettingBlankDocXReportGenerator_OffMatrixTable, tableNum)) : document.InsertParagraph(string.Format(Properties.Resources.SettingBlankDocXReportGenerator_OffMatrixTableContinue, tableNum));
                    offSopTableNameParagraph.SetFontStyle(SettingBlankFontStyle.tableName);
                    offSopTableNameParagraph.InsertTableAfterSelf(table);
                }
            }

            // On UnauthorizedAccessException the exception is rethrown with no cleanup. Any other
            // save failure deletes a partly written file first. The document is disposed either
            // way, and the template only after saving.
            try
            {
                document.SaveAs(fileName);
            }
            catch (UnauthorizedAccessException)
            {
                throw;
            }
            catch (Exception)
            {
                if (File.Exists(fileName)) File.Delete(fileName);
                throw;
            }
            finally
            {
                if (document != null) document.Dispose();
            }
            if (template != null) template.Dispose();
        }
        
        /// <summary>
        /// The decrypted functionality code is parsed as an integer. A parse failure leaves 0,
        /// which falls to the default case and gives an empty name, as does any code outside 1–6.
        /// </summary>
        private string GetFunctionalityCabinetName(CzgConfig2 czgConfig2)
        {
            int funcCode;
            int.TryParse(czgConfig2.Client.FunctionalityCodeDecrypted, out funcCode);
            switch (funcCode)
            {
                case 1:
                    return Properties.Resources.SettingBlankDocXReportGenerator_RPA;
                case 2:
                    return Properties.Resources.SettingBlankDocXReportGenerator_ECS;
                case 3:
                    return Properties.Resources.SettingBlankDocXReportGenerator_AER;
                case 4:
                    return Properties.Resources.SettingBlankDocXReportGenerator_BC;
                case 5:
                    return Properties.Resources.SettingBlankDocXReportGenerator_RPA_6_35KV;
                case 6:
                    return Properties.Resources.SettingBlankDocXReportGenerator_ECS_LAPNU;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 0 maps to a localized resource string, 1–4 to two-digit text, and anything else to an
        /// empty string.
        /// </summary>
        private string GetHalfName(int half)
        {
            switch (half)
            {
                case 0:
                    return Properties.Resources.SettingBlankDocXReportGenerator_Only;
                case 1:
                    return "01";
                case 2:
                    return "02";
                case 3:
                    return "03";
                case 4:
                    return "04";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Fills a row list from InsertCloneRow. Row 0 describes the protect, and rows 1..n hold
        /// the described settings in the same filtered order used to size the block. Values come
        /// from the current suite via _groupIndex. Row 0's value column shows one of two resource
        /// strings chosen by ProtectEnabled.
        /// </summary>
        private void FillWithDataProtect(List<Row> protectRows, CzgProtect2 protect)
        {
            protectRows[0].Cells[0].Paragraphs.First().Append(protect.Name).SetFontStyle(SettingBlankFontStyle.tableContents);
            protectRows[0].Cells[1].Paragraphs.First().Append(Properties.Resources.SettingBlankDocXReportGenerator_Sost).SetFontStyle(SettingBlankFontStyle.tableContents);
            protectRows[0].Cells[2].Paragraphs.First().Append("-").SetFontStyle(SettingBlankFontStyle.tableContents);
            protectRows[0].Cells[3].Paragraphs.First().Append(protect.ProtectEnabled ? Properties.Resources.SettingBlankDocXReportGenerator_Enter : Properties.Resources.SettingBlankDocXReportGenerator_Deduced).SetFontStyle(SettingBlankFontStyle.tableContents);
            protectRows[0].Cells[4].Paragraphs.First().Append(Properties.Resources.SettingBlankDocXReportGenerator_EnterOrDeduced).SetFontStyle(SettingBlankFontStyle.tableContents);
            protectRows[0].Cells[5].Paragraphs.First().Append(string.Empty).SetFontStyle(SettingBlankFontStyle.tableContents);
            protectRows[0].Cells[6].Paragraphs.First().Append(Properties.Resources.SettingBlankDocXReportGenerator_SostIO).SetFontStyle(SettingBlankFontStyle.tableContentsLeft);
            int protectSettingRow = 1;
            foreach (var setting in protect.Settings.Where(s => !string.IsNullOrEmpty(s.Description)))
            {
                protectRows[protectSettingRow].Cells[1].Paragraphs.First().Append(setting.Name).SetFontStyle(SettingBlankFontStyle.tableContents);
                protectRows[protectSettingRow].Cells[2].Paragraphs.First().Append(setting.UnitName).SetFontStyle(SettingBlankFontStyle.tableContents);
                protectRows[protectSettingRow].Cells[3].Paragraphs.First().Append(setting.Value_Param.GetValue(_groupIndex).ToString(CultureInfo.InvariantCulture)).SetFontStyle(SettingBlankFontStyle.tableContents);
                protectRows[protectSettingRow].Cells[4].Paragraphs.First().Append((GetMinMaxFormatedData(setting))).SetFontStyle(SettingBlankFontStyle.tableContents);
                protectRows[protectSettingRow].Cells[5].Paragraphs.First().Append(string.Empty).SetFontStyle(SettingBlankFontStyle.tableContents);
                protectRows[protectSettingRow].Cells[6].Paragraphs.First().Append(setting.Description).SetFontStyle(SettingBlankFontStyle.tableContentsLeft);
                protectSettingRow ++;
            }
        }

        /// <summary>
        /// The default format is DoubleParameterFormatN3 for second-based units and N4 otherwise. A
        /// positive ValueStep replaces it with "N" + Precision, so Precision 2 with range 0.05–10
        /// gives "0.05 - 10.00" in the current culture.
        /// </summary>
        private string GetMinMaxFormatedData(CzgProtectSetting2 setting)
        {
            var formatString = (setting.Unit.Unit == Unit.Second)
                ? CZGLib.Features.DoubleParameterFormatN3
                : CZGLib.Features.DoubleParameterFormatN4;

            if (setting.ValueStep > 0)
            {
                var precision = setting.Precision;
                formatString = "N" + precision;
            }
            return setting.Minimum.ToString(formatString) + " - " + setting.Maximum.ToString(formatString);
        }

        /// <summary>
        /// Does nothing for an empty list. Otherwise it adds a group title row copied from
        /// nameSectionRow at the same height, then one row per element copied from data2SectionRow.
        /// Cell 1 is "-" for counters and program linings and "c" for the other elements.
        /// </summary>
        private void AddLogicElementsToTable(Table table, Row nameSectionRow, Row data2SectionRow, string groupName, List<CzgLogicElement2> logicElements)
        {
            if (!logicElements.Any()) return;
            var groupRow = table.InsertRow(nameSectionRow);
            groupRow.Height = nameSectionRow.Height;
            // The copied title row keeps the prototype's text, so that text is removed before the
            // group name is appended.
            groupRow.Paragraphs.First().RemoveText(0);
            groupRow.Paragraphs.First().Append(groupName).SetFontStyle(SettingBlankFontStyle.tableContents);
            foreach (var logicElement in logicElements)
            {
                var logicRow = table.InsertRow(data2SectionRow);
                logicRow.Cells[0].Paragraphs.First().Append(logicElement.Name).SetFontStyle(SettingBlankFontStyle.tableContents);
                logicRow.Cells[1].Paragraphs.First().Append((logicElement is Counter || logicElement is ProgramLining)
                                                        ? "-"
                                                        : "c").SetFontStyle(SettingBlankFontStyle.tableContents);
                logicRow.Cells[2].Paragraphs.First().Append(GetLogicElementSettingvalue(logicElement)).SetFontStyle(SettingBlankFontStyle.tableContents);
                logicRow.Cells[3].Paragraphs.First().Append(GetLogicElementRangevalue(logicElement)).SetFontStyle(SettingBlankFontStyle.tableContents);
                logicRow.Cells[4].Paragraphs.First().SetFontStyle(SettingBlankFontStyle.tableContents);
                logicRow.Cells[5].Paragraphs.First().Append(logicElement.Description).SetFontStyle(SettingBlankFontStyle.tableContentsLeft);
            }
        }

        /// <summary>
        /// Program lining shows one of two resource strings, chosen by whether its value equals
        /// 1.0. Pulse generator shows "period / width". ChRom shows "NMax;NMin;NStart", plus
        /// ";DeadLevels" when DeadLevels is non-empty. All other elements show the suite value in
        /// invariant culture.
        /// </summary>
        private string GetLogicElementSettingvalue(CzgLogicElement2 logicElement)
        {
            var programLining = logicElement as ProgramLining;
            if (programLining != null) return programLining.SettingValue_Param.GetValue(_groupIndex) == 1.0 
                ? Properties.Resources.SettingBlankDocXReportGenerator_Included 
                : Properties.Resources.SettingBlankDocXReportGenerator_Disabled;
            var pulseGenerator = logicElement as PulseGenerator;
            if (pulseGenerator != null) return string.Concat(pulseGenerator.PeriodInSeconds_Param.GetValue(_groupIndex), " / ", pulseGenerator.PulseWidthInSeconds_Param.GetValue(_groupIndex));
            var chRome = logicElement as ChRom;
            if (chRome != null)
            {
                var result = string.Join(";", chRome.NMax_Param.GetValue(_groupIndex), chRome.NMin_Param.GetValue(_groupIndex), chRome.NStart_Param.GetValue(_groupIndex));
                if (!string.IsNullOrEmpty(chRome.DeadLevels))
                    result = string.Join(";", result, chRome.DeadLevels_Param.GetValue(_groupIndex));
                return result;
            }
            return logicElement.SettingValue_Param.GetValue(_groupIndex).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// ChRom reads its range from the constructor's configuration as NMin's lower limit to
        /// NMax's upper limit. It falls back to an empty string if either entry is not an
        /// LzgLimitRange. Elements not handled above show "min - max" from their own bounds.
        /// </summary>
        private string GetLogicElementRangevalue(CzgLogicElement2 logicElement)
        {
            if (logicElement is ProgramLining) return Properties.Resources.SettingBlankDocXReportGenerator_IncludedOrDisabled;
            if (logicElement is PulseGenerator) return "0,002-27,000 /0,001–26,999";
            var chRome = logicElement as ChRom;
            if (chRome != null) 
            {
                LzgLimitRange nMin = _czgConfig.LZGConfig.LimitsList["LE_CHrom_Nmin"] as LzgLimitRange;
                LzgLimitRange nMax = _czgConfig.LZGConfig.LimitsList["LE_CHrom_Nmax"] as LzgLimitRange;

                return (nMin != null && nMax != null) ? string.Concat(nMin.Min, " - ", nMax.Max) : "";
            }
            return string.Concat(logicElement.MinSettingValue, " - ", logicElement.MaxSettingValue);
        }
    }
}
