/*
 * Models a setting-group control node with two verified uint Parameters: the number of groups and
 * the active group. Changing either one through its setter also pushes the value to the enclosing
 * DevContainer as CountSettingGroups or ActiveSettingGroup. ActSG is kept zero-based inside the
 * node but is shown in properties and stored in the Cid element one-based. The +1 and −1
 * conversions in UpdateProperties, PackToCid and GetSettingControl must therefore stay paired.
 */
using System;
using IEC61850.Cid;
using IEC61850.Types;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;
using MementoMaster.Interfaces;
using CidSettingControl = IEC61850.Cid.CidSettingControl;

namespace IEC61850TreeModel.Classes.IEC61850Project {
    public sealed class SettingControl : UnNaming {
        #region Params

        public Parameter<uint> NumOfSGsParam;
        public Parameter<uint> ActSGParam;

        public override string Path {
            // Parent path and Name are joined with '$'; a node without a parent has an empty Path.
            get { return (Parent != null ? Parent.Path + "$" + Name : ""); }
        }

        public uint NumOfSGs {
            get { return NumOfSGsParam.Value; }
            set {
                // An unchanged value returns early, so the DevContainer is updated only on a real
                // change.
                if (NumOfSGsParam.Value == value) return;
                NumOfSGsParam.Value = value;
                var dev = GetParent<DevContainer>();
                if (dev != null) dev.CountSettingGroups = (int) value;
            }
        }

        public uint ActSG {
            get { return ActSGParam.Value; }
            set {
                if (ActSGParam.Value == value) return;
                ActSGParam.Value = value;
                var dev = GetParent<DevContainer>();
                if (dev != null) dev.ActiveSettingGroup = (int) value;
            }
        }

        #endregion

        private void CreateParams() {
            // The count starts at 1 and its verifier is given a lower bound of 1.
            NumOfSGsParam = CreateParameter<uint>(1, new MinMaxVerifyer<uint>(1, uint.MaxValue));
            NumOfSGsParam.Name = "NumOfSGs";
            // Default 0 is the first group in zero-based form, and the verifier accepts it.
            ActSGParam = CreateParameter<uint>(0, new MinMaxVerifyer<uint>(0, uint.MaxValue));
            ActSGParam.Name = "ActSG";
        }

        public SettingControl(string name = "") : base(Node61850Type.SettingControl) {
            CreateParams();
            // An empty name falls back to "SGCB".
            Name = name != "" ? name : "SGCB";
            UpdateProperties();
        }

        public SettingControl(SettingControl node) : base(node) {
            // CreateParams must run before the copies, because the NumOfSGs and ActSG setters
            // dereference the Parameter fields.
            CreateParams();
            NumOfSGs = node.NumOfSGs;
            ActSG = node.ActSG;
            UpdateProperties();
        }

        #region overrides

        #region ICloning
        public override BaseElement61850 Clone() {
            var ret = new SettingControl(this);
            return ret;
        }

        #endregion

        public override CidBase PackToCid() {
            var retCid = new CidSettingControl(null);
            return PackToCid(retCid);
        }

        #region UpdateProps

        public override void UpdateProperties() {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "NumOfSGs",
                o => {
                    try {
                        // This checks the incoming count against MaxGroupsCount; a failed cast
                        // makes the setter return false.
                        if ((uint) o > NumOfSGsParam.MaxGroupsCount) return false;
                        NumOfSGs = (uint) o;
                    } catch (Exception) {
                        return false;
                    }
                    return true;
                },
                () => NumOfSGs, NumOfSGs.GetType()));
            AddReplaceProperty(new PropParameter(this, "ActSG",
                o => {
                    try {
                        var val = (uint) o;
                        // The value is taken one-based and 0 is rejected. For example, entering 2
                        // stores ActSG 1, and the getter below shows 1 + 1 = 2 again.
                        if (val != 0) ActSG = val - 1;
                        else return false;
                    } catch (Exception) {
                        return false;
                    }
                    return true;
                },
                () => ActSG + 1, ActSG.GetType()));
        }
        #endregion

        public override CidBase PackToCid(CidBase cid) {
            var cidSettingControl = cid as CidSettingControl;
            if (cidSettingControl == null) throw new ArgumentException();
            cidSettingControl.numOfSGs = NumOfSGs;
            // Internal group 0 is written as actSG 1.
            cidSettingControl.actSG = ActSG + 1;
            return base.PackToCid(cid);
        }
        #endregion

        #region pars

        /// <summary>
        /// The initializer runs after the constructor has created the Parameters, and an actSG of 1
        /// becomes ActSG 0. A null elem throws on elem.desc, and an actSG of 0 underflows the uint
        /// subtraction.
        /// </summary>
        public static SettingControl GetSettingControl(CidSettingControl elem) {
            var ret = new SettingControl(""){
                Desc = elem.desc,
                NumOfSGs = elem.numOfSGs,
                ActSG = elem.actSG - 1
            };
            return ret;
        }
        #endregion
    }
}
