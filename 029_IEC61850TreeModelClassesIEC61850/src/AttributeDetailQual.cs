/*
 * Models a quality-detail attribute as eight independent boolean flags (overflow, out of range,
 * bad reference, oscillatory, failure, old data, inconsistent, inaccurate), each held in a
 * Parameter<bool> made by the base CreateParameter. The public bool properties read and write
 * those parameter objects directly, and UpdateProperties publishes one editable property-grid
 * entry per flag plus name and description entries. The parameters must exist before any flag
 * property or UpdateProperties is touched, so both constructors run CreateParams first. The copy
 * constructor then copies the eight values across rather than sharing the source's parameter
 * objects.
 */
using System;
using System.Collections.Generic;
using IEC61850.Cid;
using MementoMaster.Classes;
using MementoMaster.Interfaces;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeDetailQual : Attribute61850
    {
        /// <summary>
        /// Backing stores for the flags below; they stay null until CreateParams assigns them, so
        /// reading or writing a flag property before that throws NullReferenceException.
        /// </summary>
        public Parameter<bool> OverflowParam;
        public Parameter<bool> OutOfRangeParam;
        public Parameter<bool> BadReferenceParam;
        public Parameter<bool> OscillatoryParam;
        public Parameter<bool> FailureParam;
        public Parameter<bool> OldDataParam;
        public Parameter<bool> InconsistentParam;
        public Parameter<bool> InaccurateParam;
        /// <summary>
        /// Each flag property passes straight through to its parameter's Value, so a write made
        /// here and a write made through the property grid land in the same Parameter&lt;bool&gt;
        /// object.
        /// </summary>
        public bool Overflow
        {
            get
            {
                return OverflowParam.Value;
            }
            set
            {
                OverflowParam.Value = value;
            }
        }
        public bool OutOfRange
        {
            get
            {
                return OutOfRangeParam.Value;
            }
            set
            {
                OutOfRangeParam.Value = value;
            }
        }
        public bool BadReference
        {
            get
            {
                return BadReferenceParam.Value;
            }
            set
            {
                BadReferenceParam.Value = value;
            }
        }
        public bool Oscillatory
        {
            get
            {
                return OscillatoryParam.Value;
            }
            set
            {
                OscillatoryParam.Value = value;
            }
        }
        public bool Failure
        {
            get
            {
                return FailureParam.Value;
            }
            set
            {
                FailureParam.Value = value;
            }
        }
        public bool OldData
        {
            get
            {
                return OldDataParam.Value;
            }
            set
            {
                OldDataParam.Value = value;
            }
        }
        public bool Inconsistent
        {
            get
            {
                return InconsistentParam.Value;
            }
            set
            {
                InconsistentParam.Value = value;
            }
        }
        public bool Inaccurate
        {
            get
            {
                return InaccurateParam.Value;
            }
            set
            {
                InaccurateParam.Value = value;
            }
        }
        /// <summary>
        /// Extends the base property list: AddRange appends the eight flag entries, and
        /// AddReplaceProperty handles the name and description entries. Each flag entry pairs a
        /// setter delegate that reports success with a getter delegate. Its value type comes from
        /// GetType on the current value, which for a bool is always typeof(bool).
        /// </summary>
        public override void UpdateProperties()
        {
            base.UpdateProperties();
            PropParameter[] propParams = new PropParameter[]
            {
                new PropParameter(this, "Overflow",
                    o =>
                    {
                        // The cast unboxes o, so anything but a boxed bool fails. The string
                        // "true" throws InvalidCastException and null throws
                        // NullReferenceException, and the catch turns either into a false result
                        // instead of letting it reach the caller. The other seven setters follow
                        // the same pattern.
                        try
                        {
                            Overflow = (bool)o;
                        }
                        catch
                        {
                            return false;
                        }
                        return true;
                    },
                    () => Overflow, Overflow.GetType()),
                new PropParameter(this, "OutOfRange",
                    o =>
                    {
                        try
                        {
                            OutOfRange = (bool)o;
                        }
                        catch
                        {
                            return false;
                        }
                        return true;
                    },
                    () => OutOfRange, OutOfRange.GetType()),
                new PropParameter(this, "BadReference",
                    o =>
                    {
                        try
                        {
                            BadReference = (bool)o;
                        }
                        catch
                        {
                            return false;
                        }
                        return true;
                    },
                    () => BadReference, BadReference.GetType()),
                new PropParameter(this, "Oscillatory",
                    o =>
                    {
                        try
                        {
                            Oscillatory = (bool)o;
                        }
                        catch
                        {
                            return false;
                        }
                        return true;
                    },
                    () => Oscillatory, Oscillatory.GetType()),
                new PropParameter(this, "Failure",
                    o =>
                    {
                        try
                        {
                            Failure = (bool)o;
                        }
                        catch
                        {
                            return false;
                        }
                        return true;
                    },
                    () => Failure, Failure.GetType()),
                new PropParameter(this, "OldData",
                    o =>
                    {
                        try
                        {
                            OldData = (bool)o;
                        }
                        catch
                        {
                            return false;
                        }
                        return true;
                    },
                    () => OldData, OldData.GetType()),
                new PropParameter(this, "Inconsistent",
                    o =>
                    {
                        try
                        {
                            Inconsistent = (bool)o;
                        }
                        catch
                        {
                            return false;
                        }
                        return true;
                    },
                    () => Inconsistent, Inconsistent.GetType()),
                new PropParameter(this, "Inaccurate",
                    o =>
                    {
                        try
                        {
                            Inaccurate = (bool)o;
                        }
                        catch
                        {
                            return false;
                        }
                        return true;
                    },
                    () => Inaccurate, Inaccurate.GetType())
            };
            // Nothing in this method clears PropertiesParam, so the flag entries land after
            // whatever base.UpdateProperties left in it.
            PropertiesParam.AddRange(propParams);
            // Name and description are registered with a null setter delegate and a trailing true
            // argument, so no write path is supplied for them here. Name.GetType() requires Name
            // to be non-null at this point.
            AddReplaceProperty(new PropParameter(this,"propGridName", null, ()=> Name, Name.GetType(), true));
            AddReplaceProperty(new PropParameter(this,"propGridDesc", null, ()=> Desc, Desc.GetType(), true));
        }



        /// <summary>
        /// Creates the eight parameters through the base CreateParameter with no initial-value
        /// argument, then refreshes the property list so the new parameters are exposed.
        /// </summary>
        void CreateParams()
        {
            OverflowParam = CreateParameter<bool>();
            OutOfRangeParam = CreateParameter<bool>();
            BadReferenceParam = CreateParameter<bool>();
            OscillatoryParam = CreateParameter<bool>();
            FailureParam = CreateParameter<bool>();
            OldDataParam = CreateParameter<bool>();
            InconsistentParam = CreateParameter<bool>();
            InaccurateParam = CreateParameter<bool>();
            UpdateProperties();
        }

        /// <summary>
        /// UpdateProperties runs again after the name is assigned, so the entries are rebuilt with
        /// "Quality Detail" in place.
        /// </summary>
        public AttributeDetailQual()
            : base()
        {
            CreateParams();
            Name = "Quality Detail";
            UpdateProperties();
        }

        /// <summary>
        /// Builds fresh parameters for the copy instead of reusing attr's, then copies each flag
        /// value, so changing a flag on the copy leaves attr untouched. Example: if attr has
        /// Failure and OldData true and the other six false, the copy gets eight new parameters and
        /// ends with the same two flags true.
        /// </summary>
        public AttributeDetailQual(AttributeDetailQual attr)
            : base(attr)
        {            
            CreateParams();
            Name = "Quality Detail";
            UpdateProperties();
            Overflow = attr.Overflow;
            OutOfRange = attr.OutOfRange;
            BadReference = attr.BadReference;
            Oscillatory = attr.Oscillatory;
            Failure = attr.Failure;
            OldData = attr.OldData;
            Inconsistent = attr.Inconsistent;
            Inaccurate = attr.Inaccurate;
            UpdateProperties();
        }
    }
}
