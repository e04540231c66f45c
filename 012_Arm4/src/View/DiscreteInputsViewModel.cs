/*
 * Builds the discrete-input list with the supply-and-control block placed first, and refreshes
 * each signal's live value on the timer. OnUpdate walks every head block and its extended blocks,
 * and gives each circuit a view model whose bit index comes from a running register word counter.
 * OnUpdateTimer reads the Prc memory block and passes it to every signal.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Registrator;
using Arm4.Model;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2;
using Syrotec.AltFXtension;

namespace Arm4.View
{
    class DiscreteInputsViewModel : DiscreteInputsViewModelBase
    {
        protected override void OnUpdate(CzgConfig2 config)
        {
            // A new collection is created on each update instead of clearing the old one, and the
            // Signals notification at the end announces it.
            Signals = new ObservableCollection<DiscreteInputViewModel>();
            var blocks = config.BlockList.GetDigitalInputsBlocks.ToList();
            // The supply-and-control block goes first so that its inputs take word 0.
            if (config.BlockList.SupplyAndControlBlock != null) blocks.Insert(0, config.BlockList.SupplyAndControlBlock);

            // Для Контроля к ПВП/Конфигуратор в регистраторе входные сигналы всегда пишутся с 0-го бита
            int word = 0;
            foreach (var block in blocks.Where(x => x != null))
            {
                // Numbering restarts at 1 for each head block and continues through its extended
                // blocks.
                var index = 1;
                var addedBlocks = new List<CzgDigitalBlock>() { block};
                if (block.LzgBlock.AddedBlockCount > 1) block.ExtendedBlocks.Each(addedBlocks.Add);

                foreach (var inputBlock in addedBlocks)
                {
                    foreach (var discreteInputBlockCircuit in inputBlock.Circuits.OfType<CzgReceptBlockCircuit2>())
                    {
                        var bitIndex = DiscreteInputsRegGroup.GetValidIndex(discreteInputBlockCircuit, SupportReservedInputs);

                        // Supply block inputs that have no valid registrator index fall back to
                        // their own input number.
                        if (inputBlock.IsSupply && bitIndex < 0) bitIndex = discreteInputBlockCircuit.InputIndex;

                        // Each view model receives the three editing permissions of the current
                        // user.
                        Signals.Add(new DiscreteInputViewModel(DiscreteInputsRegGroup[bitIndex], index++, discreteInputBlockCircuit, word, block.Name)
                        {
                            AllowInputOutputEditing = MainViewModel.AllowUserPermission(Terminal200Permissions.S_EnDisInR),
                            AllowRegistarionEditing = MainViewModel.AllowUserPermission(Terminal200Permissions.S_RegR),
                            AllowBlockEditing = MainViewModel.AllowUserPermission(Terminal200Permissions.S_ModParamR)
                        });
                    }

                    // This runs once per added block, so each added block starts after the words
                    // of the input circuits of the one before it; a head block's input list also
                    // holds its extended blocks' circuits, so only its own are counted.
                    if (block is CzgSupplyAndControlBlock) word = IsV300 ? 2 : 1;
                    else word += WordsCount(inputBlock.InputBufferCircuits.Count(c => c.Owner == inputBlock));
                }
            }

            OnPropertyChanged(() => DisableAllowedVisible);
            OnPropertyChanged(() => InverseVisible);
            OnPropertyChanged(() => Signals);
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            var prcRegisters = memoryMap.Prc;
            // When the read fails, the error is reported and every signal keeps its previous
            // value.
            if (!connection.ReadMemoryIntoBlock(prcRegisters))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(prcRegisters);
                return;
            }

            foreach (var discreteInputViewModel in Signals) discreteInputViewModel.UpdateValue(prcRegisters);
        }
    }
}
