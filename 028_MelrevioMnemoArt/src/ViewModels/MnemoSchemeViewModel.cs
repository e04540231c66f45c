/*
 * Presents a mnemonic scheme as pages of elements and edits them: adding, pasting, moving,
 * grid-aligning, grouping, ungrouping and deleting elements, adding and deleting pages, and
 * rendering a black-and-white preview of the current page. Assigning MnemoSchemeElements builds
 * one page view model per model page, and CurrentPageVm then mirrors the chosen page into
 * CurrentPageElements. Most edits run inside ExecuteCommand(...).Action, change both the shared
 * element list and the current page view model, and then raise the added, removed or
 * location-changed events so the view can redraw. Selection lives in one private list that the
 * public enumerable exposes directly, so callers take a copy before they change the selection.
 */
namespace Melrevio.MnemoArt.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using CZGLib.CZG;
    using CZGLib.CZG2;
    using CZGLib.CZG2.MnemoScheme;
    using CZGLib.CZG2.MnemoScheme.Elements;
    using CzgServices;
    using Syrotec.AltFXtension;
    using Melrevio.CZGWpfPresentation.Commands;
    using MnemoArt.MnemoSchemeDrawing;
    using MnemoArt.Models;
    using MnemoArt.Properties;
    using MnemoArt.SchemeElementVisuals;
    using MnemoArt.Views;
    using Common;

    /// <summary>
    ///     ViewModel двумерного отображения мнемосхемы.
    /// </summary>
    public class MnemoSchemeViewModel : ViewModelBase
    {
        /// <summary>
        ///     Ширина пиксела на мнемосхеме в пикселах уровня схемы.
        /// </summary>
        public const int PixW = 8;

        /// <summary>
        ///     Высота пиксела на мнемосхеме в пикселах уровня схемы.
        /// </summary>
        public const int PixH = 8;

        /// <summary>
        ///     Список выделенных элементов схемы.
        /// </summary>
        private readonly List<MnemoSchemeElement> _selectedElements = new List<MnemoSchemeElement>();

        /// <summary>
        ///     Элементы мнемосхемы, отображаемые на схеме.
        /// </summary>
        private MnemoSchemeElementList _mnemoSchemeElements;

        /// <summary>
        /// Модель представления текущей страницы.
        /// </summary>
        private MnemoSchemePageVm _currentPageVm;

        /// <summary>
        /// Each command field is created on first access to its property and reused on later
        /// accesses.
        /// </summary>
        private ICommand _addPageCommand;

        private ICommand _deletePageCommand;

        private ICommand _openPreviewCommand;

        /// <summary>
        /// Typed as DelegateCommand rather than ICommand, unlike the other command fields.
        /// </summary>
        private DelegateCommand _removeSelectedSchemeElementsCommand;

        public MnemoSchemeViewModel()
        {
            // Created once here and later only cleared and refilled by the CurrentPageVm setter,
            // so anything holding this list keeps the same instance across page switches.
            CurrentPageElements = new List<MnemoSchemeElement>();
        }

        /// <summary>
        /// Событие запроса отображения текущей страницы
        /// </summary>
        public event EventHandler CurrentPageChanged = (a, b) => { };

        /// <summary>
        ///     Ширина, на которую рассчитано отображение схемы.
        /// </summary>
        public int DisplayWidth { get; set; }

        /// <summary>
        ///     Высота, на которую рассчитано отображение схемы.
        /// </summary>
        public int DisplayHeight { get; set; }

        /// <summary>
        ///     Ширина схемы
        /// </summary>
        public int WCells { get; set; }

        /// <summary>
        ///    Высота схемы
        /// </summary>
        public int HCells { get; set; }

        /// <summary>
        ///     Смещение схемы по оси X
        /// </summary>
        public int SchemeOffsetX { get; set; }

        /// <summary>
        ///     Смещение схемы по оси Y
        /// </summary>
        public int SchemeOffsetY { get; set; }

        /// <summary>
        ///     Элементы мнемосхемы, отображаемые на схеме.
        /// </summary>
        public MnemoSchemeElementList MnemoSchemeElements
        {
            get { return _mnemoSchemeElements; }

            // Rebuilds the page view models and tries to keep the user on the same page index. On
            // the first assignment Pages is still null, so CurrentPageIndex is -1 and the first
            // page is chosen.
            set
            {
                _mnemoSchemeElements = value;

                // Read before Pages is replaced, because CurrentPageIndex looks the current view
                // model up in Pages.
                var prevPageIndex = CurrentPageIndex;

                Pages = _mnemoSchemeElements.Pages.Select(page =>
                {
                    var pageVm = new MnemoSchemePageVm(page);
                    // Each page view model receives the elements whose Page is that model page, so
                    // elements are split between pages by reference to the page object.
                    pageVm.Elements.AddItems(from x in _mnemoSchemeElements where x.Page == page select x);
                    return pageVm;
                }).ToList();

                // Example: if page 2 was current and the new list has 2 pages, index 2 is out of
                // range and the first page is taken. If there are no pages, FirstOrDefault gives
                // null and the setter keeps the old page view model.
                CurrentPageVm = Pages.Count > prevPageIndex && prevPageIndex >= 0
                    ? Pages[prevPageIndex]
                    : Pages.FirstOrDefault();
            }
        }

        /// <summary>
        /// True only when every link from the owner to the LzgBlock is present and MultiPageMnemo
        /// is set. Any missing link gives false instead of an exception.
        /// </summary>
        public bool MultiPageEnabled
        {
            get
            {
                var owner = MnemoSchemeElements.Owner;
                return owner != null && owner.BlockList != null && owner.BlockList.IndicationBlock != null &&
                       owner.BlockList.IndicationBlock.LzgBlock != null &&
                       owner.BlockList.IndicationBlock.LzgBlock.MultiPageMnemo;
            }
        }

        /// <summary>
        ///     Кол-во страниц
        /// </summary>
        public int PagesCount
        {
            get
            {
                // Reports 1 when multi-page mode is off, even if Pages holds more entries.
                return MultiPageEnabled
                    ? Pages.Count
                    : 1;
            }
        }

        /// <summary>
        /// Copy of the current page's elements, refilled on every page switch.
        /// </summary>
        public IList<MnemoSchemeElement> CurrentPageElements { get; private set; }

        /// <summary>
        ///    Список выделенных на схеме элементов
        /// </summary>
        public IEnumerable<MnemoSchemeElement> SelectedElements
        {
            // Returns the backing list itself, so clearing the selection also empties any
            // enumerable a caller took from here earlier.
            get { return _selectedElements; }

            set
            {
                // A null value leaves an empty selection. SchemeElementsSelectionChanged is raised
                // in every case, even when the content is unchanged.
                _selectedElements.Clear();
                if (value != null)
                    _selectedElements.AddRange(value);

                OnSchemeElementsSelectionChanged();
            }
        }

        /// <summary>
        ///    Выделенный на схеме элемент 
        /// </summary>
        public MnemoSchemeElement SelectedElement
        {
            get { return SelectedElements.FirstOrDefault(); }
            // Wraps the single element in a one-item array and goes through the SelectedElements
            // setter, which replaces the whole selection.
            set { SelectedElements = value.Maybe(x => new[] {x}); }
        }

        /// <summary>
        /// Stays null until MnemoSchemeElements is first assigned, and every page member below
        /// relies on it being set.
        /// </summary>
        public IList<MnemoSchemePageVm> Pages { get; private set; }

        /// <summary>
        /// Текущая объект ViewModel, хранящий информацию про текущую страницу
        /// </summary>
        public MnemoSchemePageVm CurrentPageVm
        {
            get { return _currentPageVm; }
            set
            {
                // Null is ignored, so the current page can never be reset to null through this
                // setter.
                if (value == null)
                    return;
                // Assigning the page that is already current does nothing: no refill and no
                // events.
                if (_currentPageVm != null && ReferenceEquals(_currentPageVm, value))
                    return;
                _currentPageVm = value;
                CurrentPageElements.Clear();
                CurrentPageElements.AddItems(_currentPageVm.Elements);

                // CurrentPageChanged is raised after CurrentPageElements is refilled, so handlers
                // see the new page's elements. Property notifications follow afterwards.
                OnCurrentPageChanged();

                UpdatePageProperties();
            }
        }

        public List<MnemoSchemePageListItemVm> MnemoSchemePageNumbers
        {
            // Builds a new list on every read, numbering pages from 1. Example: three pages give
            // items numbered 1, 2 and 3.
            get { return Pages.Select((p, index) => new MnemoSchemePageListItemVm(p, index + 1)).ToList(); }
        }

        /// <summary>
        /// Индекс текущей страницы
        /// </summary>
        public int CurrentPageIndex => Pages?.IndexOf(CurrentPageVm) ?? -1;

        /// <summary>
        /// Событие добавления элемента на схему.
        /// </summary>
        public event EventHandler<SchemeElementEventArgs> SchemeElementAdded;

        /// <summary>
        /// Событие перемещения элемента на схеме.
        /// </summary>
        public event EventHandler<SchemeElementEventArgs> SchemeElementLocationChanged;

        /// <summary>
        /// Событие удаления элемента со схемы.
        /// </summary>
        public event EventHandler<SchemeElementEventArgs> SchemeElementRemoved;

        /// <summary>
        /// Событие изменения выделения на схеме.
        /// </summary>
        public event EventHandler SchemeElementsSelectionChanged;

        #region Команды

        public ICommand AddPageCommand
        {
            get
            {
                return _addPageCommand ??
                       (_addPageCommand = new DelegateCommand(() =>
                           ExecuteCommand(Properties.Resources.MnemoSchemeViewModel_AddPageCommand).Action(() =>
                           {
                               // The model page is added before its view model, so the two page
                               // lists keep the same order and index for index the same pages.
                               var newPage = new MnemoSchemePage();
                               MnemoSchemeElements.Pages.Add(newPage);
                               var newPageVm = new MnemoSchemePageVm(newPage);
                               Pages.Add(newPageVm);
                               // Switching to the new page also raises the page property
                               // notifications through the CurrentPageVm setter.
                               CurrentPageVm = newPageVm;
                           })));
            }
        }

        public ICommand DeletePageCommand
        {
            get
            {
                return _deletePageCommand ??
                       (_deletePageCommand = new DelegateCommand(() =>
                               ExecuteCommand(Properties.Resources.MnemoSchemeViewModel_DeletePageCommand).Action(() =>
                               {
                                   // The index is taken once, before any list changes, and used
                                   // for the model page list, the view model list and the element
                                   // filter.
                                   var deletingPageIndex = CurrentPageIndex;

                                   // Elements of the deleted page are removed from the shared list
                                   // before the page itself is removed.
                                   _mnemoSchemeElements.RemoveRange(
                                       _mnemoSchemeElements.Where(x => x.PageIndex == deletingPageIndex).ToArray());

                                   MnemoSchemeElements.Pages.RemoveAt(deletingPageIndex);
                                   Pages.RemoveAt(deletingPageIndex);

                                   // Selects the page that moved into the deleted slot, or the new
                                   // last page when the last one was deleted. Example: with pages
                                   // 0..2, deleting 2 leaves ElementAtOrDefault(2) null, so page 1
                                   // becomes current. Deleting 0 makes the former page 1 current.
                                   CurrentPageVm = Pages.ElementAtOrDefault(deletingPageIndex) ?? Pages.Last();

                                   UpdatePageProperties();
                               }),
                           () => Pages.Count >= 2));
            }
        }


        public ICommand OpenPreviewCommand
        {
            get
            {
                return _openPreviewCommand ??
                       (_openPreviewCommand = new DelegateCommand(() =>
                       {
                           var preview = new PreviewWindow();
                           var owner = MnemoSchemeElements.Owner;

                           // Without an indication block, fixed defaults are used: x = 0, y = 40,
                           // w = 240 - 0 = 240, h = 320 - 40 = 280. Otherwise all four values come
                           // from the LzgBlock.
                           var x = owner.BlockList.IndicationBlock == null
                               ? 0
                               : owner.BlockList.IndicationBlock.LzgBlock.SchemeOffsetX;
                           var y = owner.BlockList.IndicationBlock == null
                               ? 40
                               : owner.BlockList.IndicationBlock.LzgBlock.SchemeOffsetY;
                           var w = owner.BlockList.IndicationBlock == null
                               ? 240 - x
                               : owner.BlockList.IndicationBlock.LzgBlock.SchemeWidth;
                           var h = owner.BlockList.IndicationBlock == null
                               ? 320 - y
                               : owner.BlockList.IndicationBlock.LzgBlock.SchemeHeight;

                           // Only static elements of the current page are drawn. The filter is
                           // lazy, so CurrentPageIndex is read again for each element when the
                           // painter enumerates it.
                           var staticElements = MnemoSchemeElements
                               .Where(el => el.PageIndex == CurrentPageIndex)
                               .Where(MnemoSchemeElementList.ElementIsStatic);

                           var source = MnemoSchemeBmpPainter.GetSchemeBlackAndWhiteBitmap(staticElements, x, y, w, h);

                           var encoder = new BmpBitmapEncoder();
                           encoder.Frames.Add(BitmapFrame.Create(source));

                           // The bitmap is encoded as BMP into memory and loaded into the preview
                           // while the stream is still open, because the stream is disposed when
                           // the using block ends.
                           using (var s = new System.IO.MemoryStream())
                           {
                               encoder.Save(s);
                               preview.LoadImage(s);
                           }

                           preview.Title = Resources.MnemoSchemeViewModel_OpenPreviewCommand_PreviewTitle;
                           // Shown modally, so the command does not return until the preview
                           // closes.
                           preview.ShowDialog();
                       }));
            }
        }

        public ICommand RemoveSelectedSchemeElementsCommand
        {
            get
            {
                // The second delegate decides whether the command can run. See
                // RemoveSelectedSchemeElementsEnabled.
                return _removeSelectedSchemeElementsCommand ??
                       (_removeSelectedSchemeElementsCommand = new DelegateCommand(
                           RemoveSelectedSchemeElements, RemoveSelectedSchemeElementsEnabled));
            }
        }

        #endregion

        /// <summary>
        ///     Удаляет выделенные элементы мнемосхемы
        /// </summary>
        public void RemoveSelectedSchemeElements()
        {
            // The selection is copied first, because the next line clears the list that
            // SelectedElements returns.
            var removingElements = SelectedElements.ToArray();
            // The selection is emptied, and its change event raised, before the elements are
            // removed.
            SelectedElements = null;
            ExecuteCommand(Properties.Resources.RemoveElementFromMnemoscheme).Action(() => RemoveElements(removingElements));
        }

        public bool RemoveSelectedSchemeElementsEnabled()
        {
            var owner = MnemoSchemeElements.Owner;
            int hostAppType;
            // The host application type is read as an int and cast to CzgGeneratorLicense to
            // compare it with the listed values.
            CzgConfigBase.GetHostAppType(owner, out hostAppType);
            var hostType = (CzgGeneratorLicense) hostAppType;

            // readOnly is true when the host is one of the five listed license types.
            var readOnly = new List<CzgGeneratorLicense>()
            {
                CzgGeneratorLicense.WmfeApplication,
                CzgGeneratorLicense.WmfeWindows,
                CzgGeneratorLicense.OpcServer,
                CzgGeneratorLicense.OpcClient,
                CzgGeneratorLicense.OpcClientService
            }.
            Contains(hostType);

            // Needs a non-empty selection. With a listed host any selection can be removed.
            // Otherwise every selected element must be non-dynamic. Example: one dynamic element
            // in the selection under an unlisted host disables the command.
            return SelectedElements.Any() && (readOnly
                                             || SelectedElements.All(el => (el.IsDynamic == false)));
        }

        /// <summary>
        /// Кнопка "Выбрать следующую страницу"
        /// </summary>
        public void NextPage()
        {
            // Stays on the last page instead of moving past the end.
            if (CurrentPageIndex == Pages.Count - 1)
                return;

            CurrentPageVm = Pages[CurrentPageIndex + 1];
        }

        /// <summary>
        /// Кнопка "Выбрать предыдущую страницу"
        /// </summary>
        public void PreviousPage()
        {
            // Stays on the first page instead of moving before it.
            if (CurrentPageIndex == 0)
                return;

            CurrentPageVm = Pages[CurrentPageIndex - 1];
        }

        /// <summary>
        /// Добавляет элемент схемы.
        /// </summary>
        /// <param name="schemeElement">Добавляемый элемент схемы.</param>
        /// <param name="commandCheck">Добавлять ли элемент без отдельной команды</param>
        public void AddSchemeElement(MnemoSchemeElement schemeElement, bool commandCheck = false)
        {
            // Both branches do the same four steps. commandCheck only decides whether they run
            // directly or inside ExecuteCommand with a label built from the element's name.
            if (commandCheck)
            {
                // The page is assigned first, and the element is grid-aligned before it is added
                // to the shared list and the current page.
                schemeElement.Page = CurrentPageVm.Page;
                AlignToGrid(schemeElement);
                MnemoSchemeElements.Add(schemeElement);
                CurrentPageVm.Elements.Add(schemeElement);
            }
            else
            {
                ExecuteCommand(string.Format(Properties.Resources.AddingElementToMnemoscheme, schemeElement.Name))
                    .Action(() =>
                    {
                        schemeElement.Page = CurrentPageVm.Page;
                        AlignToGrid(schemeElement);
                        MnemoSchemeElements.Add(schemeElement);
                        CurrentPageVm.Elements.Add(schemeElement);
                    });
            }

            // Raised outside the command block in both branches, and followed by selecting only
            // the new element.
            OnSchemeElementAdded(schemeElement);
            SelectedElements = new[] {schemeElement};
        }

        /// <summary>
        ///     Добавляет элементы схемы с учётом смещения их координат на заданную величину.
        /// </summary>
        /// <param name="schemeElements">Вставляемые элементы схемы.</param>
        /// <param name="dx">Горизонтальное смещение координат элементов схемы.</param>
        /// <param name="dy">Вертикальное смещение координат элементов схемы.</param>
        public List<MnemoSchemeElement> PasteSchemeElements(IEnumerable<MnemoSchemeElement> schemeElements, int dx,
            int dy)
        {
            var pastedElements = new List<MnemoSchemeElement>();
            ExecuteCommand(Properties.Resources.AddingElementsFromBufferToMnemo).Action(() =>
            {
                var owner = MnemoSchemeElements.Owner;
                int hostAppType;
                CzgConfigBase.GetHostAppType(owner, out hostAppType);
                var hostType = (CzgGeneratorLicense) hostAppType;

                // Same host check as RemoveSelectedSchemeElementsEnabled. With an unlisted host,
                // dynamic elements in the clipboard set are skipped without notice.
                var readOnly = new List<CzgGeneratorLicense>()
                {
                    CzgGeneratorLicense.WmfeApplication,
                    CzgGeneratorLicense.WmfeWindows,
                    CzgGeneratorLicense.OpcServer,
                    CzgGeneratorLicense.OpcClient,
                    CzgGeneratorLicense.OpcClientService
                }.Contains(hostType);

                foreach (var elem in schemeElements)
                {
                    if (!readOnly && elem.IsDynamic)
                        continue;

                    // The source elements are left unchanged. Each clone is shifted and placed on
                    // the current page without grid alignment. Example: a clone of an element at
                    // (16, 24) with dx = 8, dy = 0 lands at (24, 24).
                    var pasted = elem.Clone();
                    pasted.X += dx;
                    pasted.Y += dy;
                    pasted.Page = CurrentPageVm.Page;
                    MnemoSchemeElements.Add(pasted);
                    CurrentPageVm.Elements.Add(pasted);
                    pastedElements.Add(pasted);

                    OnSchemeElementAdded(pasted);
                }
            });

            // Holds only the elements actually pasted, so it can be shorter than the input or
            // empty.
            return pastedElements;
        }

        /// <summary>
        ///     Изменяет размер шрифта визуализатора элемента-надписи.
        /// </summary>
        /// <param name="labelVisual">Визуализатор элемента-надписи.</param>
        public void ChangeLabelElementFont(LabelVisual labelVisual)
        {
            // Anything other than a LabelElement, or a size equal to the visual's FSize, returns
            // before a command is started.
            var element = labelVisual.SchemeElement as LabelElement;

            if (element == null || element.FontSize.Equals(labelVisual.FSize))
                return;

            ExecuteCommand(Properties.Resources.ChangingFontOfElement).Action(() => { element.FontSize = labelVisual.FSize; });
        }

        /// <summary>
        ///     Позиционирует элемент в сетке координат мнемосхемы.
        /// </summary>
        /// <param name="element">Позиционируемый элемент.</param>
        public void AlignToGrid(MnemoSchemeElement element)
        {
            // Grid size in cells. Example: DisplayWidth 240 gives w = 240 / 8 = 30 columns.
            var w = DisplayWidth / PixW;
            var h = DisplayHeight / PixH;

            var posx = element.X;
            var posy = element.Y;

            // Only MeasureElement positions are snapped. Other elements keep X and Y and are only
            // written through their visual and read back below.
            if (element is MeasureElement)
            {
                // Integer division rounds the position down to a cell, clamps it to 0..w-1, then
                // converts it back to pixels. Example: with w = 30, X = 250 gives 31, clamped to
                // 29, so X becomes 232.
                posx /= PixW;
                posx = Math.Min(w - 1, Math.Max(posx, 0))*PixW;

                posy /= PixH;
                // The row is clamped to at least 1, so a measure element is never placed in row 0.
                // Example: Y = 3 gives 0, raised to 1, so Y becomes 8.
                posy = Math.Min(h - 1, Math.Max(posy, 1))*PixH;
            }

            var elementVisual = element.ElementVisualScheme as SchemeElementVisual;

            // With no SchemeElementVisual, the element's coordinates are left untouched, even for
            // a measure element.
            if (elementVisual != null)
            {
                //Позиционирование элемента в сетке.
                elementVisual.PosX = posx;
                elementVisual.PosY = posy;

                //Обновление координат в элементе мнемосхемы.
                element.X = (int) elementVisual.PosX;
                element.Y = (int) elementVisual.PosY;
            }
        }

        /// <summary>
        ///     Перемещает выбранные элементы мнемосхемы.
        /// </summary>
        /// <param name="selectedElements">Список выделенных элементов мнемосхемы.</param>
        /// <param name="x">Смещение по технологической оси X.</param>
        /// <param name="y">Смещение по технологической оси Y.</param>
        public void MoveSelectedSchemeElements(MnemoSchemeElement[] selectedElements, int x, int y)
        {
            // A zero offset returns at once, with no command and no events.
            if (x == 0 && y == 0)
                return;

            ExecuteCommand(Properties.Resources.MovingElementsAtMnemoscheme).Action(() =>
            {
                foreach (var el in selectedElements)
                {
                    var measureEl = el is MeasureElement;
                    // For measure elements a step of +1 becomes a full cell (PixW or PixH). Any
                    // other value, including -1, is applied as it is and then snapped by
                    // AlignToGrid. Example: a measure element at X = 16 moved by -1 goes to 15,
                    // which snaps down to 8.
                    el.X += measureEl && x == +1 ? PixW : x;
                    el.Y += measureEl && y == +1 ? PixH : y;

                    AlignToGrid(el);
                }
            });

            // Оповестить View об изменениях координат и размера выделенных элементов.
            foreach (var el in selectedElements)
                OnSchemeElementLocationChanged(el);
        }

        /// <summary>
        ///     Группирует выделенные элементы схемы
        /// </summary>
        public void GroupSelectedElements()
        {
            var selectedElements = new List<MnemoSchemeElement>();
            UserElement userElement = null;

            ExecuteCommand(Properties.Resources.GroupingElementsInMnemoscheme).Action(() =>
            {
                // Ungroup replaces any selected groups with their children in the selection, so
                // the grouping below is built from flat elements.
                Ungroup(); //Если в группе находятся группированные элементы, сначала разгруппируем их

                selectedElements = SelectedElements.ToList();
                var childElems = selectedElements.SelectMany(item => item is UserElement
                    ? UngroupUserElement((UserElement) item) : new[] {item}).ToList();
                userElement = new UserElement();

                // The group origin is the smallest X and Y among the children, and the children
                // are shifted to be relative to it. Example: children at (40, 16) and (24, 32)
                // give a group at (24, 16) with children at (16, 0) and (0, 16).
                var left = childElems.Select(x => x.X).Min();
                var top = childElems.Select(x => x.Y).Min();

                childElems.ForEach(x =>
                {
                    x.X -= left;
                    x.Y -= top;
                });

                // The group takes the selected elements. Width and Height are copied from Bounds
                // after the children are added and shifted.
                userElement.Elements.AddRange(selectedElements);
                userElement.X = left;
                userElement.Y = top;
                userElement.Width = userElement.Bounds.Width;
                userElement.Height = userElement.Bounds.Height;
                userElement.Page = CurrentPageVm.Page;

                // The children leave the shared list and the group takes their place, and
                // removed/added events follow in that order.
                MnemoSchemeElements.RemoveRange(selectedElements);
                MnemoSchemeElements.Add(userElement);

                foreach (var el in selectedElements)
                {
                    OnSchemeElementRemoved(el);
                }

                OnSchemeElementAdded(userElement);

                // The page view model's element list is rebuilt from the model page rather than
                // edited item by item.
                CurrentPageVm.Elements = CurrentPageVm.Page.Elements.ToList();

                var userElementVisual = userElement.ElementVisualScheme as UserElementVisual;

                if (userElementVisual != null)
                {
                    // Child visuals are set to the children's coordinates, now relative to the
                    // group, before the group image is redrawn.
                    userElementVisual.SchemeElement.Elements.Each(elem =>
                    {
                        var elementVisual = elem.ElementVisualScheme as SchemeElementVisual;

                        if (elementVisual != null)
                        {
                            elementVisual.PosX = elem.X;
                            elementVisual.PosY = elem.Y;
                        }
                    });

                    userElementVisual.UpdateImage();
                }
            });

            // userElement is declared outside the action so it can be selected here once the
            // command block has run.
            SelectedElements = new[] {userElement};
        }

        /// <summary>
        ///     Раскрывает выделенные элементы схемы из предыдущей группировки
        /// </summary>
        public void UngroupSelectedElements()
        {
            ExecuteCommand(Properties.Resources.UngroupElementsOfMnemoscheme).Action(() =>
            {
                Ungroup();
            });
        }

        /// <summary>
        /// Notifies every page-related property, including the computed PagesCount and
        /// MnemoSchemePageNumbers.
        /// </summary>
        private void UpdatePageProperties()
        {
            NotifyPropertyChanged(nameof(Pages));
            NotifyPropertyChanged(nameof(MnemoSchemePageNumbers));
            NotifyPropertyChanged(nameof(CurrentPageVm));
            NotifyPropertyChanged(nameof(PagesCount));
        }

        /// <summary>
        ///     Проверяет нужно ли корректировать перемещение, связанно с выходом элемента за границу схемы
        /// </summary>
        /// <param name="schemeElementVisuals">Рассматриваемый элемент</param>
        /// <param name="point">Перемещения элемента</param>
        /// <returns>Корректированное перемещение</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
            Justification =
                "Нужно упростить. На данный момент: не делаем, т.к. непонятна реализация функционала группированных элементов"
            )]
        public Point CheckMovementSelectedSchemeElements(IEnumerable<SchemeElementVisual> schemeElementVisuals,
            Point point)
        {
            // Each visual is tested at its proposed position, and a blocked axis stays zero for
            // all later items. One element at an edge therefore stops that axis for the whole
            // selection.
            foreach (var item in schemeElementVisuals)
            {
                var findPos = item.FindRotatedRect(new Point(item.PosX + point.X, item.PosY + point.Y), 0);

                var shiftLine = new Point(0, 0);
                // Buses and lines may cross the scheme edge by half their length. For a bus that
                // is half its height, for a line half its width, rotated by the element angle.
                var shiftBus = item as BusVisual != null;

                if (shiftBus || item as LineVisual != null)
                {
                    var rotate = new RotateTransform(item.SchemeElement.RotationAngle);
                    shiftLine = rotate.Transform(new Point(shiftBus ? 0 : item.SchemeElement.Bounds.Width/2,
                        shiftBus ? item.SchemeElement.Bounds.Height/2 : 0));
                    shiftLine = new Point(Math.Abs((int) shiftLine.X), Math.Abs((int) shiftLine.Y));
                }

                // Horizontal limits run from -shift.X to WCells + shift.X. Crossing either limit
                // cancels only the X component of the movement.
                if (findPos.Right > (WCells + shiftLine.X)
                    || findPos.Left < -shiftLine.X)
                {
                    point.X = 0;
                }
                // Vertical limits run from -shift.Y to HCells + shift.Y and are checked on their
                // own, so movement along one axis can still go through.
                if (findPos.Top < -shiftLine.Y
                    || findPos.Bottom > (HCells + shiftLine.Y))
                {
                    point.Y = 0;
                }
            }

            return point;
        }

        /// <summary>
        /// раскрывает все выделенные элементы
        /// </summary>
        internal void Ungroup()
        {
            // Works on a copy of the selection. Groups are taken out of it and their children,
            // converted to absolute coordinates, are put in.
            List<MnemoSchemeElement> selectedElements = SelectedElements.ToList();
            var ungroupedElemnts = selectedElements.OfType<UserElement>().ToList();

            selectedElements.RemoveAll(x => ungroupedElemnts.Contains(x));
            var childElems = ungroupedElemnts.SelectMany(UngroupUserElement).ToList();

            // Children are moved to the current page, whatever page the group had.
            childElems.ForEach(elem => elem.Page = CurrentPageVm.Page);
            selectedElements.AddRange(childElems);

            // Groups are removed before their children are added to the shared list, and the
            // events follow that order: removed for groups, then added per child.
            MnemoSchemeElements.RemoveRange(ungroupedElemnts);

            // Clears the visual scheme of the children before they are added back as standalone
            // elements.
            _mnemoSchemeElements.ClearElementVisualScheme(childElems);

            foreach (var el in ungroupedElemnts)
                OnSchemeElementRemoved(el);

            foreach (var el in childElems)
            {
                MnemoSchemeElements.Add(el);
                OnSchemeElementAdded(el);
            }
            CurrentPageVm.Elements = CurrentPageVm.Page.Elements.ToList();
            // The new selection is the former non-group elements plus all freed children.
            SelectedElements = selectedElements;
        }

        /// <summary>
        /// The elements are removed from the shared list and the current page view model before any
        /// SchemeElementRemoved handler runs.
        /// </summary>
        internal void RemoveElements(IList<MnemoSchemeElement> childElements)
        {
            MnemoSchemeElements.RemoveRange(childElements);
            CurrentPageVm.Elements.RemoveItems(childElements);

            foreach (var element in childElements)
            {
                OnSchemeElementRemoved(element);
            }
        }

        /// <summary>
        ///     Раскрывает группу элементов
        /// </summary>
        /// <param name="userElement">Группа, которую нужно раскрыть</param>
        /// <returns>Элементы группы</returns>
        private static IEnumerable<MnemoSchemeElement> UngroupUserElement(UserElement userElement)
        {
            // The list is a new copy, but the elements in it are the group's own objects, so their
            // coordinates are changed in place. Example: a group at (24, 16) turns a child at (16,
            // 0) into (40, 16).
            var result = userElement.Elements.ToList();
            result.ForEach(x =>
            {
                x.X += userElement.X;
                x.Y += userElement.Y;
            });
            return result;
        }

        /// <summary>
        /// Оповещает о добавлении элемента на схему.
        /// </summary>
        /// <param name="schemeElement">Элемент схемы.</param>
        private void OnSchemeElementAdded(MnemoSchemeElement schemeElement)
        {
            // A null element throws before any handler runs. With no subscribers nothing is
            // raised.
            if (schemeElement == null)
                throw new ArgumentNullException(nameof(schemeElement));
            SchemeElementAdded?.Invoke(this, new SchemeElementEventArgs(schemeElement));
        }

        /// <summary>
        /// Оповещает об изменении координат элемента схемы.
        /// </summary>
        /// <param name="schemeElement">Элемент схемы.</param>
        private void OnSchemeElementLocationChanged(MnemoSchemeElement schemeElement)
        {
            if (schemeElement == null)
                throw new ArgumentNullException(nameof(schemeElement));
            SchemeElementLocationChanged?.Invoke(this, new SchemeElementEventArgs(schemeElement));
        }

        /// <summary>
        /// Оповещает об удалении элемента со схемы.
        /// </summary>
        /// <param name="schemeElement">Элемент схемы.</param>
        private void OnSchemeElementRemoved(MnemoSchemeElement schemeElement)
        {
            if (schemeElement == null)
                throw new ArgumentNullException(nameof(schemeElement));
            SchemeElementRemoved?.Invoke(this, new SchemeElementEventArgs(schemeElement));
        }

        /// <summary>
        /// Оповещает об изменении выделенных элементов схемы.
        /// </summary>
        private void OnSchemeElementsSelectionChanged()
        {
            SchemeElementsSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnCurrentPageChanged()
        {
            // Invoked without a null check, which works because the event is initialized with an
            // empty handler.
            CurrentPageChanged(this, EventArgs.Empty);
        }
    }
}
