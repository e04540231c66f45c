using System.Windows.Controls;

namespace Arm4.View
{
	/// <summary>
	/// Логика взаимодействия для LogicViewDX.xaml
	/// </summary>
	public partial class LogicViewDx : UserControl
	{
		/// <summary>
		/// Only loads the XAML.
		/// </summary>
		public LogicViewDx()
		{
			InitializeComponent();
		}
	}
}
