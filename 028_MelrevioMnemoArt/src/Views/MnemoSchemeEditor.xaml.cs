/*
 * WPF editor control that shows the elements of one scheme page as visuals on a canvas and lets
 * the user select, drag, nudge, zoom, copy, paste and export them. The view model owns the element
 * list and selection, and its events (element added, moved, removed, selection changed, page
 * changed) are what create, place, remove and highlight the visuals kept in _schemeElementVisuals.
 * Mouse drags only move visuals on the canvas, and the view model receives the total offset once
 * the drag ends. The copy buffer and the editor it came from are static, so they are shared by
 * every editor instance.
 */
using System.IO;
using Melrevio.Common;
using Melrevio.MnemoArt.SchemeElementVisuals;
using Melrevio.MnemoArt.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.TextFormatting;
using System.Windows.Shapes;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.MnemoArt.MnemoSchemeDrawing;
using Melrevio.MnemoArt.Models;
using Melrevio.MnemoArt.SchemeElementVisuals.Decorators;
using Melrevio.MnemoArt.ViewModels;
using MessageBox = System.Windows.MessageBox;
using Binding = System.Windows.Data.Binding;
using Color = System.Windows.Media.Color;
using Font = System.Drawing.Font;
using Point = System.Windows.Point;
using UserControl = System.Windows.Controls.UserControl;


namespace Melrevio.MnemoArt.Views
{
    /// <summary>
    /// Interaction logic for MnemoSchemeEditor.xaml
    /// </summary>
    public partial class MnemoSchemeEditor : UserControl, IMnemoSchemView
    {
        public CzgGeneratorLicense License { get; set; } = CzgGeneratorLicense.Full;

        /// <summary>
        /// Builds a view model with an empty element list and subscribes to its events before any
        /// elements exist, so every later element arrives through those handlers. A page change
        /// rebuilds the canvas from scratch.
        /// </summary>
        public MnemoSchemeEditor()
        {
            InitializeComponent();
            _viewModel = new MnemoSchemeViewModel { MnemoSchemeElements = new MnemoSchemeElementList(null) };
            _viewModel.SchemeElementAdded += ViewModelSchemeElementAdded;
            _viewModel.SchemeElementLocationChanged += ViewModelSchemeElementLocationChanged;
            _viewModel.SchemeElementRemoved += ViewModelSchemeElementRemoved;
            _viewModel.SchemeElementsSelectionChanged += ViewModelSchemeElementsSelectionChanged;
            _viewModel.CurrentPageChanged +=(_,__)=> LoadFromViewModel();
            DataContext = _viewModel;
            _selectionRectangle = new Rectangle { Visibility = Visibility.Collapsed, Stroke = Brushes.Blue, StrokeThickness = 1};
            // Only runs when earlier editors have already filled the shared static copy buffer: if
            // its first element belongs to a different configuration than the selector's current view
            // model, the buffer is emptied. This check reads the selector's view model before line
            // 113 points it at this editor's view model.
            if (_copiedMnemoSchemeElements.Any() && OwnerHelper.GetOwner<CzgConfig2>(_copiedMnemoSchemeElements[0]) != SchemeElementVisualSelector.ViewModel.MnemoSchemeElements.CzgConfig)
                _copiedMnemoSchemeElements.Clear();
            selectionCanvas.Children.Add(_selectionRectangle);
            SchemeElementVisualSelector.ViewModel = _viewModel;
        }
        /// <summary>
        /// Writes a black-and-white BMP of only the static elements on the given page, clipped to
        /// the given rectangle. Under Wine the helper is handed the stream cast to FileStream
        /// instead of using the WPF encoder.
        /// </summary>
        public void SaveMnemoSchemeBackgroundAsBmp(Stream stream, int left, int top, int width, int height, int pageIndex)
        {
            IEnumerable < MnemoSchemeElement > r = _viewModel.MnemoSchemeElements.Where(x => x.PageIndex == pageIndex && MnemoSchemeElementList.ElementIsStatic(x));
            
            BitmapSource bmp = MnemoSchemeBmpPainter.GetSchemeBlackAndWhiteBitmap(r, left, top, width, height);
            BmpBitmapEncoder bitmapSource = new BmpBitmapEncoder();
           
            bitmapSource.Frames.Add(BitmapFrame.Create(bmp));
            if (Common.Common.IsWineSystem)
            {
                Common.Common.SaveBmp(stream as FileStream, bmp);
            }
            else
            {
                bitmapSource.Save(stream);
            }
        }
        /// <summary>
        /// Renders every element that currently has a visual, sized to the display plus both scheme
        /// offsets so the offset area is included.
        /// </summary>
        public BitmapSource GetMnemoSchemePreviewBitmap()
        {
            return MnemoSchemeBmpPainter.GetSchemeBlackAndWhiteBitmap(_schemeElementVisuals.Select(item => item.SchemeElement), 0, 0, DisplayWidth + SchemeOffsetX,
                DisplayHeight + SchemeOffsetY);
        }
        /// <summary>
        /// Points the shared visual selector back at this editor's view model and refreshes the
        /// titles of all measure visuals.
        /// </summary>
        public void UpdateView()
        {
            SchemeElementVisualSelector.ViewModel = _viewModel;
            foreach (MeasureVisual measureVisual in _schemeElementVisuals.OfType<MeasureVisual>())
                measureVisual.UpdateTitle();

        }




