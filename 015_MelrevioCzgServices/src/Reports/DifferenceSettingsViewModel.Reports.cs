/*
 * Holds, as plain containers, the differences between setting groups for the settings report: one
 * block or matrix view-model per kind of setting, plus per-kind lists of differences for group
 * combinations. Every collection is created empty in an initializer and exposed get-only, so code
 * fills these instances in place instead of replacing them. The item classes are property bags
 * with no logic.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.CzgServices.Reports
{
    // Group differences by kind of setting, as the settings report (DocxSettingReportCreator) lists them.
    public partial class DifferenceSettingsViewModel
    {
        /// <summary>
        /// Each block view-model starts with an empty ItemSource, and because the property is
        /// get-only the same instance stays with this object for its whole life.
        /// </summary>
        public DifferenceBlocksViewModel ProtectionConfigurationViewModel { get; } = new DifferenceBlocksViewModel();
        public DifferenceBlocksViewModel MergedDigitalInitConfigurationViewModel { get; } = new DifferenceBlocksViewModel();
        public DifferenceBlocksViewModel InitGroupPanelViewModel { get; } = new DifferenceBlocksViewModel();
        public DifferenceBlocksViewModel ExpandoInitDigitalConfigurationViewModel { get; } = new DifferenceBlocksViewModel();
        public DifferenceBlocksViewModel MatrixSizeConfigurationViewModel { get; } = new DifferenceBlocksViewModel();
        /// <summary>
        /// Unlike the block kinds, matrix data keeps nested lists of DifferenceMatrixItem rather
        /// than one flat list.
        /// </summary>
        public DifferenceMatrixDataViewModel MatrixDataConfigurationViewModel { get; } = new DifferenceMatrixDataViewModel();
        /// <summary>
        /// The group matrix carries only LastEmptyColumnIndex, which stays 0 until something sets
        /// it.
        /// </summary>
        public DifferenceGroupMatrixViewModel GroupMatrixDataConfigurationViewModel { get; } = new DifferenceGroupMatrixViewModel();

        /// <summary>Отличия защит от основной группы, по двум сочетаниям групп.</summary>
        public List<DifferenceGroupParameters>[] NotEqualProtectionConfigurationToGroupCombinationsProperties { get; } = { new List<DifferenceGroupParameters>(), new List<DifferenceGroupParameters>() };
        /// <summary>
        /// Same shape as the protection arrays: exactly two lists, both created up front, so
        /// indexes 0 and 1 are never null and index 2 throws IndexOutOfRangeException.
        /// </summary>
        public List<DifferenceGroupParameters>[] NotEqualDigitalInitConfigurationToGroupCombinationsProperties { get; } = { new List<DifferenceGroupParameters>(), new List<DifferenceGroupParameters>() };
        public List<DifferenceGroupParameters>[] NotEqualMatrixSizeConfigurationToGroupCombinationsProperties { get; } = { new List<DifferenceGroupParameters>(), new List<DifferenceGroupParameters>() };
        /// <summary>
        /// A Tuple is read-only, so Item1 and Item2 are fixed lists that can only be filled, never
        /// swapped.
        /// </summary>
        public Tuple<List<DifferenceInitGroup>, List<DifferenceInitGroup>> NotEqualPanelInitProperties { get; } = Tuple.Create(new List<DifferenceInitGroup>(), new List<DifferenceInitGroup>());
        public Tuple<List<DifferenceInitGroup>, List<DifferenceInitGroup>> NotEqualExpandoInitDigitalViewConfigurationToGroupCombinationsProperties { get; } = Tuple.Create(new List<DifferenceInitGroup>(), new List<DifferenceInitGroup>());
        /// <summary>
        /// Starts empty and is filled with one DifferenceMatrixGroup per group added.
        /// </summary>
        public List<DifferenceMatrixGroup> MatrixGroups { get; } = new List<DifferenceMatrixGroup>();
    }

    public class DifferenceBlockItem
    {
        public int BlockIndex { get; set; }
        public string SignalName { get; set; }
    }

    public class DifferenceBlocksViewModel
    {
        public List<DifferenceBlockItem> ItemSource { get; } = new List<DifferenceBlockItem>();
    }

    public class DifferenceColumnValue
    {
        /// <summary>Столбец: 0 - общий параметр, n - блок n - 1.</summary>
        public int Column { get; set; }
        /// <summary>
        /// Both values are strings, so any number formatting is done before they are stored here.
        /// </summary>
        public string MainValue { get; set; }
        public string CurrentValue { get; set; }
    }

    public class DifferenceGroupParameters
    {
        public int GroupIndex { get; set; }
        public string Path { get; set; }
        /// <summary>
        /// Get-only and created empty, so entries are appended to this list rather than assigned.
        /// </summary>
        public List<DifferenceColumnValue> NotEqualParameters { get; } = new List<DifferenceColumnValue>();
    }

    public class DifferenceInitParameter
    {
        public string ParameterName { get; set; }
        public int Parameter { get; set; }
        /// <summary>Значения по четырём блокам (по 32 сигнала) в основной и текущей группе.</summary>
        public int[] MainValues { get; set; } = new int[4];
        /// <summary>
        /// Both arrays default to four zeros, but the public setters let a caller replace them with
        /// an array of any length, so four is not guaranteed.
        /// </summary>
        public int[] CurrentValues { get; set; } = new int[4];
    }

    public class DifferenceInitGroup
    {
        public int GroupIndex { get; set; }
        /// <summary>
        /// Created empty; differing parameters are appended per group.
        /// </summary>
        public List<DifferenceInitParameter> NotEqualParameters { get; } = new List<DifferenceInitParameter>();
    }

    public class DifferenceMatrixItem
    {
        public int RelatedGroupIndex { get; set; }
        public int Row { get; set; }
        public int AdditionalGroupIndex { get; set; }
        public string SignalName { get; set; }
    }

    public class DifferenceMatrixDataViewModel
    {
        /// <summary>
        /// The outer list is created empty; each inner list must be created and added by the
        /// filling code.
        /// </summary>
        public List<List<DifferenceMatrixItem>> ItemSource { get; } = new List<List<DifferenceMatrixItem>>();
    }

    public class DifferenceGroupMatrixViewModel
    {
        public int LastEmptyColumnIndex { get; set; }
    }

    public class DifferenceMatrixIndex
    {
        public int Index { get; set; }
        public string MainValue { get; set; }
        public string CurrentValue { get; set; }
    }

    public class DifferenceMatrixGroup
    {
        public int GroupNumber { get; set; }
        public string Name { get; set; }
        /// <summary>По номеру дополнительной группы - отличающиеся строки матрицы.</summary>
        public Dictionary<int, List<DifferenceMatrixIndex>> AdditionalGroupsDifference { get; } = new Dictionary<int, List<DifferenceMatrixIndex>>();
    }
}
