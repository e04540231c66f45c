/*
 * Drags the branch point of a ComplexLine. On mouse move, the first move of a drag saves the old
 * connect points and paints over them; every move then shifts the branch point. On mouse up,
 * connect-point drawing is turned back on, the saved points are cleared, the shared
 * `_branchPointMovingStarted` flag is reset, and the scheme is marked changed and redrawn.
 */
using LogicEditor.Graph;
using System.Drawing;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor {
    public partial class LogicSchemeEditor {

        private static class ConnectionPointMover {
            public static bool NotifyLogicSchemeMouseMove(LogicSchemeEditor elementEditor, int dx, int dy) {
                MousePos mPos = elementEditor._mousePosCursor;
                // Any drag started on a line end point is reported as handled, even when the
                // current element is not a ComplexLine.
                if (mPos != MousePos.LineEndPoint) return false;
                // если сдвигаем точку ветвления:
                if (elementEditor.CurrentElement is ComplexLine) {
                    ComplexLine cLine = (ComplexLine)elementEditor.CurrentElement;
                    cLine.CanDrawConnectPoint = false;
                    // The flag makes saving and erasing the old points happen once per drag, not
                    // on every move.
                    if (!elementEditor._branchPointMovingStarted) {
                        cLine.SaveOldConnectPoints();
                        using (SolidBrush br = new SolidBrush(elementEditor.panelCanvas.BackColor))
                            elementEditor._canvas.FillRectangles(br, cLine.OldConnectPoints);
                        elementEditor._branchPointMovingStarted = true;
                    }
                    cLine.MoveBranchPoint(dx, dy);
                }
                return true;
            }


            public static bool NotifyLogicSchemeMouseUp(LogicSchemeEditor elementEditor) {
                if (elementEditor.Cursor != Commons.UserCursors[0]) return false;

                var branchLine = (ComplexLine)elementEditor.CurrentElement;
                branchLine.CanDrawConnectPoint = true;
                // A branch clears from its ParentLine, and a top-level line from itself, so the
                // saved points are cleared across the whole line tree.
                ComplexLine baseLine = branchLine.ParentLine ?? branchLine;
                baseLine.ClearOldPoints();
                foreach (ComplexLine b in baseLine.Branches)
                    b.ClearOldPoints();
                elementEditor._branchPointMovingStarted = false;
                elementEditor.SchemeChanged = true;

                elementEditor.UpdateSchemeView();
                return true;
            }
        }
    }
}