        public void GroupSelectedElements()
        {
            _viewModel.GroupSelectedElements();
        }
        public void UngroupSelectedElements()
        {
            _viewModel.UngroupSelectedElements();
        }
        public void AddSelectedElementToLibrary()
        {
            if (MnemoSchemeToolBox != null && _currentSchemeElementVisual != null)
            {
                MnemoSchemeToolBox.AddElement(_currentSchemeElementVisual.SchemeElement.Clone());
            }
        }
        /// <summary>
        /// Expects a current visual. The modulo keeps the angle in 0..359 for positive steps: 270 +
        /// 90 = 360 gives 0.
        /// </summary>
        public void RotateSelectedElement()
        {
            _currentSchemeElementVisual.RotationAngle = (_currentSchemeElementVisual.RotationAngle + 90) % 360;
        }
        /// <summary>
        /// With C# remainder semantics a negative step keeps its sign: 0 + (-90) gives -90, not
        /// 270.
        /// </summary>
        public void RotateSelectedElementOnDegree(int degree)
        {
            _currentSchemeElementVisual.RotationAngle = (_currentSchemeElementVisual.RotationAngle + degree) % 360;
        }

        /// <summary>
        /// Turns the shown state of a dynamic element into ordinary scheme elements for editing.
        /// Each state element is shifted from coordinates relative to the dynamic element into
        /// absolute ones: dynamic element at (100, 50), state element at (10, 5) ends up at (110,
        /// 55). The state is then emptied and the dynamic element reselected.
        /// </summary>
        public void EditCurrentStateOfDynamicUserElement()
        {
            if (!(_currentSchemeElementVisual is UserDynamicElementVisual dynamicVisual))
                return;
            dynamicVisual.IsEdited = true;
            UserDynamicElement dynamicElement = dynamicVisual.SchemeElement;
            UserDynamicElementState state = dynamicElement.States[dynamicVisual.CurrentStateIndex];
            foreach (MnemoSchemeElement stateElement in state.Elements)
            {
                stateElement.X += dynamicElement.X;
                stateElement.Y += dynamicElement.Y;
                _viewModel.AddSchemeElement(stateElement, true);
            }
            state.Clear();
            dynamicVisual.UpdateCurrentState(resize: false);
            _viewModel.SelectedElement = dynamicElement;
        }
        /// <summary>
        /// Reverses the edit step: gathers every other visual whose on-canvas bounds match the
        /// dynamic element's bounds within 2 units on X, Y, width and height, removes those
        /// elements from the scheme, makes them relative again and stores them in the current
        /// state. Does nothing unless the visual was put into edit mode first.
        /// </summary>
        public void SaveCurrentStateOfDynamicUserElement()
        {
            if (!(_currentSchemeElementVisual is UserDynamicElementVisual userDynamicElementVisual))
                return;
            if (!userDynamicElementVisual.IsEdited)
                return;
            userDynamicElementVisual.IsEdited = false;
            UserDynamicElement userDynamicElement = userDynamicElementVisual.SchemeElement;
            Rect userDynamicElementBounds = new Rect(0, 0, (int)userDynamicElementVisual.ElementWidth, (int)userDynamicElementVisual.ElementHeight);
            userDynamicElementBounds = userDynamicElementVisual.TransformToAncestor(schemeCanvas).TransformBounds(userDynamicElementBounds);
            // Bounds are compared in schemeCanvas coordinates, so rotation or other render
            // transforms on a visual are taken into account. Example: dynamic bounds (100, 50,
            // 40×20) match an item at (101, 49, 41×20) but not one at (104, 50, 40×20).
            List<MnemoSchemeElement> elements = _schemeElementVisuals.Where(item => item != userDynamicElementVisual)
                .Where(item =>
                    {
                        Rect itemBounds = new Rect(0, 0, (int)item.ElementWidth, (int)item.ElementHeight);
                        GeneralTransform transform = item.TransformToAncestor(schemeCanvas);
                        itemBounds = transform.TransformBounds(itemBounds);
                        return Math.Abs(userDynamicElementBounds.Size.Width - itemBounds.Width) <= 2.0 &&
                            Math.Abs(userDynamicElementBounds.Size.Height - itemBounds.Height) <= 2.0 &&
                            Math.Abs(userDynamicElementBounds.Location.X - itemBounds.X) <= 2.0 &&
                            Math.Abs(userDynamicElementBounds.Location.Y - itemBounds.Y) <= 2.0;
                    }).Select(item => item.SchemeElement).ToList();


            _viewModel.RemoveElements(elements);
            foreach (MnemoSchemeElement element in elements)
            {
                // Subtracting the dynamic element's position turns absolute coordinates back into
                // state-relative ones; rotation and the visual link are cleared because the
                // element now lives inside the state.
                element.X -= userDynamicElement.X;
                element.Y -= userDynamicElement.Y;
                element.RotationAngle = 0;
                element.ElementVisualScheme = null;
            }
            userDynamicElementVisual.CurrentState.AddElements(elements);
            userDynamicElementVisual.UpdateCurrentState(resize: false);
        }

