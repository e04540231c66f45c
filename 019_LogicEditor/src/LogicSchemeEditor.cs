using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using LogicEditor.Classes;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using NLog;
using Syrotec.AltFXtension;

namespace LogicEditor
{
    /// <summary>
    /// Форма логической схемы.
    /// </summary>
    public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
    {
        /// <summary>
        /// Событие, возникающее при необходимости редактирования элемента у которого есть специальные свойства
        /// </summary>
        public event EditUserElementSettingsEventHandler EditUserElementSettingsHandler;

        /// <summary>
        /// Событие, возникающее при необходимости открыть свойства блока функции
        /// </summary>
        public event OpenFuncBlockPropsWindowsEventHandler OpenFuncBlockPropsWindowsHandler;

        /// <summary>
        /// Конфигурация устройства, для которого создается схема.
        /// </summary>
        public CzgConfigBase CZGConfig
        {
            get { return czgConfig; }
            protected set
            {
                // The field is set before UpdateLicense because licence detection reads czgConfig
                // and CZGConfig.
                czgConfig = value;
                UpdateLicense();
            }
        }

        private bool GroupSelected
        {
            // A group means two or more selected elements; one element is a single selection.
            get { return _selectedElements.Count > 1; }
        }

        /// <summary>
        /// Текущий элемент схемы.
        /// </summary>
        protected LogicSchemeElement CurrentElement
        {
            get { return _currentElement; }
            set
            {
                _currentElement = value;
                // The element gets a back reference to this editor before it is selected, so
                // selection code can reach the editor.
                if (_currentElement != null) _currentElement.LgcSchemeEditor = this;
                // While search results exist the element is selected as part of the found set;
                // otherwise selection is replaced by this element alone.
                if (_foundElements != null && _foundElements.Any())
                    SelectElement(_currentElement, false, true);
                else
                    SelectElement(_currentElement, true, false);
            }
        }

        /// <summary>
        /// Версия программируемой схемы.
        /// </summary>
        private LogicSchemeVersion LogicSchemeVersion
        {
            get
            {
                // Only the main scheme stores its version; a subscheme takes it from its parent
                // editor, and a root without one uses the default version.
                var mainSchemeEditor = LogicScheme as MainLogicScheme;
                if (mainSchemeEditor != null)
                    return mainSchemeEditor.LogicSchemeVersion;

                return ParentSchemeEditor != null
                           ? ParentSchemeEditor.LogicSchemeVersion
                           : LogicSchemeVersion.Defaultversion;
            }
        }

        /// <summary>
        /// Количество входов.
        /// </summary>
        private int InCount
        {
            get { return InElements.Count(); }
        }

        /// <summary>
        /// Количество выходов.
        /// </summary>
        private int OutCount
        {
            // OutElements already keeps only outputs, so the extra IsOut test does not change the
            // count.
            get { return OutElements.Count(x => x.IsOut); }
        }

        /// <summary>
        /// Все элементы входа-выхода.
        /// </summary>
        private IEnumerable<InOutElement> InOutElements
        {
            get { return Elements.OfType<InOutElement>(); }
        }

        /// <summary>
        /// Все входы.
        /// </summary>
        private IEnumerable<InOutElement> InElements
        {
            get { return InOutElements.Where(x => x.IsIn); }
        }

        /// <summary>
        /// Все выходы.
        /// </summary>
        private IEnumerable<InOutElement> OutElements
        {
            get { return InOutElements.Where(x => x.IsOut); }
        }

        /// <summary>
        /// Карандаш, используемый для отрисовки сетки.
        /// </summary>
        private Pen GridPen { get; set; }

        /// <summary>
        /// В схему можно добавлять жесткую логику.
        /// </summary>
        public bool EnabledHardLogic { get; set; }

        /// <summary>
        /// В схему можно добавлять гибкую логику.
        /// </summary>
        public bool EnabledFlexLogic { get; set; }

        /// <summary>
        /// Определяет, находимся ли мы в режиме симуляции или эмуляции.
        /// </summary>
        public bool InEmulationMode
        {
            get
            {
                return SchemeEditorState.In(LogicSchemeEditorState.Emulation, LogicSchemeEditorState.EmulationReadOnly,
                                            LogicSchemeEditorState.Simulation);
            }
        }

        /// <summary>
        /// Список в формате Czg2.
        /// </summary>
        public virtual Melrevio.CZGLib.CZG2.Logic.CzgLogicElementsList2 LogicElements
        {
            get
            {
                var czgConfig2 = CZGConfig as Melrevio.CZGLib.CZG2.CzgConfig2;
                return czgConfig2 != null ? czgConfig2.LogicElements : null;
            }
        }

        /// <summary>
        /// Возвращает контейнер если такой имеется на схеме
        /// </summary>
        public FlexLogicContainer FlexContainer
        {
            // Only the first flexible logic container is returned; null when the scheme has none.
            get { return Elements.OfType<FlexLogicContainer>().FirstOrDefault(); }
        }

        public string FileName
        {
            get { return _fileName; }
            protected set
            {
                _fileName = value;
                OnFileNameChanged();
            }
        }

        /// <summary>
        /// Грани объекта используються для привязки
        /// </summary>
        public bool GridUsed { get; set; }

        /// <summary>
        /// Версия контроллера, для которого создается схема.
        /// </summary>
        public LogicSchemeOwnerProjectType OwnerProjectType { get; protected set; }

        /// <summary>
        /// Обновление значения графического контекста для панели схемы.
        /// </summary>
        internal void CreateElementEditorCanvas()
        {
            // The new Graphics is made before the old one is disposed, so _canvas never refers to
            // a disposed object while it is swapped.
            var oldCanvas = _canvas;
            _canvas = panelCanvas.CreateGraphics();
            if (oldCanvas != null) oldCanvas.Dispose();
        }

        /// <summary>
        /// Масштабирующий коэффициент схемы.
        /// </summary>
        public float SchemeScaleFactor
        {
            get { return _schemeScaleFactor; }
            set
            {
                var val = value;

                // The scale is clamped to 0.1..2 before comparing, so 5 becomes 2 and 0.05 becomes
                // 0.1; a clamped value equal to the current one changes nothing and skips the
                // redraw.
                if (val > 2) val = 2;
                if (val < 0.1) val = 0.1f;

                if (_schemeScaleFactor.Equals(val)) return;

                // Detaching before attaching keeps exactly one subscription however often the
                // scale changes, so the combo box handler never runs twice.
                tlStrpCmbBxSchemeScale.SelectedIndexChanged -= tlStrpCmbBxSchemeScale_SelectedIndexChanged;
                tlStrpCmbBxSchemeScale.SelectedIndexChanged += tlStrpCmbBxSchemeScale_SelectedIndexChanged;

                _schemeScaleFactor = val;

                UpdateSchemeCanvasSize();
                UpdateSchemeView();
            }
        }

        /// <summary>
        /// Родительский элемент схемы.
        /// </summary>
        public LogicalElement SchemeParentElement
        {
            get { return _schemeParentElement; }
            set
            {
                // The parent element must exist and own a subscheme; assigning the same element
                // again raises no change notification.
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Subscheme == null)
                    throw new ArgumentException("Element has no subscheme.");
                if (_schemeParentElement == value) return;

                _schemeParentElement = value;
                OnSchemeParentElementChanged();
            }
        }

