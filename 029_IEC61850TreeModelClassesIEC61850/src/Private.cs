/*
 * A Private node holding a type name, a source and raw inner XML text, loaded from and packed to
 * CidPrivate; the type is checked by the normalizedString verifier.
 */
namespace IEC61850TreeModel.Classes.IEC61850Project
{
    using System;
    using MementoMaster.Classes;
    using IEC61850.Cid;
    using IEC61850TreeModel.Enums;
    using MementoMaster.Interfaces;
    using IEC61850.Types;

    public class Private : BaseElement61850
    {
        public Parameter<string> TypeParam;
        public Parameter<string> SourceParam;
        public Parameter<string> TextParam;

        public string Type
        {
            get => TypeParam.Value;
            set => TypeParam.Value = value;
        }
        public string Source
        {
            get => SourceParam.Value;
            set => SourceParam.Value = value;
        }

        public string Text
        {
            get => TextParam.Value;
            set => TextParam.Value = value;
        }

        public Private() : base(Node61850Type.Private)
        {
            TypeParam = CreateParameter<string>("", Veryfyers.normalizedString);
            TypeParam.Name = "Type";
            SourceParam = CreateParameter<string>("");
            TextParam = CreateParameter<string>("");
            UpdateProperties();
        }

        public override void LoadFromCid(CidBase cidBase)
        {
            var cid = cidBase as CidPrivate;
            // The type check runs before base.LoadFromCid, so a wrong or null argument changes
            // nothing.
            if (cid == null) throw new ArgumentException("cid");
            base.LoadFromCid(cidBase);
            Type = cid.typeName;
            Source = cid.source;
            // Text holds the inner XML as one string, and PackToCid writes that same string back.
            Text = cid.InnerXml;
        }

        public static Private GetPrivate(CidPrivate elem)
        {
            // With a null elem, LoadFromCid throws ArgumentException rather than returning null.
            var result = new Private();
            result.LoadFromCid(elem);
            return result;
        }

        public override CidBase PackToCid()
        {
            var cidp = new CidPrivate(null);
            return PackToCid(cidp);
        }

        public override CidBase PackToCid(CidBase cidBase)
        {
            var cid = cidBase as CidPrivate;
            if (cid == null) throw new ArgumentException();
            // These fields are written before the base overload finishes the same node.
            cid.typeName = Type;
            cid.source = Source;
            cid.InnerXml = Text;
            return base.PackToCid(cid);
        }
    }
}
