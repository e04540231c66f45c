/*
 * Shared base for P elements that keeps type and value as undoable parameters, exposes them as
 * editable property descriptors, and writes the type into a CidP when packing. Setting Type
 * rebuilds the descriptors through the virtual UpdateProperties, so a subclass can change its
 * choice lists for each type. The element's Name simply mirrors Type.
 */
namespace IEC61850TreeModel.Classes.IEC61850Project
{
    using System;
    using IEC61850.Cid;
    using IEC61850TreeModel.Enums;
    using MementoMaster.Classes;

    public class P_Base : BaseElement61850
    {
        public Parameter<string> TypeParam;
        public Parameter<string> ValueParam;
        protected PropParameter TypeParameter { get; set; }
        protected PropParameter ValueParameter { get; set; }

        public string Type
        {
            get => TypeParam.Value;
            set
            {
                TypeParam.Value = value;
                UpdateProperties();
            }
        }
        public string Value
        {
            get => ValueParam.Value;
            set => ValueParam.Value = value;
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            PropParameter p;
            TypeParameter = p = new PropParameter(this, "Type", o => {
                try
                {
                    var newType = o.ToString();
                    // Re-selecting the current type returns early and keeps Value; any other type
                    // empties Value after the Type setter has rebuilt the descriptors.
                    if (Type == newType) return true;
                    Type = newType;
                    Value = string.Empty;
                }
                catch { return false; }
                return true;
            }, () => Type, Type.GetType());
            AddReplaceProperty(p);

            ValueParameter = p = new PropParameter(this, "Value", o => {
                try
                {
                    Value = o.ToString();
                }
                catch { return false; }
                return true;
            }, () => Value, Value.GetType());
            AddReplaceProperty(p);
        }

        public override string Name
        {
            get => Type;
            // Writes are ignored, since the name is derived from Type.
            set { }
        }

        private void CreateParams()
        {
            TypeParam = CreateParameter<string>("");
            ValueParam = CreateParameter<string>("");
        }

        /// <summary>
        /// CreateParams must run before UpdateProperties, because building the descriptors reads
        /// Type and Value through these parameters.
        /// </summary>
        public P_Base(Node61850Type type) : base(type)
        {
            CreateParams();
            UpdateProperties();
        }

        public P_Base(P_Base node) : base(node)
        {
            CreateParams();
            Type = node.Type;
            Value = node.Value;
            UpdateProperties();
        }

        public override CidBase PackToCid()
        {
            // Sends a new CidP through the virtual overload, so a subclass writes its value before
            // this class writes the type.
            var cidp = new CidP(null);
            return PackToCid(cidp);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var cidp = cid as CidP;
            if (cidp == null) throw new ArgumentException();

            cidp.type = Type;

            return base.PackToCid(cidp);
        }
    }
}
