/*
 * Shared base for discrete-input pages. The constructor takes the Prc registrator group and the
 * reserved-inputs setting from the current configuration. OnUpdate rebuilds Signals block by block
 * with a running word offset. The visibility flags depend on the configuration version and on the
 * registration-and-display mode, and the bulk setters apply one delay to every editable signal.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG;
using Syrotec.AltFXtension;
using Arm4.Model;

namespace Arm4.View
{
    class DiscreteInputsViewModelBase : PageViewModel
    {
        protected readonly bool SupportReservedInputs;

        protected readonly CzgReceptCircutsRegistratorGroup2 DiscreteInputsRegGroup;

        public ObservableCollection<DiscreteInputViewModel> Signals { get; protected set; }

        public bool IsRegAndDisplayMode { get; }

        public bool DisableAllowedVisible => MainViewModel.T200Static.Config.CzgVersion < "4.3.0.0" && !IsRegAndDisplayMode;

        public bool InverseVisible => MainViewModel.T200Static.Config.CzgVersion >= "4.3.0.1" && !IsRegAndDisplayMode;

        public bool IsV300 => MainViewModel.T200Static.Config.CzgVersion >= "5.0.0.0";

        public bool SourceVisible
        {
            get { return IsV300 && MainViewModel.T200Static.Config.BlockList.VInputBlock != null; }
        }

        public bool HasDisplay
        {
            // Null-conditional access makes a missing configuration, block list or indication
            // block read as false.
            get { return IsRegAndDisplayMode && MainViewModel.T200Static.Cfg04 && MainViewModel.T200Static.Config?.BlockList?.IndicationBlock?.IsHorizontalDisplay == true; }
        }

        public DiscreteInputsViewModelBase()
        {
            // The cast requires the registrator's Prc entry to be of this group type, and it
            // throws otherwise.
            DiscreteInputsRegGroup = (CzgReceptCircutsRegistratorGroup2)MainViewModel.T200Static.Config.Registrator["Prc"];
            SupportReservedInputs = MainViewModel.T200Static.Config.SupportReservedInputsBySupplyBlock();
        }

        public DiscreteInputsViewModelBase(bool isRegAndDisplayMode) : this()
        {
            IsRegAndDisplayMode = isRegAndDisplayMode;
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            Signals = new ObservableCollection<DiscreteInputViewModel>();
            // record contains only block
            int word = config.BlockList.IsSupplyAndControlContainsDigitalInputs ? 0 : IsV300 ? 2 : 1;

            foreach (var block in config.BlockList.GetDigitalInputsBlocksWithControlBlock)
            {
                AddSignals(word, block);

                if (block is CzgSupplyAndControlBlock) word = IsV300 ? 2 : 1;
                else word += WordsCount(block.InputBufferCircuits.Count);
            }

            OnPropertyChanged(() => DisableAllowedVisible);
            OnPropertyChanged(() => InverseVisible);
            OnPropertyChanged(() => Signals);
        }

        /// <summary>
        /// Every circuit of the block and of its extended blocks shares one word offset and one
        /// numbering run starting at 1. Their bit indexes differ only by InputIndex.
        /// </summary>
        public void AddSignals(int word, CzgDigitalBlock digitalInputBlock)
        {
            var index = 1;

            var addedBlocks = new List<CzgDigitalBlock>() { digitalInputBlock };
            if (digitalInputBlock.LzgBlock.AddedBlockCount > 1) digitalInputBlock.ExtendedBlocks.Each(addedBlocks.Add);            

            foreach (var discreteInputBlockCircuit in addedBlocks.SelectMany(inputBlock => inputBlock.Circuits).OfType<CzgReceptBlockCircuit2>())
            {
                var bitIndex = DiscreteInputsRegGroup.GetValidIndex(discreteInputBlockCircuit, SupportReservedInputs);

                Signals.Add(new DiscreteInputViewModel(DiscreteInputsRegGroup[bitIndex], index++, discreteInputBlockCircuit, word, digitalInputBlock.Name)
                {
                    AllowInputOutputEditing = MainViewModel.AllowUserPermission(Terminal200Permissions.S_EnDisInR),
                    AllowRegistarionEditing = MainViewModel.AllowUserPermission(Terminal200Permissions.S_RegR),
                    AllowBlockEditing = MainViewModel.AllowUserPermission(Terminal200Permissions.S_ModParamR)
                });
            }
        }

        /// <summary>
        /// Each value goes through the WorkDt setter, so the range check runs for every signal.
        /// ApplyAllReturnDt filters on WorkDtEnabled in the same way.
        /// </summary>
        public void ApplyAllWorkDt(int value) => Signals.Where(x => x.WorkDtEnabled).Each(s => s.WorkDt = value);

        public void ApplyAllReturnDt(int value) => Signals.Where(x => x.WorkDtEnabled).Each(s => s.ReturnDt = value);
    }
}
