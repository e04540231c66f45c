using System;
using System.Windows.Threading;

namespace Arm4.View
{
    public static class ExecuteFromThread
    {
        public static void InitializeWithDispatcher()
        {
            // current dispatcher will be UI dispatcher
            // becase this method called from UI thread
            var dispatcher = Dispatcher.CurrentDispatcher;
            // Runs inline when already on the captured dispatcher's thread. Otherwise it queues
            // the action asynchronously and the caller does not wait.
            executor = (action) =>
            {
                if (dispatcher.CheckAccess())
                    action.Invoke();
                else
                    dispatcher.BeginInvoke(action);
            };
        }

        /// <summary>
        /// By default executing action within a calling thread
        /// If you planning to run within UI then call first ExecuteFromThread.InitializeWithDispatcher
        /// </summary>
        /// <param name="action"></param>
        public static void OnUIThread(this Action action)
        {
            executor(action);
        }

        /// <summary>
        /// Until InitializeWithDispatcher runs, actions run synchronously on the caller's thread.
        /// </summary>
        private static Action<Action> executor = action => action.Invoke();
    }
}
