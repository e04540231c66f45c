/*
 * A physical connection node with a constant name and a type attribute, converted to and from
 * CidPhysConn; when created as new, it is seeded with a default Port child.
 */
namespace IEC61850TreeModel.Classes.IEC61850Project
{
    using System;
    using System.Linq;
    using MementoMaster.Classes;
    using IEC61850.Cid;
    using static IEC61850.CidEnums;
    using IEC61850TreeModel.Enums;
    using IEC61850.Types;

    public class PhysConn : UnNaming
    {
        public Parameter<string> TypeParam;
        public override string Name
        {
            // The name is constant and assignments are ignored.
            get => "PhysConn";
            set { }
        }

        public string Type
        {
            get => TypeParam.Value;
            set => TypeParam.Value = value;
        }

        public PhysConn(bool isNew = false) : base(Node61850Type.PhysConn)
        {
            // With isNew the connection starts with a single Port child.
            if (isNew) AddElement(new P_PhysConn() { Type = PredefinedPTypePhysConnEnum.Port.ToString(), Value = "Ethernet 1" });
            TypeParam = CreateParameter<string>(PredefinedPhysConnTypeEnum.Connection.ToString(), Veryfyers.tPhysConnTypeEnum);
            TypeParam.Name = "Type";
            UpdateProperties();
        }

        /// <summary>
        /// Only desc and type are copied; no child P elements are created here.
        /// </summary>
        public PhysConn(CidPhysConn elem) : this(false)
        {
            Desc = elem.desc;
            Type = elem.type;
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            // The choices are boxed enum values; the setter stores o.ToString(), so picking
            // Connection stores "Connection".
            AddReplaceProperty(new PropParameter(this, "Type", o =>
            {
                try
                {
                    Type = o.ToString();
                }
                catch { return false; }
                return true;
            }, () => Type, Type.GetType())
            { AllowManualEdit = true, GetValues = () => (Enum.GetValues(typeof(PredefinedPhysConnTypeEnum)).Cast<PredefinedPhysConnTypeEnum>().Select(x => (object)x)).ToList() });
        }

        public static PhysConn GetPhysConn(CidPhysConn elem)
        {
            // Returns null for a null element instead of throwing.
            if (elem == null) return null;
            return new PhysConn(elem);
        }

        public override CidBase PackToCid()
        {
            var cidp = new CidPhysConn(null);
            return PackToCid(cidp);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var cidPhysConn = cid as CidPhysConn;
            // A target that is not a CidPhysConn throws before anything is written.
            if (cidPhysConn == null) throw new ArgumentException();
            cidPhysConn.type = Type;
            return base.PackToCid(cid);
        }
    }
}
