/*
 * Base for control blocks linked to a DS, held resolved in DatSetParam and by raw name in datSet.
 * Setting DataSetName resolves against DS children of the nearest AnyLN. The "DataSet" entry picks
 * from the same list by name, removing the linked DS clears it, and PackToCid writes its name or
 * "".
 */
using System.Collections.Generic;
using System.Linq;

using IEC61850.Cid;

using IEC61850TreeModel.Enums;

using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project {
    public abstract class tControl:UnNaming {
        public Parameter<DS> DatSetParam; 
        public DS DatSet{
            get{ return DatSetParam.Value; }
            set{ DatSetParam.Value = value; }
        }
        protected string datSet { get; set; }
        public override void ElementRemoving(BaseElement61850 node) {
            base.ElementRemoving(node);
            // Only removal of the linked DS clears the link; other removals leave it.
            if ((node is DS) && DatSet == node) DatSet = null;
        }
        public string DataSetName {
            get { return datSet; }
            set {
                datSet = value;
                OnLinkInnerObject();
            }
        }
        public override void UpdateProperties() {
            base.UpdateProperties();
            AddReplaceProperty(NameProperty = new PropParameter(this, "Name", o => { try { Name = (string)o; } catch { return false; } return true; }, () => Name,
                Name.GetType()));
            // With no DS available, the link is cleared and the setter succeeds. Otherwise the
            // first DS whose Name equals the string is taken. With "DS9" among "DS1" and "DS2",
            // DatSet becomes null and true is still returned. A non-string fails the cast and
            // returns false.
            AddReplaceProperty(new PropParameter(this, "DataSet", o => {
                var l = DSList;
                if (!l.Any()) { DatSet = null; return true; }
                try { DatSet = l.FirstOrDefault(x => x.Name == (string)o); } catch { return false; }
                return true; }, () => DatSet, typeof(string) ) {
                    GetValues = () => GetDataSets()
            });
        }

        protected List<DS> DSList {
            get {
                // Without an AnyLN ancestor the list is empty, so any lookup yields null.
                AnyLN aln = GetParent<AnyLN>();
                return aln == null ? new List<DS>() : aln.SubElements.OfType<DS>().ToList();
            }
        }
        List<object> GetDataSets() { return (from DS ds in DSList select (object)ds.Name).ToList(); }

        protected override void OnLinkInnerObject() {
            // Matches either the full Path or the bare Name, and the first hit wins.
            DatSet = DSList.FirstOrDefault(x => x.Path == datSet || x.Name == datSet);
        }
        
        public tControl(Node61850Type nt)
            : base(nt) {
            DatSetParam = CreateParameter<DS>() ;
        }

        public tControl(tControl node)
            : base(node) {
            DatSetParam = CreateParameter<DS>(node.DatSet);
        }
        public override CidBase PackToCid(CidBase cid) {
            var elem = cid as CidControl;
            // Returns null for other Cid types and skips base packing.
            if (elem == null) return null;
            elem.datSet = DatSet == null ? "" : DatSet.Name;
            elem.name = Name;
            return base.PackToCid(elem);
        }
    }
}
