/*
 * Holds the display metadata of a parameter row, set once by the constructor. Values are read by
 * index through an indexer that forwards to GetValue, which each subclass implements.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public abstract class ParameterViewModelBase
    {
        public string Group { get; set; }
        public string Name { get; set; }
        public string Unit { get; set; }
        public string Description { get; set; }
        public bool IsCheckBox { get; set; }
        public object SubGroupObject { get; set; }

        public ParameterViewModelBase(string name, string group, object subGroupObject = null,
            string unit = "", string description = "", bool isCheckBox = false)
        {
            Group = group;
            Name = name;
            Unit = unit;
            Description = description;
            IsCheckBox = isCheckBox;
            SubGroupObject = subGroupObject;
        }

        /// <summary>
        /// Adds no logic of its own, so the meaning of the index is left to each subclass.
        /// </summary>
        public object this[int index]
        {
            get { return GetValue(index); }
        }

        public abstract object GetValue(int index);
    }
}
