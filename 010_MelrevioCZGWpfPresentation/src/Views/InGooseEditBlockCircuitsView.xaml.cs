/*
 * Lists matrix columns grouped by their Group property and lets the user rename them in bulk
 * through the clipboard. Copy puts the selected names on the clipboard one per line. Paste, with
 * one row selected, writes the clipboard lines onto that row and the rows after it, rebuilds the
 * grouped view and reselects the renamed rows. OK and Cancel only set the dialog result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Melrevio.CZGWpfPresentation.ViewModels.MatrixInGoose;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Interaction logic for InGooseEditBlockCircuitsView.xaml
    /// </summary>
    public partial class InGooseEditBlockCircuitsView : Window
    {
        public List<MatrixColumnViewModel> Columns { get; set; }
        
        public InGooseEditBlockCircuitsView(IEnumerable<MatrixColumnViewModel> columns)
        {
            InitializeComponent();
            // A list copy is kept so paste can address columns by index.
            Columns = columns.ToList();
            UpdateBinding();
            MainDataGrid.SelectedItem = null;
        }

        void UpdateBinding()
        {
            ListCollectionView collectionView = new ListCollectionView(Columns);
            collectionView.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
            MainDataGrid.ItemsSource = collectionView;
        }

        private void Button_Ok(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Button_Cancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void CopyCommand(object sender, ExecutedRoutedEventArgs e)
        {
            string copyString = string.Empty;
            for (int i = 0; i < MainDataGrid.SelectedItems.Count; i++)
            {
                // Names are joined in selection order with a newline between them and none after
                // the last; an empty selection puts empty text on the clipboard.
                copyString += ((MatrixColumnViewModel) MainDataGrid.SelectedItems[i]).Name;
                if (i != MainDataGrid.SelectedItems.Count - 1) copyString += System.Environment.NewLine;
            }
            Clipboard.SetText(copyString);
        }

        private void PasteCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (MainDataGrid.SelectedItems.Count != 1) return;
            int indexSelectedItem = Columns.IndexOf((MatrixColumnViewModel) MainDataGrid.SelectedItems[0]);
            string textToPaste = Clipboard.GetText();
            if (string.IsNullOrWhiteSpace(textToPaste)) return;
            var names = textToPaste.Split(new[] {System.Environment.NewLine}, System.StringSplitOptions.RemoveEmptyEntries);
            List<int> indexes = new List<int>();
            // Stops at whichever runs out first: with 5 columns, index 3 selected and 4 pasted
            // lines, indexes 3 and 4 are renamed and the last 2 lines are dropped. Blank lines
            // were already removed by the split, and each name is trimmed.
            for (int i = 0; indexSelectedItem + i < Columns.Count && i < names.Length; i++)
            {
                Columns[indexSelectedItem + i].SetName(names[i].Trim());
                indexes.Add(indexSelectedItem + i);
            }
            // A new collection view replaces the grid's source, which drops the selection, so the
            // renamed rows are selected again afterwards.
            UpdateBinding();
            MainDataGrid.SelectedItems.Clear();
            foreach (var index in indexes)
            {
                MainDataGrid.SelectedItems.Add(Columns[index]);
            }
        }
    }
}
