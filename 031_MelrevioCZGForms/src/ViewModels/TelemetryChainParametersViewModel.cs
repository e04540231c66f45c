/*
 * Backs the parameter panel of one telemetry chain, exposing the chain together with lists of
 * virtual analog input blocks and their inputs to choose from. The available blocks come from the
 * configuration supplied through ViewModelBase, and the inputs come from the block the chain
 * currently references. Choosing a block or an input does not edit the chain directly; it executes
 * a CzgChainsCommands2 command. The command suite is registered so that it receives the same
 * configuration.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;

namespace Melrevio.CZGForms.ViewModels
{
    /// <summary>
    /// модель представления параметров цепи телеметрии
    /// </summary>
    public class TelemetryChainParametersViewModel : ViewModelBase
    {
        /// <summary>
        /// команды для работы с цепями СЦ2
        /// </summary>
        private readonly CzgChainsCommands2 _chainCommands;

        /// <summary>
        /// текущая цепь телеметрии
        /// </summary>
        private CzgTelemetryChain _currentChain;

        /// <summary>
        /// текущая цепь телеметрии
        /// </summary>
        public CzgTelemetryChain CurrentChain
        {
            get { return _currentChain; }
            set
            {
                // Assigning a chain raises change notifications for every public property, so the
                // block and input lists and the current selections are read again for the new
                // chain.
                _currentChain = value;
                NotifyPropertiesChanged();
            }
        }

        /// <summary>
        /// представление блока виртуальных аналогов
        /// </summary>
        public class VAnalogChoiceItem
        {
            /// <summary>
            /// заголовок
            /// </summary>
            public string Title { get; set; }
            /// <summary>
            /// значение
            /// </summary>
            public CzgVirtualAnalogInputBlock Block { get; set; }

            /// <summary>
            /// конструктор
            /// </summary>
            /// <param name="title">заголовок</param>
            /// <param name="block">значение</param>
            public VAnalogChoiceItem(string title, CzgVirtualAnalogInputBlock block)
            {
                Title = title;
                Block = block;
            }
        }

        /// <summary>
        /// представление виртуального аналога
        /// </summary>
        public class VAnalogInputChoiceItem
        {
            /// <summary>
            /// заголовок
            /// </summary>
            public string Title { get; set; }
            /// <summary>
            /// значение
            /// </summary>
            public CzgVirtualAnalogInput Input { get; set; }

            /// <summary>
            /// конструктор
            /// </summary>
            /// <param name="title">заголовок</param>
            /// <param name="block">значение</param>
            public VAnalogInputChoiceItem(string title, CzgVirtualAnalogInput block)
            {
                Title = title;
                Input = block;
            }
        }

        /// <summary>
        /// блоки аналоговых телеизмерений
        /// </summary>
        public List<VAnalogChoiceItem> AvailableVAnalogBlocks
        {
            get
            {
                // Without a configuration there is nothing to offer, so an empty list is returned
                // rather than null.
                if (CzgConfig == null)
                    return new List<VAnalogChoiceItem>();

                // Offers only virtual analog input modules that have at least one input, each
                // titled with its block name; a new list is built on every read.
                return CzgConfig.BlockList.GetBlocksOfType(Melrevio.CZGLib.LZG2.Blocks.LzgBlockType2.Module_VAnalogInput).Cast<CzgVirtualAnalogInputBlock>().Where(virtBlock => virtBlock.Inputs.Count > 0).Select(item => new VAnalogChoiceItem(item.Name, item)).ToList();
            }
        }

        /// <summary>
        /// список аналоговых телеизмерений
        /// </summary>
        public List<VAnalogInputChoiceItem> AvailableVAnalogInputsForCurrentBlock
        {
            get
            {
                // Returns an empty list when the chain has no input selected, because the block is
                // derived from the chosen input.
                if(CurrentVAnalogInputBlock == null)
                    return new List<VAnalogInputChoiceItem>();

                return CurrentVAnalogInputBlock.Inputs.Select(item => new VAnalogInputChoiceItem(item.Name, item)).ToList();
            }
        }

        /// <summary>
        /// выбранный блок аналоговых телеизмерений
        /// </summary>
        public CzgVirtualAnalogInputBlock CurrentVAnalogInputBlock
        {
            get
            {
                // The block is not stored separately but read from the chain's selected input, so
                // a chain with no input reports no block.
                if (CurrentChain != null && CurrentChain.VAnalogInput != null)
                    return CurrentChain.VAnalogInput.Block;

                return null;
            }
            set
            {
                // Issues a command only when a chain is loaded and its block would really change,
                // which includes a chain that has no input yet.
                if (_currentChain != null && 
                    (_currentChain.VAnalogInput == null || _currentChain.VAnalogInput.Block != value))
                    ExecuteCommand(_chainCommands.ChangeTelemetryChainVAnalogBlock_CreateCommand(_currentChain, value));
            }
        }

        /// <summary>
        /// выбранный аналоговый телеизмерение
        /// </summary>
        public CzgVirtualAnalogInput CurrentVAnalogInput
        {
            get
            {
                if (CurrentChain != null)
                    return CurrentChain.VAnalogInput;

                return null;
            }
            set
            {
                // Unlike the block setter, this setter executes the command on every assignment,
                // without comparing values or checking for a chain.
                ExecuteCommand(_chainCommands.ChangeTelemetryChainVAnalogInput_CreateCommand(_currentChain, value));
            }
        }

        /// <summary>
        /// конструктор
        /// </summary>
        public TelemetryChainParametersViewModel() : base()
        {
            // Registering the suite lets the base class's CzgConfig setter hand the configuration
            // to these commands.
            RegisterCommandSuite(_chainCommands = new CzgChainsCommands2());
        }
    }
}