        /// <summary>
        /// Only acts when the current visual is a dialog visual holding a dialog element; the
        /// visual is rebuilt and refreshed after the button is added.
        /// </summary>
        public void AddButton()
        {
            if (!(_currentSchemeElementVisual is DialogVisual dialogVisual))
                return;
            if (!(dialogVisual.SchemeElement is DialogElement dialogElement))
                return;
            dialogElement.AddButton();
            dialogVisual.UpdataElementVisual();
            dialogVisual.Update();
        }


        /// <summary>
        /// Same guards as AddButton; removes a button and rebuilds the dialog visual.
        /// </summary>
        public void RemoveButton()
        {
            if (!(_currentSchemeElementVisual is DialogVisual dialogVisual))
                return;
            if (!(dialogVisual.SchemeElement is DialogElement dialogElement))
                return;
            dialogElement.RemoveButton();
            dialogVisual.UpdataElementVisual();
            dialogVisual.Update();


        }

        #region Elements copy-paste

        /// <summary>
        /// Static, so elements copied in one editor can be pasted into another instance.
        /// </summary>
        private static readonly List<MnemoSchemeElement> _copiedMnemoSchemeElements = new List<MnemoSchemeElement>();
        public static readonly ICommand GroupSelectedElementsCommand =
                new RoutedCommand(Melrevio.MnemoArt.Properties.Resources.SchemeElementPropertiesControl__Группировать,
                                  typeof(MnemoSchemeEditor)); 

        public static readonly ICommand UngroupSelectedElementsCommand =
            new RoutedCommand(Melrevio.MnemoArt.Properties.Resources.SchemeElementPropertiesControl__Разгруппировать,
                              typeof(MnemoSchemeEditor)); 
        public static readonly ICommand AddSelectedElementToLibraryCommand =
            new RoutedCommand(Melrevio.MnemoArt.Properties.Resources.MnemoSchemeEditor_AddItemToLibrary,
                              typeof(MnemoSchemeEditor));

        public static readonly ICommand EditCurrentStateOfDynamicUserElementCommand =
            new RoutedCommand(Melrevio.MnemoArt.Properties.Resources.MnemoSchemeEditor_EditState,
                              typeof(MnemoSchemeEditor));

        public static readonly ICommand SaveCurrentStateOfDynamicUserElementCommand =
            new RoutedCommand(Melrevio.MnemoArt.Properties.Resources.MnemoSchemeEditor_SaveState,
                              typeof(MnemoSchemeEditor));

        public static readonly ICommand AddButtonCommand =
            new RoutedCommand(Melrevio.MnemoArt.Properties.Resources.SchemeElementPropertiesControlAddButton,
                              typeof(MnemoSchemeEditor));

        public static readonly ICommand RemoveButtonCommand =
            new RoutedCommand(Melrevio.MnemoArt.Properties.Resources.SchemeElementPropertiesControlDelButton,
                              typeof(MnemoSchemeEditor));

        public static readonly ICommand CopyCommand =
            new RoutedCommand(Melrevio.MnemoArt.Properties.Resources.SchemeElementPropertiesControlCopy, typeof(MnemoSchemeEditor));

        public static readonly ICommand PasteCommand =
            new RoutedCommand(Melrevio.MnemoArt.Properties.Resources.SchemeElementPropertiesControlPaste, typeof(MnemoSchemeEditor));
        /// <summary>
        /// Replaces the buffer with clones of the current selection. The owner is copied onto each
        /// clone so the constructor's configuration check can still resolve where the copies came
        /// from.
        /// </summary>
        public void Copy()
        {
            _copiedMnemoSchemeElements.Clear();
            foreach (MnemoSchemeElement element in SelectedElements)
            {
                MnemoSchemeElement copy = element.Clone();

                copy.Owner = element.Owner;

                _copiedMnemoSchemeElements.Add(copy);
            }

            copyEditor = this;
        }

        /// <summary>
        /// The editor that filled the buffer; Paste compares it with this to choose how keyboard
        /// pastes are offset.
        /// </summary>
        private static MnemoSchemeEditor copyEditor;

        private void PasteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Paste();
            UpdateView();
        }

        private void CanPaste(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanElementsPaste;
        }

        /// <summary>
        /// False on an empty buffer. Only the first copied element is checked: a dialog editor
        /// accepts dialog elements, any other editor accepts common elements.
        /// </summary>
        public bool CanElementsPaste => CopiedElements.Any() && _copiedMnemoSchemeElements[0].ElementType == (DialogMode ? ElementType.Dialog : ElementType.Common);

