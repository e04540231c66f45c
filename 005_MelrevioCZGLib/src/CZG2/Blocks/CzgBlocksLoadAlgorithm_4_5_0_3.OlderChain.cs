using System;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Алгоритм загрузки блоков из czg версии 4.3.0.3. -- 4.5.0.4
    /// </summary>
    internal class CzgBlocksLoadAlgorithm_4_5_0_3 : CzgBlocksLoadAlgorithm_4_3_0_2
    {
        #region Overrides of CzgBlocksLoadAlgorithm_4_3_0_2

        /// <summary>
        /// Загрузка активированности и коэффициента пересчета входа виртуального блока.
        /// </summary>
        /// <param name="elementReader"></param>
        /// <param name="circuit"></param>
        /// <param name="block"></param>
        protected override void LoadVirtualInputBlockCircuit(IETALElementReader elementReader, CzgVirtualInputsBlock block ,CzgReceptBlockCircuit2 circuit)
        {
            // Parameters 20 and 21 are read after the base; a file without them gives a scale
            // factor of 1 and no square-root model.
            base.LoadVirtualInputBlockCircuit(elementReader, block ,circuit);
            circuit.ActivationScaleFactor = elementReader.ParameterAsReal(20, 1);
            circuit.SquareRootModel = elementReader.ParameterAsBool(21, false);
        }

        /// <summary>
        /// Загрузка параметров обмена с FPGA. Загрузка активированности.
        /// </summary>
        /// <param name="componentReader"></param>
        /// <param name="digitalBlock"></param>
        protected override void LoadSupplyAndControlBlockCircuits(IETALSectionReader componentReader, CzgSupplyAndControlBlock digitalBlock)
        {
            base.LoadSupplyAndControlBlockCircuits(componentReader, digitalBlock);
            foreach (var circuit in digitalBlock.Circuits)
            {
                // Element keys in the section are 1-based, so circuit index 0 reads element 1.
                IETALElementReader elementReader = componentReader.Element(circuit.Index + 1);
                // Activation sits in parameter 4 and defaults to false when absent.
                circuit.Activated = elementReader.Parameter(4).AsBool(false);
            }
        }

        /// <summary>
        /// Загрузка активированности входа и иверсии.
        /// </summary>
        /// <param name="elementReader"></param>
        /// <param name="circuit"></param>
        protected override void LoadReceptBlockCircuit(IETALElementReader elementReader, CzgReceptBlockCircuit2 circuit)
        {
            base.LoadReceptBlockCircuit(elementReader, circuit);
            // Parameters 4, 5 and 6 hold activation, the value on deactivation and inversion; each
            // is false when missing.
            circuit.Activated = elementReader.ParameterAsBool(4, false);
            circuit.ValueOnDeactivate = elementReader.ParameterAsBool(5, false);
            circuit.Inverse = elementReader.ParameterAsBool(6, false);
        }

        /// <summary>
        /// Загрузка параметров обмена с FPGA. Загрузка инверсии выхода.
        /// </summary>
        /// <param name="elementReader"></param>
        /// <param name="circuit"></param>
        protected override void LoadDigitalOutputsBlockCircuit(IETALElementReader elementReader, CzgRelayBlockCircuit circuit)
        {
            base.LoadDigitalOutputsBlockCircuit(elementReader, circuit);
            // Output inversion is stored in parameter 19.
            circuit.Inverse = elementReader.Parameter(19).AsBool();
        }

        /// <summary>
        /// Загрузка блока синхронизации
        /// </summary>
        /// <param name="elementReader"></param>
        /// <param name="block"></param>
        protected override void LoadBlockData(IETALElementReader elementReader, CzgBlock2 block)
        {
            base.LoadBlockData(elementReader, block);
            var syncBlock = block as CzgSyncBlock;
            // Only sync blocks with a section named after the block are read further.
            if (syncBlock == null || !elementReader.DocumentReader.SectionExists(block.Name))
                return;

            LoadSyncBlockBits(elementReader.DocumentReader.Section(block.Name), syncBlock);
        }

        /// <summary>
        /// Загрузка номера схемы стандартного модуля под синхронизацию.
        /// </summary>
        /// <param name="componentReader"></param>
        /// <param name="syncBlock"></param>
        private void LoadSyncBlockBits(IETALSectionReader componentReader, CzgSyncBlock syncBlock)
        {
            // Without a standard module there is nothing to select, so the stored modification
            // number is ignored.
            if (syncBlock.Standard != null)
                syncBlock.Standard.SelectedModIndex = componentReader.Element(1).ParameterAsInt(5);
        }

        #endregion
    }
}
