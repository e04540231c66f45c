/*
 * Base for drawable logic-scheme elements: it holds position, size and per-axis scale, and it
 * caches a region, its bounds and four corner handles, all computed from the GetRegion override.
 * Setters for location, size, scale and name only raise the BoundsChanged flag; the Bounds,
 * SimpleRegion and Corners getters then rebuild everything through UpdateBounds on the next read.
 * Moving and resizing run in two phases: Translate and Resize accumulate into EmulationLocation
 * and EmulationSize, and EndTranslate and EndResize commit those into Location or the scales.
 * Geometry changes raise SchemeObjectRegionChanged with both the old and the new rectangles. Copy
 * builds the runtime type by reflection before copying the shared state, and Load and Save map
 * that state to and from XML elements.
 */
namespace LogicEditor.Graph.LogicElements
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Xml;
    using System.Windows.Forms;
    using System.Xml.Linq;

    using Syrotec.AltFXtension;
    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG.Version;

    #region Public types

    /// <summary>
    /// Raised by OnElementContextMenu with the element as sender and the triggering mouse
    /// arguments.
    /// </summary>
    public delegate void ElementContextMenuEvent(object sender, MouseEventArgs e);

    [Serializable]
    public abstract class LogicSchemeObject : IDisposable
    {
        #region Fields

        /// <summary>
        /// Name of the attribute Save writes on the root element. It is static and mutable, so a
        /// change affects every element.
        /// </summary>
        public static string XmlAttributePrimitiveType = "Type";
        /// <summary>
        /// Initialized from a constant declared further down; constants are fixed at compile time,
        /// so declaration order does not matter here.
        /// </summary>
        public static string XmlAttributePrimitiveTagName = LogicSchemeObject.XmlTagNameRoot;

        /// <summary>
        /// GetCorners adds 2 to this value, so each selection handle is a 6-pixel square.
        /// </summary>
        protected const int SelectSideLen = 4;

        /// <summary>
        /// The setter disposes the previous pen when a different instance is assigned, so the
        /// object takes ownership of every pen given to it. Assigning the current instance again
        /// does nothing and does not dispose it.
        /// </summary>
        public System.Drawing.Pen Pen
        {
            get { return this._pen; }
            set
            {
                if (this._pen == value) return;
                if (this._pen != null) this._pen.Dispose();
                this._pen = value;
            }
        }

        /// <summary>
        /// These are shared default font instances. SetFont, Load and CopyPropertiesTo only replace
        /// the references and never dispose them.
        /// </summary>
        public System.Drawing.Font ConnectorFont = Features.TimesNewRoman10;
        public System.Drawing.Font Font = Features.TimesNewRoman12;
        public Font Font8 = Features.TimesNewRoman8;
        public System.Drawing.Font CaptionFont = Features.TimesNewRoman12;
        public System.Drawing.Font BoldFont = Features.TimesNewRoman12Bold;

        /// <summary>
        /// Stored unscaled and relative to the parent. GetAbsoluteLocation multiplies them by the
        /// parent's scale and offsets them by the parent's absolute position.
        /// </summary>
        private int m_Left;
        private int m_Top;
        private int m_Width;
        private int m_Height;
        /// <summary>
        /// Both scales start at 0, and the constructor sets them to 1.0.
        /// </summary>
        private double _scaleX;
        private double _scaleY;
        private System.Drawing.Pen _pen = new System.Drawing.Pen(Color.Black);
        private System.Drawing.Color _backColor = Color.Black;

        /// <summary>
        /// Minimum permissible size, derived classes can override for define their own size limits.
        /// </summary>
        internal Size MinimumSize = new Size(5, 5);
        internal Size MaximumSize = System.Drawing.Size.Empty;

        /// <summary>
        /// Grid step in pixels used by AlignToGrid. With 10, a left edge at 23 snaps to 20.
        /// </summary>
        public int GridHoriz = 10;
        public int GridVert = 10;

        protected Rectangle _bounds;             // Кэшированный Bounds с учетом всех параметров
        protected SimpleRegion _region;          // Кэшированный Region с учетом всех параметров
        private Graphics _canvas;                // Графика
        /// <summary>
        /// Pen colour captured by the Color setter just before it applies a new colour.
        /// </summary>
        private Color _prevColor;

        /// <summary>
        /// Always four handles, in the order left-top, right-top, right-bottom, left-bottom.
        /// GetCursorAt relies on this order to choose the resize direction.
        /// </summary>
        protected Rectangle[] _corners;

        /// <summary>
        /// Starts true so that the first read of Bounds, SimpleRegion or Corners computes the
        /// caches.
        /// </summary>
        private bool _boundsChanged = true;      // Необходимость перерасчета Bounds и Region
        /// <summary>
        /// True from the first Translate until EndTranslate, so EmulationLocation is seeded from
        /// Location only once per drag.
        /// </summary>
        private bool _translating;

        /// <summary>
        /// Параметр "Название"
        /// </summary>
        public LogicLangStringParameter Name_Param = new LogicLangStringParameter("", "", "", "");

        private bool _disposed = true;

        #endregion Fields

        #region Public properties

        public object Tag { get; set; }

        /// <summary>
        /// Рассчитанная область для элемента
        /// </summary>
        public virtual Rectangle Bounds
        {
            // Also recomputes when the cached rectangle is empty, so an element whose region is
            // empty is rebuilt on every read.
            get
            {
                if (_bounds.IsEmpty || BoundsChanged)
                    UpdateBounds();
                return _bounds;
            }
        }

        /// <summary>
        /// Указывает, требуется ли перерасчет Bounds и Region
        /// </summary>
        public virtual bool BoundsChanged
        {
            get { return this._boundsChanged; }
            set { this._boundsChanged = value; }
        }

        /// <summary>
        /// All three caches come from one GetRegion(false) call. Rectangle.Ceiling rounds each
        /// float component up; for example, (10.2, 5.5, 20.1, 8) becomes (11, 6, 21, 8). The flag
        /// is cleared last, so overrides that read BoundsChanged during GetRegion or GetCorners
        /// still see it set.
        /// </summary>
        public virtual void UpdateBounds()
        {
            this._region = GetRegion(false);
            this._bounds =
                Rectangle.Ceiling(this._region.GetBounds(0.0f, 0.0f));

            this._corners = this.GetCorners();
            this.BoundsChanged = false;
        }

        /// <summary>
        /// Рассчитанная область для имитации
        /// </summary>
        public virtual Rectangle BoundsEmulation
        {
            // Not cached: every read builds a fresh region with emulation=true, so it follows the
            // in-progress drag or resize geometry.
            get
            {
                var r = GetRegion(true);
                return Rectangle.Ceiling(r.GetBounds(0.0f, 0.0f));
            }
        }
        /// <summary>
        /// Кэшированный Region с учетом всех параметров
        /// </summary>
        public SimpleRegion SimpleRegion
        {
            get
            {
                // Same lazy rule as Bounds, and it refreshes Bounds and Corners along with the
                // region.
                if (this._region == null || this._region.IsEmpty() || this.BoundsChanged)
                    this.UpdateBounds();
                return this._region;
            }
            // Replaces the cached region without touching the flag, so an assigned region is
            // overwritten on the next read after any flagged change.
            set { _region = value; }
        }

        /// <summary>
        /// The base returns an empty region. Derived elements override this to describe their
        /// shape, and the emulation argument selects the emulated geometry.
        /// </summary>
        public virtual SimpleRegion GetRegion(bool emulation)
        {
            return new SimpleRegion();
        }

        // ---------------------------------------------
        /// <summary>
        /// Элемент привязан к гибкой линии
        /// </summary>
        public bool IsFlex { get; set; }

        // ---------------------------------------------
        /// <summary>
        /// Режим имитации включен?
        /// </summary>
        public bool Emulation { get; private set; }

        // ---------------------------------------------
        /// <summary>
        /// Контектное меню
        /// </summary>
        public ContextMenuStrip ContextMenu { get; set; }
        /// <summary>
        /// Handlers run before ContextMenu is shown.
        /// </summary>
        public event ElementContextMenuEvent ElementContextMenu;

        // ---------------------------------------------
        /// <summary>
        /// Графика для рисования
        /// </summary>
        public virtual Graphics Canvas
        {
            get { return this._canvas; }
            // Protected; outside code changes the canvas through SetCanvas.
            protected set
            {
                if (this._canvas == value) return;
                this._canvas = value;
            }
        }

        public Point EmulationLocation { get; set; }

        public Size EmulationSize { get; set; }

        // ---------------------------------------------
        /// <summary>
        /// Цвет фона
        /// </summary>
        public Color BackColor
        {
            get { return this._backColor; }
            set { SetBackColor(value); }
        }

        // ---------------------------------------------
        /// <summary>
        /// Цвет до установки свойства Color
        /// </summary>
        public Color PrevColor
        {
            get { return this._prevColor; }
        }

        /// <summary>
        /// Цвет
        /// </summary>
        public Color Color
        {
            // For elements created by the logic simulator, both the getter and the setter
            // substitute Commons.LogicSimElemColor, so those elements keep that colour whatever is
            // assigned.
            get { return (IsLogicSimCreated) ? Commons.LogicSimElemColor : this.Pen.Color; }
            set
            {
                // PrevColor is updated on every assignment, even when the colour does not change.
                this._prevColor = Pen.Color;
                SetColor((IsLogicSimCreated) ? Commons.LogicSimElemColor : value);
            }
        }

        // ---------------------------------------------
        /// <summary>
        /// Имеет ли объект родителя
        /// </summary>
        public LogicSchemeElement Parent { get; set; }

        // ======================================================================
        //        СВОЙСТВА
        // ======================================================================

        /// <summary>
        /// Left - Задает позицию объекта
        /// Top - Задает позицию объекта
        /// </summary>
        public Point Location
        {
            get { return new System.Drawing.Point(this.m_Left, this.m_Top); }
            // Unlike Left and Top, this setter does not clamp negative values; EndTranslate clamps
            // them to zero afterwards.
            set
            {
                // Если позиции те же, то и не устанавливаем
                if (this.m_Left == value.X && this.m_Top == value.Y) return;

                this.m_Left = value.X;
                this.m_Top = value.Y;

                BoundsChanged = true;
            }
        }

        /// <summary>
        /// Задает позицию левой стороны Bounds
        /// </summary>
        public int Left
        {
            get { return this.m_Left; }
            set
            {
                // Не задает координаты меньше 0
                int newValue = value < 0 ? 0 : value;

                // Если позиция та же, то и не устанавливаем
                if (this.m_Left == newValue) return;

                this.m_Left = newValue;
                this.BoundsChanged = true;
            }
        }

        /// <summary>
        /// Задает позицию верхней стороны Bounds
        /// </summary>
        public int Top
        {
            get { return this.m_Top; }
            set
            {
                // Не задает координаты меньше 0
                int newValue = value < 0 ? 0 : value;

                // Если позиция та же, то и не устанавливаем
                if (this.m_Top == newValue) return;

                this.m_Top = newValue;
                this.BoundsChanged = true;
            }
        }

        /// <summary>
        /// Shares its field with Left, but negative values are kept as given.
        /// </summary>
        public int X
        {
            get { return this.m_Left; }

            set
            {
                if (m_Left == value) return;

                m_Left = value;

                BoundsChanged = true;
            }
        }

        public int Y
        {
            get { return this.m_Top; }

            set
            {
                if (m_Top == value) return;
                m_Top = value;

                BoundsChanged = true;
            }
        }

        // ======================================================================
        //        РАЗМЕРЫ
        // ======================================================================

        // ----------------------------------------------
        /// <summary>
        /// Получает или задает ширину обьекта
        /// </summary>
        public int Width
        {
            get { return this.m_Width; }

            set
            {
                // Zero, negative or unchanged values are ignored silently. SetWidth also rewrites
                // the width of EmulationSize.
                if (this.m_Width != value && value > 0)
                {
                    SetWidth(value);
                    BoundsChanged = true;
                }
            }
        }

        // ----------------------------------------------
        /// <summary>
        /// Высота объекта
        /// </summary>
        public int Height
        {
            get { return this.m_Height; }

            set
            {
                // Same rule as Width: only a positive, different value is applied. SetHeight also
                // updates EmulationSize.
                if (this.m_Height != value && value > 0)
                {
                    SetHeight(value);
                    BoundsChanged = true;
                }
            }
        }

        // ----------------------------------------------
        /// <summary>
        /// Правая сторона обьекта
        /// </summary>
        public int Right
        {
            get
            {
                // Unscaled: with Left 10, Width 40 and ScaleX 2 this returns 50, while the drawn
                // edge lies at 90.
                return Left + Width;
            }
        }

        // ----------------------------------------------
        /// <summary>
        /// Нижняя сторона обьекта
        /// </summary>
        public int Bottom
        {
            get
            {
                return Top + Height;
            }
        }

        /// <summary>
        /// Нижняя сторона обьекта учитывая увеличение
        /// </summary>
        public int ScaledBottom
        {
            // Scaled, unlike Bottom: Top 20, Height 30 and ScaleY 1.5 give 20 + 45 = 65.
            get { return Top + (int)Math.Round(Height * ScaleY); }
        }

        // ----------------------------------------------
        /// <summary>
        /// Указывает размер обьекта
        /// </summary>
        public Size Size
        {
            get { return new Size(Width, Height); }

            set
            {
                // Each dimension passes through its own setter, so a non-positive width or height
                // is skipped without blocking the other.
                Width = value.Width;
                Height = value.Height;
            }
        }

        // ----------------------------------------------
        /// <summary>
        /// Get scaled size
        /// </summary>
        public Size ScaledSize
        {
            get
            {
                // Math.Round uses round-half-to-even by default: 25 × 1.5 = 37.5 gives 38, while
                // 15 × 1.5 = 22.5 gives 22.
                return new Size((int) Math.Round(this.Width*this.ScaleX), (int) Math.Round(this.Height*this.ScaleY));
            }
        }

        // ----------------------------------------------
        /// <summary>
        /// Scaling X
        /// </summary>
        public double ScaleX
        {
            get { return this._scaleX; }

            set
            {
                // Exact double comparison; any different value marks the bounds for recomputation.
                if (this._scaleX == value) return;

                _scaleX = value;

                BoundsChanged = true;
            }
        }

        // ----------------------------------------------
        /// <summary>
        /// Scaling Y
        /// </summary>
        public double ScaleY
        {
            get { return this._scaleY; }

            set
            {
                if (this._scaleY == value) return;

                _scaleY = value;

                BoundsChanged = true;
            }
        }

        public string Name
        {
            get { return Name_Param.GetValue();  }
            set
            {
                // Marks the bounds changed so the region is rebuilt after a rename.
                Name_Param.SetValue(value);
                BoundsChanged = true;
            }
        }

        public bool SettingVisible { get; set; }

        public double Square
        {
            // Scaled area: 40 × 20 at scales 1.5 and 2 gives 60 × 40 = 2400.
            get { return this.Width*this.ScaleX*(this.Height*this.ScaleY); }
        }

        /// <summary>
        /// Версия свойств конфигурации.
        /// </summary>
        public CZGVersion ConfigVersion { get; protected set; }

        public bool IsFlexUsableElement
        {
            get
            {
                // The is checks also match subclasses of the listed types.
                return (this is DTElement) || (this is PulseGenerator) || (this is CounterElement) ||
                       (this is MonostableConstantBase) || (this is BaseOutImpulseTrigger) || (this is ChRom) || (this is ProgramLining);
            }
        }

        public bool IsLogicSimCreated { get; set; }

        #endregion Public properties

        #region Region action

        public event Action<Rectangle> SchemeObjectRegionChanged;

        public void OnRegionChanged(Rectangle rectangle)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate.
            Action<Rectangle> handler = SchemeObjectRegionChanged;
            if (handler != null) handler(rectangle);
        }

        #endregion

        #region Public functions

        protected LogicSchemeObject()
        {
            // Going through the setters turns the initial 0 scales into 1.0 and raises
            // BoundsChanged.
            ScaleX = 1.0;
            ScaleY = 1.0;
        }

        // ---------------------------------------------
        /// <summary>
        /// Возвращает курсор для заданной позиции
        /// </summary>
        public virtual Cursor GetCursorAt(int x, int y, ref MousePos mousepos)
        {
            // Handles are tested before the body, so a point on a handle reports a resize cursor
            // even where it overlaps the region. The left-top and right-bottom handles give NWSE;
            // the other two give NESW. mousepos is left unchanged when nothing is hit.
            Rectangle[] corners = this.Corners;

            if (corners[0].Contains(x, y))
            {
                mousepos = MousePos.LeftTop;
                return Cursors.SizeNWSE;
            }

            if (corners[1].Contains(x, y))
            {
                mousepos = MousePos.RightTop;
                return Cursors.SizeNESW;
            }

            if (corners[2].Contains(x, y))
            {
                mousepos = MousePos.RightBottom;
                return Cursors.SizeNWSE;
            }

            if (corners[3].Contains(x, y))
            {
                mousepos = MousePos.LeftBottom;
                return Cursors.SizeNESW;
            }

            if (ContainsPoint(x, y))
            {
                mousepos = MousePos.None;
                return Cursors.SizeAll;
            }

            return Cursors.Default;
        }

        /// <summary>
        /// Convenience overload that discards which handle was hit.
        /// </summary>
        public Cursor GetCursorAt(int x, int y)
        {
            MousePos mousepos = MousePos.None;
            return GetCursorAt(x, y, ref mousepos);
        }

        public void OnElementContextMenu(MouseEventArgs e)
        {
            // The event is raised first, and the assigned ContextMenu is then shown at the event
            // coordinates.
            var handler = this.ElementContextMenu;
            if (handler != null) handler(this, e);
            if (ContextMenu != null)
            {
                ContextMenu.Show(e.X, e.Y);
            }
        }

        // ---------------------------------------------
        /// <summary>
        /// Восстановление начальных установок
        /// </summary>
        public virtual void Cleanup()
        {
        }

        // ---------------------------------------------
        /// <summary>
        /// Установка режима имитации
        /// </summary>
        public virtual void SetEmulation(bool value)
        {
            // The base only records the flag; overrides can switch further emulation state.
            Emulation = value;
        }

        // ---------------------------------------------
        /// <summary>
        /// Взять комментарий для объекта
        /// </summary>
        public virtual string GetComment()
        {
            return string.Empty;
        }

        // ---------------------------------------------
        /// <summary>
        /// Установка объекта для рисования
        /// </summary>
        public virtual void SetCanvas(Graphics g)
        {
            // Public route to the protected Canvas setter.
            this.Canvas = g;
        }

        // ---------------------------------------------
        /// <summary>
        /// Рисует объект
        /// </summary>
        /// <remarks>
        /// Деривированные классы используют Location и Size для конкретизации размера и положения вывода информации.
        /// </remarks>
        public virtual void Draw(Rectangle rectangle)
        {
        }

        protected virtual void SetColor(Color color)
        {
            // The pen is written only when the colour really differs.
            if (Pen.Color != color) this.Pen.Color = color;
        }

        // ---------------------------------------------
        /// <summary>
        /// Свойства объекта
        /// </summary>
        protected virtual void SetBackColor(Color backColor)
        {
            this._backColor = backColor;
        }

        public virtual void SetFont(Font font, FontTarget target)
        {
            // Each FontTarget flag is tested on its own, so a combined value replaces several
            // fonts at once. Font8 and BoldFont are never changed here.
            if ((target & FontTarget.Connector) == FontTarget.Connector && !this.ConnectorFont.Equals(font)) this.ConnectorFont = font;
            if ((target & FontTarget.Element) == FontTarget.Element && !this.Font.Equals(font)) this.Font = font;
            if ((target & FontTarget.Caption) == FontTarget.Caption && !this.CaptionFont.Equals(font)) this.CaptionFont = font;
        }

        /// <summary>
        /// Tries whole sizes upward from 1 until the trial font's pixel Height lies within 1 of the
        /// target, then returns the size just below the match. If size 9 is the first to match, the
        /// result is 8. A height of zero or less returns 0 without creating any font.
        /// </summary>
        public static float GetFontSize(Font font, double height)
        {
            if (font == null) throw new ArgumentNullException("font");
            if (height <= 0) return 0;

            float size = 1;
            var f = new Font(font.FontFamily, size, font.Style, font.Unit);
            while (Math.Abs(height - f.Height) > 1)
            {
                // Each rejected trial font is disposed before the next is created, and the
                // matching one is disposed after the loop.
                f.Dispose();
                size++;

                f = new Font(font.FontFamily, size, font.Style, font.Unit);
            }
            f.Dispose();

            return size - 1;
        }

        public virtual void DrawSelectDecoration()
        {
            // Draws nothing until a canvas has been set; otherwise it fills the four handle
            // squares in black.
            if (Canvas == null) return;
            var rectangles = Corners;

            Canvas.FillRectangles(Brushes.Black, rectangles);
        }

        public Rectangle[] Corners
        {
            get
            {
                // A missing or stale handle cache rebuilds the whole set through UpdateBounds, not
                // just the corners.
                if (_corners == null || BoundsChanged)
                    UpdateBounds();
                return _corners;
            }
        }

        /// <summary>
        /// The handles are placed from absolute location plus Size times Scale, not from the
        /// region. With absolute (100, 50), Size 40×20 and scale 1, right is 140 and bottom is 70,
        /// giving squares at (99,49), (139,49), (139,69) and (99,69), each 6×6 and shifted 1 pixel
        /// up and left.
        /// </summary>
        public virtual Rectangle[] GetCorners()
        {
            Point l = GetAbsoluteLocation();

            int len = SelectSideLen + 2;
            int x = len;
            int y = len;
            int right = (int)Math.Round(l.X + Size.Width * ScaleX);
            int bottom = (int)Math.Round(l.Y + Size.Height * ScaleY);
            int rectSide = 1;
            var rectangles = new[]
                                 {
                                     new Rectangle(l.X - rectSide, l.Y - rectSide, x, y),
                                     new Rectangle(right - rectSide, l.Y - rectSide, x, y),
                                     new Rectangle(right - rectSide, bottom - rectSide, x, y),
                                     new Rectangle(l.X - rectSide, bottom - rectSide, x, y)
                                 };

            return rectangles;
        }

        /// <summary>
        /// The four handles plus Bounds; the move and resize code raises the region event for each
        /// of these rectangles.
        /// </summary>
        public virtual List<Rectangle> GetAllBounds()
        {
            var result = Corners.ToList();
            result.Add(Bounds);
            return result;
        }

        public virtual void DrawXorShape(double scaleFactor)
        {
        }

        public virtual bool IntersectsWith(Rectangle r)
        {
            // Uses the cached region, which is rebuilt first if it is stale.
            return SimpleRegion.IsVisible(r);
        }

        public virtual bool ContainsPoint(int x, int y)
        {
            return SimpleRegion.IsVisible(x, y);
        }

        /// <summary>
        /// Swaps in g only while Bounds is read, then restores the previous canvas. A non-stale
        /// cached Bounds is returned unchanged. The test is against the rectangle, not the region.
        /// </summary>
        public virtual bool ContainsPoint(int x, int y, Graphics g)
        {
            Graphics oldCanvas = this.Canvas;
            SetCanvas(g);

            Rectangle bounds = this.Bounds;

            SetCanvas(oldCanvas);

            return bounds.Contains(x, y);
        }

        public virtual bool CornersContainsPoint(int x, int y)
        {
            return this.Corners.Any(corn => corn.Contains(x, y));
        }

        // ---------------------------------------------
        /// <summary>
        /// Вычисляет полную координату объекта относительно его родителя
        /// </summary>
        public virtual Point GetAbsoluteLocation()
        {
            // Recursive: the own position is scaled by the parent's scale and then offset by the
            // parent's absolute position. A child at (10, 4) under a parent at (100, 200) with
            // scale (2, 1.5) gives (120, 206).
            Point l = Location;

            if (Parent != null)
            {
                l.X = (int)Math.Round(l.X * Parent.ScaleX);
                l.Y = (int)Math.Round(l.Y * Parent.ScaleY);
                l.Offset(Parent.GetAbsoluteLocation());
            }
            return l;
        }

        public Point GetAbsoluteEmulationLocation()
        {
            // The same walk as GetAbsoluteLocation, but over EmulationLocation at every level.
            Point l = EmulationLocation;

            if (Parent != null)
            {
                l.X = (int)Math.Round(l.X * Parent.ScaleX);
                l.Y = (int)Math.Round(l.Y * Parent.ScaleY);
                l.Offset(Parent.GetAbsoluteEmulationLocation());
            }
            return l;
        }

        // ---------------------------------------------
        /// <summary>
        /// Создает экземпляр класса, скопированного на основе этого экземпляра
        /// </summary>
        public virtual LogicSchemeObject Copy()
        {
            // The instance comes from the runtime type; derived classes extend CopyPropertiesTo to
            // copy their own state.
            LogicSchemeObject p = CreateInstanceForCopy();
            CopyPropertiesTo(p);
            return p;
        }

        // ---------------------------------------------
        /// <summary>
        /// Создает экземпляр класса, который будет содержать копию этого экземпляра
        /// </summary>
        protected virtual LogicSchemeObject CreateInstanceForCopy()
        {
            Type type = this.GetType();

            if (type.IsAbstract)
                throw new InvalidOperationException("Class is abstract.");

            // Accepts a public or non-public parameterless constructor, and
            // Activator.CreateInstance with true can call a non-public one.
            if (type.GetConstructor(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public,
                                    /*Binder*/null, new Type[0], /*ParameterModifier[]*/null) == null)
            {
                throw new InvalidOperationException("Class has no default constructor.");
            }

            return (LogicSchemeObject) Activator.CreateInstance(type, true);
        }

        // ---------------------------------------------
        /// <summary>
        /// Копирует свои свойства в объект-назначения 
        /// </summary>
        protected virtual void CopyPropertiesTo(LogicSchemeObject p)
        {
            // Fonts are shared by reference, while the pen is cloned so each object disposes its
            // own. Size goes through SetWidth and SetHeight on the target's scale of 1.0, and the
            // later EmulationSize assignment overwrites that result with the source's value. The
            // name is copied field by field for En, Es and Ru.
            p.ConnectorFont = this.ConnectorFont;
            p.Font = this.Font;
            p.CaptionFont = this.CaptionFont;
            p.Pen = (Pen) this.Pen.Clone();
            p.BackColor = this.BackColor;
            p.Location = this.Location;
            p.Size = this.Size;
            p.ScaleX = this.ScaleX;
            p.ScaleY = this.ScaleY;
            p.EmulationLocation = EmulationLocation;
            p.EmulationSize = EmulationSize;
            p.MinimumSize = this.MinimumSize;
            p.MaximumSize = this.MaximumSize;
            p.GridHoriz = this.GridHoriz;
            p.GridVert = this.GridVert;
            p.Name_Param.En = this.Name_Param.En;
            p.Name_Param.Es = this.Name_Param.Es;
            p.Name_Param.Ru = this.Name_Param.Ru;
            p.IsFlex = this.IsFlex;
            p.IsLogicSimCreated = this.IsLogicSimCreated;
            p.SettingVisible = this.SettingVisible;
            p.ConfigVersion = this.ConfigVersion;
        }

        /// <summary>
        /// Показывает, может ли объект копироваться пользователем.
        /// </summary>
        /// <remarks>
        /// Участвует в копировании и удалении блоков.
        /// </remarks>
        public virtual bool CanBeCopiedByUser
        {
            // The base allows copying; derived elements can override this to opt out.
            get { return true; }
        }

        /// <summary>
        /// Snaps an edge or centre line to the grid, moves the element by the needed delta and
        /// returns that delta. Position comes from Bounds, and extent from Size times Scale. With
        /// GridHoriz 10, Bounds X 23 and width 40, Left gives round(2.3)×10 = 20 and a delta of -3.
        /// Right gives round(6.3)×10 = 60 and a delta of 60 - 23 - 40 = -3.
        /// </summary>
        public System.Drawing.Point AlignToGrid(AlignKind align)
        {
            Point result = Point.Empty;
            Point p = Bounds.Location;

            int pos_X = p.X;
            double size_Width = this.Size.Width * ScaleX;
            //Left
            int Left = (int)Math.Round((double)pos_X / GridHoriz) * GridHoriz;
            int Right = (int)Math.Round((double)(pos_X + size_Width) / GridHoriz) * GridHoriz;
            int Center = (int)Math.Round((double)(pos_X + size_Width / 2) / GridHoriz) * GridHoriz;

            int pos_Y = p.Y;
            double size_Height = this.Size.Height * ScaleY;
            //Top
            int Top = (int)Math.Round((double)pos_Y / GridVert) * GridVert;
            int Bottom = (int)Math.Round((double)(pos_Y + size_Height) / GridVert) * GridVert;
            int Middle = (int)Math.Round((double)(pos_Y + size_Height / 2) / GridVert) * GridVert;


            // An AlignKind not listed here leaves the element in place and returns Point.Empty.
            switch (align)
            {
                case AlignKind.Left:
                    Move(Left - pos_X, 0);
                    result = new Point(Left - pos_X, 0);
                    break;
                case AlignKind.Center:
                    // Center snaps the midpoint: round(4.3)×10 = 40, so the element moves by 40 -
                    // 23 - 20 = -3.
                    Move((int)Math.Round(Center - pos_X - size_Width / 2), 0);
                    result = new Point((int)Math.Round(Center - pos_X - size_Width / 2), 0);
                    break;
                case AlignKind.Right:
                    Move((int)Math.Round(Right - pos_X - size_Width), 0);
                    result = new Point((int)Math.Round(Right - pos_X - size_Width), 0);
                    break;
                case AlignKind.Top:
                    Move(0, Top - pos_Y);
                    result = new Point(0, Top - pos_Y);
                    break;
                case AlignKind.Middle:
                    Move(0, (int)Math.Round(Middle - pos_Y - size_Height/2));
                    result = new Point(0, (int)Math.Round(Middle - pos_Y - size_Height / 2));
                    break;
                case AlignKind.Bottom:
                    Move(0, (int)Math.Round(Bottom - pos_Y - size_Height));
                    result = new Point(0, (int)Math.Round(Bottom - pos_Y - size_Height));
                    break;
            }
            return result;
        }

        #region FlexGraph

        public void MoveTo(Point pos)
        {
            MoveTo(pos.X, pos.Y);
        }

        /// <summary>
        /// Takes absolute coordinates and converts them into a delta from GetAbsoluteLocation. For
        /// an element with a Parent, the base Translate and EndTranslate do not change Location.
        /// </summary>
        public void MoveTo(int left, int top)
        {
            Point l = GetAbsoluteLocation();
            Move(left - l.X, top - l.Y);
        }

        // Задержку не ставим. Пусть каждый перемещяемый элемент тащит за собой провода
        public void Move(int dx, int dy)
        {
            // A zero delta is skipped entirely, so no region events are raised.
            if (dx != 0 || dy != 0)
            {
                Translate(dx, dy);
                EndTranslate();
            }
        }

        /// <summary>
        /// Virtual hook whose base behaviour is the same as Move.
        /// </summary>
        public virtual void MoveInternal(int dx, int dy)
        {
            Move(dx, dy);
        }

        /// <summary>
        /// Задает стадию перемещения элемента на дельту
        /// </summary>
        /// <param name="dx">Смещение по оси X</param>
        /// <param name="dy">Смещение по оси Y</param>
        public virtual void Translate(int dx, int dy)
        {
            // Only root elements accumulate here. The first call seeds EmulationLocation from
            // Location: from (50, 50), Translate(5, 0) then Translate(3, 2) leaves
            // EmulationLocation at (58, 52).
            if (Parent == null)
            {
                if (!_translating) EmulationLocation = Location;
                _translating = true;
                EmulationLocation = Point.Add(EmulationLocation, new Size(dx, dy));
            }
        }

        /// <summary>
        /// Задает окончание перемещения элемента
        /// </summary>
        public virtual void EndTranslate()
        {
            // Rectangles are captured before the commit so that both the vacated area and the new
            // area are announced.
            var bounds = GetAllBounds();

            if (Parent == null)
                Location = EmulationLocation;
            _translating = false;

            // Negative coordinates are clamped to zero on each axis separately, and
            // EmulationLocation is kept equal to the clamped Location.
            if (Location.X < 0)
            {
                Location = new Point(0, Location.Y);
                EmulationLocation = new Point(0, Location.Y);
            }

            if (Location.Y < 0)
            {
                Location = new Point(Location.X, 0);
                EmulationLocation = new Point(Location.X, 0);
            }

            // The old rectangles are raised first, then the rectangles recomputed after the move.
            bounds.Each(OnRegionChanged);
            GetAllBounds().Each(OnRegionChanged);
        }

        #endregion

        #region Resizing

        /// <summary>
        /// Default limit of 5×5; derived elements override it to set their own minimum.
        /// </summary>
        protected virtual Size GetMinimumSize()
        {
            return new Size(5, 5);
        }

        // ---------------------------------------------
        /// <summary>
        /// Изменяет minSize, если это требуется
        /// </summary>
        protected void CorrectSize(ref Size size)
        {
            // MinimumSize is refreshed from GetMinimumSize on every call. Each dimension is raised
            // on its own, and no upper limit is applied.
            MinimumSize = this.GetMinimumSize();
            if (size.Width < MinimumSize.Width) size.Width = MinimumSize.Width;
            if (size.Height < MinimumSize.Height) size.Height = MinimumSize.Height;
        }

        protected void CorrectSize(ref Rectangle rectangle)
        {
            Size size = rectangle.Size;
            CorrectSize(ref size);
            rectangle.Size = size;
        }

        // Process the result of resizing
        public virtual void Resize(Size dsize)
        {
            // Accumulates into EmulationSize: 40×20 plus (-38, 3) gives 2×23, which is corrected
            // to 5×23.
            Size newSize = Size.Add(EmulationSize, dsize);
            CorrectSize(ref newSize);
            EmulationSize = newSize;
        }

        internal virtual void EndResize()
        {
            var bounds = GetAllBounds();

            // Turns the emulated pixel size into a scale while Width stays the same. With Width
            // 40, ScaleX 1.5 and EmulationSize.Width 90, the result is 1.5 × 90 / 60 = 2.25, which
            // equals 90 / 40.
            ScaleX = ScaleX * (EmulationSize.Width / (Width * ScaleX));
            ScaleY = ScaleY * (EmulationSize.Height / (Height * ScaleY));

            bounds.Each(OnRegionChanged);
            GetAllBounds().Each(OnRegionChanged);
        }

        /// <summary>
        /// Resize and commit in one step, for callers that do not drag interactively.
        /// </summary>
        public virtual void Resize(int dWidth, int dHeight)
        {
            Resize(new Size(dWidth, dHeight));
            EndResize();
        }

        protected virtual void SetHeight(int height)
        {
            var bounds = GetAllBounds();

            m_Height = height;
            Size size = EmulationSize;
            // Truncates, whereas Load rounds: height 33 at scale 1.5 gives 49 here but 50 after
            // Load.
            size.Height = (int)(height * ScaleY);
            EmulationSize = size;

            bounds.Each(OnRegionChanged);
            GetAllBounds().Each(OnRegionChanged);
        }

        protected virtual void SetWidth(int width)
        {
            // Same sequence as SetHeight: capture the old rectangles, set the field and
            // EmulationSize, then announce the old and the current rectangles.
            var bounds = GetAllBounds();

            m_Width = width;
            Size size = EmulationSize;
            size.Width = (int)(width * ScaleX);
            EmulationSize = size;

            bounds.Each(OnRegionChanged);
            GetAllBounds().Each(OnRegionChanged);
        }

        #endregion Resizing

        #region Persisting

        /// <summary>
        /// Element and attribute names shared by Load and Save; they must stay in step for saved
        /// files to load.
        /// </summary>
        protected const string XmlTagNameRoot = "Primitive";
        private const string XmlTagNameLocation = "Location";
        private const string XmlAttributeLocationX = "X";
        private const string XmlAttributeLocationY = "Y";
        private const string XmlTagNamePen = "Pen";
        private const string XmlAttributePenColor = "Color";
        private const string XmlAttributePenWidth = "Width";
        private const string XmlTagNameSize = "Size";
        private const string XmlAttributeSizeWidth = "Width";
        private const string XmlAttributeSizeHeight = "Height";
        private const string XmlTagNameScale = "Scale";
        private const string XmlAttributeScaleX = "X";
        private const string XmlAttributeScaleY = "Y";

        private const string XmlTagNameFont = "Font";
        private const string XmlAttributeFontFamily = "Family";
        private const string XmlAttributeFontSize = "Size";

        private const string XmlAttributeBackColor = "BackColor";
        private const string XmlAttributeIsLogicSimCreated = "IsLogicSimCreated";

        /// <summary>
        /// Load matches the node name against this and Save uses it for the root element, so an
        /// override changes both.
        /// </summary>
        public virtual string GetXmlTagNameRoot()
        {
            return LogicSchemeObject.XmlTagNameRoot;
        }

        public static string GetXmlAttributePrimitiveType()
        {
            return XmlAttributePrimitiveType;
        }

        // ---------------------------------------------
        /// <summary>
        /// Загрузка объекта из XML
        /// </summary>
        public virtual void Load(XmlNode xmlNode)
        {
            // Root attributes are read only when the node name matches, and absent attributes
            // leave the current values. Child elements are read regardless of the node name.
            if (xmlNode.Name == GetXmlTagNameRoot())
            {
                if (LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeBackColor).NotNull())
                {
                    // The colour is stored as the ARGB integer that Save writes.
                    this.BackColor = Color.FromArgb(LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeBackColor).AsInt32(0));
                } 
                if (LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeIsLogicSimCreated).NotNull())
                {
                    IsLogicSimCreated = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeIsLogicSimCreated).AsBoolean();
                }
            }

            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                if (node.Name == XmlTagNamePen)
                {
                    // Assigning through the Pen setter disposes the previous pen.
                    Pen = new System.Drawing.Pen(Color.FromArgb(System.Convert.ToInt32(node.Attributes.GetNamedItem(XmlAttributePenColor).Value)), (float)System.Convert.ToDouble(node.Attributes.GetNamedItem(XmlAttributePenWidth).Value));
                }
                if (node.Name == LogicSchemeObject.XmlTagNameFont)
                {
                    // Both ',' and '.' are replaced with the current culture's decimal separator,
                    // so "10,5" and "10.5" both parse as ten and a half. Only the element Font is
                    // restored; ConnectorFont and CaptionFont are not.
                    string sValue = node.Attributes.GetNamedItem(LogicSchemeObject.XmlAttributeFontSize).Value;
                    var ci = System.Threading.Thread.CurrentThread.CurrentCulture;
                    var ns = ci.NumberFormat.NumberDecimalSeparator;
                    sValue = sValue.Replace(",", ns).Replace(".", ns);
                    Font = new System.Drawing.Font(new FontFamily(node.Attributes.GetNamedItem(XmlAttributeFontFamily).Value), (float)System.Convert.ToDouble(sValue));
                }
                if (node.Name == XmlTagNameLocation)
                {
                    // Left and Top clamp negative values to zero.
                    Left = Int32.Parse(node.Attributes.GetNamedItem(XmlAttributeLocationX).Value);
                    Top = Int32.Parse(node.Attributes.GetNamedItem(XmlAttributeLocationY).Value);
                }
                if (node.Name == XmlTagNameSize)
                {
                    // The helper's value is unboxed as a long and then narrowed. The Width and
                    // Height setters ignore values that are not positive.
                    Width = (int)(long)LogicPersistingHelper.ReadAttribute(node, XmlAttributeSizeWidth);
                    Height = (int)(long)LogicPersistingHelper.ReadAttribute(node, XmlAttributeSizeHeight);
                }
                if (node.Name == XmlTagNameScale)
                {
                    ScaleX = (double) LogicPersistingHelper.ReadAttribute(node, XmlAttributeScaleX);
                    ScaleY = (double) LogicPersistingHelper.ReadAttribute(node, XmlAttributeScaleY);
                }
            }

            // Computed after all children are read, so it reflects the loaded size and scale
            // whatever their order in the XML.
            EmulationSize = new Size((int)Math.Round(Size.Width * ScaleX), (int)Math.Round(Size.Height * ScaleY));
        }

        // ---------------------------------------------
        /// <summary>
        /// Представляет объект в XML. This method simplify the process of serializing of LogicSchemeObject object to XML
        /// </summary>
        public virtual XElement Save(XElement parentElement)
        {
            if (parentElement == null) throw new ArgumentNullException("parentElement");
            XElement result = new XElement(GetXmlTagNameRoot());

            // The base writes "None" as the type attribute.
            result.SetAttributeValue(LogicSchemeObject.XmlAttributePrimitiveType, "None");
            result.SetAttributeValue(XmlAttributeBackColor, BackColor.ToArgb());
            result.SetAttributeValue(XmlAttributeIsLogicSimCreated, LogicPersistingHelper.Convert.ToString(IsLogicSimCreated));

            XElement element = new XElement(LogicSchemeObject.XmlTagNamePen);
            element.SetAttributeValue(LogicSchemeObject.XmlAttributePenColor, Pen.Color.ToArgb().ToString());
            // Pen width and font size are written with the current culture's ToString. Load
            // normalises the decimal separator when reading the font size.
            element.SetAttributeValue(LogicSchemeObject.XmlAttributePenWidth, Pen.Width.ToString());
            result.Add(element);

            element = new XElement(LogicSchemeObject.XmlTagNameFont);
            element.SetAttributeValue(LogicSchemeObject.XmlAttributeFontFamily, Font.FontFamily.Name);
            element.SetAttributeValue(LogicSchemeObject.XmlAttributeFontSize, Font.Size.ToString());
            result.Add(element);

            element = new XElement(LogicSchemeObject.XmlTagNameLocation);
            element.SetAttributeValue(LogicSchemeObject.XmlAttributeLocationX, Location.X.ToString());
            element.SetAttributeValue(LogicSchemeObject.XmlAttributeLocationY, Location.Y.ToString());
            result.Add(element);

            element = new XElement(LogicSchemeObject.XmlTagNameSize);
            element.SetAttributeValue(LogicSchemeObject.XmlAttributeSizeWidth, Size.Width.ToString());
            element.SetAttributeValue(LogicSchemeObject.XmlAttributeSizeHeight, Size.Height.ToString());
            result.Add(element);

            XElement scale = new XElement(LogicSchemeObject.XmlTagNameScale);
            // Scales are written through LogicPersistingHelper.Convert, and Load reads them back
            // through LogicPersistingHelper.ReadAttribute.
            scale.SetAttributeValue(LogicSchemeObject.XmlAttributeScaleX, LogicPersistingHelper.Convert.ToString(ScaleX));
            scale.SetAttributeValue(LogicSchemeObject.XmlAttributeScaleY, LogicPersistingHelper.Convert.ToString(ScaleY));
            result.Add(scale);

            // The new element is appended to parentElement and returned so that overrides can add
            // their own children.
            parentElement.Add(result);
            return result;
        }

        #endregion

        #region IDisposable Members

        public override string ToString()
        {
            return string.Format("{0}: {1}", base.ToString(), Name);
        }

        public void Dispose()
        {
            // Suppressing finalization stops the finalizer from running Dispose(false) later.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return early once the flag is set.
            if (this._disposed) return;

            if (_pen != null) _pen.Dispose();

            this._disposed = true;
        }

        /// <summary>
        /// Runs only when Dispose() was not called, because Dispose() suppresses finalization.
        /// </summary>
        ~LogicSchemeObject()
        {
            this.Dispose(false);
        }

        #endregion

        #endregion Public functions
    }
    #endregion Public types
}
