/*
 * Base for operational-control items. Each item has a name and a group, which start as an empty
 * string and the shared NoneGroup. Subclasses override the buffer size, the start address and the
 * change state.
 */
using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    public abstract class OcsItemBase<T> : CZGElement<T> where T : CZGComponent
    {
        public CZGParameter<string> Name_Param;
        public CZGParameter<OcsGroup> Group_Param;
        public string Name
        {
            get { return GetCzgParameterValue(Name_Param); }
            set { SetCzgParameterValue(Name_Param, value); }
        }
        public OcsGroup Group
        {
            get { return GetCzgParameterValue(Group_Param); }
            set { SetCzgParameterValue(Group_Param, value); }
        }

        protected OcsItemBase(T owner)
            : base(owner)
        {
            Name_Param = CreateCzgParameter(string.Empty);
            Group_Param = CreateCzgParameter(OcsGroupList.NoneGroup);
        }
        /// <summary>
        /// Used by the subclass StructEquals helpers. A null argument gives false. Otherwise the
        /// names must match exactly and the groups must match by reference or by group name.
        /// </summary>
        public bool StructBaseEquals(OcsItemBase<T> obj)
        {
            if (obj == null)
                return false;
            return (Name.Equals(obj.Name) && (Group.StructEquals(obj.Group)));
        }
        
        public virtual int OccupiedSpaceInBuffer => 0;
        public virtual int StartAddressInBuffer => 0;
        public abstract bool StateIsChanged { get;  }
    }
}
