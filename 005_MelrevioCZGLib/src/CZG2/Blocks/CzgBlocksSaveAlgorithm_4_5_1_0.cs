namespace Melrevio.CZGLib.CZG2.Blocks
{
    using CZGFileIO;
    using ETAL;

    /// <summary>Алгоритм сохранения блоков в схемную конфигурацию версии 4.5.1.0</summary>
    internal class CzgBlocksSaveAlgorithm_4_5_1_0 : CzgBlocksSaveAlgorithm_4_5_0_9
    {
        protected override void SaveReceptBlockCircuit(IETALElementWriter elementWriter, CzgReceptBlockCircuit2 receptCircuit)
        {
            base.SaveReceptBlockCircuit(elementWriter, receptCircuit);
            
            // The template is written as a 1-based position, 0 when there is none, so Index 0 is
            // stored as 1.
            if (receptCircuit.Owner.ProgrammedInputSupport)
                elementWriter.WriteParameter(26, receptCircuit.SettingsTemplate == null ? 0 : receptCircuit.SettingsTemplate.Index + 1);
        }

        protected override void SaveInputOutputBlockCircuit(IETALElementWriter elementWriter, CzgDigitalBlockCircuit circuit)
        {
            base.SaveInputOutputBlockCircuit(elementWriter, circuit);
            
            // Input/output circuits store the same 1-based template position at parameter 30
            // instead of 26.
            if (circuit.Owner.ProgrammedInputSupport)
                elementWriter.WriteParameter(30, circuit.SettingsTemplate == null ? 0 : circuit.SettingsTemplate.Index + 1);
        }
    }
}
