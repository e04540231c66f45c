/*
 * Holds the UPASK receiver and transmitter settings for one config and derives the block type and
 * transfer method from the config's transceiver block. The constructor subscribes to the block
 * list, so each transceiver block that is added is hooked to the receiver's and transmitter's
 * change handlers, and each one removed is unhooked. SettingsChanged lets other code react to
 * edits.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.UPASK
{
    [Serializable]
    public class UpaskSettings : CzgComponent2
    {
        public UpaskSettings(CzgConfig2 owner) : base(owner)
        {
            // The child settings are created and registered before the block-list handlers are
            // attached, because those handlers use Receiver and Transmitter.
            this.RegisterChildEntities(Receiver = new UpaskReceiver(owner), Transmitter = new UpaskTransmitter(owner));
            var blockList = owner.BlockList;
            blockList.BlockAdded += BlockAdded;
            blockList.BlockRemoved += BlockRemoved;
        }

        public TransferMethod TransferMethod
        {
            // With no transceiver block present, this defaults to None.
            get { return Owner?.BlockList?.TransceiverBlock?.TransferMethod ?? TransferMethod.None; }
        }

        /// <summary>
        /// Maps the transceiver block's Function one to one to a block type; a missing block or any
        /// other Function value gives None.
        /// </summary>
        public UPASKBlockType BlockType
        {
            get
            {
                if (Owner?.BlockList?.TransceiverBlock == null)
                    return UPASKBlockType.None;

                switch (Owner.BlockList.TransceiverBlock.Function)
                {
                    case UPASKFunction.Receiver: return UPASKBlockType.Receiver;
                    case UPASKFunction.Transmitter: return UPASKBlockType.Transmitter;
                    case UPASKFunction.Transceiver: return UPASKBlockType.Transceiver;
                    default: return UPASKBlockType.None;
                }
            }
        }

        /// <summary>
        /// These test a single flag bit of BlockType, so None gives false for both.
        /// </summary>
        public bool HasReceiver => ((BlockType & UPASKBlockType.Receiver) != 0);
        public bool HasTransmitter => ((BlockType & UPASKBlockType.Transmitter) != 0);

        public UpaskReceiver Receiver { get; private set; }
        public UpaskTransmitter Transmitter { get; private set; }

        public override string ComponentName
        {
            get
            {
                return _ComponentName;
            }
        }
       
        public const string _ComponentName = "Upask";

        [field: NonSerialized]
        public event EventHandler SettingsChanged;

        /// <summary>
        /// Handlers get a null sender and null arguments, so they must not read either.
        /// </summary>
        public void OnSettingChanged()
        {
            if (SettingsChanged != null)
                SettingsChanged(null, null);
        }

        /// <summary>
        /// Only transceiver blocks matter; any other block type is ignored.
        /// </summary>
        public void BlockAdded(object sender, CzgElementEventArgs<Blocks.CzgBlock2> e)
        {
            var trblock = e.Element as CzgTransceiverBlock;
            if (trblock == null) return;
            if (Receiver != null)
            {
                // InitData(true) runs before the handlers are attached, and the explicit
                // OnSignalsCountChanged call with null arguments then sizes the data to the new
                // block at once instead of waiting for its first count change.
                Receiver.InitData(true);
                trblock.SignalsCountChanged += Receiver.OnSignalsCountChanged;
                trblock.TransferMethodChanged += Receiver.OnTransferMethodChanged;
                trblock.FunctionChanged += Receiver.OnFunctionChanged;
                Receiver.OnSignalsCountChanged(trblock, null);
            }
            if (Transmitter != null)
            {
                Transmitter.InitData(true);
                trblock.SignalsCountChanged += Transmitter.OnSignalsCountChanged;
                trblock.TransferMethodChanged += Transmitter.OnTransferMethodChanged;
                trblock.FunctionChanged += Transmitter.OnFunctionChanged;
                Transmitter.OnSignalsCountChanged(trblock, null);
            }
        }

        /// <summary>
        /// Detaches the same three handlers per side so a removed block no longer drives the
        /// settings; the data already built is left as it is.
        /// </summary>
        public void BlockRemoved(object sender, CzgElementEventArgs<Blocks.CzgBlock2> e)
        {
            var trblock = e.Element as CzgTransceiverBlock;
            if (trblock == null) return;
            if (Receiver != null)
            {
                trblock.SignalsCountChanged -= Receiver.OnSignalsCountChanged;
                trblock.TransferMethodChanged -= Receiver.OnTransferMethodChanged;
                trblock.FunctionChanged -= Receiver.OnFunctionChanged;
            }
            if (Transmitter != null)
            {
                trblock.SignalsCountChanged -= Transmitter.OnSignalsCountChanged;
                trblock.TransferMethodChanged -= Transmitter.OnTransferMethodChanged;
                trblock.FunctionChanged -= Transmitter.OnFunctionChanged;
            }

        }
    }
}
