/*
 * Cut, paste and connection-line creation for the logic scheme editor. Cutting copies the allowed
 * selected elements into logicSchemeClipboard and then removes them through the command mechanism.
 * Pasting takes a copy of the clipboard with fresh line IDs, then narrows it step by step: it
 * drops disallowed user blocks, relabels clashing outputs, removes dangling lines, checks the
 * logic's capacity, and checks flex/hard container placement. Only after that does it offset,
 * name, add and select the elements. The shared fields _prevMouseX/_prevMouseY and
 * _mouseDownX/_mouseDownY decide where the pasted group lands.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGLib.CZG2;
using Syrotec.AltFXtension;
using LogicEditor.Classes;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;

namespace LogicEditor
{
    public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
    {
        /// <summary>
        /// Создает новую линию связи между коннекторами
        /// </summary>
        private ComplexLine CreateConnectionLine(PrimConnector srcConnector, LogicalElement dstElement, PrimConnector dstConnector, Point lineStartPoint, Point lineEndPoint, LineDirectionType lineDirection = LineDirectionType.Vertical)
        {
            // Only the destination side is required; srcConnector may be null, because a line
            // started from an existing line has no source connector of its own.
            if (dstElement == null) throw new ArgumentNullException("dstElement");
            if (dstConnector == null) throw new ArgumentNullException("dstConnector");

            var line = new ComplexLine(_canvas, lineStartPoint, lineEndPoint, lineDirection)
            {
                ConnectionLineID = LogicScheme.GenerateComplexLineID(),
                ContextMenu = contextMenuStripBasePrimitive,
                BackColor = _schemeBackColor,
                Color = ((Graph.Commons.AppFormMode == FormRightsMode.LogicSim ? Graph.Commons.LogicSimElemColor : _schemeLineColor)),
                IsLogicSimCreated = Graph.Commons.AppFormMode == FormRightsMode.LogicSim
            };

            // The flex flag comes from the source block when there is one; the branch case below
            // overrides it with the parent line's flag.
            if (srcConnector != null && srcConnector.Parent != null)
            {
                line.IsFlex = srcConnector.Parent.IsFlex;
            }

            #region Привязка

            // How the line is attached depends on what the user started dragging from. From a
            // block, both ends are linked to connectors. From another line, only the destination
            // is linked, and the new line hangs off that line as a branch with its own generated
            // ID. In any other case the line is added unlinked.
            if (CurrentElement is LogicalElement)
            {
                line.LinkToConnector(srcConnector);
                line.LinkToConnector(dstConnector);
            }
            else if (CurrentElement is ComplexLine)
            {
                var curLine = CurrentElement as ComplexLine;
                line.IsFlex = curLine.IsFlex;
                line.LinkToConnector(dstConnector);

                // The branch gets the same colour and simulation marking as the line, so both look
                // alike in LogicSim mode.
                var branch = curLine.AttachBranch(line, LogicScheme.GenerateComplexLineID());

                branch.BackColor = _schemeBackColor;
                branch.Color = Graph.Commons.AppFormMode == FormRightsMode.LogicSim ? Graph.Commons.LogicSimElemColor : _schemeLineColor;
                branch.IsLogicSimCreated = Graph.Commons.AppFormMode == FormRightsMode.LogicSim;
                branch.IsFlex = curLine.IsFlex;

                Elements.Add(branch);
            }
            #endregion
            
            Elements.Add(line);
            // Only the area around the destination connector is redrawn.
            UpdateSchemeView(dstConnector.Bounds);
            return line;
        }

        private bool CutSelectedElementsCommand_Enabled()
        {
            if (InEmulationMode) return false;
            bool result = _selectedElements.Count > 0;
            // In User mode the answer is stricter. Inside a subsystem, cutting is allowed only
            // when the parent is a user block. Elsewhere, no selected element may be one that can
            // only come from a CZG. Either way it is refused while IsInArm is set.
            if (result && Graph.Commons.AppFormMode == FormRightsMode.User)
            {
                if (Mode == SchemeMode.SubSystem)
                    result = SchemeParentElement is UserLogicalElement;
                else result = !_selectedElements.Any(x => ElementCanBeAddedFromCzgOnly(x, true));
                return result && !IsInArm;
            }
            return result;
        }

        private void CutSelectedElementsCommand_Execute()
        {

            // Flex containers are never cut, even when selected.
            var candidates = _selectedElements.Cast<LogicSchemeElement>()
                .Where(elem => !(elem is FlexLogicContainer)).ToList();


            var realRemovingElements = new List<LogicSchemeElement>();
            foreach (var e in candidates)
            {
                var allow = true;
                // Each element can be vetoed individually through the allow flag; only elements
                // that are not vetoed reach the command.
                OnElementRemoving(e, ref allow);
                if (allow)
                {
                    realRemovingElements.Add(e);
                }
            }
            ExecuteCommand(() => CutSelectedElementsCommand_Executing(realRemovingElements), null);
        }

        protected void CutSelectedElementsCommand_Executing(IList<LogicSchemeElement> cuttingElements)
        {
            // добавим в буфер выделенные элементы
            logicSchemeClipboard.Copy(cuttingElements, LogicScheme.GenerateComplexLineID, LogicType);

            // и удалим из схемы выделенные элементы
            RemoveSelectedElementsCommand_Executing(cuttingElements);

            ClearElementsSelection(false); // сбрасываем выделение объектов со схемы
        }

        /// <summary>
        /// Происходит при проверке станы на то, можно ли или нет добавлять элементы буфера
        /// </summary>
        /// <returns></returns>
        private bool PasteElementsFromBufferCommand_Enabled()
        {
            if (InEmulationMode) return false;

            var result = logicSchemeClipboard.ContainsElements;
            if (Graph.Commons.AppFormMode == FormRightsMode.User)
                result &= _selectedElements.All(item => !ElementCanBeAddedFromCzgOnly(item, true));
            return result;
        }

        /// <summary>
        /// Происходит при попытке добавления элементов из буфера обмена
        /// </summary>
        /// <param name="clearLabels">Очищать метки вставляемых элементов</param>
        private void PasteElementsFromBufferCommand_Execute(bool clearLabels = true)
        {
            #region Получаем элементы

            List<LogicSchemeElement> elements;

            // получаем копию буфера обмена, но с уникальными идентификаторами
            var pasteElements =
                logicSchemeClipboard.Paste(LogicScheme.GenerateComplexLineID, clearLabels)
                .ToList();

            #region Удаление блоков, которые невозможно добавить в подсхему

            var labelsUpdate = false;

            // Collected before filtering; the same list is used again after the elements are
            // added.
            var userElements = pasteElements.OfType<UserLogicalElement>().ToList();
            if (SchemeParentElement is UserLogicalElement)
            {
                // Inside a user block's subscheme, the first non-InOut element is used as a
                // fingerprint of the current scheme. If it is null, the Exists test below never
                // matches, so the RemoveAll empties userElements and no user block is rejected.
                var firstElement = Elements.Where(x => !(x is InOutElement)).FirstOrDefault();

                // After RemoveAll, userElements keeps only the pasted user blocks whose nested
                // elements contain one with the same Location and Name as the fingerprint. These
                // are the blocks that get rejected.
                userElements.RemoveAll(us => !GetAllElementsOfType<LogicSchemeElement>(us.Subscheme.Elements).ToList().Exists(elem =>
                firstElement != null
                && elem.Location.Equals(firstElement.Location)
                && elem.Name.Equals(firstElement.Name)));


                //запрещаем копипастить элементы из разных подсистем. иначе не работает вычисление предков (GetTreePathFromRoot)
                if (userElements.Any())
                {
                    Common.ShowWarning(string.Format(Resources.UserElementsNotPasteToScheme, string.Join(", ", userElements.Select(x => x.Name))));
                    userElements.Each(us => pasteElements.Remove(us));
                }
            }
            #endregion

            if (!pasteElements.Any()) return;

            //если лейбл ссылается на уже присоединенную пасту, нужно очистить
            pasteElements.OfType<LogicalElement>().SelectMany(elem => elem.Outputs)
                                    .Where(conn => !string.IsNullOrEmpty(conn.Label) && LabelAlreadyExistInScheme(conn.Label, conn.Parent))
                                    .Each(conn =>
                                    {
                                        var prefix = GetPrefixLabelByLabel(conn.Label, pasteElements);
                                        conn.UpdateProperties(prefix, conn.BitNumber, conn.InOutName, conn.InOutNumber);
                                        LogicScheme.LinkElementConnectorByLabel(conn, pasteElements); //привязываем созданные линии
                                        labelsUpdate = true;
                                    });
            if (labelsUpdate) Log.Info(Resources.LabelOutputsHaveBeenCleared);

            #region Удаление линий, которые не привязаны к блокам

            // Repeated until stable, because removing one unused line can leave lines that were
            // linked only to it unused on the next pass. For example, a branch attached to a
            // dangling trunk is removed on the second pass.
            while (true)
            {
                var unlinkedLines = pasteElements.OfType<ComplexLine>().Where(x => x.IsUnused).ToArray();
                if (unlinkedLines.Length == 0)
                {
                    break;
                }
                foreach (var line in unlinkedLines)
                {
                    line.Cleanup();
                    pasteElements.Remove(line);
                }
            }
            #endregion

            if (!pasteElements.Any()) return;

            #endregion

            #region Проверка на добавление блоков

            string info;
            // elements receives the subset the logic can accept. info may carry a non-fatal note
            // even on success, and that note is logged.
            if (!(ElementsCanBeAddedIntoLogic(pasteElements, out info, out elements, editElements: true)))
            {
                // отображение ошибки если не удовлетворяет режиму логики или производит переполнение конструктива.
                MessageHelper.ShowError(null, Resources.LogicSchemeEditor_PasteElementsFromBufferCommand_Execute_ + info);
                return;
            }
            if (!string.IsNullOrEmpty(info))
                Log.Info(info);
            #endregion

            #region Очищаем от пасты линии, если они не являются связующими между двумя блоками вставки
            // When some blocks were rejected, any pasted line touching a connector of a rejected
            // block is dropped too. That keeps only lines that connect accepted blocks.
            if (elements.Count < pasteElements.Count)
            {
                var removeElems = pasteElements
                    .Where(x => !elements.Contains(x)).ToList();

                var linesContainer = pasteElements.OfType<ComplexLine>();

                linesContainer.Each(line =>
                {
                    var ele = line.ImmediatelyLinkedConnectors.FirstOrDefault(connect => removeElems.Contains(connect.Parent));
                    if (ele != null)
                        elements.Remove(line);
                });

                if (elements.Count == 0)
                    return;

                pasteElements = elements;
            }

            #endregion

            #region Подготовка к расчету зелёного выделенного прямоугольника

            // delta adds a random 15–30 pixel offset, so repeated pastes do not land exactly on
            // top of each other.
            int dx,
                dy,
                delta = Rnd.Next(15, 30);


            // A zero _prevMouseX is treated as "no remembered position". The screen cursor
            // position is then used, divided by the scale factor when the view is zoomed.
            if (_prevMouseX == 0)
            {
                if (SchemeScaleFactor == 1.0f)
                {
                    _prevMouseX = Cursor.Position.X;
                    _prevMouseY = Cursor.Position.Y;
                }
                else
                {
                    _prevMouseX = (int)(Cursor.Position.X / SchemeScaleFactor);
                    _prevMouseY = (int)(Cursor.Position.Y / SchemeScaleFactor);
                }
            }

            foreach (var boundObj in pasteElements)
                boundObj.SetCanvas(_canvas);

            // Only block bounds are used to place the group; lines move along with their blocks.
            var rects = pasteElements
                .Where(element => !(element is ComplexLine))
                .Select(element => ((LogicSchemeObject)element).Bounds)
                .ToArray();

            bool isSubScheme = (Mode == SchemeMode.SubSystem);

            // This shifts the group so its right and bottom edges sit delta past the remembered
            // mouse position. Example: _prevMouseX 400, rightmost edge 300, delta 20 gives dx =
            // 120, so the edge ends at 420.
            dx = _prevMouseX - rects.Max(p => p.X + p.Width) + delta;
            dy = _prevMouseY - rects.Max(p => p.Y + p.Height) + delta;

            // If that would move the group left or up, the mouse-down point is used instead,
            // measured against the largest left or top coordinate. Example: _mouseDownX 500,
            // largest X 250, delta 20 gives dx = 270.
            if (dx < 0)
                dx = _mouseDownX - rects.Max(p => p.X) + delta;
            if (dy < 0)
                dy = _mouseDownY - rects.Max(p => p.Y) + delta;

            #endregion

            #region Проверка на совместимость add {flex,hard}
            var flex = FlexContainer != null;
            // Placement is tested on the offset location (Location + dx/dy), because the elements
            // have not been moved yet.
            if (flex && pasteElements.OfType<FunctionalBlockElement>().Any(fbe =>
            {
                var container = FlexContainer.ContainerBounds;
                return container.Contains(fbe.Location.X + dx, fbe.Location.Y + dy);
            }))
            {
                MessageHelper.ShowError(null, Resources.FunctionalBlockCanNotBeAddedToFlexLogic);
                return;
            }
            //все элементы попавшие в границы контейнера относятся flex, иначе запрет копирования в контейнер

            if (flex && pasteElements.Any(elem =>
            {
                var container = FlexContainer.ContainerBounds;
                // The memory check runs when any element lands in the container, or whenever the
                // parent block is flex.
                return container.Contains(elem.Location.X + dx, elem.Location.Y + dy) || (SchemeParentElement != null && SchemeParentElement.IsFlex);
            }))
            {
                //проверка на превышение лимита постоянной памяти или оперативной
                if (OverflowFlexLogicElements(pasteElements))
                {
                    MessageHelper.ShowError(null, Resources.AddElementsIntoLogicSchemeCommand_Execute_Error);
                    return;
                }
            }

            #endregion

            var blocks = pasteElements.Where(el => !(el is ComplexLine));

            // The blocks must fall either all inside the flex container or all outside it; a mix
            // is rejected.
            if (flex && blocks.Any(elem =>
            {
                var container = FlexContainer.ContainerBounds;
                return container.Contains(elem.Location.X + dx, elem.Location.Y + dy);
            }) && blocks.Any(elem =>
            {
                var container = FlexContainer.ContainerBounds;
                return !container.Contains(elem.Location.X + dx, elem.Location.Y + dy);
            }))
            {
                MessageHelper.ShowError(null, Resources.LogicSchemeEditor_CanNotPasteElements);
                return;
            }

            var isFlexContainer = flex && blocks.All(elem =>
            {
                var container = FlexContainer.ContainerBounds;
                return container.Contains(elem.Location.X + dx, elem.Location.Y + dy);
            });
            // The target is allowed only if the matching kind of logic is enabled: flex logic for
            // a paste into the container, hard logic for a paste outside it.
            var sendToController = (EnabledFlexLogic & isFlexContainer) || (EnabledHardLogic && !isFlexContainer);

            // Если это режим подсхемы и вписываются все вставляемые блоки
            if (HostApplicationType != HostApplicationType.LogicSchemeViewer && HostApplicationType != HostApplicationType.CzgViewer)
            {
                // Outside the viewer hosts, the paste is abandoned without a message in two cases.
                // In a subsystem, it stops when any block or the parent is not flex. Elsewhere, it
                // stops when the target logic kind is disabled.
                if ((isSubScheme && blocks.Any(elem => !elem.IsFlex || !SchemeParentElement.IsFlex)) || !isSubScheme && !sendToController)
                    return;
            }

            #region Добавление блоков в схему

            foreach (var e in (pasteElements))
            {
                // MoveInternal applies the offset computed above; adding to the scheme happens
                // only after every element has been moved.
                e.MoveInternal(dx, dy);
                e.ContextMenu = contextMenuStripBasePrimitive;
            }

            // Names are assigned before the add command, so the added elements already carry their
            // copy names.
            AssignLogicalElementsNames(pasteElements.OfType<LogicalElement>(), isCopy: true);

            AddElementsIntoLogicSchemeCommand_Execute(pasteElements);

            userElements.Each(elem => CheckProtectsUserLogicalElement(elem));

            // The pasted group becomes the new selection, so it can be dragged straight away.
            SelectElementRange(pasteElements, true); // выделение всех элементов из списка pasteElements
            #endregion
        }
    }
}
