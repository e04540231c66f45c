/*
 * Backs a property panel for scheme elements. It reads the current selection, its visual and the
 * whole multi-selection from an IElementPropertiesView, and offers bindable results built from
 * them: Visibility flags for each field, pick lists taken from the owning configuration, a
 * heading, and commands that edit user dynamic elements, user images and dialog buttons. Getters
 * ask View on every read, so no selection state is kept here. Until Update runs for the first
 * time, _designMode is true and every visibility getter returns Visible. Update clears that flag
 * and calls NotifyPropertiesChanged, and the state and signal commands call Update themselves
 * after changing an element.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.MnemoArt.SchemeElementVisuals;
using Melrevio.MnemoArt.Views;
using Resources = Melrevio.MnemoArt.Properties.Resources;

#endregion

namespace Melrevio.MnemoArt.ViewModels
{
    /// <summary>
    /// Модель представления свойств элемента.
    /// </summary>
    public class ElementPropertiesViewModel : ViewModelBase
    {
        #region Поля

        /// <summary>
        /// Each command getter builds its DelegateCommand on first read and stores it in one of
        /// these fields. Later reads return the same instance, so a binding never receives a second
        /// command object.
        /// </summary>
        private ICommand _addUserDynamicElementStateFromCurrentCommand;

        private ICommand _removeUserDynamicElementCurrentStateCommand;

        private ICommand _addUserDynamicElementSignalCommand;

        /// <summary>
        /// The four image-loading commands use the same steps: a BMP file dialog, a decode test,
        /// then an update specific to the element. Each keeps its own cached instance.
        /// </summary>
        private ICommand _loadImageCommand;

        private ICommand _loadEscImageCommand;

        private ICommand _loadButton1ImageCommand;

        private ICommand _loadButton2ImageCommand;

        /// <summary>
        /// флаг блокировки повторного входа в метод Update, чтобы ValueChanged комбобокса не вызывал его.
        /// </summary>
        private bool _updating;

        /// <summary>
        /// Starts true and only Update sets it to false, and nothing sets it back. While it is
        /// true, every visibility property returns Visible and UserDynamicElementSignals returns
        /// one placeholder item, whatever the selection.
        /// </summary>
        private bool _designMode = true;

        #endregion

        #region Св-ва

        /// <summary>
        /// Представление.
        /// </summary>
        public IElementPropertiesView View { get; set; }

        /// <summary>
        /// Кол-во страниц в схеме.
        /// </summary>
        public int PageCount { get; set; }

        /// <summary>
        /// Выбранный элемент.
        /// </summary>
        public MnemoSchemeElement SelectedElement
        {
            // Read from View on each access and never stored, so the panel always follows the
            // view's current selection. Most members below derive their answers from this value.
            get { return View.Maybe(x => x.SelectedElement); }
        }

        /// <summary>
        /// Visual counterpart of the selection, also read from View. The state, signal, edit and
        /// rotation members work on this visual rather than on the model element.
        /// </summary>
        public SchemeElementVisual ElementVisual
        {
            get { return View.Maybe(x => x.SelectedElementVisual); }
        }

        public int UserDynamicElementState
        {
            // Index of the state the dynamic visual is showing now. -1 is the default handed to
            // Maybe for a selection that is not a UserDynamicElementVisual.
            get { return ElementVisual.As <UserDynamicElementVisual>().Maybe(x => x.CurrentStateIndex, -1); }

            set
            {
                // The setter acts only on a UserDynamicElementVisual. For any other visual, a
                // value written by the binding has no effect here.
                ElementVisual.As <UserDynamicElementVisual>().IfIs(
                    x =>
                    {
                        // Writing the index that is already shown returns before the save, so a
                        // save happens only on a real change of state.
                        if (x.CurrentStateIndex == value)
                            return;

                        // The view saves before the index moves. The save therefore runs while the
                        // visual still points at the state being left, not at the one being
                        // switched to.
                        View.SaveCurrentUserDynamicElementState();
                        x.CurrentStateIndex = value;
                    });
            }
        }

        public IList <int> UserDynamicElementStateList
        {
            get 
            {
                // Builds the index list 0 to States.Count - 1 for the state selector; three states
                // give [0, 1, 2]. A selection that is not a UserDynamicElement gets the empty list
                // passed as the default.
                return
                    (SelectedElement as UserDynamicElement).Maybe(x => Enumerable.Range(0, x.States.Count).ToList(),
                                                                  new List <int>());
            }
        }

		public Visibility MeasurandPropertyItemVisibility
		{
            get 
            {
                // This early return repeats in every visibility getter below: before the first
                // Update, every row is shown whatever is selected.
                if (_designMode)
                    return Visibility.Visible;

                // The measurand row applies to measure elements and to any SwitchElementBase
                // subtype. Collapsed removes the row from the WPF layout rather than leaving an
                // empty gap, and a null selection fails both type tests.
                return SelectedElement is MeasureElement || SelectedElement is SwitchElementBase
                    ? Visibility.Visible : Visibility.Collapsed;
            }
		}

        public Visibility UserCaptionPropertyItemVisibility
        {
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                // The configuration is reached two Owner steps up from the element. The caption
                // row then depends on that configuration's CzgVersion, compared with the two
                // version strings by the >= and < operators.
                CzgConfig2 czgCfg = SelectedElement.Maybe(x => x.Owner).Maybe(x => x.Owner);

                return !(SelectedElement is MeasureElement && czgCfg != null &&
                         czgCfg.CzgVersion >= "4.5.1.0" && 
                         czgCfg.CzgVersion < "5.0.0.0")
                    ? Visibility.Collapsed
                    : Visibility.Visible;
            }
        }

		public Visibility MeasurandFormatPropertyItemVisibility
		{
            get 
            {
                if (_designMode)
                    return Visibility.Visible;

                // Narrower than the measurand row: switch elements share the measurand row but not
                // this format row.
                return SelectedElement is MeasureElement ? Visibility.Visible : Visibility.Collapsed;
            }
		}

		public Visibility SwitchSignalInfluencePropertyItemVisibility
		{
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                // Switch-specific row, shown for every SwitchElementBase subtype and for nothing
                // else.
                return SelectedElement is SwitchElementBase ? Visibility.Visible : Visibility.Collapsed;
            }
		}

		public Visibility UserDynamicElementStatePropertyItemVisibility
		{
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                // The state selector is bound to UserDynamicElementStateList and
                // UserDynamicElementState above, and this row shows only for that element type.
                return SelectedElement is UserDynamicElement ? Visibility.Visible : Visibility.Collapsed;
            }
		}

		public Visibility ElementNameVisibility
		{
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                // The ElementName row is offered for user dynamic elements and dialogs only.
                return SelectedElement is UserDynamicElement || SelectedElement is DialogElement
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
		}

		public Visibility DialogElementVisibility
		{
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                // Dialog-only rows, for example the Next selector, which NextDialogVisibility
                // narrows further.
                return SelectedElement is DialogElement
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
		}

		public Visibility NextDialogVisibility
		{
			get 
			{
                if (_designMode)
                    return Visibility.Visible;

                // Collapsed for any selection that is not a dialog, and when View supplies no
                // dialog list.
                if (SelectedElement is DialogElement == false)
                    return Visibility.Collapsed;

                if (AllDialogs == null)
                    return Visibility.Collapsed;

                // A dialog that another dialog already names as its Next loses its own Next row.
                // For example, with A.Next = B, selecting B collapses the row, while selecting A
                // shows it unless some dialog points at A. The match is by reference, and
                // AllDialogs has already left out the selected dialog.
                return AllDialogs.Any(x => ReferenceEquals(x.Next, SelectedElement))
                            ? Visibility.Collapsed
                            : Visibility.Visible;
			}
		}

		public Visibility DestinationAddressPropertyItemVisibility
		{
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                // The destination row is tied to LinkElement alone.
                return SelectedElement is LinkElement ? Visibility.Visible : Visibility.Collapsed;
            }
		}

		public Visibility CommonPanelVisibility
		{
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                // Checks the whole multi-selection, not only SelectedElement: one dialog anywhere
                // among the selected elements collapses the common panel.
                return View.SelectedElements.Any(elem => elem is DialogElement)
                    ? Visibility.Collapsed
                    : Visibility.Visible;
            }
		}

		public Visibility FSizePropertyItemVisibility
		{
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                // The FSize row applies to labels and dialogs only.
                return SelectedElement is LabelElement|| SelectedElement is DialogElement
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
		}

		public Visibility UserImageElementVisibility
		{
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                // Matches the two kinds LoadImageCommand handles: a UserImageElement has its image
                // replaced, and a UserDynamicElement has its current state rebuilt around the
                // file.
                return SelectedElement is UserImageElement || SelectedElement is UserDynamicElement
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
		}

        public Visibility EscButtonVisibility
        {
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                // The Esc, Button1 and Button2 rows each show only when the selected dialog has a
                // child element whose Tag equals that literal. The matching Load...ImageCommand
                // below then passes a new image file to the dialog.
                DialogElement element = SelectedElement as DialogElement;
                if (element == null)
                    return Visibility.Collapsed;

                return element.Elements.Any(x => x.Tag.Equals("Esc"))
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }

        public Visibility Button1Visibility
        {
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                DialogElement element = SelectedElement as DialogElement;
                if (element == null)
                    return Visibility.Collapsed;

                // Same test as EscButtonVisibility with the "Button1" tag.
                return element.Elements.Any(x => x.Tag.Equals("Button1"))
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }

        public Visibility Button2Visibility
        {
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                DialogElement element = SelectedElement as DialogElement;
                if (element == null)
                    return Visibility.Collapsed;

                // Same test with the "Button2" tag.
                return element.Elements.Any(x => x.Tag.Equals("Button2"))
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }

		public Visibility PropertiesGroupVisibility
		{
			get
			{
                if (_designMode)
                    return Visibility.Visible;

                // Master switch for the properties group: Visible for the seven element types that
                // have a type-specific row above. Any other type, or no selection at all,
                // collapses it.
                return SelectedElement is MeasureElement ||
                       SelectedElement is SwitchElementBase ||
                       SelectedElement is UserDynamicElement ||
                       SelectedElement is LinkElement ||
                       SelectedElement is UserImageElement || 
                       SelectedElement is DialogElement ||
                       SelectedElement is LabelElement
                    ? Visibility.Visible
                    : Visibility.Collapsed;
			}
		}

        public IEnumerable <CalculatedMeasuring> CalculatedMeasuringList
        {
            get
            {
                // Without a configuration reached through the two Owner steps, the list is null
                // rather than empty.
                CzgConfig2 czgConfig =
                    SelectedElement.Maybe(x => x.Owner).Maybe(x => x.Owner);

                if (czgConfig == null)
                    return null;

                // A "-" entry heads the list. A fresh placeholder is created on every read, so two
                // reads never share this first item.
                var def = new List <CalculatedMeasuring>
                              {
                                  new CalculatedMeasuring { Name = @"-" }
                              };

                CalculatedMeasuringList list = czgConfig.CalculatedMeasuringList;

                // Union keeps the placeholder first, appends the configuration's items and drops
                // duplicates by their equality. It is deferred, so the configuration's list is
                // enumerated only when the binding reads the result.
                return def.Union(list);
            }
        }

        public IList <int> MnemoSchemePageNumbersList
        {
            // Page numbers are one-based: PageCount 4 gives [1, 2, 3, 4] and 0 gives an empty
            // list. A negative count makes Enumerable.Range throw ArgumentOutOfRangeException.
            get { return Enumerable.Range(1, PageCount).ToList(); }
        }

        public IEnumerable <LzgKeyboardEvent> KeyboardEventsList
        {
            get
            {
                // Keyboard events come from the LZGConfig of the owning configuration. An entry
                // whose Name is empty or only whitespace after Trim is left out, so "  " is
                // dropped and " F1 " is kept. Where is lazy, so the filter runs when the list is
                // enumerated.
                IEnumerable <LzgKeyboardEvent> keyboardEvents =
                    SelectedElement.Maybe(x => x.Owner).Maybe(x => x.Owner)
                        .Maybe(x =>
                               x.LZGConfig.KeyboardEvents.Where(e => !e.Name.Trim().Equals(string.Empty)));

                return keyboardEvents;
            }
        }

        /// <summary>
        /// Все диалоги схемы, кроме выделенного.
        /// </summary>
        public IEnumerable <DialogElement> AllDialogs
        {
            get
            {
                // Dialogs supplied by the view. When there are none, the property is null, which
                // NextDialogVisibility turns into Collapsed.
                IEnumerable <DialogElement> dialogElements =
                    View.Maybe(x => x.AllDialogs);

                if (dialogElements == null)
                    return null;

                // A new "-" dialog heads the list on each read. The selected element is filtered
                // out by reference, so the selected dialog never appears in its own list.
                var def = new List <DialogElement>
                              {
                                  new DialogElement {ElementName = @"-"}
                              };

                return
                    def.Union(
                        dialogElements.Where(x => !ReferenceEquals(SelectedElement, x)));
            }
        }

        /// <summary>
        /// Диалоги для Next, которые не вложены в другие диалоги
        /// </summary>
        private DialogElement emptyDialog = new DialogElement
                                                {
                                                    ElementName = @" "
                                                };

        public IEnumerable <DialogElement> Dialogs
        {
            get
            {
                // Unlike AllDialogs, which comes from the view, this list is built from every
                // DialogElement in the owning configuration's MnemoSchemeElements.
                IEnumerable <DialogElement> dialogElements =
                    SelectedElement.Maybe(x => x.Owner).Maybe(x => x.Owner)
                        .Maybe(x => x.MnemoSchemeElements.OfType <DialogElement>());

                // The placeholder is the shared emptyDialog field, so every read starts with the
                // same instance. AllDialogs and CalculatedMeasuringList instead create a new
                // placeholder each time.
                var def = new List <DialogElement>
                              {
                                  emptyDialog
                              };

                // Keeps only dialogs that no dialog in the configuration names as Next, compared
                // by reference. With A.Next = B and a standalone C, the result is [emptyDialog, A,
                // C]. The selected dialog is not removed here, and the inner All rescans every
                // dialog for each candidate.
                return dialogElements == null
                           ? null
                           : def.Union(
                               dialogElements.Where(
                                   dialogElement =>
                                   dialogElements.All(x => !ReferenceEquals(x.Next, dialogElement))));
            }
        }

        /// <summary>
        /// Заголовок.
        /// </summary>
        public string Title
        {
            get
            {
                // Builds the panel heading. When View yields no result, the trailing ?? turns the
                // title into string.Empty.
                return View.Maybe(x =>
                                      {
                                          // Inside the lambda the element is read straight from
                                          // View, the same source SelectedElement uses.
                                          MnemoSchemeElement element = View.SelectedElement;

                                          var as1 = element.As <SwitchElementBase>().Maybe(switchElement =>
                                                                                               {
                                                                                                   var description =
                                                                                                       string.Empty;
                                                                                                   var br = string
                                                                                                       .Empty;

                                                                                                   // The switch's ordinal is its position among the
                                                                                                   // SwitchElementBase items of its Owner only, so
                                                                                                   // other element kinds between switches do not shift
                                                                                                   // the count.
                                                                                                   int elementIndex =
                                                                                                       switchElement
                                                                                                           .Owner
                                                                                                           .OfType
                                                                                                           <
                                                                                                               SwitchElementBase
                                                                                                               >()
                                                                                                           .ToList()
                                                                                                           .
                                                                                                           IndexOf(
                                                                                                               switchElement);

                                                                                                   // A BreakerElement is labelled "Br" and any other
                                                                                                   // switch "Sw".
                                                                                                   br =
                                                                                                       switchElement
                                                                                                           is
                                                                                                           BreakerElement
                                                                                                           ? "Br"
                                                                                                           : "Sw";

                                                                                                   description =
                                                                                                       switchElement
                                                                                                           .Description;

                                                                                                   // Formatted with the current culture as
                                                                                                   // "description: prefix number", with a one-based
                                                                                                   // number. A breaker that is the third switch in its
                                                                                                   // owner, with Description "Feeder", yields "Feeder:
                                                                                                   // Br3".
                                                                                                   return
                                                                                                       string.
                                                                                                           Format(
                                                                                                               System
                                                                                                                   .
                                                                                                                   Globalization
                                                                                                                   .
                                                                                                                   CultureInfo
                                                                                                                   .
                                                                                                                   CurrentCulture,
                                                                                                               "{0}: {1}{2}",
                                                                                                               description,
                                                                                                               br,
                                                                                                               (elementIndex
                                                                                                                + 1));
                                                                                               });

                                          // Fallback chain when the selection is not a switch. A
                                          // MeasureElement gets the measurement title and any
                                          // other single selection the generic element title. With
                                          // no SelectedElement, the plural title is used when
                                          // CountGreater(1) holds, and string.Empty otherwise.
                                          if (as1 == null)
                                              as1 =
                                                  element
                                                      .As <MeasureElement>()
                                                      .Maybe(
                                                          measureElement =>
                                                          Resources.ElementPropertiesViewModel_Title_Измерение)
                                                  ??
                                                  element
                                                      .Maybe(
                                                          x1 =>
                                                          Resources.ElementPropertiesViewModel_Title_Элемент)
                                                  ??
                                                  (View.SelectedElements.CountGreater(1)
                                                       ? Resources.ElementPropertiesViewModel_Title_Элементы
                                                       : string.Empty);

                                          return as1;
                                      }) ?? string.Empty;
            }
        }

		public Visibility EditCurrentStateOfDynamicUserElementCommandVisibility
		{
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                // The edit and save visibilities test opposite values of IsEdited. For a selected
                // dynamic visual, exactly one of the two buttons is Visible.
                return View.SelectedElementVisual.As <UserDynamicElementVisual>()
                           .Maybe(x => x.IsEdited == false) ? Visibility.Visible : Visibility.Collapsed;
            }
		}

		public Visibility SaveCurrentStateOfDynamicUserElementCommandVisibility
		{
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                // The save button shows while the dynamic visual is in its edited state.
                return View.SelectedElementVisual.As <UserDynamicElementVisual>()
                    .Maybe(x => x.IsEdited) ? Visibility.Visible : Visibility.Collapsed;
            }
		}

		public Visibility GroupSelectedElementsCommandVisibility
		{
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                // Grouping needs more than one selected element and no dialog among them. A single
                // selection, or any dialog in the set, collapses the command.
                return View.SelectedElements.CountGreater(1) == false ||
                       View.SelectedElements.Any(elem => elem is DialogElement)
                    ? Visibility.Collapsed
                    : Visibility.Visible;
            }
		}

		public Visibility UngroupSelectedElementsCommandVisibility
		{
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                // Ungroup is offered for a UserElement that is not also a DialogElement.
                return SelectedElement is UserElement && SelectedElement is DialogElement == false
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
		}

        public Visibility AddButtonVisibility
        {
            get
            {
                if (_designMode)
                    return Visibility.Visible;

                // Adding a button is offered for dialogs only.
                return SelectedElement is DialogElement
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }

        public List <UserDynamicElementStateSignalItemModel> UserDynamicElementSignals
        {
            get
            {
                // In design mode, a single placeholder item with Index 0 stands in for the signal
                // list.
                if (_designMode)
                    return new List<UserDynamicElementStateSignalItemModel>
                        {
                            new UserDynamicElementStateSignalItemModel(this) {Index = 0}
                        };

                // Produces one item model per signal of the selected UserDynamicElement. Each item
                // is built with this view model, so the internal
                // RemoveUserDynamicElementCurrentStateSignal is available to it within the
                // assembly.
                return
                    SelectedElement.As
                        <UserDynamicElement>().Maybe(element =>
                                                         {
                                                             // Precondition: when the selection is a
                                                             // UserDynamicElement, ElementVisual must be a
                                                             // UserDynamicElementVisual, because this cast is
                                                             // unchecked.
                                                             var visual =
                                                                 (UserDynamicElementVisual) ElementVisual;
                                                             // signalIndex is captured by the Select lambda and
                                                             // incremented once per item. ToList runs the
                                                             // projection at once and in order, so three signals
                                                             // get Index 0, 1 and 2. All items share the visual's
                                                             // CurrentState at the time of this read and the same
                                                             // Element.
                                                             int signalIndex = 0;
                                                             return
                                                                 element.Signals.Select(
                                                                     signal =>
                                                                     new UserDynamicElementStateSignalItemModel(
                                                                         this)
                                                                         {
                                                                             State = visual.CurrentState,
                                                                             Index = signalIndex++,
                                                                             Element = element
                                                                         }).ToList();
                                                         });
            }
        }

		public Visibility UserDynamicElementEditCommandVisibility
		{
            get 
            {
                if (_designMode)
                    return Visibility.Visible;

                // Same IsEdited test as SaveCurrentStateOfDynamicUserElementCommandVisibility, but
                // read through ElementVisual instead of View.SelectedElementVisual.
                return ElementVisual.As <UserDynamicElementVisual>().Maybe(x => x.IsEdited)
                    ? Visibility.Visible
                    : Visibility.Collapsed; 
            }
		}

		public Visibility RotateVisibility
		{ 
            get
            {
                // Rotation is hidden only for dialog visuals, and only after the first Update. The
                // && short-circuits, so in design mode ElementVisual is not read at all.
                return !_designMode && ElementVisual.As <DialogVisual>() != null
                    ? Visibility.Collapsed
                    : Visibility.Visible;
            }
		}

		public Visibility RotateLineVisibility
		{
            get
            {
                // Line rotation shows in design mode or when the visual is a LineVisual. The is
                // test is false for a null visual, so an empty selection collapses it.
                return _designMode || ElementVisual is LineVisual
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
		}

        /// <summary>
        /// Добавить состояние к текущему съехему элемента
        /// </summary>
        public ICommand AddUserDynamicElementStateFromCurrentCommand
        {
            get
            {
                // Adds a state to the selected dynamic visual through AddStateFromCurrent, then
                // calls Update so the panel is notified again. A selection of any other type does
                // nothing.
                return _addUserDynamicElementStateFromCurrentCommand ??
                       (_addUserDynamicElementStateFromCurrentCommand =
                        new DelegateCommand(
                            () =>
                            View.SelectedElementVisual.As <UserDynamicElementVisual>().IfNotNull(x =>
                                                                                                     {
                                                                                                         x.
                                                                                                             AddStateFromCurrent
                                                                                                             ();
                                                                                                         Update();
                                                                                                     })));
            }
        }

        /// <summary>
        /// Удалить текущее состояние
        /// </summary>
        public ICommand RemoveUserDynamicElementCurrentStateCommand
        {
            get
            {
                // The second delegate is CanExecute. It requires a UserDynamicElementVisual whose
                // SchemeElement has more than one state, so the last remaining state cannot be
                // removed: with 2 states the command is enabled, with 1 it is not. Execute casts
                // without checking and depends on that gate.
                return _removeUserDynamicElementCurrentStateCommand ??
                       (_removeUserDynamicElementCurrentStateCommand =
                        new DelegateCommand(
                            () =>
                                {
                                    var visual =
                                        (UserDynamicElementVisual) View.SelectedElementVisual;

                                    // Update follows the removal, so NotifyPropertiesChanged runs
                                    // against the shorter state list.
                                    visual.RemoveCurrentState();
                                    Update();
                                },
                            () =>
                            View.Maybe(
                                view => view.SelectedElementVisual as UserDynamicElementVisual)
                                .Maybe(visual => visual.SchemeElement)
                                .Maybe(element => element.States.Count > 1)));
            }
        }

        /// <summary>
        /// Добавит управляющий сигнал
        /// </summary>
        public ICommand AddUserDynamicElementSignalCommand
        {
            get
            {
                return _addUserDynamicElementSignalCommand ??
                       (_addUserDynamicElementSignalCommand =
                        new DelegateCommand(() =>
                                                {
                                                    // The signal is added to the model element, not the
                                                    // visual. The following Update lets
                                                    // UserDynamicElementSignals be rebuilt from the
                                                    // longer Signals list when it is next read.
                                                    SelectedElement.As <UserDynamicElement>().IfNotNull(x =>
                                                                                                            {
                                                                                                                x.
                                                                                                                    AddSignal
                                                                                                                    ();

                                                                                                                Update
                                                                                                                    ();
                                                                                                            });
                                                }));
            }
        }

        /// <summary>
        /// Загрузить изображение из файла
        /// </summary>
        public ICommand LoadImageCommand
        {
            get
            {
                return _loadImageCommand ??
                       (_loadImageCommand = new DelegateCommand(() =>
                                                                    {
                                                                        // The dialog lists only *.bmp files. Cancelling
                                                                        // returns inside the using block, so the command
                                                                        // ends with nothing changed and the dialog disposed.
                                                                        var fileDialog = new OpenFileDialog
                                                                                             {
                                                                                                 Filter =
                                                                                                     "BMP|*.bmp"
                                                                                             };

                                                                        using (OpenFileDialog d = fileDialog)
                                                                        {
                                                                            if (d.ShowDialog() !=
                                                                                DialogResult.OK)
                                                                                return;

                                                                            try
                                                                            {
                                                                                // Decode test: a Bitmap is built from the file and
                                                                                // disposed at once. Any exception shows the
                                                                                // damaged-file message and returns before the
                                                                                // element is touched, so an unreadable file never
                                                                                // reaches the model.
                                                                                using (
                                                                                    new Bitmap(d.FileName))
                                                                                {
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                Common.Common.ShowError(
                                                                                    Resources.
                                                                                        ElementPropertiesViewModel_FileIsDamaged);

                                                                                return;
                                                                            }

                                                                            // Two element kinds are handled: a UserImageElement
                                                                            // has its image replaced in both model and visual,
                                                                            // and a UserDynamicElement has its current state
                                                                            // rebuilt. Any other selection ignores the chosen
                                                                            // file.
                                                                            var userImageElement =
                                                                                SelectedElement as
                                                                                UserImageElement;
                                                                            if (userImageElement != null)
                                                                            {
                                                                                userImageElement.
                                                                                    ReloadImage(
                                                                                        d.FileName);

                                                                                // The cast expects a UserImageElement selection to
                                                                                // be drawn by a UserImageVisual. LoadImage followed
                                                                                // by Refresh updates what is on screen.
                                                                                var visual =
                                                                                    (UserImageVisual)
                                                                                    View.
                                                                                        SelectedElementVisual;

                                                                                visual.LoadImage(
                                                                                    d.FileName);
                                                                                visual.Refresh();
                                                                                return;
                                                                            }

                                                                            var userDynamicElement =
                                                                                SelectedElement as
                                                                                UserDynamicElement;
                                                                            if (userDynamicElement == null)
                                                                                return;

                                                                            // The state edited here is the one the visual shows,
                                                                            // looked up in the model's States by the visual's
                                                                            // CurrentStateIndex.
                                                                            UserDynamicElementState
                                                                                userDynamicElementState
                                                                                    =
                                                                                    userDynamicElement.States
                                                                                        [
                                                                                        ((
                                                                                             UserDynamicElementVisual
                                                                                             )
                                                                                             View.
                                                                                                 SelectedElementVisual
                                                                                             ).
                                                                                            CurrentStateIndex];

                                                                            // The state's content is cleared first and replaced
                                                                            // by a single UserImageElement with the file path
                                                                            // and the dynamic element's Width and Height. A 120
                                                                            // by 40 element therefore gets a 120 by 40 image
                                                                            // element.
                                                                            userDynamicElementState.Clear();

                                                                            var userImageElement1 =
                                                                                new UserImageElement
                                                                                    {
                                                                                        ImagePath
                                                                                            =
                                                                                            d.
                                                                                            FileName,
                                                                                        Width =
                                                                                            userDynamicElement.
                                                                                            Width,
                                                                                        Height =
                                                                                            userDynamicElement
                                                                                            .Height
                                                                                    };

                                                                            // The visual is repainted after the element is
                                                                            // added. No Update is called on this path, so the
                                                                            // panel is not re-notified by it.
                                                                            userDynamicElementState
                                                                                .AddElement(
                                                                                    userImageElement1);
                                                                            ((UserDynamicElementVisual)
                                                                             View.SelectedElementVisual)
                                                                                .Repaint();
                                                                        }
                                                                    }));
            }
        }

        /// <summary>
        /// Загрузить изображение "Esc" из файла
        /// </summary>
        public ICommand LoadEscImageCommand
        {
            get
            {
                return _loadEscImageCommand ??
                       (_loadEscImageCommand = new DelegateCommand(() =>
                                                                       {
                                                                           // Same BMP selection and decode test as
                                                                           // LoadImageCommand. The file then goes to the
                                                                           // selected dialog's ChangeEscImage, and a selection
                                                                           // that is not a dialog stops after the check.
                                                                           var fileDialog = new OpenFileDialog
                                                                                                {
                                                                                                    Filter =
                                                                                                        "BMP|*.bmp"
                                                                                                };

                                                                           using (OpenFileDialog d = fileDialog)
                                                                           {
                                                                               if (d.ShowDialog() !=
                                                                                   DialogResult.OK)
                                                                                   return;

                                                                               try
                                                                               {
                                                                                   using (
                                                                                       new Bitmap(
                                                                                           d.FileName))
                                                                                   {
                                                                                   }
                                                                               }
                                                                               catch
                                                                               {
                                                                                   Common.Common.ShowError(
                                                                                       Resources.
                                                                                           ElementPropertiesViewModel_FileIsDamaged);

                                                                                   return;
                                                                               }

                                                                               var dialogElement =
                                                                                   SelectedElement as
                                                                                   DialogElement;

                                                                               // The guard comes after the decode test, so a
                                                                               // damaged file is reported even when the selection
                                                                               // is not a dialog.
                                                                               if (dialogElement == null)
                                                                                   return;

                                                                               // The model is changed first, then the
                                                                               // DialogVisual's Update runs while the dialog
                                                                               // already holds the new file.
                                                                               dialogElement.ChangeEscImage(
                                                                                   d.FileName);

                                                                               ((DialogVisual)
                                                                                View.SelectedElementVisual)
                                                                                   .Update();
                                                                           }
                                                                       }));
            }
        }

        /// <summary>
        /// Загрузить изображение "Button1" из файла
        /// </summary>
        public ICommand LoadButton1ImageCommand
        {
            get
            {
                return _loadButton1ImageCommand ??
                       (_loadButton1ImageCommand = new DelegateCommand(() =>
                                                                           {
                                                                               // Button1 variant of the same steps, ending in
                                                                               // ChangeButton1Image and a DialogVisual update.
                                                                               var fileDialog =
                                                                                   new OpenFileDialog
                                                                                       {
                                                                                           Filter =
                                                                                               "BMP|*.bmp"
                                                                                       };

                                                                               using (
                                                                                   OpenFileDialog d = fileDialog)
                                                                               {
                                                                                   if (d.ShowDialog() !=
                                                                                       DialogResult.OK)
                                                                                       return;

                                                                                   try
                                                                                   {
                                                                                       using (
                                                                                           new Bitmap(
                                                                                               d.FileName))
                                                                                       {
                                                                                       }
                                                                                   }
                                                                                   catch
                                                                                   {
                                                                                       Common.Common.ShowError(
                                                                                           Resources.
                                                                                               ElementPropertiesViewModel_FileIsDamaged);

                                                                                       return;
                                                                                   }

                                                                                   var dialogElement =
                                                                                       SelectedElement as
                                                                                       DialogElement;

                                                                                   if (dialogElement == null)
                                                                                       return;

                                                                                   dialogElement.
                                                                                       ChangeButton1Image(
                                                                                           d.FileName);

                                                                                   ((DialogVisual)
                                                                                    View.
                                                                                        SelectedElementVisual
                                                                                    ).Update();
                                                                               }
                                                                           }));
            }
        }

        /// <summary>
        /// Загрузить изображение "Button2" из файла
        /// </summary>
        public ICommand LoadButton2ImageCommand
        {
            get
            {
                return _loadButton2ImageCommand ??
                       (_loadButton2ImageCommand = new DelegateCommand(() =>
                                                                           {
                                                                               // Button2 variant, ending in ChangeButton2Image. The
                                                                               // four image commands differ only in what they do
                                                                               // after the decode test.
                                                                               var fileDialog =
                                                                                   new OpenFileDialog
                                                                                       {
                                                                                           Filter =
                                                                                               "BMP|*.bmp"
                                                                                       };

                                                                               using (
                                                                                   OpenFileDialog d = fileDialog)
                                                                               {
                                                                                   if (d.ShowDialog() !=
                                                                                       DialogResult.OK)
                                                                                       return;

                                                                                   try
                                                                                   {
                                                                                       using (
                                                                                           new Bitmap(
                                                                                               d.FileName))
                                                                                       {
                                                                                       }
                                                                                   }
                                                                                   catch
                                                                                   {
                                                                                       Common.Common.ShowError(
                                                                                           Resources.
                                                                                               ElementPropertiesViewModel_FileIsDamaged);

                                                                                       return;
                                                                                   }

                                                                                   var dialogElement =
                                                                                       SelectedElement as
                                                                                       DialogElement;

                                                                                   if (dialogElement == null)
                                                                                       return;

                                                                                   dialogElement.
                                                                                       ChangeButton2Image(
                                                                                           d.FileName);

                                                                                   ((DialogVisual)
                                                                                    View.
                                                                                        SelectedElementVisual
                                                                                    ).Update();
                                                                               }
                                                                           }));
            }
        }

        #endregion

        #region Методы

        /// <summary>
        /// Removes the signal at signalIndex from the selected dynamic element, then refreshes
        /// through Update. It does nothing for other selections.
        /// </summary>
        internal void RemoveUserDynamicElementCurrentStateSignal(int signalIndex)
        {
            SelectedElement.As <UserDynamicElement>().IfIs(element =>
                                                               {
                                                                   element.RemoveSignalAt(signalIndex);

                                                                   Update();
                                                               });
        }

        /// <summary>
        /// Обновление свойств элемента.
        /// </summary>
        public void Update()
        {
            // Re-entrancy guard: if NotifyPropertiesChanged leads back into Update, the nested
            // call returns at once and the outer call completes the notification.
            if (_updating)
                return;

            _updating = true;
            // Design mode ends before the notification, so the getters re-read by the bindings
            // already give answers based on the selection rather than the blanket Visible.
            _designMode = false;

            NotifyPropertiesChanged();

            // Cleared only after the notification returns, so any Update call triggered during it
            // is ignored.
            _updating = false;
        }

        #endregion
    }
}