        /// <summary>
        /// Needs a non-empty buffer, since Min throws on an empty sequence; callers check
        /// CanElementsPaste first. dx and dy shift the whole copied group as one block.
        /// </summary>
        public void Paste(bool keyPaste = false)
        {
            Random ran = new Random();

            int minx = _copiedMnemoSchemeElements.Select(elem => elem.X).Min();
            int miny = _copiedMnemoSchemeElements.Select(elem => elem.Y).Min();
            bool equeals = Equals(copyEditor, this);
            // Keyboard paste into the source editor moves the group's top-left corner to a random
            // point 5..14 units from the origin (Random.Next excludes 15); into another editor it
            // keeps the original positions plus that random amount. A context-menu paste moves the
            // top-left corner to the last right-click point.
            int dx = keyPaste ? ran.Next(5, 15) - (equeals ? minx : 0) : (int)_contextX - minx;
            int dy = keyPaste ? ran.Next(5, 15) - (equeals ? miny : 0) : (int)_contextY - miny;
            int tX = 0;
            int tY = 0;
            // Each term is how far an element would pass the right or bottom limit (display size
            // minus element size minus a 4-unit margin), or zero. Example: width 200, element
            // width 30, x + dx = 180 gives a limit of 166 and an overflow of 14. The largest
            // overflow is taken off dx so the whole group fits; the left and top edges are not
            // clamped.
            _copiedMnemoSchemeElements.ForEach(elem =>
            {
                tX = Math.Max(tX,
                    (elem.X + dx) - Math.Min(elem.X + dx, DisplayWidth - elem.Width - 4));
                tY = Math.Max(tY,
                    (elem.Y + dy) - Math.Min(elem.Y + dy, DisplayHeight - elem.Height - 4));
            });
            dx -= tX;
            dy -= tY;
            List<MnemoSchemeElement> pasteElement = _viewModel.PasteSchemeElements(_copiedMnemoSchemeElements, dx, dy);
            // Selects the visuals whose elements are the pasted copies, so the paste result
            // becomes the new selection.
            _viewModel.SelectedElements = _schemeElementVisuals.OfType<SchemeElementVisual>()
                .Where(item => pasteElement.Any(t => item.SchemeElement == t)).Select(e => e.SchemeElement);
        }

        #endregion
        #region Pages switching

        public void PreviousPage()
        {
            _viewModel.PreviousPage();
        }

        public void NextPage()
        {
            _viewModel.NextPage();
        }

        #endregion

        #region ViewModel

        /// <summary>
        /// Removes all adorners and visuals, then loads only current-page elements that fit the
        /// mode: dialog elements in dialog mode, all others otherwise. The current visual is
        /// cleared because its visual is gone.
        /// </summary>
        private void LoadFromViewModel()
        {
            AdornerLayer adornsersLayer = AdornerLayer.GetAdornerLayer(schemeCanvas);
            if (adornsersLayer != null)
            {
                foreach (SchemeElementVisual schemeElement in _schemeElementVisuals)
                    adornsersLayer.Remove(schemeElement.Adorner);
            }
            _schemeElementVisuals.Clear();
            schemeCanvas.Children.Clear();
            foreach (MnemoSchemeElement schemeElement in _viewModel.CurrentPageElements)
            {
                var dialogElement = schemeElement as DialogElement;
                if (dialogElement != null&&DialogMode==true)
                    LoadNewElement(schemeElement);
                if (dialogElement == null&&DialogMode==false)
                    LoadNewElement(schemeElement);
            }
            _currentSchemeElementVisual = null;
        }

        /// <summary>
        /// Builds visuals for dialogs that have none and then takes them off the list and canvas
        /// again, so the elements keep a visual link without being shown in this editor.
        /// </summary>
        public void PreloadDialogsFromViewModel(List<DialogElement> elements)
        {
            foreach (DialogElement schemeElement in elements.Where(x => x.ElementVisualScheme == null))
            {
                LoadNewElement(schemeElement);
                if (schemeElement.ElementVisualScheme is SchemeElementVisual visual)
                {
                    _schemeElementVisuals.Remove(visual);
                    schemeCanvas.Children.Remove(visual);
                }
            }
        }

        #endregion

        #region ViewModel elements

        /// <summary>
        /// Reference search; returns null when the element has no visual here.
        /// </summary>
        private SchemeElementVisual GetElementVisual(MnemoSchemeElement schemeElement)
        {
            return _schemeElementVisuals.FirstOrDefault(item => item.SchemeElement == schemeElement);
        }

        /// <summary>
        /// The selector may return null, in which case the element is not shown. The adorner layer
        /// is null while the canvas has no adorner decorator above it, and the adorner is then only
        /// attached to the visual.
        /// </summary>
        private void LoadNewElement(MnemoSchemeElement schemeElement, bool needAlignPosition = false)
        {
             AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(schemeCanvas);

            SchemeElementVisual element = SchemeElementVisualSelector.GetSchemeElementVisual(schemeElement);
            
            if (element == null)
                return;
            element.LoadVisual();
           
            Panel panel;
            // A WPF element can only have one parent panel, so a reused visual must be detached
            // before it is added to this canvas.
            if ((panel = element.Parent as Panel) != null)
                panel.Children.Remove(element);
            _schemeElementVisuals.Add(element);
            schemeCanvas.Children.Add(element);
            element.Adorner = new SchemeElementVisualAdorner(element);
            if (adornerLayer != null)
                adornerLayer.Add(element.Adorner);

            // Alignment runs before the canvas position is set, so the visual is placed at the
            // aligned coordinates.
            if (needAlignPosition)
                _viewModel.AlignToGrid(schemeElement);
            Canvas.SetLeft(element, schemeElement.X);
            Canvas.SetTop(element, schemeElement.Y);
        }

