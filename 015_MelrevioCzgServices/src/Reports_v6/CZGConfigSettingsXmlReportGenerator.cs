/*
 * Builds a SpreadsheetML workbook from a CzgConfig2. One sheet lists each protection with its
 * settings and values, plus a side table of point-based settings; a second sheet draws the
 * tripping matrix of inputs against outputs. GenerateXmlReport stores the configuration in
 * _config, writes the shared styles, appends both worksheets in a fixed order and calls
 * LoadProtectionSetpoints and LoadTrippingMatrix, which each create a table and fill it row by
 * row. Several helpers find rows by their position in the document's child lists, so the order in
 * which declaration, styles, worksheets, columns and rows are appended matters. SetFileName must
 * be called first to supply the path the document is saved to.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports_v6
{
    /// <summary>
    /// Cell and row positions written as ss:Index are 1-based spreadsheet positions, while
    /// positions into XmlNodeList lookups are 0-based.
    /// </summary>
    public class CZGConfigSettingsXmlReportGenerator : XmlReportGenerator
    {

        /// <summary>
        /// Starting column and row counts passed to CreateTable for the protection sheet;
        /// LoadProtectionSetpoints rewrites the row count once the real number of rows is known.
        /// </summary>
        private const int DefaultSetpointsCountColumn = 20;
        private const int DefaultSetpointsCountRow = 5;
        /// <summary>
        /// Base counts for the matrix sheet; LoadTrippingMatrix adds one column per off-matrix
        /// output and one row per input used by it.
        /// </summary>
        private const int DefaultMatrixCountColumn = 5;
        private const int DefaultMatrixCountRow = 4;
        /// <summary>
        /// Style block placed in the workbook as its first child. Each ss:ID here must match a
        /// constant in StyleXML, since cells refer to styles only by that string.
        /// </summary>
        private const string WorkbookStyle =
@"<Styles>
  <Style ss:ID=""InvertedTextBlackFrame"">
   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom"" ss:Rotate=""90""/>
   <Borders>
    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
   </Borders>
   <NumberFormat ss:Format=""@""/>
  </Style>"+
 @"  <Style ss:ID=""Box"">
   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Center""/>
   <Borders>
    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""DiagonalLeft"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
   </Borders>
   <NumberFormat ss:Format=""@""/>
  </Style>"+
 @"  <Style ss:ID=""CenterAndBoldTextAndBlackFrame"">
   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Center""/>
   <Borders>
    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
   </Borders>
   <Font ss:FontName=""Calibri"" x:CharSet=""204"" x:Family=""Swiss"" ss:Size=""11""
    ss:Color=""#000000"" ss:Bold=""1""/>
  </Style>
  <Style ss:ID=""CenterTextAndBlackFrame"">
   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Center""/>
   <Borders>
    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
   </Borders>
   <NumberFormat ss:Format=""@""/>
  </Style>
  <Style ss:ID=""BoldText"">
   <Font ss:FontName=""Calibri"" x:CharSet=""204"" x:Family=""Swiss"" ss:Size=""11""
    ss:Color=""#000000"" ss:Bold=""1""/>
  </Style>
  <Style ss:ID=""InvertedAndCenterTextBlackFrame"">
   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Center"" ss:Rotate=""90""/>
   <Borders>
    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>
   </Borders>
   <NumberFormat ss:Format=""@""/>
  </Style>
 </Styles>";

        /// <summary>
        /// Names of the six styles defined in WorkbookStyle, used as ss:StyleID values.
        /// </summary>
        private static class StyleXML
        {
            /// <summary>
            /// Framed cell with a diagonal border, used for the corner cell of the matrix header.
            /// </summary>
            public const string Box = "Box";
            public const string CenterBoldTextBlackFrame = "CenterAndBoldTextAndBlackFrame";
            public const string CenterTextBlackFrame = "CenterTextAndBlackFrame";
            public const string BoldText = "BoldText";
            /// <summary>
            /// Text rotated 90 degrees. The centred variant is used for merged header cells, the
            /// bottom-aligned variant below for output short names.
            /// </summary>
            public const string InvertedCenterTextBlackFrame = "InvertedAndCenterTextBlackFrame";
            public const string InvertedTextBlackFrame = "InvertedTextBlackFrame";
        }

        /// <summary>
        /// Configuration being reported; set by GenerateXmlReport and read by every loader below.
        /// </summary>
        private CzgConfig2 _config;
        /// <summary>
        /// Path passed to xmlDocument.Save; set only through SetFileName.
        /// </summary>
        private string _fileName;

        /// <summary>
        /// Number of padding rows GenerateDataPropertyProtections appended to the protection table;
        /// it is added to the declared row count so that count covers them.
        /// </summary>
        private int _countNewRow;


        #region Методы формирования вкладки с уставками защит

        /// <summary>
        /// Загружает данные вкладки защит и их уставки
        /// </summary>
        /// <param name="xmlDocument">Документ для работы с xml - разметкой</param>
        private void LoadProtectionSetpoints(XmlDocument xmlDocument, XmlElement worksheet)
        {
            var protectList = _config.ProtectList;

            // Sum of setting counts over all protections, one data row per setting; e.g.
            // protections with 3 and 4 settings give 7.
            var countRow = 0;

            // Добавление таблицы в xml - документ
            var table = CreateTable(xmlDocument, DefaultSetpointsCountColumn, DefaultSetpointsCountRow);
            worksheet.AppendChild(table);

            // Column definitions go in before any row, and later index-based row lookups count
            // them ahead of the rows.
            CreateMoreColumns(xmlDocument, table, 14, 17, 72, 114, 62, 61, 14, 17);

            CreateTitleProtectionSetpoints(xmlDocument, table);
            // Must run after the title so the data rows follow the two header rows.
            GenerateDataProtectSetpoints(xmlDocument, table);

            // подсчитать количество строк
            foreach (var protect in protectList)
            {
                var setpointsCount = CZGConfigSettingsExcelReportGenerator.GetProtectGeneralSettings(protect).Count;

                countRow += setpointsCount;
            }

            // Устанавливаем количество строк.
            var atributes = xmlDocument.ChildNodes[1].ChildNodes[1].ChildNodes[0].Attributes;
            // The path runs from the declaration to the workbook, then to the first worksheet
            // (after Styles), then to its first child, the table; attribute 1 is treated as the
            // row count. With 7 setting rows and 3 padding rows it becomes 5 + 7 + 3 = 15.
            if (atributes != null)
                atributes[1].Value = (DefaultSetpointsCountRow + countRow + _countNewRow).ToString();
        }

        /// <summary>
        /// Создает заголовок вкладки уставки защиты
        /// </summary>
        /// <param name="xmlDocument">Документ для работы с xml - разметкой</param>
        /// <param name="table">Табица в документе</param>
        private void CreateTitleProtectionSetpoints(XmlDocument xmlDocument, XmlElement table)
        {
            // Первая строка
            var tr1 = CreateRow(xmlDocument, AttributeExcel.Index, "2");

            // Header row 1 sits at sheet row 2. Number, Protection and Setpoints merge down one
            // row to span both header rows, Value spans columns 5–6, and the property caption
            // jumps to column 9, above the side table.
            var tds1 = new[]
                {
                    CreateCellMoreAttribute(xmlDocument, Resources.NumberSign, 
                    new [] { AttributeExcel.Index, AttributeExcel.MergeDown, AttributeExcel.StyleID}, 
                    new [] {"2", "1", StyleXML.CenterBoldTextBlackFrame }),

                    CreateCellMoreAttribute(xmlDocument, Resources.Protection, 
                    new [] { AttributeExcel.MergeDown, AttributeExcel.StyleID }, 
                    new [] {"1", StyleXML.CenterBoldTextBlackFrame }),

                    CreateCellMoreAttribute(xmlDocument, Resources.Setpoints, 
                    new [] { AttributeExcel.MergeDown, AttributeExcel.StyleID }, 
                    new [] { "1", StyleXML.CenterBoldTextBlackFrame  }),

                    CreateCellMoreAttribute(xmlDocument, Resources.Value, 
                    new [] { AttributeExcel.MergeAcross, AttributeExcel.StyleID },  
                    new [] { "1", StyleXML.CenterBoldTextBlackFrame  }),

                    CreateCellMoreAttribute(xmlDocument, Resources.PropertyProtections, 
                    new [] {AttributeExcel.Index, AttributeExcel.StyleID }, 
                    new [] { "9", StyleXML.BoldText })
                };

            foreach (var td in tds1)
                tr1.AppendChild(td);

            table.AppendChild(tr1);

            // Вторая строка

            tr1 = CreateRow(xmlDocument, AttributeExcel.None, null);

            // In the second header row, columns 2–4 are covered by the merges above, so the first
            // cell needs Index 5; set B then falls into column 6.
            var tds2 = new[]
                {
                    CreateCellMoreAttribute(xmlDocument, String.Format(Resources.Set, "A"),
                    new [] { AttributeExcel.Index, AttributeExcel.StyleID }, 
                    new []{ "5", StyleXML.CenterBoldTextBlackFrame}),
                    CreateCell(xmlDocument, String.Format(Resources.Set, "B"), AttributeExcel.StyleID, StyleXML.CenterBoldTextBlackFrame)
                };

            foreach (var td in tds2)
                tr1.AppendChild(td);

            table.AppendChild(tr1);
        }

        private void GenerateDataProtectSetpoints(XmlDocument xmlDocument, XmlElement table)
        {

            var countProtection = _config.ProtectList.Count;
            // With no protections nothing is written, not even the side table of point settings.
            if (countProtection == 0)
                return;

            for (var iterProtection = 0; iterProtection < countProtection; iterProtection++)
            {
                var tr1 = CreateRow(xmlDocument, AttributeExcel.None, null);

                var protect = _config.ProtectList[iterProtection];
                var generalSettings = CZGConfigSettingsExcelReportGenerator.GetProtectGeneralSettings(protect);

                // A null list is reported as a NullReferenceException named after the settings.
                if (generalSettings == null)
                    throw new NullReferenceException("settings");
                
                // MergeDown counts extra rows, so Count - 1 makes the number and name cells span
                // exactly this protection's setting rows; e.g. 4 settings give MergeDown 3.
                GenerateNumberAndProtect(xmlDocument, tr1, protect, generalSettings.Count - 1);
                // The first setting shares the row holding the number and name; the rest get their
                // own rows in GenerateSetpointsData.
                GenerateFirstSetpoints(xmlDocument, tr1, generalSettings);

                table.AppendChild(tr1);
                
                GenerateSetpointsData(xmlDocument, table, generalSettings);
            }

            // The side table is attached to rows already in the table, so it has to run after
            // every protection row exists.
            GenerateDataPropertyProtections(xmlDocument, table);
        }

        /// <summary>
        /// Создает первую строку и столбец Номер и Защита.
        /// </summary>
        private void GenerateNumberAndProtect(XmlDocument xmlDocument, XmlElement row, CzgProtect2 protect, int settingsCount)
        {
            // Shows Index + 1 as a 1-based number in column 2, with the name following in column
            // 3.
            var cells = new[]
                {
                    CreateCellMoreAttribute(xmlDocument, (protect.Index + 1).ToString(), 
                    new []{ AttributeExcel.Index, AttributeExcel.MergeDown, AttributeExcel.StyleID },
                    new [] {"2", settingsCount.ToString(), StyleXML.CenterTextBlackFrame }),

                    CreateCellMoreAttribute(xmlDocument, protect.Name, 
                    new [] { AttributeExcel.MergeDown, AttributeExcel.StyleID },    
                    new [] {settingsCount.ToString(), StyleXML.CenterTextBlackFrame})
                };

            foreach (var cell in cells) 
                row.AppendChild(cell);
        }

        private void GenerateFirstSetpoints(XmlDocument xmlDocument, XmlElement rowProtect, IList<CzgProtectSetting2> settings)
        {
            // Needs at least one setting, since settings[0] is read unconditionally.
            var xmlSettings = GenerateSetpointsAndValueCollection(xmlDocument, settings[0]);

            foreach (var xmlSetting in xmlSettings)
                rowProtect.AppendChild(xmlSetting);
        }

        /// <summary>
        /// Создает строки и столбцы Уставки и значения.
        /// </summary>
        private void GenerateSetpointsData(XmlDocument xmlDocument, XmlElement table, IList<CzgProtectSetting2> settings)
        {
            // Starts at 1 because settings[0] was already placed on the protection's first row.
            for (var iterSetting = 1; iterSetting < settings.Count; iterSetting++)
            {
                var xmlSettings = GenerateSetpointsAndValueCollection(xmlDocument, settings[iterSetting]);

                // Columns 2–3 are covered by the merge-down from the first row, which is why the
                // cells start at Index 4.
                var tr1 = CreateRow(xmlDocument, AttributeExcel.None, null);
                foreach (var xmlSetting in xmlSettings)
                    tr1.AppendChild(xmlSetting);

                table.AppendChild(tr1);
            }
        }

        /// <summary>
        /// Returns the setting's name cell at column 4 and its value merged over columns 5–6, so
        /// one value fills both set columns.
        /// </summary>
        private IEnumerable<XmlElement> GenerateSetpointsAndValueCollection(XmlDocument xmlDocument, CzgProtectSetting2 setting)
        {
            // Absolute mode shows the unit's own name; any other mode shows its nominal name.
            var unitName = setting.UnitMode == Melrevio.CZGLib.LZG.Units.UnitMode.Absolute
                                   ? setting.Unit.Name
                                   : setting.Unit.NominalName;
            // E.g. value 10 with unit name A gives "10 A". The value uses the current culture
            // here, unlike the invariant formatting in the side table.
            var valueName = string.Format("{0} {1}", setting.Value, unitName);
            
            var tds1 = new[]
                {
                    CreateCellMoreAttribute(xmlDocument, setting.Name, 
                    new []{ AttributeExcel.Index, AttributeExcel.StyleID }, 
                    new []{"4", StyleXML.CenterTextBlackFrame}),
                    
                    CreateCellMoreAttribute(xmlDocument, valueName, 
                    new [] { AttributeExcel.MergeAcross, AttributeExcel.StyleID }, 
                    new [] {"1", StyleXML.CenterTextBlackFrame})
                };

            return tds1;
        }

        /// <summary>
        /// Создает свойства защит.
        /// </summary>
        private void GenerateDataPropertyProtections(XmlDocument xmlDocument, XmlElement table)
        {
            // Column 9 holds the side-table labels; values start at column 10.
            const int attributeIndex = 9;
            // Position in rows of the current protection's first block row; each block uses a name
            // row, an index row and one row per point setting.
            var columnIndex = 10;
            // Number of table children needed before a block is written; it grows by 5 per block,
            // in step with columnIndex.
            var predefinedColumnsCount = 4 + columnIndex;

            // Подсчитать строки
            var rows = xmlDocument.ChildNodes[1].ChildNodes[1].ChildNodes[0].ChildNodes;

            // rows is the live child list of the first worksheet's table, so rows added by
            // CreateRowEmpty can be reached at once; this first call leaves one blank row after
            // the setpoint rows.
            CreateRowEmpty(xmlDocument, table, 1);

            // Данные о свойствах защиты
            foreach (var protect in _config.ProtectList)
            {
                var pointSettingsDescription = protect.LzgProtect.PointSettingsDescription;
                // Protections without point settings get no block and leave the positions
                // unchanged.
                if (pointSettingsDescription == null)
                    continue;
                
                // Pads the table with empty rows until the block's last row exists and records the
                // padding in _countNewRow; e.g. 12 children and a target of 14 add two rows.
                if (rows.Count < predefinedColumnsCount)
                {
                    _countNewRow += predefinedColumnsCount - rows.Count;
                    CreateRowEmpty(xmlDocument, table, predefinedColumnsCount - rows.Count);
                }

                var td2 = CreateCellMoreAttribute(xmlDocument, protect.Name, new[] { AttributeExcel.Index, AttributeExcel.StyleID},
                    new[] { attributeIndex.ToString(), StyleXML.BoldText});

                // Protection name in column 9 of the block's first row.
                rows[columnIndex].AppendChild(td2);

                // Settings per point; each one becomes its own row in the block.
                var pointsCount = pointSettingsDescription.PointDimension;
                // Number of points configured, read from the setting the description points to and
                // cast to int; it sets how many value columns follow.
                var pointsCountSetting = (int)protect.Settings[pointSettingsDescription.PointsCountSettingIndex].Value;
                var firstSettingIndex = pointSettingsDescription.FirstPointSettingIndex;

                td2 = CreateCellMoreAttribute(xmlDocument, "i", new[] { AttributeExcel.Index, AttributeExcel.StyleID }, 
                    new[] { attributeIndex.ToString(), StyleXML.CenterBoldTextBlackFrame });

                // Second block row: an "i" label in column 9, then point numbers 1..N in columns
                // 10 onward.
                rows[++columnIndex].AppendChild(td2);
                
                for (var i = 1; i < pointsCountSetting + 1; i++)
                {
                    td2 = CreateCell(xmlDocument, i.ToString(), AttributeExcel.StyleID, StyleXML.CenterBoldTextBlackFrame);
                    rows[columnIndex].AppendChild(td2);
                }

                // columnIndex now addresses the first per-setting row.
                columnIndex++;

                foreach (var i in Enumerable.Range(0, pointsCount))
                {
                    var xmlSetting = protect.Settings[pointSettingsDescription.FirstPointSettingIndex + i];
                    // The label is the first point's setting name with its trailing 1 replaced by
                    // i; e.g. "U1" with unit V becomes "Ui, V". A name without a trailing 1 leaves
                    // the group empty and yields just "i".
                    var nameSetting = Regex.Match(xmlSetting.Name, "^(.*)1$").Groups[1].Value + "i";

                    if (!string.IsNullOrEmpty(xmlSetting.UnitName))
                        nameSetting += ", " + xmlSetting.UnitName;
                    
                    td2 = CreateCellMoreAttribute(xmlDocument, nameSetting, new[] { AttributeExcel.Index, AttributeExcel.StyleID }, 
                        new[] { attributeIndex.ToString(), StyleXML.CenterTextBlackFrame });

                    rows[columnIndex + i].AppendChild(td2);
                }

                // Counts the values written for this protection; only the first two carry an
                // explicit column index.
                var iter = 0;

                // Settings are read one after another from firstSettingIndex, point by point, and
                // each value of a point goes to its own row, so points run across columns. E.g.
                // with 2 settings per point and 3 points, f and f+1 go to column 10, f+2 and f+3
                // to column 11, and f+4 and f+5 to column 12.
                foreach (var j in Enumerable.Range(1, pointsCountSetting))
                {
                    // Stops once the settings list is used up, leaving later cells unwritten.
                    if (firstSettingIndex >= protect.Settings.Count)
                        break;

                    for (var i = 0; i < pointsCount; i++)
                    {
                        if (firstSettingIndex >= protect.Settings.Count)
                            break;

                        // Values 0 and 1 open their rows at column 10, right after the labels in
                        // column 9; later values follow the previous cell of the same row.
                        if (iter < 2)
                            td2 = CreateCellMoreAttribute(xmlDocument, protect.Settings[firstSettingIndex++].Value.ToString(CultureInfo.InvariantCulture), 
                                new [] { AttributeExcel.Index, AttributeExcel.StyleID }, 
                                new [] {(attributeIndex + 1).ToString(), StyleXML.CenterTextBlackFrame});
                        else
                            td2 = CreateCellMoreAttribute(xmlDocument, protect.Settings[firstSettingIndex++].Value.ToString(CultureInfo.InvariantCulture),
                                new [] {AttributeExcel.StyleID},
                                new [] {StyleXML.CenterTextBlackFrame});

                        iter++;

                        rows[columnIndex + i].AppendChild(td2);
                    }
                }

                // Moves from the first setting row two rows further to the next block's first row;
                // with two settings per point this leaves one blank row between blocks, e.g. 12 +
                // 3 = 15 after a block starting at 10.
                columnIndex += 3;
                // Keeps the padding target five rows ahead, matching the block stride.
                predefinedColumnsCount += 5;
            }
        }

        #endregion


        #region Методы формирования вкладки матрицы срабатывания

        /// <summary>
        /// Table size grows with the configuration; e.g. 6 outputs and 10 used inputs give 11
        /// columns and 14 rows, and null collections count as zero.
        /// </summary>
        private void LoadTrippingMatrix(XmlDocument xmlDocument, XmlElement worksheets)
        {
            // Добавление таблицы в xml - документ
            var table = CreateTable(xmlDocument,
                DefaultMatrixCountColumn + (_config.OffMatrix?.Count ?? 0),
                DefaultMatrixCountRow + (_config.Matrix?.ImosList?.Count(i => i.UsedByOffMatrix) ?? 0));

            worksheets.AppendChild(table);

            // Four fixed columns come first; together with the one added next they precede the
            // title rows among the table's children.
            CreateMoreColumns(xmlDocument, table, 15, 100, 157, 100);

            // One column definition covers all outputs, 8 width units per character of the longest
            // output name; e.g. 12 characters give 96. With no outputs or only null names the
            // width is 0.
            CreateColumnMoreAttribute(xmlDocument, table, new[] { AttributeExcel.Width, AttributeExcel.Span },
                new[] { ((_config.OffMatrix?.Select(x => x?.Name?.Length).Max() * 8) ?? 0).ToString(), 
                    (_config.OffMatrix?.Count ?? 0).ToString() });

            // Title rows must exist before GenerateDataTrippingMatrix, which appends output
            // headers to them.
            CreateTitleTrippingMatrix(xmlDocument, table);
            GenerateDataTrippingMatrix(xmlDocument, table);
        }

        private void CreateTitleTrippingMatrix(XmlDocument xmlDocument, XmlElement table)
        {
            var tr1 = CreateRow(xmlDocument, AttributeExcel.None, null);

            // First title row: the input caption merges across columns 1–2 and down over rows 1–3,
            // and the output caption spans columns 3–4.
            var tds1 = new[]
                {
                    CreateCellMoreAttribute(xmlDocument, Resources.InputMatrix, 
                    new []{ AttributeExcel.MergeAcross, AttributeExcel.MergeDown, AttributeExcel.StyleID}, 
                    new []{ "1", "2", StyleXML.InvertedCenterTextBlackFrame}),

                    CreateCellMoreAttribute(xmlDocument, Resources.OutputMatrix, 
                    new []{ AttributeExcel.MergeAcross, AttributeExcel.StyleID },  
                    new []{ "1", StyleXML.CenterTextBlackFrame})
                };

            foreach (var td in tds1)
                tr1.AppendChild(td);

            table.AppendChild(tr1);

            // Делаем строку где начинаем описывать каждый выходной реагент
            tr1 = CreateRowMoreAttribute(xmlDocument, new [] { AttributeExcel.Index, AttributeExcel.Height },
                new []{ "2", "120" });

            // Second title row, at row 2 and 120 high: the diagonal corner in column 3 and the
            // output-name caption in column 4; full output names are appended to this row later.
            var tds2 = new[]
                {
                    CreateCellMoreAttribute(xmlDocument, string.Empty, 
                    new []{ AttributeExcel.Index, AttributeExcel.StyleID }, 
                    new []{ "3", StyleXML.Box}),
                    
                    CreateCellMoreAttribute(xmlDocument, Resources.OutputName, 
                    new []{ AttributeExcel.Index, AttributeExcel.StyleID },  
                    new []{ "4", StyleXML.InvertedCenterTextBlackFrame})
                };

            foreach (var td in tds2)
                tr1.AppendChild(td);

            table.AppendChild(tr1);

            // Делаем строку где пишем Название входного реагента и дальше уже ячейки с результатами конкретного реагента на выходе его
            tr1 = CreateRow(xmlDocument, AttributeExcel.None, null);
            // Third title row: the input caption spans columns 3–4 under the corner; the full
            // output names merged down from row 2 cover the columns to its right.
            var td3 = CreateCellMoreAttribute(xmlDocument, Resources.InputName,
                new []{ AttributeExcel.Index, AttributeExcel.MergeAcross, AttributeExcel.StyleID},
                new [] { "3", "1", StyleXML.CenterTextBlackFrame });

            tr1.AppendChild(td3);

            table.AppendChild(tr1);
        }

        private void GenerateDataTrippingMatrix(XmlDocument xmlDocument, XmlElement table)
        {
            // rows[5] and rows[6] are the first two title rows, because the five column
            // definitions appended in LoadTrippingMatrix occupy positions 0–4.
            const int rowValuesStartIndex = 5;
            // Spreadsheet column for the next output; outputs start at column 5, after the four
            // fixed columns.
            var attributeIndex = 5;

            // Workbook child 2 is the second worksheet, since child 0 is the Styles block and
            // child 1 is the protection sheet.
            var rows = xmlDocument.ChildNodes[1].ChildNodes[2].ChildNodes[0].ChildNodes;

            foreach (var offMatrixOutput in _config.OffMatrix)
            {
                // The short name goes in title row 1 and the full name is merged over rows 2–3;
                // e.g. three outputs occupy columns 5, 6 and 7.
                var th1 = CreateCellMoreAttribute(xmlDocument, offMatrixOutput.ShortName, 
                    new[] { AttributeExcel.Index, AttributeExcel.StyleID }, 
                    new[] { attributeIndex.ToString(), StyleXML.InvertedTextBlackFrame });

                var th2 = CreateCellMoreAttribute(xmlDocument, offMatrixOutput.Name, 
                    new[] { AttributeExcel.Index, AttributeExcel.MergeDown, AttributeExcel.StyleID }, 
                    new[] { attributeIndex.ToString(), "1", StyleXML.InvertedCenterTextBlackFrame });

                attributeIndex++;

                rows[rowValuesStartIndex].AppendChild(th1);
                rows[rowValuesStartIndex + 1].AppendChild(th2);
            }

            // One row per input used by the output matrix: a constant I, the 1-based input number,
            // and the name merged over columns 3–4, so values start at column 5 under their
            // outputs.
            foreach (var imos in _config.Matrix.ImosList.Where(i => i.UsedByOffMatrix))
            {
                var tr1 = CreateRow(xmlDocument, AttributeExcel.None, null);
                var tds = new List<XmlElement>
                    {
                        CreateCellMoreAttribute(xmlDocument, "I", new[] { AttributeExcel.StyleID },
                            new[] { StyleXML.CenterTextBlackFrame }),

                        CreateCellMoreAttribute(xmlDocument, (imos.Index + 1).ToString(), new[] { AttributeExcel.StyleID },
                            new[] { StyleXML.CenterTextBlackFrame }),

                        CreateCellMoreAttribute(xmlDocument, imos.Name,
                            new[] {AttributeExcel.MergeAcross, AttributeExcel.StyleID}, new[] {"1", StyleXML.CenterTextBlackFrame})
                    };

                // Iterates the outputs in the same order as the header loop, so each value lands
                // under its own output column.
                foreach (var offMatrixOutput in _config.OffMatrix)
                {
                    var value = _config.OffMatrix.GetValue(imos, offMatrixOutput);

                    // True becomes +, ThirdState becomes ?, and any other value becomes an empty
                    // framed cell.
                    if (value == CZGOffMatrixValue.True)
                        tds.Add(CreateCellMoreAttribute(xmlDocument, "+", new[] {AttributeExcel.StyleID},
                            new[] {StyleXML.CenterTextBlackFrame}));
                    else if (value == CZGOffMatrixValue.ThirdState)
                        tds.Add(CreateCellMoreAttribute(xmlDocument, "?", new[] { AttributeExcel.StyleID },
                            new[] { StyleXML.CenterTextBlackFrame }));
                    else
                        tds.Add(CreateCellMoreAttribute(xmlDocument, string.Empty, new[] { AttributeExcel.StyleID },
                            new[] { StyleXML.CenterTextBlackFrame }));
                }

                foreach (var td in tds)
                    tr1.AppendChild(td);

                table.AppendChild(tr1);
            }
        }

        #endregion


        /// <summary>
        /// Must be called before the report is generated; a null or empty name is rejected with
        /// NullReferenceException.
        /// </summary>
        public void SetFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new NullReferenceException("fileName");

            _fileName = fileName;
        }

        /// <summary>
        /// Stores the configuration for the loaders, builds the declaration, workbook and both
        /// sheets in this order, then saves to _fileName and announces the path in a message box.
        /// </summary>
        protected override void GenerateXmlReport(CzgConfig2 czgConfig)
        {
            if (czgConfig == null)
                throw new ArgumentNullException("czgConfig");

            _config = czgConfig;
            
            var xmlDocument = new XmlDocument();
            xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));
            SetXmlNamespace(xmlDocument.NameTable);

            var workbook = CreateWorkbook(xmlDocument);
            // Styles become the workbook's first child, which the index paths in the loaders count
            // on.
            workbook.InnerXml = WorkbookStyle;
            xmlDocument.AppendChild(workbook);

#region Формирование вкладки Уставки защит

            var worksheetProtectionSettings = CreateWorksheet(xmlDocument, Resources.ReportOnSettingsSheetName_ProtectionSettings);
            // Appended before it is filled, so the loaders can reach its table through the
            // document tree.
            workbook.AppendChild(worksheetProtectionSettings);

            LoadProtectionSetpoints(xmlDocument, worksheetProtectionSettings);

#endregion

#region Формирование вкладки Матрица срабатывания

            var worksheetTrippingMatrix = CreateWorksheet(xmlDocument, Resources.ReportOnSettingsSheetName_TrippingMatrix);
            // Must follow the protection sheet, because GenerateDataTrippingMatrix addresses it as
            // workbook child 2.
            workbook.AppendChild(worksheetTrippingMatrix);

            LoadTrippingMatrix(xmlDocument, worksheetTrippingMatrix);

#endregion

            // If Save throws, the message box is not shown.
            xmlDocument.Save(_fileName);
            MessageBox.Show(String.Format(Resources.FileIs, _fileName), Resources.FileReady, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
