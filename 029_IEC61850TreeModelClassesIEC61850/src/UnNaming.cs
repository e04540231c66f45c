/*
 * Base for description-bearing nodes. Both constructors attach the normalizedString verifier to
 * the description, UpdateProperties adds a "Desc" entry after the inherited ones, and PackToCid
 * writes the description into a CidUnNaming before passing it on.
 */
using IEC61850.Cid;

using IEC61850TreeModel.Enums;

using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project {
    public abstract class UnNaming : BaseElement61850 {

        protected PropParameter DescProperty { get; private set; }
        protected PropParameter NodeTypeProperty { get; set; }

        public override void UpdateProperties() {
            base.UpdateProperties();
            // Desc.GetType() needs a non-null description when this runs.
            AddReplaceProperty(DescProperty = new PropParameter(this, "Desc", o => { try { Desc = (string)o; } catch { return false; } return true; }, () => Desc,
                Desc.GetType()));
        }

        protected UnNaming(Node61850Type nt)
            : base(nt) {
            DescParam.ValueVerifyer = IEC61850.Types.Veryfyers.normalizedString;
        }

        protected UnNaming(UnNaming node)
            : base(node) {
            DescParam.ValueVerifyer = IEC61850.Types.Veryfyers.normalizedString;
            Desc = node.Desc;
        }
        /// <summary>
        /// Unlike tControl, a non-CidUnNaming argument throws ArgumentException instead of
        /// returning null.
        /// </summary>
        public override CidBase PackToCid(CidBase cid) {
            var elem = cid as CidUnNaming;
            if (elem == null)
                throw new System.ArgumentException();

            elem.desc = Desc;
            return base.PackToCid(elem);
        }
    }
}