        /// <summary>
        /// A null element throws; an element with no visual is ignored. Clearing the current visual
        /// keeps later commands from acting on a removed visual.
        /// </summary>
        private void UnloadSchemeElement(MnemoSchemeElement schemeElement)
        {
            if (schemeElement == null)
                throw new ArgumentNullException("schemeElement");

            SchemeElementVisual element = GetElementVisual(schemeElement);
            if (element == null) return;
            if (element == _currentSchemeElementVisual)
            {
                _currentSchemeElementVisual = null;
            }

            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(schemeCanvas);
            if (adornerLayer != null)
                adornerLayer.Remove(element.Adorner);
            _schemeElementVisuals.Remove(element);
            schemeCanvas.Children.Remove(element);
        }


        /// <summary>
        /// Clones the template so the library item itself is never placed on the scheme.
        /// </summary>
        private static MnemoSchemeElement CreateSchemeElementFrom(MnemoSchemeElement libraryTemplate)
        {
            if (libraryTemplate == null)
                throw new ArgumentNullException("libraryTemplate");

            return CopyElement(libraryTemplate);
        }

        private static MnemoSchemeElement CopyElement(MnemoSchemeElement element)
        {
            return element.Clone();
        }

        #endregion

        #region ViewModel events

        /// <summary>
        /// Clears the element's visual link before loading it, then snaps the new element to the
        /// grid.
        /// </summary>
        private void ViewModelSchemeElementAdded(object sender, SchemeElementEventArgs e)
        {
            e.SchemeElement.ElementVisualScheme = null;
            LoadNewElement(e.SchemeElement, needAlignPosition: true);
        }

        private void ViewModelSchemeElementLocationChanged(object sender, SchemeElementEventArgs e)
        {
            SchemeElementVisual element = GetElementVisual(e.SchemeElement);
            if (element == null)
                return;

            Canvas.SetLeft(element, e.SchemeElement.X);
            Canvas.SetTop(element, e.SchemeElement.Y);
        }

        private void ViewModelSchemeElementRemoved(object sender, SchemeElementEventArgs e)
        {
            UnloadSchemeElement(e.SchemeElement);
        }

        /// <summary>
        /// Marks each visual selected or not through the Selector attached property, which the drag
        /// and nudge code reads later. The current visual becomes the first selected one in load
        /// order.
        /// </summary>
        private void ViewModelSchemeElementsSelectionChanged(object sender, EventArgs e)
        {
            List<MnemoSchemeElement> selectedElements = _viewModel.SelectedElements.ToList();
            foreach (SchemeElementVisual schemeElement in _schemeElementVisuals)
                Selector.SetIsSelected(schemeElement, selectedElements.Contains(schemeElement.SchemeElement));

            _currentSchemeElementVisual = _schemeElementVisuals.Where(Selector.GetIsSelected).FirstOrDefault();
        }

        #endregion 

        #region in-editor events
        /// <summary>
        /// Mouse-down point in selectionCanvas coordinates, where the rubber-band rectangle is
        /// drawn.
        /// </summary>
        Point _selectRegionMouseDownPoint;
        readonly Rectangle _selectionRectangle;
        /// <summary>
        /// Visual that single-element commands (rotate, edit state, dialog buttons, properties
        /// popup) act on.
        /// </summary>
        SchemeElementVisual _currentSchemeElementVisual;
        /// <summary>
        /// Remembered when the properties popup opens, because the current visual may change before
        /// the popup closes.
        /// </summary>
        SchemeElementVisual _closingCurrentSchemeElementVisual;
        /// <summary>
        /// Set on a press over empty space; _movingElements is set instead on a press over a
        /// visual, so only one of the two starts per press.
        /// </summary>
        bool _selectingRegion;
        /// <summary>
        /// Mouse-down point in schemeCanvas coordinates, used as the origin of the drag offset.
        /// </summary>
        Point _moveElementsMouseDownPoint;
        bool _movingElements;

