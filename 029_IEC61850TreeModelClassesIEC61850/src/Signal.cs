/*
 * Links a tree attribute to an object in the enclosing DevContainer's collections, identified by
 * Type, Index and SubIndex, and serializes Index, SubIndex and AttrType to a CidSignal.
 * OnRecalcParams derives Path and the indexes from the attribute and the current ObjectValue.
 * OnLinkExternObject resolves the indexes back to an object and removes the signal when none is
 * found. For value attributes, SyncSignal creates companion t and q signals in the same
 * SignalsContainer that share its object and Type; SignalsContainer removes those companions
 * together with the signal.
 */
using System;
using System.Linq;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project {
    public class Signal : LinkPrivate {
        public Parameter<ObjectTypesEnum> TypeParamSecond;
        public Parameter<object> ObjectValueSecondParam;
        public Parameter<AttrType> AttrTypeParam;
        /// <summary>
        /// The companion signals created by SyncSignal; they stay null until a sync finds matching
        /// attributes.
        /// </summary>
        public Parameter<Signal> SignalQParam;
        public Parameter<Signal> SignalTParam;

        #region Props
        public ObjectTypesEnum TypeSecond {
            get { return TypeParamSecond.Value; }
            set { TypeParamSecond.Value = value; }
        }
        public object ObjectValueSecond {
            get { return ObjectValueSecondParam.Value; }
            set { ObjectValueSecondParam.Value = value; }
        }
        public AttrType AttrType {
            get { return AttrTypeParam.Value; }
            set { AttrTypeParam.Value = value; }
        }
        public Signal SignalQ {
            get { return SignalQParam.Value; }
            set { SignalQParam.Value = value; }
        }
        public Signal SignalT {
            get { return SignalTParam.Value; }
            set { SignalTParam.Value = value; }
        }
        #endregion

        public override void UpdateProperties() {
            // Base is not called and all entries are cleared, so a Signal exposes no editable
            // properties.
            PropertiesParam.Clear();
     
        }

        public Signal() : base(Node61850Type.Signal) {
            UpdateProperties();
        }

        protected override void CreateParameters() {
            base.CreateParameters();
            // TypeParam is created here with default None, and AttrType defaults to Value.
            TypeParam               = CreateParameter<ObjectTypesEnum>(ObjectTypesEnum.None);
            AttrTypeParam           = CreateParameter<AttrType>(AttrType.Value);
            TypeParamSecond         = CreateParameter<ObjectTypesEnum>(ObjectTypesEnum.None);
            ObjectValueSecondParam  = CreateParameter<object>();
            SignalQParam            = CreateParameter<Signal>();
            SignalTParam            = CreateParameter<Signal>();
        }

        #region pars
        internal static BaseElement61850 GetSignal(CidSignal cidSignal) {
            var ret = new Signal();
            // A null or non-CidSignal argument makes LoadFromCid throw ArgumentException.
            ret.LoadFromCid(cidSignal);
            return ret;
        }
        public override void LoadFromCid(CidBase cid) {
            var signal = cid as CidSignal;
            if (signal == null) throw new ArgumentException("cid");
            // Base loading runs first, then index, subIndex and attrType are set from the
            // CidSignal.
            base.LoadFromCid(cid);
            Index       = signal.index;
            SubIndex    = signal.subIndex;
            AttrType    = signal.attrType;
        }
        #endregion
        

        #region overrides
        public override CidBase PackToCid() {
            return PackToCid(new CidSignal(null));
        }

        #region Sync
        protected override void OnRecalcParams() {
            var dev = GetParent<DevContainer>();
            // Without a DevContainer or an Attribute, the signal resets to the unlinked state:
            // empty Path, type None, both indexes −1 and AttrType Value.
            if (dev == null || Attribute == null) {
                Path = "";
                Type = ObjectTypesEnum.None;
                Index = SubIndex = -1;
                AttrType = AttrType.Value;
            } else {
                var ld = Attribute.GetParent<AnyLN>();
                // Path becomes relative to the enclosing AnyLN, using '.' separators. For example,
                // attribute path "LD/LN1$ST$Pos$stVal" under LN path "LD/LN1" gives
                // "ST.Pos.stVal". Without an AnyLN parent, Path is left as it was.
                if(ld != null) Path = Attribute.Path.Replace(ld.Path + "$", "").Replace('$', '.');
                var objects = GetObjList();
                // When no collection is found, Index and SubIndex keep their previous values.
                if (objects != null) {
                    Index = objects.Index(ObjectValue);
                    SubIndex = objects.SubIndex(ObjectValue);                    
                }
            }
        }
        private ObjectCollection GetObjList() {
            var dev = GetParent<DevContainer>();
            if(dev == null || Attribute == null) return null;
            // Mmxu and Mmxn signals index into the Mv collection, and every other type uses its
            // own collection.
            switch (Type) {
                case ObjectTypesEnum.Mmxu:
                case ObjectTypesEnum.Mmxn:
                    return dev.GetObjects(ObjectTypesEnum.Mv);
                default:
                    return dev.GetObjects(Type);
            }
        }
        protected override void OnLinkExternObject() {
            var objects = GetObjList();
            // The null-conditional call sends a missing collection down the same path as a missing
            // object.
            var o = objects?.GetObject(Index, SubIndex);
            if (o != null) {
                ObjectValue = o;
            } else {
                ObjectValue = null;
                // A signal whose indexes no longer resolve clears its object and removes itself
                // from the tree.
                Remove();
            }
        }
        #endregion
        
        public override void SyncSignal() {
            // Only value attributes get companions; for any other attribute, or with no
            // SignalsContainer parent, nothing happens.
            if (Attribute != null && Attribute.IsValueAttribute) {
                var signalContainer = Parent as SignalsContainer;
                if (signalContainer != null) {
                    var ldev = SignalsTypes.GetParentDataObject(Attribute);
                    var index = signalContainer.SubElements.IndexOf(this);
                    var attributes = ldev.GetAllSubElements<Attribute61850>().ToList();
                    Attribute61850 temp;
                    // The first IsT attribute under the data object is used. An existing SignalT
                    // is reused, so repeated syncs do not insert duplicates.
                    temp = attributes.FirstOrDefault(x => x.IsT);
                    if (temp != null) {
                        if (SignalT == null) {
                            SignalT = new Signal { AttrType = AttrType.t };
                            // Both inserts use index + 1, so when both companions are created the
                            // order becomes this signal, Q, then T.
                            signalContainer.InsertElement(SignalT, index + 1);
                        }
                        // Attribute, ObjectValue and Type are copied again on every sync, so the
                        // companions follow changes to this signal.
                        SignalT.Attribute = temp;
                        SignalT.ObjectValue = ObjectValue;
                        SignalT.Type = Type;
                    }
                    temp = attributes.FirstOrDefault(x => x.IsQ);
                    if (temp != null) {
                        if (SignalQ == null) {
                            SignalQ = new Signal { AttrType = AttrType.q };
                            signalContainer.InsertElement(SignalQ, index + 1);
                        }
                        SignalQ.Attribute = temp;
                        SignalQ.ObjectValue = ObjectValue;
                        SignalQ.Type = Type;
                    }
                }
            }
        }
        #endregion

        public override CidBase PackToCid(CidBase cid) {
            var cidSignal = cid as CidSignal;
            // Only a CidSignal is accepted; index, subIndex and attrType are written before base
            // packing.
            if (cidSignal == null) throw new ArgumentException();
            cidSignal.index = Index;
            cidSignal.subIndex = SubIndex;
            cidSignal.attrType = AttrType;
            return base.PackToCid(cid);
        }

        public override string ToString() {
            // Produces the type description followed by a colon and ObjectValue.
            return string.Format("{0}:{1}", GetSignalTypeDescription(Type), ObjectValue);
        }

        public override void AfterAdded() {
            // Companions are created as soon as the signal has been added.
            base.AfterAdded();
            SyncSignal();
        }
    }
}
