/*
 * Holds a configuration's service signal assignments: a start signal, a reset signal and one slot
 * per internal DSP command. Each signal is given either as a block with a circuit index or as an
 * Imos. The constructor subscribes to the owner's block list, so that slots pointing past a
 * digital block's circuits are cleared when that block changes; UnsubscribeHandlers detaches it.
 * The load and save algorithms store each signal as an element whose parameter 0 is a one-based
 * block index. Parameter 1 is a one-based circuit index, or, when there is no block, a one-based
 * Imos index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Algorithms;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Служебные сигналы.
    /// </summary>
    [Serializable]
    public class ServiceSignalsAssignment : CzgComponent2
    {
        public const string _ComponentName = "ServiceSignalsAssignment";

        /// <summary>
        /// Excluded from XML serialization; always returns the fixed section name.
        /// </summary>
        [XmlIgnore]
        public override string ComponentName => _ComponentName;

        /// <summary>
        /// Ссылка на блок сигнала пуска
        /// </summary>
        public ICzgParameter<CzgBlock2> StartSignalBlock_Param { get; private set; }

        /// <summary>
        /// Ссылка на блок сигнала пуска
        /// </summary>
        public CzgBlock2 StartSignalBlock
        {
            get => GetCzgParameterValue(StartSignalBlock_Param);
            set => SetCzgParameterValue(StartSignalBlock_Param, value);
        }

        /// <summary>
        /// Индекс цепи блока
        /// </summary>
        public ICzgParameter<int> StartSignalBlockBitIndex_Param { get; private set; }

        /// <summary>
        /// Индекс цепи блока
        /// </summary>
        public int StartSignalBlockBitIndex
        {
            get => GetCzgParameterValue(StartSignalBlockBitIndex_Param);
            set => SetCzgParameterValue(StartSignalBlockBitIndex_Param, value);
        }

        /// <summary>
        /// Ссылка на ИМОС
        /// </summary>
        public ICzgParameter<CzgImos2> StartSignalImos_Param { get; private set; }

        /// <summary>
        /// Ссылка на ИМОС
        /// </summary>
        public CzgImos2 StartSignalImos
        {
            get => GetCzgParameterValue(StartSignalImos_Param);
            set => SetCzgParameterValue(StartSignalImos_Param, value);
        }

        /// <summary>
        /// Ссылка на блок сигнала сброса
        /// </summary>
        public ICzgParameter<CzgBlock2> ResetSignalBlock_Param { get; private set; }

        /// <summary>
        /// Ссылка на блок сигнала сброса
        /// </summary>
        public CzgBlock2 ResetSignalBlock
        {
            get => GetCzgParameterValue(ResetSignalBlock_Param);
            set => SetCzgParameterValue(ResetSignalBlock_Param, value);
        }

        /// <summary>
        /// Индекс цепи блока
        /// </summary>
        public ICzgParameter<int> ResetSignalBlockBitIndex_Param { get; private set; }

        /// <summary>
        /// Индекс цепи блока
        /// </summary>
        public int ResetSignalBlockBitIndex
        {
            get => GetCzgParameterValue(ResetSignalBlockBitIndex_Param);
            set => SetCzgParameterValue(ResetSignalBlockBitIndex_Param, value);
        }

        /// <summary>
        /// Ссылка на ИМОС
        /// </summary>
        public ICzgParameter<CzgImos2> ResetSignalImos_Param { get; private set; }

        /// <summary>
        /// Ссылка на ИМОС
        /// </summary>
        public CzgImos2 ResetSignalImos
        {
            get => GetCzgParameterValue(ResetSignalImos_Param);
            set => SetCzgParameterValue(ResetSignalImos_Param, value);
        }

        /// <summary>
        /// The three slot lists are parallel: index i in each describes the signal for internal DSP
        /// command i. They must stay equal in length.
        /// </summary>
        public List<ICzgParameter<CzgBlock2>> SignalBlocks_Param = new List<ICzgParameter<CzgBlock2>>();

        public List<ICzgParameter<int>> SignalBlockBitIndexes_Param = new List<ICzgParameter<int>>();

        public List<ICzgParameter<CzgImos2>> SignalImoses_Param = new List<ICzgParameter<CzgImos2>>();

        public ServiceSignalsAssignment(CzgConfig2 config) :
            base(config)
        {
            StartSignalBlock_Param = CreateCzgParameter<CzgBlock2>();
            StartSignalBlockBitIndex_Param = CreateCzgParameter(0);

            StartSignalImos_Param = CreateCzgParameter<CzgImos2>();

            ResetSignalBlock_Param = CreateCzgParameter<CzgBlock2>();
            ResetSignalBlockBitIndex_Param = CreateCzgParameter(0);

            ResetSignalImos_Param = CreateCzgParameter<CzgImos2>();

            // Slots exist only when the LZG configuration supports internal DSP commands.
            // Otherwise the lists stay empty and the slot loaders write or read nothing.
            if (config.LZGConfig.SupportInternalDspCommands())
                for (int i = 0; i < config.LZGConfig.InternalDspCommandList.Count; i++)
                {
                    SignalBlocks_Param.Add(CreateCzgParameter<CzgBlock2>());
                    SignalBlockBitIndexes_Param.Add(CreateCzgParameter(0));
                    SignalImoses_Param.Add(CreateCzgParameter<CzgImos2>());
                }

            // The subscription keeps this object attached to the block list until
            // UnsubscribeHandlers is called.
            config.BlockList.BlockLzgChanged += BlockListOnBlockLzgChanged;
        }

        /// <summary>
        /// Only digital blocks are checked. Only the command slots are cleared, never the start or
        /// reset signal.
        /// </summary>
        private void BlockListOnBlockLzgChanged(object sender, CustomCzgOwnerEventArgs<CzgBlock2, CzgDigitalBlock> e)
        {
            if (!(e.Element is CzgDigitalBlock czgDigitalBlock))
                return;

            // The usable circuits include those of extended blocks. For example, 8 own circuits
            // plus one extended block of 8 give 16.
            var circuitCount = czgDigitalBlock.Circuits.Count +
                               czgDigitalBlock.ExtendedBlocks.Sum(b => b.Circuits.Count);

            for (int i = 0; i < SignalBlocks_Param.Count; ++i)
            {
                // A slot is reset only if it points at this very block and its circuit index is
                // greater than the total. With a total of 16, index 17 is cleared and index 16 is
                // kept.
                if (ReferenceEquals(SignalBlocks_Param[i].Value, czgDigitalBlock) &&
                    SignalBlockBitIndexes_Param[i].Value > circuitCount)
                {
                    SetCzgParameterValue(SignalBlocks_Param[i], (CzgBlock2) null);
                    SetCzgParameterValue(SignalBlockBitIndexes_Param[i], 0);
                }
            }
        }

        /// <summary>
        /// Detaches the handler attached in the constructor; call it before dropping this
        /// component.
        /// </summary>
        public void UnsubscribeHandlers()
        {
            Owner.BlockList.BlockLzgChanged -= BlockListOnBlockLzgChanged;
        }
    }

    internal class CzgServiceSignalsAssignmentLoadAlgorithm : CzgComponentLoadAlgorithm2<ServiceSignalsAssignment>
    {
        #region ЗАГРУЗКА

        protected override void LoadComponentData(IETALReader czgLoader, string sectionName,
            ServiceSignalsAssignment czgComponent)
        {
            // Element "1" holds the reset signal and element "2" the start signal; the save
            // algorithm uses the same keys.
            var index = "1";

            int signalerBlockIndex = czgLoader.ReadElementParameterAsInt(sectionName, index);
            // Parameter 0 is a one-based block index. A value of 0, a negative value or one past
            // the block count gives no block.
            czgComponent.ResetSignalBlock = (signalerBlockIndex <= 0) ||
                                     (signalerBlockIndex > czgComponent.Owner.BlockList.Count)
                ? null
                : czgComponent.Owner.BlockList[signalerBlockIndex - 1];

            // Parameter 1 is stored one-based, so a stored 0 gives -1.
            czgComponent.ResetSignalBlockBitIndex = czgLoader.ReadElementParameterAsInt(sectionName, index, 1) - 1;

            var czgConfig = czgComponent.Owner;

            if (czgComponent.ResetSignalBlock == null)
            {
                // With no block, parameter 1 is read again as a one-based Imos index. For example,
                // a stored 4 selects Imos list item 3, and 0 selects none.
                int signalerIndex = czgLoader.ReadElementParameterAsInt(sectionName, index, 1) - 1;

                czgComponent.ResetSignalImos = czgConfig.Matrix.ImosList.Count <= signalerIndex || signalerIndex < 0
                    ? null
                    : czgConfig.Matrix.ImosList[signalerIndex];
            }

            // Same steps as for the reset signal, applied to element "2".
            index = "2";
            signalerBlockIndex = czgLoader.ReadElementParameterAsInt(sectionName, index);
            czgComponent.StartSignalBlock = (signalerBlockIndex <= 0) ||
                                     (signalerBlockIndex > czgComponent.Owner.BlockList.Count)
                ? null
                : czgComponent.Owner.BlockList[signalerBlockIndex - 1];

            czgComponent.StartSignalBlockBitIndex = czgLoader.ReadElementParameterAsInt(sectionName, index, 1) - 1;
            if (czgComponent.StartSignalBlock == null)
            {
                int signalerIndex = czgLoader.ReadElementParameterAsInt(sectionName, index, 1) - 1;

                czgComponent.StartSignalImos = czgConfig.Matrix.ImosList.Count <= signalerIndex || signalerIndex < 0
                    ? null
                    : czgConfig.Matrix.ImosList[signalerIndex];
            }
        }

        #endregion
    }

    internal class CzgServiceSignalsAssignmentSaveAlgorithm : CzgComponentSaveAlgorithm<ServiceSignalsAssignment>
    {
        #region ВЫГРУЗКА

        protected override void SaveComponentData(IETALSectionWriter componentWriter,
            ServiceSignalsAssignment czgComponent)
        {
            var documentSaver = componentWriter.DocumentWriter;
            var sectionName = componentWriter.SectionName;

            var index = "1";

            // A missing block is written as 0, which the loader turns back into no block.
            documentSaver.WriteElementParameter(sectionName, index, 0, czgComponent.ResetSignalBlock?.Index + 1 ?? 0);
            // The circuit index is written one-based to match the loader's minus one.
            documentSaver.WriteElementParameter(sectionName, index, 1, czgComponent.ResetSignalBlockBitIndex + 1);

            // With no block, parameter 1 is overwritten with the one-based Imos index, or 0 when
            // there is none, so the loader can read it as an Imos.
            if (czgComponent.ResetSignalBlock == null)
                documentSaver.WriteElementParameter(sectionName, index, 1, czgComponent.ResetSignalImos?.Index + 1 ?? 0);

            index = "2";
            documentSaver.WriteElementParameter(sectionName, index, 0, czgComponent.StartSignalBlock?.Index + 1 ?? 0);
            documentSaver.WriteElementParameter(sectionName, index, 1, czgComponent.StartSignalBlockBitIndex + 1);

            // Same rule for the start signal: parameter 1 carries the Imos index when no block is
            // set.
            if (czgComponent.StartSignalBlock == null)
                documentSaver.WriteElementParameter(sectionName, index, 1, czgComponent.StartSignalImos?.Index + 1 ?? 0);
        }

        #endregion
    }
}
