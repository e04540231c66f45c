/*
 * Control blocks with an integrity period and an optional TrgOps child. UseTrgOps adds or removes
 * that child. UpdateProperties copies the child's entries into this node's list. AddElement
 * rebuilds the list after each non-null insertion, which is how a newly added TrgOps gets merged.
 */
using System.Linq;

using IEC61850.Cid;

using IEC61850TreeModel.Enums;

using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project {
    public abstract class tControlWithTriggerOpt : tControl {
        public override string Path { get { return Parent == null ? "" : Parent.Path + "$" + Name; } }
        public Parameter<uint> IntgPdParam;
        public PropParameter IntgPdProperty { get; private set; }
        /// <summary>
        /// intgPd   - integrity
        /// </summary>
        public uint IntgPd {
            get { return IntgPdParam.Value; }
            set { IntgPdParam.Value = value; }
        }
        /// <summary>
        /// True when any TrgOps child exists. Setting true adds one only if none exists, so
        /// repeated sets create no duplicates; setting false detaches the first and removes its
        /// entries here. PropChanged runs in both cases.
        /// </summary>
        public bool UseTrgOps {
            get { return SubElements.OfType<TrgOps>().Any(); }
            set {
                var top = TrgOps;
                if (value){
                    if (top==null) AddElement(new TrgOps());
                }
                else{
                    SubElements.Remove(top);
                    if (top!=null) top.PropertiesParam.ForEach(RemoveProperty);
                }

                PropChanged();
            }
        }
        public TrgOps TrgOps{
            get { return SubElements.OfType<TrgOps>().FirstOrDefault(); }
        }

        public override void UpdateProperties() {
            base.UpdateProperties();
            AddReplaceProperty(IntgPdProperty = new PropParameter(this, "intgPd", o => { try { IntgPd = (uint)o; } catch { return false; } return true; }, () => IntgPd,
                IntgPd.GetType()));
            AddReplaceProperty(new PropParameter(this, "Use TrgOps", o => { try { UseTrgOps = (bool)o; } catch { return false; } return true; },
                () => UseTrgOps, typeof(bool)) { Category = "!TrgOps" });

            // Without a TrgOps child, only this node's own entries remain.
            var td = SubElements.OfType<TrgOps>().FirstOrDefault();
            if (td==null) return;
            td.PropertiesParam.ForEach(AddReplaceProperty);
        }

        public override void AddElement(BaseElement61850 element) {
            base.AddElement(element);
            if (element == null) return;
            UpdateProperties();
        }

        public tControlWithTriggerOpt(Node61850Type type)
            : base(type) {
            IntgPdParam = CreateParameter<uint>();
        }

        public tControlWithTriggerOpt(tControlWithTriggerOpt node)
            : base(node) {
            IntgPdParam = CreateParameter<uint>();
            IntgPd = node.IntgPd;
        }
        public override CidBase PackToCid(CidBase cid) {
                var elem = cid as CidControlWithTriggerOpt;
                // Returns null for other Cid types, as tControl does.
                if (elem == null) return null;
                elem.intgPd = IntgPd;
                return base.PackToCid(elem);
        }
    }
}
