using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;
using NLog;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    ///     Конвейер преобразования конфигураций УЗГ.
    /// </summary>
    public static class CZGConfigConverter
    {
        #region Properties

        /// <summary>
        /// Объект логгирования.
        /// </summary>
        public static Logger Logger
        {
            // Optional. While it is null, LogInfo drops every message, so conversion notices are
            // recorded only if a caller assigns a logger first. Examples are a changed time
            // correction, removed GOOSE output blocks and unassigned switch-device signals.
            get; set;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Every conversion step sends its user-visible notices through this helper. It writes at
        /// Info level only when a logger is set, so a null Logger silently discards them.
        /// </summary>
        private static void LogInfo(string message)
        {
            if (Logger != null)
                Logger.Info(message);
        }

        #endregion

        /// <summary>
        /// Преобразование конфигурации УЗГ данной версии в конфигурацию УЗГ под более позднюю версию.
        /// </summary>
        /// <remarks>
        /// Преобразования выполняются для всех версий между версией исходной конфигурации и версией указанного схемного комплекта.
        /// Преобразования относятся к логике работы ПО и изменению объектной модели конфигурции в связи с
        /// изменениями функционала ПО.
        /// </remarks>
        public static ICzgConfig Convert(ICzgConfig srcCzgConfig,
            CZGVersion dstCzgVersion, string dstLzgFileName,
            LZGFilesCollectionManager lzgConfigCollectionManager, 
            CzgConfigByLzgConverter czgConfigByLzgConverter)
        {
            // Only this converter is checked here; the second overload validates the collection
            // manager before any work is done.
            if (czgConfigByLzgConverter == null)
                throw new System.ArgumentNullException(nameof(czgConfigByLzgConverter));
            // The target type starts as the source's own type and is raised to the highest type
            // the registry reports as supporting the target version.
            var dstConfigType = srcCzgConfig.ConfigType;
            var maxSupportedConfigTypes = CZGVersionsRegistry.GetConfigTypesSupportingCzgVersion(dstCzgVersion);
            // Max uses the CzgConfigType ordering. If the registry lists two types for the
            // version, the later one is chosen; if it lists none, the source type is kept.
            if (maxSupportedConfigTypes.Any()) dstConfigType = maxSupportedConfigTypes.Max();
            return Convert(srcCzgConfig, dstCzgVersion, dstConfigType, dstLzgFileName, lzgConfigCollectionManager, czgConfigByLzgConverter);
        }

        /// <summary>
        /// Преобразование конфигурации УЗГ данной версии в конфигурацию УЗГ под более позднюю версию 
        /// и другой тип конфигурации.
        /// </summary>
        /// <remarks>
        /// Преобразования выполняются для всех версий между версией исходной конфигурации и версией указанного схемного комплекта.
        /// Преобразования относятся к логике работы ПО и изменению объектной модели конфигурции в связи с
        /// изменениями функционала ПО.
        /// </remarks>
        public static ICzgConfig Convert(ICzgConfig srcCzgConfig,
            CZGVersion dstCzgVersion, CzgConfigType dstConfigType, string dstLzgFileName,
            LZGFilesCollectionManager lzgConfigCollectionManager,
            CzgConfigByLzgConverter czgConfigByLzgConverter)
        {
            // Both dependencies are required; a null argument throws before the source is touched
            // or cloned.
            if (lzgConfigCollectionManager == null)
                throw new System.ArgumentNullException(nameof(lzgConfigCollectionManager));
            if (czgConfigByLzgConverter == null)
                throw new System.ArgumentNullException(nameof(czgConfigByLzgConverter));

            // The destination is a new configuration built from the source against the target
            // layout file. Every step below mutates this object and looks up old values in the
            // source, so a step can compare the two or copy settings across by position.
            ICzgConfig dstCzgConfig = czgConfigByLzgConverter.Convert(srcCzgConfig, dstLzgFileName);
            // The type is stamped right after the clone, so the returned configuration carries the
            // target type even when no version step applies.
            dstCzgConfig.ConfigType = dstConfigType;

            //Устанавливаем версию конфигурации
            var currVersion = srcCzgConfig.CzgVersion;
            if (currVersion < (CZGVersion) "4.1.0.0")
            {
                #region со старой конфигурации УЗГ на новую

                var srcConfigOld = (CZGConfig)srcCzgConfig;
                var dstConfigOld = (CZGConfig) dstCzgConfig;

                if (dstCzgVersion >= (CZGVersion) "4.0.2.0" && currVersion < (CZGVersion) "4.0.2.0")
                {
                    ConvertTo_4_0_2_0(srcConfigOld, dstConfigOld);
                    currVersion = (CZGVersion) "4.0.2.0";
                }
                // The switch-condition rewrite depends only on the destination, so it takes no
                // source argument.
                if (dstCzgVersion >= (CZGVersion) "4.0.5.1" && currVersion < (CZGVersion) "4.0.5.1")
                    ConvertTo_4_0_5_1(dstConfigOld);
                #endregion
            }
            else
            {
                #region с новой конфигурации УЗГ на новую

                // From here on, both configurations are the newer model and every step receives
                // both of them.
                var srcConfig = (CzgConfig2) srcCzgConfig;
                var dstConfig = (CzgConfig2) dstCzgConfig;

                if (dstCzgVersion >= (CZGVersion) "4.3.0.0" && currVersion < (CZGVersion) "4.3.0.0")
                    ConvertTo_4_3_0_0(srcConfig, dstConfig);
                if (dstCzgVersion >= (CZGVersion) "4.4.0.0" && currVersion < (CZGVersion) "4.4.0.0")
                    ConvertTo_4_4_0_0(srcConfig, dstConfig);
                if (dstCzgVersion >= (CZGVersion)"4.5.0.0" && currVersion < (CZGVersion)"4.5.0.0")
                    ConvertTo_4_5_0_0(dstConfig);
                if (dstCzgVersion >= (CZGVersion)"4.5.0.1" && currVersion < (CZGVersion)"4.5.0.1")
                    ConvertTo_4_5_0_1(srcConfig, dstConfig);
                if (dstCzgVersion >= (CZGVersion)"4.5.0.2" && currVersion < (CZGVersion)"4.5.0.2")
                    ConvertTo_4_5_0_2(srcConfig, dstConfig);
                if (dstCzgVersion >= (CZGVersion)"4.5.0.3" && currVersion < (CZGVersion)"4.5.0.3")
                    ConvertTo_4_5_0_3(srcConfig, dstConfig);
                if (dstCzgVersion >= (CZGVersion)"4.5.0.4" && currVersion < (CZGVersion)"4.5.0.4")
                    ConvertTo_4_5_0_4(srcConfig, dstConfig);
                if (dstCzgVersion >= (CZGVersion)"4.5.0.6" && currVersion < (CZGVersion)"4.5.0.6")
                    ConvertTo_4_5_0_6(srcConfig, dstConfig);
                if (dstCzgVersion >= (CZGVersion)"4.5.0.7" && currVersion < (CZGVersion)"4.5.0.7")
                    ConvertTo_4_5_0_7(srcConfig, dstConfig);
                if (dstCzgVersion >= (CZGVersion)"4.5.0.8" && currVersion < (CZGVersion)"4.5.0.8")
                    ConvertTo_4_5_0_8(srcConfig, dstConfig);
                if (dstCzgVersion >= (CZGVersion)"4.5.0.9" && currVersion < (CZGVersion)"4.5.0.9")
                    ConvertTo_4_5_0_9(srcConfig, dstConfig);
                if (dstCzgVersion >= (CZGVersion) "4.5.1.1" && currVersion < (CZGVersion) "4.5.1.1"
                    || dstCzgVersion >= (CZGVersion) "5.0.0.3" && currVersion < (CZGVersion) "5.0.0.3")
                {
                    // The target version is stamped before the step runs, so the step's own calls
                    // see the final version rather than the source's.
                    dstCzgConfig.CzgVersion = dstCzgVersion;
                    ConvertTo_4_5_1_1(srcConfig, dstConfig);
                }
                if (dstCzgVersion >= (CZGVersion)"4.5.1.2" && currVersion < (CZGVersion)"4.5.1.2")
                    ConvertTo_4_5_1_2(srcConfig, dstConfig);
                if (dstCzgVersion >= (CZGVersion)"4.5.1.3" && currVersion < (CZGVersion)"4.5.1.3")
                    ConvertTo_4_5_1_3(srcConfig, dstConfig);
                if (dstCzgVersion >= (CZGVersion)"4.5.1.4" && currVersion < (CZGVersion)"4.5.1.4")
                    ConvertTo_4_5_1_4(srcConfig, dstConfig);

                // Runs on every new-model conversion, even when no step applied. It reloads the
                // data model and MMS client from the destination's own file name after all edits
                // are done.
                dstConfig.LoadDataModelAndMmsClient(dstConfig.FileName);
                #endregion
            }

            // The final version is stamped for both branches. The registry then updates the
            // destination's version information, after all steps have finished.
            dstCzgConfig.CzgVersion = dstCzgVersion;
            CZGVersionsRegistry.UpdateVersions(dstCzgConfig);

            return dstCzgConfig;
        }

        /// <summary>
        /// Возвращает, можно ли конвертировать конфигурацию УЗГ с заданным типом конфигурации в конфигурцию с другим заданным типом конфигурации.
        /// </summary>
        public static bool CrossConfigTypeConversionAllowed(CzgConfigType srcConfigType, CzgConfigType dstConfigType)
        {
            // Three conditions must hold. The type may not go down. A source below
            // v06_Cf_Target_FreqIndependent may only go to a type also below it. The same holds at
            // the v08_M300_Platform boundary. For example, a source below v06 with a v06 target is
            // refused, while a v06 source with a later type still below v08 is allowed.
            return
                srcConfigType <= dstConfigType &&
                ((srcConfigType >= CzgConfigType.v06_Cf_Target_FreqIndependent) || (dstConfigType < CzgConfigType.v06_Cf_Target_FreqIndependent)) &&
                ((srcConfigType >= CzgConfigType.v08_M300_Platform) || (dstConfigType < CzgConfigType.v08_M300_Platform));
        }

        /// <summary>
        /// Upgrades an old-model configuration to 4.0.2.0. The source is passed along because the
        /// destination is edited in place and some helpers need the original protect kinds and
        /// bindings.
        /// </summary>
        private static void ConvertTo_4_0_2_0(CZGConfig srcCzgConfig, CZGConfig dstCzgConfig)
        {
            // The order is needed. Reacting bodies are renamed here first, which is why the
            // frequency-group passes later read PROF and TROF from the source rather than the
            // destination.
            ConvertPROFAndTROF(dstCzgConfig);
            // Average vectors are dropped before any vector is rebound or copied, so no new
            // binding can point at them.
            DeleteAvarageVectors(dstCzgConfig);
            // Z protects get their divided vectors before grouping, so these new vectors join
            // frequency groups through the protects' bindings.
            ConvertZProtects(srcCzgConfig, dstCzgConfig);
            // Grouping may create vector and chain copies, renamed with a group prefix.
            AssignVectorsFrequencyGroups(srcCzgConfig, dstCzgConfig);
            // This uses the group numbers just assigned, so it must follow the grouping pass.
            DeleteDecimationChainsWithNotZeroFrequencyGroup(dstCzgConfig);
            // Refreshes samples after vectors and chains have been added, copied and removed
            // above.
            dstCzgConfig.VectorList.UpdateVectorsSamples();
        }

        /// <summary>
        /// Changes each PROF reacting body to PRO and each TROF reacting body to TRO. Other
        /// protects and other reacting-body kinds stay as they are.
        /// </summary>
        private static void ConvertPROFAndTROF(CZGConfig czgConfig)
        {
            foreach (var protect in czgConfig.ProtectList)
            {
                if (protect.ProtectType != CZGProtectType.ReactingBody)
                    continue;

                // Items tagged ReactingBody that are not CZGReactingBody instances are skipped
                // instead of throwing.
                var reactingBody = protect as CZGReactingBody;
                if (reactingBody == null)
                    continue;

                if (reactingBody.ROType == CZGReactingBodyType.PROF)
                    reactingBody.SetROType(CZGReactingBodyType.PRO);
                else if (reactingBody.ROType == CZGReactingBodyType.TROF)
                    reactingBody.SetROType(CZGReactingBodyType.TRO);
            }
        }

        /// <summary>
        /// Removes every Average vector from the list in place.
        /// </summary>
        private static void DeleteAvarageVectors(CZGConfig czgConfig)
        {
            int index = 0;
            // The index advances only when nothing is removed, because a removal shifts the next
            // vector into the current slot. For example, [Average, Average, Real] keeps index 0
            // through two removals, then moves past Real and stops at 1.
            while (index < czgConfig.VectorList.Count)
                if (czgConfig.VectorList[index].VectorType == CZGVectorType.Average)
                    czgConfig.VectorList.Remove(czgConfig.VectorList[index]);
                else
                    index++;
        }

        /// <summary>
        /// Rebinds single-input resistance protects to calculated vectors built from the voltage
        /// and current vectors the source protect had on its two inputs. The dictionary records
        /// each divided vector created here with 1 (single phase) or 3 (start of a three-phase
        /// set), so later protects can decide whether to reuse it.
        /// </summary>
        private static void ConvertZProtects(CZGConfig srcConfig, CZGConfig dstConfig)
        {
            var divVectorsCounts = new Dictionary<CZGVector, int>();

            foreach (var dstProtect in dstConfig.ProtectList)
            {
                // Qualifies only Protect-type destination protects with exactly one input whose
                // measurand is Resistance.
                if (dstProtect.ProtectType != CZGProtectType.Protect || dstProtect.InputList.Count != 1 ||
                    dstProtect.InputList[0].LZGProtectInput.MeasurandType != ProtectInputMeasurandType.Resistance)
                    continue;

                // The source protect at the same Index must have exactly two bound inputs, taken
                // as voltage then current; otherwise the destination input is left unchanged.
                var srcProtect = srcConfig.ProtectList[dstProtect.Index];
                if (srcProtect.InputList.Count != 2 || srcProtect.InputList[0].Binding == null || srcProtect.InputList[1].Binding == null)
                    continue;

                int Ui_index = srcProtect.InputList[0].Binding.Index;
                int Ii_index = srcProtect.InputList[1].Binding.Index;

                // The source bindings' indexes select vectors from the destination list, so the
                // operands are destination objects. This matters because FindDivCalcVector
                // compares by ==.
                var opU = dstConfig.VectorList[Ui_index];
                var opI = dstConfig.VectorList[Ii_index];

                // An existing calculated vector with function index 16 and these exact operands is
                // reused. Otherwise this yields null and a new one is made below.
                var DivCalcVector = (CZGCalculatedVector)FindDivCalcVector(dstConfig, opU, opI);

                // Single phase: a divided vector is created only when none exists, and it is
                // recorded with count 1.
                if (dstProtect.InputList[0].PhaseUsing == ProtectInputPhaseUsingType.One)
                {
                    if (DivCalcVector == null)
                    {
                        // The new vector's name is the resource prefix followed by the protect's
                        // layout name.
                        DivCalcVector =
                            dstConfig.VectorList.CreateCalculatedVector(Resources.CZGConfigConverter_ConvertZProtects_Zвх_ +
                                                                        dstProtect.LZGProtect.Name);
                        var adjustmentFunctionOperands = new[] { opU, opI };
                        // Function 16 of the layout's vector functions is used both here and in
                        // FindDivCalcVector. Changing one without the other would stop reuse.
                        DivCalcVector.SetFunction(dstConfig.LZGConfig.VectorFunctionList[16],
                            adjustmentFunctionOperands);
                        // Add throws on a duplicate key. It cannot be reached for a vector already
                        // in the dictionary, because that vector would have been found above.
                        divVectorsCounts.Add(DivCalcVector, 1);
                        dstConfig.VectorList.Add(DivCalcVector);
                    }
                }
                else//CZGProtectInputPhaseUsingType.Three
                {
                    // Three phase: a new set of three is built unless the found vector was itself
                    // recorded here as the first of a three-phase set. A matching vector that
                    // existed before, or one created here for a single-phase protect, leads to a
                    // new set.
                    if (DivCalcVector == null || !divVectorsCounts.ContainsKey(DivCalcVector) || divVectorsCounts[DivCalcVector] != 3)
                    {
                        var phasesPostfix = new[] { "AB", "BC", "CA" };
                        for (int i = 0; i < 3; i++)
                        {
                            // Phases use consecutive vectors: voltages at Ui_index, +1 and +2 pair
                            // with currents at Ii_index, +1 and +2. The three results get the
                            // suffixes AB, BC and CA.
                            opU = dstConfig.VectorList[Ui_index + i];
                            opI = dstConfig.VectorList[Ii_index + i];
                            var phaseDivCalcVector =
                                dstConfig.VectorList.CreateCalculatedVector(Resources.CZGConfigConverter_ConvertZProtects_Zвх_ +
                                                                            dstProtect.LZGProtect.Name + " " + phasesPostfix[i]);
                            var adjustmentFunctionOperands = new[] { opU, opI };
                            phaseDivCalcVector.SetFunction(dstConfig.LZGConfig.VectorFunctionList[16],
                                adjustmentFunctionOperands);
                            dstConfig.VectorList.Add(phaseDivCalcVector);

                            // Only the first phase vector is bound to the protect and recorded
                            // with count 3. A later three-phase protect whose search finds it
                            // therefore reuses the whole set.
                            if (i == 0)
                            {
                                DivCalcVector = phaseDivCalcVector;
                                divVectorsCounts.Add(DivCalcVector, 3);
                            }
                        }
                    }
                }

                // The binding is written for every qualifying protect, whether its vector was
                // found or just created.
                dstProtect.InputList[0].Binding = DivCalcVector;
            }
        }

        /// <summary>
        /// Returns the first calculated vector in list order that uses function index 16 with
        /// operand 0 equal to opU and operand 1 equal to opI, or null if none does.
        /// </summary>
        private static CZGVector FindDivCalcVector(CZGConfig czgConfig, CZGVector opU, CZGVector opI)
        {
            // The as-cast pairs each Calculated-type vector with its calculated view, which is
            // needed to read Function and the operands.
            var calculatedVectors = (
                from vector in czgConfig.VectorList
                where vector.VectorType == CZGVectorType.Calculated
                select new {vector, calcVector = vector as CZGCalculatedVector}
                ).Where(a=>a.calcVector.Function.Index == 16 &&
                        (CZGVector) a.calcVector.Function.GetOperand(0).Value == opU &&
                        (CZGVector) a.calcVector.Function.GetOperand(1).Value == opI)
                .Select(a=>a.vector);
            // FirstOrDefault makes the earliest match win when several vectors share the same
            // operands.
            return calculatedVectors.FirstOrDefault();
        }

        /// <summary>
        /// Assigns every protect input to a frequency group. Real chains are reset to -1
        /// beforehand, and any still at -1 afterwards fall back to group 0.
        /// </summary>
        private static void AssignVectorsFrequencyGroups(CZGConfig srcConfig, CZGConfig dstConfig)
        {
            // The as-cast skips real-tagged chains that are not CZGRealChain instances.
            foreach (var chain in dstConfig.ChainList)
                if (chain.ChainType == CZGChainType.Real)
                {
                    var realChain = chain as CZGRealChain;
                    if (realChain != null)
                        realChain.FrequencyGroup = -1;
                }

            // The manager works on the destination and registers group 0 when it is built, so
            // groups handed out later start at 1.
            var freqGroupManager = new CZGConfigFrequencyGroupManager(dstConfig);
            // The passes run in a fixed order. Ordinary protects claim group 0 first. Re, then F,
            // get dedicated non-shared groups, before KC and finally Uf and PROF/TROF fill the
            // shareable groups above 0.
            AssignVectorsZeroFrequencyGroups(srcConfig, dstConfig, freqGroupManager);
            AssignReProtectBindingsFrequencyGroups(dstConfig, freqGroupManager);
            AssignFProtectBindingsFrequencyGroups(dstConfig, freqGroupManager);
            AssignKcProtectBindingsFrequencyGroups(dstConfig, freqGroupManager);
            // This pass runs last, so it can reuse vectors already placed above 0 by the earlier
            // passes.
            AssignProtectBindigsNotZeroFrequencyGroups(srcConfig, dstConfig, freqGroupManager);

            // Real chains that no pass reached are normalised to group 0, leaving none at -1.
            foreach (var chain in dstConfig.ChainList)
                if (chain.ChainType == CZGChainType.Real)
                {
                    var realChain = chain as CZGRealChain;
                    if (realChain.FrequencyGroup == -1)
                        realChain.FrequencyGroup = 0;
                }
        }

        private class CZGConfigFrequencyGroupManager
        {
            private CZGConfig m_CZGConfig;
            /// <summary>
            /// Key: group number. Value: a map from an original vector to the deep copy made for
            /// that group. Vectors moved into a group without copying are not listed here.
            /// </summary>
            private Dictionary<int, Dictionary<CZGVector, CZGVector>> m_FreqGroupVectorsCopiesMap =
                new Dictionary<int, Dictionary<CZGVector, CZGVector>>();
            /// <summary>
            /// Key: group number. Value: true while the group may take vectors from KC and Uf
            /// protects. Groups made for Re and F protects are set to false.
            /// </summary>
            private Dictionary<int, bool> m_FrequencyGroupSharing = new Dictionary<int, bool>();

            /// <summary>
            /// Counts the groups added through this manager, including group 0, so loops over
            /// groups above 0 run from 1 to this value minus one.
            /// </summary>
            public int FrequencyGroupCount
            {
                get { return m_FreqGroupVectorsCopiesMap.Count; }
            }

            /// <summary>
            /// Registers group 0 at once. Group 0 gets no FrequecyGroupList entry here.
            /// </summary>
            public CZGConfigFrequencyGroupManager(CZGConfig czgConfig)
            {
                m_CZGConfig = czgConfig;
                AddFrequencyGroup();
            }

            /// <summary>
            /// A vector already in the requested group is its own answer. Otherwise the answer is
            /// the copy recorded for that group, or null when the group or the copy is unknown.
            /// </summary>
            public CZGVector GetFrequencyGroupVector(CZGVector vector, int freqGroup)
            {
                if (vector.FrequencyGroup == freqGroup)
                    return vector;
                else if (!m_FreqGroupVectorsCopiesMap.ContainsKey(freqGroup))
                    return null;
                else if (!m_FreqGroupVectorsCopiesMap[freqGroup].ContainsKey(vector))
                    return null;
                else
                    return m_FreqGroupVectorsCopiesMap[freqGroup][vector];
            }

            /// <summary>
            /// Places a vector into a group, at most once per group. An unassigned vector (group
            /// -1) is used directly, while one already in another group is deep-copied and
            /// recorded. For groups above 0, the result is then tagged with the group and renamed
            /// together with its source path.
            /// </summary>
            public void AddVectorToFrequencyGroup(CZGVector vector, int freqGroup)
            {
                //Создание копии вектора в группе
                var vecRv = GetFrequencyGroupVector(vector, freqGroup);
                // Returning early stops a vector from being copied or prefixed twice for the same
                // group.
                if (vecRv != null) return;
                // An unassigned vector is claimed directly. For group 0 the method returns right
                // after this choice, with no tagging or renaming.
                if (vector.FrequencyGroup == -1)
                {
                    vecRv = vector;
                }
                else
                {
                    // The group must already exist, or the dictionary indexer on the next line
                    // throws KeyNotFoundException.
                    vecRv = CreateVectorDeepCopy(vector);
                    m_FreqGroupVectorsCopiesMap[freqGroup].Add(vector, vecRv);
                }

                // Переименовывание элементов
                if (freqGroup <= 0 || vecRv == null) return;
                // Only groups above 0 reach here and write the vector's group number.
                vecRv.FrequencyGroup = freqGroup;
                // The group number is put in front of the name. For example, copying a vector
                // named Ua into group 2 gives Ua_copy, which then becomes 2Ua_copy.
                vecRv.Name = freqGroup.ToString(CultureInfo.InvariantCulture) + vecRv.Name;
                //Начало переименовывания
                var loopVector = vecRv;
                // Walks from the vector through GetSourceVector until a Real vector is reached,
                // prefixing each vector on the way. For a copy these are the deep-copied operands,
                // so the originals keep their names.
                while (!(loopVector.VectorType == CZGVectorType.Real))
                {
                    //Переименовывание векторов
                    loopVector = loopVector.GetSourceVector();
                    // The real vector at the end of the walk is prefixed as well, because it is
                    // renamed before the loop test is checked again.
                    loopVector.Name = freqGroup.ToString(CultureInfo.InvariantCulture) + loopVector.Name;
                }
                //Переименовывание цепочек
                for (var loopChain = loopVector.GetSourceChain(); loopChain != null; loopChain = loopChain.GetSourceChain())
                {
                    // Chains are prefixed from the real vector's source chain back through
                    // GetSourceChain until there is none.
                    loopChain.Name = freqGroup.ToString(CultureInfo.InvariantCulture) + loopChain.Name;
                }
            }

            /// <summary>
            /// Creates a new group and returns its number.
            /// </summary>
            public int AddFrequencyGroup()
            {
                // The new number equals the current group count, so groups are numbered 0, 1, 2
                // and so on without gaps.
                int freqGroup = m_FreqGroupVectorsCopiesMap.Count;
                m_FreqGroupVectorsCopiesMap.Add(freqGroup, new Dictionary<CZGVector, CZGVector>());
                // Every new group starts shareable; the Re and F creators turn this off
                // afterwards.
                m_FrequencyGroupSharing.Add(freqGroup, true);
                if (freqGroup > 0)
                {
                    // The entry text is the group number plus a resource suffix. These entries are
                    // appended in group order, because the Re and F lookups index
                    // FrequecyGroupList by group number.
                    m_CZGConfig.FrequecyGroupList.Add(freqGroup.ToString(CultureInfo.InvariantCulture) + Resources.CZGConfigFrequencyGroupManager_AddFrequencyGroup__я_группа);
                }
                return freqGroup;
            }

            public void SetFrequencyGroupSharing(int freqGroup, bool sharing)
            {
                // The indexer adds the key if it is missing, but the read method below throws for
                // a group that was never added.
                m_FrequencyGroupSharing[freqGroup] = sharing;
            }

            public bool GetFrequencyGroupSharing(int freqGroup)
            {
                // Throws KeyNotFoundException for a group number that was never added.
                return m_FrequencyGroupSharing[freqGroup];
            }

            /// <summary>
            /// Copies a real vector together with a deep copy of its source chain, or a calculated
            /// vector with its first vector operand copied recursively. Each copy is named with a
            /// _copy suffix, added to the vector list, and given the original's nominal,
            /// transformation and ARMVisible values. Any other vector type, or null, yields null.
            /// </summary>
            private CZGVector CreateVectorDeepCopy(CZGVector vector)
            {
                if (vector == null)
                    return null;
                CZGVector vecRv = null;
                // The real copy gets a deep-copied source chain and the same harmonic number, so
                // the copy's signal path is separate from the original's.
                if (vector.VectorType == CZGVectorType.Real)
                {
                    var realVector = (CZGRealVector) vector;
                    var vecCopy = m_CZGConfig.VectorList.CreateRealVector(realVector.Name + "_copy");
                    vecRv = vecCopy;
                    vecCopy.SourceChain = CreateChainDeepCopy(realVector.SourceChain);
                    vecCopy.HarmonicNumber = realVector.HarmonicNumber;
                    m_CZGConfig.VectorList.Add(vecCopy);
                }
                else if (vector.VectorType == CZGVectorType.Calculated)
                {
                    var calcVector = (CZGCalculatedVector) vector;
                    var vecCopy = m_CZGConfig.VectorList.CreateCalculatedVector(calcVector.Name + "_copy");
                    vecRv = vecCopy;
                    // Only operand 0 is deep-copied, and only when it is a vector. For example, a
                    // function of (Ua, Ia) produces a copy using (copy of Ua, Ia).
                    object[] operands = calcVector.Function.Operands.Select(op => op.Value).ToArray();
                    if (calcVector.Function.GetOperand(0).OperandType == VectorFunctionOperandType.Vector)
                        operands[0] = CreateVectorDeepCopy((CZGVector) operands[0]);
                    // The copy reuses the same layout function as the original.
                    vecCopy.SetFunction(calcVector.Function.LZGFunction, operands);
                    m_CZGConfig.VectorList.Add(vecCopy);
                }

                // Common properties are copied for both vector kinds; a null result skips this.
                if (vecRv != null)
                {
                    vecRv.Nominal = vector.Nominal;
                    vecRv.Transformation = vector.Transformation;
                    vecRv.ARMVisible = vector.ARMVisible;
                }

                return vecRv;
            }

            /// <summary>
            /// Copies a chain the same way vectors are copied. A real chain keeps its sensor input
            /// and ADC settings. A calculated chain deep-copies operand 0 when it is a Sample
            /// operand. A decimation chain deep-copies the chain it decimates and keeps its count.
            /// </summary>
            private CZGChain CreateChainDeepCopy(CZGChain chain)
            {
                if (chain == null)
                    return null;
                CZGChain chainRv = null;
                // Each copy is created through the ChainList Add methods, so it joins the
                // configuration before it is filled in. Other chain types yield null.
                switch (chain.ChainType)
                {
                    case CZGChainType.Real:
                        {
                            var realChain = (CZGRealChain) chain;
                            var copy = m_CZGConfig.ChainList.AddRealChain(chain.Name + "_copy");
                            chainRv = copy;
                            copy.SensorInput = realChain.SensorInput;
                            copy.ADCBlock = realChain.ADCBlock;
                            copy.PreciseADCChannel = realChain.PreciseADCChannel;
                            copy.RoughADCChannel = realChain.RoughADCChannel;
                            break;
                        }
                    case CZGChainType.Calculated:
                        {
                            var calcChain = (CZGCalculatedChain) chain;
                            var copy = m_CZGConfig.ChainList.AddCalculatedChain(calcChain.Name + "_copy");
                            object[]
                                operands = calcChain.Function.Operands.Select(op => op.Value).ToArray();
                            // Recursion follows only operand 0, matching the vector copy. Other
                            // operands, such as numeric parameters, are shared.
                            if (calcChain.Function.GetOperand(0).OperandType == ChainFunctionOperandType.Sample)
                                operands[0] = CreateChainDeepCopy((CZGChain) operands[0]);
                            chainRv = copy;
                            copy.SetFunction(calcChain.Function.LZGFunction, operands);
                            break;
                        }
                    case CZGChainType.Decimation:
                        {
                            var decChain = (CZGDecimationChain) chain;
                            var copy = m_CZGConfig.ChainList.AddDecimationChain(decChain.Name + "_copy");
                            // Copying the decimated chain first makes the whole decimation path
                            // separate from the original.
                            copy.DecimationChain = CreateChainDeepCopy(decChain.DecimationChain);
                            copy.DecimationCount = decChain.DecimationCount;
                            chainRv = copy;
                            break;
                        }
                }
                // The oscillography flag is carried over for every chain kind copied.
                if (chainRv != null)
                {
                    chainRv.Oscillography = chain.Oscillography;
                }
                return chainRv;
            }

            /// <summary>
            /// Finds a group above 0 that already holds both vectors, itself or as a copy. Its base
            /// must be Ugen and not Uout, and it must contain exactly two vectors. This lets one Re
            /// group serve every protect bound to the same pair; -1 means none fits.
            /// </summary>
            public int GetFrequencyGroupForRe(CZGVector Ugen, CZGVector Uout)
            {
                // Checks are ordered cheapest first, and the full vector count is scanned last.
                for (int freqGroup = 1; freqGroup < FrequencyGroupCount; freqGroup++)
                    if (GetFrequencyGroupVector(Ugen, freqGroup) != null &&
                        GetFrequencyGroupVector(Uout, freqGroup) != null &&
                        m_CZGConfig.FrequecyGroupList[freqGroup].IsBase(Ugen) &&
                        !m_CZGConfig.FrequecyGroupList[freqGroup].IsBase(Uout) &&
                        GetVectorCountInFrequencyGroup(freqGroup) == 2)
                        return freqGroup;
                // -1 tells the caller to create a new group.
                return -1;
            }

            /// <summary>
            /// Counts vectors tagged with the group by scanning the whole vector list on each call.
            /// </summary>
            public int GetVectorCountInFrequencyGroup(int freqGroup)
            {
                int rv = 0;
                foreach (var vector in m_CZGConfig.VectorList)
                    if (vector.FrequencyGroup == freqGroup)
                        rv++;
                return rv;
            }

            /// <summary>
            /// Reuses a matching Re group or creates one. A new group gets Ugen's group vector as
            /// its base, then Uout, and is marked not shareable.
            /// </summary>
            public int CreateFrequencyGroupForRe(CZGVector Ugen, CZGVector Uout)
            {
                int freqGroup = GetFrequencyGroupForRe(Ugen, Uout);
                if (freqGroup == -1)
                {
                    freqGroup = AddFrequencyGroup();
                    AddVectorToFrequencyGroup(Ugen, freqGroup);
                    // The base is set from the vector now in the group, which is a copy when Ugen
                    // already belonged to another group.
                    m_CZGConfig.FrequecyGroupList[freqGroup].SetBase(GetFrequencyGroupVector(Ugen, freqGroup));
                    AddVectorToFrequencyGroup(Uout, freqGroup);
                    // Non-shareable groups are skipped by GetFirstNotZeroSharingFrequencyGroup, so
                    // the KC and Uf passes never choose this group for new vectors.
                    SetFrequencyGroupSharing(freqGroup, false);
                }
                return freqGroup;
            }

            /// <summary>
            /// Finds a group above 0 whose single vector is the base and is this vector, or its
            /// copy. The loop bound is the FrequecyGroupList count.
            /// </summary>
            internal int GetFreauencyGroupForF(CZGVector vector)
            {
                for (int freqGroup = 1; freqGroup < m_CZGConfig.FrequecyGroupList.Count; freqGroup++)
                {
                    var frequencyGroupVector = GetFrequencyGroupVector(vector, freqGroup);
                    // The group of the vector returned is checked again, so the vector itself
                    // counts only when it was tagged with this group.
                    if (frequencyGroupVector != null &&
                        frequencyGroupVector.FrequencyGroup == freqGroup &&
                        m_CZGConfig.FrequecyGroupList[freqGroup].IsBase(frequencyGroupVector) &&
                        GetVectorCountInFrequencyGroup(freqGroup) == 1)
                    {
                        return freqGroup;
                    }
                }
                return -1;
            }

            /// <summary>
            /// Reuses a single-vector F group, or creates a non-shareable group whose base is the
            /// vector, or its copy.
            /// </summary>
            internal int CreateFreauencyGroupForF(CZGVector vector)
            {
                int freqGroup = GetFreauencyGroupForF(vector);
                if (freqGroup == -1)
                {
                    freqGroup = AddFrequencyGroup();
                    AddVectorToFrequencyGroup(vector, freqGroup);
                    m_CZGConfig.FrequecyGroupList[freqGroup].SetBase(GetFrequencyGroupVector(vector, freqGroup));
                    SetFrequencyGroupSharing(freqGroup, false);
                }
                return freqGroup;
            }

            /// <summary>
            /// Returns the vector itself or its copy in the lowest group above 0 that is not
            /// excluded. For example, with copies in groups 1 and 2 and group 1 excluded, the group
            /// 2 copy is returned; null when no group holds it.
            /// </summary>
            public CZGVector GetFirstNotZeroFrequencyGroupVector(CZGVector vector, params int[] excludedFreqGroups)
            {
                // The params array may be empty; passing -1 excludes nothing, since group numbers
                // searched start at 1.
                var excludedFrequencyGroups = new List<int>(excludedFreqGroups);
                for (int freqGroup = 1; freqGroup < FrequencyGroupCount; freqGroup++)
                    if (!excludedFrequencyGroups.Contains(freqGroup))
                    {
                        var rv = GetFrequencyGroupVector(vector, freqGroup);
                        if (rv != null)
                            return rv;
                    }

                return null;
            }

            /// <summary>
            /// Returns the lowest shareable group above 0 that is not excluded, or -1 so the caller
            /// adds a new group.
            /// </summary>
            public int GetFirstNotZeroSharingFrequencyGroup(params int[] excludedFreqGroups)
            {
                var excludedFrequencyGroups = new List<int>(excludedFreqGroups);
                for (int freqGroup = 1; freqGroup < FrequencyGroupCount; freqGroup++)
                    if (!excludedFrequencyGroups.Contains(freqGroup) &&
                        GetFrequencyGroupSharing(freqGroup))
                        return freqGroup;
                return -1;
            }
        }

        /// <summary>
        /// Removes every decimation chain outside group 0. References to it are first redirected to
        /// the chain it decimated, so vectors and other decimation chains keep a valid source.
        /// </summary>
        private static void DeleteDecimationChainsWithNotZeroFrequencyGroup(CZGConfig dstCzgConfig)
        {
            int chainIndex = 0; 
            // Count is re-read on every pass because removals shrink the list.
            while (chainIndex < dstCzgConfig.ChainList.Count)
            {
                var chain = dstCzgConfig.ChainList[chainIndex];
                // Decimation chains in group 0, and chains of other types, are kept.
                if (chain.ChainType == CZGChainType.Decimation && chain.FrequencyGroup != 0)
                {
                    // Only chains after the removed one are scanned, and only decimation chains
                    // among them are rebound.
                    for (int i = chainIndex + 1; i < dstCzgConfig.ChainList.Count; i++)
                    {
                        var laterDecChain = dstCzgConfig.ChainList[i] as CZGDecimationChain;
                        if (laterDecChain != null && laterDecChain.DecimationChain == chain)
                            laterDecChain.DecimationChain = chain.GetSourceChain();
                    }

                    // Every real vector is checked, not only later ones, and any bound to the
                    // removed chain moves to that chain's source.
                    foreach (CZGVector vector in dstCzgConfig.VectorList)
                    {
                        if (vector.VectorType == CZGVectorType.Real)
                        {
                            var realVector = (CZGRealVector) vector;
                            if (realVector.SourceChain == chain)
                                realVector.SourceChain = chain.GetSourceChain();
                        }
                    }
                    // The index is not advanced after removal, because the next chain moves into
                    // the current slot.
                    dstCzgConfig.ChainList.RemoveChain(chain);
                }
                else
                {
                    chainIndex++;
                }
            }
        }

        /// <summary>
        /// Puts the bindings of ordinary protects into group 0. Re, Uf and F protects and PROF/TROF
        /// reacting bodies are skipped, since later passes give them other groups. KC protects are
        /// not skipped, so their first two inputs stay in group 0.
        /// </summary>
        private static void AssignVectorsZeroFrequencyGroups(CZGConfig srcConfig, CZGConfig dstConfig, CZGConfigFrequencyGroupManager freqGroupManager)
        {
            foreach (CZGProtect dstProtect in dstConfig.ProtectList)
            {
                var srcProtect = srcConfig.ProtectList[dstProtect.Index];
                // Kinds are read from the source protect with the same Index, because the
                // destination's reacting bodies were already changed to PRO/TRO.
                switch (srcProtect.ProtectType)
                {
                    case CZGProtectType.Protect:
                        var lzgProtect = srcProtect.LZGProtect;
                        if (lzgProtect.IsRe || lzgProtect.IsUf || lzgProtect.IsF)
                            continue;
                        break;
                    case CZGProtectType.ReactingBody:
                        var reactingBody = (CZGReactingBody) srcProtect;
                        if (reactingBody.ROType == CZGReactingBodyType.PROF || reactingBody.ROType == CZGReactingBodyType.TROF)
                            continue;
                        break;
                    default:
                        // Any protect type other than Protect or ReactingBody stops the conversion
                        // with ArgumentOutOfRangeException.
                        throw new System.ArgumentOutOfRangeException();
                }
                // Unbound inputs are ignored. A vector already in group 0 returns early inside
                // AddVectorToFrequencyGroup.
                var inputsWithBinding = dstProtect.InputList.Where(input => input.Binding != null);
                foreach (var input in inputsWithBinding)
                    freqGroupManager.AddVectorToFrequencyGroup(input.Binding, 0);
            }
        }

        /// <summary>
        /// Each Re protect with both inputs bound gets a two-vector group that is not shared. Both
        /// inputs are rebound to that group's vectors, which are copies when the originals already
        /// sit in group 0.
        /// </summary>
        private static void AssignReProtectBindingsFrequencyGroups(CZGConfig dstConfig,
            CZGConfigFrequencyGroupManager freqGroupManager)
        {
            foreach (var dstProtect in dstConfig.ProtectList)
                if (dstProtect.ProtectType == CZGProtectType.Protect &&
                    dstProtect.LZGProtect.IsRe)
                {
                    var U1 = dstProtect.InputList[0].Binding;
                    var U2 = dstProtect.InputList[1].Binding;
                    // A protect with either input unbound is left as it is.
                    if (U1 == null || U2 == null)
                        continue;

                    // Protects bound to the same pair share one group through the lookup in
                    // CreateFrequencyGroupForRe.
                    int freqGroup = freqGroupManager.CreateFrequencyGroupForRe(U1, U2);
                    dstProtect.InputList[0].Binding = freqGroupManager.GetFrequencyGroupVector(U1, freqGroup);
                    dstProtect.InputList[1].Binding = freqGroupManager.GetFrequencyGroupVector(U2, freqGroup);
                }
        }

        /// <summary>
        /// Each F protect with a bound first input gets that input moved to its own single-vector
        /// group, which is not shared. Its other inputs are not touched.
        /// </summary>
        private static void AssignFProtectBindingsFrequencyGroups(CZGConfig dstConfig,
            CZGConfigFrequencyGroupManager freqGroupManager)
        {
            foreach (var dstProtect in dstConfig.ProtectList)
                if (dstProtect.ProtectType == CZGProtectType.Protect && dstProtect.LZGProtect.IsF)
                {
                    if (dstProtect.InputList[0].Binding != null)
                    {
                        // A second F protect on the same vector finds the existing single-vector
                        // group and reuses it.
                        var frequencyGroup = freqGroupManager.CreateFreauencyGroupForF(dstProtect.InputList[0].Binding);
                        dstProtect.InputList[0].Binding =
                            freqGroupManager.GetFrequencyGroupVector(dstProtect.InputList[0].Binding,
                                frequencyGroup);
                    }
                }
        }

        /// <summary>
        /// KC protects keep inputs 0 and 1 in group 0, and get inputs 2 and 3 bound to the same
        /// vectors in groups above 0. The second pair must land in a different group from the
        /// first.
        /// </summary>
        private static void AssignKcProtectBindingsFrequencyGroups(CZGConfig dstConfig,
            CZGConfigFrequencyGroupManager freqGroupManager)
        {
            foreach (var dstProtect in dstConfig.ProtectList)
                if (dstProtect.ProtectType == CZGProtectType.Protect && dstProtect.LZGProtect.IsKC)
                {
                    // Inputs 0 and 1 are read and never rebound here. Inputs 2 and 3 receive the
                    // results.
                    var U1_1 = dstProtect.InputList[0].Binding;
                    var U2_1 = dstProtect.InputList[1].Binding;
                    CZGVector U1_2 = null;

                    if (U1_1 != null)
                    {
                        // An existing presence in any group above 0 is reused first, including
                        // groups that are not shared.
                        U1_2 = freqGroupManager.GetFirstNotZeroFrequencyGroupVector(U1_1);
                        if (U1_2 == null)
                        {
                            // For example, with only shareable group 1 present, U1_1 goes to group
                            // 1. U2_1 then excludes group 1, finds no other shareable group, and a
                            // new group 2 is added for it.
                            int freqGroup = freqGroupManager.GetFirstNotZeroSharingFrequencyGroup();
                            if (freqGroup == -1)
                                freqGroup = freqGroupManager.AddFrequencyGroup();
                            freqGroupManager.AddVectorToFrequencyGroup(U1_1, freqGroup);
                            U1_2 = freqGroupManager.GetFrequencyGroupVector(U1_1, freqGroup);
                        }
                    }

                    // Input 2 is written unconditionally, so it becomes null when input 0 is
                    // unbound.
                    dstProtect.InputList[2].Binding = U1_2;

                    CZGVector U2_2 = null;

                    if (U2_1 != null)
                    {
                        // Excluding the first pair's group keeps the two pairs apart. -1 excludes
                        // nothing when the first input is unbound.
                        U2_2 = freqGroupManager.GetFirstNotZeroFrequencyGroupVector(U2_1, U1_2 != null ? U1_2.FrequencyGroup : -1);
                        if (U2_2 == null)
                        {
                            int freqGroup = freqGroupManager.GetFirstNotZeroSharingFrequencyGroup(U1_2 != null ? U1_2.FrequencyGroup : -1);
                            if (freqGroup == -1)
                                freqGroup = freqGroupManager.AddFrequencyGroup();
                            freqGroupManager.AddVectorToFrequencyGroup(U2_1, freqGroup);
                            U2_2 = freqGroupManager.GetFrequencyGroupVector(U2_1, freqGroup);
                        }
                    }

                    // Input 3 is written unconditionally, so it becomes null when input 1 is
                    // unbound.
                    dstProtect.InputList[3].Binding = U2_2;
                }
        }

        /// <summary>
        /// Only Uf protects and source PROF/TROF reacting bodies are handled. Each bound input
        /// moves to the first group above 0 already holding it, otherwise to the first shareable
        /// group, otherwise to a new group. Unlike KC, all inputs of one protect may end up in the
        /// same group.
        /// </summary>
        private static void AssignProtectBindigsNotZeroFrequencyGroups(CZGConfig srcConfig, CZGConfig dstConfig,
            CZGConfigFrequencyGroupManager freqGroupManager)
        {
            foreach (var dstProtect in dstConfig.ProtectList)
            {
                // The source is consulted because the destination reacting bodies already show
                // PRO/TRO.
                var srcProtect = srcConfig.ProtectList[dstProtect.Index];
                if (srcProtect.ProtectType == CZGProtectType.Protect)
                {
                    if (!srcProtect.LZGProtect.IsUf)
                        continue;
                }
                else if (srcProtect.ProtectType == CZGProtectType.ReactingBody)
                {
                    var reactingBody = (CZGReactingBody) srcProtect;
                    if (!(reactingBody.ROType == CZGReactingBodyType.PROF ||
                          reactingBody.ROType == CZGReactingBodyType.TROF))
                        continue;
                }

                foreach (var input in dstProtect.InputList)
                    if (input.Binding != null)
                    {
                        // Reusing an existing presence above 0 lets several protects share the
                        // same copy instead of each making a new one.
                        var inputVector = freqGroupManager.GetFirstNotZeroFrequencyGroupVector(input.Binding);
                        if (inputVector == null)
                        {
                            // A new group is added only when every group above 0 is either
                            // excluded or not shared.
                            int freqGroup = freqGroupManager.GetFirstNotZeroSharingFrequencyGroup();
                            if (freqGroup == -1)
                                freqGroup = freqGroupManager.AddFrequencyGroup();
                            freqGroupManager.AddVectorToFrequencyGroup(input.Binding, freqGroup);
                            inputVector = freqGroupManager.GetFrequencyGroupVector(input.Binding, freqGroup);
                        }
                        // The input is rebound to the vector or copy in the chosen group.
                        input.Binding = inputVector;
                    }
            }
        }

        private static void ConvertTo_4_0_5_1(CZGConfig dstCzgConfig)
        {
            ConvertSwitchesTo_4_0_5_1(dstCzgConfig);
        }

        private static void ConvertSwitchesTo_4_0_5_1(CZGConfig dstCzgConfig)
        {
            // Only the first condition of each phase is examined.
            var switchList = dstCzgConfig.GetComponent<CZGSwitchList>();
            foreach (var sw in switchList)
            {
                foreach (CZGSwitchPhase phase in sw.Phases)
                {
                    var switchCondition = phase.SwitchConditions[0];
                    // A condition with fewer than four parameters is replaced by an ImosAnalyzing
                    // condition padded with "0" strings up to four. For example, parameters (a, b)
                    // become (a, b, "0", "0"). Conditions with four or more parameters are kept.
                    if (switchCondition.ParamCount < 4)
                    {
                        // преобразуем установку по двум условиям для ИМОС в две установки по одному условию
                        // так как ИМОС имел два параметра: Ксраб и Kотп - для "меньш" и "больш"

                        object[] Ks = switchCondition.Parameters.Concat(Enumerable.Repeat("0", 4-switchCondition.ParamCount)).ToArray();
                        // The replacement is built on the same condition collection and stored
                        // back at index 0.
                        phase.SwitchConditions[0] = new CZGSwitchCondition(phase.SwitchConditions, SwitchConditionType.ImosAnalyzing,  Ks);
                    }
                }
            }
        }

        private static void ConvertTo_4_3_0_0(CzgConfig2 srcCzgConfig, CzgConfig2 dstCzgConfig)
        {
            // Внедрение групп защит
            CreateProtectionGroups(srcCzgConfig, dstCzgConfig);
        }

        /// <summary>
        /// Adds serial protocol entries for the layout's Modbus RTU and IEC 103 protocols when
        /// missing, and points serial interfaces at them. It also copies speed and delay for up to
        /// two COM ports from the source, then removes GOOSE output blocks. A null destination or
        /// layout skips everything.
        /// </summary>
        private static void ConvertTo_4_4_0_0(CzgConfig2 srcCzgConfig, CzgConfig2 dstCzgConfig)
        {
            if (dstCzgConfig != null && dstCzgConfig.LZGConfig != null)
            {
                LzgProgramProtocol _lzgProtocol = dstCzgConfig.LZGConfig.ProgramProtocols.FirstOrDefault(lzgProtocol => lzgProtocol.IsModbusRTU);
                // The entry is added only when no serial protocol already uses this layout
                // protocol, so nothing is duplicated.
                if (_lzgProtocol != null && dstCzgConfig.SerialProtocols.FirstOrDefault(serprot => serprot.LzgProgramProtocol == _lzgProtocol) == null)
                {
                    // SerialProtocolIndex is 1-based, so after the add Count equals the new
                    // entry's index plus one; a first entry gives 1. Non-Ethernet interfaces with
                    // 0 or below have no protocol, and only those are pointed at Modbus.
                    dstCzgConfig.SerialProtocols.Add(new CzgSerialProtocol(_lzgProtocol, 0));
                    foreach (CZGInterface _czgInterface in dstCzgConfig.InterfaceList)
                    {
                        if (!_czgInterface.IsEthernet &&  _czgInterface.SerialProtocolIndex <= 0)
                            _czgInterface.SerialProtocolIndex = dstCzgConfig.SerialProtocols.Count;
                    }
                }

                _lzgProtocol = dstCzgConfig.LZGConfig.ProgramProtocols.FirstOrDefault(lzgProtocol => lzgProtocol.IsIec103);
                if (_lzgProtocol != null && dstCzgConfig.SerialProtocols.FirstOrDefault(serprot => serprot.LzgProgramProtocol == _lzgProtocol) == null)
                {
                    // IEC 103 gets an entry too, but no interface is assigned to it here; that
                    // follows from the source below.
                    dstCzgConfig.SerialProtocols.Add(new CzgSerialProtocol(_lzgProtocol, 0));
                }

                foreach (var _czgInterface in srcCzgConfig.InterfaceList)
                {
                    // Source interfaces that used IEC 103 are matched by Index to the destination
                    // and pointed at its IEC 103 entry. Adding 1 keeps the 1-based numbering.
                    if (!_czgInterface.IsEthernet && _czgInterface.SerialProtocolIndex > 0 && _czgInterface.ProgramProtocol != null && _czgInterface.ProgramProtocol.IsIec103)
                        dstCzgConfig.InterfaceList[_czgInterface.Index].SerialProtocolIndex = dstCzgConfig.SerialProtocols.IndexOf(dstCzgConfig.SerialProtocols.FirstOrDefault(sp => sp.LzgProgramProtocol == _lzgProtocol)) + 1;
                }

                // Copies at most two ports, limited also by the sizes of both port lists.
                for (int i = 0; i < dstCzgConfig.SerialPorts.Count && i < 2 && i < srcCzgConfig.Soft.TerminalNetworkSettings.ComPorts.Count; i++)
                {
                    dstCzgConfig.SerialPorts[i].PortSpeed = srcCzgConfig.Soft.TerminalNetworkSettings.ComPorts[i].Speed;
                    dstCzgConfig.SerialPorts[i].SymbDelay = srcCzgConfig.Soft.TerminalNetworkSettings.ComPorts[i].ModbusDelay;
                }
                // Runs last in this step, after the protocol and port settings.
                RemoveGooseOutputBlocks(dstCzgConfig);
            }
        }
        #region Методы конвертации для версии 4.3.0.0
        /// <summary>
        /// Создание групп защит, если в исходной конфигурации их ещё нет
        /// </summary>
        /// <param name="srcCzgConfig">Исходная конфигурация УЗГ</param>
        /// <param name="dstCzgConfig">Конфигурация с относящаяся к версии .4.3.0.0</param>
        private static void CreateProtectionGroups(CzgConfig2 srcCzgConfig, CzgConfig2 dstCzgConfig)
        {
            //В исходной конфигурации не должно быть групп защит
            if (srcCzgConfig.ProtectGroupList.Count != 0)
                return;

            //Создание групп защит
            foreach (var tmpProtect in dstCzgConfig.ProtectList)
            {
                // Creates one group per protect, holding only that protect and carrying its Ru, En
                // and Es names. Group order therefore matches protect order, which
                // SetLogicalElementProtectGroups relies on when it looks up a group by the
                // protect's Index.
                CzgProtectGroup tmpProtectGroup = new CzgProtectGroup
                {   
                    Name_Param =
                    {
                        Ru = tmpProtect.Name_Param.Ru,
                        En = tmpProtect.Name_Param.En,
                        Es = tmpProtect.Name_Param.Es
                    }
                };
                tmpProtectGroup.Protects.Add(tmpProtect);
                // Each group is appended right after it is created, so the group at position i
                // belongs to the i-th protect.
                dstCzgConfig.ProtectGroupList.Add(tmpProtectGroup);

            }
            
            //Установка связи групп защит и элементов ЛН
            SetLogicalElementProtectGroups(dstCzgConfig);
            //Установка связи групп защит и сигналов ИМОС
            SetImosElementProtectGroups(dstCzgConfig);

        }
        /// <summary>
        /// Устанавливает группы защит к устройствам ЛН 
        /// </summary>
        /// <param name="dstCzgConfig">Конфигурация с относящаяся к версии .4.3.0.0</param>
        private static void SetLogicalElementProtectGroups(CzgConfig2 dstCzgConfig)
        {
            //Установка связи групп защит и элементов ЛН
            foreach (var tmpCzgLogicElement in dstCzgConfig.LogicElements)
            {
                //Входят ли группы защит в ЛН   
                if (tmpCzgLogicElement.LinkedProtect != null && dstCzgConfig.ProtectGroupList.Count > tmpCzgLogicElement.LinkedProtect.Index)
                {
                    // A logic element linked to the protect with Index i gets group i. Elements
                    // with no linked protect, or an index past the group count, are cleared to
                    // null.
                    tmpCzgLogicElement.LinkedProtectGroup = dstCzgConfig.ProtectGroupList[tmpCzgLogicElement.LinkedProtect.Index];
                }
                else
                    tmpCzgLogicElement.LinkedProtectGroup = null;
            }
        }
        /// <summary>
        /// Устанавливает группы защит к сигналам ИМОС 
        /// </summary>
        /// <param name="dstCzgConfig">Конфигурация с относящаяся к версии .4.3.0.0</param>
        public static void SetImosElementProtectGroups(CzgConfig2 dstCzgConfig)
        {

            
            //Установка связи групп защит и сигналов ИМОС
            foreach (var tmpDiscreteSignalsCzgImos in dstCzgConfig.Matrix.ImosList.Where(tmpDiscreteSignalsCzgImos => tmpDiscreteSignalsCzgImos.DiscreteSignal != null))
            {

                // Only IMOS entries that have a signal are visited. Three protect-related signal
                // types copy their protect's group; for protect outputs, the output's owning
                // protect is used.
                switch (tmpDiscreteSignalsCzgImos.DiscreteSignal.SignalType)
                {
                    case CzgDiscreteSignalType.ProtectOnOff:
                        {
                            CzgProtectOnOffDiscreteSignal tmpCzgProtectOnOffDiscreteSignal =
                                (CzgProtectOnOffDiscreteSignal) tmpDiscreteSignalsCzgImos.DiscreteSignal;
                            var tmpProtect = tmpCzgProtectOnOffDiscreteSignal.Protect;

                            // A missing protect leaves the IMOS group unchanged instead of
                            // clearing it.
                            if(tmpProtect!=null)
                                tmpDiscreteSignalsCzgImos.ProtectionGroup = tmpProtect.ProtectGroup;
                            break;
                        }

                    case CzgDiscreteSignalType.ProtectOutput:
                        {
                            CzgProtectOutputDiscreteSignal tmpCzgProtectOutputDiscreteSignal =
                                (CzgProtectOutputDiscreteSignal) tmpDiscreteSignalsCzgImos.DiscreteSignal;
                            var tmpProtectOutput = tmpCzgProtectOutputDiscreteSignal.ProtectOutput;

                            if (tmpProtectOutput != null)
                            {
                                // Both the output and its protect must be present before the group
                                // is copied.
                                if(tmpProtectOutput.Protect!=null)
                                    tmpDiscreteSignalsCzgImos.ProtectionGroup = tmpProtectOutput.Protect.ProtectGroup;
                            }
                                
                            break;
                        }

                    case CzgDiscreteSignalType.ProtectCalculatedSignal:
                        {
                            CzgProtectCalculatedDiscreteSignal tmpCzgProtectCalculatedDiscreteSignal =
                                (CzgProtectCalculatedDiscreteSignal) tmpDiscreteSignalsCzgImos.DiscreteSignal;
                            var tmpProtect = tmpCzgProtectCalculatedDiscreteSignal.Protect;

                            if( tmpProtect!=null)
                                tmpDiscreteSignalsCzgImos.ProtectionGroup = tmpProtect.ProtectGroup;
                            break;
                        }

                    //В остальных случаях, не учавствует в создании ИМОС, поэтому не имеет смысла устанавливать ему группу защиты
                    default:
                        // Other signal types keep whatever group they had.
                        break;
                }
            }

        }

        #endregion

        #region Методы конвертации для версии 4.5.0.0

        /// <summary>
        /// Конвертация конфигурации в версию 4.5.0.0
        /// </summary>
        /// <param name="dstCzgConfig">Конфигурация с относящаяся к версии .4.5.0.0</param>
        private static void ConvertTo_4_5_0_0(CzgConfig2 dstCzgConfig)
        {
            // Chain harmonics are reset first, then the IEC 61850 data sets run their own
            // analog-count correction.
            ConvertChainHarmonicForCreatingVector(dstCzgConfig);
            dstCzgConfig.Iec61850Settings.DataSets.CorrectMaximumAnalogSignalsCount();
        }

        #endregion

        #region Методы конвертации для версии 4.5.0.1

        /// <summary>
        /// Конвертация конфигурации из версии 4.5.0.0 в версию 4.5.0.1
        /// </summary>
        /// <param name="srcCzgConfig">Исходня конфигурация</param>
        /// <param name="dstCzgConfig">Конфигурация с относящаяся к версии .4.5.0.1</param>
        private static void ConvertTo_4_5_0_1(CzgConfig2 srcCzgConfig, CzgConfig2 dstCzgConfig)
        {
            // SNTP parameters are moved to their new positions, then mnemo scheme pages are reset.
            ConvertSNTPAdditionalParams(srcCzgConfig, dstCzgConfig);
            ConvertMnemoIndicationMnemoScheme_4_5_0_1(dstCzgConfig);
        }

        /// <summary>
        /// Сброс страницы у мнемосхем индикации
        /// </summary>
        /// <param name="dstCzgConfig">Конфигурация с относящаяся к версии .4.5.0.1</param>
        private static void ConvertMnemoIndicationMnemoScheme_4_5_0_1(CzgConfig2 dstCzgConfig)
        {
            // Every IndicationMnemoScheme among the indication measurings gets page 0. ToList is
            // needed to use ForEach.
            dstCzgConfig.IndicationMeasurings.OfType<IndicationMnemoScheme>().ToList().ForEach(x => x.Page = 0);
        }

        /// <summary>
        /// Конвертация дополнительных параметров SNTP при конвертации из версии 4.5.0.0 в версию 4.5.0.1
        /// </summary>
        /// <param name="srcCzgConfig">Исходня конфигурация</param>
        /// <param name="dstCzgConfig">Конфигурация с относящаяся к версии .4.5.0.1</param>
        private static void ConvertSNTPAdditionalParams(CzgConfig2 srcCzgConfig, CzgConfig2 dstCzgConfig)
        {


            // Parameters are matched by position. Source 0 to 3 go to destination 4 to 7, while
            // source 4 and 5 feed the terminal time-sync settings. Requiring at least 6 source and
            // 8 destination parameters means every index used below exists; otherwise nothing
            // changes.
            CzgEthernetProtocol _srcSntpProtocol = srcCzgConfig.EthernetProtocols.FirstOrDefault(prt => prt.IsSntp);
            CzgEthernetProtocol _dstSntpProtocol = dstCzgConfig.EthernetProtocols.FirstOrDefault(prt => prt.IsSntp);

            if (_srcSntpProtocol == null || _dstSntpProtocol == null || _srcSntpProtocol.AdditionalParameters == null || _srcSntpProtocol.AdditionalParameters.Count < 6 || _dstSntpProtocol.AdditionalParameters == null || _dstSntpProtocol.AdditionalParameters.Count < 8)
                return;
            // Positions 1 and 2 get fixed values rather than values taken from the source.
            _dstSntpProtocol.AdditionalParameters[1].Value = "2"; //RedundantAddress
            _dstSntpProtocol.AdditionalParameters[2].Value = true; //UseRedundantAddress 
            _dstSntpProtocol.AdditionalParameters[4].Value = _srcSntpProtocol.AdditionalParameters[0].Value;
                                                                                     //TimeCorrection
            _dstSntpProtocol.AdditionalParameters[5].Value = _srcSntpProtocol.AdditionalParameters[1].Value; 
                                                                                     //Automatic season time
            _dstSntpProtocol.AdditionalParameters[6].Value = _srcSntpProtocol.AdditionalParameters[2].Value; 
                                                                                     //NtpServer
            _dstSntpProtocol.AdditionalParameters[7].Value = _srcSntpProtocol.AdditionalParameters[3].Value; 
                                                                                     //NtpServerR

            int _correctionTimeOfUzg;
            // Set when either time setting changes, so a single log line reports it.
            bool _correctionChanged = false;
            // A correction that parses as an integer is taken as seconds; for example 3600 becomes
            // a one-hour TimeSpan. It is written only when it differs from the current whole
            // seconds. Text that does not parse leaves the correction as it is.
            if (int.TryParse(_srcSntpProtocol.AdditionalParameters[4].Value.ToString(), out _correctionTimeOfUzg))
            {
                if ((int)dstCzgConfig.Soft.SoftTimeSyncSettings.TimeCorrection.TotalSeconds != _correctionTimeOfUzg)
                {
                    // This writes to the destination configuration's soft settings.
                    dstCzgConfig.Soft.SoftTimeSyncSettings.TimeCorrection = new TimeSpan(0, 0, _correctionTimeOfUzg);
                    _correctionChanged = true;
                }
            }
            // Season time is enabled unless the trimmed text is exactly "0"; for example "1" and "
            // 2 " both enable it.
            bool _sezon = _srcSntpProtocol.AdditionalParameters[5].Value.ToString().Trim() != "0";
            // The change flag is computed before the assignment, since comparing afterwards would
            // always match.
            _correctionChanged |= dstCzgConfig.Soft.SoftTimeSyncSettings.AutomaticSeasonTime != _sezon;
            dstCzgConfig.Soft.SoftTimeSyncSettings.AutomaticSeasonTime = _sezon;
            // Nothing is logged when neither value changed.
            if (_correctionChanged)
                LogInfo(Resources.CorrectionTimeWasChanged);
        }

        /// <summary>
        /// Сбрасывает нулевую гармонику для создания вектора в -1 у всех цепочек, кроме цепочек телеметрии.
        /// </summary>
        /// <param name="dstCzgConfig">Конфигурация с относящаяся к версии .4.5.0.0</param>
        private static void ConvertChainHarmonicForCreatingVector(CzgConfig2 dstCzgConfig)
        {
            // Chains whose harmonic is 0 get -1. Telemetry chains are excluded and keep 0.
            foreach (CzgChain2 tmpChain in dstCzgConfig.ChainList)
            {
                if (tmpChain.HarmonicForCreatingVector == 0 &&
                    !(tmpChain.ChainGroup.ChainType == CzgChainType2.Telemetry))
                    tmpChain.HarmonicForCreatingVector = -1;
            }
        }

        private static void RemoveGooseOutputBlocks(CzgConfig2 czgConfig)
        {
            // Selects VOutput modules whose LzgName equals VOUTPUT_GOOSE, ignoring case, and casts
            // them to CzgDigitalBlock.
            var digitalDacGooseBlocks =
                czgConfig.BlockList.GetBlocksOfType(LzgBlockType2.Module_VOutput)
                    .Where(module => module.LzgName.ToUpper().Equals("VOUTPUT_GOOSE", StringComparison.OrdinalIgnoreCase))
                    .Cast<CzgDigitalBlock>().ToList();

            // With no such block, the matrix and data sets are left as they are.
            if (digitalDacGooseBlocks.Count == 0)
                return;

            var gooseImosList = new List<CzgImos2>();
            // Before the blocks are removed, the IMOS of each matrix row is collected if its first
            // value for any GOOSE block is nonzero.
            foreach (var matrixRow in czgConfig.Matrix)
                if (digitalDacGooseBlocks.Any(gooseBlock => matrixRow.GetBlockMatrixValues(gooseBlock).GetInt(0) != 0))
                    gooseImosList.Add(matrixRow.Imos);

            foreach (var digitalDacBlock in digitalDacGooseBlocks)
            {
                LogInfo(string.Format(Properties.Resources.CZGConfigConverter_RemoveGooseOutputBlocks_Удален_блок_VOutput_Goose__0_, digitalDacBlock.Name));
                // Each removal is logged with the block name.
                czgConfig.BlockList.Remove(digitalDacBlock);
            }

            // Without connected IMOS no data set is created, even though blocks were removed.
            if (gooseImosList.Count == 0)
                return;

            string name = @"GooseOut";
            int num = 1;
            // Picks a free data-set name, compared ignoring case: GooseOut, then GooseOut1,
            // GooseOut2 and so on. For example, if GooseOut and GooseOut1 exist, the
            // post-increment makes the loop try GooseOut1, then GooseOut2, which is used.
            while (czgConfig.Iec61850Settings.DataSets.Any(ds => ds.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                name = @"GooseOut" + num++;

            // A discrete data set takes every collected IMOS, with -1 passed as the second
            // argument for each.
            var dataSet = new IecDataSet(IecDataSetType.Discrete) { Name = name };
            czgConfig.Iec61850Settings.DataSets.Add(dataSet);
            gooseImosList.ForEach(imos => dataSet.Add(imos, -1));
            LogInfo(string.Format(Properties.Resources.CZGConfigConverter_RemoveGooseOutputBlocks_Создан_новый_набор_данных__0_, dataSet.Name));

            // Only the first outgoing GOOSE packet setting, if any, is pointed at the new data
            // set.
            var gooseSettings = czgConfig.Iec61850Settings.OutGooseSettings.PacketSettingsList
                .FirstOrDefault();
            if (gooseSettings != null) gooseSettings.DataSetName = name;
        }

        #endregion

        #region Методы конвертации для версии 4.5.0.2

        /// <summary>
        /// Конвертация конфигурации из версии 4.5.0.1 в версию 4.5.0.2
        /// </summary>
        /// <param name="srcCzgConfig">Исходная конфигурация</param>
        /// <param name="dstCzgConfig">Результирующая конфигурация</param>
        private static void ConvertTo_4_5_0_2(CzgConfig2 srcCzgConfig, CzgConfig2 dstCzgConfig)
        {
            // Flex triggers are added only when the source used flex logic and the destination has
            // none yet. One FTrig and one RTrig are created per index from 1 up to the layout's
            // count for each type, named with that index, marked flex and not used in flex logic.
            if (srcCzgConfig.UseFlexLogic && dstCzgConfig.LogicElements.GetFlexTriggers().Count == 0)
            {
                foreach (int index in FixnumExtension.UpTo(1, dstCzgConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.F_Trig]))
                    dstCzgConfig.LogicElements.Add(new Trigger(TriggerType.FTrig) { Name = string.Format("FTrig{0}", index), IsFlex = true, IsUseInFlexLogic = false });
                foreach (int index in FixnumExtension.UpTo(1, dstCzgConfig.LZGConfig.DescriptionUstLE[LogicElementTypes.R_Trig]))
                    dstCzgConfig.LogicElements.Add(new Trigger(TriggerType.RTrig) { Name = string.Format("RTrig{0}", index), IsFlex = true, IsUseInFlexLogic = false });
            }

            // Every switch control gets the layout control model whose Index is 1, or null if
            // there is none.
            foreach (var switchControl in dstCzgConfig.SwitchControls)
                switchControl.CtlModel = dstCzgConfig.LZGConfig.CtlModelList.FirstOrDefault(ctlModel => ctlModel.Index == 1);

            // In each enabled registrator group, the enable and registration masks are ORed over
            // all interfaces. Every interface then receives the union: each event gets the
            // combined enable bit, and each mask word is replaced by the combined registration
            // mask.
            foreach (CZGRegistratorGroup registratorGroup in dstCzgConfig.Registrator)
            {
                if (!registratorGroup.Enabled)
                    continue;

                // Each event bit is given to every interface if any interface had it.
                for (int maskIndex = 0; maskIndex < registratorGroup.Mask32Count; maskIndex++)
                {
                    uint enableMask = 0;
                    uint registrationMask = 0;
                    foreach (CZGInterface czgInterface in dstCzgConfig.InterfaceList)
                    {
                        enableMask |= registratorGroup.GetRegistrationEnableMask32(maskIndex, czgInterface);
                        registrationMask |= registratorGroup.GetRegistrationMask32(maskIndex, czgInterface);
                    }

                    foreach (CZGInterface czgInterface in dstCzgConfig.InterfaceList)
                    {
                        // Word m covers event bits 32*m to 32*m+31. For example, word 1, bit 3 is
                        // event 35, tested with mask bit 35 % 32 = 3.
                        int firstBit = maskIndex << 5;
                        for (int bit = firstBit; bit < firstBit + 32; bit++)
                        {
                            var registratorEvent = registratorGroup.GetRegistratorEventByBitIndex(bit);
                            if (registratorEvent != null)
                                registratorEvent.RegistrationState.SetRegistrationEnable(czgInterface, (enableMask & (1u << (bit % 32))) != 0);
                        }
                        // The registration word is written once per interface after its event
                        // loop, so all interfaces end up with the same mask.
                        registratorGroup.SetRegistrationMask32(maskIndex, czgInterface, registrationMask);
                    }
                }
            }

            // Checks the source's indication block, not the destination's. With Ethernet present,
            // interface 2's service flag moves to interface 4, and interface 2 becomes the USB
            // interface running Modbus RTU. The interfaces are addressed by fixed positions.
            var indicationBlock = srcCzgConfig.BlockList.IndicationBlock;
            if (indicationBlock != null && indicationBlock.LzgBlock.HasEthernet)
            {
                dstCzgConfig.InterfaceList[4].ServiceEnable = srcCzgConfig.InterfaceList[2].ServiceEnable;
                dstCzgConfig.InterfaceList[2].SetLzgInterface(dstCzgConfig.LZGConfig.InterfaceList.Usb);
                dstCzgConfig.InterfaceList[2].Name = dstCzgConfig.LZGConfig.InterfaceList.Usb.Name;
                var modbusSerialProtocol = dstCzgConfig.SerialProtocols.FirstOrDefault(serialProtocol => serialProtocol.LzgProgramProtocol.IsModbusRTU);
                dstCzgConfig.InterfaceList[2].SerialProtocolIndex = modbusSerialProtocol != null ? dstCzgConfig.SerialProtocols.IndexOf(modbusSerialProtocol) + 1 : 0;
                dstCzgConfig.InterfaceList[2].ProgramProtocol = dstCzgConfig.LZGConfig.ProgramProtocols.FirstOrDefault(lzgProgramProtocol => lzgProgramProtocol.IsModbusRTU);
                // Without USB on the indication block, interface 2's sync flag also moves to
                // interface 4, and interface 2 loses sync.
                if (!indicationBlock.LzgBlock.HasUSB)
                {
                    dstCzgConfig.InterfaceList[4].SyncEnable = srcCzgConfig.InterfaceList[2].SyncEnable;
                    dstCzgConfig.InterfaceList[2].SyncEnable = false;
                }
            }

            // Presence flags are recomputed after the interface reassignment.
            dstCzgConfig.UpdateInterfacesPresence();

            var lzgConfig = dstCzgConfig.LZGConfig;
            // The second and third Ethernet ports are appended when missing. Their defaults come
            // from the layout limits when present and from fixed values otherwise. The checks run
            // in this order, so a configuration with one port gains ports 2 and 3, while one with
            // two gains only port 3.
            if (dstCzgConfig.Soft.TerminalNetworkSettings.EthernetPorts.Count < 2)
            {
                var ethernetPort2 = new CzgTerminalTcpIpSettings(dstCzgConfig.Soft.TerminalNetworkSettings);
                ethernetPort2.Address = IPAddress.Parse(lzgConfig.LimitsList["EthernetInterface2_0"] != null ? lzgConfig.LimitsList["EthernetInterface2_0"].DefaultValue : "172.16.64.101");
                ethernetPort2.NetworkMask = IPAddress.Parse(lzgConfig.LimitsList["EthernetInterface2_1"] != null ? lzgConfig.LimitsList["EthernetInterface2_1"].DefaultValue : "255.255.255.0");
                ethernetPort2.GatewayAddress = IPAddress.Parse(lzgConfig.LimitsList["EthernetInterface2_2"] != null ? lzgConfig.LimitsList["EthernetInterface2_2"].DefaultValue : "172.16.64.255");
                dstCzgConfig.Soft.TerminalNetworkSettings.EthernetPorts.Add(ethernetPort2);
            }
            // Count is re-read here, so it includes a port 2 added just above.
            if (dstCzgConfig.Soft.TerminalNetworkSettings.EthernetPorts.Count < 3)
            {
                var ethernetPort3 = new CzgTerminalTcpIpSettings(dstCzgConfig.Soft.TerminalNetworkSettings);
                ethernetPort3.Address = IPAddress.Parse(lzgConfig.LimitsList["EthernetInterface3_0"] != null ? lzgConfig.LimitsList["EthernetInterface3_0"].DefaultValue : "192.168.132.101");
                ethernetPort3.NetworkMask = IPAddress.Parse(lzgConfig.LimitsList["EthernetInterface3_1"] != null ? lzgConfig.LimitsList["EthernetInterface3_1"].DefaultValue : "255.255.255.0");
                ethernetPort3.GatewayAddress = IPAddress.Parse(lzgConfig.LimitsList["EthernetInterface3_2"] != null ? lzgConfig.LimitsList["EthernetInterface3_2"].DefaultValue : "192.168.132.237");
                dstCzgConfig.Soft.TerminalNetworkSettings.EthernetPorts.Add(ethernetPort3);
            }

            // Each calculated measuring is passed through the list's change handler after the
            // interface and port updates.
            foreach (var calculatedMeasuring in dstCzgConfig.CalculatedMeasuringList)
                dstCzgConfig.CalculatedMeasuringList.OnCalculatedMeasuringChanged(calculatedMeasuring);
        }

        #endregion

        #region Методы конвертации для версии 4.5.0.3

        /// <summary>
        /// Конвертация конфигурации в версию 4.5.0.3
        /// </summary>
        /// <param name="theSrcConfig">Исходная конфигурация</param>
        /// <param name="theDstConfig">Результирующая конфигурация</param>
        private static void ConvertTo_4_5_0_3(CzgConfig2 theSrcConfig, CzgConfig2 theDstConfig)
        {
            ((CzgConfigIntegrityManager2) theDstConfig.IntegrityManager).AssignIdentifiers();
            ConvertCalcMeas_4_5_0_3(theSrcConfig, theDstConfig);

            if (theSrcConfig.CzgVersion == (CZGVersion)"4.5.0.0" || theSrcConfig.CzgVersion == (CZGVersion)"4.5.0.1")
                ConvertEthernetInterfaces_4_5_0_3(theSrcConfig, theDstConfig);
        }

        /// <summary>
        /// Конвертация Ethernet Interfaces для версии 4.5.0.3
        /// </summary>
        /// <param name="theScrConfig">Исходная конфигурация</param>
        /// <param name="theDstConfig">Результирующая конфигурация</param>
        private static void ConvertEthernetInterfaces_4_5_0_3(CzgConfig2 theScrConfig, CzgConfig2 theDstConfig)
        {
            // If the source's interface 2 is Ethernet, the destination's interface 2 becomes USB
            // and takes the USB name.
            if (theScrConfig.InterfaceList[2].IsEthernet)
            {
                theDstConfig.InterfaceList[2].SetLzgInterface(theDstConfig.LZGConfig.InterfaceList.Usb);
                theDstConfig.InterfaceList[2].Name = theDstConfig.LZGConfig.InterfaceList.Usb.Name;
            }
        }

        /// <summary>
        /// Конвертация CalculationMeasurings для версии 4.5.0.3
        /// </summary>
        /// <param name="theScrConfig">Исходная конфигурация</param>
        /// <param name="theDstConfig">Результирующая конфигурация</param>
        private static void ConvertCalcMeas_4_5_0_3(CzgConfig2 theScrConfig, CzgConfig2 theDstConfig)
        {
            // Measurings are paired by position up to the shorter list. For example, 5 destination
            // and 3 source measurings copy the first 3 and leave the other 2 unchanged. The source
            // display formula becomes the destination smart formula.
            var minMeasCount = Math.Min(theDstConfig.CalculatedMeasuringList.Count, theScrConfig.CalculatedMeasuringList.Count);
            for (var i = 0; i < minMeasCount; i++)
            {
                theDstConfig.CalculatedMeasuringList[i].SmartFormula = theScrConfig.CalculatedMeasuringList[i].DisplayFormula;
            }
        }

        #endregion

        #region Методы конвертации для версии 4.5.0.4

        /// <summary>
        /// Конвертация конфигурации из версии 4.5.0.3 в версию 4.5.0.4
        /// </summary>
        /// <param name="scrConfig">Исходная конфигурация</param>
        /// <param name="dstConfig">Результирующая конфигурация</param>
        private static void ConvertTo_4_5_0_4(CzgConfig2 scrConfig, CzgConfig2 dstConfig)
        {
            
            // A source without a registrator skips the step.
            var _srcCzgReg = scrConfig.GetComponent<CZGRegistrator>();
            if (_srcCzgReg == null)
                return;
            // Enabled groups are paired by position between source and destination.
            for (var groupIndex = 0; groupIndex < _srcCzgReg.EnabledRegistratorGroups.Count; groupIndex++)
            {
                var _srcEvents = _srcCzgReg.EnabledRegistratorGroups[groupIndex].EnabledRegistratorEvents.ToList();
                var _dstCzgReg = dstConfig.GetComponent<CZGRegistrator>();

                if (_dstCzgReg == null)
                    continue;

                // The destination's enabled group at the same position supplies the events to
                // update.
                var _dstEvents = _dstCzgReg.EnabledRegistratorGroups[groupIndex].EnabledRegistratorEvents.ToList();

                var _dstInterfaces = dstConfig.GetComponent<CZGInterfaceList>();

                // Events are paired by position up to the shorter of the two enabled-event lists.
                for (var eventIndex = 0; eventIndex < Math.Min(_srcEvents.Count, _dstEvents.Count); eventIndex++)
                {
                    if (scrConfig.CzgVersion < (CZGVersion) "4.5.0.2")
                    {
                        foreach (CZGInterface _dstCzgInterface in _dstInterfaces)
                        {
                            var registration = _dstEvents[eventIndex].RegistrationState.GetRegistration(_dstCzgInterface);
                            _dstEvents[eventIndex].RegistrationState.SetDisplay(_dstCzgInterface, registration);
                        }
                    }
                    else
                    {
                        var display = _srcEvents[eventIndex].RegistrationState.GetRegistration();
                        _dstEvents[eventIndex].RegistrationState.SetDisplay(display);
                    }
                }
            }

        }

        #endregion

        #region Методы конвертации для версии 4.5.0.6

        /// <summary>
        /// Конвертация конфигурации из версии 4.5.0.4 в версию 4.5.0.6
        /// </summary>
        /// <param name="scrConfig">Исходная конфигурация</param>
        /// <param name="dstConfig">Результирующая конфигурация</param>
        private static void ConvertTo_4_5_0_6(CzgConfig2 scrConfig, CzgConfig2 dstConfig)
        {
            // Each switch control's originator interface becomes the 1-based position of the
            // interface named "Ethernet 1"; for example, Index 3 gives 4. When no interface has
            // that name, nothing changes.
            foreach (var ctrl in dstConfig.SwitchControls)
            {
                var ethernetInterface = dstConfig.InterfaceList.FirstOrDefault(i => i.Name == "Ethernet 1");
                if (ethernetInterface != null)
                    ctrl.Originator.Interface = ethernetInterface.Index + 1;
            }
        }

        #endregion

        #region Методы конвертации для версии 4.5.0.7

        /// <summary>
        /// Конвертация конфигурации из версии 4.5.0.6 в версию 4.5.0.7
        /// </summary>
        /// <param name="scrConfig">Исходная конфигурация</param>
        /// <param name="dstConfig">Результирующая конфигурация</param>
        private static void ConvertTo_4_5_0_7(CzgConfig2 scrConfig, CzgConfig2 dstConfig)
        {
            // When SNTP has at least two additional parameters, parameter 1 is set to 4.
            var sntpProt = dstConfig.EthernetProtocols.FirstOrDefault(p => p.IsSntp);
            if (sntpProt != null)
            {
                if (sntpProt.AdditionalParameters != null && sntpProt.AdditionalParameters.Count > 1)
                    sntpProt.AdditionalParameters[1].Value = 4;
            }

            // The IEC 104 parameter at position 3 is read from the source's enum limit.
            if (scrConfig.EthernetProtocols.Iec104 != null &&
                scrConfig.EthernetProtocols.Iec104.AdditionalParameters != null &&
                scrConfig.EthernetProtocols.Iec104.AdditionalParameters.Count > 3)
            {
                var _intervalLimit = scrConfig.EthernetProtocols.Iec104.AdditionalParameters[3].Limit as LzgLimitEnumWithValue;
                if (_intervalLimit != null)
                {
                    // The old value's position is found by name, and the name three positions
                    // earlier is written to the destination; for example, position 5 gives the
                    // name at position 2. Positions 0 to 2, or -1 when not found, leave the
                    // destination value unchanged.
                    var _oldValueIndex = _intervalLimit.Values.FindIndex(l => l.Name == (string)scrConfig.EthernetProtocols.Iec104.AdditionalParameters[3].Value);
                    if (_oldValueIndex > 2)
                        dstConfig.EthernetProtocols.Iec104.AdditionalParameters[3].Value = _intervalLimit.Values[_oldValueIndex - 3].Name;
                }
            }

            // The local-control IMOS moves from the switch controls to the control-mode source.
            // When it is set, the mode becomes Imos.
            dstConfig.ControlModeSource.LocalControlImos = scrConfig.SwitchControls.LocalControlImos;
            if (dstConfig.ControlModeSource.LocalControlImos != null)
                dstConfig.ControlModeSource.ControlMode = CzgControlSourceMode.Imos;

            // Runs only when the indication block declares an operational key, a 1-based index
            // into the layout's key list, and VInput_OpKeys blocks exist.
            if (dstConfig.BlockList.IndicationBlock != null && dstConfig.BlockList.IndicationBlock.LzgBlock.OperationalKey > 0 &&
                dstConfig.BlockList.FirstOrDefault(b => b.LzgBlock.Name == "VInput_OpKeys") != null)
            {
                // An index past the key list gives null, and the key list is then only cleared.
                var _key = dstConfig.LZGConfig.OperationalKeysList.Count > dstConfig.BlockList.IndicationBlock.LzgBlock.OperationalKey - 1 ? dstConfig.LZGConfig.OperationalKeysList[dstConfig.BlockList.IndicationBlock.LzgBlock.OperationalKey - 1] : null;
                var _blocksOnPlace = dstConfig.BlockList.Where(b => b.LzgBlock.Name == "VInput_OpKeys");
                dstConfig.ElectronicKeysSettings.ElectronicKeyList.RemoveAll();

                if (_key != null)
                {
                    var _blockCircuits = _blocksOnPlace.OfType<CzgVirtualInputsBlock>().ToList().SelectMany(b => b.Circuits).ToList();
                    // One key per circuit of those blocks, in block order, up to the key's Count,
                    // each named like its circuit. For example, a Count of 8 with 12 circuits
                    // keeps the first 8.
                    _blockCircuits.GetRange(0, Math.Min(_blockCircuits.Count, _key.Count)).ForEach(c => dstConfig.ElectronicKeysSettings.ElectronicKeyList.Add(new ElectronicKey(c) { Name = c.Name }));
                }

                // Changes are accepted even when the list was left empty.
                dstConfig.ElectronicKeysSettings.ElectronicKeyList.AcceptChanges();
            }

            // ChRom elements are paired by position only when the source has logic elements and
            // both sides have the same number of ChRom elements.
            var _blockTriggers = scrConfig.LogicElements.ToList().OfType<ChRom>().ToList();
            var _lerTriggers = dstConfig.LogicElements.ToList().OfType<ChRom>().ToList();

            if (scrConfig.LogicElements.Any() && _blockTriggers.Count == _lerTriggers.Count)
            {
                // Each destination element gets exactly five setting values, trimmed from the end
                // or padded with its Empty_Param; 7 drops the last two and 3 adds two. Its
                // dead-level value 0 then comes from the source.
                for (var i = 0; i < _blockTriggers.Count; i++)
                {
                    while (_lerTriggers[i].SettingValue_Params.Count > 5) _lerTriggers[i].SettingValue_Params.RemoveAt(_lerTriggers[i].SettingValue_Params.Count - 1);
                    while (_lerTriggers[i].SettingValue_Params.Count < 5) _lerTriggers[i].SettingValue_Params.Add(_lerTriggers[i].Empty_Param);

                    _lerTriggers[i].DeadLevels_Param.SetValue(0, _blockTriggers[i].DeadLevels, true);
                }
            }
        }

        #endregion        

        #region Методы конвертации для версии 4.5.0.8

        /// <summary>
        /// Конвертация конфигурации из версии 4.5.0.7 в версию 4.5.0.8
        /// </summary>
        /// <param name="scrConfig">Исходная конфигурация</param>
        /// <param name="dstConfig">Результирующая конфигурация</param>
        private static void ConvertTo_4_5_0_8(CzgConfig2 scrConfig, CzgConfig2 dstConfig)
        {
            // Switch controls with a common three-phase drive become split-drive with a log line.
            // A second line is logged when any local-control index after the first is missing.
            foreach (var switchControl in dstConfig.SwitchControls)
            {
                if (switchControl.SubType == SwitchControlSubType.ThreePhaseCommonDrive)
                {
                    switchControl.SubType = SwitchControlSubType.ThreePhaseSplitDrive;
                    LogInfo(string.Format(Properties.Resources.CZGConfigConverter_ConvertTo_4_5_0_8_Msg_Changed_KA_to_by_phase, switchControl.SourceName));

                    if (switchControl.LocalControlIndexes.Skip(1).Any(x => x == null))
                        LogInfo(string.Format(Properties.Resources.CZGConfigConverter_ConvertTo_4_5_0_8_The_switching_device___0___is_not_assigned_a_per_phase_Local_control, switchControl.SourceName));
                }
                else if (switchControl.SubType == SwitchControlSubType.ThreePhaseSplitDrive)
                {
                    // Split-drive controls that already existed are only checked. Missing first
                    // enable-off, enable-on or local-control indexes are gathered into one log
                    // line.
                    var lc = new List<string>();

                    if (switchControl.EnableOpenIndexes[0] == null)
                        lc.Add(Properties.Resources.CZGConfigConverter_ConvertTo_4_5_0_8_Enable_Off);

                    if (switchControl.EnableCloseIndexes[0] == null)
                        lc.Add(Properties.Resources.CZGConfigConverter_ConvertTo_4_5_0_8_Enable_On);

                    if (switchControl.LocalControlIndexes[0] == null)
                        lc.Add(Properties.Resources.CZGConfigConverter_ConvertTo_4_5_0_8_Local_control);

                    if (lc.Any())
                        LogInfo(string.Format(Properties.Resources.CZGConfigConverter_ConvertTo_4_5_0_8_The_switching_device___0___is_not_assigned_a__1_, switchControl.SourceName, string.Join(", ", lc)));
                }
            }

            // Each destination protect is matched with the source protect that has the same
            // FSLabel. A count difference in settings, analog inputs, configuration-wide IMOS or
            // outputs appends a part to the base message. A matched protect with no differences
            // adds nothing; an unmatched one adds the base message alone.
            foreach (var dstProtect in dstConfig.ProtectList)
            {
                string message = string.Format(Properties.Resources.CZGConfigConverter_ConvertTo_4_5_0_8_InProtectionNotCorrespondQuantity, dstProtect.FSLabel);
                string message1 = message;

                // The protect name's language check runs for every destination protect, matched or
                // not.
                dstProtect.Name_Param.CheckLanguage();
                if (scrConfig.ProtectList.FirstOrDefault(a => a.FSLabel.Equals(dstProtect.FSLabel)) != null)
                {
                    var srcProtect = scrConfig.ProtectList.First(a => a.FSLabel.Equals(dstProtect.FSLabel));
                    // Each line appends its part only when both collections exist and their counts
                    // differ.
                    message1 = (dstProtect.Settings != null && srcProtect.Settings != null && dstProtect.Settings.Count != srcProtect.Settings.Count) ? message1 + string.Format(Properties.Resources.CZGConfigConverter_ConvertTo_4_5_0_8_Settings, srcProtect.Settings.Count, dstProtect.Settings.Count) : message1 + string.Empty;
                    message1 = (dstProtect.Inputs != null && srcProtect.Inputs != null && dstProtect.Inputs.Count != srcProtect.Inputs.Count) ? message1 + string.Format(Properties.Resources.CZGConfigConverter_ConvertTo_4_5_0_8_InputsAnalog, srcProtect.Inputs.Count, dstProtect.Inputs.Count) : message1 + string.Empty;
                    // The IMOS count covers the whole configuration, so a difference there is
                    // appended for every matched protect.
                    message1 = dstConfig.Matrix?.ImosList != null && scrConfig.Matrix?.ImosList != null && dstConfig.Matrix.ImosList.Count != scrConfig.Matrix.ImosList.Count ? message1 + string.Format(Properties.Resources.CZGConfigConverter_ConvertTo_4_5_0_8_InputsLogic, scrConfig.Matrix.ImosList.Count, dstConfig.Matrix.ImosList.Count) : message1 + string.Empty;
                    message1 = (dstProtect.Outputs != null && srcProtect.Outputs != null && dstProtect.Outputs.Count != srcProtect.Outputs.Count) ? message1 + string.Format(Properties.Resources.CZGConfigConverter_ConvertTo_4_5_0_8_Outputs, srcProtect.Outputs.Count, dstProtect.Outputs.Count) : message1 + string.Empty;
                    // Unchanged text means no difference was found, and the message is cleared so
                    // it is not recorded.
                    message1 = message.Equals(message1) ? string.Empty : message1;
                }

                if (!message1.Equals(string.Empty))
                {
                    dstConfig.ChangeProtect.Add(message1);
                }
            }

            // Language checks also run for every IMOS address and off-matrix short name. The
            // null-conditional chain skips a missing matrix or IMOS list.
            dstConfig.Matrix?.ImosList?.ToList().ForEach(imos => { imos.FSAddress_Param.CheckLanguage(); });
            dstConfig.OffMatrix.ToList().ForEach(r => { r.ShortName_Param.CheckLanguage(); });
        }

        #endregion

        #region Методы конвертации для версии 4.5.0.9

        /// <summary>
        /// Конвертация конфигурации из версии 4.5.0.8 в версию 4.5.0.9
        /// </summary>
        /// <param name="scrConfig">Исходная конфигурация</param>
        /// <param name="dstConfig">Результирующая конфигурация</param>
        private static void ConvertTo_4_5_0_9(CzgConfig2 scrConfig, CzgConfig2 dstConfig)
        {
            foreach (var switchControl in dstConfig.SwitchControls)
            {
                // Originator.Protocol is a 1-based index into the layout's program protocols; 1
                // selects the first.
                var protocol = dstConfig.LZGConfig.ProgramProtocols[switchControl.Originator.Protocol - 1];
                var lc = new List<string>();

                // Only IEC 61850 controls are checked, for a missing first substitution-sign
                // index, which is logged with the shared message format.
                if (protocol.IsIec61850)
                    if (switchControl.SubstitutionSignIndexes[0] == null)
                        lc.Add(Properties.Resources.CZGConfigConverter_ConvertTo_4_5_0_9_SubstitutionSign);

                if (lc.Any())
                    LogInfo(string.Format(Properties.Resources.CZGConfigConverter_ConvertTo_4_5_0_8_The_switching_device___0___is_not_assigned_a__1_, switchControl.SourceName, string.Join(", ", lc)));
            }

            // The IED container and MMS client are created only when IEC 61850 is present in the
            // destination but was absent from the source.
            if (dstConfig.EthernetProtocols.Iec61850IsPresent && !(scrConfig.EthernetProtocols.Iec61850IsPresent))
            {
                dstConfig.CreateIEDContainer();
                dstConfig.CreateMMSClient();
            }
        }

        #endregion

        #region Методы конвертации для версии 4.5.1.1

        /// <summary>
        /// Конвертация конфигурации из версии 4.5.0.9 в версию 4.5.1.1
        /// </summary>
        /// <param name="scrConfig">Исходная конфигурация</param>
        /// <param name="dstConfig">Результирующая конфигурация</param>
        private static void ConvertTo_4_5_1_1(CzgConfig2 scrConfig, CzgConfig2 dstConfig)
        {
            // Order: DSP/SSF events are loaded from the source, physical inputs are synced,
            // manufacturer information is filled only when empty, and discrete inputs are synced.
            // The registrator then syncs its groups, updates the mask and is reloaded.
            dstConfig.LoadDspSsfEvents(scrConfig);
            dstConfig.ProtectList.SyncPhysicalInputValues();
            //Если раньше версия была ниже 4.5.1.0
            if (!dstConfig.ManufacterInformationList.Any()) dstConfig.UpdateManufacture();
            dstConfig.SyncDiscreteInputsSignals();

            dstConfig.Registrator.SyncGroups();
            dstConfig.Registrator.UpdateRegGroupMask();
            dstConfig.LoadRegistrator(dstConfig);
            
            // This branch adds the SSF, DSP, keyboard and incoming-GOOSE synchronisation. Matrix
            // handlers are subscribed before the incoming GOOSE IMOS entries are synced.
            if (dstConfig.Is4511Not5000)
            {
                dstConfig.SyncSSFSignals();
                dstConfig.SyncDSPSignals();
                dstConfig.SyncKeyboardSignals();

                dstConfig.SyncGooseInEventsInImos();

                dstConfig.Matrix.SubscribeHandlers();
                dstConfig.Matrix.SyncInGooseImoses();
            }
        }

        #endregion

        #region Методы конвертации для версии 4.5.1.2

        /// <summary>
        /// Конвертация конфигурации из версии 4.5.1.1 в версию 4.5.1.2
        /// </summary>
        /// <param name="scrConfig">Исходная конфигурация</param>
        /// <param name="dstConfig">Результирующая конфигурация</param>
        private static void ConvertTo_4_5_1_2(CzgConfig2 scrConfig, CzgConfig2 dstConfig)
        {
            dstConfig.ProtectList.UpdateProtectsVersions();
        }

        #endregion
        #region Методы конвертации для версии 4.5.1.3

        /// <summary>
        /// Конвертация конфигурации из версии 4.5.1.2 в версию 4.5.1.3
        /// </summary>
        /// <param name="scrConfig">Исходная конфигурация</param>
        /// <param name="dstConfig">Результирующая конфигурация</param>
        private static void ConvertTo_4_5_1_3(CzgConfig2 scrConfig, CzgConfig2 dstConfig)
        {
            dstConfig.ProtectList.UpdateProtectsVersions();
        }

        #endregion

        #region Методы конвертации для версии 4.5.1.4
        /// <summary>
        /// Конвертация конфигурации из версии 4.5.1.3 в версию 4.5.1.4
        /// </summary>
        /// <param name="scrConfig">Исходная конфигурация</param>
        /// <param name="dstConfig">Результирующая конфигурация</param>
        private static void ConvertTo_4_5_1_4(CzgConfig2 scrConfig, CzgConfig2 dstConfig)
        {
            // Last step of the chain; Convert then loads the data model and stamps the final
            // version.
            dstConfig.ProtectList.UpdateProtectsVersions();
        }
        #endregion
    }
}
