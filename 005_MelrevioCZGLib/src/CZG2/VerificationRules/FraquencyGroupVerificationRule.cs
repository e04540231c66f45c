/*
 * Checks a configuration's frequency groups against the real chains assigned to them and writes
 * warnings and errors into the verification result; in one case it also removes empty groups.
 * Verify walks the groups by number: 0 stands for chains with no group, and n stands for the group
 * at list position n - 1. For each number it scans every real chain whose
 * GetChainFrequencyGroupNumber matches. Findings for each chain are gathered into lists and turned
 * into messages only after the scan, so each kind of problem yields at most one message. The
 * protected helpers hold the casts to CzgConfig2 and CzgRealChain2 that the scan relies on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZGConceptModel.Chains;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Verifies a configuration for consistency against frequency groups.
    /// </summary>
    /// <remarks>This rule removes not null frequency groups that don't contain any chains.</remarks>
    class FraquencyGroupVerificationRule : CzgConfigVerificationRule
    {
        #region Overrides of CzgConfigVerificationRule

        /// <summary>
        /// Verifies a configuration for consistency. Stores the result into <paramref name="verificationResult"/>.
        /// </summary>
        /// <param name="czgConfig">Configuration for verification.</param>
        /// <param name="verificationResult">Verification result.</param>
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // Any configuration other than CzgConfig2 is ignored, and no message is added.
            CzgConfig2 cfg = czgConfig as CzgConfig2;
            if (cfg == null)
                return;

            // Copies the groups into a list so the numbered loop can index them; the copy keeps
            // its count even after empty groups are removed further down.
            var notNullFrequencyGroups = new List<ICzgChainFrequencyGroup>(GetNotNullFrequencyGroups(cfg));

            bool hasBaseChainNotInEachGroup = false;
            var dcChainsInNotNullGroup = new List<string>();
            var notLinearChains = new List<string>();
            var notCorrectForVersionChainList = new List<string>();
            // Holds group objects rather than names so they can be removed later; the other lists
            // hold names for messages.
            var nullFrequencyGroupList = new List<ICzgChainFrequencyGroup>();
            // This list and the next hold chain group names, not chain names; a name is added once
            // for each failing chain, so it can appear more than once in the message.
            var sensorInputTypeGroupList = new List<string>();
            var currentAndVoltageGroupList = new List<string>();

            // Runs Count + 1 times: i = 0 covers chains without a frequency group, and i = k
            // covers the group at position k - 1; with 2 groups, i takes 0, 1 and 2.
            for (int i = 0; i < notNullFrequencyGroups.Count + 1; i++)
            {
                ICzgChainFrequencyGroup notNullfreqGroup = i != 0 ? notNullFrequencyGroups[i - 1] : null;

                bool isBaseChannelInCurrentGroup = false;
                bool hasChain = false;
                // Every real chain is scanned again for each group number, so the work grows with
                // chains times groups.
                foreach (var chain in GetRealChains(cfg))
                {
                    int groupIndex = GetChainFrequencyGroupNumber(chain);
                    if (groupIndex != i)
                        continue;
                    var chainInternal = chain as CzgRealChain2;
                    if (chainInternal == null)
                        continue;

                    CzgRealChainGroup chainGroup = chainInternal.ChainGroup;

                    // For i = 0 the group is null and GetBaseChannels returns nothing, so
                    // ungrouped chains never reach the base channel checks.
                    if (GetBaseChannels(notNullfreqGroup).Contains(chain))
                    {
                        isBaseChannelInCurrentGroup = true;
                        // A base channel of a group recalculated to linear is reported when it is
                        // not in a three-chain group, or when its three-chain group is already in
                        // Linear mode.
                        if (IsLinear(notNullfreqGroup) && (!Is3PhaseChain(chain) || chainGroup.ChainMode == CzgChainMode.Linear))
                            notLinearChains.Add(chain.Name);

                        // A base channel from a three-chain group is reported unless it is the
                        // first chain of that group.
                        if (Is3PhaseChain(chain) && !IsCorrectForVersion(chain))
                            notCorrectForVersionChainList.Add(chain.Name);
                    }

                    // groupIndex equals i here, so this flags chains whose chain group is DC but
                    // which sit in an actual frequency group.
                    if (groupIndex != 0 && chainGroup.SensorInputMode == InputSensorMode.DC)
                        dcChainsInNotNullGroup.Add(chain.Name);

                    // Flags the chain group when the chain's sensor input mode differs from its
                    // group's, or when a Linear or Phase chain group has a DC chain.
                    if (chainInternal.SensorInputMode != chainInternal.ChainGroup.SensorInputMode ||
                        ((chainGroup.ChainMode == CzgChainMode.Linear || chainGroup.ChainMode == CzgChainMode.Phase) && (chainInternal.SensorInputMode == InputSensorMode.DC)))
                        sensorInputTypeGroupList.Add(chainGroup.Name);

                    if (chainInternal.SensorInputType != chainInternal.ChainGroup.SensorInputType)
                        currentAndVoltageGroupList.Add(chainGroup.Name);
                    hasChain = true;
                }
                // A numbered group that matched no chain is collected as empty; number 0 is never
                // collected because it has no group object.
                if ((!hasChain) && i != 0)
                    nullFrequencyGroupList.Add(notNullfreqGroup);

                // Set as soon as one group has chains but none of them is among its base channels;
                // a single such group is enough for the one warning.
                if (!isBaseChannelInCurrentGroup && i != 0 && notNullFrequencyGroups.Count != 0 && hasChain)
                    hasBaseChainNotInEachGroup = true;
            }

            // With real chains present, empty groups stay in place and are reported as an error
            // that carries a resolver to remove them; with no real chains at all, they are removed
            // at once and no message is added.
            if (nullFrequencyGroupList.Any())
            {
                if (GetRealChains(cfg).Any())
                    verificationResult.AddErrorMessage(Resources.FraquencyGroupVerificationRule_hasNullGroup, GetProblemNullGroupResolver(nullFrequencyGroupList), true);
                else
                {
                    nullFrequencyGroupList.ForEach((ICzgChainFrequencyGroup group) => RemoveFrequencyGroup(cfg, group));
                }
            }
            if (dcChainsInNotNullGroup.Any())
                verificationResult.AddWarningMessage(String.Format(Resources.FraquencyGroupVerificationRule_chainDCInNotNullGroup, GetJoinString(dcChainsInNotNullGroup)));

            if (hasBaseChainNotInEachGroup)
                verificationResult.AddWarningMessage(Resources.FraquencyGroupVerificationRule_hasBaseChainNotInEachGroup);

            if (notLinearChains.Any())
                verificationResult.AddWarningMessage(String.Format(Resources.FraquencyGroupVerificationRule_errorSelectCalculationLinear, GetJoinString(notLinearChains)));

            if (notCorrectForVersionChainList.Any())
                verificationResult.AddWarningMessage(String.Format(Resources.FraquencyGroupVerificationRule_isNotCorrectForVersion, GetJoinString(notCorrectForVersionChainList)));

            if (sensorInputTypeGroupList.Any())
                verificationResult.AddWarningMessage(String.Format(Resources.FraquencyGroupVerificationRule_chainErrorSensorInputType, GetJoinString(sensorInputTypeGroupList)));

            if (currentAndVoltageGroupList.Any())
                verificationResult.AddWarningMessage(String.Format(Resources.FraquencyGroupVerificationRule_chainErrorCurrentAndVoltageList, GetJoinString(currentAndVoltageGroupList)));

            // The limit is the MaxFreqGroupsCount entry's DefaultValue. If the LZG config, the
            // limits list or the entry is missing, or the value does not parse as an integer, 5 is
            // used; TryParse writes into the same variable, but the ternary picks 5 whenever it
            // returns false.
            int maxFreqGroupCount = cfg.LZGConfig != null && cfg.LZGConfig.LimitsList != null && cfg.LZGConfig.LimitsList["MaxFreqGroupsCount"] != null &&
             int.TryParse(cfg.LZGConfig.LimitsList["MaxFreqGroupsCount"].DefaultValue, out maxFreqGroupCount) ? maxFreqGroupCount : 5;

            // Compares the count taken before any removal; for example, 6 groups against a limit
            // of 5 warns, but only when the configuration has real chains.
            if (notNullFrequencyGroups.Count > maxFreqGroupCount && GetRealChains(cfg).Any())
                verificationResult.AddWarningMessage(string.Format(Resources.FraquencyGroupVerificationRule_MaxFreqGroup, maxFreqGroupCount));
        }


        /// <summary>
        /// Gets a <see cref="CzgConfigVerificationErrorResolver"/> that contains a delegate to resolve the null frequency group error.
        /// </summary>
        /// <param name="nullFrequencyGroupList">List of null groups to remove.</param>
        /// <returns><see cref="CzgConfigVerificationErrorResolver"/> instance.</returns>
        private static CzgConfigVerificationErrorResolver GetProblemNullGroupResolver(List<ICzgChainFrequencyGroup> nullFrequencyGroupList)
        {
            // The lambda captures the list, so the groups are removed only when the resolver runs,
            // and from the configuration passed to it at that time.
            return new DelegateCzgConfigVerificationErrorResolver(
                (CzgConfig2 conf) =>
                {
                    CzgConfig2 cfg = conf;
                    nullFrequencyGroupList.ForEach((ICzgChainFrequencyGroup group) =>
                        RemoveFrequencyGroup(cfg, group));
                }, Resources.FraquencyGroupVerificationRule_removeNullGroup);
        }

        /// <summary>
        /// Gets a collection of not null frequency group in a configuration.
        /// </summary>
        /// <param name="czgConfig">Configuration.</param>
        /// <returns>Collection of not null frequency group.</returns>
        private static IEnumerable<ICzgChainFrequencyGroup> GetNotNullFrequencyGroups(CzgConfigBase czgConfig)
        {
            // The cast throws for any other configuration type; Verify calls this only after its
            // own type check.
            return ((CzgConfig2)czgConfig).FrequecyGroupList.Cast<ICzgChainFrequencyGroup>();
        }


        /// <summary>
        /// Removes a frequency group from the configuration.
        /// </summary>
        /// <param name="czgConfig">Configuration.</param>
        /// <param name="chainFrequencyGroup">Frequency group.</param>
        private static void RemoveFrequencyGroup(CzgConfigBase czgConfig, ICzgChainFrequencyGroup chainFrequencyGroup)
        {
            ((CzgConfig2)czgConfig).FrequecyGroupList.Remove((CzgChainFrequencyGroup2)chainFrequencyGroup);
        }

        #region Вспомогательные методы

        /// <summary>
        /// Возвращает коллекцию каналов, а не групп каналов.
        /// </summary>
        /// <param name="czgConfig">конфиг</param>
        /// <returns>коллекция каналов</returns>
        protected static IEnumerable<ICzgChain> GetRealChains(CzgConfigBase czgConfig)
        {
            // OfType drops every entry of ChainList that is not a CzgRealChain2, so other kinds of
            // entries never reach the checks.
            return ((CzgConfig2)czgConfig).ChainList.OfType<CzgRealChain2>().Cast<ICzgChain>();
        }

        /// <summary>
        /// Возвращает номер группы частот канала.
        /// </summary>
        /// <param name="chain">Канал</param>
        /// <returns>Номер группы частот</returns>
        protected static int GetChainFrequencyGroupNumber(ICzgChain chain)
        {
            // The cast assumes a CzgRealChain2, which GetRealChains guarantees for the chains
            // Verify passes in.
            CzgChainFrequencyGroup2 freqGroup = ((CzgRealChain2)chain).FrequencyGroup;
            // Shifts the zero-based Index up by one so that 0 can mean no group; a group with
            // Index 2 yields 3.
            return freqGroup != null ? freqGroup.Index + 1 : 0;
        }

        /// <summary>
        /// Возвращает коллекцию базовых каналов сигнала
        /// </summary>
        /// <param name="freqGroup">Сигнал</param>
        /// <returns>Коллекция базовых каналов</returns>
        protected static IEnumerable<ICzgChain> GetBaseChannels(ICzgChainFrequencyGroup freqGroup)
        {
            // Returns an empty array for a null group so that callers can call Contains without a
            // null check.
            return freqGroup != null ? ((CzgChainFrequencyGroup2)freqGroup).BaseChannels.Cast<ICzgChain>() : new ICzgChain[0];
        }

        /// <summary>
        /// Является ли канал составным.
        /// </summary>
        /// <param name="chain">Канал</param>
        /// <returns>true - является, false - не является</returns>
        protected static bool Is3PhaseChain(ICzgChain chain)
        {
            if (chain == null)
                return false;
            var chainInternal = chain as CzgRealChain2;
            // A chain counts as three-phase exactly when its chain group holds three chains.
            return chainInternal != null && chainInternal.ChainGroup.Chains.Count == 3;
        }


        /// <summary>
        /// Является ли переданный в качестве параметра сигнал типа "Линейный"
        /// </summary>
        /// <param name="frequencyGroup">Проверяемый сигнал</param>
        /// <returns>Является линейным?</returns>
        public static bool IsLinear(ICzgChainFrequencyGroup frequencyGroup)
        {
            var frequencyGroup2 = frequencyGroup as CzgChainFrequencyGroup2;
            // Only a CzgChainFrequencyGroup2 with IsPhaseSignalsRecalcToLinear set counts; null or
            // any other group type gives false.
            return frequencyGroup2 != null && frequencyGroup2.IsPhaseSignalsRecalcToLinear;
        }


        /// <summary>
        /// Является ли канал корректным для версии в которой он был создан
        /// </summary>
        /// <param name="chain">канал</param>
        /// <returns>является корректным</returns>
        protected static bool IsCorrectForVersion(ICzgChain chain)
        {
            if (chain == null)
                return false;

            var chainInternal = chain as CzgRealChain2;
            // True only for the first chain of its chain group; an empty Chains collection makes
            // FirstOrDefault return null, so the result is false.
            return chainInternal != null && chainInternal.ChainGroup.Chains.FirstOrDefault() == chain;
        }
        #endregion

        #endregion
    }
}
