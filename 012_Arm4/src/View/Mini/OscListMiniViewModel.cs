/*
 * Refreshes the oscillogram list on a background task that keeps the saved culture. A flag skips a
 * refresh while one is already running. Failures are logged and also shown in a message box on the
 * UI thread.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Arm4.Model;
using Melrevio.CZGLib;

namespace Arm4.View.Mini
{
    class OscListMiniViewModel : OscListMiniViewModelBase
    {
        private bool _isUpdateOscList = false;

        protected override void OnUpdate()
        {
            if(_isUpdateOscList) return;

            // Captured before the task starts; inside the task CurrentDispatcher would belong to
            // the worker thread, not the UI thread.
            var uiDispatcher = Dispatcher.CurrentDispatcher;
            Utility.StartNewTaskWithSaveCulture(() =>
            {
                    try
                    {
                        _isUpdateOscList = true;
                        UpdateOscList(MainViewModel.Instance.ITerminal as TerminalMini);
                    }
                    catch(Exception ex)
                    {
                        Logging.ErrorVisible(Cfg.Properties.Resources.ErrorOpenOscillNode, ex);
                        // The message box must run on the UI thread, so it is marshalled through
                        // the dispatcher captured earlier.
                        uiDispatcher.Invoke(new Action(() =>
                        {
                            Message.Error(ex.Message, (System.Windows.Window)null);
                        }));
                    }
                    finally
                    {
                        // Cleared in finally so a failed load does not block later updates.
                        _isUpdateOscList = false;
                    }
            });
        }
    }
}
