/*
 * A named sub-network node with a string Type, checked by a normalizedString verifier, and an
 * optional BitRate child. UpdateProperties drops the inherited path entry and adds Type plus a
 * "Use BitRate" switch that adds or removes the BitRate child and then rebuilds the list. It also
 * merges the first BitRate's own entries and files every uncategorized entry under
 * "categoryIEC61850". A new instance gets a default name and one ConnectedAP. The Cid constructor
 * copies desc, name, type and an optional BitRate, and PackToCid writes only type before base
 * packing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IEC61850.Cid;
using IEC61850.Types;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project {
    public class SubNetwork : Naming {
        public Parameter<string> TypeParam;

        public string Type {
            get { return TypeParam.Value; }
            set { TypeParam.Value = value; }
        }

        #region UpdProps
        public override void UpdateProperties() {
            base.UpdateProperties();
            RemoveParam(PathParam);
            // The Type entry is skipped while TypeParam is still null.
            if(TypeParam != null) AddReplaceProperty(new PropParameter(this, "Type", 
                    o => {
                        try {
                            Type = (string) o;
                        } catch (Exception) {
                            return false;
                        }
                        return true;
                    },
                    () => Type, Type.GetType()));
            AddReplaceProperty(new PropParameter(this, "Use BitRate",
                o => {
                    try {
                        // True adds a BitRate only if none exists, so setting true twice adds one
                        // child. False removes every BitRate child directly from SubElements.
                        if ((bool)o) {
                            if(!SubElements.OfType<BitRate>().Any()) AddElement(new BitRate() {Name = "BitRate"});
                        } else {
                            foreach (var bitRate in SubElements.OfType<BitRate>().ToList()) SubElements.Remove(bitRate);
                        }
                        // Rebuilding the list makes the BitRate's properties appear or vanish
                        // along with the child.
                        UpdateProperties();
                    } catch (Exception) {
                        return false;
                    }
                    return true;
                },
                () => SubElements.OfType<BitRate>().Any(), typeof(bool)));
            var bit = SubElements.OfType<BitRate>().FirstOrDefault();
            // Only the first BitRate's entries are merged into this node's list.
            bit?.PropertiesParam.ForEach(AddReplaceProperty);

            PropertiesParam.Where(x => string.IsNullOrEmpty(x.Category)).ToList().ForEach(x => x.Category = "categoryIEC61850");
            OnPropChanged();
        }
        #endregion

        #region pars

        public static SubNetwork GetSubNetwork(CidSubNetwork elem) {
            // A null element returns null instead of throwing.
            if (elem == null) return null;
            var ret = new SubNetwork(elem);
            return ret;
        }
        /// <summary>
        /// Calling this(false) avoids adding a default ConnectedAP. UpdateProperties runs again
        /// after the BitRate is added so its entries are merged.
        /// </summary>
        public SubNetwork(CidSubNetwork elem) : this(false) {
            Desc = elem.desc;
            Name = elem.name;
            Type = elem.type;
            if (elem.BitRate != null) {
                AddElement(BitRate.GetBitRate(elem.BitRate));
                UpdateProperties();
            }
        }
        #endregion


        public SubNetwork(bool isNew = false) : base(Node61850Type.SubNetwork) {
            // Type starts as an empty string.
            TypeParam = CreateParameter<string>("", Veryfyers.normalizedString);
            TypeParam.Name = "Type";
            if (isNew) {
                Name = "SubNetwork";
                // The child is added before UpdateProperties, which then sees the final
                // SubElements.
                AddElement(new ConnectedAP (isNew));
            }
            UpdateProperties();
        }
        
        #region overrides


        public override CidBase PackToCid() {
            var retCid = new CidSubNetwork(null);
            return PackToCid(retCid);
        }

        public override CidBase PackToCid(CidBase cid) {
            var cidSubNetwork = cid as CidSubNetwork;
            // Only a CidSubNetwork is accepted; any other type, or null, throws ArgumentException.
            if (cidSubNetwork == null) throw new ArgumentException();
            cidSubNetwork.type = Type;
            return base.PackToCid(cid);
        }
        #endregion

    }
}
