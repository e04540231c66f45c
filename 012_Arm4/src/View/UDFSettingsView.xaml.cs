/*
 * Code-behind for a user control that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Arm4.View
{
	public partial class UDFSettingsView : UserControl
	{
		public UDFSettingsView()
		{
			InitializeComponent();
		}
	}
}