        /// <summary>
        /// Режим окна.
        /// </summary>
        public SchemeMode Mode
        {
            get { return _schemeMode; }
            set
            {
                _schemeMode = value;
                OnSchemeModeChanged();
            }
        }

        /// <summary>
        /// Состояния редактора схем.
        /// </summary>
        public LogicSchemeEditorState SchemeEditorState
        {
            get { return _schemeEditorState; }
            protected set
            {
                // Setting the same state again does nothing, so OnLogicSchemeEditorStateChanged
                // runs only on a real change.
                if (value == _schemeEditorState) return;

                _schemeEditorState = value;
                OnLogicSchemeEditorStateChanged();
            }
        }

        /// <summary>
        /// Параметры отображения
        /// </summary>
        public LogicLibrary LogicLibrary { get; set; }

        ///<summary>
        /// Подтверждения для закрытия не нужны
        ///</summary>
        public bool NotAskOnClose { get; set; }

        /// <summary>
        /// Индикатор, определяющий были ли внесены изменения в схему или нет.
        /// </summary>
        public bool SchemeChanged
        {
            // Reads and writes the flag on the scheme itself, so replacing LogicScheme resets it
            // to the new scheme's value.
            get { return LogicScheme.SchemeChanged; }
            set { LogicScheme.SchemeChanged = value; }
        }

