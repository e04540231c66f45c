/*
 * Converts a selection of logic elements into a user-defined element or moves it into an existing
 * user element's subscheme, prints the scheme as tiled pages, keeps page margins and raises an
 * event for editing user element settings. Both element actions copy the selection with
 * GetLinkedElementsCopyForUserElement and position the copies. They then add, link and delete
 * inside one ExecuteCommand call, bracketed by protect-list batch changes when protect elements
 * are selected. Printing resets the shared pageX/pageY counters, and Doc_Printpage advances them
 * across tiles until the region is covered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Crad.Windows.Forms.Actions;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;
using LogicEditor.Classes;

namespace LogicEditor
{
    public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
    {
        #region Actions

        #region Создание/добавление пользовательских операторов

        #region Создание

        /// <summary>
        /// Source elements exclude InOutElement items, while the protect check below still looks at
        /// the whole selection. The new user element takes the place of the selected logical
        /// elements in the main scheme.
        /// </summary>
        private void createUserElementFromSelectionAction_Execute(object sender, EventArgs e)
        {
            var selectedElements = _selectedElements.OfType<LogicSchemeElement>().Where(el => !(el is InOutElement)).ToList();

            // The second argument is true only under the new licence, so what may go into a
            // subscheme depends on the licence.
            if (selectedElements.Any(x => !ElementCanBeAddedIntoUserElementSubscheme(x, License == CzgGeneratorLicense.New)))
            {
                Melrevio.Common.Common.ShowWarning(Resources.LogicSchemeEditor_Logic_Scheme_can_not_be_created);
                return;
            }

            var protectElements = _selectedElements.OfType<ProtectElement>();
            var containsProtect = protectElements.Any();

            // Keys are the source items, including linked ComplexLine entries, and values are
            // their copies; later steps move, add and link through this mapping.
            var elementsAndCopies = LogicScheme.GetLinkedElementsCopyForUserElement(selectedElements, LogicScheme.GenerateComplexLineID);

            var elementsCopyOfsmaller = elementsAndCopies.Values.OfType<RealLogicSchemeElement>()
                .ToList();

            // Returning here happens before any batch change starts, so nothing in the scheme has
            // been touched yet.
            if (!elementsCopyOfsmaller.Any()) return;

            // The corner of the copies' bounding box; copies at (250,400) and (300,180) give
            // (250,180).
            var minElementsCopyOfX = elementsCopyOfsmaller.Min(x => x.X);
            var minElementsCopyOfY = elementsCopyOfsmaller.Min(x => x.Y);

            var elementsLocation = new Point(minElementsCopyOfX, minElementsCopyOfY);

            var config = CZGConfig as CzgConfig2;

            // Protect-list changes are grouped while protect elements are copied and deleted, and
            // closed again after the command.
            if (containsProtect) config.ProtectList.BeginBatchChanging();
            {
                var complexLinesCopies = elementsAndCopies.Keys.OfType<ComplexLine>()
                    .Where(line => line.Visible)
                    .ToList();
        
                if (complexLinesCopies.Any())
                {
                    // Only lines whose endpoints both have positive coordinates take part, so
                    // lines that reach above or left of the elements can widen the box.
                    var minComplexLineOfX = complexLinesCopies.Where(x => x.FirstPoint.X > 0 && x.LastPoint.X > 0)
                        .Select(line => Math.Min(line.FirstPoint.X, line.LastPoint.X)).Min();
                    var minComplexLineOfY = complexLinesCopies.Where(x => x.FirstPoint.Y > 0 && x.LastPoint.Y > 0)
                        .Select(line => Math.Min(line.FirstPoint.Y, line.LastPoint.Y)).Min();
            
                    elementsLocation = new Point(Math.Min(elementsLocation.X, minComplexLineOfX), Math.Min(elementsLocation.Y, minComplexLineOfY));
                }

                // Shifts everything so the corner lands at (100,100) inside the subscheme; a
                // corner of (250,180) gives a shift of (-150,-80), so a copy at (300,180) moves to
                // (150,100).
                var dl = new Size(100 - elementsLocation.X, 100 - elementsLocation.Y);

                elementsAndCopies.Values.Each(x => x.MoveInternal(dl.Width, dl.Height));

                ExecuteCommand(
                    () =>
                    {
                        // Location is the pre-shift corner, so the user element appears where the
                        // selection was.
                        var logicElementsCopiesCon = new UserLogicalElement(elementsAndCopies,
                            LogicScheme.GenerateComplexLineID)
                        {
                            Location = elementsLocation,
                            Belonging = LogicType.FP | LogicType.CP | LogicType.CB,
                        };

                        foreach (var el in elementsAndCopies)
                        {
                            // Belonging starts with all three types and is narrowed to those every
                            // copy supports; FP|CP and CP|CB leave only CP.
                            logicElementsCopiesCon.Belonging &= el.Value.Belonging;
                        }

                        AddElement(logicElementsCopiesCon, true);

                        // Linking needs the element already added, because the outer lines attach
                        // to its new connectors.
                        LinkInputsOutputsOfUserElement(elementsAndCopies, logicElementsCopiesCon);

                        // Only LogicalElement originals are deleted; other selected items stay in
                        // the scheme.
                        DeleteElementsRange(selectedElements.Where(element => element is LogicalElement), true);

                        SelectElement(logicElementsCopiesCon, true, false);

                        LogicScheme.LinkConnectorsOfElementByLabels(logicElementsCopiesCon, null);

                        DeleteUnusedLines();
                    });
            }
            if (containsProtect) config.ProtectList.EndBatchChanging();
        }

        private void createUserElementFromSelectionAction_Update(object sender, EventArgs e)
        {
            var action = sender.As<Crad.Windows.Forms.Actions.Action>();
            
            // The action requires a config version of at least 4.1.0.0.
            action.Enabled = CZGConfig?.CzgVersion >= "4.1.0.0";
            
            // For any other LogicType only the version check decides.
            switch (LogicType)
            {
                case LogicType.FP:
                case LogicType.CP:
                    action.Enabled &= _selectedElements.Any();
                    break;
                
                case LogicType.CB:
                    action.Enabled &= _selectedElements.Any() && !_selectedElements.Any(x => x is UserLogicalElement);
                    break;
                
            }
            // Visibility follows availability, so the menu entry hides rather than greys out.
            action.Visible = action.Enabled;
        }
        #endregion

        #region Добавление

        /// <summary>
        /// Moves selected ordinary elements into the single selected user element's subscheme; user
        /// elements, in/out elements and lines are excluded from the copied set.
        /// </summary>
        private void addElementUserElementSelectionAction_Execute(object sender, EventArgs e)
        {
            var elements = _selectedElements.OfType<LogicSchemeElement>()
                .Where(elem => !(elem is UserLogicalElement) && !(elem is InOutElement) && !(elem is ComplexLine)).ToList();

            // The flag is always true here, whatever the licence.
            if (elements.Any(x => !ElementCanBeAddedIntoUserElementSubscheme(x, true)))
            {
                Melrevio.Common.Common.ShowWarning(Resources.LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Подсхемой_пользовательского_элемента_не_поддерживаются_некоторые_добавляемые_элементы);
                return;
            }

            var protectElements = _selectedElements.OfType<ProtectElement>();
            var  containsProtect = protectElements.Any();

            // The first selected user element is the target; the update handler allows at most one
            // in CP and CB modes.
            UserLogicalElement logicalElement = _selectedElements.OfType<LogicSchemeElement>().FirstOrDefault(elem => elem is UserLogicalElement) as UserLogicalElement;
            if (logicalElement == null) return;

            var elementsAndCopies = LogicScheme.GetLinkedElementsCopyForUserElement(elements, LogicScheme.GenerateComplexLineID);

            // A lazy query over the copies, re-evaluated each time it is enumerated below.
            var logicElementsCopies = elementsAndCopies.Values.OfType<LogicalElement>();

            if (!elements.Any()) return;

            var config = CZGConfig as CzgConfig2;

            if (containsProtect) config.ProtectList.BeginBatchChanging();
            {
                // Copies go 150 to the right of the leftmost subscheme element and 30 below the
                // lowest bottom edge; elements at X 100 and 300 with bottoms 200 and 260 give
                // (250,290).
                var locationX = logicalElement.Subscheme.Elements
                    .OfType<LogicalElement>()
                    .Min(el => el.X) + 150;

                var locationY = logicalElement.Subscheme.Elements
                    .OfType<LogicalElement>()
                    .Max(el => el.Location.Y + el.Height) + 30;

                // Every logical copy is first moved to the same point, and the loop below then
                // spreads them out.
                logicElementsCopies.Each(elem => elem.MoveInternal(locationX - elem.X, locationY - elem.Y));

                var elementsCopyList = new List<LogicSchemeElement>();

                foreach (var element in elementsAndCopies.Values.OfType<LogicSchemeElement>().ToList())
                {
                    // Each copy is pushed down past those already placed, so the order of the
                    // copies decides how they stack.
                    MoveElementDownToFreePosition(element, elementsCopyList, true);
                    elementsCopyList.Add(element);
                }
                ExecuteCommand(
                    () =>
                    {
                        logicalElement.Subscheme.Elements.AddRange(elementsAndCopies.Values);

                        // Connections that led outside the moved set need connectors on the user
                        // element so the outer lines can be linked next.
                        logicalElement.CreateConnectorsForDisconnectedConnectorsInSubscheme(elementsAndCopies,
                            LogicScheme.GenerateComplexLineID, elementsAndCopies.Values.ToList());

                        LinkInputsOutputsOfUserElement(elementsAndCopies, logicalElement);

                        // Unlike creation, every filtered original is removed, not only
                        // LogicalElement items.
                        DeleteElementsRange(elements, true);

                        SelectElement(logicalElement, true, false);

                        // Labels are resolved inside the subscheme first, then in the outer scheme
                        // for the user element itself.
                        logicElementsCopies.Each(elem => ((LogicScheme)logicalElement.Subscheme).LinkConnectorsOfElementByLabels(elem, null));

                        LogicScheme.LinkConnectorsOfElementByLabels(logicalElement, null);

                        DeleteUnusedLines();
                    });
            }
            if (containsProtect) config.ProtectList.EndBatchChanging();
        }

        private void addElementUserElementSelectionAction_Update(object sender, EventArgs e)
        {
            var action = sender.As<Crad.Windows.Forms.Actions.Action>();
            action.Enabled = Mode != SchemeMode.CalculationBlock 
                             && CZGConfig?.CzgVersion >= "4.5.1.1"
                             && HostApplicationType == HostApplicationType.SybenorProject;

            switch (LogicType)
            {
                case LogicType.CP:
                case LogicType.CB:
                    {
                        action.Enabled &= _selectedElements.Any() && _selectedElements.Count(x => x is UserLogicalElement) <= 1;
                        break;
                    }
                case LogicType.FP:
                    {
                        action.Enabled &= _selectedElements.Any();
                        break;
                    }
            }
            action.Visible = action.Enabled;

            
        }
        #endregion

        #endregion

        #region Печать схемы

        private void ToolStripMenuItemPrint_Click(object sender, EventArgs e)
        {
            // Clearing the selection first keeps selection highlights off the printed pages.
            ClearElementsSelection(false);
            UpdateSchemeView();

            // The handler is attached only for this print job and detached at the end, so repeated
            // prints don't add it twice; detaching also runs after a cancelled dialog or a caught
            // exception.
            printDocument2.PrintPage += Doc_Printpage;
            printDialog2.Document = printDocument2;

            // The page counters must start at the top-left tile for each new job.
            pageX = pageY = 0;

            if (printDialog2.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    printDocument2.Print();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            printDocument2.PrintPage -= Doc_Printpage;
        }

        private void toolStripMenuItemPrintSettings_Click(object sender, EventArgs e)
        {
            using (var pageSetupDialog2 = new PageSetupDialog())
            {
                pageSetupDialog2.EnableMetric = true;
                // The dialog edits printDocument2's default page settings directly; the margins
                // are stored only when the user confirms.
                pageSetupDialog2.Document = printDocument2;
                if (pageSetupDialog2.ShowDialog() == DialogResult.OK)
                    SaveDocumentMargins();
            }

        }

        private void SaveDocumentMargins()
        {
            try
            {
                var m = printDocument2.DefaultPageSettings.Margins;

                // Reads the non-public double-valued margin properties instead of the public
                // integer ones, so fractional values are kept.
                Settings.Default.MarginLeft =
                    (double) typeof (Margins).GetProperty("DoubleLeft",
                        System.Reflection.BindingFlags.Instance |
                        System.Reflection.BindingFlags.NonPublic).GetValue(m, null);

                Settings.Default.MarginRight =
                    (double) typeof (Margins).GetProperty("DoubleRight",
                        System.Reflection.BindingFlags.Instance |
                        System.Reflection.BindingFlags.NonPublic).GetValue(m, null);

                Settings.Default.MarginTop =
                    (double) typeof (Margins).GetProperty("DoubleTop",
                        System.Reflection.BindingFlags.Instance |
                        System.Reflection.BindingFlags.NonPublic).GetValue(m, null);

                Settings.Default.MarginBottom =
                    (double) typeof (Margins).GetProperty("DoubleBottom",
                        System.Reflection.BindingFlags.Instance |
                        System.Reflection.BindingFlags.NonPublic).GetValue(m, null);
            }
            catch
            {
                // Any reflection failure resets all four margins to zero, including those already
                // read.
                Settings.Default.MarginTop = Settings.Default.MarginBottom =
                Settings.Default.MarginRight = Settings.Default.MarginLeft = 0;
            }

            // Settings are saved whether reading succeeded or fell back to zero.
            Settings.Default.Save();
        }

        /// <summary>
        /// Called once per printed page and draws one tile of the print region; pageX and pageY
        /// select the tile and are advanced for the next call.
        /// </summary>
        private void Doc_Printpage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Point p1 = new Point(0, 0), p2 = new Point(0, 0);

            // A second point at the origin means no print region is set, so the whole canvas is
            // printed.
            if (_pointPrint2.X == 0 && _pointPrint2.Y == 0)
            {
                p1.X = 0;
                p1.Y = 0;
                p2.X = panelCanvas.Width;
                p2.Y = panelCanvas.Height;
            }
            else
            {
                // The stored region is in scheme units; scaling converts it to canvas pixels.
                var scaledPoint1 = new Point((int)(_pointPrint1.X * SchemeScaleFactor), (int)(_pointPrint1.Y * SchemeScaleFactor));
                var scaledPoint2 = new Point((int)(_pointPrint2.X * SchemeScaleFactor), (int)(_pointPrint2.Y * SchemeScaleFactor));

                // Ordering the corners makes p1 the top-left corner whichever way the region was
                // drawn.
                p1.X = Math.Min(scaledPoint1.X, scaledPoint2.X);
                p1.Y = Math.Min(scaledPoint1.Y, scaledPoint2.Y);
                p2.X = Math.Max(scaledPoint1.X, scaledPoint2.X);
                p2.Y = Math.Max(scaledPoint1.Y, scaledPoint2.Y);
            }

            p1.X = Math.Max(Math.Min(panelCanvas.Width, p1.X), 0);
            p1.Y = Math.Max(Math.Min(panelCanvas.Height, p1.Y), 0);
            p2.X = Math.Max(Math.Min(panelCanvas.Width, p2.X), 0);
            p2.Y = Math.Max(Math.Min(panelCanvas.Height, p2.Y), 0);

            int imageWidth = p2.X - p1.X;
            int imageHeight = p2.Y - p1.Y;

            int pageWidth = e.MarginBounds.Width;
            int pageHeight = e.MarginBounds.Height;

            // Offset of the current tile; page width 700, pageX 1 and p1.X 50 give dX 750.
            int dX = pageX*pageWidth + p1.X;
            int dY = pageY*pageHeight + p1.Y;

            // The last tile in a row or column is cut to what remains of the region.
            int pieceWidth = Math.Min(pageWidth, p2.X - dX);
            int pieceHeight = Math.Min(pageHeight, p2.Y - dY);

            var state = e.Graphics.Save();

            // Together the two translations put canvas point (dX,dY) at the top-left of the margin
            // area.
            e.Graphics.TranslateTransform(e.MarginBounds.X, e.MarginBounds.Y);
            e.Graphics.TranslateTransform(-dX, -dY);

            var pieceBounds = new Rectangle(dX, dY, pieceWidth, pieceHeight);

            // The clip is set before scaling, so it is in canvas pixels, while painting below runs
            // in scheme units.
            e.Graphics.SetClip(pieceBounds);
            e.Graphics.ScaleTransform(_schemeScaleFactor, _schemeScaleFactor);
            var visibleClipBounds = Rectangle.Round(e.Graphics.VisibleClipBounds);
            // Widening the visible area lets elements that only partly overlap the tile still be
            // painted.
            visibleClipBounds.Inflate(BoundsUsedByLogicSchemeElementsMargin, BoundsUsedByLogicSchemeElementsMargin);
            PaintScheme(e.Graphics, visibleClipBounds);

            e.Graphics.Restore(state);

            // Region width 1500 with page width 700 needs three columns of pages.
            int pagesOfX = (int)Math.Ceiling((double)imageWidth / pageWidth);
            int pagesOfY = (int)Math.Ceiling((double)imageHeight / pageHeight);

            // Pages run left to right along a row, then move to the start of the next row.
            if (pageX < pagesOfX - 1)
            {
                pageX++;
                e.HasMorePages = true;
            }
            else
            {
                if (pageY < pagesOfY - 1)
                {
                    pageX = 0;
                    pageY++;
                    e.HasMorePages = true;
                }
                else
                {
                    // After the last tile the counters reset so the next job starts from the
                    // beginning.
                    e.HasMorePages = false;
                    pageX = 0;
                    pageY = 0;
                }
            }
        }

        #endregion

        #region Change properties of linked elements

        /// <summary>
        /// Only a current user element with at least one dynamic element raises the settings event.
        /// </summary>
        private void toolStripMenuItemEditSettings_Click(object sender, EventArgs e)
        {
            var editUserElement = CurrentElement as UserLogicalElement;
            if (editUserElement == null) return;
            var elements = editUserElement.GetDynamicElements();
            if(elements.Count>0)
                OnEditUserElementSettings(new EditUserElementSettingsEventArgs(elements));
        }

        private void OnEditUserElementSettings(EditUserElementSettingsEventArgs e)
        {
            // A local copy keeps the handler from changing between the null check and the call.
            var handler = EditUserElementSettingsHandler;
            if (handler != null) handler(this, e);
        }
        #endregion

        #endregion

        /// <summary>
        /// Returns the library control of the MainForm parent, or null when the form has no such
        /// MDI parent.
        /// </summary>
        protected virtual LogicLibraryControl GetLogicLibraryControl()
        {
            var parentForm = MdiParent as MainForm;
            return parentForm != null ? parentForm.logicLibraryControl : null;
        }
    }
}
