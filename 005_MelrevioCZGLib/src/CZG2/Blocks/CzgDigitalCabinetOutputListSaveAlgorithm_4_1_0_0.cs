using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    class CzgDigitalCabinetOutputListSaveAlgorithm_4_1_0_0 :
        CzgElementListComponentSaveAlgorithm<CzgDigitalCabinetOutputList, CzgDigitalCabinetOutput>
    {
        /// <summary>
        /// Left alignment is set only on the text columns: the first name, the two slot names, the
        /// switch name and the two terminal names.
        /// </summary>
        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            base.AlignParameters(saver, componentName);

            saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 2, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 5, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 10, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 11, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 12, ETALParameterAlignment.Left);
        }

        protected override void SaveElementData(IETALElementWriter elementWriter, CzgDigitalCabinetOutput element)
        {
            IETALWriter documentWriter = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;

            documentWriter.WriteElementParameter(sectionName, elementKey, 0, element.Name_Param.Ru);
            documentWriter.WriteElementParameter(sectionName, elementKey, 1, element.Name_Param.En);
            documentWriter.WriteElementParameter(sectionName, elementKey, 2, element.BlockSlotConnectors.SlotName);
            documentWriter.WriteElementParameter(sectionName, elementKey, 3, element.BlockSlotConnectors.InputConnectorNumber);
            documentWriter.WriteElementParameter(sectionName, elementKey, 4, element.BlockSlotConnectors.OutputConnectorNumber);
            documentWriter.WriteElementParameter(sectionName, elementKey, 5, element.ControlSlotConnectors.SlotName);
            documentWriter.WriteElementParameter(sectionName, elementKey, 6, element.ControlSlotConnectors.InputConnectorNumber);
            documentWriter.WriteElementParameter(sectionName, elementKey, 7, element.ControlSlotConnectors.OutputConnectorNumber);
            // Parameter 8 is always the constant "r", and the loader skips it.
            documentWriter.WriteElementParameter(sectionName, elementKey, 8, "r");
            if (element.Switch != null)
            {
                // Storing Index + 1 keeps 0 free to mean no switch: index 2 is written as 3, and
                // the loader subtracts 1 to get back to 2.
                documentWriter.WriteElementParameter(sectionName, elementKey, 9,
                    element.Switch.LzgCabinetElement.Index + 1);
                documentWriter.WriteElementParameter(sectionName, elementKey, 10, element.Switch.Name);
            }
            else
            {
                // The 0 written for no switch makes the loader skip the lookup, and it then
                // ignores the empty name in parameter 10.
                documentWriter.WriteElementParameter(sectionName, elementKey, 9, 0);
                documentWriter.WriteElementParameter(sectionName, elementKey, 10, string.Empty);    
            }
            
            documentWriter.WriteElementParameter(sectionName, elementKey, 11, element.Terminals.InputTerminalName);
            documentWriter.WriteElementParameter(sectionName, elementKey, 12, element.Terminals.OutputTerminalName);
            if (element.BlockCircuit != null)
            {
                // Both indexes are shifted by one, and the loader subtracts 1 before indexing
                // BlockList and OutputBufferCircuits.
                documentWriter.WriteElementParameter(sectionName, elementKey, 13, element.BlockCircuit.Block.Index + 1);
                documentWriter.WriteElementParameter(sectionName, elementKey, 14, element.BlockCircuit.Index + 1);
            }
            else
            {
                // Writing zeros for both numbers makes the loader leave BlockCircuit null.
                documentWriter.WriteElementParameter(sectionName, elementKey, 13,  0);
                documentWriter.WriteElementParameter(sectionName, elementKey, 14, 0);    
            }

            int connectorState;
            // The encoding is 1 for Off and 2 for On, matching the loader's switch; any other enum
            // value throws and stops the save.
            switch (element.NormalConnectorState)
            {
                case CzgCabinetOutputConnectorState.Off:
                    connectorState = 1;
                    break;
                case CzgCabinetOutputConnectorState.On:
                    connectorState = 2;
                    break;
                default:
                    throw new InvalidOperationException();
            }
            documentWriter.WriteElementParameter(sectionName, elementKey, 15, connectorState);
        }
    }
}
