using System.Linq;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigCorrectorAlgorithm_4_5_1_1 : CzgConfigCorrectorAlgorithm_4_5_1_0
    {
        /// <summary>
        /// Deliberately empty: the base correction must not be applied by this format version.
        /// </summary>
        public override void SetIndicationMatrixValuesForC16(CzgConfig2 czgConfig)
        {
            // Акивно только для модификаций С64 МП11v6 и старше, а также С256.
            return;
        }

        protected override void CorrectSupplyAndControlBlockCircuits(CzgConfig2 czgConfig)
        {
            // Configurations without a block list or supply and control block need no correction.
            if (czgConfig?.BlockList?.SupplyAndControlBlock == null)
                return;

            var scBlock = czgConfig.BlockList.SupplyAndControlBlock;

            // Исправим отображаемые названия цепей блока Ц1-Ц5, чтобы вернуть в то положение, как было с самого начала,
            // когда блок не был редактируемым.
            if (scBlock.Circuits.Any(x => x.Name.Equals(string.Empty)))
            {
                // The default name order depends on whether the block has digital input circuits.
                var names = scBlock.ContainDigitalInputCircuits
                    ? new[]
                    {
                        Resources.BlocksView2_AddBlock_Call,
                        Resources.BlocksView2_AddBlock_Reset,
                        Resources.BlocksView2_AddBlock_Work,
                        Resources.BlocksView2_AddBlock_Output
                    }
                    : new[]
                    {
                        Resources.BlocksView2_AddBlock_Ready,
                        Resources.BlocksView2_AddBlock_Work,
                        Resources.BlocksView2_AddBlock_Output,
                        Resources.BlocksView2_AddBlock_Call,
                        Resources.BlocksView2_AddBlock_Reset,
                    };

                // Only unnamed circuits are filled, each with the default name for its position;
                // circuits past the default names stay empty. For example, with four defaults and six
                // unnamed circuits, the last two get an empty name.
                var idx = 0;
                foreach (var circuit in scBlock.Circuits)
                {
                    if (string.IsNullOrEmpty(circuit.Name))
                        circuit.Name = idx < names.Length ? names[idx] : string.Empty;
                    idx++;
                }
            }
        }
    }
}
