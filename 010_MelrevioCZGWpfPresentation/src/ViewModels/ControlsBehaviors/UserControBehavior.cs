/*
 * Mirrors a UserControl's rendered height into the ActualHeight dependency property. That property
 * binds two-way by default, so a plain binding pushes the height out to its target. The height is
 * read once the control is loaded and again after each change in height.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Melrevio.CZGWpfPresentation.ViewModels.ControlsBehaviors
{
	public class UserControBehavior : Behavior<UserControl>
	{
		public static readonly DependencyProperty ActualHeightProperty = DependencyProperty.Register("ActualHeight", typeof (double), typeof (UserControBehavior), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnActualHeightChanged));

		public double ActualHeight
		{
			get { return (double)GetValue(ActualHeightProperty); }
			set { SetValue(ActualHeightProperty, value); }
		}

		private static void OnActualHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		protected override void OnAttached()
		{
			base.OnAttached();
			AssociatedObject.SizeChanged += OnSizeChanged;
			// A control that is already loaded is read at once. Otherwise the first reading waits
			// for Loaded, when layout has produced a height.
			if (AssociatedObject.IsLoaded) UpdateHeight();
			else AssociatedObject.Loaded += OnLoaded;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.SizeChanged -= OnSizeChanged;
			AssociatedObject.Loaded -= OnLoaded;
			base.OnDetaching();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			UpdateHeight();
		}

		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Width-only resizes are ignored.
			if (e.HeightChanged) UpdateHeight();
		}

		private void UpdateHeight()
		{
			ActualHeight = AssociatedObject.ActualHeight;
		}
	}
}
