/*
 * A fixed-name "SettingGroups" node with no data of its own. Parsing ignores the Cid element's
 * contents, and packing hands a fresh CidSettingGroups to the base PackToCid(CidBase).
 */
using IEC61850.Cid;
using IEC61850TreeModel.Enums;

namespace IEC61850TreeModel.Classes.IEC61850Project {
    public class SettingGroups : BaseElement61850 {

        public override string Name {
            get { return "SettingGroups"; }
            // The setter discards assignments, so Name always reads "SettingGroups".
            set { ; }
        }
        #region overrides

        public override CidBase PackToCid() {
            var retCid = new CidSettingGroups(null);
            return PackToCid(retCid);
        }
        #endregion

        #region pars

        public static SettingGroups GetSettingGroups(CidSettingGroups elem) {
            // elem is never read, so null is accepted.
            return new SettingGroups();
        }
        #endregion

        #region cnstr
        public SettingGroups() : base(Node61850Type.SettingGroups){
        }

        public SettingGroups(SettingGroups node) : base(node) {
        }
        #endregion

    }
}
