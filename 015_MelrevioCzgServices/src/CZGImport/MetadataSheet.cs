/*
 * Reads a metadata worksheet row by row, starting at row 2, until the first row whose sheet-name
 * cell is blank after trimming. For each row it converts the cell range text from R1C1 to A1
 * notation and stores the (range, data name) pair under its sheet name in a MetadataTable. Callers
 * then ask the table for a sheet's range by data name. One lookup returns null when there is no
 * match; the other throws a localized exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Reports;
using Microsoft.Office.Interop.Excel;

using _Worksheet = Microsoft.Office.Interop.Excel._Worksheet;
using _Workbook = Microsoft.Office.Interop.Excel._Workbook;

namespace Melrevio.CzgServices.CZGImport
{
    internal class MetadataSheet
    {
        public MetadataTable Metadata { get; private set; }

        /// <summary>
        /// Reading begins at this row, so anything above it is never parsed.
        /// </summary>
        public const int DataStartRowIndex = 2;
        public const int SheetNameColIndex = 1;
        public const int CellRangeColIndex = 2;
        public const int DataNameColIndex = 3;

        public MetadataSheet(Worksheet metadataSheet)
        {
            Metadata = new MetadataTable();

            if (metadataSheet == null)
                throw new ArgumentNullException("metadataSheet");

            int rowIndex = DataStartRowIndex;
            // Parsing stops at the first row with a blank sheet name, so rows after a gap are
            // never read.
            while (true)
            {
                var sheet = metadataSheet.GetCell(SheetNameColIndex, rowIndex).Text.ToString().Trim();
                if (String.IsNullOrEmpty(sheet))
                    break;
                var range = metadataSheet.GetCell(CellRangeColIndex, rowIndex).Text.ToString().Trim();
                // For example, "R2C3" becomes "$C$2". Single quotes are then stripped, which also
                // removes the quotes Excel puts around sheet names that contain spaces.
                range = metadataSheet.Application.ConvertFormula(range, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1).ToString().Replace("'", string.Empty);
                var data = metadataSheet.GetCell(DataNameColIndex, rowIndex).Text.ToString().Trim();

                // Duplicate rows are all kept, in sheet order.
                Metadata.AddRecord(sheet, range, data);
                rowIndex++;
            }
        }

        public static MetadataTable GetMetadata(Worksheet metadataSheet)
        {
            return new MetadataSheet(metadataSheet).Metadata;
        }

        public static MetadataTable GetMetadata(Workbook workbook, string sheetName)
        {
            return GetMetadata(workbook.GetSheet(sheetName));
        }
    }

    internal class MetadataTable
    {
        /// <summary>
        /// Maps each sheet name to its records in row order. Keys are compared case-sensitively
        /// with the default string comparer.
        /// </summary>
        private readonly Dictionary<string, List<MetadataRecord>> m_Table = new Dictionary<string, List<MetadataRecord>>();

        public void AddRecord(string sheet, string range, string data)
        {
            if (!m_Table.ContainsKey(sheet))
                m_Table.Add(sheet, new List<MetadataRecord>());
            m_Table[sheet].Add(new MetadataRecord(range, data));
        }

        /// <summary>
        /// An unknown sheet gives an empty sequence instead of an error. A known sheet returns the
        /// stored list itself.
        /// </summary>
        public IEnumerable<MetadataRecord> GetRecordsBySheet(string sheet)
        {
            if (!m_Table.ContainsKey(sheet))
                return Enumerable.Empty<MetadataRecord>();

            return m_Table[sheet];
        }

        /// <summary>
        /// Use this when the range is required. A missing entry raises a plain Exception whose
        /// message names both the range and the sheet.
        /// </summary>
        public string GetSheetRange(string sheetName, string rangeName)
        {
            var value = GetSheetRangeOptional(sheetName, rangeName);
            if (value == null)
            {
                throw new Exception(string.Format(CultureInfo.CurrentCulture, Resources.ServiceList_InformationNotFound, rangeName, sheetName));
            }
            return value;
        }

        public string GetSheetRangeOptional(string sheet, string data)
        {
            // The first match wins, so if a data name repeats on a sheet, the topmost row's range
            // is used. Returns null when nothing matches.
            return GetRecordsBySheet(sheet).Where(item => string.Compare(item.Data, data,  StringComparison.Ordinal) == 0).Select(item => item.Range).FirstOrDefault();
        }
    }

    internal struct MetadataRecord
    {
        public readonly string Range;
        public readonly string Data;

        public MetadataRecord(string range, string data)
        {
            Range = range;
            Data = data;
        }
    }
}
