/*
 * Enumerated attribute whose value is one text out of a fixed list of ord/text pairs. Both the
 * single and group setters accept only texts in that list and return false otherwise. A new
 * attribute starts at the first text. Value changes are reported to
 * IEC61850StructureBuilder.AttributeValueChanged, and GetValues offers the allowed texts for
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using MementoMaster.Classes;
using MementoMaster.Interfaces;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class EDAttribute : ValueAttribute<string>
    {
        /// <summary>
        /// Keeps the ords; the values list holds only the texts in the same order, and the stored
        /// value is the text, not the ord.
        /// </summary>
        public List<KeyValuePair<int,string>> ValList = new List<KeyValuePair<int, string>>();
        public List<string> Values { get { return values; } }
        private readonly List<string> values = new List<string>();

        /// <summary>
        /// A null list returns early, so no handler is attached and UpdateProperties never runs.
        /// PropValueParam stays null and every SetValue fails the base guard.
        /// </summary>
        public EDAttribute(List<KeyValuePair<int,string>> vals) : base()
        {
            if (vals == null)
                return;

            this.ValList.AddRange(vals);
            values.AddRange(ValList.Select(x=>x.Value));
            // The handler is attached only after this line, so choosing the initial default sends
            // no notification to the builder.
            Value = Values.FirstOrDefault();

            ValueChangedHandler += IEC61850StructureBuilder.AttributeValueChanged;
            this.UpdateProperties();
        }

        /// <summary>
        /// The base copy constructor already copied the stored values, before the handler is
        /// attached here.
        /// </summary>
        public EDAttribute(EDAttribute attr) : base(attr)
        {
            this.ValList.AddRange(attr.ValList);
            values.AddRange(ValList.Select(x => x.Value));

            ValueChangedHandler += IEC61850StructureBuilder.AttributeValueChanged;

            this.UpdateProperties();
        }

        /// <summary>
        /// The base call builds the generic value parameter and the sAddr, valKind and ix entries;
        /// this then replaces the value parameter with one that validates against Values. A
        /// non-string argument fails the cast, is caught, and returns false.
        /// </summary>
        public override void UpdateProperties()
        {
            base.UpdateProperties();
            Type type = typeof(string);
            PropValueParam = new PropParameter(this, propValueName, o =>
            {
                try
                {
                    var val = (string)o;
                    if (!Values.Contains(val))
                        return false;
                    Value = val;
                }
                catch
                {
                    return false;
                }
                return true;
            },
            () => Value,
            type, true, (o, i) =>
            {
                try
                {
                    var val = (string)o;
                    if (!Values.Contains(val))
                        return false;
                    SetGroupValue(val, i);
                }
                catch
                {
                    return false;
                }
                return true;
            }, GetValue)
            {
                GetValues = () =>
                {
                    var res = new List<object>();
                    res.AddRange(Values.Select(s => (object)s));
                    return res;
                }
            };
        }

        /// <summary>
        /// The value is converted with ToString before lookup and must match an allowed text
        /// exactly, since List.Contains is case-sensitive for strings.
        /// </summary>
        public override bool SetValue(object value)
        {
            if (value == null)
                return false;
            return base.SetValue(value) && PropValueParam.SetValue(value.ToString());
        }
        public override bool SetValue(object value, int i)
        {
            if (value == null)
                return false;
            return base.SetValue(value, i) &&
                   PropValueParam.SetGroupValue(value.ToString(), i);
        }

        public override BaseElement61850 Clone()
        {
            var res = new EDAttribute(this);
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
