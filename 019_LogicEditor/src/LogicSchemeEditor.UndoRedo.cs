using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
    // Changes of the scheme made as commands: the scheme's memento is put in _undoBuffer before
    // each one, so it is undone and redone; adding, moving, resizing, connecting and removing
    // elements run this way.
    public partial class LogicSchemeEditor
    {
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
    }
}
