// Stand-in for the Visio interop: Application, Documents, Document, Pages, Page, Shape, Cell and
// Connect as 031's logic importer calls them. Each wraps the Visio COM object and calls it
// late-bound, so it works where Visio is installed and throws COMException where it is not.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Visio
{
    public abstract class ComWrapper
    {
        protected readonly object Com;
        protected ComWrapper(object com) { Com = com; }
        protected object Get(string name, params object[] args) => Com.GetType().InvokeMember(name, BindingFlags.GetProperty, null, Com, args);
        protected object Call(string name, params object[] args) => Com.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, Com, args);
    }

    public class Application : ComWrapper
    {
        public Application() : base(Activator.CreateInstance(Type.GetTypeFromProgID("Visio.Application", true))) { }
        public Documents Documents => new Documents(Get("Documents"));
        public void Quit() => Call("Quit");
    }

    public class Documents : ComWrapper
    {
        internal Documents(object com) : base(com) { }
        public Document OpenEx(string FileName, short Flags) => new Document(Call("OpenEx", FileName, Flags));
    }

    public class Document : ComWrapper
    {
        internal Document(object com) : base(com) { }
        public Pages Pages => new Pages(Get("Pages"));
        public void Close() => Call("Close");
    }

    public class Pages : ComWrapper
    {
        internal Pages(object com) : base(com) { }
        /// <summary>Page by 1-based index or by name.</summary>
        public Page this[object index] => new Page(Get("Item", index));
    }

    public class Page : ComWrapper
    {
        internal Page(object com) : base(com) { }
        public Shapes Shapes => new Shapes(Get("Shapes"));
    }

    /// <summary>Enumerates the COM collection's items, each wrapped by the given constructor.</summary>
    public abstract class ComCollection<T> : ComWrapper, IEnumerable<T>
    {
        private readonly Func<object, T> wrap;
        protected ComCollection(object com, Func<object, T> wrap) : base(com) { this.wrap = wrap; }
        public int Count => Convert.ToInt32(Get("Count"));
        public IEnumerator<T> GetEnumerator()
        {
            // Visio collections are 1-based.
            for (int i = 1; i <= Count; i++)
                yield return wrap(Get("Item", (short)i));
        }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Shapes : ComCollection<Shape>
    {
        internal Shapes(object com) : base(com, o => new Shape(o)) { }
    }

    public class Connects : ComCollection<Connect>
    {
        internal Connects(object com) : base(com, o => new Connect(o)) { }
    }

    public class Shape : ComWrapper
    {
        internal Shape(object com) : base(com) { }
        public string Text => (string)Get("Text");
        public int ID => Convert.ToInt32(Get("ID"));
        public Connects Connects => new Connects(Get("Connects"));
        public Cell get_Cells(string localeSpecificCellName) => new Cell(Get("Cells", localeSpecificCellName));
        public Cell get_CellsSRC(short Section, short Row, short Column) => new Cell(Get("CellsSRC", Section, Row, Column));
        public short get_RowCount(short Section) => Convert.ToInt16(Get("RowCount", Section));
    }

    public class Cell : ComWrapper
    {
        internal Cell(object com) : base(com) { }
        /// <summary>The cell's value as an integer in the given units; fRound non-zero rounds, zero truncates (Visio's ResultInt).</summary>
        public int this[object UnitsNameOrCode, short fRound] => Convert.ToInt32(Get("ResultInt", UnitsNameOrCode is Enum ? Convert.ToInt16(UnitsNameOrCode) : UnitsNameOrCode, fRound));
        public string FormulaU => (string)Get("FormulaU");
        public string get_ResultStr(object UnitsNameOrCode) => (string)Get("ResultStr", UnitsNameOrCode);
    }

    public class Connect : ComWrapper
    {
        internal Connect(object com) : base(com) { }
        public Shape ToSheet => new Shape(Get("ToSheet"));
        public Shape FromSheet => new Shape(Get("FromSheet"));
    }

    // Visio's own values for the constants the importer names.
    public enum VisOpenSaveArgs { visOpenRO = 2, visOpenDontList = 8, visOpenNoWorkspace = 256 }
    public enum VisUnitCodes { visMillimeters = 71 }
    public enum VisSectionIndices { visSectionProp = 243 }
    public enum VisCellIndices { visCustPropsValue = 0, visCustPropsPrompt = 1, visCustPropsLabel = 2, visCustPropsType = 5 }
}
