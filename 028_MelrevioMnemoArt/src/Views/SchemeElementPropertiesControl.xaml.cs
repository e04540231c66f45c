using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.MnemoArt.SchemeElementVisuals;
using Melrevio.MnemoArt.ViewModels;

namespace Melrevio.MnemoArt.Views
{
    /// <summary>
    /// Окно свойств элемента схемы
    /// </summary>
	
	public partial class SchemeElementPropertiesControl : IElementPropertiesView
	{
        private readonly ElementPropertiesViewModel _viewModel;
        private IMnemoSchemView _mnemoSchemeView;
        private MnemoSchemeViewModel _mnemoSchemeViewModel;        
        public List<MnemoSchemeElement> SelectElements;

        /// <summary>
		/// Возвращает/устанавливает вид схемы мнемосхемы
		/// </summary>
		public IMnemoSchemView MnemoSchemeView
        {
            get { return _mnemoSchemeView; }
            set
            {
                _mnemoSchemeView = value;

                // This reads SelectedElement, which goes through MnemoSchemeView, so the field
                // must be assigned first. Otherwise the lookup would run against the previous
                // view.
                SelectedElement.IfIs<SwitchElementBase>(switchElement=>
                {
                    cmbBxMeasure.SelectedItem = switchElement.CalculatedMeasuring;
                    // The converter turns the signal-influence value into the combo box index, so
                    // the order of the combo items must match the converter's mapping.
                    cmbBxSwitchSignalInfluence.SelectedIndex = (int) new SwitchSignalInfluenceToIndexConverter().Convert(switchElement.SignalInfluence, typeof(int), null, null);                    
                }).IfIs<MeasureElement>(measureElement =>
                {
                    cmbBxMeasure.SelectedItem = measureElement.CalculatedMeasuring;
                });

                // Refreshes the view model only after the combo boxes are set, so it sees the new
                // view and its selection.
                Update();
            }
        }

        /// <summary>
        /// Возвращает/устанавливает вид модели схемы мнемосхемы
        /// </summary>
        public MnemoSchemeViewModel MnemoSchemeViewModel
        {
            get { return _mnemoSchemeViewModel; }
            set
            {
                _mnemoSchemeViewModel = value;
                // Assigning null, or a model whose Pages is null, throws here. The page count is
                // copied once and is not refreshed when pages are added later.
                _viewModel.PageCount = _mnemoSchemeViewModel.Pages.Count;
            }
        }
        
        /// <summary>
        /// Возвращает выделенные модели элементов схемы
        /// </summary>
        public IEnumerable<MnemoSchemeElement> SelectedElements
        {
            // All selection-based properties need MnemoSchemeView to be set first; before that
            // they throw.
            get { return MnemoSchemeView.SelectedElements; }
        }

        /// <summary>
        /// Возвращает скопированные модели элементов схемы
        /// </summary>
        public IEnumerable<MnemoSchemeElement> CopiedElements
        {
            get { return MnemoSchemeView.CopiedElements; }
        }
        
        /// <summary>
        /// Возвращает выделенну модель элемента схемы
        /// </summary>
        public MnemoSchemeElement SelectedElement
        {
            // Null unless exactly one element is selected, so every single-element branch below
            // does nothing when zero or several elements are selected.
            get { return SelectedElements.Count() == 1 ? SelectedElements.First() : null; }
        }

        /// <summary>
        /// Вовзращает выделенный видимый элемент схемы
        /// </summary>
        public SchemeElementVisual SelectedElementVisual
        {
            get { return MnemoSchemeView.SelectedElementVisual; }
        }

        /// <summary>
        /// Возвращает все диалоговые окна схемы
        /// </summary>
        public IEnumerable<DialogElement> AllDialogs
        {
            get { return MnemoSchemeView.AllDialogs; }
        }
        
        /// <summary>
        /// Инициализация окна свойств
        /// </summary>
        public SchemeElementPropertiesControl()
		{
			InitializeComponent();
            // The view model comes from the DataContext declared in XAML. If the DataContext is
            // replaced, the cast yields null and the view is not attached.
            _viewModel = DataContext as ElementPropertiesViewModel;

            //Подписка на оповещение со стороны модели о том, чтобы окно обновило свое содержимое 
            _viewModel.IfNotNull(x => x.View = this);

		    // NaN lets the control size itself to its content instead of a fixed size.
		    Width = double.NaN;
		    Height = double.NaN;
        }        

