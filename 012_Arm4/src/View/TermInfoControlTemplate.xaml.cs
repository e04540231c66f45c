using System.Windows.Controls;

namespace Arm4.View
{
	/// <summary>
	/// Interaction logic for TermInfoControlTemplate.xaml
	/// </summary>
	public partial class TermInfoControlTemplate : UserControl
	{
		/// <summary>
		/// Has no behaviour beyond loading its empty XAML.
		/// </summary>
		public TermInfoControlTemplate()
		{
			InitializeComponent();
		}
	}
}
