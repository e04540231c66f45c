/*
 * Toolbox code-behind that forwards library, license and element operations to the view model it
 * takes from its DataContext, and starts drag-and-drop of scheme elements from its list items. A
 * left-button press records the pressed item; a later mouse move with the button held drags that
 * item's scheme element model as a copy.
 */
namespace Melrevio.MnemoArt.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
    using Melrevio.CZGLib.LZG2;
    using Melrevio.Common;
    using Melrevio.MnemoArt.SchemeElementVisuals;
    using Melrevio.MnemoArt.ViewModels;

    public partial class MnemoSchemeToolBox
    {
        private readonly MnemoSchemeToolBoxViewModel _viewModel;

        private ListBoxItem draggedItem;

        public MnemoSchemeToolBox()
        {
            this.InitializeComponent();
            // DataContext is read after InitializeComponent, so the context assigned in XAML is
            // the one captured. A null context leaves _viewModel null: SetGeneratorLicense allows
            // for that, but the other forwarding methods require it to be non-null.
            this._viewModel = (MnemoSchemeToolBoxViewModel)this.DataContext;
        }

        public void SetGeneratorLicense(CzgGeneratorLicense license)
        {
            if (this._viewModel == null)
            {
                return;
            }

            this._viewModel.GeneratorLicense = license;
        }

        public void AddElement(MnemoSchemeElement element)
        {
            this._viewModel.AddElement(element);
        }

        public void LoadUserElements(string filePath)
        {
            this._viewModel.LoadUserLibrary(filePath);
        }

        public void SaveUserElements(string filePath)
        {
            this._viewModel.SaveUserLibrary(filePath);
        }

        public void RemoveDialogs()
        {
            this._viewModel.RemoveDialogs();
        }

        public void RemoveStandartElements()
        {
            this._viewModel.RemoveStandartElements();
        }

        private void ListBoxItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The pressed item is remembered for the move handler and is not reset after a drag.
            this.draggedItem = (ListBoxItem)sender;
        }

        private void ListBoxItem_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (this.draggedItem == null)
                {
                    return;
                }

                var element = this.draggedItem.Content as SchemeElementVisual;
                if (element != null)
                {
                    // The payload is the model element, not the visual, offered only as a copy;
                    // DoDragDrop blocks until the drop finishes or is cancelled.
                    DragDrop.DoDragDrop(this.draggedItem, element.SchemeElement, DragDropEffects.Copy);
                }
            }
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
