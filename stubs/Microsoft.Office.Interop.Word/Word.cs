// Stand-in for the Word interop Application, Documents and Document, as 015 uses them: open a
// .docx file and count its pages. The page count is the one Word saved in docProps/app.xml; a
// document without it counts the page breaks Word last rendered (else the explicit ones) plus one.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdStatistic { wdStatisticPages = 2 }

    public interface _Application
    {
        Documents Documents { get; }
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public class ApplicationClass : _Application
    {
        public ApplicationClass()
        {
            Documents = new Documents();
        }

        public Documents Documents { get; }

        /// <summary>
        /// Quit here only closes the documents still open and passes its arguments on to Close,
        /// which ignores them; Word's Quit also ends the Word process.
        /// </summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            foreach (var document in Documents.Open_.ToArray())
                document.Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
        }
    }

    public class Documents
    {
        internal readonly List<Document> Open_ = new List<Document>();

        /// <summary>
        /// Every argument but FileName is ignored, and the file is not read until ComputeStatistics
        /// is called.
        /// </summary>
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            var document = new Document(this, Path.GetFullPath(Convert.ToString(FileName)));
            Open_.Add(document);
            return document;
        }
    }

    public class Document
    {
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        private static readonly XNamespace ExtendedProperties = "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties";
        private readonly Documents owner;
        private readonly string FullName;

        internal Document(Documents owner, string fullName)
        {
            this.owner = owner;
            FullName = fullName;
            if (!File.Exists(fullName)) throw new FileNotFoundException("The document could not be found.", fullName);
        }

        /// <summary>
        /// Statistic and IncludeFootnotesAndEndnotes are ignored, so every statistic gives the page
        /// count, where Word's ComputeStatistics returns the statistic asked for, such as words or
        /// lines.
        /// </summary>
        public int ComputeStatistics(WdStatistic Statistic, ref object IncludeFootnotesAndEndnotes)
        {
            using (var zip = ZipFile.OpenRead(FullName))
            {
                var app = zip.GetEntry("docProps/app.xml");
                if (app != null)
                    using (var stream = app.Open())
                    {
                        var pages = XDocument.Load(stream).Root?.Element(ExtendedProperties + "Pages");
                        int count;
                        if (pages != null && int.TryParse(pages.Value, out count) && count > 0) return count;
                    }
                var body = zip.GetEntry("word/document.xml");
                if (body == null) throw new InvalidDataException("Not a Word document: " + FullName);
                using (var stream = body.Open())
                {
                    var xml = XDocument.Load(stream);
                    int rendered = xml.Descendants(W + "lastRenderedPageBreak").Count();
                    return 1 + (rendered > 0 ? rendered : xml.Descendants(W + "br").Count(b => (string)b.Attribute(W + "type") == "page"));
                }
            }
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            owner.Open_.Remove(this);
        }
    }
}
