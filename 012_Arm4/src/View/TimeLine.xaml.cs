/*
 * Supplies the time line's item type and its code-behind. A left click on a row grid moves that
 * row's signal marker to the click's X position, and bring-into-view requests from cells are
 * swallowed.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
	internal class Stride : ViewModelBase
	{
		public DateTime Time { set; get; }

		public double X { set; get; }

		public double Width { set; get; }
		/// <summary>
		/// Y is fixed at 0; only X and Width vary.
		/// </summary>
		public double Y { get { return 0; } }
	}

	public partial class TimeLine
	{
		#region Constructors
		public TimeLine()
		{
            InitializeComponent();
		}
		#endregion

        private void CellRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
     	    // Marking the request as handled keeps enclosing scroll containers from scrolling to
     	    // the cell.
     	    e.Handled = true;
        }

        private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var regSig = ((Grid)sender).DataContext as RegSignalViewModel;
            if (e.ChangedButton !=MouseButton.Left || regSig==null)
                return;

            var position = e.GetPosition((Grid) sender);
            
            // X is measured relative to the clicked grid, not to the whole time line.
            regSig.Marker = position.X;

        }
	}
}