        public TreeView LibraryTreeView { get; set; }

        /// <summary>
        /// Редактор родительской схемы.
        /// </summary>
        public LogicSchemeEditor ParentSchemeEditor { get; private set; }

        /// <summary>
        /// Список элементов, находящихся на схеме.
        /// </summary>
        public LogicElementsList Elements
        {
            // Null until a scheme is assigned; the constructor always assigns one.
            get { return LogicScheme == null ? null : LogicScheme.Elements; }
        }

        /// <summary>
        /// Выбрана версия схемы.
        /// </summary>
        public bool SchemeVersionSelected { get; set; }

        /// <summary>
        /// Требуется ли после компиляции сделать резервную копию скомпилирванной схемы
        /// </summary>
        public bool BackUpFileBeforSaving { get; set; }

        /// <summary>
        /// Логическая схема.
        /// </summary>
        public LogicScheme LogicScheme
        {
            get { return _logicScheme; }
            protected set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                // The handler is removed from the previous scheme so a replaced scheme can no
                // longer trigger redraws of this editor.
                if (_logicScheme != null)
                    _logicScheme.LogicSchemeRegionChanged -= LogicSchemeOnRegionChanged;

                _logicScheme = value;

                _logicScheme.LogicSchemeRegionChanged += LogicSchemeOnRegionChanged;
                UpdateSchemeCanvasSize();
            }
        }

        private void LogicSchemeOnRegionChanged(Rectangle rectangle)
        {
            // Region redraws are suppressed while the scheme is being saved.
            if (!_isSave)
                UpdateSchemeView(rectangle);
        }

        public CzgGeneratorLicense License { get; set; }

        /// <summary>
        /// обновляет лицензию
        /// </summary>
        public void UpdateLicense()
        {
            int hostType;
            // GetHostAppType returns the host type and, through the out argument, the licence
            // value, which is cast straight to CzgGeneratorLicense.
            HostApplicationType = (HostApplicationType)CzgConfigBase.GetHostAppType(czgConfig, out hostType);
            License = (CzgGeneratorLicense)hostType;

            // The map indexer throws if the host type has no entry, so the ContainsKey check below
            // never protects this first lookup.
            _configuratorMode = Melrevio.Common.Common.GetConfiguratorModeMap()[HostApplicationType];
            // For the md mode on any host other than CZGGenerator3DAC the mode is looked up again,
            // falling back to v4 when the host type is missing.
            if (_configuratorMode == Melrevio.Common.Common.ConfiguratorMode.md && HostApplicationType != HostApplicationType.CZGGenerator3DAC)
                _configuratorMode = Melrevio.Common.Common.GetConfiguratorModeMap().ContainsKey(HostApplicationType) ? Melrevio.Common.Common.GetConfiguratorModeMap()[HostApplicationType] : Melrevio.Common.Common.ConfiguratorMode.v4;


            bool editHardLogic = CZGConfig != null && CZGConfig.Project.EditHardLogic;
            // AdvMini and CzgView licences always make the scheme read-only; StdMini does so only
            // when the project forbids editing hard logic or there is no configuration.
            ReadOnlyState = new[] { CzgGeneratorLicense.AdvMini, CzgGeneratorLicense.CzgView }.Contains(License) ||
                            License == CzgGeneratorLicense.StdMini && !editHardLogic;
        }

        public virtual HostApplicationType HostApplicationType { get; set; }

        /// <summary>
        /// Имя файла из которого была прочитана логическая схема.
        /// </summary>
        public string BackFileName { get; set; }

        /// <summary>
        /// Тип логической схемы.
        /// </summary>
        public virtual LogicType LogicType { get; protected set; } = LogicType.FP;

        #region Designer Variables

        private readonly Hashtable _accelHash = new Hashtable();

        /// <summary>
        /// Для запоминания структуры класса на экране в момент перехода
        /// в другие классы
        /// </summary>
        /// 
        private Bitmap _drawBuffer = null;

        /// <summary>
        /// Горизонтальные координаты мыши
        /// </summary>
        private int pageX = 0;

        /// <summary>
        /// Вертикальные координаты мыши
        /// </summary>
        private int pageY = 0;

        /// <summary>
        /// Отвечает за обработку ошибок
        /// </summary>
        private readonly Logger Log = LogManager.GetLogger("Melrevio.CZGGenerator");

        private PrimitiveType _primitiveToDraw = PrimitiveType.None;

        /// <summary>
        /// определяет позицию курсора мыши
        /// </summary>
        private MousePos _mousePosCursor = MousePos.None;

        public int GridSizeHoriz = 10;

        public int GridSizeVert = 10;

        private readonly Dictionary<LogicSchemeObject, LogicSchemeEditor> _elementSubschemeEditors =
            new Dictionary<LogicSchemeObject, LogicSchemeEditor>();

        protected readonly SelectedPrimitiveCollection _selectedElements = new SelectedPrimitiveCollection();

        public List<LogicSchemeElement> SelectedElementsOld = new List<LogicSchemeElement>();

        private readonly Type[] _notSelectingElements = new[] {typeof (HiddenContainer), typeof (CalculationBlockContainer)};

        public LogicFileModel LogicFileModelInArh = new LogicFileModel();

        #endregion

        /// <summary>
        /// Идет сохранение схемы.
        /// </summary>
        private bool _isSave;

        private const int FilterIndexXmlFiles = 1;

        private const int FilterIndexLogFiles = 2;

        private const int FilterIndexLogic8Files = 3;

        private const string NotUseConnectorBoolColumn = "ColumnNotUse";

        /// <summary>
        /// Below half scale the grid is meant to stay hidden.
        /// </summary>
        private const double MinGridDisplayScale = 0.5;

        /// <summary>
        /// Конфигурация CZG.
        /// </summary>
        private CzgConfigBase czgConfig;

        /// <summary>
        /// Масштабирующий коэффициент схемы.
        /// </summary>
        private float _schemeScaleFactor = 1;

        /// <summary>
        /// Режим отображения схемы.
        /// </summary>
        private SchemeMode _schemeMode = SchemeMode.None;

        /// <summary>
        /// Внутреннее состояни объекта.
        /// </summary>
        private LogicSchemeEditorState _schemeEditorState = LogicSchemeEditorState.Normal;

        /// <summary>
        /// Компилировать в лог-файл или прошивку?
        /// </summary>
        private bool _compileToLogFile;

        /// <summary>
        /// Графический канвас
        /// </summary>
        private Graphics _canvas;

        /// <summary>
        /// Перемещаются блоки.
        /// </summary>
        private bool _branchPointMovingStarted;

        /// <summary>
        /// Выбираются элементы
        /// </summary>
        private bool _elementsSelecting;

        private bool _isCtrlShiftPressed;

        /// <summary>
        /// Выбраный синий коннектор
        /// </summary>
        private PrimConnector _selectedSourceConnector;

        private PrimConnector _selectedDestConnector;

        protected string SubschemeElementsCantAddStr =
            LogicEditor.Properties.Resources.LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Добавление_некоторых_выбранных_элементов_возможно_только_в_подсхемах_;

        /// <summary>
        /// Определяет была ли кнопка мыши нажата.
        /// </summary>
        private bool _mouseDowned;

        /// <summary>
        /// Координата X мыши после первого щелчка
        /// </summary>
        private int _mouseDownX;

        /// <summary>
        /// Координата Y мыши после первого щелчка
        /// </summary>
        private int _mouseDownY;

        /// <summary>
        /// Координата X мыши после предыдущего щелчка
        /// </summary>
        private int _prevMouseX;

        /// <summary>
        /// Координата Y мыши после предыдущего щелчка
        /// </summary>
        private int _prevMouseY;

        /// <summary>
        /// Цвет фона схемы.
        /// </summary>
        private Color _schemeBackColor = Color.Black;

        /// <summary>
        /// Цвет сетки схемы.
        /// </summary>
        private Color _schemeGridColor = Color.White;

        /// <summary>
        /// Цвет элемента схемы.
        /// </summary>
        private Color _schemeElementColor = Color.White;

        /// <summary>
        /// Цвет линий схемы.
        /// </summary>
        private Color _schemeLineColor = Color.White;

        private readonly Color _selectRegionColor = Color.Blue;

        private Font _schemeConnectorFont = Features.TimesNewRoman10;

        private Font _schemeBlockFont = Features.TimesNewRoman12;

        private Font _schemeCaptionFont = Features.TimesNewRoman14;

        private readonly int _logicSchemeCanvasMarginX;

        private readonly int _logicSchemeCanvasMarginY;

        /// <summary>
        /// теекущее состояние схемы
        /// </summary>
        private readonly List<ILogicSchemeMemento> _undoBuffer = new List<ILogicSchemeMemento>();

        private readonly List<ILogicSchemeMemento> _redoBuffer = new List<ILogicSchemeMemento>();

        private Point _pointPrint1;

        private Point _pointPrint2;

        private static LogicTimeChanger _logicTimeChanger;

        #region Find

        private string oldFindElementName;

        private bool oldFullParity;

        private BlockConnector _prevSearchCurrentConnector;

        #endregion Find

        private LogicSchemeElement _currentElement;

        private LogicSchemeElement currentClickElement;

        private string _fileName;

        private LogicalElement _schemeParentElement;

        private LogicScheme _logicScheme;

        public bool IsInArm;

        #region Ending

        /// <summary>
        /// Прямоугольник, для обновления при отмене/возврате. 
        /// </summary>
        protected Rectangle _boundsUsedByLogicSchemeElements;

        /// <summary>
        /// Extra pixels around the elements' bounds when redrawing after undo or redo.
        /// </summary>
        private const Int32 BoundsUsedByLogicSchemeElementsMargin = 10;

        /// <summary>
        /// Если 10, то 10 раз&lt;нажали "Отменить" - схема сохранилась.
        /// После чего кол-во отмен сбрасывается - 0. Попытка нажать на "Отменить" не увенчается успехом.
        /// </summary>
        private int _schemeUndoCount;

        protected List<Object> _logicFunctionsForSimulation;

        protected LogicSchemeEditorState _beforeSimulationState;

        /// <summary>
        /// Логическая память.
        /// </summary>
        private
           Dictionary<LogicBufferType, Dictionary<Int32, Dictionary<Int64, List<BlockConnector>>>>
           m_LogicMemoryMap;

        public bool DebugMode;

        #endregion

        /// <summary>
        /// Графика была перемещена или изменена.
        /// </summary>
        private bool _elementsMoving;

        /// <summary>
        /// Bounds of a signed 16-bit value, -32768..32767.
        /// </summary>
        protected const int intRefMax = 32767;

        protected const int intRefMin = -32768;

        private List<LogicSchemeObject> _foundElements;

        private List<BlockConnector> _foundConnectors;

        private BlockConnector searchCurrentConnector;

        private LogicSchemeElement searchSelected;
        private ToolStripMenuItem toolStripMenuItemCopyElement;
        private ToolStripMenuItem toolStripMenuItemPasteElement;
        private ContextMenuStrip contextMenuStripNotUseConnectors;
        private ToolStripMenuItem toolStripMenuItemCutToBuffer;
        protected ContextMenuStrip contextMenuStripBasePrimitive;




        /// <summary>
        /// Создает редактор логической схемы.
        /// </summary>
        public LogicSchemeEditor()
        {
            InitializeComponent();

            // Selection changes redraw the same way as scheme region changes, through
            // LogicSchemeOnRegionChanged.
            _selectedElements.SelectedPrimitiveRegionChanged += LogicSchemeOnRegionChanged;

            GridPen = new Pen(_schemeGridColor)
            {
                DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot,
                DashPattern = new[] {1f, GridSizeHoriz - 1}
            };

            UpdateTabTitle();

            // Detach-then-attach on the static event keeps one subscription from this editor; the
            // static event still holds the form after it closes unless it is detached elsewhere.
            Melrevio.Common.Common.LogicGridUseChangeHandler -= OnGridUseChanged;
            Melrevio.Common.Common.LogicGridUseChangeHandler += OnGridUseChanged;
            // Asks listeners to load the saved grid usage setting; nothing happens if nobody
            // subscribed.
            Melrevio.Common.Common.LogicGridUseLoadHandler?.Invoke(LogicEditor.Properties.Settings.Default.GridUse, null);

            _accelHash.Add(new AcceleratorKey(Keys.Control | Keys.F), Accelerators.Find);

            // The canvas margins are taken from the designer layout, so they must be read after
            // InitializeComponent.
            _logicSchemeCanvasMarginX = panelCanvas.Left;
            _logicSchemeCanvasMarginY = panelCanvas.Top;

            // Assigning the scheme subscribes to its region changes and sizes the canvas, so it
            // precedes setting the properties and enabling the GUI.
            LogicScheme = new MainLogicScheme();
            BackUpFileBeforSaving = true;
            GridUsed = true;

            // Shows the scale as a percentage, so the initial factor 1 appears as "100 %".
            tlStrpCmbBxSchemeScale.Text = string.Format("{0} %", SchemeScaleFactor * 100);

            SetSchemeProperties(SchemeProperties.All);
            SetGuiEnableds();
            UpdateOperationsEnabled();

            EnabledHardLogic = true;
            EnabledFlexLogic = true;

            // The selection handler is detached while the search modes are bound and reattached at
            // the end, so filling the list does not trigger a search mode change.
            tSCboxSearchBy.SelectedIndexChanged -= tSCboxSearchBy_SelectedIndexChanged;
            tSCboxSearchBy.Items.Clear();
            tSCboxSearchBy.ComboBox.DataSource = new object[]
            {
                new SearchModeItem(LogicEditor.Properties.Resources.LogicSchemeEditor_LogicSchemeEditor_по_элементу,
                                   SearchMode.SearchByElement),
                new SearchModeItem(LogicEditor.Properties.Resources.LogicSchemeEditor_LogicSchemeEditor_по_адресу,
                                   SearchMode.SearchByLabel),
                new SearchModeItem(LogicEditor.Properties.Resources.LogicSchemeEditor_LogicSchemeEditor_неподключенные,
                                   SearchMode.SearchByNotConnectedInputs)
            };
            tstTBSearch.Text = LogicEditor.Properties.Resources.Search;
            SetControlDoubleBuffered.SetDoubleBufferedValue(panelCanvas, true);
            // Picks the third accuracy entry as the default.
            tsCBAccuracy.SelectedIndex = 2;
            tSCboxSearchBy.SelectedIndexChanged += tSCboxSearchBy_SelectedIndexChanged;

            // Margins are loaded before the draw buffer is prepared, as the constructor's last
            // steps.
            LoadDocumentMargins();
            UpdateDrawBuffer();
        }

        /// <summary>
        /// Загружает поля страницы для печати из настроек.
        /// </summary>
        private void LoadDocumentMargins()
        {
            try
            {
                var margins = new Margins();
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                var settings = LogicEditor.Properties.Settings.Default;

                // Margins keeps its exact values in non-public double properties; setting them by
                // reflection carries fractional margins from the settings, which the public int
                // properties would round away.
                typeof (Margins).GetProperty("DoubleLeft", flags).SetValue(margins, settings.MarginLeft, null);
                typeof (Margins).GetProperty("DoubleRight", flags).SetValue(margins, settings.MarginRight, null);
                typeof (Margins).GetProperty("DoubleTop", flags).SetValue(margins, settings.MarginTop, null);
                typeof (Margins).GetProperty("DoubleBottom", flags).SetValue(margins, settings.MarginBottom, null);

                printDocument2.DefaultPageSettings.Margins = margins;
            }
            catch
            {
                printDocument2.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Показывает или скрывает кнопку эмуляции.
        /// </summary>
        protected void SetEmulateBtnVisible(bool visible)
        {
            toolStripButtonEmulateScheme.Visible = visible;
        }
    }
}
