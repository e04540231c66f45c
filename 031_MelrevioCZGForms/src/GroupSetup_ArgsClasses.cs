/*
 * Describe the parameters offered by GroupSetup. Every item carries a Name, which ToString returns
 * so the combo box shows it, and an Index that the dialog hands back as ReturnIndex. The generic
 * item adds a default value for the editor; the integer item adds inclusive bounds, and the list
 * item holds the objects offered in the drop-down.
 */
using System.Collections.Generic;

namespace Melrevio.CZGForms
{
    public class BaseSetupItemType
    {
        public string Name { get;  set; }

        public int Index { get;  set; }

        public BaseSetupItemType(string name, int index)
        {
            Name = name;
            Index = index;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class SetupItemType<T> : BaseSetupItemType where T : struct
    {
        public T DefaultValue { get;  set; }

        public SetupItemType(string name, int index, T defaultValue) : base(name, index)
        {
           DefaultValue = defaultValue;
        }
        
    }

    public class SetupItemTypeInt : SetupItemType<int>
    {
        public int MinValue { get;  set; }

        public int MaxValue { get;  set; }

        /// <summary>
        /// Omitted bounds default to the full int range, so any parsable integer passes the
        /// dialog's range check.
        /// </summary>
        public SetupItemTypeInt(
            string name, int index, 
            int defaultValue  = 0,
            int minValue = int.MinValue, 
            int maxValue = int.MaxValue) : base(name, index, defaultValue)
        {
           MinValue = minValue;
           MaxValue = maxValue;
        }
    }

    public class SetupItemTypeList : BaseSetupItemType
    {
        public List<object> Values { get;  set; }

        public SetupItemTypeList(string name, int index, List<object> values) : base(name, index)
        {
            Values = values;
        }
    }
}
