/*
 * Runs a subclass's report-building step on the calling thread or in the background, and reports
 * through ProgressChanged and Completed. When an AsyncOperation is passed, notifications are
 * posted to the context captured at the start; when it is null, they are raised directly.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Globalization;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CzgServices.Reports_v6
{
	public abstract class ReportGenerator
	{
		protected abstract void GenerateReportCore(CzgConfig2 czgConfig, AsyncOperation asyncOperation);

		public void GenerateReport(CzgConfig2 czgConfig)
		{
			GenerateReportCore(czgConfig, null);
			// An exception from the core step propagates to the caller here, and Completed is not
			// raised.
			NotifyCompleted(null, null);
		}
		public event ProgressChangedEventHandler ProgressChanged = delegate { };
		public event AsyncCompletedEventHandler Completed = delegate { };

		public void GenerateReportAsync(CzgConfig2 czgConfig, string language)
		{
			Action<CzgConfig2, AsyncOperation> op = (czgCnf, asyncOp) =>
			{
				Exception ex = null;
				try
				{
					// An unknown culture name throws, and that exception reaches Completed as its
					// error.
					Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(language);
					GenerateReportCore(czgConfig, asyncOp);
				}
				catch (Exception e) { ex = e; }
				NotifyCompleted(ex, asyncOp);
			};
			// The operation is created on the calling thread, so its posts return to that thread's
			// context.
			op.BeginInvoke(czgConfig, AsyncOperationManager.CreateOperation(null), null, null);
		}

		private void OnProgressChanged(ProgressChangedEventArgs e)
		{
			this.ProgressChanged(this, e);
		}

		protected void NotifyProgress(int progress, string message, AsyncOperation asyncOperation)
		{
			ProgressChangedEventArgs e = new ProgressChangedEventArgs(progress, message);
			if (asyncOperation != null)
			{
				asyncOperation.Post((obj) => OnProgressChanged((ProgressChangedEventArgs)obj), e);
			}
			else
			{
				OnProgressChanged(e);
			}
		}

		private void OnCompleted(AsyncCompletedEventArgs e)
		{
			this.Completed(this, e);
		}

		protected void NotifyCompleted(Exception exception, AsyncOperation asyncOperation)
		{
			AsyncCompletedEventArgs e = new AsyncCompletedEventArgs(exception, false, null);
			if (asyncOperation != null)
			{
				// This call ends the operation, so it must be the last post made with it.
				asyncOperation.PostOperationCompleted((obj) => OnCompleted((AsyncCompletedEventArgs)obj), e);
			}
			else
			{
				OnCompleted(e);
			}
		}
	}
}
