/*
 * String attribute that differs from AttributeString only by reporting the type name "ObjRef"; its
 * constructor hands the default text straight to the base.
 */
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeObjRef : AttributeString
    {
        public override string AttributeType
        {
            get
            {
                return "ObjRef";
            }
        }
        public AttributeObjRef(string defVal = "") : base(defVal) { }
    }
}
