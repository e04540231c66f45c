/*
 * Boolean data attribute, reported as a Discrete signal with type label "BOOL". Both SetValue
 * overloads first pass the base guard, then convert through ToString and bool.TryParse. That means
 * a bool or text such as "True" is accepted, while "1" fails and nothing is stored. Each
 * constructor runs UpdateProperties, so the value setters exist before any SetValue call.
 */
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850.Types;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;
using MementoMaster.Interfaces;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeBool : ValueAttribute<bool>
    {

        public override string AttributeType
        {
            get
            {
                return "BOOL";
            }
        }
        public AttributeBool(bool defVal = false) : base()
        {
            this.Value = defVal;
            this.UpdateProperties();
        }

        public override bool SetValue(object value)
        {
            if (value == null)
                return false;
            return base.SetValue(value) &&
                   bool.TryParse(value.ToString(), out bool b) && PropValueParam.SetValue(b);
        }

        /// <summary>
        /// A null value returns false before the guard. A parse failure short-circuits before the
        /// group is written.
        /// </summary>
        public override bool SetValue(object value, int i)
        {
            if (value == null)
                return false;
            return base.SetValue(value, i) &&
                   bool.TryParse(value.ToString(), out bool b) && PropValueParam.SetGroupValue(b, i);
        }

        /// <summary>
        /// The stored values were copied by the ValueAttribute&lt;bool&gt; copy constructor;
        /// UpdateProperties rebuilds the property parameters bound to this new instance.
        /// </summary>
        public AttributeBool(AttributeBool attr) : base(attr)
        {
            this.UpdateProperties();
        }

        /// <summary>
        /// Child elements are copied after the attribute itself.
        /// </summary>
        public override BaseElement61850 Clone()
        {
            var res = new AttributeBool(this);
            CloneChilds(res);
            return res;
        }

        public override TypeSignal TypeSignal
        {
            get
            {
                return TypeSignal.Discrete;
            }
        }
    }
}
