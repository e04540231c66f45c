/*
 * Adds Belonging, read from parameter 18 after the inherited load, to relay circuits of digital
 * output and input/output blocks and to virtual block circuits.
 */
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgBlocksLoadAlgorithm_4_4_0_0 : CzgBlocksLoadAlgorithm_4_3_0_1
    {
        protected override void LoadDigitalOutputsBlockCircuit(IETALElementReader elementReader, CzgRelayBlockCircuit circuit)
        {
            base.LoadDigitalOutputsBlockCircuit(elementReader, circuit);
            // The stored integer is cast straight to the Belonging enum with no range check.
            circuit.Belonging = (Belonging)elementReader.ParameterAsInt(18);
        }

        protected override void LoadVirtualBlockCircut(IETALSectionReader componentReader, CzgVirtualBlockCircuit circuit)
        {
            base.LoadVirtualBlockCircut(componentReader, circuit);
            // This overload receives the section rather than an element, so it finds the circuit's
            // element itself by one-based key: circuit index 2 reads element 3.
            IETALElementReader circuitReader = componentReader.Element(circuit.Index + 1);
            circuit.Belonging = (Belonging)circuitReader.ParameterAsInt(18);
        }

        protected override void LoadInOutBlockRelayCircuit(IETALElementReader elementReader, CzgRelayBlockCircuit relayCircuit)
        {
            base.LoadInOutBlockRelayCircuit(elementReader, relayCircuit);
            relayCircuit.Belonging = (Belonging)elementReader.ParameterAsInt(18);
        }
    }
}