        /// <summary>
        /// Сохранение текущего состояния динамического элемента пользователя
        /// </summary>
        public void SaveCurrentUserDynamicElementState()
        {
            MnemoSchemeView.IfNotNull(x =>
            {
                x.SaveCurrentStateOfDynamicUserElement();
                Update();
            });
        }       

        /// <summary>
        /// Обновление свойств элемента схемы
        /// </summary>
        private void Update()
        {
            _viewModel.Update();
        }
        
		private void RotateClick(object sender, RoutedEventArgs e)
		{
        	MnemoSchemeView.IfNotNull(x => x.RotateSelectedElement());
		}

        private void RotateLineClickOn45Degree(object sender, RoutedEventArgs e)
        {
            MnemoSchemeView.IfNotNull(x => x.RotateSelectedElementOnDegree(45));
        }

        private void RotateLineClickOn135Degree(object sender, RoutedEventArgs e)
        {
            MnemoSchemeView.IfNotNull(x => x.RotateSelectedElementOnDegree(135));
        }

        /// <summary>
        /// Обработчик объединения выделенных элементов схемы в группу
        /// </summary>
        private void GroupSelectedElementsCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
			MnemoSchemeView.IfNotNull(x => x.GroupSelectedElements());
			// The panel is hidden after grouping because the selection it was showing no longer
			// exists as it was.
			Visibility = Visibility.Hidden;
		}

