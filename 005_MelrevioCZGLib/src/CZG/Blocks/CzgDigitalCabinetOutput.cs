/*
 * Describes a cabinet digital output, a named element that links an optional cabinet switch, an
 * optional block output circuit and a normal connector state. It also holds two slot connector
 * pairs and a terminal pair as child objects. The 4_0_5_0 load and save algorithms map it to ETAL
 * parameters 0 to 11, storing the switch and the block circuit as 1-based numbers with 0 for none.
 * Loading needs the block list already loaded, because circuit references are resolved into
 * existing CZGOutputBlockCircuit objects.
 */
using System;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Blocks
{
    [Serializable]
    public class CzgDigitalCabinetOutput : CZGElement<CzgDigitalCabinetOutputList>
    {
        /// <summary>
        /// Holds the switch object itself; the Switch setter also keeps it registered as a child
        /// entity.
        /// </summary>
        public ICzgParameter<CzgCabinetElement> Switch_Param { get; private set; }

        /// <summary>
        /// Refers to a circuit owned by a block; it is stored as a parameter value and is not
        /// registered as a child here.
        /// </summary>
        public ICzgParameter<ICzgOutputBlockCircuit> BlockCircuit_Param { get; private set; }

        public ICzgParameter<CzgCabinetOutputConnectorState> NormalConnectorState_Param { get; private set; }

        public CzgSlotConnectorPair BlockSlotConnectors { get; private set; }

        public CzgSlotConnectorPair ControlSlotConnectors { get; private set; }

        public CzgTerminalPair Terminals { get; private set; }

        public CzgCabinetElement Switch
        {
            get { return GetCzgParameterValue(Switch_Param); }
            set
            {
                // Only a real change acts. The old switch is unregistered, the new value stored,
                // and a non-null new switch registered, so only the current switch is a child.
                if (Switch_Param.Value != value)
                {
                    if (Switch_Param.Value != null)
                        UnregisterChildEntity(Switch_Param.Value);
                    SetCzgParameterValue(Switch_Param, value);
                    if (Switch_Param.Value != null)
                        RegisterChildEntities(Switch_Param.Value);
                }
            }
        }

        public ICzgOutputBlockCircuit BlockCircuit
        {
            get { return GetCzgParameterValue(BlockCircuit_Param); }
            set { SetCzgParameterValue(BlockCircuit_Param, value); }
        }

        public CzgCabinetOutputConnectorState NormalConnectorState
        {
            get { return GetCzgParameterValue(NormalConnectorState_Param); }
            set { SetCzgParameterValue(NormalConnectorState_Param, value); }
        }

        public LangStringParameter Name_Param { get; set; }

        public string Name
        {
            get { return GetCzgParameterValue(Name_Param); }
            set { SetCzgParameterValue(Name_Param, value); }
        }

        public CzgDigitalCabinetOutput()
        {
            Name_Param = CreateLangStringParameter("", "", "", OnNameChanged);

            Switch_Param = CreateCzgParameter<CzgCabinetElement>();
            BlockCircuit_Param = CreateCzgParameter<ICzgOutputBlockCircuit>();
            // The connector state defaults to Off, the same value the loader falls back to for
            // unknown codes.
            NormalConnectorState_Param = CreateCzgParameter(CzgCabinetOutputConnectorState.Off);

            // The three connector and terminal objects are created once and registered as
            // children; afterwards only their parameters change.
            RegisterChildEntities(
                BlockSlotConnectors = new CzgSlotConnectorPair(),
                ControlSlotConnectors = new CzgSlotConnectorPair(),
                Terminals = new CzgTerminalPair());
        }
    }

    /// <summary>
    /// A slot name with one input and one output connector number, defaulting to empty and 0.
    /// </summary>
    [Serializable]
    public class CzgSlotConnectorPair : CZGObject
    {
        public ICzgParameter<string> SlotName_Param { get; private set; }

        public string SlotName
        {
            get { return GetCzgParameterValue(SlotName_Param); }
            set { SetCzgParameterValue(SlotName_Param, value); }
        }

        public ICzgParameter<int> InputConnectorNumber_Param { get; private set; }

        public int InputConnectorNumber
        {
            get { return GetCzgParameterValue(InputConnectorNumber_Param); }
            set { SetCzgParameterValue(InputConnectorNumber_Param, value); }
        }

        public ICzgParameter<int> OutputConnectorNumber_Param { get; private set; }

        public int OutputConnectorNumber
        {
            get { return GetCzgParameterValue(OutputConnectorNumber_Param); }
            set { SetCzgParameterValue(OutputConnectorNumber_Param, value); }
        }

        public CzgSlotConnectorPair()
        {
            SlotName_Param = CreateCzgParameter(string.Empty);
            InputConnectorNumber_Param = CreateCzgParameter<int>();
            OutputConnectorNumber_Param = CreateCzgParameter<int>();
        }
    }

    /// <summary>
    /// Names of the input and output terminals, both defaulting to empty strings.
    /// </summary>
    [Serializable]
    public class CzgTerminalPair : CZGObject
    {
        public ICzgParameter<string> InputTerminalName_Param { get; private set; }

        public string InputTerminalName
        {
            get { return GetCzgParameterValue(InputTerminalName_Param); }
            set { SetCzgParameterValue(InputTerminalName_Param, value); }
        }

        public ICzgParameter<string> OutputTerminalName_Param { get; private set; }

        public string OutputTerminalName
        {
            get { return GetCzgParameterValue(OutputTerminalName_Param); }
            set { SetCzgParameterValue(OutputTerminalName_Param, value); }
        }


        public CzgTerminalPair()
        {
            InputTerminalName_Param = CreateCzgParameter("");
            OutputTerminalName_Param = CreateCzgParameter("");
        }
    }

    /// <summary>
    /// Reads cabinet digital outputs in the layout written by
    /// CzgDigitalCabinetOutputListSaveAlgorithm_4_0_5_0.
    /// </summary>
    class CzgCabinetDigitalOutputListLoadAlgorithm_4_0_5_0
        : CzgElementListComponentLoadAlgorithm<
            CzgDigitalCabinetOutputList, 
            CzgDigitalCabinetOutput>
    {
        protected override void CreateElements(IETALReader czgLoader, string componentName,
                                               CzgDigitalCabinetOutputList component)
        {
            // The creation pass only adds blank outputs, one for each stored element; all values
            // are read later in LoadElementData.
            int elementCount = czgLoader.GetElementsCount(componentName);
            for (int i = 0; i < elementCount; i++)
            {
                component.Add(new CzgDigitalCabinetOutput());
            }
        }

        protected override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey,
                                                CzgDigitalCabinetOutput element)
        {
            element.Name = czgLoader.ReadElementParameterAsString(componentName, elementKey, 0, string.Empty);

            // Only ControlSlotConnectors are filled from the file, from parameters 1 to 3;
            // parameter 4 is not read.
            element.ControlSlotConnectors.SlotName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 1, string.Empty);
            element.ControlSlotConnectors.InputConnectorNumber = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 2, 0);
            element.ControlSlotConnectors.OutputConnectorNumber = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 3, 0);

            // Parameter 5 is a 1-based cabinet element number, with 0 meaning no switch. A stored
            // 0 becomes -1 and leaves the switch null, a stored 2 selects the LZG element at index
            // 1, and a number above the list count throws.
            int switchLzgIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 5, 0) - 1;
            CzgCabinetElement switchCzg = null;
            if (switchLzgIndex >= 0)
            {
                LzgCabinetElementList lzgElements = element.Owner.Owner.LZGConfig.CabinetElementList;
                if (switchLzgIndex >= lzgElements.Count)
                    throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementKey, 5, Resources.CzgShkafDigitalOutputListLoadAlgorithm_4_0_5_0_LoadElementData_Не_найден_элемент_шкафа_в_Lzg_);

                LzgCabinetElement lzgSwitch = lzgElements[switchLzgIndex];
                switchCzg = new CzgCabinetElement(lzgSwitch);
                // Parameter 6, the switch name, is read only when a switch exists, and a fresh
                // CzgCabinetElement is built on every load.
                switchCzg.Name = czgLoader.ReadElementParameterAsString(componentName, elementKey, 6, string.Empty);
            }
            // Assigning through the Switch setter registers the new element as a child and
            // unregisters any previous one.
            element.Switch = switchCzg;
            
            element.Terminals.InputTerminalName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 7, string.Empty);
            element.Terminals.OutputTerminalName = czgLoader.ReadElementParameterAsString(componentName, elementKey, 8, string.Empty);

            CZGOutputBlockCircuit circuitCzg = null;
            // Parameters 9 and 10 are the 1-based block number and circuit number. Both must be at
            // least 1 for any lookup to happen; a stored 0 means none.
            int circuitBlockIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 9, 0) - 1;
            int circuitBlockCircuitIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 10, 0) - 1;
            if (circuitBlockIndex >= 0 && circuitBlockCircuitIndex >= 0)
            {
                var czgBlockList = element.Owner.Owner.GetComponent<CZGBlockList>();
                // Unlike the switch, an out-of-range block or circuit number, or a circuit that is
                // not an output circuit, leaves BlockCircuit null instead of throwing.
                if (czgBlockList != null &&
                    circuitBlockIndex < czgBlockList.Count)
                {
                    CZGBlock czgBlock = czgBlockList[circuitBlockIndex];
                    if (circuitBlockCircuitIndex < czgBlock.Circuits.Count)
                        circuitCzg = czgBlock.Circuits[circuitBlockCircuitIndex] as CZGOutputBlockCircuit;
                }
            }
            element.BlockCircuit = circuitCzg;

            CzgCabinetOutputConnectorState state;
            int intState = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 11, 0);
            // A stored 2 means On. A stored 1, a missing value (0) and any other number all mean
            // Off.
            switch (intState)
            {
                case 1:
                    state = CzgCabinetOutputConnectorState.Off;
                    break;
                case 2:
                    state = CzgCabinetOutputConnectorState.On;
                    break;
                default:
                    state = CzgCabinetOutputConnectorState.Off;
                    break;
            }
            element.NormalConnectorState = state;
        }

        /// <summary>
        /// Declares that the block list must reach the Loaded state before this component loads,
        /// because parameters 9 and 10 resolve into its circuits.
        /// </summary>
        protected override void DefineComponentsRequiredForLoad(CZGConfig czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);

            required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.Loaded);
        }
    }

    class CzgDigitalCabinetOutputListSaveAlgorithm_4_0_5_0 
        : CzgElementListComponentSaveAlgorithm<CzgDigitalCabinetOutputList, CzgDigitalCabinetOutput>
    {
        /// <summary>
        /// Left-aligns parameters 0 (name), 1 (slot name), 5 (switch number), 7 and 8 (terminal
        /// names); the others keep the base alignment.
        /// </summary>
        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            base.AlignParameters(saver, componentName);

            saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 1, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 5, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 7, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 8, ETALParameterAlignment.Left);
        }

        protected override void SaveElementData(IETALElementWriter elementWriter, CzgDigitalCabinetOutput element)
        {
            IETALWriter saver = elementWriter.DocumentWriter;
            string sn = elementWriter.SectionName;
            string kn = elementWriter.ElementKey;

            saver.WriteElementParameter(sn, kn, 0, element.Name);
            saver.WriteElementParameter(sn, kn, 1, element.ControlSlotConnectors.SlotName);
            saver.WriteElementParameter(sn, kn, 2, element.ControlSlotConnectors.InputConnectorNumber);
            saver.WriteElementParameter(sn, kn, 3, element.ControlSlotConnectors.OutputConnectorNumber);
            // Parameter 4 always holds the literal "r"; the loader does not read it back.
            saver.WriteElementParameter(sn, kn, 4, "r");

            //Выключатель
            if (element.Switch != null)
            {
                // The switch index is written 1-based, so LZG element 0 is stored as 1 and 0 is
                // left free to mean no switch. Without a switch, parameter 6 is not written at
                // all.
                saver.WriteElementParameter(sn, kn, 5, element.Switch.LzgCabinetElement.Index + 1);
                saver.WriteElementParameter(sn, kn, 6, element.Switch.Name);
            }
            else
            {
                saver.WriteElementParameter(sn, kn, 5, 0);
            }

            saver.WriteElementParameter(sn, kn, 7, element.Terminals.InputTerminalName);
            saver.WriteElementParameter(sn, kn, 8, element.Terminals.OutputTerminalName);

            //Дискретный выход
            if (element.BlockCircuit != null)
            {
                // Block and circuit are both written 1-based from their current positions, so the
                // saved reference follows the block's place in the list at save time.
                saver.WriteElementParameter(sn, kn, 9, element.BlockCircuit.Block.Index + 1);
                saver.WriteElementParameter(sn, kn, 10, element.BlockCircuit.Index + 1);
            }
            else
            {
                saver.WriteElementParameter(sn, kn, 9, 0);
                saver.WriteElementParameter(sn, kn, 10, 0);
            }


            int intState;
            // Off maps to 1 and On maps to 2, the codes the loader reads back. Any other state
            // throws InvalidOperationException instead of writing a code.
            switch (element.NormalConnectorState)
            {
                case CzgCabinetOutputConnectorState.Off:
                    intState = 1;
                    break;
                case CzgCabinetOutputConnectorState.On:
                    intState = 2;
                    break;
                default:
                    throw new InvalidOperationException();
            }
            saver.WriteElementParameter(sn, kn, 11, intState);
        }
    }
}