        /// <summary>
        /// Hit-tests every visual and picks the smallest one containing the point, so a small
        /// element over a large one wins: a 20×10 label beats a 100×100 background. Clicking an
        /// unselected visual selects only it; clicking an already selected one keeps a
        /// multi-selection so the whole group drags.
        /// </summary>
        void workspaceGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var pos = e.GetPosition(schemeCanvas);
            _currentSchemeElementVisual = _schemeElementVisuals.Select(item => {
                    var rect = new Rect { Size = new Size(item.ActualWidth, item.ActualHeight) };
                    GeneralTransform transform = item.TransformToAncestor(schemeCanvas);
                    rect = transform.TransformBounds(rect);
                    return new { rect, element = item };
                })
                .Where(item => item.rect.Contains(pos))
                .OrderBy(item => item.rect.Size.Width * item.rect.Size.Height)
                .Select(item => item.element).FirstOrDefault();
            if (_currentSchemeElementVisual == null)
            {
                _viewModel.SelectedElements = null;
                _selectingRegion = true;
            }
            else
            {
                if (!Selector.GetIsSelected(_currentSchemeElementVisual))
                    _viewModel.SelectedElements = new MnemoSchemeElement[] { _currentSchemeElementVisual.SchemeElement };
                _movingElements = true;
            }
            _selectRegionMouseDownPoint = e.GetPosition(selectionCanvas);
            _moveElementsMouseDownPoint = e.GetPosition(schemeCanvas);
        }

        /// <summary>
        /// While the left button is down, either stretches the rubber band or moves the selected
        /// visuals.
        /// </summary>
        void workspaceGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (_selectingRegion)
                {
                    if (_selectionRectangle.Visibility != Visibility.Visible)
                        _selectionRectangle.Visibility = Visibility.Visible;
                    Point position = e.GetPosition(selectionCanvas);
                    // Min and Abs normalize the rectangle so dragging up or left still gives a
                    // positive size.
                    Canvas.SetLeft(_selectionRectangle, Math.Min(position.X, _selectRegionMouseDownPoint.X));
                    Canvas.SetTop(_selectionRectangle, Math.Min(position.Y, _selectRegionMouseDownPoint.Y));
                    _selectionRectangle.Width = Math.Abs(position.X - _selectRegionMouseDownPoint.X);
                    _selectionRectangle.Height = Math.Abs(position.Y - _selectRegionMouseDownPoint.Y);
                }
                else if (_movingElements)
                {
                    Point position = e.GetPosition(schemeCanvas);
                    // The offset is the total since mouse down and is added to the model position,
                    // which stays unchanged until the drag is committed, so the visual lands at
                    // original position plus total offset.
                    int dX = (int)(position.X - _moveElementsMouseDownPoint.X);
                    int dY = (int)(position.Y - _moveElementsMouseDownPoint.Y);
                    foreach (SchemeElementVisual schemeElement in _schemeElementVisuals.Where(a => Selector.GetIsSelected(a)))
                    {
                        double nX = schemeElement.SchemeElement.X + dX;
                        double nY = schemeElement.SchemeElement.Y + dY;
                        // Measure visuals whose new position would leave 0..WCells horizontally or
                        // 8..HCells vertically are left where they are for this move.
                        if (schemeElement is MeasureVisual && (nX > _viewModel.WCells || nY > _viewModel.HCells || nX<0 || nY<8))
                        {
                            continue;
                        }
                        schemeElement.CheckCoords(ref nX, ref nY);
                        Canvas.SetLeft(schemeElement, nX);
                        Canvas.SetTop(schemeElement, nY);
                    }
                }
            }
        }

        /// <summary>
        /// Ends a rubber-band selection or commits a drag.
        /// </summary>
        void workspaceGrid_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (_selectingRegion)
            {
                // The rectangle is converted into schemeCanvas coordinates so it can be compared
                // with visual bounds while zoom is active. A visual only has to overlap the
                // rectangle, not lie inside it.
                GeneralTransform transform = selectionCanvas.TransformToVisual(schemeCanvas);
                Rect selectionRect = transform.TransformBounds(new Rect(Canvas.GetLeft(_selectionRectangle), Canvas.GetTop(_selectionRectangle), _selectionRectangle.ActualWidth, _selectionRectangle.ActualHeight));
                _viewModel.SelectedElements = _schemeElementVisuals
                    .Select(item => new { item, elementRect = item.TransformToAncestor(schemeCanvas).TransformBounds(new Rect { Size = new Size(item.ActualWidth, item.ActualHeight) }) })
                    .Where(a => a.elementRect.IntersectsWith(selectionRect))
                    .Select(a => a.item.SchemeElement);
                _selectionRectangle.Visibility = Visibility.Collapsed;
                _selectingRegion = false;
            }
            else if (_movingElements)
            {
                // Commits each selected visual separately, using the difference between its canvas
                // position and its PosX/PosY as the move offset.
                foreach (SchemeElementVisual schemeElement in _schemeElementVisuals.Where(a => Selector.GetIsSelected(a)))
                {
                    double left = Canvas.GetLeft(schemeElement);
                    double top = Canvas.GetTop(schemeElement);
                    int dX = (int)(left - schemeElement.PosX);
                    int dY = (int)(top - schemeElement.PosY);
                    _viewModel.MoveSelectedSchemeElements(new[] { schemeElement.SchemeElement }, dX, dY);
                }
                _movingElements = false;
            }
        }

        /// <summary>
        /// Shows a copy cursor only when the first data format holds a scheme element.
        /// </summary>
        void schemeCanvas_DragOver(object sender, DragEventArgs e)
        {
            object droppedData = e.Data.GetData(e.Data.GetFormats()[0]);
#pragma warning disable 651,653,654,644
            e.Effects = droppedData is MnemoSchemeElement ? DragDropEffects.Copy : DragDropEffects.None;
#pragma warning restore 651,653,654,644
        }

        /// <summary>
        /// Places a clone of the dragged template at the drop point in canvas coordinates; the
        /// second AddSchemeElement argument is false here, unlike the dynamic-state edit.
        /// </summary>
        void schemeCanvas_Drop(object sender, DragEventArgs e)
        {
            object droppedObject = e.Data.GetData(e.Data.GetFormats()[0]);
            var schemeElementClass = droppedObject as MnemoSchemeElement;
            if (schemeElementClass == null)
                return;
#pragma warning disable 651,653,654,644

            MnemoSchemeElement droppedSchemeElement = CreateSchemeElementFrom(schemeElementClass);
            droppedSchemeElement.X = (int)e.GetPosition(schemeCanvas).X;
            droppedSchemeElement.Y = (int)e.GetPosition(schemeCanvas).Y;
#pragma warning restore 651,653,654,644
            _viewModel.AddSchemeElement(droppedSchemeElement, false);
        }
        /// <summary>
        /// Current scale of schemeBorder, kept within minZoomValue..maxZoomValue.
        /// </summary>
        double _zoom = 1.0;
        /// <summary>
        /// One-unit steps per arrow key; Up is negative because WPF Y grows downward.
        /// </summary>
        static private readonly Dictionary<Key, Point> MoveKeyToVector = new Dictionary<Key, Point>()
        {
            {Key.Left, new Point(-1, 0)},
            {Key.Right, new Point(1, 0)},
            {Key.Up, new Point(0, -1)},
            {Key.Down, new Point(0, 1)},
        };

       

        /// <summary>
        /// Only Ctrl alone counts. Each notch changes the scale by 0.1 and it is clamped to
        /// 0.1..10: 1.0 becomes 1.1, and 10 stays 10. A LayoutTransform is used so the surrounding
        /// layout resizes with the zoom.
        /// </summary>
        void workspaceGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                _zoom += e.Delta > 0 ? stepZoom : -stepZoom;
                _zoom = Math.Max(Math.Min(_zoom, maxZoomValue), minZoomValue);
                schemeBorder.LayoutTransform = new ScaleTransform(_zoom, _zoom);
            }
        }
        
        /// <summary>
        /// Opens the properties popup beside the current visual, at its right edge and top in
        /// canvas coordinates. Dynamic elements get no popup unless the license is one of the three
        /// listed. StaysOpen = false closes it on an outside click.
        /// </summary>
        private void workspaceGrid_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_currentSchemeElementVisual == null)
                return;
            if (!License.In(CzgGeneratorLicense.Базовый, CzgGeneratorLicense.ВетроСофт, CzgGeneratorLicense.ВетроКомплекс) && _currentSchemeElementVisual.SchemeElement.IsDynamic)
                return;

            GeneralTransform transform = _currentSchemeElementVisual.TransformToAncestor(schemeCanvas);
            var schemeElementRect = new Rect { Size = new Size(_currentSchemeElementVisual.ActualWidth, _currentSchemeElementVisual.ActualHeight) };
            schemeElementRect = transform.TransformBounds(schemeElementRect);
            var popup = new Popup
            {
                Child = new SchemeElementPropertiesControl { MnemoSchemeViewModel = _viewModel, MnemoSchemeView = this },
                PopupAnimation = PopupAnimation.Fade,
                Placement = PlacementMode.Relative,
                PlacementTarget = schemeCanvas,
                HorizontalOffset = schemeElementRect.Right,
                VerticalOffset = schemeElementRect.Top,
                AllowsTransparency = true,
                StaysOpen = false,
                IsOpen = true
            };
            _closingCurrentSchemeElementVisual = _currentSchemeElementVisual;
            // The handler is removed and added again so it is attached only once to this popup.
            popup.Closed -= popup_Closed;
            popup.Closed += popup_Closed;
        }

        /// <summary>
        /// When the popup closes, applies the font chosen there if the edited visual was a label.
        /// </summary>
        void popup_Closed(object sender, EventArgs e)
        {
            if (_closingCurrentSchemeElementVisual is LabelVisual textSchemeElement)
                _viewModel.ChangeLabelElementFont(textSchemeElement);
        }

        
        
        /// <summary>
        /// Arrow keys with no modifiers nudge the selection by one unit, after the view model has
        /// limited the step. When exactly one label is selected and it is in edit mode, the event
        /// is left unhandled so the key still reaches the text editor.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Left:
                case Key.Right:
                case Key.Up:
                case Key.Down:
                    if (Keyboard.Modifiers == ModifierKeys.None && _viewModel.SelectedElements.Any())
                    {
                        Point vector = MoveKeyToVector[e.Key];
                        vector = _viewModel.CheckMovementSelectedSchemeElements(_schemeElementVisuals.Where(a => Selector.GetIsSelected(a)), vector);
                        _viewModel.MoveSelectedSchemeElements(SelectedElements.ToArray(), (int) vector.X, (int) vector.Y);
                        if (SelectedElements.Count() == 1 && SelectedElements.Any(x => x is LabelElement))
                        {
                            LabelElement t = SelectedElements.OfType<LabelElement>().FirstOrDefault();
                            if (t == null || t.IsInEditMode)
                                return;
                        }
                        e.Handled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Remembers the right-click point in canvas coordinates; a context-menu paste moves the
        /// copied group there.
        /// </summary>
        private void schemeCanvas_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var myPropertyGrid = (IInputElement) sender;
            if (myPropertyGrid != null)
            {
                Point clickPosition = e.GetPosition(myPropertyGrid);
                _contextX = clickPosition.X;
                _contextY = clickPosition.Y;
            }
        }
        
        #endregion

        /// <summary>
        /// Ctrl+C copies; Ctrl+V pastes with the random keyboard offset, but only if the buffer
        /// matches the editor mode.
        /// </summary>
        private void UserControl_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.IsKeyDown(Key.LeftCtrl) || e.KeyboardDevice.IsKeyDown(Key.RightCtrl))
            { 
                switch (e.Key)
                {
                    case Key.C:
                        Copy();
                        break;
                    case Key.V:
                        if (CanElementsPaste)
                        {
                            Paste(true);
                        UpdateView();
                        }
                        break;
                }
            }
        }

        public Melrevio.CZGLib.CZG2.MnemoScheme.MnemoSchemeElementList MnemoSchemeElements
        {
            get { return _viewModel.MnemoSchemeElements; }
            // Expects MnemoSchemeToolBox to be assigned first. The canvas is rebuilt after the
            // list and license are set so the new elements are loaded.
            set
            {
                _viewModel.MnemoSchemeElements = value;
                MnemoSchemeToolBox.SetGeneratorLicense(License);
                LoadFromViewModel();
            }
        }

        /// <summary>
        /// Negative values are ignored; the same width goes to the canvas, its border and the view
        /// model so they stay equal. The getter truncates the canvas width.
        /// </summary>
        public int DisplayWidth
        {
            get => (int) schemeCanvas.Width;
            set
            {
                if (value<0) return;
                schemeCanvas.Width = schemeBorder.Width = _viewModel.DisplayWidth = value;
            }
        }

        public int DisplayHeight
        {
            get => (int) schemeCanvas.Height;
            set
            {
                if (value<0) return;
                schemeCanvas.Height = schemeBorder.Height = _viewModel.DisplayHeight = value;
            }
        }

        public int WCells
        {
            get { return _viewModel.WCells; }
            set { _viewModel.WCells = value; }
        }

        public int HCells
        {
            get { return _viewModel.HCells; }
            set { _viewModel.HCells = value; }
        }

        public bool DialogMode;
        public int SchemeOffsetX = 0;
        /// <summary>
        /// Backed by the height of textBorder, so reading it returns that border's current height
        /// truncated to an int.
        /// </summary>
        public int SchemeOffsetY {
            get { return (int)textBorder.Height; }
            set { textBorder.Height = value; }
        }
        public MnemoSchemeToolBox MnemoSchemeToolBox { get; set; }

        public IEnumerable<MnemoSchemeElement> SelectedElements => _viewModel.SelectedElements;
        public IEnumerable<MnemoSchemeElement> CopiedElements => _copiedMnemoSchemeElements;
        /// <summary>
        /// Null unless exactly one visual is selected.
        /// </summary>
        public SchemeElementVisual SelectedElementVisual => SelectedElementVisuals.Count() == 1 ? SelectedElementVisuals.First() : null;
        public IEnumerable<SchemeElementVisual> SelectedElementVisuals => _schemeElementVisuals.Where(Selector.GetIsSelected);
        readonly List<SchemeElementVisual> _schemeElementVisuals=new List<SchemeElementVisual>();
        /// <summary>
        /// Snapshot list of the dialog elements that have visuals in this editor.
        /// </summary>
        public IEnumerable<DialogElement> AllDialogs => _schemeElementVisuals.Select(x => x.SchemeElement).OfType<DialogElement>().ToList();
        
        const double stepZoom = 0.1;
        const double minZoomValue = 0.1;
        const double maxZoomValue = 10;
        private readonly MnemoSchemeViewModel _viewModel;
        private double _contextX;
        private double _contextY;

        

        /// <summary>
        /// Outside dialog mode the editor starts zoomed to 1.9, and wheel steps continue from that
        /// value.
        /// </summary>
        private void schemeCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            if (DialogMode == false)
            {
                _zoom = 1.9;
                schemeBorder.LayoutTransform = new ScaleTransform(_zoom, _zoom);
            }

        }

        /// <summary>
        /// If a new press arrives while a drag is still flagged, commits the pending offsets the
        /// same way mouse-up does before the press is handled.
        /// </summary>
        private void WorkspaceGrid_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (_movingElements)
            {
                foreach (SchemeElementVisual schemeElement in _schemeElementVisuals.Where(a => Selector.GetIsSelected(a)))
                {
                    
                    double left = Canvas.GetLeft(schemeElement);
                    double top = Canvas.GetTop(schemeElement);
                    
                    int dX = (int)(left - schemeElement.PosX);
                    int dY = (int)(top - schemeElement.PosY);
                    _viewModel.MoveSelectedSchemeElements(new[] { schemeElement.SchemeElement }, dX, dY);
                }
                _movingElements = false;
            }
        }
    }
}
