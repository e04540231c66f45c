using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Melrevio.CzgServices.DocxGenerator
{
    /// <summary>
    /// Базовый класс создания Docx-файла: наследник пишет word/document.xml (WriteDocumentXml),
    /// а Create собирает из него пакет Docx.
    /// </summary>
    public abstract class DocxCreator
    {
        /// <summary>
        /// Строки отчета (ячейки каждой строки).
        /// </summary>
        public abstract IEnumerable<IEnumerable<string>> GenerateReport();

        /// <summary>
        /// Записать основной документ (word/document.xml) в файл.
        /// </summary>
        /// <param name="path"> Путь к файлу документа. </param>
        /// <param name="groupIndex"> Номер группы уставок. </param>
        protected abstract void WriteDocumentXml(string path, int groupIndex);

        /// <summary>
        /// Создать Docx-файл.
        /// </summary>
        /// <param name="fileName"> Имя файла. </param>
        /// <param name="groupIndex"> Номер группы уставок. </param>
        public void Create(string fileName, int groupIndex)
        {
            var documentXml = Path.GetTempFileName();
            try
            {
                WriteDocumentXml(documentXml, groupIndex);
                using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    WriteEntry(zip, "[Content_Types].xml",
                        "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                        "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                        "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
                        "<Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                        "<Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/>" +
                        "</Types>");
                    WriteEntry(zip, "_rels/.rels",
                        "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                        "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                        "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/>" +
                        "</Relationships>");
                    zip.CreateEntryFromFile(documentXml, "word/document.xml");
                }
            }
            finally
            {
                File.Delete(documentXml);
            }
        }

        private static void WriteEntry(ZipArchive zip, string name, string content)
        {
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
                writer.Write(content);
        }
    }
}
