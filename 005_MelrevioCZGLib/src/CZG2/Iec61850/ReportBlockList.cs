/*
 * Keeps the report control blocks of a configuration under the component name IEC61850_RCB.
 * Besides plain Add, Remove and Clear, it can create a new block with a generated name, report
 * type, data set and ID. The number of blocks is capped by a device limit. Unbuffered blocks take
 * slots until half the limit is used, and after that new blocks are buffered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    [Serializable]
    public class ReportBlockList : CzgElementListComponent2<ReportBlock>
    {
        /// <summary>
        /// Fallback slot limit when the owner has no device limits or no usable limit entry.
        /// </summary>
        public const int ReportBlocksCount = 16;

        public override string ComponentName
        {
            get { return "IEC61850_RCB"; }
        }

        public ReportBlockList(CzgConfig2 owner) : base(owner)
        {
        }

        public void Add(ReportBlock item)
        {
            base.Add(item);
        }

        public void Remove(ReportBlock item)
        {
            base.Remove(item);
        }

        public void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Sets reportBlock to null and adds nothing when the slots are full or no data set of any
        /// type exists. Counts and names are taken from the reportBlockList argument, but the new
        /// block is added to this list.
        /// </summary>
        public void Add(ReportBlockList reportBlockList, out ReportBlock reportBlock)
        {
            reportBlock = null;

            string name = string.Empty;
            // Finds the smallest positive index whose generated name is not already taken,
            // ignoring surrounding spaces. For example, with urcbST01 and urcbST03 present it
            // picks 2, giving "urcbST02".
            int newBlockIndex = Enumerable.Range(1, int.MaxValue).FirstOrDefault((i) => reportBlockList.All(block => block.Name.Trim() != string.Format(CultureInfo.InvariantCulture, ReportBlock.DefaultNameFormat, i)));
                name = string.Format(CultureInfo.InvariantCulture, ReportBlock.DefaultNameFormat, newBlockIndex);            
            // Sums CountOfCopyReportBlock, not the number of blocks, so a block with 3 copies uses
            // 3 slots.
            int sumUrcb = reportBlockList.Where(x => !IsBuffered(x.ReportType)).Sum(x => x.CountOfCopyReportBlock);
            int maxCount = MaxReportCount(reportBlockList.Owner);

            // Если сумма урцб равна половине, добавляем бркб
            if (sumUrcb >= maxCount / 2)
            {
                newBlockIndex = Enumerable.Range(1, int.MaxValue).FirstOrDefault((i) => reportBlockList.All(block => block.Name.Trim() != string.Format(CultureInfo.InvariantCulture, ReportBlock.DefaultBufferedNameFormat, i)));
                name = string.Format(CultureInfo.InvariantCulture, ReportBlock.DefaultBufferedNameFormat, newBlockIndex);
            }

            int sumBcbr = reportBlockList.Where(x => IsBuffered(x.ReportType)).Sum(x => x.CountOfCopyReportBlock);

            // в случае переполнения
            if (sumBcbr + sumUrcb >= maxCount)
            {
                return;
            }

            ReportType reportType = ReportType.UrcbSt;

            bool contSt = reportBlockList.Owner.Iec61850Settings.DataSets.Any(x => x.DataSetType == IecDataSetType.Discrete);
            bool contMx = reportBlockList.Owner.Iec61850Settings.DataSets.Any(x => x.DataSetType == IecDataSetType.Analog);
            bool contAux = reportBlockList.Owner.Iec61850Settings.DataSets.Any(x => x.DataSetType == IecDataSetType.Aux);
            bool contMixed = reportBlockList.Owner.Iec61850Settings.DataSets.Any(x => x.DataSetType == IecDataSetType.Mixed);

            bool useBuffers = sumUrcb >= maxCount / 2;

            // Picks the first data-set kind present, in the order discrete, analog, aux, mixed.
            // The buffered or unbuffered variant follows the same half-limit test used for the
            // name.
            if (contSt)
            {
                reportType = useBuffers ? ReportType.BrcbSt : ReportType.UrcbSt;
            }
            else if (contMx)
            {
                reportType = useBuffers ? ReportType.BrcbMx : ReportType.UrcbMx;
            }
            else if (contAux)
            {
                reportType = useBuffers ? ReportType.BrcbAux : ReportType.UrcbAux;
            }
            else if (contMixed)
            {
                reportType = useBuffers ? ReportType.BrcbMixed : ReportType.UrcbMixed;
            }
            else
            {
                return;
            }

            // Takes the first data set of the matching type that is not already used by an
            // outgoing GOOSE packet. If none is free, the block is created without a data set.
            IecDataSet ds = reportBlockList.Owner.Iec61850Settings.DataSets.FirstOrDefault(x => x.DataSetType == ReportBlock.GetDataSetType(reportType) &&
                x.Name.NotIn(reportBlockList.Owner.Iec61850Settings.OutGooseSettings.PacketSettingsList.Select(x1 => x1.DataSetName)));
            // The ID is the smallest positive integer whose text no existing block uses, for
            // example "2" when only "1" and "3" exist.
            string reportBlockId = Enumerable.Range(1, int.MaxValue).FirstOrDefault(id => reportBlockList.All(rep => rep.ReportBlockId != id.ToString(CultureInfo.InvariantCulture))).ToString(CultureInfo.InvariantCulture);

            if (ds != null)
            {
                reportBlock = new ReportBlock
                {
                    Name = name, ReportType = reportType,
                    DataSet = ds,
                    DataSetName = ds.Name,
                    ReportBlockId = reportBlockId
                };
            }
            else
            {
                reportBlock = new ReportBlock
                {
                    Name = name, ReportType = reportType,
                    ReportBlockId = reportBlockId
                };
            }
            Add(reportBlock);
        }

        public bool IsBuffered(ReportType _type)
        {
            return _type.In(ReportType.BrcbSt, ReportType.BrcbMx, ReportType.BrcbAux, ReportType.BrcbMixed);
        }

        /// <summary>
        /// Reads the device limit named EthernetProtocols_61850_4 and uses its Max. The value 16
        /// applies when the config or its device config is null, or when that entry is not an
        /// LzgLimitRange.
        /// </summary>
        public int MaxReportCount(CzgConfig2 config)
        {
            if (config == null || config.LZGConfig == null)
                return ReportBlocksCount;

            var limit = config.LZGConfig.LimitsList["EthernetProtocols_61850_4"] as LZG2.LzgLimitRange;
            return limit != null ? (int)limit.Max : ReportBlocksCount;
        }

        public override string GetPath()
        {
            return this.Name;
        }
    }
}