        /// <summary>
        /// Обработчик разъединения выделенных элементов схемы из группы
        /// </summary>
        private void UngroupSelectedElementsCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			MnemoSchemeView.IfNotNull(x => x.UngroupSelectedElements());
			// Hidden for the same reason as after grouping: the selection has changed.
			Visibility = Visibility.Hidden;
		}

        /// <summary>
        /// Обработчик добавления выделенного элемента в библиотеку пользователя
        /// </summary>
        private void AddSelectedElementToLibraryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            MnemoSchemeView.IfNotNull(x =>x.AddSelectedElementToLibrary());
        }

        /// <summary>
        /// Обработчик редактирования текущей конфигурации динамического элемента пользователя
        /// </summary>        
        private void EditCurrentStateOfDynamicUserElementCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        	// The edit runs through ExecuteCommand with a resource caption, so it goes through the
        	// same command path as the other element edits.
        	SchemeElementVisualSelector.ViewModel.ExecuteCommand(Properties.Resources.SchemeElementPropertiesControl_ElementEditing)
                                                            	.Action(() => MnemoSchemeView.IfNotNull(x =>
                                                                                                {
                                                                                                    x.EditCurrentStateOfDynamicUserElement();
                                                                                                    Update();
                                                                                                }));
        }

        /// <summary>
        /// Обработчик сохранения текущей конфигурации динамического элемента пользователя
        /// </summary>        
        private void SaveCurrentStateOfDynamicUserElementCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SchemeElementVisualSelector.ViewModel.ExecuteCommand(Properties.Resources.SchemeElementPropertiesControl_ElementEditing).Action(() => SaveCurrentUserDynamicElementState());
        }
        
        /// <summary>
        /// Обработчик добавления кнопки в панели пользователя
        /// </summary>
		private void AddButtonCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
            // AddButton runs only when CanAddButton has allowed it, which limits a dialog to at
            // most three buttons.
            SchemeElementVisualSelector.ViewModel.ExecuteCommand(
                Properties.Resources.SchemeElementPropertiesControlAddButton)
                .Action(() => MnemoSchemeView.IfNotNull(x =>
                    {
                        x.AddButton();
                        Update();
                    }));
		}

        /// <summary>
        /// Обработчик проверки возможности добавления кнопки в панели пользователя.
        /// Если выделенный элемент схемы не является панелью диалога - кнопку добавить нельзя
        /// </summary>
		private void CanAddButton(object sender, CanExecuteRoutedEventArgs e)
		{
			// Starts disabled, so a missing view, a non-dialog visual or a non-dialog element all
			// leave the command unavailable.
			e.CanExecute = false;
			
            MnemoSchemeView.IfNotNull(
                x =>
                    {
                        x.SelectedElementVisual.IfIs<DialogVisual>(dialog => dialog.SchemeElement.IfIs<DialogElement>(
                            de =>
                                {
                                    // Fewer than three image buttons means a fourth can never be
                                    // added; for example, with 3 buttons the command is disabled.
                                    if (de.Elements.OfType<UserImageElement>().Count() < 3) e.CanExecute = true;
                                }));
                    });
		}

        /// <summary>
        /// Обработчик удаления кнопки диалога
        /// </summary>
        private void RemoveButtonCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SchemeElementVisualSelector.ViewModel.ExecuteCommand(Properties.Resources.SchemeElementPropertiesControlDelButton)
                                                            .Action(() => MnemoSchemeView.IfNotNull(x =>
                                                            {
                                                                x.RemoveButton();
                                                                Update();
                                                            }));
        }

        /// <summary>
        /// Обработчик проверки возможности удаления кнопки диалога.
        /// Если выделенный элемент схемы не является панелью диалога - кнопку удалить нельзя
        /// и если в диалоге осталась одна кнопка, то её нельзя удалить</summary>
        private void CanRemoveButton(object sender, CanExecuteRoutedEventArgs e)
        {
            // Starts disabled for the same cases as CanAddButton.
            e.CanExecute = false;
            
            MnemoSchemeView.IfNotNull(
                x =>
                    {
                        x.SelectedElementVisual.IfIs<DialogVisual>(dialog => dialog.SchemeElement.IfIs<DialogElement>(
                            de =>
                                {
                                    // More than one button is required, so the last button of a
                                    // dialog can never be removed; for example, 2 buttons allows a
                                    // removal, 1 does not.
                                    if (de.Elements.OfType<UserImageElement>().Count() > 1) e.CanExecute = true;
                                }));
                    });
        }
        
        /// <summary>
        /// Обработчик копирования выделенных элеменов
        /// </summary>
		private void CopyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			MnemoSchemeView.IfNotNull(x => 
			                          	{
			                          		x.Copy();
                                            Update();
			                          	});
			// Hidden even when no view is attached and nothing was copied.
			Visibility = Visibility.Hidden;
		}
        
        /// <summary>
        /// Обработчик проверки возможности копирования выделенных элементов
        /// Если количество выделенных элементов больше нуля, то "копирование" - доступно
        /// </summary>
		private void CanCopy(object sender, CanExecuteRoutedEventArgs e)
		{
			// With no view attached, copying stays disabled; otherwise at least one selected
			// element is required.
			e.CanExecute = false;
			MnemoSchemeView.IfNotNull(x => e.CanExecute = x.SelectedElements.Any());
		}

        /// <summary>
        /// Обработчик выгрузки окна свойств
        /// При выгрузке - корректирует состояния динамических элементов пользователя, которые не редактируются
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // SelectElements is filled on Loaded, so it is null if the control is unloaded without
            // ever having loaded.
            if (SelectElements != null)
                foreach (var item in SelectElements)
                {
                    if (!(item.ElementVisualScheme is UserDynamicElementVisual)) continue;
                    var udev = (UserDynamicElementVisual) item.ElementVisualScheme;
                    if (udev.IsEdited) continue;
                    // The argument true is passed for every element that reaches this point.
                    udev.CorrectElementStates(true);
                }            
        }       

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // A fresh list is built on every load, so elements from the previous selection are
            // dropped.
            SelectElements = new List<MnemoSchemeElement>();
            foreach (var item in SelectedElements)
            {
                // The selected elements are cloned so that later edits to the originals do not
                // change this snapshot.
                var mnemoSchemeElement = item.Clone();
                // The clone is linked back to the original visual, because Unloaded works on that
                // visual and not on a copy.
                mnemoSchemeElement.ElementVisualScheme = item.ElementVisualScheme;
                SelectElements.Add(mnemoSchemeElement);
                var element = item as MeasureElement;
                // With several measure elements selected, the last one's precision is the value
                // shown.
                if(element!= null) PrecCount.Text = element.ValuePrecision.ToString();
            }            
        }
	}
}
