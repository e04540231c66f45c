/*
 * Copies library metadata onto an IED's tree. Each AnyLN is matched to the first LN type with its
 * LnClass, and each of its DOs is matched by name. SDIs and attributes are then matched by name
 * against the DO type's entries, recursing through nested types. The library given to Link(IED,
 * Lib61850) is kept in a static field that the private helpers read, so they depend on that call
 * having run. Elements without a library match are left unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using static IEC61850.CidEnums;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class LibTreeModelLinker
    {
        private static Lib61850 Lib;
        public static void Link(IED ied, Lib61850 lib)
        {
            // A null IED or library does nothing and keeps the previously stored library.
            if (lib == null || ied == null)
                return;
            Lib = lib;
            var nodes = ied.GetAllSubElements().OfType<AnyLN>();
            foreach (var ln in nodes)
                Link(ln,Lib.LnTypes.FirstOrDefault(x => x.LnClass == ln.LnClass));
        }

        private static void Link(AnyLN ln, Lib61850LNodeType lnType)
        {
            if (lnType == null || ln == null)
                return;
            foreach (var dO in ln.SubElements.OfType<DO>())
            {
                // The name lookup honours numeric suffixes, so "Ind2" can match an "Ind" template
                // entry.
                var doi = lnType.GetDoTypeByName(dO.Name);
                LinkDO(dO, doi);
            }
        }

        private static void LinkDO(DO dO, Lib61850DO doi)
        {
            if (doi == null || dO == null)
                return;
            dO.LibType = doi.Class;
            dO.Necessity = doi.Use;
            var dot = Lib.GetDoTypeById(doi.Class);
            // The CDC text must be a CDCEnum name, or Enum.Parse throws; with no DO type, only
            // LibType and Necessity are set.
            if (dot != null) dO.Cdc = (CDCEnum) System.Enum.Parse(typeof (CDCEnum), dot.Cdc);
            if (dot == null)
                return;
            foreach (var sdi in dO.SubElements.OfType<SDI>())
            {
                var da = dot.DList.OfType<Lib61850Type>().FirstOrDefault(x => x.Name == sdi.Name);
                LinkStruct(sdi, da);
            }
            foreach (var attr in dO.SubElements.OfType<Attribute61850>())
            {
                var t = dot.DList.FirstOrDefault(x => x.Name == attr.Name);
                if (t != null)
                {
                    // Only top-level DO attributes get Fc; attributes inside SDIs get the change
                    // flags and necessity but no Fc.
                    attr.Fc = (FCEnum) System.Enum.Parse(typeof (FCEnum), t.Fc);
                    attr.Dchg = t.Dchg;
                    attr.Dupd = t.Dupd;
                    attr.Qchg = t.Qchg;
                    attr.Necessity = t.Use;
                }
            }
        }

        private static void LinkStruct(SDI sdi, Lib61850Type da)
        {
            if (sdi == null || da == null)
                return;
            sdi.Necessity = da.Use;
            sdi.LibType = da.Class;
            List<Lib61850Type> sub = null;
            // Struct SDIs look up their type among DA types and others among DO types; LibType
            // ends as the found type's id, or keeps the entry's class when none is found.
            if (sdi.IsStruct)
            {
                var type = Lib.DaTypes.FirstOrDefault(x => x.Id == da.Class);
                if (type != null)
                {
                    sdi.LibType = type.Id;
                    sub = type.DList;
                }
            }
            else
            {
                var type = Lib.DoTypes.FirstOrDefault(x => x.Id == da.Class);
                if (type != null)
                {
                    sdi.LibType = type.Id;
                    sub = type.DList;
                }
            }
            // No type found ends the recursion for this branch.
            if (sub == null)
                return;
            foreach (var _sdi in sdi.SubElements.OfType<SDI>())
            {
                var d = sub.FirstOrDefault(x => x.Name == _sdi.Name);
                LinkStruct(_sdi, d);
            }
            foreach (var attr in sdi.SubElements.OfType<Attribute61850>())
            {
                var t = sub.FirstOrDefault(x => x.Name == attr.Name);
                if (t != null)
                {
                    attr.Dchg = t.Dchg;
                    attr.Dupd = t.Dupd;
                    attr.Qchg = t.Qchg;
                    attr.Necessity = t.Use;
                }
            }
        }
    }
}
