/*
 * Polls a connected terminal for active test and emulation modes and exposes each as a bindable
 * flag for a warning bar. Each UpdateTimer call clears every flag when the terminal is
 * disconnected, or otherwise reads small memory blocks through the terminal. It then raises change
 * notifications for all flags and IsVisible. The bar shows only when IsAllowed, fixed at
 * construction, is true and at least one test flag other than OnUpaskTest is set.
 */
using System;
using Arm4.Model;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    class WarningBarViewModel : ViewModelBase
	{
		public bool IsAllowed { get; }

        public bool OnGooseTest { get; private set; }
        public bool OnSvTest { get; private set; }
        public bool OnRelayTest { get; private set; }
        public bool OnLedDiagnostics { get; private set; }
        public bool OnLogicOutEmul { get; private set; }
        public bool OnLogicEmul { get; private set; }
        public bool OnAutoTest { get; private set; }
        public bool OnUpaskTest { get; private set; }

        /// <summary>
        /// Computed rather than stored, so bindings see a change only when UpdateTimer raises its
        /// notification. OnUpaskTest is not part of this condition.
        /// </summary>
        public bool IsVisible => (OnGooseTest || OnSvTest || OnRelayTest ||
                                  OnLedDiagnostics || OnLogicOutEmul || OnLogicEmul ||
                                  OnAutoTest) && IsAllowed;

        public WarningBarViewModel(bool isAllowed)
		{
			IsAllowed = isAllowed;
		}

        public void UpdateTimer(T200 terminal, bool isConnected)
        {
            // A disconnected terminal is never read; every flag is cleared instead.
            if (!isConnected)
            {
                OnGooseTest = OnSvTest = OnRelayTest =
                    OnLedDiagnostics = OnLogicOutEmul = OnLogicEmul = OnAutoTest = OnUpaskTest = false;
            }
            else
            {
                try
                {
                    // Each flag needs a successful one-unit read. The first two bytes of the block
                    // are then read as an Int16: GOOSE test counts as active at 3, the other
                    // single flags at 1. A failed read short-circuits to false.
                    OnGooseTest = terminal.ReadMemoryWithSize(terminal.MemoryMap.GooseTest, 1) &&
                                  BitConverter.ToInt16(terminal.MemoryMap.GooseTest.Data, 0) == 3;
                    OnSvTest = terminal.ReadMemoryWithSize(terminal.MemoryMap.SvTest, 1) &&
                               BitConverter.ToInt16(terminal.MemoryMap.SvTest.Data, 0) == 1;
                    // Relay and LED flags are cleared before the optional block read, so a missing
                    // block or failed read leaves both false. One read value sets at most one of
                    // them.
                    OnLedDiagnostics = OnRelayTest = false;
                    if (terminal.MemoryMap.BlockTest != null && terminal.ReadMemoryWithSize(terminal.MemoryMap.BlockTest, 1))
                    {
                        var value = BitConverter.ToInt16(terminal.MemoryMap.BlockTest.Data, 0);
                        OnRelayTest = value == (int)eTestBlockMode.eTestRelOutsTurn;
                        OnLedDiagnostics = value == (int)eTestBlockMode.eTestLEDTurn;
                    }
                    OnLogicOutEmul = terminal.ReadMemoryWithSize(terminal.MemoryMap.LogicOutEmulFlag, 1) &&
                                     BitConverter.ToInt16(terminal.MemoryMap.LogicOutEmulFlag.Data, 0) == 1;
                    OnLogicEmul = terminal.ReadMemoryWithSize(terminal.MemoryMap.LogicEmulFlag, 1) &&
                                  BitConverter.ToInt16(terminal.MemoryMap.LogicEmulFlag.Data, 0) == 1;
                    OnAutoTest = terminal.ReadMemoryWithSize(terminal.MemoryMap.AutoTestMode, 1) &&
                                 BitConverter.ToInt16(terminal.MemoryMap.AutoTestMode.Data, 0) == 1;

                    var block = terminal.MemoryMap.TranceiverBlock;
                    OnUpaskTest = false;
                    // This block is read through Connection rather than ReadMemoryWithSize. Each
                    // state byte is indexed only when Data is long enough; otherwise that side
                    // counts as not in test.
                    if (block != null && terminal.Connection.ReadMemoryIntoBlock(block))
                    {
                        var recieverTest = false;
                        if (block.Data.Length > TransceiverStates.RecieverStateBufferIndex)
                        {
                            recieverTest = block.Data[TransceiverStates.RecieverStateBufferIndex] ==
                                           (int)eTransceiverState.tsRecieverTest;
                        }
                        var transmitterTest = false;
                        if (block.Data.Length > TransceiverStates.TransmitterStateBufferIndex)
                        {
                            transmitterTest = block.Data[TransceiverStates.TransmitterStateBufferIndex] ==
                                              (int)eTransceiverState.tsTransmitterTest;
                        }
                        OnUpaskTest = recieverTest || transmitterTest;
                    }
                }
                catch
                {
                    // Any exception while reading clears every flag, including those already set
                    // earlier in this call.
                    OnUpaskTest = OnAutoTest = OnLogicEmul = OnLogicOutEmul =
                        OnLedDiagnostics = OnRelayTest = OnSvTest = OnGooseTest = false;
                }
            }

            // Notifications follow both branches, including one for IsVisible, which has no setter
            // of its own.
            OnPropertyChanged(nameof(OnGooseTest));
            OnPropertyChanged(nameof(OnSvTest));
            OnPropertyChanged(nameof(OnRelayTest));
            OnPropertyChanged(nameof(OnLedDiagnostics));
            OnPropertyChanged(nameof(OnLogicOutEmul));
            OnPropertyChanged(nameof(OnLogicEmul));
            OnPropertyChanged(nameof(OnAutoTest));
            OnPropertyChanged(nameof(OnUpaskTest));
            OnPropertyChanged(nameof(IsVisible));
        }
    }
}
