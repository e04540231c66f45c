/*
 * Defines block connectors whose state is read from a memory block, one class per kind of buffer.
 * Each NotifyStateUpdated takes MemoryBlock.Data, drops a fixed number of leading bytes chosen by
 * the class, and hands the rest to the base StateUpdated. The offset is therefore the only thing
 * that selects where in the block this connector's data begins. MemoryBlock must be set before
 * NotifyStateUpdated is called, since Data is read from it without a null check. The constructors
 * only pass the scheme and element to the base.
 */
using System.Linq;
using Arm4.Model;

namespace Arm4.View
{
    class FirstLineInterfaceStateViewModel : BlockConnectorViewModel, IActiveElement
    {
        public FirstLineInterfaceStateViewModel(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            // Hands MemoryBlock.Data to StateUpdated directly, without the Skip and ToArray used
            // by the sibling classes.
            var bytes = MemoryBlock.Data;
            StateUpdated(bytes);
        }
    }

    class SecondLineInterfaceStateViewModel : BlockConnectorViewModel, IActiveElement
    {
        public SecondLineInterfaceStateViewModel(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            // Skip(0) keeps every byte from the start. The same holds for each class below that
            // uses offset 0.
            var bytes = MemoryBlock.Data.Skip(0).ToArray();
            StateUpdated(bytes);
        }
    }

    class FirstTransmitterLineInterfaceSignalViewModel : BlockConnectorViewModel, IActiveElement
    {
        public FirstTransmitterLineInterfaceSignalViewModel(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            var bytes = MemoryBlock.Data.Skip(0).ToArray();
            StateUpdated(bytes);
        }

    }

    class SecondTransmitterLineInterfaceSignalViewModel : BlockConnectorViewModel, IActiveElement
    {
        public SecondTransmitterLineInterfaceSignalViewModel(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            var bytes = MemoryBlock.Data.Skip(0).ToArray();
            StateUpdated(bytes);
        }

    }

    class FirstReceiverLineInterfaceSignalViewModel : BlockConnectorViewModel, IActiveElement
    {
        public FirstReceiverLineInterfaceSignalViewModel(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            var bytes = MemoryBlock.Data.Skip(0).ToArray();
            StateUpdated(bytes);
        }

    }

    class SecondReceiverLineInterfaceSignalViewModel : BlockConnectorViewModel, IActiveElement
    {
        public SecondReceiverLineInterfaceSignalViewModel(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            var bytes = MemoryBlock.Data.Skip(0).ToArray();
            StateUpdated(bytes);
        }
    }

    class DPU_StateLogicViewModel : BlockConnectorViewModel, IActiveElement
    {
        public DPU_StateLogicViewModel(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            // Drops the first 24 bytes, so a 30-byte buffer leaves 6. With 24 bytes or fewer, Skip
            // yields an empty array rather than throwing.
            var bytes = MemoryBlock.Data.Skip(24).ToArray();
            StateUpdated(bytes);
        }
    }

    class DPU_TransmitterSignalLogicBuffer : BlockConnectorViewModel, IActiveElement
    {
        public DPU_TransmitterSignalLogicBuffer(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            // Starts at byte 25, one byte past DPU_StateLogicViewModel.
            var bytes = MemoryBlock.Data.Skip(25).ToArray();
            StateUpdated(bytes);
        }
    }

    class DPU_ReceiverSignalLogicBuffer : BlockConnectorViewModel, IActiveElement
    {
        public DPU_ReceiverSignalLogicBuffer(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            // The start byte depends on two base members: with IsHFTK true and BitMask 128,
            // reading begins at byte 27. With BitMask 64 or less, or IsHFTK false, it begins at
            // byte 26.
            var bytes = IsHFTK && BitMask > 64 ? MemoryBlock.Data.Skip(27).ToArray()
                                               : MemoryBlock.Data.Skip(26).ToArray();
            StateUpdated(bytes);
        }
    }

    class DPU_TransmitterDigSignalLogicBuffer : BlockConnectorViewModel, IActiveElement
    {
        public DPU_TransmitterDigSignalLogicBuffer(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            var bytes = MemoryBlock.Data.Skip(0).ToArray();
            StateUpdated(bytes);
        }

    }

    class DPU_ReceiverDigSignalLogicBuffer : BlockConnectorViewModel, IActiveElement
    {
        public DPU_ReceiverDigSignalLogicBuffer(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            // Starts at byte 10, so the first ten bytes of the block are not passed on.
            var bytes = MemoryBlock.Data.Skip(10).ToArray();
            StateUpdated(bytes);
        }
    }

    class DPU_StateAkViewModel : BlockConnectorViewModel, IActiveElement
    {
        public DPU_StateAkViewModel(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            // Starts at byte 52, so the buffer must be longer than 52 bytes for any data to reach
            // StateUpdated.
            var bytes = MemoryBlock.Data.Skip(52).ToArray();
            StateUpdated(bytes);
        }
    }

    class DPU_RemoteControlViewModel : BlockConnectorViewModel, IActiveElement
    {
        public DPU_RemoteControlViewModel(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            var bytes = MemoryBlock.Data.Skip(0).ToArray();
            StateUpdated(bytes);
        }
    }

    class DPU_StateFlagViewModel : BlockConnectorViewModel, IActiveElement
    {
        public DPU_StateFlagViewModel(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            var bytes = MemoryBlock.Data.Skip(0).ToArray();
            StateUpdated(bytes);
        }
    }

    class DPU_StateFlagTwoViewModel : BlockConnectorViewModel, IActiveElement
    {
        public DPU_StateFlagTwoViewModel(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            // Starts at byte 2, two bytes past DPU_StateFlagViewModel, which reads from byte 0.
            var bytes = MemoryBlock.Data.Skip(2).ToArray();
            StateUpdated(bytes);
        }
    }

    class DPU_MeasureIndicationViewModel : BlockConnectorViewModel, IActiveElement
    {
        public DPU_MeasureIndicationViewModel(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            // Starts at byte 40; a shorter buffer gives an empty array.
            var bytes = MemoryBlock.Data.Skip(40).ToArray();
            StateUpdated(bytes);
        }
    }

    class BlockStateDiagBuffer : BlockConnectorViewModel, IActiveElement
    {
        public BlockStateDiagBuffer(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            var bytes = MemoryBlock.Data.Skip(0).ToArray();
            StateUpdated(bytes);
        }
    }

    class BlockExtStateBuffer : BlockConnectorViewModel, IActiveElement
    {
        public BlockExtStateBuffer(LogicScheme scheme, LogicSchemeElement element)
            : base(scheme, element)
        {
        }

        public void NotifyStateUpdated()
        {
            var bytes = MemoryBlock.Data.Skip(0).ToArray();
            StateUpdated(bytes);
        }
    }
}
