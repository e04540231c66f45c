/*
 * Timestamp data attribute that keeps its value as text, starting empty. SetValue stores the
 * ToString() form of whatever it is given without parsing it. Its own property entries are limited
 * to sAddr and Ix.
 */
using System.Collections.Generic;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeTimeStamp : ValueAttribute<string>
    {
        public override string AttributeType
        {
            get
            {
                return "Timestamp";
            }
        }
        public AttributeTimeStamp()
            : base()
        {
            Value = "";
            UpdateProperties();
        }
        public AttributeTimeStamp(AttributeTimeStamp attr)
            : base(attr)
        {
            UpdateProperties();
        }
        public override bool SetValue(object value)
        {
            if (value == null) return false;
            // A DateTime argument is kept as its ToString() text, which depends on the current
            // culture.
            return base.SetValue(value) && PropValueParam.SetValue(value.ToString());
        }

        public override bool SetValue(object value, int i)
        {
            if (value == null) return false;
            return base.SetValue(value, i) && PropValueParam.SetGroupValue(value.ToString(), i);
        }

        public override BaseElement61850 Clone()
        {
            var clone = new AttributeTimeStamp(this);
            CloneChilds(clone);
            return clone;
        }

        public override CidBase PackToCid()
        {
            var dai = new CidDai(null);
            return PackToCid(dai);
        }

        /// <summary>
        /// No call to base.CreatePropsParameters is made, so this override contributes only the
        /// sAddr and Ix entries to PropertiesParam.
        /// </summary>
        protected override void CreatePropsParameters()
        {
            var paramList = new List<PropParameter>()
            {
                CreateSAddrPropParameter(),
                CreateIxPropParameter()
            };
            PropertiesParam.AddRange(paramList);
        }
    }
}
