/*
 * Reports the actual height of one Grid row, raised to a minimum, through ObservedHeight and into
 * the grid's data context. The value is recomputed on attach, on every grid resize and on every
 * RowIndex change. It is written to RowActualHeight and MinFirstRowHeight on the data context, and
 * GridSplitterBehavior reads MinFirstRowHeight.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Melrevio.CZGWpfPresentation.ViewModels.ControlsBehaviors
{
	public class RowHeightObserverBehavior : Behavior<Grid>
	{
		/// <summary>
		/// The default of -1 keeps UpdateHeight from doing anything until a valid row index is
		/// bound.
		/// </summary>
		public static readonly DependencyProperty RowIndexProperty = DependencyProperty.Register(
			"RowIndex", typeof (int), typeof (RowHeightObserverBehavior), new PropertyMetadata(-1, OnRowIndexChanged));

		public static readonly DependencyProperty MinHeightProperty = DependencyProperty.Register(
			"MinHeight", typeof (int), typeof (RowHeightObserverBehavior), new PropertyMetadata(0));

		public static readonly DependencyProperty ObservedHeightProperty = DependencyProperty.Register(
			"ObservedHeight", typeof (double), typeof (RowHeightObserverBehavior), new PropertyMetadata(0.0));

		private static void OnRowIndexChanged(DependencyObject
			d, DependencyPropertyChangedEventArgs e)
		{
			((RowHeightObserverBehavior) d).UpdateHeight();
		}

		public int RowIndex {
			get { return (int) GetValue(RowIndexProperty); }
			set { SetValue(RowIndexProperty, value); }
		}

		public int MinHeight {
			get { return (int) GetValue(MinHeightProperty); }
			set { SetValue(MinHeightProperty, value); }
		}

		public double ObservedHeight {
			get { return (double) GetValue(ObservedHeightProperty); }
			set { SetValue(ObservedHeightProperty, value); }
		}

		protected override void OnAttached()
		{
			AssociatedObject.SizeChanged += OnGridSizeChanged;
			UpdateHeight();
		}

		protected override void OnDetaching()
		{
			AssociatedObject.SizeChanged -= OnGridSizeChanged;
		}

		private void OnGridSizeChanged(object sender, SizeChangedEventArgs e)
		{
			UpdateHeight();
		}

		private void UpdateHeight()
		{
			// RowIndex can change before the behavior is attached, while there is no grid yet.
			if (AssociatedObject == null) return;
			if (RowIndex >= 0 && RowIndex < AssociatedObject.RowDefinitions.Count)
			{
				var height = AssociatedObject.RowDefinitions[RowIndex].ActualHeight;
				// Example: a row 40 high with MinHeight 60 is reported as 60, and the grid row
				// itself is not resized.
				if (height < MinHeight) height = MinHeight;
				ObservedHeight = height;
				dynamic vm = AssociatedObject.DataContext;
				// The data context is reached dynamically, so its type is not checked. A null
				// context skips the write, as does one whose RowActualHeight is null.
				if (vm?.RowActualHeight != null)
				{
					vm.RowActualHeight = height;
					vm.MinFirstRowHeight = MinHeight;
				}
			}
		}
	}
}
