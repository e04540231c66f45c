/*
 * Code-behind for a user control whose List property exposes the ItemsListBox element declared in
 * its markup.
 */
using System.Windows.Controls;

namespace Syrotec.WpfLibrary.Controls
{
    /// <summary>
    /// Interaction logic for ChartEx.xaml
    /// </summary>
    public partial class ChartEx : UserControl
    {
        public ItemsControl List { get { return ItemsListBox; } }


        public ChartEx()
        {
            InitializeComponent();
        }
    }
}
