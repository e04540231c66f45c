/*
 * Holds one fixed table that gives each kind of block a numbered position in the block errors
 * buffer. Block types that can appear twice carry an "A1" or "A2" label to tell the two apart.
 */
namespace Melrevio.CZGLib.CZG2.Blocks
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using BlockEventsOrderInfo = CzgBlocksList2.BlockEventsOrderInfo;
    using LZG2.Blocks;

    /// <summary>
    /// Has no members except the static ordering table.
    /// </summary>
    public class BlocksErrorsBufferHelper
    {
        /// <summary>
        /// Таблица упорядочивания буффера ошибок блоков
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules",
            "SA1401:FieldsMustBePrivate",
            Justification = "Reviewed. Suppression is OK here.")]
        public static List<BlockEventsOrderInfo> BlocksOrderByErrorsBufferRules = new List<BlockEventsOrderInfo>
        {                    
                new BlockEventsOrderInfo( 1, LzgBlockType2.Module_Control, string.Empty ),
                new BlockEventsOrderInfo( 2, LzgBlockType2.Module_BinaryInput, "A1" ),
                new BlockEventsOrderInfo( 3, LzgBlockType2.Module_LinearFilter , string.Empty),
                new BlockEventsOrderInfo( 4, LzgBlockType2.Module_PowerAmplifier , string.Empty),
                new BlockEventsOrderInfo( 5, LzgBlockType2.Module_BinaryInput, "A2" ),
                new BlockEventsOrderInfo( 6, LzgBlockType2.Module_AnalogInput, "A1"),
                new BlockEventsOrderInfo( 7, LzgBlockType2.Module_SmvInput, string.Format("A{0}", "1")),
                new BlockEventsOrderInfo( 8, LzgBlockType2.Module_Transceiver , "A1"),
                new BlockEventsOrderInfo( 9, LzgBlockType2.Module_SwitchgearControl , "A1"),
                new BlockEventsOrderInfo( 10, LzgBlockType2.Module_AnalogInput, "A2" ),
                new BlockEventsOrderInfo( 11, LzgBlockType2.Module_SmvInput, string.Format("A{0}", "2")),
                new BlockEventsOrderInfo( 12, LzgBlockType2.Module_Transceiver, "A2"),
                new BlockEventsOrderInfo( 13, LzgBlockType2.Module_SwitchgearControl , "A2"),
                new BlockEventsOrderInfo( 14, LzgBlockType2.Module_DigitalInterfaceUnit, string.Empty ),
                new BlockEventsOrderInfo( 15, LzgBlockType2.Module_DigitalProcessUnit, string.Empty ),
                new BlockEventsOrderInfo( 16, LzgBlockType2.Module_BinaryOutput, "A1" ),
                new BlockEventsOrderInfo( 17, LzgBlockType2.Module_BinaryInOut, "A1"),
                new BlockEventsOrderInfo( 18, LzgBlockType2.Module_BinaryOutput, "A2" ),
                new BlockEventsOrderInfo( 19, LzgBlockType2.Module_BinaryInOut, "A2")
        };
    }
}
