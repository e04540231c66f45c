/*
 * Page that shows a logic scheme and lets the user search its blocks. Built from a scheme, it
 * rebuilds its LogicViewModel on a full update; built from an existing LogicViewModel for user
 * forms, it keeps that one. Update decides whether a rebuild is needed and keeps the zoom level
 * across it, and timer ticks refresh live state through the current Logic. Search fills a list of
 * matches; NextFound and PrevFound then cycle through it, with CurrentElement moving the found
 * highlight.
 */
using Arm4.Utilites;
using Arm4.Model;
using Cfg.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Arm4.View
{
  /// <summary>
  /// Страница для Инженерной подсистемы
  /// </summary>
  internal class LogicPageViewModel : PageViewModel
  {
    /// <summary>
    /// Схема логики
    /// </summary>
    private LogicScheme _scheme;

    /// <summary>
    /// Группа для отображения в логическом виде управления, выключателя
    /// </summary>
    private readonly string _group;

    /// <summary>
    /// Экземпляр логики для пользовательских форм
    /// </summary>
    private readonly bool _isUserElement;

    /// <summary>
    /// Флаг, что поиск включен
    /// </summary>
    public bool _isOpenSearchPanel;

    /// <summary>
    /// Текущий найденный блок
    /// </summary>
    private PrimitiveViewModel _currentElement;

    public SearchLogicMode _searchMode = SearchLogicMode.SearchByElement;

    /// <summary>
    /// Логика
    /// </summary>
    public LogicViewModel Logic { get; private set; }

    /// <summary>
    /// Флаг, что поиск включен
    /// </summary>
    public bool IsOpenSearchPanel
    {
      get => _isOpenSearchPanel;
      set
      {
        _isOpenSearchPanel = value;
        OnPropertyChanged("IsOpenSearchPanel");
      }
    }

    /// <summary>
    /// Способ поиска: по имени блока или по адресу контакта
    /// </summary>
    public SearchLogicMode SearchMode
    {
      get { return _searchMode; }
      set
      {
        if (_searchMode == value) return;
        _searchMode = value;
        OnPropertyChanged("SearchMode");
        OnPropertyChanged("SearchModeName");
      }
    }

    /// <summary>
    /// Список найденных элементов
    /// </summary>
    private List<PrimitiveViewModel> _foundElements = new List<PrimitiveViewModel>();

    /// <summary>
    /// Текущий найденный блок
    /// </summary>
    private PrimitiveViewModel CurrentElement
    {
      get => _currentElement;
      set
      {
        // The previous match loses its highlight before the new one gets it, so only the current
        // match set through here is marked.
        if (_currentElement != null)
          _currentElement.FoundState = false;
        _currentElement = value;
        if (_currentElement != null)
          _currentElement.FoundState = true;
        OnPropertyChanged("CurrentElementIndex");
      }
    }

    /// <summary>
    /// One-based position for display; it is 0 when there is no current match, since IndexOf
    /// returns -1.
    /// </summary>
    public int CurrentElementIndex => _foundElements.IndexOf(CurrentElement) + 1;

    public bool SearchUpDownEnabled => _foundElements.Count > 1;

    public int FoundElementsCount => _foundElements.Count;

    public string SearchModeName => SearchMode == SearchLogicMode.SearchByElement ? Resources.ByElement : Resources.ByAddress;

    public LogicPageViewModel(LogicScheme scheme, string group = null)
    {
      _scheme = scheme;
      _group = group;
    }

    public LogicPageViewModel(LogicViewModel logicViewModel)
    {
      Logic = logicViewModel;
      _isUserElement = true;
    }

    public override void Update()
    {
      try
      {
        Logging.TraceUser("Page selected: " + Title);
        // Skips the rebuild when the page was already built, is not set to always update, and the
        // scheme reports no changed element; a missing scheme counts as unchanged.
        if (IsUpdated && !IsAlwaysUpdate && !(_scheme?.HasElementChanged ?? false))
          return;

        // The zoom index is read from the old Logic before OnUpdate may replace it, then applied
        // to the new one.
        var isLogicDraw = Logic?.ScaleIndex;
        IsUpdated = true;
        OnUpdate();
        if (isLogicDraw != null)
          Logic.SetScaleIndex((int)isLogicDraw);

        // The change flag is cleared only after OnUpdate returns, so it stays set if the rebuild
        // throws.
        if (_scheme != null)
          _scheme.HasElementChanged = false;
      }
      catch (Exception e)
      {
        Logging.ErrorVisible(string.Format(Resources.ErrorUpdatingNodes01, Title, e.Message), e);

        // Exceptions marked INotSendServerException are logged and shown but not sent to the
        // server.
        if (!(e is INotSendServerException))
          SendServer.Send(e);
      }
    }

    protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
    {
      // User-form pages keep the LogicViewModel they were given; scheme pages build a new one,
      // limited to the group when one was set.
      if (!_isUserElement)
        Logic = _group != null ? new LogicViewModel(_scheme, _group) : new LogicViewModel(_scheme, IsSlowLogic);

      OnPropertyChanged(() => Logic);
    }

    protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap) => Logic?.UpdateState(connection);

    /// <summary>
    /// Поиск по имени/адресу, isFullParity = true - поиск с использованием * и ?
    /// </summary>
    /// <param name="name"></param>
    /// <param name="isFullParity"></param>
    /// <returns></returns>
    public PrimitiveViewModel Search(string name, bool isFullParity)
    {
      if (string.IsNullOrWhiteSpace(name))
      {
        // A blank query clears the results and the highlight.
        _foundElements.Clear();
        CurrentElement = null;
      }
      else
      {
        switch (SearchMode)
        {
          case SearchLogicMode.SearchByElement:
            // Поиск по имени
            IEnumerable<PrimitiveViewModel> foundBlocks = Logic.GetListLogicElementsByName(name, isFullParity);
            // Each element found by name is replaced by the first rectangle whose scheme element
            // has the found element's scheme element as parent; found elements with no such
            // rectangle are dropped.
            _foundElements = foundBlocks.Select(e => Logic.Elements.OfType<RectViewModel>().FirstOrDefault(r => r.SchemeElement.Parent == e.SchemeElement)).Where(p => p != null).ToList<PrimitiveViewModel>();
            break;
          case SearchLogicMode.SearchByLabel:
            // Поиск по адресу
            _foundElements = Logic.GetBlockConnectorsByLabelMask(name, isFullParity).ToList();
            break;
        }
        // The first match becomes current, or null when nothing matched.
        CurrentElement = _foundElements.FirstOrDefault();
      }
      OnPropertyChanged("SearchUpDownEnabled");
      OnPropertyChanged("FoundElementsCount");
      return CurrentElement;
    }

    /// <summary>
    /// Следующий найденный блок
    /// </summary>
    /// <returns></returns>
    internal PrimitiveViewModel NextFound()
    {
      int index = _foundElements.IndexOf(CurrentElement);
      // Wraps around: with three matches, stepping on from the third returns the first. With no
      // current match, index -1 selects the first.
      CurrentElement = index == _foundElements.Count - 1 ? _foundElements.First() : _foundElements[index + 1];
      return CurrentElement;
    }

    /// <summary>
    /// Предыдущий найденный блок
    /// </summary>
    /// <returns></returns>
    internal PrimitiveViewModel PrevFound()
    {
      int index = _foundElements.IndexOf(CurrentElement);
      // Wraps backward: from the first match, or with none current, it goes to the last; an empty
      // list gives null.
      CurrentElement = index <= 0 ? _foundElements.LastOrDefault() : _foundElements[index - 1];
      return CurrentElement;
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);

      // Disposes the Logic view model and drops the references to the scheme and the search
      // results.
      Logic?.Dispose();
      Logic = null;
      _scheme = null;
      _currentElement = null;
      _foundElements = null;
    }
  }
}
