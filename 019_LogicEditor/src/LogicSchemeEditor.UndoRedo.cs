using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;

namespace LogicEditor
{
    // The editor's core members that its other parts call and no file held: view refresh,
    // painting, undoable commands (through the scheme's mementos in _undoBuffer/_redoBuffer)
    // and the scheme display settings.
    public partial class LogicSchemeEditor
    {
        /// <summary>
        /// Пересчитывает границы схемы, размер холста и перерисовывает всю схему.
        /// </summary>
        public void UpdateSchemeView()
        {
            if (LogicScheme == null || panelCanvas == null)
                return;
            RecomputeBoundsUsedByLogicSchemeElements();
            panelCanvas.Invalidate();
        }

        /// <summary>
        /// Перерисовывает часть схемы (в координатах схемы, без масштаба).
        /// </summary>
        public void UpdateSchemeView(Rectangle rectangle)
        {
            if (LogicScheme == null || panelCanvas == null)
                return;
            RecomputeBoundsUsedByLogicSchemeElements();
            rectangle.Inflate(BoundsUsedByLogicSchemeElementsMargin, BoundsUsedByLogicSchemeElementsMargin);
            panelCanvas.Invalidate(new Rectangle(
                (int)Math.Floor(rectangle.X * SchemeScaleFactor), (int)Math.Floor(rectangle.Y * SchemeScaleFactor),
                (int)Math.Ceiling(rectangle.Width * SchemeScaleFactor), (int)Math.Ceiling(rectangle.Height * SchemeScaleFactor)));
        }

        /// <summary>
        /// Рисует фон, сетку и элементы схемы, попадающие в clip (координаты схемы).
        /// </summary>
        protected void PaintScheme(Graphics g, Rectangle clip)
        {
            using (var back = new SolidBrush(_schemeBackColor))
                g.FillRectangle(back, clip);
            if (GridUsed)
            {
                int stepX = Math.Max(1, Settings.Default.GridHorizontalStep);
                int stepY = Math.Max(1, Settings.Default.GridVerticalStep);
                using (var grid = new SolidBrush(_schemeGridColor))
                    for (int x = clip.Left - clip.Left % stepX; x <= clip.Right; x += stepX)
                        for (int y = clip.Top - clip.Top % stepY; y <= clip.Bottom; y += stepY)
                            g.FillRectangle(grid, x, y, 1, 1);
            }
            foreach (var element in Elements.Where(el => el.Bounds.IntersectsWith(clip)).ToList())
            {
                element.SetCanvas(g);
                element.Draw(clip);
                if (_selectedElements.Contains(element))
                    element.DrawSelectDecoration();
            }
        }

        /// <summary>
        /// Выполняет изменение схемы как одну команду: состояние до нее запоминается для отмены.
        /// </summary>
        /// <param name="command">Изменение схемы</param>
        /// <param name="description">Описание команды (null - без описания)</param>
        protected void ExecuteCommand(Action command, string description = null)
        {
            _undoBuffer.Add(LogicScheme.GetMemento());
            if (_schemeUndoCount > 0 && _undoBuffer.Count > _schemeUndoCount)
                _undoBuffer.RemoveAt(0);
            _redoBuffer.Clear();
            command();
            SchemeChanged = true;
            UpdateSchemeView();
        }

        /// <summary>
        /// Отменяет последнюю команду.
        /// </summary>
        public void Undo()
        {
            if (_undoBuffer.Count == 0 || InEmulationMode)
                return;
            _redoBuffer.Add(LogicScheme.GetMemento());
            RestoreScheme(_undoBuffer);
        }

        /// <summary>
        /// Возвращает последнюю отмененную команду.
        /// </summary>
        public void Redo()
        {
            if (_redoBuffer.Count == 0 || InEmulationMode)
                return;
            _undoBuffer.Add(LogicScheme.GetMemento());
            RestoreScheme(_redoBuffer);
        }

        private void RestoreScheme(List<ILogicSchemeMemento> buffer)
        {
            var memento = buffer[buffer.Count - 1];
            buffer.RemoveAt(buffer.Count - 1);
            RestoreFromMemento(memento);
        }

        /// <summary>
        /// Восстанавливает схему из снимка (как отмена/повтор), без буферов отмены.
        /// </summary>
        public void RestoreFromMemento(ILogicSchemeMemento memento)
        {
            ClearElementsSelection(false);
            LogicScheme.RestoreFromMemento(memento);
            foreach (var element in Elements)
                element.SetCanvas(_canvas);
            SchemeChanged = true;
            UpdateSchemeView();
        }

