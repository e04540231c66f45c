/*
 * Represents an SMV control block as a node whose Name is always "SMV". The node is built from a
 * CidSmv by copying ldInst, cbName and desc. Its control blocks are the SVControl elements found
 * under Ld, and it packs back into a new CidSmv through the base ControlBlock packing.
 */
using System.Collections.Generic;
using System.Linq;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;

namespace IEC61850TreeModel.Classes.IEC61850Project {
    public class SMV : ControlBlock {
        public override string Name {
            get { return "SMV"; }
            set { ; }
        }

        public SMV() : base(Node61850Type.SMV) {

        }

        public SMV(CidSmv elem) : this() {
            LdInst  = elem.ldInst;
            CbName  = elem.cbName;
            Desc    = elem.desc;
        }

        #region pars
        /// <summary>
        /// Returns null for a null element instead of throwing.
        /// </summary>
        public static SMV GetSMV(CidSmv elem) {
            if (elem == null) return null;
            var ret = new SMV(elem);
            return ret;
        }
        #endregion
        #region overrides
        public override List<tControl> GetCbs() {
            // When Ld is null, an empty list is returned, so callers can iterate the result
            // without checking for null.
            return Ld != null ? Ld.GetAllSubElements<SVControl>().Cast<tControl>().ToList() : new List<tControl>();
        }
        public override CidBase PackToCid() {
            var retCid = new CidSmv(null);
            return PackToCid(retCid);
        }

        #region PackToCid

        public override CidBase PackToCid(CidBase cid) {
            var cidSMV = cid as CidSmv;
            // A null target or one of any other CidBase type throws before the base packing runs.
            if (cidSMV == null) throw new System.ArgumentException();
            return base.PackToCid(cidSMV);
        }
        #endregion

        #endregion
    }
}
