/*
 * ProjectUnit adds name, comment and tag parameters to Unit, plus a PropParameter list for the
 * editable properties. UpdateProperties clears that list. AddReplaceProperty and RemoveProperty
 * edit the list by property name. PropParameter wraps getter and setter delegates for one value,
 * with optional group delegates and a source of allowed values. Its ReadOnly flag hides both
 * setters without discarding them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MementoMaster.Classes;
using MementoMaster.Interfaces;
using IEC61850.Types;

namespace IEC61850TreeModel.Classes
{
    public class ProjectUnit:Unit
    {
        public Object Tag
        {
            get { return TagParam.Value; }
            set { TagParam.Value = value; }
        }
        public virtual String Name
        {
            // Trim applies only on read, so the stored value keeps any surrounding spaces.
            get { return NameParam.Value.Trim(); }
            set { NameParam.Value = value; }
        }
        protected PropParameter NameProperty { get; set; }
        public String Comment
        {
            get { return CommentParam.Value; }
            set { CommentParam.Value = value; }
        }
        public Parameter<Object> TagParam;
        public Parameter<String> NameParam;
        public Parameter<String> CommentParam;

        public ProjectUnit()
        {
            // The name parameter is checked by the normalizedString verifier and is itself named
            // "Name".
            NameParam = CreateParameter(String.Empty, Veryfyers.normalizedString);
            NameParam.Name = "Name";
            CommentParam = CreateParameter(String.Empty);
            TagParam = CreateParameter<Object>(null);
        }

        public void RemoveProperty(PropParameter prop)
        {
            PropertiesParam.Remove(prop);
        }
        public void RemoveProperty(String name)
        {
            // Only the first property with that name is removed.
            PropParameter prop = PropertiesParam.FirstOrDefault(x => x.Name == name);
            RemoveProperty(prop);
        }

        public void AddReplaceProperty(PropParameter prop)
        {
            // A null property is ignored.
            if (prop == null) return;
           
            PropParameter prop1 = PropertiesParam.ToList().FirstOrDefault(x => x.Name == prop.Name);
            if (prop1==null)
                PropertiesParam.Add(prop);
            else
            {
                // A same-named entry is replaced in place, so order is kept: [A, B, C] with a new
                // B becomes [A, B', C]. A new name is appended.
                int index = PropertiesParam.LastIndexOf(prop1);
                PropertiesParam.RemoveAt(index);
                PropertiesParam.Insert(index, prop);
            }
        }
        protected void OnPropChanged()
        {
            // Copying the delegate to a local before the null check keeps it from changing between
            // check and call; the event args passed are null.
            EventHandler eh = PropertiesChangedHandler;
            if (eh != null) eh(this, null);
        }
        public EventHandler PropertiesChangedHandler;

        public readonly List<PropParameter> PropertiesParam = new List<PropParameter>();
        public virtual void UpdateProperties()
        {
            // The base version only clears the list; overrides can rebuild it after this call.
            PropertiesParam.Clear();
        }
    }
    // GetValue/SetValue/GetGroupValue/SetGroupValue/GetValues: declared in CopyDelegates.cs (the form callers use)

    public class PropParameter
    {
        public Object Owner { get; private set; }
        public String Name { get; set; }
        public String Desc { get; private set; }
        public String Category { get; set; }
        public Boolean Localizable { get; private set; }
        public GetValue GetValue { get; private set; }

        private SetValue setValue;
        /// <summary>
        /// While ReadOnly is true this returns null, but the stored setter is kept, so clearing
        /// ReadOnly restores it.
        /// </summary>
        public SetValue SetValue { get { return ReadOnly ? null : setValue; }}

        public GetGroupValue GetGroupValue { get; private set; }
        private SetGroupValue setGroupValue;
        public SetGroupValue SetGroupValue { get { return ReadOnly ? null : setGroupValue; } }
        public System.Type Type { get; private set; }
        public GetValues GetValues { get; set; }
        public Boolean ReadOnly { get; set; }
        public Boolean AllowManualEdit { get; set; }
        public List<Object> Values
        {
            get
            {
                // GetValues is called on every read; without it, a new empty list is returned.
                return GetValues != null ? GetValues() : new List<object>();
            }
        }

        public PropParameter(Object owner, String name, SetValue setter, GetValue getter,
            System.Type type, Boolean localizable = true,
            SetGroupValue setterGroup=null, GetGroupValue getterGroup = null)
        {
            Owner = owner;
            Name = name;
            Localizable = localizable;
            setValue = setter;
            GetValue = getter;
            setGroupValue = setterGroup;
            GetGroupValue = getterGroup;
            Type = type;
            // Desc has a private setter and is set only here, so it is always empty.
            Category = Desc ="";
            ReadOnly = false;
        }

        public override string ToString()
        {
            // For example, a property named "Name" shows as "Name = " followed by the getter's
            // result; without a getter, only the name is shown.
            return Name + (GetValue != null ? " = " + GetValue() : "");
        }
    }
}
