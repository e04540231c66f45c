/*
 * Holds user data groups and user data types as two separate lists, together with the names of the
 * sections they belong to. Unlike the list components, it has no component name of its own. Both
 * lists start empty and are filled from outside this class.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgUserData : LzgComponent2
    {
        private string dataGroupsSection = "UserDataGroups";
        private string dataTypesSection = "UserDataTypes";

        public override string ComponentName
        {
            // There is no single section for this component, because the group and type sections
            // are exposed separately below.
            get { return null; }
        }
        public string DataGroupsSection
        {
            get { return dataGroupsSection; }
        }
        public string DataTypesSection
        {
            get { return dataTypesSection; }
        }


        /// <summary>
        /// The setters are private, so the list instances are the ones made in the constructor, and
        /// callers change only their contents.
        /// </summary>
        public List<LzgUserDataGroup> DataGroups { get; private set; }

        public List<LzgUserDataType> DataTypes { get; private set; }

        public LzgUserData(LzgConfig2 owner)
            : base(owner)
        {
            DataGroups = new List<LzgUserDataGroup>();
            DataTypes = new List<LzgUserDataType>();
        }
    }

    [Serializable]
    public class LzgUserDataGroup : LzgElement<LzgUserData>
    {
        /// <summary>
        /// Seven named group numbers, from 1 to 7.
        /// </summary>
        public const int StateDSPGroup = 1;
        public const int ImosGroup = 2;
        public const int DiscreteInputGroup = 3;
        public const int ProtectEnableGroup = 4;
        public const int StateHostGroup = 5;
        public const int CalculatedValuesGroup = 6;
        public const int AnalogInputsGroup = 7;

        public int Num { get; set; }
        public LzgUserDataType DataType { get; set; }
    }

    [Serializable]
    public class LzgUserDataType : LzgElement<LzgUserData>
    {
        public int Num { get; set; }

        public int DataSize { get; set; }
    }
}
