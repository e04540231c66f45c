/*
 * Holds the objects selected on a logic scheme and applies editing operations to all of them
 * together. Add refuses duplicates and objects whose IsFlex differs from the first selected one,
 * and Add, Remove and Clear raise SelectedPrimitiveRegionChanged once per corner of each affected
 * object so a listener can repaint those areas. Translate moves ordinary elements directly but
 * moves a ComplexLine only when every logical element attached to its root line is also selected.
 * EndTranslate then shifts the selection back into non-negative coordinates and lets each object
 * finish its move.
 */
namespace LogicEditor.Classes
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using Syrotec.AltFXtension;
    using LogicEditor.Graph.LogicElements;

    using Point = System.Drawing.Point;
    using Rectangle = System.Drawing.Rectangle;

    public class SelectedPrimitiveCollection : IEnumerable<LogicSchemeObject>
    {
        /// <summary>
        /// Список элементов, входящих в выделенный блок
        /// </summary>
        private readonly List<LogicSchemeObject> _selectedPrimitives = new List<LogicSchemeObject>();

        /// <summary>
        /// Индексатор по списку элементов
        /// </summary>
        public LogicSchemeObject this[int index]
        {
            get { return _selectedPrimitives[index]; }
        }

        /// <summary>
        /// Количество элементов в списке
        /// </summary>
        public int Count
        {
            get { return _selectedPrimitives.Count; }
        }

        #region events

        /// <summary>
        /// Raised with one rectangle per corner of an object whose selection may have changed; Add
        /// and Remove raise it even when the list stayed the same.
        /// </summary>
        public event Action<Rectangle> SelectedPrimitiveRegionChanged;

        private void ElementOnRegionChanged(Rectangle rectangle)
        {
            var handler = SelectedPrimitiveRegionChanged;
            if (handler != null)
                handler(rectangle);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Добавляет элемент в список выделенных, не допускает одновременного выделения элементов,
        /// принадлежащих двум разным группам (поточных/непоточных)
        /// </summary>
        public void Add(LogicSchemeObject primitive)
        {
            // && binds tighter than ||, so an empty list accepts anything, and otherwise the
            // object must be new and share IsFlex with the first selected object.
            if (_selectedPrimitives.Count == 0 ||
                !_selectedPrimitives.Contains(primitive) && primitive.IsFlex == _selectedPrimitives.First().IsFlex)
                _selectedPrimitives.Add(primitive);

            // Corner notifications are raised whether or not the object was accepted.
            primitive.Corners.Each(ElementOnRegionChanged);
        }

        public bool Remove(LogicSchemeObject primitive)
        {
            var result = _selectedPrimitives.Contains(primitive) && _selectedPrimitives.Remove(primitive);
            // Raised even when the object was not in the list and nothing was removed.
            primitive.Corners.Each(ElementOnRegionChanged);
            return result;
        }

        /// <summary>
        /// Выравнивает выбранные элементы относительно друг друга, в соответствии с задаваемым ключом
        /// </summary>
        public void Align(AlignKind align)
        {
            // Every branch below starts from element 0 as its candidate, so an empty selection
            // must stop here.
            if (_selectedPrimitives.Count == 0)
                return;

            // запоминаем "ведущие" элементы, то есть те, которые выходят за границы других и относительно которых будет осуществляться выравнивание
            int leftmost, rightmost, wider;
            int x;
            switch (align)
            {

                // to left
                case AlignKind.Left:
                    {
                        leftmost = 0;
                        // Picks the first element with the smallest Location.X as the leading one.
                        for (var i = 1; i < _selectedPrimitives.Count; i++)
                            if (_selectedPrimitives[i].Location.X < _selectedPrimitives[leftmost].Location.X) leftmost = i;

                        // отступ элемента, определяющий ему положение относительно левой границы
                        var offset = _selectedPrimitives.Max(a => a.Location.X - a.Bounds.X);
                        // Only the leading element is snapped to the grid; the others take its
                        // snapped X while keeping their own Y.
                        _selectedPrimitives[leftmost].AlignToGrid(AlignKind.Left);
                        // выравниваем по левой границе с учетом расстояния от границы элемента до его координаты X
                        var minX = Math.Max(_selectedPrimitives[leftmost].Location.X, offset);
                        foreach (var copSymb in _selectedPrimitives)
                            copSymb.MoveTo(new Point(minX, copSymb.Location.Y));
                    }
                    return;

                // to middle
                case AlignKind.Center:
                    {
                        leftmost = 0;
                        for (var i = 1; i < _selectedPrimitives.Count; i++)
                            if (_selectedPrimitives[i].Location.X < _selectedPrimitives[leftmost].Location.X) leftmost = i;

                        rightmost = 0;
                        for (var i = 1; i < _selectedPrimitives.Count; i++)
                            if ((_selectedPrimitives[i].Location.X + _selectedPrimitives[i].ScaledSize.Width) > (_selectedPrimitives[rightmost].Location.X + _selectedPrimitives[rightmost].ScaledSize.Width))
                                rightmost = i;

                        wider = 0;
                        for (var i = 1; i < _selectedPrimitives.Count; i++)
                            if (_selectedPrimitives[i].ScaledSize.Width > _selectedPrimitives[wider].ScaledSize.Width)
                                wider = i;

                        // определяем координату Х середины отрезка, на котором лежат выбранные элементы с учетом ширины блоков
                        var middleX = (_selectedPrimitives[leftmost].Location.X + _selectedPrimitives[rightmost].Location.X + _selectedPrimitives[rightmost].ScaledSize.Width) / 2;
                        // middleX is the integer midpoint between the leftmost left edge and the
                        // rightmost right edge, and each element is centred on it: edges 10 and
                        // 110 give 60, a 30-wide element goes to X 45, and a 25-wide one to 47.5,
                        // which Math.Round on decimal rounds to even, 48. Y is taken from
                        // Bounds.Top.
                        foreach (var copSymb in _selectedPrimitives)
                            copSymb.MoveTo((int)Math.Round((decimal)((double)middleX - ((double)copSymb.ScaledSize.Width / 2))), copSymb.Bounds.Top);
                    }
                    return;

                // to right
                case AlignKind.Right:
                    {
                        rightmost = 0;
                        for (var i = 1; i < _selectedPrimitives.Count; i++)
                            if ((_selectedPrimitives[i].Location.X + _selectedPrimitives[i].ScaledSize.Width) > (_selectedPrimitives[rightmost].Location.X + _selectedPrimitives[rightmost].ScaledSize.Width))
                                rightmost = i;
                        // The element with the furthest right edge is snapped, then each element
                        // moves only horizontally by the gap between its right edge and that edge:
                        // a right edge at 80 against 100 moves by 20.
                        _selectedPrimitives[rightmost].AlignToGrid(AlignKind.Right);
                        x = _selectedPrimitives[rightmost].Location.X + _selectedPrimitives[rightmost].ScaledSize.Width;
                        foreach (var copSymb in _selectedPrimitives)
                            copSymb.Move(x - (copSymb.Location.X + copSymb.ScaledSize.Width), 0);
                    }
                    return;
                // to top
                case AlignKind.Top:
                    {
                        // Despite its name, leftmost here holds the topmost element, the one with
                        // the smallest Y.
                        leftmost = 0;
                        for (var i = 1; i < _selectedPrimitives.Count; i++)
                            if (_selectedPrimitives[i].Y < _selectedPrimitives[leftmost].Y) leftmost = i;
                        // Snap the topmost element, then give every element its Y while keeping
                        // each X.
                        _selectedPrimitives[leftmost].AlignToGrid(AlignKind.Top);
                        var y = _selectedPrimitives[leftmost].Y;
                        foreach (var copSymb in _selectedPrimitives)
                            copSymb.MoveTo(new Point(copSymb.X, y));
                    }
                    return;
                // to vertical middle
                case AlignKind.Middle:
                    {
                        leftmost = 0;
                        for (var i = 1; i < _selectedPrimitives.Count; i++)
                            if (_selectedPrimitives[i].Y < _selectedPrimitives[leftmost].Y) leftmost = i;

                        rightmost = 0;
                        for (var i = 1; i < _selectedPrimitives.Count; i++)
                            if (_selectedPrimitives[i].Bottom > _selectedPrimitives[rightmost].Bottom) rightmost = i;

                        wider = 0;
                        for (var i = 1; i < _selectedPrimitives.Count; i++)
                        {
                            if (_selectedPrimitives[i].Height > _selectedPrimitives[wider].Height) wider = i;
                        }

                        // Integer midpoint between the topmost Y and the lowest Bottom; Y 10 and
                        // Bottom 51 give 10 + 20 = 30, so a 10-high element moves to Y 25.
                        var middleY = _selectedPrimitives[leftmost].Y + ((_selectedPrimitives[rightmost].Bottom - _selectedPrimitives[leftmost].Y) / 2);
                        foreach (var copSymb in _selectedPrimitives)
                            copSymb.MoveTo(copSymb.Left, middleY - (copSymb.Height / 2));
                    }
                    return;

                // to bottom
                case AlignKind.Bottom:
                    {
                        rightmost = 0;
                        for (var i = 1; i < _selectedPrimitives.Count; i++)
                            if (_selectedPrimitives[i].ScaledBottom > _selectedPrimitives[rightmost].ScaledBottom) rightmost = i;
                        // Uses ScaledBottom rather than Bottom: the lowest element is snapped,
                        // then each is shifted vertically until its ScaledBottom matches.
                        _selectedPrimitives[rightmost].AlignToGrid(AlignKind.Bottom);
                        var center = _selectedPrimitives[rightmost].ScaledBottom;
                        foreach (var copSymb in _selectedPrimitives)
                            copSymb.Move(0, center - copSymb.ScaledBottom);
                    }
                    return;
            }
        }

        /// <summary>
        /// Очищает список выделенных элементов
        /// </summary>
        public void Clear()
        {
            // The copy lets the list be emptied before notifications run, so handlers already see
            // an empty selection.
            var tempList = _selectedPrimitives.ToList();
            _selectedPrimitives.Clear();
            tempList.Each(x => x.Corners.Each(ElementOnRegionChanged));
        }

        /// <summary>
        /// Смещает выделенные элементы на заданное расстояние
        /// </summary>
        /// <param name="dx">Смещение по координе Х</param>
        /// <param name="dy">Смещение по координе Y</param>
        public void Translate(int dx, int dy)
        {
            // Zero offsets return early, leaving every object untouched.
            if (dx == 0 && dy == 0) return;

            foreach (var el in _selectedPrimitives)
            {
                var line = el as ComplexLine;
                if (line != null)
                {
                    // A line moves only when all logical elements on its root line are selected;
                    // otherwise this method leaves it in place.
                    if (AllConnectorsOfLineSelected(line))
                        line.TranslateWithSaveOldPoints(dx, dy);
                }
                else
                {
                    el.Translate(dx, dy);
                }
            }
        }

        /// <summary>
        /// Округляет координаты элементов до ближайшего выравнивания по сетке
        /// </summary>
        public void EndTranslate()
        {
            // передвигаем слева в ведущий угол (начиная с 13г только влево, для возможности тащить вправо)
            var elements = _selectedPrimitives.Where(item => !(item is ComplexLine));
            // Lines are left out of the bounds check; with nothing else selected, EndTranslate is
            // not called on any object, lines included.
            if (!elements.Any())
                return;

            var minX = int.MaxValue;
            var minY = int.MaxValue;
            foreach (var el in elements)
            {
                // Each element's furthest top-left point is taken from EmulationLocation, one
                // pixel higher, and for logical elements also a caption height higher and shifted
                // right by the smallest input SideOffset.
                var x = el.EmulationLocation.X;
                var y = el.EmulationLocation.Y - 1;
                var lel = el as LogicalElement;
                if (lel != null)
                {
                    y -= lel.CaptionFont.Height;
                    if (lel.Inputs != null && lel.Inputs.Count > 0)
                        x += (int)lel.Inputs.Min(inp => inp.SideOffset);
                }

                if (minX > x) minX = x;
                if (minY > y) minY = y;
            }

            // Only negative minima cause a shift, just enough to bring that point to zero: minX -7
            // gives dx 7; positive positions are never pulled back.
            var dx = minX < 0 ? -minX : 0;
            var dy = minY < 0 ? -minY : 0;

            // Reuses Translate, so lines follow only under the same all-connectors rule.
            Translate(dx, dy);

            // Every selected object, lines included, then finishes its own move.
            foreach (var el in _selectedPrimitives)
            {
                el.EndTranslate();
            }
        }

        /// <summary>
        /// Задает цвет выделенных элементов
        /// </summary>
        public void SetColor(Color color)
        {
            foreach (var copy in _selectedPrimitives)
                copy.Color = color;
        }

        public void SetFont(Font font, FontTarget target)
        {
            foreach (var copy in _selectedPrimitives)
                copy.SetFont(font, target);
        }

        public Cursor GetCursorAt(int x, int y, ref MousePos mousePosCursor)
        {
            // Any element reporting a non-default cursor makes the whole selection show SizeAll;
            // mousePosCursor goes by ref to each element checked, so any of them may update it.
            foreach (var el in _selectedPrimitives)
                if (el.GetCursorAt(x, y, ref mousePosCursor) != Cursors.Default)
                    return Cursors.SizeAll;
            return Cursors.Default;
        }

        #endregion

        #region private methods
        /// <summary>
        /// Проверка того, что выделены все подключения к линии
        /// </summary>
        private bool AllConnectorsOfLineSelected(ComplexLine line)
        {
            // Works from the root of the line tree; a root without an output connector counts as
            // not fully selected.
            var root = line.RootLine;
            if (root.OutConnector == null)
                return false;
            var conns = new List<PrimConnector>();
            // Takes the child connectors whose connected line is visible plus the root's own
            // output connector, then the distinct LogicalElement parents of them; connectors with
            // any other parent are ignored.
            conns.AddRange(root.OutConnector.GetChildConnectors().Where(x => x.ConnectedLine.Visible));
            conns.Add(root.OutConnector);
            var connUsers = conns.Select(conn => new { conn, connParent = conn.Parent as LogicalElement }).Where(a => a.connParent != null).Select(a => a.connParent).Distinct();
            // All returns true on an empty sequence, so a line with no LogicalElement parents
            // counts as fully selected.
            return connUsers.All(item => _selectedPrimitives.Contains(item));
        }

        public bool Contains(LogicSchemeObject element)
        {
            return _selectedPrimitives.Contains(element);
        }

        internal void AppendLines()
        {
            // For each selected logical element, every output and input whose connected line
            // passes AllConnectorsOfLineSelected contributes all sections of that line.
            var conenctedToSelectedLines =
                from item in _selectedPrimitives.OfType<LogicalElement>()
                from output in item.Outputs.Union(item.Inputs)
                let connectionLine = ((PrimConnector)output).ConnectedLine
                where connectionLine != null && AllConnectorsOfLineSelected(connectionLine)
                from lineSection in connectionLine.GetLineSections()
                select lineSection;

            // ToArray runs the query before Add changes _selectedPrimitives, which the query reads
            // through Contains and AllConnectorsOfLineSelected; Add can still reject a section
            // whose IsFlex differs from the first selected object.
            var missingLines = conenctedToSelectedLines.Distinct().Where(item => !Contains(item)).ToArray();
            foreach (var line in missingLines)
            {
                Add(line);
            }
        }

        public IEnumerator<LogicSchemeObject> GetEnumerator()
        {
            return _selectedPrimitives.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _selectedPrimitives.GetEnumerator();
        }
        #endregion
    }
}
