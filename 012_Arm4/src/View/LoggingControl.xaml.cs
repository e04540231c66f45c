/*
 * Keeps the log list scrolled to its newest entry. On load it subscribes to the items source's
 * change notifications, which requires that source to implement INotifyCollectionChanged.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace Arm4.View
{
	public partial class LoggingControl
	{
		public LoggingControl()
		{
			InitializeComponent();
		}

		private void LoggingControl_OnLoaded(object sender, RoutedEventArgs e)
		{
			((INotifyCollectionChanged)MainItemsControl.ItemsSource).CollectionChanged += OnCollectionChanged;
		}

		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			MainScrollViewer.ScrollToBottom();
		}
	}
}
