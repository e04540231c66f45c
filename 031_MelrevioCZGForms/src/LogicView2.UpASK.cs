/*
 * Refreshes the display buffers through one of two sync paths, picked by which blocks the
 * configured block list holds.
 */
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGForms {
    partial class LogicView2 {
        public void SyncUpaskBuffer(bool updateBounds = false) {
            if(CZGConfig.BlockList.TransceiverBlock != null || CZGConfig.BlockList.DigitalProcessBlock == null) {
                SyncTrancieverBuffer();
                SyncTrancieverDigitalBuffer();
                SyncRemoteControlElementsBuffer(false);
                SyncTwoRemoteControlElementsBuffer();
                SyncIndicationMeasureBuffer();
                SyncStateAkBuffer();
                SyncLogicStateBuffer();
            } else {
                // Reached only with a digital process block and no transceiver block; updateBounds
                // is used only on this path.
                SyncDigitalTrancieverBuffer(updateBounds);
            }
        }
    }
}
