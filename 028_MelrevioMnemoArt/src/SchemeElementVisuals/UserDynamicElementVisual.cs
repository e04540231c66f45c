/*
 * Shows a user dynamic element: a visual that holds several states, each with its own child
 * elements and dialog, and draws only the selected state's children on a transparent canvas inside
 * a dark blue border. Dependency property callbacks push the name, both measurings and the dialog
 * into the scheme element or into its current state. Resizing rescales the children of every state
 * unless IsEdited is set. ApplyChanges then writes the size through an editor command and writes
 * the position directly. Selecting, adding or removing a state ends in UpdateCurrentState, which
 * resyncs size and dialog and redraws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGWpfPresentation.Commands;
using System.Windows;
using Melrevio.CZGLib.CZG2.Measurings;
using System.Windows.Media;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Визуальный пользовательский динамический элемент.
    /// </summary>
    public class UserDynamicElementVisual : ContainerSchemeElementVisual<UserDynamicElement>, IResizeableElementVisual
    {
        /// <summary>
        /// Предоставляет место для композиции элементов, которые состаляют динамический пользовательский элемент.
        /// </summary>
        private readonly Canvas _canvas;

        /// <summary>
        /// Ширина элемента визуализации.
        /// </summary>
        private float _elementWidth;

        /// <summary>
        /// Высота элемента визуализации.
        /// </summary>
        private float _elementHeight;

        #region Зависимые свойства

        /// <summary>
        /// Зависимое свойство: редактируется ли динамический пользовательский элемент.
        /// </summary>
        public static readonly DependencyProperty IsEditedProperty =
            DependencyProperty.Register("IsEdited", typeof(bool), typeof(UserDynamicElementVisual), new UIPropertyMetadata(false));

        /// <summary>
        /// Зависимое свойство: измерение состояния.
        /// </summary>
        public static readonly DependencyProperty StateMeasuringProperty =
            DependencyProperty.Register("StateMeasuring", typeof(CalculatedMeasuring), typeof(UserDynamicElementVisual),
            new UIPropertyMetadata(null, (d, e) =>
            {
                // This runs only when the effective value changes, and copies the new measuring
                // into the scheme element so the visual and the model stay in step.
                var element = (UserDynamicElementVisual)d;
                var schemeElement = element.SchemeElement;
                schemeElement.StateMeasuring = (CalculatedMeasuring)e.NewValue;
            }));

        /// <summary>
        /// Зависимое свойство: измерение, которое использует допустимость редактирования.
        /// </summary>
        public static readonly DependencyProperty EditEnabledMeasuringProperty =
            DependencyProperty.Register("EditEnabledMeasuring", typeof(CalculatedMeasuring), typeof(UserDynamicElementVisual),
            new UIPropertyMetadata(null, (d, e) =>
            {
                // This mirrors the state measuring callback, here into the edit-enabled measuring
                // of the scheme element.
                var element = (UserDynamicElementVisual)d;
                var schemeElement = element.SchemeElement;
                schemeElement.EditEnabledMeasuring = (CalculatedMeasuring)e.NewValue;
            }));

        /// <summary>
        /// Зависимое свойство: название элемента.
        /// </summary>
        public static readonly DependencyProperty ElementNameProperty =
            DependencyProperty.Register("ElementName", typeof(string), typeof(UserDynamicElementVisual),
            new UIPropertyMetadata("", (d, e) =>
            {
                // The callback is needed besides the direct write in the ElementName setter,
                // because bindings and SetValue calls skip that CLR setter and reach only this
                // callback.
                var element = (UserDynamicElementVisual)d;
                var schemeElement = element.SchemeElement;
                schemeElement.ElementName = (string)e.NewValue;
            }));

        /// <summary>
        /// Unlike the other properties, the dialog is stored on the currently selected state rather
        /// than on the scheme element, so changing CurrentStateIndex first and then Dialog edits
        /// the new state's dialog.
        /// </summary>
        public static readonly DependencyProperty DialogProperty =
            DependencyProperty.Register("Dialog", typeof(DialogElement), typeof(UserDynamicElementVisual),
            new UIPropertyMetadata(null, (d, e) =>
            {
                var element = (UserDynamicElementVisual)d;
                element.CurrentState.Dialog = (DialogElement)e.NewValue;
            }));

        #endregion

        #region Собственные свойства

        /// <summary>
        /// Ширина элемента схемы как целое неотрицательное число. Значение ширины элемента округляется.
        /// </summary>
        public override int SizeX
        {
            // The cast truncates toward zero, so a width of 10.9 reads as 10.
            get { return (int)ElementWidth; }
            set
            {
                Point newLocation;
                Size newSize;
                // The requested width goes to СheckParametersVisual with the current height and
                // the origin (0,0); only its returned size and location are used, so the stored
                // width can differ from the value given.
                СheckParametersVisual(out newLocation, out newSize, new Point(0, 0), new Size(value, _elementHeight));
                ElementWidth = (float)newSize.Width;
                // ApplyChanges stores the size in the scheme element and moves the element to the
                // returned location.
                ApplyChanges((int)newLocation.X, (int)newLocation.Y);
            }
        }

        /// <summary>
        /// Высота элемента схемы как целое неотрицательное число. Значение высоты элемента округляется.
        /// </summary>
        public override int SizeY
        {
            get { return (int)ElementHeight; }
            set
            {
                Point newLocation;
                Size newSize;
                // Like SizeX, but here the requested height is checked together with the current
                // width.
                СheckParametersVisual(out newLocation, out newSize, new Point(0, 0), new Size(_elementWidth, value));
                ElementHeight = (float)newSize.Height;
                ApplyChanges((int)newLocation.X, (int)newLocation.Y);
            }
        }

        /// <summary>
        /// Ширина элемента как число с дробной частью, точность которого равна точности позиции элемента.
        /// </summary>
        public override float ElementWidth
        {
            get { return _elementWidth; }
            set
            {
                // Negative values are ignored without notice, while zero is accepted.
                if (value < default(float)) return;

                // Children are scaled before the field changes because ScaleChildrenOnResize needs
                // both the old and the new size; while IsEdited is true this is skipped, so
                // children keep their positions.
                if (IsEdited == false) ScaleChildrenOnResize(_elementWidth, _elementHeight, value, _elementHeight);
                _elementWidth = value;
                // The field keeps the value that the ElementWidth getter returns, while Width
                // sizes the control in layout.
                Width = value;

                UpdateImage();
            }
        }

        /// <summary>
        /// Высота элемента как число с дробной частью, точность которого равна точности позиции элемента.
        /// </summary>
        public override float ElementHeight
        {
            get { return _elementHeight; }
            set
            {
                if (value < default(float)) return;

                if (IsEdited == false) ScaleChildrenOnResize(_elementWidth, _elementHeight, _elementWidth, value);
                _elementHeight = value;
                Height = value;

                UpdateImage();
            }
        }

        #endregion

        /// <summary>
        /// Brings the stored size to whole numbers and fits every image child to the element. With
        /// resize, a width of 120.7 is truncated to 120 and written both to the scheme element and
        /// to its visual's ElementWidth, which rescales children unless IsEdited is set. Each
        /// UserImageVisual child in every state, not only the current one, then gets the whole
        /// element size and is redrawn; other child kinds are left alone.
        /// </summary>
        public void CorrectElementStates(bool resize = true)
        {
            if (resize)
            {
                // The visual is reached through the scheme element's ElementVisualScheme, so the
                // setters run on whichever visual the scheme element points to.
                var thisElement = SchemeElement.ElementVisualScheme as UserDynamicElementVisual;
                thisElement.ElementWidth = (int)(SchemeElement.Width = (int)ElementWidth);
                thisElement.ElementHeight = (int)(SchemeElement.Height = (int)ElementHeight);
            }

            // Изменить размер и repaint каждого пользовательского элемента изображения потомка.
            SchemeElement.States.SelectMany(s => s.Elements)
                .ToList().ForEach(s =>
                {
                    var elementVisual = s.ElementVisualScheme as UserImageVisual;
                    if (elementVisual == null) return;
                    s.Width = SchemeElement.Width;
                    s.Height = SchemeElement.Height;
                    elementVisual.UpdateImageVisual();
                });
        }

        /// <summary>
        /// Применяет внесенные пользователем изменения в элемент схемы.
        /// </summary>
        /// <param name="newX">Координата Х нового положения элемента.</param>
        /// <param name="newY">Координата Y нового положения элемента.</param>
        /// <param name="oldWidth">[не использует для данного визуального элемента].</param>
        /// <param name="oldHeight">[не использует для данного визуального элемента].</param>
        public override void ApplyChanges(int newX = 0, int newY = 0, int oldWidth = 0, int oldHeight = 0)
        {
            // Nothing is written unless the scheme element's registered visual is a
            // UserDynamicElementVisual; that visual then receives the CorrectElementStates call.
            var schemeElementVisual = SchemeElement.ElementVisualScheme as UserDynamicElementVisual;
            if (schemeElementVisual == null) return;

            // Writing the size and fitting the image children run as one action of a view model
            // command named by the ChangingSizesOfElement resource. Resize is false there because
            // the sizes were written just before.
            SchemeElementVisualSelector.ViewModel.ExecuteCommand(Properties.Resources.ChangingSizesOfElement)
                .Action(() =>
                {
                    SchemeElement.Width = (int)_elementWidth;
                    SchemeElement.Height = (int)_elementHeight;
                    schemeElementVisual.CorrectElementStates(false);
                });

            // The position is written outside the command, to both the scheme element and the
            // visual, using the same integer values.
            SchemeElement.X = newX;
            PosX = newX;
            SchemeElement.Y = newY;
            PosY = newY;

            UpdateImage();
        }

        /// <summary>
        /// Загружает все измеренные значения визуального элемента.
        /// </summary>
        public override void LoadVisual()
        {
            // ChangeLoadVisual runs first. The size is then assigned through the setters, which
            // rescale children when IsEdited is false.
            ChangeLoadVisual();

            ElementWidth = SchemeElement.Width;
            ElementHeight = SchemeElement.Height;

            // Image children's positions are restored afterwards from their precise stored
            // coordinates, so their final positions are the stored ones whatever the size setters
            // did.
            SchemeElement.States.SelectMany(s => s.Elements).ToList().ForEach(s =>
            {
                var elementVisual = s.ElementVisualScheme as UserImageVisual;
                if (elementVisual == null) return;
                elementVisual.PosX = s.PreciseX;
                elementVisual.PosY = s.PreciseY;
            });
        }

        /// <summary>
        /// Редактирует ли пользователь элемент схемы.
        /// </summary>
        /// <remarks>Используется редактором.</remarks>
        public bool IsEdited
        {
            // When true, the ElementWidth and ElementHeight setters leave the children unscaled.
            get { return (bool)GetValue(IsEditedProperty); }
            set { SetValue(IsEditedProperty, value); }
        }

        /// <summary>
        /// Получает или задает измерение элемента схемы, которое определяет состояние.
        /// </summary>
        /// <remarks>Используется компилятором.</remarks>
        public CalculatedMeasuring StateMeasuring
        {
            get { return (CalculatedMeasuring)GetValue(StateMeasuringProperty); }
            set { SetValue(StateMeasuringProperty, value); }
        }

        /// <summary>
        /// Получает или задает измерение элемента схемы, которое определяет допустимость редактирования.
        /// </summary>
        /// <remarks>Используется редактором.</remarks>
        public CalculatedMeasuring EditEnabledMeasuring
        {
            get { return (CalculatedMeasuring)GetValue(EditEnabledMeasuringProperty); }
            set { SetValue(EditEnabledMeasuringProperty, value); }
        }

        /// <summary>
        /// Имя пользовательского динамического элемента.
        /// </summary>
        /// <remarks>Используется компилятором.</remarks>
        public string ElementName
        {
            get { return (string)GetValue(ElementNameProperty); }
            set
            {
                // The setter also writes the scheme element directly, so the name reaches it even
                // when the dependency value is unchanged and no callback fires.
                SchemeElement.ElementName = value;
                SetValue(ElementNameProperty, value);
            }
        }

        public DialogElement Dialog
        {
            get { return (DialogElement)GetValue(DialogProperty); }
            set { SetValue(DialogProperty, value); }
        }

        /// <summary>
        /// Получает или задает выбранное состояние динамического пользовательского элемента.
        /// </summary>
        public int CurrentStateIndex
        {
            // The index is read from _schemeElement and falls back to 0 when that is not a
            // UserDynamicElement.
            get { return (_schemeElement as UserDynamicElement)?.CurrentStateIndex ?? 0; }
            set
            {
                // Any assignment, even to the same index, is followed by UpdateCurrentState, which
                // resets the size and dialog and redraws.
                if (_schemeElement is UserDynamicElement) (_schemeElement as UserDynamicElement).CurrentStateIndex = value;
                UpdateCurrentState();
            }
        }

        public UserDynamicElementState CurrentState
        {
            // This depends on CurrentStateIndex being a valid index into States.
            get { return SchemeElement.States[CurrentStateIndex]; }
        }

        /// <summary>
        /// Points the default style key at this type, so WPF looks up a style for
        /// UserDynamicElementVisual instead of the one for the base class.
        /// </summary>
        static UserDynamicElementVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UserDynamicElementVisual), new FrameworkPropertyMetadata(typeof(UserDynamicElementVisual)));
        }

        public UserDynamicElementVisual()
        {
            _canvas = new Canvas();
            // A one-pixel dark blue border is added before the canvas that hosts the state's
            // composition.
            var border = new Border { BorderThickness = new Thickness(1), BorderBrush = Brushes.DarkBlue };

            VisualCollection.Add(border);
            VisualCollection.Add(_canvas);

            // A transparent background, unlike a null one, lets WPF hit testing find the empty
            // areas of the canvas.
            _canvas.Background = Brushes.Transparent;
        }

        /// <summary>
        /// Copies the scheme element's size straight into the fields and into Width and Height.
        /// This bypasses the ElementWidth and ElementHeight setters, so no children are scaled. It
        /// then takes the selected state's dialog and redraws; the Dialog callback writes the same
        /// dialog back to that state.
        /// </summary>
        internal void UpdateCurrentState(bool resize = true)
        {
            if (resize)
            {
                Width = _elementWidth = SchemeElement.Width;
                Height = _elementHeight = SchemeElement.Height;
            }
            Dialog = SchemeElement.States[CurrentStateIndex].Dialog;
            UpdateImage();
        }

        internal void AddStateFromCurrent()
        {
            // The new state is a copy built from the current one and is appended at index Count -
            // 1, and selecting that index refreshes the visual.
            SchemeElement.AddStateFrom(CurrentState);
            CurrentStateIndex = SchemeElement.States.Count - 1;
            UpdateCurrentState();
        }

        internal void RemoveCurrentState()
        {
            // After removal the previous index is selected: removing index 2 of three states
            // leaves index 1 selected.
            SchemeElement.RemoveState(CurrentStateIndex);
            CurrentStateIndex--;
            UpdateCurrentState();
        }

        public override void OnSchemeElementChanged()
        {
            base.OnSchemeElementChanged();
            // The name and both measurings are copied into the dependency properties, and their
            // callbacks write the same values back to the model.
            ElementName = SchemeElement.ElementName;
            StateMeasuring = SchemeElement.StateMeasuring;
            EditEnabledMeasuring = SchemeElement.EditEnabledMeasuring;
            UpdateCurrentState();
        }

        protected override IEnumerable<MnemoSchemeElement> GetImageElements()
        {
            // Only the elements of the selected state are drawn.
            return CurrentState.Elements;
        }

        /// <summary>
        /// Scales the children of all states, not just the one shown, so a state switched to later
        /// already matches the current size.
        /// </summary>
        private void ScaleChildrenOnResize(float oldWidth, float oldHeight, float newWidth, float newHeight)
        {
            ScaleChildrenOnResize(SchemeElement.States.SelectMany(x => x.Elements),
                oldWidth, oldHeight, newWidth, newHeight);
        }

        /// <summary>
        /// Public entry point for redrawing the current state's elements.
        /// </summary>
        public void Repaint()
        {
            UpdateImage();
        }
    }
}
