/*
 * Models a P element under a physical connection whose value, for the Port type, is one entry of
 * the PhysConn object list of the enclosing DevContainer, stored in the CidP as an index into that
 * list. Loading keeps the raw CID text until OnLinkExternObject resolves it against the list, and
 * packing turns the chosen text back into an index. Other types keep plain text. Edits through the
 * Value descriptor pass through VerifyValue, which checks the other P_PhysConn values in the
 * nearest SubNetwork.
 */
namespace IEC61850TreeModel.Classes.IEC61850Project
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using IEC61850.Cid;
    using static IEC61850.CidEnums;
    using IEC61850TreeModel.Enums;
    using IEC61850.Types;

    public class P_PhysConn : P_Base
    {
        /// <summary>
        /// Raw value read from the CidP; it is only turned into Value once the element is linked.
        /// </summary>
        private string cidValue { get; }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            TypeParameter.GetValues = () => (Enum.GetValues(typeof(PredefinedPTypePhysConnEnum)).Cast<PredefinedPTypePhysConnEnum>().Select(x => x.ToString()) as IEnumerable<object>).ToList();

            // Replaces the base Value descriptor so edits pass through VerifyValue.
            AddReplaceProperty(ValueParameter = new PropParameter(this, "Value", o => VerifyValue(o), () => Value, Value.GetType()));
            if (Type == port) ValueParameter.GetValues = GetObjList;
        }
        /// <summary>
        /// Field initializers run before the base constructor, so this is already set when the base
        /// constructor calls UpdateProperties.
        /// </summary>
        protected string port = PredefinedPTypePhysConnEnum.Port.ToString();
        public P_PhysConn() : base(Node61850Type.P_PhysConn)
        {
            TypeParam.ValueVerifyer = Veryfyers.tPTypePhysConnEnum;
            Type = PredefinedPTypePhysConnEnum.Port.ToString();
        }

        public P_PhysConn(CidP elem) : this()
        {
            Type = elem.type;
            cidValue = elem.Value;
        }

        public static P_PhysConn GetP(CidP elem)
        {
            if (elem == null) return null;
            return new P_PhysConn(elem);
        }

        protected override void OnLinkExternObject()
        {
            base.OnLinkExternObject();
            if (Type == port)
            {
                ValueParameter.GetValues = GetObjList;
                var data = GetObjList();
                // Example: list [A, B] and cidValue "1" give Value "B"; "2", "-1" or non-numeric
                // text give an empty Value.
                if (data != null && int.TryParse(cidValue, out int num) && data.Count > num && !(num < 0))
                    Value = data[num].ToString();
                else Value = string.Empty;
            }
            else Value = cidValue;
        }

        public List<object> GetObjList()
        {
            var ct = this.GetParent<DevContainer>();
            return ct?.GetObjects(ObjectTypesEnum.PhysConn).GetValues();
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var cidp = cid as CidP;
            if (cidp == null) throw new ArgumentException();

            if(Type == port)
            {
                var list = GetObjList();
                if (list != null && list.Any())
                {
                    // Example: list [A, B] and Value "B" store "1"; a Value not in the list stores
                    // an empty string.
                    int num = GetObjList().Select(x => x.ToString()).ToList().IndexOf(Value);
                    cidp.Value = (num >= 0) ? num.ToString() : string.Empty;
                }
                else cidp.Value = string.Empty;
            }
            else cidp.Value = Value;
            return base.PackToCid(cidp);
        }

        private bool VerifyValue(object o)
        {
            bool isOther(P_PhysConn x) => !ReferenceEquals(x, this);
            try
            {
                var dev = this.GetParent<SubNetwork>();
                var values = dev?.GetAllSubElements<P_PhysConn>()
                    .Where(isOther)
                    .Select(x => x.Value);
                // A value already used by another P_PhysConn in the SubNetwork is not applied, yet
                // the method still returns true; a null argument throws inside and yields false.
                if (values == null || !values.Contains(o.ToString()))
                    Value = o.ToString();
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
