namespace Arm4.View
{
	using System.Windows.Controls;

	using Telerik.Windows.Controls;

	/// <summary>
	/// Interaction logic for InfConfigurationView.xaml
	/// </summary>
	public partial class InfConfigurationView : UserControl
	{
		/// <summary>
		/// The layout is defined entirely in XAML.
		/// </summary>
		public InfConfigurationView()
		{
			this.InitializeComponent();
		}
	}
}
