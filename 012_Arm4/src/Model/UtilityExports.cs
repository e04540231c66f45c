/*
 * Exports Telerik grid contents to files chosen through a save dialog. The HTML and Excel methods
 * follow one pattern: show the dialog, open the chosen file, let the grid write itself and report
 * completion, or on any exception show it and delete the file. MultiExportToExcel builds a
 * workbook from one grid and appends a hand-built table of custom Z vectors below it, using the
 * used-range row count as its cursor. It then saves the result as XLSX.
 */
using System.Windows.Forms;
using System;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Melrevio.CZGLib;
using Cfg.Properties;
using System.Collections.Generic;
using Arm4.View;
using Message = Arm4.View.Message;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;

namespace Arm4.Model
{
    class UtilityExports
    {
        /// <summary>
        /// Позволяет экспортировать данные в формат Html
        /// </summary>
        /// <param name="dataGrid"></param>
        /// <param name="exportOptions"> Можно оставить null, существует уже определенные параметры</param>
        public static void ExportGridViewDataToHtml(Telerik.Windows.Controls.GridView.GridViewDataControl dataGrid, GridViewExportOptions exportOptions = null)
        {
            using (var exportSaveFileDialogHtml = new SaveFileDialog
            {
                DefaultExt = Features.HtmlFileExtension,
                Filter = Features.StringHtmlFilter,
                FilterIndex = 1
            })
            {
                exportSaveFileDialogHtml.FileOk += View.Classes.ExtendedPath.OpenSaveDialogFileOk;
                // Cancelling the dialog returns before any file is opened, so nothing is created
                // or deleted.
                if (DialogService.ShowDialog(exportSaveFileDialogHtml) != DialogResult.OK) return;
                try
                {
                    using (var stream = exportSaveFileDialogHtml.OpenFile())
                    {
                        // Without options, only column headers are turned on; options from the
                        // caller replace this default entirely.
                        dataGrid.Export(stream, exportOptions ?? new GridViewExportOptions { ShowColumnHeaders = true});
                    }
                    Message.Info(Resources.ExportOperationCompleted);
                }
                catch (Exception ex)
                {
                    Message.Error(ex);
                    // Removes the partly written file, so a failed export leaves nothing under the
                    // chosen name.
                    Utility.DeleteFile(exportSaveFileDialogHtml.FileName);
                }
            }
        }
        /// <summary>
        /// Позволяет экспортировать данные в формат Excel
        /// </summary>
        /// <param name="dataGrid"></param>
        /// <param name="exportOptions"> Можно оставить null, существует уже определенные параметры</param>
        public static void ExportGridViewDataToExcel(Telerik.Windows.Controls.GridView.GridViewDataControl dataGrid, GridViewDocumentExportOptions exportOptions = null)
        {
            // Refuses the export unless ExcelReportGenerator reports an Excel application, even
            // though the grid writes the file itself.
            if (!Melrevio.CzgServices.Reports_v6.ExcelReportGenerator.HasExcelApplication)
            {
                Message.Error(Resources.ErrorNotFoundExcel);
                return;
            }
            using (var exportSaveFileDialogXlsx = new SaveFileDialog
            {
                DefaultExt = Features.XlsxFileExtension,
                Filter = Features.StringXlsxFilter,
                FilterIndex = 1
            })
            {
                exportSaveFileDialogXlsx.FileOk += View.Classes.ExtendedPath.OpenSaveDialogFileOk;
                if (DialogService.ShowDialog(exportSaveFileDialogXlsx) != DialogResult.OK) return;
                try
                {
                    using (var stream = exportSaveFileDialogXlsx.OpenFile())
                    {
                        dataGrid.ExportToXlsx(stream, exportOptions ?? new GridViewDocumentExportOptions { ShowColumnHeaders = true });
                    }
                    Message.Info(Resources.ExportOperationCompleted);
                }
                catch (Exception ex)
                {
                    Message.Error(ex);
                    Utility.DeleteFile(exportSaveFileDialogXlsx.FileName);
                }
            }
        }

