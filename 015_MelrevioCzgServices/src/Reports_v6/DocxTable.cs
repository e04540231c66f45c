/*
 * Extension and helper methods that edit Word tables and page settings, partly through the DocX
 * object model and partly by editing the underlying WordprocessingML XML in the main namespace
 * held by the w field. Several XML helpers expect the table, row and cell property elements
 * (tblGrid, tblPr, tcPr) to exist already, and they create only the elements they set.
 * WriteDataToTable splits a wide data grid into several document tables that repeat the frozen
 * leading columns. SetDocumentMargins converts points into the twentieths of a point that the
 * section's margin attributes store. Apart from that namespace, no state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Novacode;
using System.Drawing;
using System.Xml.Linq;

namespace Melrevio.CzgServices.Reports_v6
{
    public static class DocxTable
    {
        /// <summary>
        /// Main WordprocessingML namespace; every element and attribute name below is built in it,
        /// so w:tblPr, w:tc and w:val all resolve against this URI.
        /// </summary>
        static XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        public static string GetCaption(this Novacode.Table table)
        {
            XElement tblPr = table.Xml.Element(XName.Get("tblPr", w.NamespaceName));
            if (tblPr != null)
            {
                XElement tblCaption = tblPr.Element(XName.Get("tblCaption", w.NamespaceName));

                if (tblCaption != null)
                {
                    XAttribute tblCaptionVal = tblCaption.Attribute(XName.Get("val", w.NamespaceName));
                    return tblCaptionVal.Value;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gives every cell of every row a single black line, size two and zero spacing, on all
        /// four sides; each SetBorder call sets one side, so together the four calls frame the
        /// cell.
        /// </summary>
        public static void SetLineBorder(this Table table)
        {
            Border lineBorder = new Border(BorderStyle.Tcbs_single, BorderSize.two, 0, Color.Black);
            
            foreach (var row in table.Rows)
            {
                foreach (var cell in row.Cells)
                {
                    cell.SetBorder(TableCellBorderType.Top, lineBorder);
                    cell.SetBorder(TableCellBorderType.Left, lineBorder);
                    cell.SetBorder(TableCellBorderType.Right, lineBorder);
                    cell.SetBorder(TableCellBorderType.Bottom, lineBorder);
                }
            }
        }

        /// <summary>
        /// Sets the DocX-level Width of the cell at columnIndex in each row; every row must have at
        /// least columnIndex + 1 cells or the list indexer throws. It leaves w:tblGrid and w:tblW
        /// as they are, unlike SetTableColumnWidth.
        /// </summary>
        public static void SetColumnWidth(this Table table, int columnIndex, double width)
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {
                table.Rows[i].Cells[columnIndex].Width = width;
            }
        }

        /// <summary>
        /// Inserts a row built from the given one and copies the source row's Height onto the
        /// inserted row explicitly.
        /// </summary>
        public static Row AddRow(this Table table, Row row)
        {
            Row cloneRow = table.InsertRow(row);
            cloneRow.Height = row.Height;
            return row;
        }

        /// <summary>
        /// Inserts count rows built from the template row, one InsertRow call each, and returns
        /// them in insertion order; a count of zero or less inserts nothing and returns an empty
        /// list.
        /// </summary>
        public static List<Row> InsertCloneRow(this Table table, Row row, int count)
        {
            List<Row> lst = new List<Row>();
            for (int i = 0; i < count; i++)
            {
                Row cloneRow = table.InsertRow(row);
                lst.Add(cloneRow);
            }

            return lst;
        }

        /// <summary>
        /// The enum member's name becomes the paragraph style name, so the document must define a
        /// style with exactly that identifier; Enum.GetName yields null for a value that is not a
        /// defined member.
        /// </summary>
        public static void SetFontStyle(this Paragraph paragraph, SettingBlankFontStyle style)
        {
            paragraph.StyleName = Enum.GetName(typeof(SettingBlankFontStyle), style);
        }

        /// <summary>
        /// Merges cells vertically in one column through w:vMerge: the start row's cell gets vMerge
        /// with val=restart, and each following row up to endRow gets a bare vMerge, which
        /// continues the merge. Example: startRow 1 and endRow 3 mark row 1 as restart and rows 2
        /// and 3 as continuation. endRow must be greater than startRow and less than the row count,
        /// else IndexOutOfRangeException.
        /// </summary>
        public static void MergeCellsInColumn(this Table table, int columnIndex, int startRow, int endRow)
        {
            List<Row> rows = table.Rows;
            if (columnIndex < 0 || columnIndex >= table.ColumnCount) throw new IndexOutOfRangeException();
            if (startRow < 0 || endRow <= startRow || endRow >= rows.Count) throw new IndexOutOfRangeException();

            // Index i counts rows, so this selects rows startRow+1 through endRow inclusive; a
            // vMerge that already exists in those cells is kept unchanged.
            foreach (var row in rows.Where((z, i) => i > startRow && i <= endRow))
            {
                var cell = row.Cells[columnIndex];
                var tcPr = cell.Xml.Element(XName.Get("tcPr", w.NamespaceName));
                if (tcPr == null)
                {
                    // SetElementValue with an empty string creates an empty w:tcPr, which is then
                    // read back so vMerge can be added under it.
                    cell.Xml.SetElementValue(XName.Get("tcPr", w.NamespaceName), string.Empty);
                    tcPr = cell.Xml.Element(XName.Get("tcPr", w.NamespaceName));
                }
                var vMerge = tcPr.Element(XName.Get("vMerge", w.NamespaceName));
                if (vMerge == null)
                {
                    tcPr.SetElementValue(XName.Get("vMerge", w.NamespaceName), string.Empty);
                }
            }

            XElement lastTcPr2 = null;
            // When the start row has fewer than columnIndex + 1 cells, the properties of its last
            // cell are read instead of indexing past the end.
            if(columnIndex >= rows[startRow].Cells.Count)
                lastTcPr2 = rows[startRow].Cells[rows[startRow].Cells.Count - 1].Xml.Element(XName.Get("tcPr", w.NamespaceName));
            else
                lastTcPr2 = rows[startRow].Cells[columnIndex].Xml.Element(XName.Get("tcPr", w.NamespaceName));
            if (lastTcPr2 == null)
            {
                rows[startRow].Cells[columnIndex].Xml.SetElementValue(XName.Get("tcPr", w.NamespaceName), string.Empty);
                lastTcPr2 = rows[startRow].Cells[columnIndex].Xml.Element(XName.Get("tcPr", w.NamespaceName));
            }
            var vMerge2 = lastTcPr2.Element(XName.Get("vMerge", w.NamespaceName));
            if (vMerge2 == null)
            {
                lastTcPr2.SetElementValue(XName.Get("vMerge", w.NamespaceName), string.Empty);
                vMerge2 = lastTcPr2.Element(XName.Get("vMerge", w.NamespaceName));
            }
            // A vMerge without val means continue, so this attribute is what marks the top cell of
            // the merged block.
            vMerge2.SetAttributeValue(XName.Get("val", w.NamespaceName), "restart");

        }

        /// <summary>
        /// Устанавливает ширину столбца (w:gridCol; для всех строк, ячеек) и общую ширину таблицы (w:tblW)
        /// </summary>
        /// <param name="t"></param>
        /// <param name="column">Индекс столбца (индексация начинается с 0</param>
        /// <param name="width">Ширина столбца</param>
        public static void SetTableColumnWidth(this Table t, int column, int width)
        {
            XElement xml = t.Xml;

            // ElementAt throws when column is past the last w:gridCol; w:tblGrid, w:tblPr/w:tblW
            // and each row's w:tcPr/w:tcW must already exist, because none of them is created
            // here.
            XElement tblGridCol = xml.Element(XName.Get("tblGrid", w.NamespaceName)).Elements(XName.Get("gridCol", w.NamespaceName)).ElementAt(column);
            tblGridCol.SetAttributeValue(XName.Get("w", w.NamespaceName), width);
            // The table width is recomputed as the sum of all grid column widths after the change,
            // so every w:gridCol needs an integer w attribute. Example: widths 2000, 3000 and 1500
            // with column 1 set to 2500 give w:tblW = 6000.
            int a = 0;
            foreach (var e in xml.Element(XName.Get("tblGrid", w.NamespaceName)).Elements(XName.Get("gridCol", w.NamespaceName)))
                a += int.Parse(e.Attribute(XName.Get("w", w.NamespaceName)).Value);
            xml.Element(XName.Get("tblPr", w.NamespaceName)).Element(XName.Get("tblW", w.NamespaceName)).SetAttributeValue(XName.Get("w", w.NamespaceName), a);

            // The position counts w:tc elements, not grid columns, and a row with fewer cells than
            // column + 1 throws.
            foreach (var r in xml.Elements(XName.Get("tr", w.NamespaceName)))
            {
                XElement c = r.Elements(XName.Get("tc", w.NamespaceName)).ElementAt(column);
                XElement n = c.Element(XName.Get("tcPr", w.NamespaceName));
                XElement n2 = n.Element(XName.Get("tcW", w.NamespaceName));
                n2.SetAttributeValue(XName.Get("w", w.NamespaceName), width);
            }
        }

        /// <summary>
        /// Sets, replaces or removes w:textDirection in the cell's w:tcPr, which must already
        /// exist; row and column count w:tr and w:tc elements directly.
        /// </summary>
        public static void SetTableCellTextDirection(this Table t, int row, int column, TableTextDirection direction)
        {
            XElement xml = t.Xml;

            XElement r = xml.Elements(XName.Get("tr", w.NamespaceName)).ElementAt(row);
            XElement c = r.Elements(XName.Get("tc", w.NamespaceName)).ElementAt(column);
            XElement n = c.Element(XName.Get("tcPr", w.NamespaceName));
            XElement n2 = n.Element(XName.Get("textDirection", w.NamespaceName));

            // если нет нужного XML-узла, то добавляем его
            if (n2 == null && direction != TableTextDirection.none)
            {
                n2 = new XElement(XName.Get("textDirection", w.NamespaceName));
                n.Add(n2);
            }

            switch (direction)
            {
                // none deletes the element so the cell falls back to the default direction; for
                // btLr and tbRl the enum member name is written as w:val, so those names must
                // match the WordprocessingML values exactly.
                case TableTextDirection.none:
                    if (n2 != null) n2.Remove();
                    break;
                case TableTextDirection.btLr:
                case TableTextDirection.tbRl:
                    if(n2 != null) n2.SetAttributeValue(XName.Get("val", w.NamespaceName), direction.ToString());
                    break;
            }
        }

        /// <summary>
        /// Разбивает таблицу данных на несколько таблиц, накладывает ограничения по числу столбцов. 
        /// </summary>
        /// <param name="document"></param>
        /// <param name="tabledata">Данные для таблицы. 
        /// Список - строки. 
        /// Элементы - массивы строк, описывающих строку.
        /// Все списки в основном списке должны иметь одинаковое количество элементов.</param>
        /// <param name="freezeColumnsCount">Число столбцов, которые не дублируются на разных таблицах</param>
        /// <param name="columnsInTable">Число столбцов в одной таблице</param>
        /// <returns>Список с таблицами, каждая из которых создана на странице документа</returns>
        public static List<Table> WriteDataToTable(DocX document, List<IList<string>> tabledata, int freezeColumnsCount = 0, int columnsInTable = 63)
        {
            // columnsInTable is limited to 1..63 and freezeColumnsCount to 0..columnsInTable-1, so
            // every table keeps at least one non-frozen column and the division below never
            // divides by zero.
            if (columnsInTable <= 0 || columnsInTable > 63) throw new ArgumentException("columnsInTable");
            if (freezeColumnsCount >= columnsInTable || freezeColumnsCount < 0) throw new ArgumentException("freezeColumnsCount");

            // получение размерности сетки
            int columnsInDataTable = tabledata[0].Count;
            // The first row sets the column count for the whole grid, so tabledata must hold at
            // least one row; shorter rows are padded with empty cell text below.
            int rowsInTable = tabledata.Count;

            // рассчет количества копий таблиц, которые понадобятся
            int columnsInCopiedTable = columnsInTable - freezeColumnsCount;
            // Every table repeats the frozen columns and adds up to columnsInCopiedTable new ones.
            // Example: 10 data columns, 2 frozen and 5 per table give 3 new columns per table and
            // Ceiling(8 / 3) = 3 tables. When the data has no more columns than the frozen count,
            // the result is zero or negative and no table is made.
            double copiedTablesCount = Math.Ceiling((double)(columnsInDataTable - freezeColumnsCount) / columnsInCopiedTable);

            // в цикле: создаются и заполняются данными копии оригинальной таблицы
            List<Table> lstTable = new List<Table>();
            for (int i = 0; i < copiedTablesCount; i++)
            {
                // shift (какая из частей длинной таблицы)
                int shift = columnsInCopiedTable * i;

                // подсчет числа столбцов в текущей таблице
                int columnsCount = Math.Min(columnsInTable, columnsInDataTable - shift);

                // Only the last table can get fewer than columnsInTable columns; with the example
                // above the counts are 5, 5 and 4.
                Table table = document.AddTable(rowsInTable, columnsCount);

                table.Alignment = Alignment.left;
                // Content-based auto-fit with left alignment; each cell's text is set in Courier
                // New below, a fixed-width font.
                table.AutoFit = AutoFit.Contents;

                // в цикле заполняются ячейки таблицы
                for (int row = 0; row < rowsInTable; row++)
                {
                    // заполнение первых ячеек, значениями из столбца-якоря
                    for (int freezeColumnsIndex = 0; freezeColumnsIndex < freezeColumnsCount; freezeColumnsIndex++)
                        table.Rows[row].Cells[freezeColumnsIndex].Paragraphs.First()
                            .Append(tabledata[row].Count > freezeColumnsIndex ? tabledata[row][freezeColumnsIndex] : "")
                            .Font(new FontFamily("Courier New"));

                    // заполнение остальных ячеек, значениями из выборки
                    for (int columnIndex = freezeColumnsCount; columnIndex < columnsCount; columnIndex++)
                    {
                        // With shifts 0, 3 and 6 in the example, cells 2 onward read data columns
                        // 2-4, 5-7 and 8-9, while the frozen cells always read data columns 0 to
                        // freezeColumnsCount-1.
                        int dataColumn = columnIndex + shift;
                        table.Rows[row].Cells[columnIndex].Paragraphs.First()
                            .Append(tabledata[row].Count > dataColumn ? tabledata[row][dataColumn] : "")
                            .Font(new FontFamily("Courier New"));
                    }
                }
                lstTable.Add(table);
            }
            return lstTable;
        }

        /// <summary>
        /// Устанавливает отступы для страниц, на которые добавляется содержимое документа
        /// </summary>
        /// <param name="document"></param>
        /// <param name="marginLeft">Отступ, пт</param>
        /// <param name="marginTop">Отступ, пт</param>
        /// <param name="marginRight">Отступ, пт</param>
        /// <param name="marginBottom">Отступ, пт</param>
        public static void SetDocumentMargins(DocX document, int marginLeft, int marginTop, int marginRight, int marginBottom)
        {
            // текущие значения зададутся секцией, которая расположена в корневом элементе
            XElement sectPr = document.Xml.Element(XName.Get("sectPr", w.NamespaceName));

            // нет секции - нет доступа к настройкам
            if (sectPr != null)
            {
                // выбор элемента, который задействован для хранения текущих значений отступов
                XElement pgMar = sectPr.Element(XName.Get("pgMar", w.NamespaceName));

                // Without w:sectPr or w:pgMar nothing changes, because neither element is created
                // here.
                if (pgMar != null)
                {
                    // выбор атрибутов отвечающих за хранение данных в разных представлениях
                    XAttribute left = pgMar.Attribute(XName.Get("left", w.NamespaceName));
                    // Margins are stored in twentieths of a point, so 36 pt becomes 720; an
                    // attribute missing from w:pgMar stays missing and is not added.
                    if (left != null) left.SetValue(marginLeft * 20);

                    XAttribute top = pgMar.Attribute(XName.Get("top", w.NamespaceName));
                    if (top != null) top.SetValue(marginTop * 20);

                    XAttribute right = pgMar.Attribute(XName.Get("right", w.NamespaceName));
                    if (right != null) right.SetValue(marginRight * 20);

                    XAttribute bottom = pgMar.Attribute(XName.Get("bottom", w.NamespaceName));
                    if (bottom != null) bottom.SetValue(marginBottom * 20);
                }
            }
        }
    }
}
