/*
 * Forwards vertical drags of a GridSplitter to a MatrixInGooseViewModel, which applies the change
 * together with its MinFirstRowHeight. When the bound ViewModel is of any other type, the drag is
 * ignored here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Melrevio.CZGWpfPresentation.ViewModels.MatrixInGoose;

namespace Melrevio.CZGWpfPresentation.ViewModels.ControlsBehaviors
{
	public class GridSplitterBehavior : Behavior<GridSplitter>
	{
		public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
			"ViewModel", typeof (object), typeof (
				GridSplitterBehavior), new PropertyMetadata(default(PropertyMetadata)));

		public object ViewModel {
			get { return GetValue (ViewModelProperty); }
			set { SetValue (ViewModelProperty, value); }
		}

		protected override void OnAttached()
		{
			base.OnAttached();
			AssociatedObject.DragDelta += OnDragDelta;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.DragDelta -= OnDragDelta;
			base.OnDetaching();
		}

		private void OnDragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
		{
			var matrixInGooseViewModel = ViewModel as MatrixInGooseViewModel;
			if (matrixInGooseViewModel != null)
			{
				matrixInGooseViewModel.OnGridSplitterDragDelta(e.VerticalChange, matrixInGooseViewModel.MinFirstRowHeight);
				// Marking the event handled stops it reaching ordinary DragDelta handlers further
				// along the route. It is set only when the view model took the change.
				e.Handled = true;
			}
		}
	}
}
