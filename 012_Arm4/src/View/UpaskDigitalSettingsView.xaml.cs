/*
 * Code-behind for the digital settings view; its one handler runs a measurer correction exchange
 * with the terminal through a shared calibration buffer. The first 16-bit word of the buffer acts
 * as a semaphore: the host checks that it is zero, writes HostIsReady, waits, checks it again and
 * reads the module word. The dialog opens only if that first ProgressView.Execute call returns
 * true. After the dialog the host either writes the correction command with voltage and current
 * and then WorkComplete, or writes Canceled. Each failed step throws InfoException with a message
 * resource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using Arm4.Model;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Telerik.Windows.Controls;
using Cfg.Properties;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для UpaskDigitalSettingsView.xaml
    /// </summary>
    public partial class UpaskDigitalSettingsView : UserControl
    {
        public UpaskDigitalSettingsView()
        {
            InitializeComponent();
        }

        private void MeasurerCorrection_OnClick(object sender, RoutedEventArgs e)
        {
            TermConnection con = MainViewModel.T200Static.Connection;
            MemoryBlock block = MainViewModel.T200Static.MemoryMap.CalibrationLineFilterBuffer;

            if (ProgressView.Execute(Cfg.Properties.Resources.Wait,
                () =>
                {
                    // At least 4 bytes are needed because two 16-bit words are read: the semaphore
                    // at offset 0 and the module at offset 2.
                    if (!con.ReadMemoryIntoBlock(block) || block.Data.Length < 4)
                        throw new InfoException(Cfg.Properties.Resources.ErrorBufferRead);

                    short sem = BitConverter.ToInt16(block.Data, 0);

                    // A nonzero semaphore means the buffer is in use, so the exchange stops before
                    // anything is written.
                    if (sem != 0)
                        throw new InfoException(Cfg.Properties.Resources.BufferIsBusyByAnotherUser);

                    if (!con.Client.WriteWord(block.Address, (ushort)Semaphore.HostIsReady)) 
                        throw new InfoException(Cfg.Properties.Resources.ErrorWritingToBuffer);

                    Thread.Sleep(100); //замена взаимодействия по прерыванию

                    // The terminal is expected to have reset the semaphore to zero within the
                    // wait; a nonzero value is reported as busy.
                    if (!con.ReadMemoryIntoBlock(block) || block.Data.Length < 4)
                        throw new InfoException(Cfg.Properties.Resources.ErrorBufferRead);

                    sem = BitConverter.ToInt16(block.Data, 0);

                    if (sem != 0)
                        throw new InfoException(Cfg.Properties.Resources.BufferIsBusyByAnotherUser);

                    var module = BitConverter.ToInt16(block.Data, 2);

                    // A module word equal to Transit stops the exchange and asks for the terminal
                    // to be put out of service first.
                    if (module == (short)Modules.Transit)
                        throw new InfoException(Cfg.Properties.Resources.SwitchTerminalToOutOfServiceMode);
                }))
            {
                var viewModel = new UpaskMeasurerCorrectionViewModel(MainViewModel.T200Static.Config, UPASKTypeBlock.Transmitter);

                var dialog = new UpaskMeasurerCorrectionDialog
                {
                    Owner = Application.Current?.MainWindow,
                    DataContext = viewModel
                };

                // A null dialog result counts as cancel.
                var dialogResult = DialogService.ShowDialog(dialog) ?? false;
                
                if (ProgressView.Execute(Cfg.Properties.Resources.Wait,
                    () =>
                    {
                        if (dialogResult)
                        {
                            // The payload is a 2-byte command, then voltage and current as 4-byte
                            // floats, 10 bytes in host byte order, written from the buffer's
                            // start.
                            var dataList = new List<byte>(BitConverter.GetBytes(((short)MembBufferCalibClientCmd.Correct)));
                            dataList.AddRange(BitConverter.GetBytes((float) viewModel.Voltage));
                            dataList.AddRange(BitConverter.GetBytes((float) viewModel.Current));
                            if(!con.WriteMemoryLaddr(block.Address, dataList.ToArray())) 
                                throw new InfoException(Cfg.Properties.Resources.ErrorWritingToBuffer);

                            Thread.Sleep(100); //замена взаимодействия по прерыванию

                            // WorkComplete overwrites the first word, where the command was
                            // written, once the payload is in place.
                            if (!con.Client.WriteWord(block.Address, (ushort)Semaphore.WorkComplete))
                                throw new InfoException(Cfg.Properties.Resources.ErrorWritingToBuffer);
                        }
                        else
                        {
                            // On cancel only the Canceled code is written and its result is not
                            // checked, so this branch never throws.
                            con.Client.WriteWord(block.Address, (ushort)Semaphore.Canceled);
                        }
                    }))
                {
                    if (dialogResult)
                        Message.Error(Cfg.Properties.Resources.DataWasEnteredSuccessfuly);
                }
            }
        }
    }
}
