/*
 * Code-behind for the user-data page; the Add and Delete button clicks forward to the
 * UserDataViewModel set as DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace Arm4.View
{
	public partial class UserDataView : UserControl
	{
		private UserDataViewModel ViewModel => (UserDataViewModel)DataContext;

		public UserDataView()
		{
			InitializeComponent();
		}

		private void AddClick(object sender, RoutedEventArgs e)
		{
			ViewModel.Add();
		}

		private void DeleteClick(object sender, RoutedEventArgs e)
		{
			ViewModel.Delete();
		}
	}
}
