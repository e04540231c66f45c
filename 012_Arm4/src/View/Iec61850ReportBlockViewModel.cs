/*
 * Builds the editable parameter list for one IEC 61850 report block, binding each parameter to a
 * *_Param of the ReportBlock and attaching checks and follow-up actions. A chosen report type is
 * filtered through CheckSelectedReportType, after which the data set may be reassigned from
 * DataSets, which lists only data sets that match the current type. The copy count is checked by
 * CheckCountOfCopyReportBlock against half of the owner's maximum report count. Both checks read
 * every report block in MainViewModel.T200Static.Config. Some parameters are added only for
 * configurations at or above given CZG versions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Arm4.View
{
    /// <summary>
    /// ViewModel для ReportBlock.
    /// </summary>
    class Iec61850ReportBlockViewModel : ItemViewModel
    {
        /// <summary>
        /// This is the upper limit on the length of the report block identifier, applied in its
        /// BeforeChange check.
        /// </summary>
        private const int MaxValueLength = 129;
        private const int MaxCountOfCopyOfReportBlock = 60;

        /// <summary>
        /// Ссылка cfglib.
        /// </summary>
        public ReportBlock ReportBlock { get; }

        /// <summary>
        /// Имя.
        /// </summary>
        public override string Name { get { return ReportBlock.Name; } }

        /// <summary>
        /// DataSets.
        /// </summary>
        public List<Item> DataSets
        {
            get
            {
                // A new list is built on every read, so after a type change it reflects the new
                // type. The first entry is always a "none" item with a null Value, followed by the
                // data sets whose DataSetType matches the block's report type.
                List<Item> items = new List<Item>
                {
                    new Item {Name = "none", Value = null}
                };
                items.AddRange(MainViewModel.T200Static.Config.Iec61850Settings.DataSets
                    .Where(x => x.DataSetType == ReportBlock.GetDataSetType(ReportBlock.ReportType))
                    .Select(item => new Item {Name = item.Name, Value = item}));
                return items;
            }
        }

        /// <summary>
        /// ViewModel ReportBlock.
        /// </summary>
        public Iec61850ReportBlockViewModel(ReportBlock reportBlock)
        {
            // ReportBlock is still null at this point, so this always takes the type of the passed
            // block. The lambdas below capture this value, and it is updated after each type change.
            ReportType oldReportType = ReportBlock == null ? reportBlock.ReportType : ReportBlock.ReportType;
            ReportBlock = reportBlock;
            string groupName = Cfg.Properties.Resources.Iec61850ReportBlockViewModel_ReportBlock;

            Settings = new List<ParameterViewModelBase>();
            
            // The name must not be empty and must not match another block in ReportBlock.Owner,
            // though keeping the current name is allowed. It must also pass GooseNameIsValid with
            // the argument 32. Each failure throws a ValidationException, which rejects the edit.
            Settings.Add(new StringParameterViewModel(ReportBlock.Name_Param, groupName, Cfg.Properties.Resources.Name, null, "")
            {
                BeforeChange = val =>
                {
                    if (string.IsNullOrEmpty(val)) throw new ValidationException(Cfg.Properties.Resources.NameShouldNotBeEmpty);
                    if (val != Name && ReportBlock.Owner.Any(d => d.Name == val)) throw new ValidationException(Cfg.Properties.Resources.ThisNameIsUsed);
                    if (!Iec61850Helper.GooseNameIsValid(val, MainViewModel.T200Static.Config, 32)) throw new ValidationException(Cfg.Properties.Resources.Iec61850Helper_IncorrectSymbolsInStringOrLongName);
                },
                AfterChange = val => { OnPropertyChanged(() => Name); }
            });

            var reportTypeItems = new List<object>
            {
                new {Name = Cfg.Properties.Resources.Iec61850ReportBlockViewModel_UnbufferedDiscrete, Value = ReportType.UnbufferedDiscrete},
                new {Name = Cfg.Properties.Resources.Iec61850ReportBlockViewModel_BufferedDiscrete, Value = ReportType.BufferedDiscrete},
                new {Name = Cfg.Properties.Resources.Iec61850ReportBlockViewModel_UnbufferedAnalog, Value = ReportType.UnbufferedAnalog},
                new {Name = Cfg.Properties.Resources.Iec61850ReportBlockViewModel_BufferedAnalog, Value = ReportType.BufferedAnalog},
                new {Name = Cfg.Properties.Resources.Iec61850ReportBlockViewModel_UnbufferedAuxiliary, Value = ReportType.UnbufferedAuxiliary},
                new {Name = Cfg.Properties.Resources.Iec61850ReportBlockViewModel_BufferedAuxiliary, Value = ReportType.BufferedAuxiliary},
            };
            if (MainViewModel.T200Static.Config.CzgVersion >= (CZGVersion)"4.5.0.2")
            {
                reportTypeItems.Add(new {Name = Cfg.Properties.Resources.Iec61850ReportBlockViewModel_UnbufferedMixed, Value = ReportType.UnbufferedMixed});
                reportTypeItems.Add(new {Name = Cfg.Properties.Resources.Iec61850ReportBlockViewModel_BufferedMixed, Value = ReportType.BufferedMixed});
            }
            // The selected type first passes through CheckSelectedReportType, which may hand back
            // the block's current type instead, and AfterChange then receives that corrected
            // value.
            Settings.Add(new ParameterComboBoxViewModel<ReportType>(ReportBlock.ReportType_Param, reportTypeItems, groupName, Cfg.Properties.Resources.Type, null, "")
            {
                UpdatePage = true,
                CorrectionValue = val => CheckSelectedReportType(ReportBlock, val),
                AfterChange =  val =>
                {
                    // The type is compared with the previous choice, so any change of type
                    // replaces the data set.
                    bool deleteDataset = oldReportType != val;
                    oldReportType = val;
                    // These are the names of data sets already used by outgoing GOOSE packets;
                    // such data sets are never picked automatically.
                    List<string> dataSetsettings = MainViewModel.T200Static.Config.Iec61850Settings.OutGooseSettings.PacketSettingsList.Select(x => x.DataSetName).Distinct().ToList();
                    if ((ReportBlock.DataSet == null) || deleteDataset)
                    {
                        // Picks the first matching data set that no outgoing GOOSE packet uses;
                        // the null test skips the "none" entry. When nothing fits, both DataSet
                        // and DataSetName become null.
                        ReportBlock.DataSet = DataSets.Select(x => x.Value).Cast<IecDataSet>().FirstOrDefault(x => x != null && !dataSetsettings.Contains(x.Name));
                        ReportBlock.DataSetName = ReportBlock.DataSet?.Name;
                        
                    }
                }
            });

            Settings.Add(new ParameterComboBoxViewModel<IecDataSet>(ReportBlock.DataSet_Param, DataSets, groupName, Cfg.Properties.Resources.DataSet, null, "")
            {
                UpdatePage = true,
                BeforeChange = val =>
                {
                    // A data set already named by an outgoing GOOSE packet is rejected, while
                    // choosing "none" (null) always passes.
                    if (MainViewModel.T200Static.Config.Iec61850Settings.OutGooseSettings.PacketSettingsList.Any(x => val != null && x.DataSetName == val.Name)) throw new ValidationException(Cfg.Properties.Resources.Iec61850ReportBlockViewModel_ValidDataSet);
                },
                AfterChange = val =>
                {
                    // Choosing "none" clears DataSetName.
                    ReportBlock.DataSetName = val?.Name;
                }
            });

            // Both time spans are edited in milliseconds within 0 to Int32.MaxValue.
            Settings.Add(new TimeSpanParamViewModel(ReportBlock.TransferPeriod_Param, TimeSpanParamViewModel.Component.Milliseconds, 0, Int32.MaxValue, groupName, Cfg.Properties.Resources.TransferPeriodName, Cfg.Properties.Resources.UnitMs, ""));

            Settings.Add(new TimeSpanParamViewModel(ReportBlock.DataBufferingTime_Param, TimeSpanParamViewModel.Component.Milliseconds, 0, Int32.MaxValue, groupName, Cfg.Properties.Resources.DataBufferingTimeName, Cfg.Properties.Resources.UnitMs, ""));

            Settings.Add(new ParameterRangeViewModel<int>(ReportBlock.ReportConfigurationVersion_Param, 1, Int32.MaxValue, groupName, Cfg.Properties.Resources.ReportConfigurationVersionName, null, ""));

            if (MainViewModel.T200Static.Config.CzgVersion >= (CZGVersion)"4.5.0.2")
                Settings.Add(new ParameterRangeViewModel<int>(ReportBlock.CountOfCopyReportBlock_Param, 1, MaxCountOfCopyOfReportBlock, groupName, Cfg.Properties.Resources.Iec61850ReportBlockViewModel_CountOfCopyOfReportBlock, null, "")
                {
                    UpdatePage = true,
                    BeforeChange = val =>
                    {
                        CheckCountOfCopyReportBlock(ReportBlock, val);
                    }
                });

            if (MainViewModel.T200Static.Config.CzgVersion >= (CZGVersion)"4.5.0.6")
                Settings.Add(new StringParameterViewModel(ReportBlock.ReportBlockId_Param, groupName, Cfg.Properties.Resources.Iec61850ReportBlockViewModel_ReportBlockIdentifier, null, "")
                {
                    UpdatePage = true,
                    BeforeChange = val =>
                    {
                        // The identifier is first checked by ValidIDReportBlockValue and then
                        // limited to MaxValueLength characters.
                        PageViewModelBase.ValidIDReportBlockValue(val);
                        if (val.Length > MaxValueLength) throw new ValidationException(string.Format(Cfg.Properties.Resources.Iec61850ReportBlockViewModel_IDReportBlockMaxLengthChar, MaxValueLength));
                    }
                });

            var titleFields = new[]
            {
                Cfg.Properties.Resources.ReportFieldsName1, Cfg.Properties.Resources.ReportFieldsName2, Cfg.Properties.Resources.ReportFieldsName3, Cfg.Properties.Resources.ReportFieldsName4,
                Cfg.Properties.Resources.ReportFieldsName5, Cfg.Properties.Resources.ReportFieldsName6, Cfg.Properties.Resources.ReportFieldsName7, Cfg.Properties.Resources.ReportFieldsName8
            };
            // Enum.GetValues returns values in ascending order, and titleFields is indexed in that
            // same order. The eight titles must therefore pair one to one with the ReportFields
            // values left after excluding None, STATUS_FLAGS and Default.
            IEnumerable<ReportFields> fieldTypes = ((ReportFields[]) Enum.GetValues(typeof(ReportFields))).Except(new[] {ReportFields.None, ReportFields.STATUS_FLAGS, ReportFields.Default});
            int index = 0;
            foreach (var fieldType in fieldTypes)
            {
                Settings.Add(new FlagParamViewModel<ReportFields>(ReportBlock.Fields_Param, fieldType, Cfg.Properties.Resources.Fields,
                    fieldType.ToString(), titleFields[index++]));
            }

            titleFields = new[]
            {
                Cfg.Properties.Resources.ReportTransferOptionsName1, Cfg.Properties.Resources.ReportTransferOptionsName2,
                Cfg.Properties.Resources.ReportTransferOptionsName3, Cfg.Properties.Resources.ReportTransferOptionsName4, Cfg.Properties.Resources.ReportTransferOptionsName5,
            };
            index = 0;
            // Transfer options follow the same pattern: five titles are paired, by ascending enum
            // value, with the options left after excluding None, OptionalFields and Default.
            var transferTypes = ((ReportTransferOptions[])Enum.GetValues(typeof(ReportTransferOptions))).Except(new[] {
                ReportTransferOptions.None, ReportTransferOptions.OptionalFields, ReportTransferOptions.Default });
            foreach (var transferType in transferTypes)
            {
                Settings.Add(new FlagParamViewModel<ReportTransferOptions>(ReportBlock.TransferOptions_Param, transferType, Cfg.Properties.Resources.Modes,
                    transferType.ToString(), titleFields[index++]));
            }
        }

        /// <summary>
        /// Метод возвращает допустимый вид отчетного блока в зависимости от значения val.
        /// </summary>
        private static ReportType CheckSelectedReportType(ReportBlock reportBlock, ReportType val)
        {
            // countOfCopyBuffered totals copies over blocks for which Owner.IsBuffered returns
            // false, and countOfCopyUnbuffered totals copies over blocks for which it returns
            // true.
            int countOfCopyBuffered = MainViewModel.T200Static.Config.Iec61850Settings.ReportBlocks
                .Where(x => !(reportBlock.Owner.IsBuffered(x.ReportType)))
                .Sum(x => x.CountOfCopyReportBlock);
            int countOfCopyUnbuffered = MainViewModel.T200Static.Config.Iec61850Settings.ReportBlocks
                .Where(x => (reportBlock.Owner.IsBuffered(x.ReportType)))
                .Sum(x => x.CountOfCopyReportBlock);
            int maxCountOfReportBlock = reportBlock.Owner.MaxReportCount(MainViewModel.T200Static.Config);

            // An unchanged type is returned as is. A change is refused, returning the current
            // type, when the target is not buffered and the first total is already at least half
            // the maximum, or when the target is buffered and the second total is at least half.
            // Example: with a maximum of 20 (half 10) and a first total of 10, picking a
            // non-buffered type gives 10 < 10 as false, so the current type is kept.
            if ((reportBlock.ReportType != val) && (!((countOfCopyBuffered < (maxCountOfReportBlock / 2)) || (reportBlock.Owner.IsBuffered(val)))
                || ((countOfCopyUnbuffered >= (maxCountOfReportBlock / 2)) && reportBlock.Owner.IsBuffered(val))))
                return reportBlock.ReportType;
            return val;
        }

        /// <summary>
        /// Метод проверяет корректность значения CountOfCopyReportBlock.
        /// </summary>
        private static void CheckCountOfCopyReportBlock(ReportBlock reportBlock, int val)
        {
            int reportBlockCount = reportBlock.CountOfCopyReportBlock;
            // val is written into the block only for the two sums below and is restored straight
            // after them, so the check does not change the block's count.
            reportBlock.CountOfCopyReportBlock = val;

            int countOfCopyBuffered = MainViewModel.T200Static.Config.Iec61850Settings.ReportBlocks
                .Where(x => !reportBlock.Owner.IsBuffered(x.ReportType))
                .Sum(x => x.CountOfCopyReportBlock);
            int countOfCopyUnbuffered = MainViewModel.T200Static.Config.Iec61850Settings.ReportBlocks
                .Where(x => (reportBlock.Owner.IsBuffered(x.ReportType)))
                .Sum(x => x.CountOfCopyReportBlock);
            reportBlock.CountOfCopyReportBlock = reportBlockCount;

            int maxCountOfReportBlock = reportBlock.Owner.MaxReportCount(MainViewModel.T200Static.Config);
            // Only the total on the block's own side counts. If that total exceeds half the
            // maximum, or val is below 1, val goes to ValidateRange with the range 1 to
            // maxCountOfReportBlock / 2. Example: with a maximum of 20 (half 10), a non-buffered
            // block raised from 3 to 12 while the other such blocks hold 6 gives a total of 18 >
            // 10, so 12 is range-checked against 1 to 10.
            if (((countOfCopyBuffered > (maxCountOfReportBlock / 2)) && (!reportBlock.Owner.IsBuffered(reportBlock.ReportType))
                || (countOfCopyUnbuffered > (maxCountOfReportBlock /2)) && reportBlock.Owner.IsBuffered(reportBlock.ReportType))
                || (val < 1))
                PageViewModelBase.ValidateRange(val, 1, maxCountOfReportBlock / 2, 0);
        }
    }
}
