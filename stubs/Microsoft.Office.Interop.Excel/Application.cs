// Stand-in for the Excel interop Application, Workbooks and Workbook: workbooks are ClosedXML
// workbooks, created empty or from a template file, opened from a file, saved with SaveAs; Quit
// closes them all without saving. Showing the application (Visible = true), where Excel would show its workbooks to the user,
// writes each workbook that has no file yet to the temp folder under the name Excel gives it
// (the template's name and a number, e.g. Settings1.xlsx).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks { get; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (!value) return;
                foreach (Workbook workbook in Workbooks)
                    if (workbook.FullName == null) workbook.SaveAs(Path.Combine(Path.GetTempPath(), workbook.Name + ".xlsx"));
            }
        }

        private bool visible;
        public bool DisplayAlerts { get; set; } = true;
        public bool AskToUpdateLinks { get; set; } = true;

        /// <summary>Closes every workbook without saving.</summary>
        public void Quit()
        {
            Workbooks.Close();
        }

        /// <summary>Converts cell references of a formula between A1 and R1C1 style (relative to A1).</summary>
        public dynamic ConvertFormula(object Formula, XlReferenceStyle FromReferenceStyle, object ToReferenceStyle = null, object ToAbsolute = null, object RelativeTo = null)
        {
            var text = Convert.ToString(Formula);
            var to = ToReferenceStyle is XlReferenceStyle ? (XlReferenceStyle)ToReferenceStyle : FromReferenceStyle;
            if (to == FromReferenceStyle) return text;
            if (FromReferenceStyle == XlReferenceStyle.xlR1C1)
                return Regex.Replace(text, @"R(\d+)C(\d+)", m => "$" + XLHelper.GetColumnLetterFromNumber(int.Parse(m.Groups[2].Value)) + "$" + m.Groups[1].Value);
            return Regex.Replace(text, @"\$?([A-Z]{1,3})\$?(\d+)", m => "R" + m.Groups[2].Value + "C" + XLHelper.GetColumnNumberFromLetter(m.Groups[1].Value));
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks : IEnumerable
    {
        private readonly List<Workbook> items = new List<Workbook>();
        private readonly Dictionary<string, int> made = new Dictionary<string, int>();

        internal Workbooks(Application application)
        {
            Application = application;
        }

        public Application Application { get; }
        public int Count => items.Count;
        public Workbook this[int index] => items[index - 1];

        /// <summary>A new workbook: empty with one sheet, or a copy of the template file (not bound to it; .xlsx content, whatever the extension).</summary>
        public Workbook Add(object Template = null)
        {
            var path = Template as string;
            var xl = string.IsNullOrEmpty(path) ? new XLWorkbook() : new XLWorkbook(new MemoryStream(File.ReadAllBytes(path)));
            if (xl.Worksheets.Count == 0) xl.AddWorksheet("Sheet1");
            // named as Excel names it: Book1, Book2 ... or the template's name and a number
            var name = string.IsNullOrEmpty(path) ? "Book" : Path.GetFileNameWithoutExtension(path);
            made.TryGetValue(name, out int count);
            made[name] = ++count;
            return Track(new Workbook(Application, xl, null) { DefaultName = name + count });
        }

        /// <summary>Opens a workbook file; the other arguments of Excel's Open are accepted and not needed.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            XLWorkbook xl;
            using (var stream = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                xl = new XLWorkbook(stream);
            return Track(new Workbook(Application, xl, Filename));
        }

        public void Close()
        {
            foreach (var workbook in items.ToArray())
                workbook.Close(false);
        }

        internal void Remove(Workbook workbook)
        {
            items.Remove(workbook);
        }

        private Workbook Track(Workbook workbook)
        {
            items.Add(workbook);
            return workbook;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class _Workbook
    {
        internal _Workbook(Application application, XLWorkbook xl, string fullName)
        {
            Application = application;
            Xl = xl;
            FullName = fullName;
            Worksheets = new Sheets((Workbook)this);
        }

        internal XLWorkbook Xl { get; }
        public Application Application { get; }
        public string FullName { get; private set; }
        public string Name => FullName == null ? DefaultName : Path.GetFileName(FullName);
        internal string DefaultName { get; set; } = "Book";
        public Sheets Worksheets { get; }
        public Sheets Sheets => Worksheets;
        public bool Saved { get; set; }

        /// <summary>Writes the workbook (as .xlsx content, whatever the extension) to the file.</summary>
        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            var path = Path.GetFullPath(Convert.ToString(Filename));
            // read and write: a workbook made from a template is written through the package it reads
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
                Xl.SaveAs(stream);
            FullName = path;
            Saved = true;
        }

        public void Save()
        {
            if (FullName == null) throw new InvalidOperationException("The workbook has no file yet: use SaveAs.");
            SaveAs(FullName);
        }

        /// <summary>Closes the workbook; with SaveChanges true it is saved first (to Filename when given).</summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                if (Filename is string) SaveAs(Filename);
                else Save();
            }
            Application.Workbooks.Remove((Workbook)this);
            Xl.Dispose();
        }
    }

    public class Workbook : _Workbook
    {
        internal Workbook(Application application, XLWorkbook xl, string fullName) : base(application, xl, fullName)
        {
        }
    }

    /// <summary>The worksheets of a workbook, 1-based, by index or name.</summary>
    public class Sheets : IEnumerable
    {
        private readonly Workbook workbook;
        private readonly Dictionary<IXLWorksheet, Worksheet> wrappers = new Dictionary<IXLWorksheet, Worksheet>();

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public int Count => workbook.Xl.Worksheets.Count;

        public dynamic this[object Index]
        {
            get
            {
                if (Index is string) return Wrap(workbook.Xl.Worksheet((string)Index));
                return Wrap(workbook.Xl.Worksheet(Convert.ToInt32(Index)));
            }
        }

        /// <summary>Adds Count new sheets before Before or after After (at the end when neither); returns the last added.</summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            var count = Count is int ? (int)Count : 1;
            int position;
            if (Before is Worksheet) position = ((Worksheet)Before).Index;
            else if (After is Worksheet) position = ((Worksheet)After).Index + 1;
            else position = this.Count + 1;
            Worksheet added = null;
            for (int i = 0; i < count; i++)
                added = Wrap(workbook.Xl.AddWorksheet(NewName(), position + i));
            return added;
        }

        internal Worksheet Wrap(IXLWorksheet xl)
        {
            Worksheet sheet;
            if (!wrappers.TryGetValue(xl, out sheet))
                wrappers[xl] = sheet = new Worksheet(workbook, xl);
            return sheet;
        }

        private string NewName()
        {
            int n = this.Count + 1;
            while (workbook.Xl.Worksheets.Contains("Sheet" + n)) n++;
            return "Sheet" + n;
        }

        public IEnumerator GetEnumerator()
        {
            var list = new List<Worksheet>();
            foreach (var sheet in workbook.Xl.Worksheets) list.Add(Wrap(sheet));
            return list.GetEnumerator();
        }
    }
}
