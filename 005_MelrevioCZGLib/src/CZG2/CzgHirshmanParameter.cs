/*
 * Holds one Hirschmann parameter of a component: the LZG limit it is tied to, its group, and a
 * value stored in a change-tracked parameter object. The constructor seeds the name and value from
 * the limit and then accepts changes. UpdateHirschmanParameter keeps the two interface parameters
 * and the redundancy parameter consistent with one another.
 */
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// параметр Hirschmann
    /// </summary>
    [Serializable()]
    public class CzgHirshmanParameter : CZGObject<CzgHirschmann>
    {
        public const string HirschmannInterfaces0 = "Hirschmann_interfaces_0";
        public const string HirschmannInterfaces1 = "Hirschmann_interfaces_1";
        public const string HirschmannRedundancy = "Hirschmann_redundancy";

        /// <summary>
        /// Группа Hirschmann 
        /// </summary>
        public LzgHirschmannParamsGroup Group { get; private set; }


        /// <summary>
        /// Параметр hirschmann
        /// </summary>
        public LzgLimitBase Limit { get; private set; }

        /// <summary>
        /// Значение hirschmann
        /// </summary>
        public ICzgParameter<Object> ValueParam { get; private set; }

        /// <summary>
        /// Значение hirschmann
        /// </summary>
        public object Value
        {
            // Reads and writes go through ValueParam, so that object must exist before Value is
            // touched.
            get { return GetCzgParameterValue(ValueParam); }
            set { SetCzgParameterValue(ValueParam, value); }
        }

        /// <summary>
        /// Получение индекса параметра
        /// </summary>
        public int Index { get { return Owner.Parameters.IndexOf(this); } }

        public CzgHirshmanParameter(CzgHirschmann owner, LzgLimitBase limit, LzgHirschmannParamsGroup group)
            : base(owner)
        {
            Limit = limit;
            Group = group;
            // Must run before Value is assigned below, because the setter writes through
            // ValueParam.
            ValueParam = CreateCzgParameter<object>(string.Empty);
            Name = limit.ParamName;
            Value = limit.DefaultValue;
            // Marks the initial name and default value as the accepted state of the new parameter.
            AcceptChanges();
        }

        /// <summary>
        /// Call after this parameter's value changes. Only the two interface parameters and the
        /// redundancy parameter react; every other limit returns at once.
        /// </summary>
        public void UpdateHirschmanParameter()
        {
            if ((Limit.Name != HirschmannInterfaces0) 
                && (Limit.Name != HirschmannInterfaces1) 
                && (Limit.Name != HirschmannRedundancy))
                return;
            var interfaces0Parameter = Owner.Parameters.FirstOrDefault(x => x.Limit.Name == HirschmannInterfaces0);
            var interfaces1Parameter = Owner.Parameters.FirstOrDefault(x => x.Limit.Name == HirschmannInterfaces1);
            // Both interface parameters must exist in the owner's list, otherwise nothing is
            // changed.
            if ((interfaces0Parameter == null) || (interfaces1Parameter == null)) return;
            if (Limit.Name == HirschmannRedundancy)
            {
                // Redundancy "none" forces interface 0 to "1" and interface 1 to "0". Any other
                // redundancy value restores both to their limit defaults.
                if (Value.ToString() == "none")
                {
                    interfaces0Parameter.Value = "1";
                    interfaces1Parameter.Value = "0";
                }
                else
                {
                    interfaces0Parameter.Value = interfaces0Parameter.Limit.DefaultValue;
                    interfaces1Parameter.Value = interfaces1Parameter.Limit.DefaultValue;
                }
                return;
            }
            
            // The two interfaces are kept opposite. Setting interfaces_0 to "1" writes "0" to
            // interfaces_1, and any value other than "1" writes "1" to the partner.
            string otherValue = Value.ToString() == "1" ? "0" : "1";
            if (this == interfaces0Parameter) interfaces1Parameter.Value = otherValue;
            else interfaces0Parameter.Value = otherValue;
        }        
    }
}
