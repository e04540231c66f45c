using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports_v6
{
    /// <summary>
    /// Общая часть XML-отчетов (SpreadsheetML), которые выводят те же данные, что и их Excel-аналоги:
    /// каждый лист - таблица строк, файл задается через SetFileName до запуска генерации.
    /// </summary>
    public abstract class XmlSheetsReportGenerator : XmlReportGenerator
    {
        private const string WorkbookStyle =
            @"<Styles>" +
            @"  <Style ss:ID=""Default"" ss:Name=""Normal""><Alignment ss:Vertical=""Bottom""/><Font ss:FontName=""Arial"" x:CharSet=""204""/></Style>" +
            @"  <Style ss:ID=""s63""><Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Bold=""1""/><Interior ss:Color=""#C0C0C0"" ss:Pattern=""Solid""/></Style>" +
            @"</Styles>";

        private string _fileName;

        public void SetFileName(string fileName)
        {
            // As in the 104 XML report, an empty name is rejected before any generation starts.
            if (string.IsNullOrEmpty(fileName)) throw new NullReferenceException("fileName");
            _fileName = fileName;
        }

        /// <summary>
        /// Листы отчета: имя листа и строки (первый элемент строки со знаком "#" в начале - заголовок).
        /// </summary>
        protected abstract IEnumerable<KeyValuePair<string, List<string[]>>> GetSheets(CzgConfig2 czgConfig);

        protected override void GenerateXmlReport(CzgConfig2 czgConfig)
        {
            if (czgConfig == null) throw new ArgumentNullException("czgConfig");

            var xmlDocument = new XmlDocument();
            xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));
            SetXmlNamespace(xmlDocument.NameTable);
            XmlElement workbook = CreateWorkbook(xmlDocument);
            workbook.InnerXml = WorkbookStyle;
            xmlDocument.AppendChild(workbook);

            foreach (var sheet in GetSheets(czgConfig))
            {
                XmlElement worksheet = CreateWorksheet(xmlDocument, sheet.Key);
                workbook.AppendChild(worksheet);
                int columnCount = Math.Max(1, sheet.Value.Select(r => r.Length).DefaultIfEmpty(1).Max());
                XmlElement table = CreateTable(xmlDocument, columnCount, Math.Max(1, sheet.Value.Count));
                worksheet.AppendChild(table);
                foreach (var values in sheet.Value)
                {
                    XmlElement row = CreateRow(xmlDocument);
                    foreach (var value in values)
                    {
                        // A leading "#" marks a heading cell, written bold on grey.
                        bool title = value != null && value.StartsWith("#", StringComparison.Ordinal);
                        row.AppendChild(title
                            ? CreateCell(xmlDocument, value.Substring(1), AttributeExcel.StyleID, "s63")
                            : CreateCell(xmlDocument, value));
                    }
                    table.AppendChild(row);
                }
            }

            using (var stringWriter = new StringWriter())
            {
                xmlDocument.Save(stringWriter);
                File.WriteAllText(_fileName, stringWriter.ToString());
            }

            MessageBox.Show(string.Format(Resources.FileIs, _fileName), Resources.FileReady, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
