/*
 * Code-behind for the alarm settings view; its one handler runs a measurer-correction exchange
 * through a calibration buffer in terminal memory. Under a wait indicator, it requires the
 * buffer's first word to read 0, writes 1 to it, waits, and then re-reads both status words. Only
 * when that check passes does it show the correction dialog. On OK it writes command 2 with
 * voltage and current and then 3; on cancel it writes 4.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Arm4.Model;
using Melrevio.CZGLib.CZG2.UPASK;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для UpaskAlarmSettingsView.xaml
    /// </summary>
    public partial class UpaskAlarmSettingsView : UserControl
    {
        public UpaskAlarmSettingsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both steps run inside ProgressView.Execute; an InfoException thrown inside ends the
        /// step, and the next step runs only when Execute returns true.
        /// </summary>
        private void MeasurerCorrection_OnClick(object sender, RoutedEventArgs e)
        {
            var connection = MainViewModel.T200Static.Connection;
            var mb = MainViewModel.T200Static.MemoryMap.CalibrationLineFilterBuffer;

            if (ProgressView.Execute(Cfg.Properties.Resources.Wait, () =>
            {
                // At least 4 bytes are needed for the two 16-bit status words at offsets 0 and 2.
                if (!connection.ReadMemoryIntoBlock(mb) || mb.Data.Length < 4)
                    throw new InfoException(Cfg.Properties.Resources.ErrorBufferRead);
                short state = BitConverter.ToInt16(mb.Data, 0);
                // A nonzero first word counts as the buffer being held by another user.
                if (state != 0) throw new InfoException(Cfg.Properties.Resources.BufferIsBusyByAnotherUser);
                //открываем буфер
                if (!connection.Client.WriteWord(mb.Address, 1)) throw new InfoException(Cfg.Properties.Resources.ErrorWritingToBuffer);
                //проверяем что открыли
                Thread.Sleep(100);
                // The re-read after the 100 ms pause must again show 0 in the first word.
                if (!connection.ReadMemoryIntoBlock(mb) || mb.Data.Length < 4)
                    throw new InfoException(Cfg.Properties.Resources.ErrorBufferRead);
                state = BitConverter.ToInt16(mb.Data, 0);
                if (state != 0) throw new InfoException(Cfg.Properties.Resources.BufferIsBusyByAnotherUser);
                short state2 = BitConverter.ToInt16(mb.Data, 2);
                // A value of 3 in the second word stops the process with the out-of-service-mode
                // message.
                if (state2 == 3) throw new InfoException(Cfg.Properties.Resources.SwitchTerminalToOutOfServiceMode);
            }))
            {
                //открываем вьюху
                var vm = new UpaskMeasurerCorrectionViewModel(MainViewModel.T200Static.Config, default(UPASKTypeBlock));

                // The dialog is owned by the main window when an application object exists;
                // otherwise it has no owner.
                var dialog = new UpaskMeasurerCorrectionDialog {Owner = Application.Current?.MainWindow, DataContext = vm};
                var result = DialogService.ShowDialog(dialog);
                // A null result, as well as false, is treated as cancel.
                bool dialogResult = result == true;

                if (ProgressView.Execute(Cfg.Properties.Resources.Wait, () =>
                {
                    if (dialogResult)
                    {
                        //кладем в буфер
                        var list=BitConverter.GetBytes((short)2).ToList();
                        // The buffer gets 10 bytes: the 16-bit value 2 at offset 0, voltage as a
                        // float at 2 and current as a float at 6.
                        list.AddRange(BitConverter.GetBytes((float)vm.Voltage));
                        list.AddRange(BitConverter.GetBytes((float)vm.Current));
                        if (!connection.WriteMemoryLaddr(mb.Address, list.ToArray()))
                            throw new InfoException(Cfg.Properties.Resources.ErrorWritingToBuffer);
                        Thread.Sleep(100);
                        // The 3 is written after a further 100 ms pause, once the values are in
                        // place.
                        if (!connection.Client.WriteWord(mb.Address, 3)) throw new InfoException(Cfg.Properties.Resources.ErrorWritingToBuffer);
                    }
                    else
                    {
                        // On cancel, 4 is written and the write result is not checked.
                        connection.Client.WriteWord(mb.Address, 4);
                    }
                }))
                {
                    // The success message appears only when values were written and the step did
                    // not fail.
                    if (dialogResult)
                        Message.Info(Cfg.Properties.Resources.DataWasEnteredSuccessfuly);
                }
            }
        }
    }
}
