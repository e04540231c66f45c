/*
 * Base for code that fills one worksheet of a report workbook from a typed sheet model, plus
 * helpers for copying template ranges, writing OPC tag formulas and formatting Modbus values. The
 * workbook overload finds the worksheet by the model's SheetName and calls the subclass's
 * worksheet overload. Any failure is wrapped in an InvalidOperationException that names the sheet.
 */
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Reports;
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Globalization;
using System.Linq;

namespace Melrevio.CzgServices.Reports_v6
{
    public abstract class ExcelReportSheetGenerator<TSheetModel> where TSheetModel : ExcelReportSheetModel
    {
        public abstract void Perform(Excel.Worksheet worksheet, TSheetModel sheetModel);

        public void Perform(Excel.Workbook workbook, TSheetModel sheetModel)
        {
            try
            {
                Perform((Excel.Worksheet)workbook.Worksheets[sheetModel.SheetName], sheetModel);
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, and the message combines
                // the sheet name with its message.
                throw new InvalidOperationException(string.Format(Resources.ExcelReportSheetGeneratorErrorMsg, sheetModel.SheetName, ex.Message), ex);
            }
        }

        /// <summary>
        /// Шаблон применяется к области, левая верхняя ячейка которой задана regionLeftTop.
        /// Диапазон в области имеет ширину шаблона и высоту regionHeight, растягиваясь вниз.
        /// </summary>
        protected void ApplyTemplateToRegion(Excel.Worksheet worksheet, Excel.Range templateRange, Excel.Range regionLeftTop, int regionHeight)
        {
            Excel.Range range = ExcelHelper.GetRange(worksheet, regionLeftTop.Column, regionLeftTop.Row, templateRange.Columns.Count, regionHeight);
            templateRange.Copy(range);
        }

        /// <summary>
        /// Шаблон применяется к области сразу под диапазоном, который занимает сам шаблон
        /// </summary>
        protected void ApplyTemplateToRegion(Excel.Worksheet worksheet, Excel.Range templateRange, int regionHeight)
        {
            // Filling starts on the first row below the template: a template at row 5 spanning 2
            // rows fills from row 7 down for regionHeight rows.
            Excel.Range range = ExcelHelper.GetRange(worksheet, templateRange.Column, templateRange.Row + templateRange.Rows.Count, templateRange.Columns.Count, regionHeight);
            templateRange.Copy(range);
        }

        protected void GenerateOpcDataTable(Excel.Worksheet worksheet, Excel.Range tableBodyTemplate, int tableRowCount, string registratorGroupName)
        {
            ApplyTemplateToRegion(worksheet, tableBodyTemplate, tableRowCount);

            // The function names are localized, which is why the cells are set through
            // FormulaLocal. Placeholder {3:D3} pads the row number, so i = 0 ends in .B001.
            string formula = @"=""Sh""&ТЕКСТ(Shkaf_ModelNumber;""0000"")&""_""&ТЕКСТ(Shkaf_ClientName;""00"")&ЕСЛИ( ИЛИ(Shkaf_ModelNumber = 1110; Shkaf_ModelNumber = 1113);""_""&ТЕКСТ(Shkaf_ClientNum;""00"")&""{0}"";""{2}""&""_""&ТЕКСТ(Shkaf_ClientNum+{1};""00"") )&""." + registratorGroupName + @".B{3:D3}""";
            foreach (int i in Enumerable.Range(0, tableRowCount))
            {
                // Each row gets two formulas: the left column uses "a", offset 0 and "A", and the
                // column to its right uses "b", offset 1 and "B".
                ExcelHelper.GetCell(worksheet, tableBodyTemplate.Column, tableBodyTemplate.Row + tableBodyTemplate.Rows.Count + i).FormulaLocal = string.Format(CultureInfo.CurrentCulture, formula, "a", 0, "A", i + 1);
                ExcelHelper.GetCell(worksheet, tableBodyTemplate.Column + 1, tableBodyTemplate.Row + tableBodyTemplate.Rows.Count + i).FormulaLocal = string.Format(CultureInfo.CurrentCulture, formula, "b", 1, "B", i + 1);
            }
        }

        protected int GetPLCAddress(int ModBusAddres)
        {
            // 9999 maps to 50000, while 10000 maps to 410001.
            return ModBusAddres <= 9999 ? ModBusAddres + 40001 : ModBusAddres + 400001;
        }

        protected string GetModBusAddress(int modBusAddress)
        {
            return GetModBusAddressWithExactitude(modBusAddress, 4);
        }

        protected string GetModBusAddressWithExactitude(int modBusAddress, int exactitude)
        {
            // Writes the value in hex with at least exactitude digits, wrapped as a text formula,
            // so 255 with 4 becomes ="00FF" and Excel keeps the leading zeros.
            return string.Format(CultureInfo.InvariantCulture, "=\"{0:X" + exactitude + "}\"", modBusAddress);
        }

        protected string GetBoolean(bool flag)
        {
            return flag ? "1" : "0";
        }
    }
}
