using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Iec61850.ReportBlocks
{
    internal class ReportBlockListLoadAlgorithm : CzgComponentLoadAlgorithm2<ReportBlockList>
    {
        protected virtual void LoadComponentDataSection(IETALReader czgLoader, string componentName, ReportBlockList component, ReportBlock reportBlock, int reportBlockNumber)
        {
            // Data sets are looked up by position in this list, which
            // DefineComponentsRequiredForLoad guarantees is already loaded.
            IecDataSetList iecDataSetList = component.Owner.Iec61850Settings.DataSets;
            string sectionName = componentName + "_" + reportBlockNumber;
            IETALSectionReader outGoosePacketSettingsSection = czgLoader.Section(sectionName);
            IETALElementReader outGoosePacketSettingsELement = outGoosePacketSettingsSection.Element("Params");

            reportBlock.Name = outGoosePacketSettingsELement.Parameter(0).AsString();
            reportBlock.ReportType = (ReportType)outGoosePacketSettingsELement.Parameter(1).AsInt(0);
            // The stored index is 1-based and 0 means no data set. It is checked against 0 to
            // Count, then reduced by 1, so 3 selects iecDataSetList[2] and 0 becomes -1, which
            // skips assignment.
            int ds = CZGLoadChecking.WithCheckingInRange(outGoosePacketSettingsELement.Parameter(2), 0, iecDataSetList.Count, Resources.ReportBlockListLoadAlgorithm_LoadComponentData_Не_найден_набор_данных_IEC61850_).AsInt(0) - 1;
            if (ds != -1)
            {
                reportBlock.DataSet = iecDataSetList[ds];
                reportBlock.DataSetName = iecDataSetList[ds].Name;
            }
            reportBlock.Fields = (ReportFields)outGoosePacketSettingsELement.Parameter(3).AsInt(0);
            reportBlock.TransferOptions = (ReportTransferOptions)outGoosePacketSettingsELement.Parameter(4).AsInt(0);
            // Both times are stored as integer milliseconds, matching what the block's change
            // handlers render.
            reportBlock.TransferPeriod = TimeSpan.FromMilliseconds(outGoosePacketSettingsELement.Parameter(5).AsInt(0));
            reportBlock.DataBufferingTime = TimeSpan.FromMilliseconds(outGoosePacketSettingsELement.Parameter(6).AsInt(0));
            reportBlock.ReportConfigurationVersion = outGoosePacketSettingsELement.Parameter(7).AsInt(0);
        }

        protected override void LoadComponentData(IETALReader czgLoader, string componentName, ReportBlockList component)
        {
            int reportBlockNumber = 1;
            string mainSectionName = componentName + "_";
            // A gap ends loading: if sections _1, _2 and _4 exist, only two blocks are loaded.
            for (; ; )
            {
                string sectionName = mainSectionName + reportBlockNumber;
                if (!czgLoader.SectionExists(sectionName))
                {
                    return;
                }
                ReportBlock reportBlock = new ReportBlock();
                LoadComponentDataSection(czgLoader, componentName, component, reportBlock, reportBlockNumber);
                component.Add(reportBlock);
                reportBlockNumber++;
            }
        }

        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);

            // Forces the data-set list to the Loaded state before this component loads, because
            // the index read at Params 2 resolves against it.
            required.ComponentWithState(czgConfig.Iec61850Settings.DataSets, CzgComponentLoadState.Loaded);
        }
    }

    internal class ReportBlockListLoadAlgorithm_4_5_0_2 : ReportBlockListLoadAlgorithm
    {
        #region Overrides of ReportBlockListLoadAlgorithm

        protected override void LoadComponentDataSection(IETALReader czgLoader, string componentName, ReportBlockList component, ReportBlock reportBlock, int reportBlockNumber)
        {
            base.LoadComponentDataSection(czgLoader, componentName, component, reportBlock, reportBlockNumber);
            string sectionName = componentName + "_" + reportBlockNumber;
            IETALSectionReader reportBlockSection = czgLoader.Section(sectionName);
            IETALElementReader reportBlockElement = reportBlockSection.Element("Params");
            // Index 8 holds the copy count, which ReportBlockList adds up to measure slot usage;
            // if the value is absent it is 0.
            reportBlock.CountOfCopyReportBlock = reportBlockElement.Parameter(8).AsInt(0);
        }

        protected override void LoadComponentData(IETALReader czgLoader, string componentName, ReportBlockList component)
        {
            int reportBlockNumber = 1;
            string mainSectionName = componentName + "_";
            for (; ; )
            {
                string sectionName = mainSectionName + reportBlockNumber;
                if (!czgLoader.SectionExists(sectionName))
                {
                    return;
                }
                IETALSectionReader reportBlockSection = czgLoader.Section(sectionName);
                IETALElementReader reportBlockElement = reportBlockSection.Element("Params");
                ReportBlock reportBlock = new ReportBlock();
                reportBlock.ReportConfigurationVersion = reportBlockElement.Parameter(7).AsInt(0);
                LoadComponentDataSection(czgLoader, componentName, component, reportBlock, reportBlockNumber);
                component.Add(reportBlock);
                reportBlockNumber++;
            }
        }

        #endregion
    }
}