        /// <summary>
        /// Применяет к схеме заданные настройки отображения из Settings.
        /// </summary>
        public void SetSchemeProperties(SchemeProperties properties)
        {
            var settings = Settings.Default;
            if ((properties & SchemeProperties.BackColor) != 0) _schemeBackColor = settings.BackColor;
            if ((properties & SchemeProperties.ElementColor) != 0) _schemeElementColor = settings.ElementColor;
            if ((properties & SchemeProperties.GridColor) != 0) _schemeGridColor = settings.GridColor;
            if ((properties & SchemeProperties.LineColor) != 0) _schemeLineColor = settings.LineColor;
            if ((properties & SchemeProperties.BlockFont) != 0) _schemeBlockFont = settings.BlockFont;
            if ((properties & SchemeProperties.ConnectorFont) != 0) _schemeConnectorFont = settings.ConnectorFont;
            if ((properties & SchemeProperties.TextFont) != 0) _schemeCaptionFont = settings.TextFont;
            if ((properties & SchemeProperties.GridUse) != 0) GridUsed = settings.GridUse;
            if (Elements != null)
                foreach (var element in Elements)
                {
                    element.BackColor = _schemeBackColor;
                    element.Color = element is ComplexLine ? _schemeLineColor : _schemeElementColor;
                    element.SetFont(_schemeBlockFont, FontTarget.Element);
                    element.SetFont(_schemeConnectorFont, FontTarget.Connector);
                    element.SetFont(_schemeCaptionFont, FontTarget.Caption);
                }
            UpdateSchemeView();
        }

        /// <summary>
        /// Добавляет элементы в схему одной командой.
        /// </summary>
        protected void AddElementsIntoLogicSchemeCommand_Execute(IEnumerable<LogicSchemeElement> elements)
        {
            var list = elements.ToList();
            ExecuteCommand(() => AddElementsIntoLogicSchemeCommand_Executing(list), null);
        }

        /// <summary>
        /// Добавляет элементы в схему (внутри команды); наследники дополняют конфигурацию.
        /// </summary>
        protected virtual void AddElementsIntoLogicSchemeCommand_Executing(IList<LogicSchemeElement> addingElements)
        {
            AddElementsRange(addingElements);
        }

        /// <summary>
        /// Сдвигает выделенные элементы одной командой.
        /// </summary>
        protected void MoveSelectedElementsCommand_Execute(int dx, int dy)
        {
            ExecuteCommand(() =>
            {
                _selectedElements.Translate(dx, dy);
                _selectedElements.EndTranslate();
            }, null);
        }

        /// <summary>
        /// Сдвигает и изменяет размер текущего элемента одной командой.
        /// </summary>
        protected void ResizeCurrentElementCommand_Execute(int dWidth, int dHeight, int dx, int dy)
        {
            var element = CurrentElement;
            ExecuteCommand(() =>
            {
                element.Move(dx, dy);
                element.Resize(dWidth, dHeight);
            }, null);
        }

        /// <summary>
        /// Создает линию связи одной командой.
        /// </summary>
        protected void CreateConnectionLineCommand_Execute(PrimConnector srcConnector, LogicalElement dstElement, PrimConnector dstConnector, Point lineStartPoint, Point lineEndPoint, LineDirectionType lineDirection)
        {
            ExecuteCommand(() => CreateConnectionLine(srcConnector, dstElement, dstConnector, lineStartPoint, lineEndPoint, lineDirection), null);
        }

        private bool RemoveSelectedElementsCommand_Enabled()
        {
            return CutSelectedElementsCommand_Enabled();
        }

        /// <summary>
        /// Удаляет выделенные элементы (кроме контейнера гибкой логики) одной командой; обработчики могут запретить удаление элемента.
        /// </summary>
        private void RemoveSelectedElementsCommand_Execute()
        {
            var removing = new List<LogicSchemeElement>();
            foreach (var e in _selectedElements.Cast<LogicSchemeElement>().Where(elem => !(elem is FlexLogicContainer)).ToList())
            {
                var allow = true;
                OnElementRemoving(e, ref allow);
                if (allow)
                    removing.Add(e);
            }
            ExecuteCommand(() =>
            {
                RemoveSelectedElementsCommand_Executing(removing);
                ClearElementsSelection(false);
            }, null);
        }

        protected virtual void RemoveSelectedElementsCommand_Executing(IList<LogicSchemeElement> removingElements)
        {
            foreach (var element in removingElements)
                LogicScheme.DeleteElement(element);
        }
            /// <summary>
        /// Заголовок вкладки повторяет заголовок окна схемы.
        /// </summary>
        protected virtual void UpdateTabTitle()
        {
            TabText = Text;
        }

        /// <summary>
        /// Скрытая линия связи (см. "Скрыть линию") не выделяется и не выбирается.
        /// </summary>
        private static bool IsLogicElementInvisible(LogicSchemeElement element)
        {
            var line = element as ComplexLine;
            return line != null && !line.Visible;
        }
    }
}
