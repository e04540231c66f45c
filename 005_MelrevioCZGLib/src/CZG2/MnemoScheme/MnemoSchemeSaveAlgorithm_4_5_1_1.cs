using System.Linq;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.MnemoScheme
{
    /// <summary>
    /// Алгоритм сохранения ЦЗГ мнемосхемы для версии 4.5.1.1
    /// </summary>
    internal class MnemoSchemeSaveAlgorithm_4_5_1_1 : MnemoSchemeSaveAlgorithm
    {
        private const string sectionName = "MnemoSwitchBuf";

        private const string MnemoControlMode = "MnemoControlMode";

        private const string DynamicElements = "DynamicElements";

        protected override void SaveComponentData(IETALSectionWriter componentWriter, MnemoSchemeElementList czgComponent)
        {
            var czgSaver = componentWriter.DocumentWriter;

            // Only editable dynamic elements count. If there are none, the MnemoControlMode and
            // DynamicElements parts are not written at all.
            var editableDynamicElements = czgComponent.OfType<UserDynamicElement>().Where(x => x.IsEditEnabled).ToList();

            var czgConfig2 = czgComponent.GetOwner<CzgConfig2>();

            if (czgConfig2 != null && editableDynamicElements.Count != 0)
            {
                czgSaver.NewComponentPart(sectionName, MnemoControlMode);

                // With a null ImosList the MnemoControlMode part is still opened but gets no
                // value.
                if (czgConfig2.Matrix.ImosList != null)
                {
                    var selectedIndex = 0;

                    // The scheme-wide control entry is the one whose mnemonic signal is not
                    // attached to any element.
                    var imos = czgConfig2.Matrix.ImosList.FirstOrDefault(x => x.DiscreteSignal is CzgMnemonicSignal s && s.Element == null);

                    // The imos != null check stops a missing entry from matching inputs whose Imos
                    // is also null.
                    var selectedInput = czgConfig2.SlowLogicInputs.FirstOrDefault(x => x.Imos == imos && imos != null);
                    if (selectedInput != null)
                        selectedIndex = czgConfig2.SlowLogicInputs.Where(x => x.SignalType == LogicOutputs.LogicSignalType.@bool).ToList().IndexOf(selectedInput) + 1;

                    czgSaver.WriteElementParameter(sectionName, MnemoControlMode, 0, selectedIndex);
                }
                
                czgSaver.NewComponentPart(sectionName, DynamicElements);
            }

            base.SaveComponentData(componentWriter, czgComponent);
        }

        protected override void WriteUserDynamicElementParameters(IETALSectionWriter componentWriter, UserDynamicElement userDynamicElement, string elementKey)
        {
            base.WriteUserDynamicElementParameters(componentWriter, userDynamicElement, elementKey);

            // Non-editable elements get only the base parameters.
            if (!userDynamicElement.IsEditEnabled)
                return;

            var czgConfig2 = userDynamicElement.GetOwner<CzgConfig2>();
            if (czgConfig2 != null && czgConfig2.Matrix.ImosList != null)
            {
                var czgSaver = componentWriter.DocumentWriter;

                var selectedIndex = 0;

                // Matches the entry whose mnemonic signal refers to this exact element instance.
                var imos = czgConfig2.Matrix.ImosList.FirstOrDefault(x => x.DiscreteSignal is CzgMnemonicSignal s && s.Element == userDynamicElement);

                var selectedInput = czgConfig2.SlowLogicInputs.FirstOrDefault(x => x.Imos == imos && imos != null);
                if (selectedInput != null)
                    selectedIndex = czgConfig2.SlowLogicInputs.Where(x => x.SignalType == LogicOutputs.LogicSignalType.@bool).ToList().IndexOf(selectedInput) + 1;

                // Stored under the element's own key, so each editable element gets its own
                // binding value.
                czgSaver.WriteElementParameter(sectionName, elementKey, 0, selectedIndex);
            }
        }
    }
}
