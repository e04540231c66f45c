/*
 * Code-behind that only builds its XAML and offers a typed shortcut to its DataContext.
 */
namespace Arm4.View
{
	using System.Windows.Controls;

	/// <summary>
	/// Логика взаимодействия для VectorGroupCorrectorSettingsView.xaml
	/// </summary>
	public partial class VectorGroupCorrectorSettingsView : UserControl
	{
		public VectorGroupCorrectorSettingsView()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Null when the DataContext is not a VectorGroupCorrectorViewModel.
		/// </summary>
		private VectorGroupCorrectorViewModel ViewModel
		{
			get { return this.DataContext as VectorGroupCorrectorViewModel; }
		}
	}
}
