/*
 * Represents a P element whose type comes from the predefined P type list and whose value is free
 * text, converting to and from CidP, with P_Base holding the shared type logic.
 */
namespace IEC61850TreeModel.Classes.IEC61850Project
{
    using System;
    using System.Linq;
    using IEC61850.Cid;
    using static IEC61850.CidEnums;
    using IEC61850TreeModel.Enums;
    using IEC61850.Types;

    public class P : P_Base
    {
        public override void UpdateProperties()
        {
            base.UpdateProperties();
            // Runs on each Type change through the P_Base setter, so the type descriptor keeps
            // offering the predefined list.
            TypeParameter.GetValues = () => PredefinedPTypeEnumValueList.Select(x => (object)x).ToList();
        }

        public P() : base(Node61850Type.P)
        {
            TypeParam.ValueVerifyer = Veryfyers.tPTypeEnum;
            Type = PredefinedPTypeEnumValueList.FirstOrDefault();
        }

        public P(P node) : base((P_Base)node)
        {
            Type = node.Type;
        }

        public P(CidP elem) : this()
        {
            Type = elem.type;
            Value = elem.Value;
        }

        public static P GetP(CidP elem)
        {
            if (elem == null) return null;
            return new P(elem);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var cidp = cid as CidP;
            if (cidp == null) throw new ArgumentException();

            // Value is written here; the base overload then fills in the type.
            cidp.Value = Value;

            return base.PackToCid(cidp);
        }

    }
}
