/*
 * Hosts the UPASK receiver and transmitter test view models. Each is built only when the
 * configuration reports that side. Timer ticks and page deactivation are passed on to whichever
 * instances exist, using null-conditional calls.
 */
using Arm4.Model;
using Melrevio.CZGLib.CZG2;

namespace Arm4.View
{
    class TestUpaskTranceiverViewModel : PageViewModel
    {
        public bool ReceiverVisible { get; set; }

        public bool TransmitterVisible { get; set; }

        public TestTransmitterViewModel TestTransmitter { get; set; }

        public TestReceiverViewModel TestReceiver { get; set; }

        public TestUpaskTranceiverViewModel()
        {
            DeactivateAction = Deactivate;
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            ReceiverVisible = config.UpaskSettings.HasReceiver;
            if (ReceiverVisible)
            {
                // A fresh instance is built on each configuration update that reports a receiver.
                TestReceiver = new TestReceiverViewModel();
                TestReceiver.Update(config);
            }

            TransmitterVisible = config.UpaskSettings.HasTransmitter;
            if (TransmitterVisible)
            {
                TestTransmitter = new TestTransmitterViewModel();
                TestTransmitter.Update(config);
            }
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            base.OnUpdateTimer(connection, memoryMap);
            TestReceiver?.UpdateState();
            TestTransmitter?.UpdateState();
            // UpdateState runs on every tick, but both UpdateData calls run only when at least one
            // side's button is enabled.
            if ((TestReceiver?.TestModeBtnEnabled ?? false) || (TestTransmitter?.TestModeBtnEnabled ?? false))
            {
                TestReceiver?.UpdateData();
                TestTransmitter?.UpdateData();
            }
        }

        public void Deactivate()
        {
            TestReceiver?.Deactivate();
            TestTransmitter?.Deactivate();
        }

        public override bool CheckReadonly()
        {
            // Read-only only when Cfg11And8003 holds and the user lacks either the S_Rx or the
            // S_Tx permission.
            return MainViewModel.T200Static.Cfg11And8003 && (!MainViewModel.AllowUserPermission(Terminal200Permissions.S_Rx) || !MainViewModel.AllowUserPermission(Terminal200Permissions.S_Tx));
        }
    }
}