        /// <summary>
        /// Позволяет экспортировать данные в формат Excel
        /// </summary>
        /// <param name="dataGrid1">Таблица аналоговых входов Протекций</param>
        /// <param name="dataGrid2">Таблица на первой странице "Кастомизированный вектор Z" (Выбранные вручную вектора)</param>
        /// <param name="exportOptions"> Можно оставить null, существует уже определенные параметры</param>
        public static void MultiExportToExcel(Telerik.Windows.Controls.GridView.GridViewDataControl dataGrid1, List<UserZItemInfo> dataGrid2, GridViewDocumentExportOptions exportOptions = null)
        {
            if (!Melrevio.CzgServices.Reports_v6.ExcelReportGenerator.HasExcelApplication)
            {
                Message.Error(Resources.ErrorNotFoundExcel);
                return;
            }
            // A missing input stops the export with an error before any dialog is shown. An empty
            // list is allowed and produces a no-data row.
            if (dataGrid1 == null || dataGrid2 == null)
            {
                Message.Error(Resources.AnalogInputs_ExportError);
                return;
            }
            // The dialog is created outside a using block so the finally below disposes it on
            // every path, including the early return on cancel.
            var exportSaveFileDialogXlsx = new SaveFileDialog
            {
                DefaultExt =  Features.XlsxFileExtension,
                Filter = Features.StringXlsxFilter,
                FilterIndex = 1
            };
            try
            {
                exportSaveFileDialogXlsx.FileOk += View.Classes.ExtendedPath.OpenSaveDialogFileOk;
                if (DialogService.ShowDialog(exportSaveFileDialogXlsx) != DialogResult.OK) return;
                // exportOptions is passed as given, so unlike the other exports no header default
                // is substituted here.
                var workbook = dataGrid1.ExportToWorkbook(exportOptions);
                var worksheet = workbook.ActiveWorksheet;

                // The used row count serves as the next free row index. If the grid occupies 5
                // rows, the title goes to row 6, leaving row 5 blank as a separator.
                GetLastUsedRow(worksheet, out int lastUsedRow);
                worksheet.Cells[lastUsedRow+1, 0].SetValue(Resources.CustomVectorZ);
                // The count is taken again after each write so the header lands right under the
                // title and each item right under the previous one. For example, a title at row 6
                // puts the header at row 7 and the first item at row 8.
                GetLastUsedRow(worksheet, out lastUsedRow);
                worksheet.Cells[lastUsedRow, 0].SetValue("№");
                worksheet.Cells[lastUsedRow, 1].SetValue("U");
                worksheet.Cells[lastUsedRow, 2].SetValue("I");
                worksheet.Cells[lastUsedRow, 3].SetValue("Z");
                worksheet.Cells[lastUsedRow, 4].SetValue(Resources.Angle);
                worksheet.Cells[lastUsedRow, 5].SetValue(Resources.PMWat);
                worksheet.Cells[lastUsedRow, 6].SetValue(Resources.QMWr);
                GetLastUsedRow(worksheet, out lastUsedRow);
                if (dataGrid2.Count > 0)
                {
                    foreach (var item in dataGrid2)
                    {
                        worksheet.Cells[lastUsedRow, 0].SetValue(item.IndexZ);
                        worksheet.Cells[lastUsedRow, 1].SetValue(item.VoltageNameZ);
                        worksheet.Cells[lastUsedRow, 2].SetValue(item.CurrentNameZ);
                        // Finite values are formatted using the item's BitIndex. Positive infinity
                        // is written as the text ∞ and negative infinity as -∞.
                        if (Math.Abs(item.ValueZ) < float.MaxValue)
                        {
                            worksheet.Cells[lastUsedRow, 3].SetValueAsText(item.ValueZ.ToString(item.BitIndex));
                        }
                        else
                        {
                            if (item.ValueZ >= float.MinValue)
                                worksheet.Cells[lastUsedRow, 3].SetValueAsText(@"∞");
                            else
                                worksheet.Cells[lastUsedRow, 3].SetValueAsText(@"-∞");
                        }
                        // The angle is written as a string with a leading space, one decimal and a
                        // degree sign.
                        worksheet.Cells[lastUsedRow, 4].SetValue($@" {item.AngleZ:F1}°");
                        worksheet.Cells[lastUsedRow, 5].SetValueAsText(item.P.ToString(item.BitIndex));
                        worksheet.Cells[lastUsedRow, 6].SetValueAsText(item.Q.ToString(item.BitIndex));
                        GetLastUsedRow(worksheet, out lastUsedRow);
                    }
                }
                else
                {
                    worksheet.Cells[lastUsedRow, 0].SetValue(Resources.Export_NoData);
                }
                // Centres every row from the top of the sheet down to the cursor row, covering
                // both the grid export and the appended table.
                worksheet.Rows[0, lastUsedRow].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                // This inner catch guards only the write to disk. Failures while building the
                // workbook propagate to the caller after the finally disposes the dialog.
                try
                {
                    using (var stream = exportSaveFileDialogXlsx.OpenFile())
                    {
                        new XlsxFormatProvider().Export(workbook, stream);
                    }
                }
                catch (Exception ex)
                {
                    Message.Error(ex);
                    Utility.DeleteFile(exportSaveFileDialogXlsx.FileName);
                    return;
                }
            }                 
            finally
            {
                exportSaveFileDialogXlsx?.Dispose();
            }
        }
        /// <summary>
        /// Reads RowCount of the sheet's used cell range, which callers treat as the index of the
        /// row after the last used one.
        /// </summary>
        private static void GetLastUsedRow(Worksheet worksheet, out int lastUsedRow)
        {
            lastUsedRow = worksheet.UsedCellRange.RowCount;
        }
    }
}
