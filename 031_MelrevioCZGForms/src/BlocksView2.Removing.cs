using System;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Условия, по которым RemoveBlocks (BlocksView2.RemoveBlocks) чистит связанные с удаляемыми блоками настройки.
    /// </summary>
    public partial class BlocksView2
    {
        /// <summary>
        /// Входящие GOOSE ссылаются только на блоки виртуальных входов VInput_GOOSE.
        /// </summary>
        private static bool FilterRemovedDigitalBlock(CzgDigitalBlock block)
        {
            return block.LzgName.Equals("VInput_GOOSE");
        }

        private static CzgBlock2 GetParameterBlock(ICzgParameter<CzgBlock2> parameter)
        {
            return parameter.Value;
        }

        private static bool IsAssignedBlock(CzgBlock2 block)
        {
            return block != null;
        }

        /// <summary>
        /// Измерения индикации, не привязанные к кнопке ЭЦК (ButtonIndex 1-based, 0 - нет кнопки), уходят с блоком индикации.
        /// </summary>
        private static bool IsRemovedIndicationMeasuring(IndicationMeasuring measuring)
        {
            return measuring.ButtonIndex <= 0;
        }

        /// <summary>
        /// Измерения, привязанные к кнопкам оперативных ключей.
        /// </summary>
        private static bool IsOperationalKeyMeasuring(IndicationMeasuring measuring)
        {
            return measuring.ButtonIndex > 0;
        }

        /// <summary>
        /// Группа уставок теряет ключ-источник вместе со списком электронных ключей.
        /// </summary>
        private static void ResetSwitchGroupSource(CZGSettingSuite settingSuite)
        {
            settingSuite.SourceSignalEck = null;
        }

        private void RemoveChain(CzgChain2 chain)
        {
            CZGConfig.ChainList.RemoveChainGroup(chain.ChainGroup);
        }

        /// <summary>
        /// Строки матрицы кнопок блока ключей IndBlockID (CzgMatrix2.AddImosEck даёт им тип OscKeySignal).
        /// </summary>
        private static bool IsOperationalKeyImos(CzgImos2 imos)
        {
            return imos.DiscreteSignal?.SignalType == CzgDiscreteSignalType.OscKeySignal;
        }

        /// <summary>
        /// Протокол SPA, добавляемый вместе с кнопками ЭЦК (CzgMatrix2.AddImosEck).
        /// </summary>
        private static bool IsRemovableSerialProtocol(CzgSerialProtocol protocol)
        {
            return protocol.LzgProgramProtocol.IsSPAbus;
        }

        /// <summary>
        /// Секция 61850_SV_IN, включаемая вместе с блоками SV (CzgSvService).
        /// </summary>
        private static bool IsRemovableEthernetProtocol(CzgEthernetProtocol protocol)
        {
            return protocol.LzgProgramProtocol.Name == "61850_SV_IN";
        }

        /// <summary>
        /// Выбор в ячейке-списке параметров блока ключей применяется сразу, не дожидаясь ухода из ячейки.
        /// </summary>
        private void dataGrdVwBlockGeneralParameters_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGrdVwBlockGeneralParameters.IsCurrentCellDirty && dataGrdVwBlockGeneralParameters.CurrentCell is DataGridViewComboBoxCell)
                dataGrdVwBlockGeneralParameters.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
    }
}
