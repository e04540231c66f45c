/*
 * Applies a fixed sequence of corrections to a configuration of the CzgConfig2 model. The public
 * Correct casts the ICzgConfig to CzgConfig2 and hands it to the protected Correct, which runs ten
 * steps in a fixed order. These steps adjust IMOS names and oscillography flags, interface sync,
 * flash choice, virtual block placement, chain nominals, data set names, supply-and-control
 * circuit names, setting suites and the off matrix. Steps marked protected virtual can be
 * overridden by subclasses, whereas the private static ones cannot. Some steps log through the
 * base class's LogInfo and LogInfoFormat, and others change values silently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Коректировщик КЗГ 4.1.0.0.
    /// </summary>
    internal class CzgConfigCorrectorAlgorithm_4_1_0_0 : CzgConfigCorrectorAlgorithmBase
    {
        /// <summary>
        /// Применяет гарантированные преобразования свойств объектов КЗГ.
        /// </summary>
        /// <param name="czgConfig">Конфигурация КЗГ.</param>
        public sealed override void Correct(ICzgConfig czgConfig)
        {
            // The hard cast throws InvalidCastException for any config that is not a CzgConfig2,
            // and sealing this method keeps subclasses from bypassing it.
            Correct((CzgConfig2)czgConfig);
        }
        /// <summary>
        /// Применяет гарантированные преобразования свойств объектов КЗГ.
        /// </summary>
        /// <param name="czgConfig">Конфигурация КЗГ.</param>
        protected virtual void Correct(CzgConfig2 czgConfig)
        {
            // The order is fixed here, and a subclass that overrides a single step still runs
            // inside this same sequence.
            CorrectImosNames(czgConfig);
            CorrectImosRegistrationAndOscillography(czgConfig);
            CorrectInterfaces(czgConfig);
            CorrectFlash(czgConfig);
            CorrectBlocks(czgConfig);
            CorrectChains(czgConfig);
            CorrectDataSets(czgConfig);
            CorrectSupplyAndControlBlockCircuits(czgConfig);
            CorrectSettingSuiteList(czgConfig);
            CorrectOffMatrix(czgConfig);
        }
        /// <summary>
        /// Корректирует матрицу отключения.
        /// </summary>
        /// <param name="czgConfig">Конфигурация КЗГ.</param>
        protected virtual void CorrectOffMatrix(CzgConfig2 czgConfig)
        {
            // Each matrix row's circuits are copied with ToArray before the loop, so Remove can
            // change the live collection during iteration. Every link to a supply-and-control
            // block circuit is dropped and logged with the row name, circuit index, block name and
            // circuit name.
            for (int i = 0; i < czgConfig.OffMatrix.Count; i++)
                foreach (ICzgOutputBlockCircuit bc in czgConfig.OffMatrix[i].BlockCircuits.ToArray())
                {
                    if (bc.Block is CzgSupplyAndControlBlock)
                    {
                        czgConfig.OffMatrix[i].BlockCircuits.Remove(bc);
                        LogInfoFormat(Resources.CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectOffMatrix_TheTripCircuit_0_IsUnlinkedFromTheCircuit_1_ofTheBlock_2_3, czgConfig.OffMatrix[i].Name, bc.Index, bc.Block.Name, bc.Name);
                    }
                }
        }
        /// <summary>
        /// Корректирует набор уставок.
        /// </summary>
        /// <param name="czgConfig">Конфигурация КЗГ.</param>
        protected virtual void CorrectSettingSuiteList(CzgConfig2 czgConfig)
        {
            foreach (CZGSettingSuite settingSuite in czgConfig.SettingSuiteList)
            {
                // A null suite, a suite with no activating IMOS or a configuration with no matrix
                // is skipped without change.
                if (settingSuite == null || settingSuite.IMOSActivating == null || czgConfig.Matrix == null)
                    continue;

                // Only indexes in the range 0 to Matrix.Count - 1 are kept. Example: with 8 matrix
                // entries, index 7 stays, while index 8 or -1 clears the reference.
                if (settingSuite.IMOSActivating.Index >= czgConfig.Matrix.Count || settingSuite.IMOSActivating.Index < 0)
                    settingSuite.IMOSActivating = null;
            }
        }
        /// <summary>
        /// Корректирует наборы значений.
        /// </summary>
        /// <param name="czgConfig">Конфигурация КЗГ.</param>
        protected virtual void CorrectDataSets(CzgConfig2 czgConfig)
        {
            var containsDuplicates = false;
            IecDataSetList dataSets = czgConfig.Iec61850Settings.DataSets;

            foreach (IecDataSet dataSet in dataSets)
            {
                // Every set sharing the current name, including the current set itself, is
                // collected and renamed with suffixes _1, _2 and so on, in list order. Example:
                // names A, A, A_1 become A_1, A_2, A_1 on the first pass; when the third set is
                // visited, its name again clashes, giving A_1_1, A_2, A_1_2.
                var dataSetsWithName = dataSets
                    .Where(item => item.Name == dataSet.Name)
                    .ToList();

                if (dataSetsWithName.Count() > 1)
                {
                    var i = 0;

                    containsDuplicates = true;

                    foreach (IecDataSet item in dataSetsWithName)
                        item.Name = item.Name + "_" + ++i;
                }
            }

            // Only one log entry is written, however many names were changed.
            if (containsDuplicates)
                LogInfo(Resources.WarningThereIsNameDuplicatesInDataSets);
        }
        /// <summary>
        /// Приводит наименования ИМС к наименованиям, заданным в предопределённых ИМС.
        /// </summary>
        /// <param name="czgConfig">Конфигурация КЗГ.</param>
        protected virtual void CorrectImosNames(CzgConfig2 czgConfig)
        {
            // Only IMOS entries with a discrete signal of these four types are renamed, to
            // PreferredName, and only when the ordinal (case-sensitive) comparison shows a
            // difference. Other signal types keep their names.
            foreach (CzgImos2 imos in czgConfig.Matrix.ImosList.Where(i => i.DiscreteSignal != null))
            {
                switch (imos.DiscreteSignal.SignalType)
                {
                    case CzgDiscreteSignalType.ServiceSignal:
                    case CzgDiscreteSignalType.ProtectOnOff:
                    case CzgDiscreteSignalType.ProtectOutput:
                    case CzgDiscreteSignalType.ReceptCircuit:
                        string preferredName = imos.PreferredName;

                        if (string.CompareOrdinal(imos.Name, preferredName) != 0)
                        {
                            imos.Name = preferredName;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Корректирует настройки регистрации и запуска осциллографа.
        /// </summary>
        /// <param name="czgConfig">Конфигурация КЗГ.</param>
        private static void CorrectImosRegistrationAndOscillography(CzgConfig2 czgConfig)
        {
            // Signals on which oscillography start cannot be enabled get both IMOS flags forced to
            // the signal's default. A null default leaves the flags as they are, and none of these
            // changes is logged.
            foreach (CzgImos2 imos in czgConfig.Matrix.ImosList.Where(i => i.DiscreteSignal != null))
            {
                if (!imos.DiscreteSignal.OscillographyStartEnabled())
                {
                    bool? defaultOscillographyStart = imos.DiscreteSignal.DefaultOscillographyStart();

                    if (defaultOscillographyStart != null)
                    {
                        if (imos.OscillographyStartEnabled != defaultOscillographyStart.Value ||
                            imos.OscillographyStart0to1 != defaultOscillographyStart.Value)
                        {
                            imos.OscillographyStartEnabled = defaultOscillographyStart.Value;
                            imos.OscillographyStart0to1 = defaultOscillographyStart.Value;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Every interface with SyncEnable set after the first in list order has it cleared.
        /// UpdateInterfacesPresence runs in every case, even when nothing changed.
        /// </summary>
        private static void CorrectInterfaces(CzgConfig2 czgConfig)
        {
            var names = czgConfig.InterfaceList.Where(item => item.SyncEnable).ToArray();
            if(names.CountGreater(1))
            {
                foreach (var item in names.Skip(1))
                {
                    item.SyncEnable = false;
                }
            }

            czgConfig.UpdateInterfacesPresence();
        }

        /// <summary>
        /// Only an empty flash choice is filled, with the first compact flash in LZGConfig's list;
        /// this stays null if that list is empty.
        /// </summary>
        private static void CorrectFlash(CzgConfig2 czgConfig)
        {
            if(czgConfig.Soft.Flash == null)
                czgConfig.Soft.Flash = czgConfig.LZGConfig.CompactFlashList.FirstOrDefault();
        }

        /// <summary>
        /// Every virtual block is detached from any cassette and has its address reset to 0.
        /// </summary>
        private static void CorrectBlocks(CzgConfig2 czgConfig)
        {
            foreach (var item in czgConfig.BlockList.VirtualBlocks.Where(item => item.Cassette != null || item.BlockAddress != 0))
            {
                item.Cassette = null;
                item.BlockAddress = 0;
            }
        }

        /// <summary>
        /// The chain list performs the nominal correction itself and reports the changed chains,
        /// each of which is then logged by its full name.
        /// </summary>
        private void CorrectChains(CzgConfig2 czgConfig)
        {
            IList<CzgChain2> changedChains;
            czgConfig.ChainList.CorrectNominalsOfToNominalChains(out changedChains);
            changedChains
                    .Each(x => LogInfoFormat(Resources.CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectChains_Скорректирован_номинал_приведённой_цепи__0_, x.FullName));
        }

        /// <summary>
        /// Корректирует выходы цепей блока питания и управления.
        /// </summary>
        /// <param name="czgConfig">Конфигурация КЗГ.</param>
        protected virtual void CorrectSupplyAndControlBlockCircuits(CzgConfig2 czgConfig)
        {
            // Returns without change when there is no block list or no supply-and-control block.
            if (czgConfig.BlockList == null || czgConfig.BlockList.SupplyAndControlBlock == null)
                return;

            CzgSupplyAndControlBlock supplyAndControlBlock = czgConfig.BlockList.SupplyAndControlBlock;

            if (supplyAndControlBlock.Circuits.Any(x => string.IsNullOrEmpty(x.Name)))
            {
                // Names are picked by circuit Index: index 0 takes the first resource string and
                // index 4 the fifth. Only circuits with an empty name are filled, and a circuit
                // with index 5 or above stays unnamed.
                string[] names = new []
                    {
                        // ReSharper disable LocalizableElement
                        Resources.CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectSupplyAndControlBlockCircuits_Готовность,
                        Resources.CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectSupplyAndControlBlockCircuits_Работа,
                        Resources.CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectSupplyAndControlBlockCircuits_Вывод,
                        Resources.CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectSupplyAndControlBlockCircuits_Вызов,
                        Resources.CzgConfigCorrectorAlgorithm_4_1_0_0_CorrectSupplyAndControlBlockCircuits_Сброс
                        // ReSharper restore LocalizableElement
                    };

                foreach (CzgDigitalBlockCircuit circuit in supplyAndControlBlock.Circuits.Where(x => string.IsNullOrEmpty(x.Name)))
                {
                    if (circuit.Index < names.Count())
                        circuit.Name = names[circuit.Index];
                }
            }
        }
    }
}
