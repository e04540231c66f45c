using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Syrotec.AltFXtension;

namespace Melrevio.CzgServices.DocxGenerator
{
    /// <summary>
    /// Класс-помощник для записи элементов Docx-файла.
    /// </summary>
    internal static class DocxXmlHelpers
    {
        #region Константы
        /// <summary>
        /// Ширина документа по умолчанию.
        /// </summary>
        private const int DefaultLandscapeWidth = 16840;

        /// <summary>
        /// Высота документа по умолчанию.
        /// </summary>
        private const int DefaultLandscapeHeight = 11900;

        /// <summary>
        /// Ширина документа по умолчанию.
        /// </summary>
        private const int DefaultPortraitWidth = 11900;

        /// <summary>
        /// Высота документа по умолчанию.
        /// </summary>
        private const int DefaultPortraitHeight = 16840;

        /// <summary>
        /// Поля документа по умолчанию.
        /// </summary>
        private const int DefaultMargin = 1440;

        /// <summary>
        /// Длина единицы измерения Docx-файла (Twip).
        /// </summary>
        public const int Twip = 150;

        /// <summary>
        /// Используемый неймспейс.
        /// </summary>
        public const string W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        #endregion

        /// <summary>
        /// Записать настройки документа.
        /// </summary>
        /// <param name="writer"> Объект для записи. </param>
        /// <param name="width"> Ширина объекта. </param>
        /// <param name="height"> Высота объекта. </param>
        /// <param name="orientation"> Ориентация. </param>
        /// <param name="topMargin"> Верхнее поле. </param>
        /// <param name="rightMargin"> Правое поле. </param>
        /// <param name="bottomMargin"> Нижнее поле. </param>
        /// <param name="leftMargin"> Левое поле. </param>
        public static void WriteDocProperties(this XmlWriter writer, int width = DefaultLandscapeWidth, int height = DefaultLandscapeHeight, string orientation = "landscape", int topMargin = DefaultMargin, int rightMargin = DefaultMargin, int bottomMargin = DefaultMargin, int leftMargin = DefaultMargin)
        {
            // Opens a section-properties block; its page size and margins apply to the section
            // this element closes. Defaults give landscape 16840 x 11900 with 1440 margins on
            // every side.
            writer.WriteStartElement("w", "sectPr", W);
            writer.WriteStartElement("w", "pgSz", W);
            // Width and height go out exactly as given; orientation does not swap them, so for
            // portrait the caller passes the portrait width and height together with "portrait".
            writer.WriteAttributeString("w", "w", null, width.ToString());
            writer.WriteAttributeString("w", "h", null, height.ToString());
            writer.WriteAttributeString("w", "orient", null, orientation);
            writer.WriteEndElement();
            writer.WriteStartElement("w", "pgMar", W);
            writer.WriteAttributeString("w", "top", null, topMargin.ToString());
            writer.WriteAttributeString("w", "right", null, rightMargin.ToString());
            writer.WriteAttributeString("w", "bottom", null, bottomMargin.ToString());
            writer.WriteAttributeString("w", "left", null, leftMargin.ToString());
            // Header, footer and gutter distances are fixed here and cannot be set by the caller.
            writer.WriteAttributeString("w", "header", null, "720");
            writer.WriteAttributeString("w", "footer", null, "720");
            writer.WriteAttributeString("w", "gutter", null, "0");
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Записать начало параграфа.
        /// </summary>
        /// <param name="writer"> Объект для записи. </param>
        /// <param name="align"> Выравнивание. </param>
        public static void WriteParagraphStart(this XmlWriter writer, string align = "left")
        {
            // Leaves the paragraph element open; the caller writes runs and must close it with
            // WriteEndElement, as WriteParagraph does.
            writer.WriteStartElement("w", "p", W);

            writer.WriteStartElement("w", "pPr", W);

            writer.WriteStartElement("w", "jc", W);
            writer.WriteAttributeString("w", "val", null, align);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
        
        /// <summary>
        /// Записать строку.
        /// </summary>
        /// <param name="writer"> Объект для записи. </param>
        /// <param name="text"> Текст. </param>
        /// <param name="font"> Шрифт. </param>
        /// <param name="fontSize"> Размер шрифта. </param>
        /// <param name="bold"> Жирный шрифт. </param>
        public static void WriteRun(this XmlWriter writer, string text, string font = "Courier New", int fontSize = 11, bool bold = false)
        {
            // Строка.
            writer.WriteStartElement("w", "r", W);

            // Свойства строки.
            writer.WriteStartElement("w", "rPr", W);

            // Шрифт.
            writer.WriteStartElement("w", "rFonts", W);
            // Only the ascii and hAnsi font slots are set, so characters that fall outside them
            // use the document default font.
            writer.WriteAttributeString("w", "ascii", null, font);
            writer.WriteAttributeString("w", "hAnsi", null, font);
            writer.WriteEndElement();

            // Жирность.
            if (bold)
            {
                writer.WriteStartElement("w", "b", W);
                writer.WriteEndElement();
            }

            // Размер шрифта в полупунктах.
            writer.WriteStartElement("w", "sz", W);
            // The markup stores size in half-points, so fontSize 11 is written as 22 and 14 as 28.
            writer.WriteAttributeString("w", "val", null, (fontSize * 2).ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();

            // Текст.
            writer.WriteStartElement("w", "t", W);
            // A null text writes an empty text element, so the run is still well formed.
            writer.WriteString(text ?? string.Empty);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Написать параграф.
        /// </summary>
        /// <param name="writer"> Объект для записи. </param>
        /// <param name="text"> Текст. </param>
        /// <param name="bold"> Жирный шрифт. </param>
        /// <param name="fontSize"> Размер шрифта. </param>
        /// <param name="align"> Выравнивание текста. </param>
        public static void WriteParagraph(this XmlWriter writer, string text, bool bold = false, int fontSize = 11, string align = "left")
        {
            // Opens the paragraph, writes one run, then closes the paragraph opened by
            // WriteParagraphStart.
            WriteParagraphStart(writer, align);
            WriteRun(writer, text, "Courier New", fontSize, bold);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Записать таблицу с заголовком.
        /// </summary>
        /// <param name="writer"> Объект для записи. </param>
        /// <param name="title"> Заголовок. </param>
        /// <param name="rows"> Строки. </param>
        /// <param name="fontSize"> Размер шрифта. </param>
        /// <param name="customHeader"> Действие для кастомного заголовка. </param>
        public static void WriteTableWithTitle(this XmlWriter  writer,
            string title,
            IEnumerable<IEnumerable<string>> rows,
            int fontSize = 11,
            Action<XmlWriter, IEnumerable<string>> customHeader = null)
        {
            // Null or empty rows write nothing at all, not even the title, so no heading is left
            // without its table.
            if (rows == null || rows.IsEmpty())
                return;

            // Выводим заголовок.
            if (!string.IsNullOrEmpty(title))
                WriteParagraph(writer, title, true, 14);
            // The fontSize argument is not passed on; table cells use WriteRun's default size.
            WriteTable(writer, rows, customHeader);

            // Разрыв строки (для LibreOffice).
            WriteParagraph(writer, string.Empty, false, 6);
        }

        /// <summary>
        /// Отрисовать таблицу.
        /// </summary>
        /// <param name="writer"> Объект для записи. </param>
        /// <param name="rows"> Строки. </param>
        /// <param name="customHeader"> Действие для кастомного заголовка. </param>
        public static void WriteTable(this XmlWriter writer,
            IEnumerable<IEnumerable<string>> rows,
            Action<XmlWriter, IEnumerable<string>> customHeader = null)
        {
            if (rows == null || rows.IsEmpty())
                return;

            // The namespace is passed as null so the writer reuses the "w" prefix already in
            // scope; the element must therefore be written inside an element that declares it.
            writer.WriteStartElement("w", "tbl", null); // Без внедрения неймспейса внутрь, иначе будет начинаться на <c:w...
            WriteTableProperties(writer);

            // With no custom header every row, including the first, is written as an ordinary row
            // of plain cells.
            if (customHeader == null)
                rows.Each(row => WriteTableRow(writer, row, (s, w) => WriteCell(w, s)));
            else
            {
                // A custom header callback receives the first row and must write a whole row
                // itself; the remaining rows are written as plain cells.
                customHeader(writer, rows.First());
                rows.Skip(1).Each(row => WriteTableRow(writer, row, (s, w) => WriteCell(w, s)));
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Записать настройки таблицы.
        /// </summary>
        /// <param name="writer"> Объект для записи. </param>
        public static void WriteTableProperties(this XmlWriter writer)
        {
            // Таблица.
            writer.WriteStartElement("w", "tblPr", W);

            // Границы таблицы.
            writer.WriteStartElement("w", "tblBorders", W);

            // The same single black border, size 4, is set on the outer edges and on the inner
            // horizontal and vertical lines, so every cell is outlined.
            var dirs = new[] { "top", "left", "bottom", "right", "insideH", "insideV" };
            foreach (var dir in dirs)
            {
                writer.WriteStartElement("w", dir, W);
                writer.WriteAttributeString("w", "val", null, "single");
                writer.WriteAttributeString("w", "sz", null, "4");
                writer.WriteAttributeString("w", "space", null, "0");
                writer.WriteAttributeString("w", "color", null, "000000");
                writer.WriteEndElement();
            }

            writer.WriteEndElement(); // tblBorders

            writer.WriteEndElement(); // tblPr
        }

        /// <summary>
        /// Записать строку таблицы.
        /// </summary>
        /// <param name="writer"> Объект для записи. </param>
        /// <param name="cells"> Ячейки для записи. </param>
        /// <param name="writeCell"> Функция записи ячейки. </param>
        public static void WriteTableRow(this XmlWriter writer, IEnumerable<string> cells, Action<string, XmlWriter> writeCell)
        {
            writer.WriteStartElement("w", "tr", W);
            // A height of 0 with hRule "atLeast" lets each row grow to fit its content.
            writer.WriteStartElement("w", "trPr", W);
            writer.WriteStartElement("w", "trHeight", W);
            writer.WriteAttributeString("w", "val", null, "0");
            writer.WriteAttributeString("w", "hRule", null, "atLeast");
            writer.WriteEndElement(); // trHeight
            writer.WriteEndElement(); // trPr

            // Cell writing is left to the callback, which must produce a complete cell element for
            // each string.
            cells.Each(cell => writeCell(cell, writer));

            writer.WriteEndElement(); // tr
        }

        /// <summary>
        /// Записать ячейку.
        /// </summary>
        /// <param name="writer"> Объект для записи. </param>
        /// <param name="cellText"> Текст. </param>
        /// <param name="isRotated"> Вертикальный текст. </param>
        /// <param name="gridSpan"> Объединять ячейки в одну. </param>
        public static void WriteCell(this XmlWriter writer, string cellText, bool isRotated = false, int gridSpan = 1)
        {
            writer.WriteStartElement("w", "tc", W);
            writer.WriteStartElement("w", "tcPr", W);
            // gridSpan is written only when greater than 1; any smaller value leaves a
            // single-column cell.
            if (gridSpan > 1)
            {
                writer.WriteStartElement("w", "gridSpan", W);
                writer.WriteAttributeString("w", "val", null, gridSpan.ToString());
                writer.WriteEndElement();
            }
            // Width 0 with type "auto" lets the table size the cell from its content.
            writer.WriteStartElement("w", "tcW", W);
            writer.WriteAttributeString("w", "w", null, "0");
            writer.WriteAttributeString("w", "type", null, "auto");
            writer.WriteEndElement();
            // Left and right cell padding of 120 are given in dxa units.
            writer.WriteStartElement("w", "tcMar", W);
            writer.WriteStartElement("w", "left", W);
            writer.WriteAttributeString("w", "w", null, "120");
            writer.WriteAttributeString("w", "type", null, "dxa");
            writer.WriteEndElement();
            writer.WriteStartElement("w", "right", W);
            writer.WriteAttributeString("w", "w", null, "120");
            writer.WriteAttributeString("w", "type", null, "dxa");
            writer.WriteEndElement();
            writer.WriteEndElement(); // tcMar
            if (isRotated)
            {
                // "btLr" turns the text to run bottom to top.
                writer.WriteStartElement("w", "textDirection", W);
                writer.WriteAttributeString("w", "val", null, "btLr");
                writer.WriteEndElement();
            }
            writer.WriteEndElement(); // tcPr

            writer.WriteStartElement("w", "p", W);
            writer.WriteStartElement("w", "pPr", W);
            writer.WriteStartElement("w", "jc", W);
            writer.WriteAttributeString("w", "val", null, "left");
            writer.WriteEndElement();
            writer.WriteStartElement("w", "spacing", W);
            // Spacing of 6 before and after keeps cell paragraphs close to the borders.
            writer.WriteAttributeString("w", "before", null, "6");
            writer.WriteAttributeString("w", "after", null, "6");
            writer.WriteEndElement();
            writer.WriteEndElement(); // pPr

            // Cell text always uses the WriteRun defaults for font, size and weight.
            writer.WriteRun(cellText);

            writer.WriteEndElement(); // p
            writer.WriteEndElement(); // tc
        }
    }
}
