/*
 * Refreshes the oscillogram list on a task from StartNewTaskWithSaveCulture and returns at once
 * while a running refresh has set _isUpdateOscList.
 */
using System;
using System.Windows.Threading;
using Arm4.Model;
using Cfg.Properties;
using static Arm4.Model.Utility;

namespace Arm4.View {
	internal class OscListViewModel : OscListViewModelBase
	{
		private bool _isUpdateOscList=false;
		protected override void OnUpdate()
		{
			if (_isUpdateOscList)
				return;
			// The dispatcher is captured on the calling thread so that the error message is shown
			// there and not on the task.
			Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
			StartNewTaskWithSaveCulture(() =>
			{
				try
				{					
						_isUpdateOscList = true;
						UpdateOscList(MainViewModel.T200Static, true);
				}
				catch (Exception e)
				{
					Logging.ErrorVisible(Resources.ErrorOpenOscillNode, e);
					dispatcher.Invoke(new Action(() => Message.Error(e.Message)));
				}
				finally
				{
					_isUpdateOscList = false;
				}
			});
		}
	}
}
