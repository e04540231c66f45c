/*
 * Adds a configuration revision to control blocks and builds their path from the parent's: parent
 * path "P" and Name "smv" give "P$smv", and with no parent the path is "". PackToCid writes
 * confRev into any CidControlWithIEDName before the tControl chain runs.
 */
using IEC61850.Cid;

using IEC61850TreeModel.Enums;

using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project {
    public abstract class tControlWithIEDName : tControl {
        public override string Path { get { return Parent == null ? "" : Parent.Path + "$" + Name; } }
        public Parameter<uint> ConfRevParam;
        public uint ConfRev {
            get { return ConfRevParam.Value; }
            set { ConfRevParam.Value = value; }
        }
        public override void UpdateProperties() {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "ConfRev", o => { try { ConfRev = (uint) o; } catch { return false; } return true; },
                () => ConfRev, ConfRev.GetType()));
        }

        public tControlWithIEDName(Node61850Type nt)
            : base(nt) {
            ConfRevParam = CreateParameter<uint>();
        }

        public tControlWithIEDName(tControlWithIEDName node)
            : base(node) {
            ConfRevParam = CreateParameter(0u);
            ConfRev = node.ConfRev;
		}
		/// <summary>
		/// Always starts from a CidSampledValueControl, so a subclass that does not override this
		/// packs into that element type.
		/// </summary>
		public override CidBase PackToCid() {
			CidSampledValueControl elem = new CidSampledValueControl(null);
			return PackToCid(elem);
		}

		public override CidBase PackToCid(CidBase cid) {
			CidControlWithIEDName elem = cid as CidControlWithIEDName;
			if (elem == null)
				throw new System.ArgumentException();
			elem.confRev = ConfRev;
			return base.PackToCid(elem);
		}
    }
}
