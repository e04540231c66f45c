/*
 * Switches the sampled-values test mode by writing the first word of the SvTest memory block, 1
 * for on and 0 for off, then reading the whole block back. IsVers7111 is fixed at construction
 * from the configuration flag. On a failed read, UpdateData reports the block to ErrorManager and
 * leaves TestMode unchanged. Deactivate switches test mode off when the page is left.
 */
using System;
using Arm4.Model;

namespace Arm4.View
{
    class TestSvViewModel : TestPageViewModel, IChangeTestMode
    {
        public const int OnTestModeIndex = 1;

        private readonly MemoryBlock _mb;

        public TestSvViewModel()
        {
            _mb = MainViewModel.T200Static.MemoryMap.SvTest;
            IsVers7111 = MainViewModel.T200Static.Config.Is4511Or5003;
            DeactivateAction = Deactivate;
        }

        protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
        {
            UpdateData();
        }

        public void ChangeTestMode()
        {
            if (!CheckTestMode()) return;
            MainViewModel.WriteUserAction(TestMode ? Cfg.Properties.Resources.SvTestModeDisabled : Cfg.Properties.Resources.SvTestModeEnabled);
            var t200 = MainViewModel.T200Static;
            t200.Connection.Client.WriteWord(_mb.Address, TestMode ? (short) 0 : OnTestModeIndex);
            UpdateData();
        }

        protected void UpdateData()
        {
            var t200 = MainViewModel.T200Static;
            if (!t200.Connection.ReadMemoryIntoBlock(_mb))
            {
                ErrorManager.ErrorReadMemoryBlockUpdate(_mb);
                return;
            }

            var testMode = BitConverter.ToInt16(_mb.Data, 0);
            // Any value other than 1 counts as off.
            TestMode = testMode == OnTestModeIndex;
            OnPropertyChanged("TestMode");
            OnPropertyChanged("TestModeMsg");
            OnPropertyChanged("TestModeBtn");
            // The version and alert properties are re-announced so the alert text follows the new
            // TestMode.
            OnPropertyChanged("IsVers7111");
            OnPropertyChanged("IsVers7111AndTestMode");
            OnPropertyChanged("AlertMsg");
        }

        public void Deactivate()
        {
            if (TestMode) ChangeTestMode();
        }
    }
}
