using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм корректировки конфигурации цифровой защиты, v2, v4.5.0.7.
    /// </summary>
    internal class CzgConfigCorrectorAlgorithm_4_5_0_7 : CzgConfigCorrectorAlgorithm_4_5_0_6
    {
        /// <summary>
        /// Корректировка конфигурации цз.
        /// </summary>
        /// <param name="czgConfig">Конфигурация цз.</param>
        protected override void Correct(CzgConfig2 czgConfig)
        {
            if (czgConfig == null)
                throw new ArgumentNullException("czgConfig");

            // The base corrections run before the key list is rebuilt, so the rebuild sees the
            // already corrected blocks and matrix.
            base.Correct(czgConfig);

            CorrectElectronicKeyList(czgConfig);
        }

        public override void SetIndicationMatrixValuesForC16(CzgConfig2 czgConfig)
        {
            base.SetIndicationMatrixValuesForC16(czgConfig);

            var indicationBlock = (CzgIndicationBlock)czgConfig.BlockList.GetBlocksOfType(LzgBlockType2.Module_Indication).FirstOrDefault();

            if (indicationBlock == null)
                return;

            var matrix = czgConfig.Matrix;

            // ImosList[15] is the 16th signal. A list with fewer than 16 signals leaves the matrix
            // unchanged.
            var imos = matrix.ImosList.Count >= 16 ? czgConfig.Matrix.ImosList[15] : null;

            if (imos == null)
                return;

            foreach (var circuit in indicationBlock.Circuits)
            {
                // When each setting group has its own matrix and there are at least two groups,
                // the value is set for every group index, for example 0, 1 and 2 for three groups.
                // It is then also set through the call without a group index.
                if (!czgConfig.SettingSuiteList.CommonMatrixForAllSettingGroups && czgConfig.SettingSuiteList.Count > 1)
                {
                    for (int i = 0; i < czgConfig.SettingSuiteList.Count; i++)
                        matrix.SetMatrixValue(imos, circuit, true, i);
                }

                matrix.SetMatrixValue(imos, circuit, true);
            }
        }

        /// <summary>
        /// Корректировка списка электронных ключей.
        /// </summary>
        /// <param name="czgConfig">Конфигурация цз.</param>
        public virtual void CorrectElectronicKeyList(CzgConfig2 czgConfig)
        {
            if (czgConfig == null)
                return;

            if (!(czgConfig.BlockList?.IndicationBlock?.LzgBlock != null &&
                  czgConfig.BlockList.IndicationBlock.LzgBlock.OperationalKey != 0) ||
                (!czgConfig.LZGConfig.OperationalKeysList.Any() &&
                 czgConfig.CzgVersion < "4.5.1.2" &&
                 czgConfig.BlockList.ESwitchKeysBlocksInd.Any()))
            {
                czgConfig.ElectronicKeysSettings.ElectronicKeyList.RemoveAll();
                return;
            }

            if ((czgConfig.CzgVersion >= "4.5.1.1" && czgConfig.BlockList.ESwitchKeysBlocksInd.Any()) || czgConfig.LZGConfig.OperationalKeysList.IsEmpty())
                return;

            var indBlock = czgConfig.BlockList.IndicationBlock;

            // OperationalKey is 1-based: a value of 1 selects element 0.
            var opKeys = czgConfig.LZGConfig.OperationalKeysList[indBlock.LzgBlock.OperationalKey - 1];

            // Blocks are matched by LzgName and ordered by Name, which fixes the order of their
            // circuits in the flattened list below.
            var vInputsOperationalKeysList = czgConfig.BlockList
                .Where(x => x.LzgName.Equals("VInput_OpKeys"))
                .OrderBy(x => x.Name)
                .OfType<CzgVirtualInputsBlock>()
                .ToList();

            if (!vInputsOperationalKeysList.Any())
                return;

            var opKeysRecepts = vInputsOperationalKeysList
                .SelectMany(b => b.Circuits)
                .ToList();

            // At most one circuit is used per operational key. For example, 5 keys and 3 circuits
            // keep 3 circuits.
            var targetRecepts = opKeysRecepts.GetRange(0, Math.Min(opKeysRecepts.Count, opKeys.Count));

            var eKeysCount = czgConfig.ElectronicKeysSettings.ElectronicKeyList.Count;

            while (opKeys.Count > eKeysCount)
            {
                // Missing keys take the circuit at their own index, capped at the last circuit.
                // With 5 operational keys, 3 circuits and 1 existing key, the added keys get
                // circuits 1, 2, 2 and 2.
                var receptIndex = Math.Min(targetRecepts.Count - 1, eKeysCount);

                czgConfig.ElectronicKeysSettings.ElectronicKeyList.Add(new ElectronicKey(targetRecepts[receptIndex]));

                eKeysCount = eKeysCount + 1;
            }

            // With more keys than operational keys the list is rebuilt from scratch, so each key
            // gets the circuit at its own index, or the last circuit once circuits run short.
            if (opKeys.Count < eKeysCount)
            {
                czgConfig.ElectronicKeysSettings.ElectronicKeyList.RemoveAll();

                while (opKeys.Count > czgConfig.ElectronicKeysSettings.ElectronicKeyList.Count)
                {
                    var receptIndex = Math.Min(targetRecepts.Count - 1, czgConfig.ElectronicKeysSettings.ElectronicKeyList.Count);

                    czgConfig.ElectronicKeysSettings.ElectronicKeyList.Add(new ElectronicKey(targetRecepts[receptIndex]));
                }
            }
        }
    }
}
