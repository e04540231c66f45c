/*
 * Holds one IEC 61850 report control block inside a ReportBlockList. Every setting is stored as a
 * change-tracked parameter object with a typed property wrapper. The constructor creates these
 * parameters with their defaults. It also subscribes handlers that fill each parameter's old and
 * new value strings whenever the flag enums or the time spans change. Flags are rendered as
 * Name=True/False lists, and times as milliseconds. A static helper maps each report type to the
 * kind of data set it needs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    [Serializable]
    public class ReportBlock : CZGElement<ReportBlockList>
    {
        /// <summary>
        /// Name pattern for unbuffered blocks with a two-digit index, for example index 3 gives
        /// "urcbST03". The list uses it to generate free names.
        /// </summary>
        public const string DefaultNameFormat = "urcbST{0:D2}";
        /// <summary>
        /// Buffered counterpart of the name pattern, for example index 3 gives "brcbST03".
        /// </summary>
        public const string DefaultBufferedNameFormat = "brcbST{0:D2}";

    #region config Parameters
        /// <summary>
        /// Each *_Param holds the tracked value; the matching property only reads or writes through
        /// GetCzgParameterValue and SetCzgParameterValue.
        /// </summary>
        public ICzgParameter<ReportType> ReportType_Param { get; private set; }
        public ReportType ReportType
        {
            get { return GetCzgParameterValue(ReportType_Param); }
            set { SetCzgParameterValue(ReportType_Param, value); }
        }
        public ICzgParameter<IecDataSet> DataSet_Param { get; private set; }
        public IecDataSet DataSet
        {
            get { return GetCzgParameterValue(DataSet_Param); }
            set { SetCzgParameterValue(DataSet_Param, value); }
        }
        public ICzgParameter<ReportFields> Fields_Param { get; private set; }
        public ReportFields Fields
        {
            get { return GetCzgParameterValue(Fields_Param); }
            set { SetCzgParameterValue(Fields_Param, value); }
        }
        public ICzgParameter<ReportTransferOptions> TransferOptions_Param { get; private set; }
        public ReportTransferOptions TransferOptions
        {
            get { return GetCzgParameterValue(TransferOptions_Param); }
            set { SetCzgParameterValue(TransferOptions_Param, value); }
        }
        public ICzgParameter<TimeSpan> TransferPeriod_Param { get; private set; }
        public TimeSpan TransferPeriod
        {
            get { return GetCzgParameterValue(TransferPeriod_Param); }
            set { SetCzgParameterValue(TransferPeriod_Param, value); }
        }
        public ICzgParameter<string> DataSetName_Param { get; private set; }
        public string DataSetName
        {
            get { return GetCzgParameterValue(DataSetName_Param); }
            set { SetCzgParameterValue(DataSetName_Param, value); }
        }
        public ICzgParameter<TimeSpan> DataBufferingTime_Param { get; private set; }
        public TimeSpan DataBufferingTime
        {
            get { return GetCzgParameterValue(DataBufferingTime_Param); }
            set { SetCzgParameterValue(DataBufferingTime_Param, value); }
        }
        public ICzgParameter<int> ReportConfigurationVersion_Param { get; private set; }
        /// <summary>
        /// The list adds up this count across blocks to measure how many of the device's report
        /// slots are in use.
        /// </summary>
        public ICzgParameter<int> CountOfCopyReportBlock_Param { get; private set; }
        public ICzgParameter<string> ReportBlockId_Param { get; private set; }
        public ICzgParameter<bool> UsePreConfiguredClients_Param { get; private set; }

        public int ReportConfigurationVersion
        {
            get { return GetCzgParameterValue(ReportConfigurationVersion_Param); }
            set { SetCzgParameterValue(ReportConfigurationVersion_Param, value); }
        }

        public int CountOfCopyReportBlock
        {
            get { return GetCzgParameterValue(CountOfCopyReportBlock_Param); }
            set { SetCzgParameterValue(CountOfCopyReportBlock_Param, value); }
        }
        public string ReportBlockId
        {
            get { return GetCzgParameterValue(ReportBlockId_Param); }
            set { SetCzgParameterValue(ReportBlockId_Param, value); }
        }

        public bool UsePreConfiguredClients
        {
            get { return this.GetCzgParameterValue(UsePreConfiguredClients_Param); }
            set { this.SetCzgParameterValue(UsePreConfiguredClients_Param, value); }
        }

        /// <summary>
        /// Registered as a child entity in the constructor, with this block as its owner.
        /// </summary>
        public CzgPreConfiguredClientList PreConfiguredClients { get; set; }

        public ICzgParameter<Report> Report61850_Param { get; private set; }

        public Report Report61850
        {
            get { return this.GetCzgParameterValue(Report61850_Param); }
            set { this.SetCzgParameterValue(Report61850_Param, value); }
        }
    #endregion

        public ReportBlock() 
        {
            // New blocks default to the unbuffered status type, a 10000 ms transfer period, a 250
            // ms buffering time, version 1 and one copy.
            ReportType_Param = CreateCzgParameter<ReportType>(ReportType.UrcbSt);
            DataSet_Param = CreateCzgParameter<IecDataSet>();
            DataSetName_Param = CreateCzgParameter<string>();
            Fields_Param = CreateCzgParameter(ReportFields.Default);
            Fields_Param.ChangedCZGParameterEvent += GetFields;
            TransferOptions_Param = CreateCzgParameter(ReportTransferOptions.Default);
            TransferOptions_Param.ChangedCZGParameterEvent += GetTransferOptions;
            TransferPeriod_Param = CreateCzgParameter(TimeSpan.FromMilliseconds(10000));
            TransferPeriod_Param.ChangedCZGParameterEvent += GetTransferPeriod;
            DataBufferingTime_Param = CreateCzgParameter(TimeSpan.FromMilliseconds(250));
            // Buffering time reuses the transfer-period handler, since both are TimeSpan
            // parameters rendered as milliseconds.
            DataBufferingTime_Param.ChangedCZGParameterEvent += GetTransferPeriod;
            ReportConfigurationVersion_Param = CreateCzgParameter(1);
            CountOfCopyReportBlock_Param = CreateCzgParameter(1);
            ReportBlockId_Param = CreateCzgParameter(String.Empty);
            UsePreConfiguredClients_Param = CreateCzgParameter(false);

            RegisterChildEntities(
                PreConfiguredClients = new CzgPreConfiguredClientList(this)
            );
            Report61850_Param = CreateCzgParameter<Report>(null);
        }

        /// <summary>
        /// Maps both the buffered and unbuffered variant of a type to one data-set type, for
        /// example BrcbMx gives Analog. Any other ReportType value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static IecDataSetType GetDataSetType(ReportType reportType)
        {
            switch (reportType)
            {
                case ReportType.UrcbSt:
                case ReportType.BrcbSt:
                    return IecDataSetType.Discrete;
                case ReportType.UrcbMx:
                case ReportType.BrcbMx:
                    return IecDataSetType.Analog;
                case ReportType.UrcbAux:
                case ReportType.BrcbAux:
                    return IecDataSetType.Aux;
                case ReportType.UrcbMixed:
                case ReportType.BrcbMixed:
                    return IecDataSetType.Mixed;
                default:
                    throw new ArgumentOutOfRangeException("reportType", reportType, null);
            }
        }

        /// <summary>
        /// The path is the block's Name alone, with no owner prefix.
        /// </summary>
        public override string GetPath()
        {
            return this.Name;
        }

        /// <summary>
        /// Runs after Fields changes and writes both old and new values as text. For example, a
        /// value holding only flag X becomes "X=True,Y=False,…" over every named flag except None
        /// and Default.
        /// </summary>
        private void GetFields(object sender, EventArgs e)
        {
            CZGParameter<ReportFields> czgParameter = sender as CZGParameter<ReportFields>;
            // The handler ignores a sender that is not a CZGParameter of this enum type.
            if (czgParameter == null) return;
            czgParameter.OldValueString = string.Join(",", this.ChangeReportFields(czgParameter.OldValue));
            czgParameter.ValueString = string.Join(",", this.ChangeReportFields(czgParameter.Value));
        }

        private void GetTransferOptions(object sender, EventArgs e)
        {
            CZGParameter<ReportTransferOptions> czgParameter = sender as CZGParameter<ReportTransferOptions>;
            if (czgParameter == null) return;
            czgParameter.OldValueString = string.Join(",", this.ChangeReportTransferOptions(czgParameter.OldValue));
            czgParameter.ValueString = string.Join(",", this.ChangeReportTransferOptions(czgParameter.Value));
        }

        /// <summary>
        /// Shared by TransferPeriod and DataBufferingTime. Each TimeSpan is turned into text and
        /// parsed back with the invariant culture, then stored as total milliseconds, for example
        /// 00:00:10 gives "10000".
        /// </summary>
        private void GetTransferPeriod(object sender, EventArgs e)
        {
            CZGParameter<TimeSpan> czgParameter = sender as CZGParameter<TimeSpan>;
            if (czgParameter == null) return;
            var oldTimeSpan = TimeSpan.Parse(czgParameter.OldValue.ToString(), CultureInfo.InvariantCulture);
            czgParameter.OldValueString = oldTimeSpan.TotalMilliseconds.ToString(CultureInfo.InvariantCulture);
            var newTimeSpan = TimeSpan.Parse(czgParameter.Value.ToString(), CultureInfo.InvariantCulture);
            czgParameter.ValueString = newTimeSpan.TotalMilliseconds.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds one Name=bool entry per declared flag, in Enum.GetValues order, skipping None and
        /// Default. A flag reads True when any of its bits overlaps the value.
        /// </summary>
        private IEnumerable<string> ChangeReportTransferOptions(ReportTransferOptions parameter)
        {
            List<string> result = new List<string>();
            var t = Enum.GetValues(typeof(ReportTransferOptions)).Cast<ReportTransferOptions>();
            // Except also removes any other member that has the same numeric value as None or
            // Default, and it drops duplicates.
            foreach (var v in t.Except(new ReportTransferOptions[] {ReportTransferOptions.None, ReportTransferOptions.Default}))
            {
                long enumValue = Convert.ToInt64(v, CultureInfo.InvariantCulture);
                long parameterValue = Convert.ToInt64(parameter, CultureInfo.InvariantCulture);
                result.Add(v.ToString() + "=" + ((parameterValue & enumValue) != 0).ToString());
            }
            return result;
        }

        /// <summary>
        /// Same scheme as ChangeReportTransferOptions, applied to ReportFields.
        /// </summary>
        private IEnumerable<string> ChangeReportFields(ReportFields parameter)
        {
            List<string> result = new List<string>();
            var t = Enum.GetValues(typeof(ReportFields)).Cast<ReportFields>();
            foreach (var v in t.Except(new ReportFields[] { ReportFields.None, ReportFields.Default }))
            {
                long enumValue = Convert.ToInt64(v, CultureInfo.InvariantCulture);
                long parameterValue = Convert.ToInt64(parameter, CultureInfo.InvariantCulture);
                result.Add(v.ToString() + "=" + ((parameterValue & enumValue) != 0).ToString());
            }
            return result;
        }
    }
}
