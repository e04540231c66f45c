/*
 * The non-generic ValueAttribute lets callers test for a value-holding attribute without knowing
 * T. ValueAttribute<T> keeps its data in a Parameter<T> with a count of group slots and an active
 * index. Value goes through the parameter's Value, and group access goes through GetValue and
 * SetValue with an index. Both setters skip equal values and otherwise raise ValueChangedHandler.
 * UpdateProperties builds the editable property parameters, and PackToCid writes the values as Val
 * children.
 */
using System;
using System.Collections.Generic;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;
using MementoMaster.Interfaces;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public abstract class ValueAttribute : Attribute61850
    {
        public Type ValType { get; protected set; }

        protected ValueAttribute(ValueAttribute attr) : base(attr)
        {

        }

        protected ValueAttribute()
        {

        }
    }
    public abstract class ValueAttribute<T> : ValueAttribute
    {
        public Parameter<T> ValueParam;
        public event EventHandler ValueChangedHandler;
        /// <summary>
        /// Assigning a value equal to the current one raises no event.
        /// </summary>
        public T Value
        {
            get { return ValueParam.Value; }
            set
            {
                if (Equals(ValueParam.Value, value))
                    return;
                ValueParam.Value = value;
                OnValueChanged();
            }
        }

        public void OnValueChanged()
        {
            ValueChangedHandler?.Invoke(this,EventArgs.Empty);
        }

        /// <summary>
        /// Same equality check for a single group slot.
        /// </summary>
        protected void SetGroupValue(T obj, int group)
        {
            if (Equals(ValueParam.GetValue(group), obj))
                return;
            ValueParam.SetValue(group, obj);
            OnValueChanged();
        }

        public override object GetValue()
        {
            return Value;
        }

        public override object GetValue(int i)
        {
            return ValueParam.GetValue(i);
        }

        /// <summary>
        /// GetDA assigns this before its per-group SetValue loop, which sizes the slots to the
        /// number of Val entries.
        /// </summary>
        public override int GroupsCount
        {
            get { return ValueParam.ValuesCount; }
            set { ValueParam.ValuesCount = value; }
        }

        public override void SetActiveGroup(int i)
        {
            ValueParam.ActiveValueIndex = i;
        }

        /// <summary>
        /// The slot count is set before the slots are copied, then the active index follows. Value
        /// is assigned last; no handler is attached to the new object yet.
        /// </summary>
        protected ValueAttribute(ValueAttribute<T>  attr) : base(attr)
        {
            CreateParams();
            this.ValType = typeof(T);
            ValueParam.ValuesCount = attr.ValueParam.ValuesCount;
            for (int i = 0; i < attr.ValueParam.ValuesCount; i++)
                ValueParam.SetValue(i, attr.ValueParam.GetValue(i));
            ValueParam.ActiveValueIndex = attr.ValueParam.ActiveValueIndex;
            this.Value = attr.Value;
        }

        protected ValueAttribute()
        {
            CreateParams();
            this.ValType = typeof(T);
        }

        /// <summary>
        /// The setters use (T)o, which for a boxed value needs the exact type. A boxed int given to
        /// a uint attribute throws, is caught, and returns false, which is why GetDA parses into
        /// specific types.
        /// </summary>
        public override void UpdateProperties()
        {
            base.UpdateProperties();
            Type type = typeof(T);
            PropValueParam = new PropParameter(this, propValueName, o =>
            {
                try
                {
                    Value = (T)o;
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
                    SetGroupValue((T)o, i);
                }
                catch
                {
                    return false;
                }
                return true;
            }, GetValue);

            CreatePropsParameters();
        }
        /// <summary>
        /// Runs at the end of UpdateProperties, after the base rebuilt the list, and appends sAddr,
        /// valKind and ix; it is virtual so subclasses can change this set.
        /// </summary>
        protected virtual void CreatePropsParameters()
        {
            var props = new List<PropParameter>()
            {
                CreateSAddrPropParameter(),
                CreateValKindPropParameter(),
                CreateIxPropParameter()
            };
            PropertiesParam.AddRange(props);

        }

        protected PropParameter CreateIxPropParameter()
        {
            return new PropParameter(this, "ix", o =>
            {
                try
                {
                    Ix = (uint)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => Ix, Ix.GetType(), false, null, null);
        }

        protected PropParameter CreateValKindPropParameter()
        {
            return new PropParameter(this, "valKind", o =>
            {
                try
                {
                    ValKind = (ValKindEnum)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => ValKind, ValKind.GetType(), false, null, null);
        }

        protected PropParameter CreateSAddrPropParameter()
        {
            return new PropParameter(this, "sAddr", o =>
            {
                try
                {
                    sAddr = (string)o;
                }
                catch
                {
                    return false;
                }
                return true;

            }, () => sAddr, sAddr.GetType(), false, null, null);
        }

        void CreateParams()
        {
            ValueParam = CreateParameter<T>();
        }

        /// <summary>
        /// A Dbpos or Check attribute under a DevContainer whose SaveDbposCheckRule is false writes
        /// no Val at all. An SG attribute with more than one group writes one Val per group with a
        /// 1-based sGroup, so three groups give 1, 2 and 3. Everything else writes a single Val
        /// from Value, with null becoming an empty string. The DAI fields are then filled by the
        /// base.
        /// </summary>
        public override CidBase PackToCid(CidBase cid)
        {
            if (cid == null) throw new ArgumentException();
            bool dbCheckRule;
            if (bType == BType.Dbpos || bType == BType.Check)
            {
              var modeIni =  GetParent<DevContainer>();
              dbCheckRule = modeIni!=null && !modeIni.SaveDbposCheckRule;
            }
            else
                dbCheckRule = false;

            if (dbCheckRule)
                return base.PackToCid(cid);
            if (IsGroupSupport && GroupsCount > 1)
            {
                for (int i = 0; i < GroupsCount; i++)
                {
                    var childCid = new CidVal(null);
                    childCid.value = GetValue(i)?.ToString() ?? string.Empty;
                    childCid.sGroup = (uint)(i + 1);
                    cid.AddChild(childCid);
                }
            }
            else
            {
                var childCid = new CidVal(null);
                childCid.value = Value?.ToString() ?? string.Empty;
                cid.AddChild(childCid);
            }
            return base.PackToCid(cid);
        }
    }

}
