/*
 * Adapts cabinet digital outputs and their lookup values to the rows and combo lists of the
 * outputs grid through nested view-model classes. Each row model wraps one CzgDigitalCabinetOutput
 * and reads and writes its properties directly, so grid edits land on the domain object with no
 * copy step in between. When a row's block changes, the row model calls back into the owning view
 * to pick that block's first output circuit and to reload that row's circuit list. The small
 * lookup models pair a stored value with a Title string that the combo columns display, and a null
 * value shows the resource text of the empty entry.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.LZG;
using Melrevio.CzgServices;
using Melrevio.CzgServices.TransactionService;
using Syrotec.AltFXtension;
using CZGConfig = Melrevio.CZGLib.CZG.CZGConfig;

namespace Melrevio.CZGForms
{
    public partial class DigitalCabinetOutputsView
    {
        #region ShkafDigitalOutputViewModel

        /// <summary>
        /// One grid row. It keeps no state beyond the wrapped output and the owning view, and the
        /// Block setter needs the view to reach GetFirstOutputBlockCircuit and ReloadBlockCircuits.
        /// </summary>
        private class ShkafDigitalOutputViewModel
        {
            /// <summary>
            /// Held by reference, so every setter below changes the output in the document's list
            /// in place.
            /// </summary>
            private readonly CzgDigitalCabinetOutput _digitalCabinetOutput;
            public DigitalCabinetOutputsView OwnerForm { get; private set; }

            public int Number
            {
                // One-based row number: an output at Index 0 shows as 1, and one at Index 4 shows
                // as 5. There is no setter, so the bound column cannot write it back.
                get { return _digitalCabinetOutput.Index + 1; }
            }
            public string Name
            {
                get { return _digitalCabinetOutput.Name; }
                set { _digitalCabinetOutput.Name = value; }
            }

            public string BlockSlotName
            {
                // The slot getters and setters dereference BlockSlotConnectors,
                // ControlSlotConnectors and Terminals without null checks, so the wrapped output
                // must carry all three.
                get { return _digitalCabinetOutput.BlockSlotConnectors.SlotName; }
                set { _digitalCabinetOutput.BlockSlotConnectors.SlotName = value; }
            }

            public int BlockSlotInputConnector
            {
                get { return _digitalCabinetOutput.BlockSlotConnectors.InputConnectorNumber; }
                set { _digitalCabinetOutput.BlockSlotConnectors.InputConnectorNumber = value; }
            }

            public int BlockSlotOutputConnector
            {
                get { return _digitalCabinetOutput.BlockSlotConnectors.OutputConnectorNumber; }
                set { _digitalCabinetOutput.BlockSlotConnectors.OutputConnectorNumber = value; }
            }

            public string ControlSlotName
            {
                get { return _digitalCabinetOutput.ControlSlotConnectors.SlotName; }
                set { _digitalCabinetOutput.ControlSlotConnectors.SlotName = value; }
            }

            public int ControlSlotInputConnector
            {
                get { return _digitalCabinetOutput.ControlSlotConnectors.InputConnectorNumber; }
                set { _digitalCabinetOutput.ControlSlotConnectors.InputConnectorNumber = value; }
            }

            public int ControlSlotOutputConnector
            {
                get { return _digitalCabinetOutput.ControlSlotConnectors.OutputConnectorNumber; }
                set { _digitalCabinetOutput.ControlSlotConnectors.OutputConnectorNumber = value; }
            }

            public string InputTerminal
            {
                get { return _digitalCabinetOutput.Terminals.InputTerminalName; }
                set { _digitalCabinetOutput.Terminals.InputTerminalName = value; }
            }

            public string OutputTerminal
            {
                get { return _digitalCabinetOutput.Terminals.OutputTerminalName; }
                set { _digitalCabinetOutput.Terminals.OutputTerminalName = value; }
            }

            public LzgCabinetElement CabinetSwitch
            {
                get
                {
                    // The switch column matches this value against
                    // LibShkafSwitchViewModel.LibCabinetSwitch. No switch gives null, which
                    // matches the leading null item of that list.
                    return _digitalCabinetOutput.Switch != null ? _digitalCabinetOutput.Switch.LzgCabinetElement : null;
                }
                set
                {
                    // Every assignment wraps the chosen library element in a new
                    // CzgCabinetElement, even when the same element is picked again. Null removes
                    // the switch.
                    _digitalCabinetOutput.Switch = value != null ? new CzgCabinetElement(value) : null;
                }
            }

            public string ShkafSwitchName
            {
                // Empty text stands for "no switch" in the name column.
                get { return _digitalCabinetOutput.Switch != null ? _digitalCabinetOutput.Switch.Name : string.Empty; }
                set
                {
                    // With no switch there is nothing to rename, so the edited text is dropped.
                    if (_digitalCabinetOutput.Switch == null)
                        return;
                    // The ordinal comparison writes the name only when the text really differs, so
                    // committing unchanged text leaves the switch untouched.
                    if (string.CompareOrdinal(value, _digitalCabinetOutput.Switch.Name) != 0)
                    {
                        _digitalCabinetOutput.Switch.Name = value;
                    }
                }
            }

            public ICzgBlock Block
            {
                // The block is not stored separately. It is read from the stored circuit, so no
                // circuit means no block.
                get { return _digitalCabinetOutput.BlockCircuit != null ? _digitalCabinetOutput.BlockCircuit.Block : null; }
                set
                {
                    // Picking the current block again keeps the chosen circuit instead of
                    // resetting it to the block's first one.
                    if (value == Block)
                        return;
                    // A new block selects its first output circuit. A block with no output
                    // circuits leaves BlockCircuit null, so Block then reads back as null.
                    _digitalCabinetOutput.BlockCircuit = value != null ? OwnerForm.GetFirstOutputBlockCircuit(value) : null;
                    // The row's circuit list is rebuilt from the block of the circuit just stored,
                    // so this call must come after the assignment above.
                    OwnerForm.ReloadBlockCircuits(_digitalCabinetOutput);
                }
            }

            public ICzgOutputBlockCircuit BlockCircuit
            {
                get { return _digitalCabinetOutput.BlockCircuit; }
                set
                {
                    if (_digitalCabinetOutput.BlockCircuit != value)
                    {
                        _digitalCabinetOutput.BlockCircuit = value;
                    }
                }
            }

            public CzgCabinetOutputConnectorState NormalConnectorState
            {
                get { return _digitalCabinetOutput.NormalConnectorState; }
                set { _digitalCabinetOutput.NormalConnectorState = value; }
            }

            #region Ctor
            public ShkafDigitalOutputViewModel(DigitalCabinetOutputsView ownerForm, CzgDigitalCabinetOutput digitalCabinetOutput)
            {
                OwnerForm = ownerForm;
                _digitalCabinetOutput = digitalCabinetOutput;
            } 
            #endregion
        }
        #endregion

        #region LibShkafSwitchViewModel
        /// <summary>
        /// An item of the cabinet switch combo list. OnInitalizing builds one item for each library
        /// cabinet element plus one item for null.
        /// </summary>
        private class LibShkafSwitchViewModel
        {
            public LzgCabinetElement LibCabinetSwitch { get; private set; }

            public string Title
            {
                get
                {
                    // Shows a one-based position and a name, so an element at Index 2 named K1
                    // reads "3: K1". The null item shows the resource text of the empty entry.
                    return LibCabinetSwitch != null
                               ? String.Format(CultureInfo.CurrentCulture, "{0}: {1}", LibCabinetSwitch.Index + 1, LibCabinetSwitch.Name)
                               : Resources.LibShkafSwitchViewModel_Title__нет_;
                }
            }

            public LibShkafSwitchViewModel(LzgCabinetElement libCabinetElement)
            {
                LibCabinetSwitch = libCabinetElement;
            }
        }
        #endregion

        #region CzgBlockViewModel

        /// <summary>
        /// An item of the block combo list. UpdateShkafDigitalOutputsView places an item with a
        /// null block first.
        /// </summary>
        private class CzgBlockViewModel
        {
            public ICzgBlock Block{ get; private set; }

            public string Title
            {
                get
                {
                    // Uses the same empty-entry resource text as the switch list.
                    return Block != null
                               ? Block.Name
                               : Resources.LibShkafSwitchViewModel_Title__нет_;
                }
            }

            public CzgBlockViewModel(ICzgBlock block)
            {
                Block = block;
            }
        }
        #endregion

        #region CzgOutputBlockCircuitViewModel

        /// <summary>
        /// An item of a single row's circuit combo list, built per cell by ReloadBlockCircuits.
        /// </summary>
        private class CzgOutputBlockCircuitViewModel
        {
            public ICzgOutputBlockCircuit Circuit { get; private set; }

            public string Title
            {
                // Circuit is read without a null check, so only non-null circuits may be wrapped.
                // A circuit at Index 0 named Q reads "1: Q".
                get { return String.Format(CultureInfo.CurrentCulture, "{0}: {1}", Circuit.Index + 1, Circuit.Name); }
            }

            public CzgOutputBlockCircuitViewModel(ICzgOutputBlockCircuit circuit)
            {
                Circuit = circuit;
            }
        } 

        #endregion

        #region CzgShkafConnectorStateViewModel
        /// <summary>
        /// An item of the normal connector state column. The view's constructor fills that list
        /// with NormalOpen and NormalClosed only.
        /// </summary>
        private class CzgShkafOutputConnectorStateViewModel
        {
            public CzgCabinetOutputConnectorState CabinetOutputConnectorState { get; private set; }

            public string Title
            {
                get
                {
                    // Only the two listed states get captions from resources; any other value
                    // shows as empty text.
                    switch (CabinetOutputConnectorState)
                    {
                        case CzgCabinetOutputConnectorState.NormalOpen:
                            return Resources.CzgShkafOutputConnectorStateViewModel_Title_НО__нормально_открытый_;
                        case CzgCabinetOutputConnectorState.NormalClosed:
                            return Resources.CzgShkafOutputConnectorStateViewModel_Title_НЗ__нормально_закрытый_;
                        default:
                            return string.Empty;
                    }
                }
            }

            public CzgShkafOutputConnectorStateViewModel(CzgCabinetOutputConnectorState cabinetConnectorState)
            {
                CabinetOutputConnectorState = cabinetConnectorState;
            }
        } 
        #endregion
    }
}
