/*
 * Handles mouse input for the logic scheme editor: hovering over the current element, drawing
 * connection lines between connectors, and dragging selected elements. ConnectionLineCreator and
 * LogicElementsMover read and write editor state such as CurrentElement, _selectedElements,
 * _mouseDownX/_mouseDownY and _elementsMoving. The first qualifying mouse move sets
 * _elementsMoving and widens the selection, later moves shift the XOR outlines, and mouse up
 * either commits the move as a command or rolls it back, then clears the flag. The predicates at
 * the end filter elements, connectors and containers for the rest of the editor.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.UUtils;
using LogicEditor.Classes;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;
using NLog;
using WeifenLuo.WinFormsUI.Docking;
using CZGConfig = Melrevio.CZGLib.CZG.CZGConfig;

#endregion

namespace LogicEditor
{
	public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
	{
		/// <summary>
		/// Pairs a display name with a SearchMode value; ToString returns Name, so list controls
		/// holding these items show the name.
		/// </summary>
		public class SearchModeItem
		{
			public string Name;

			public SearchMode Mode;

			public SearchModeItem(string name, SearchMode mode)
			{
				Name = name;
				Mode = mode;
			}

			public override string ToString()
			{
			    return Name;
			}
		}

		private static class ConnectionLineCreator
		{
			/// <summary>
			/// Handles hover only when there is a current element, emulation is off and no button
			/// is held, and returns true in that case. The cursor and position come from
			/// CurrentElement.GetCursorAt; a Cross cursor means a connector is under the mouse, so
			/// a simple rubber-band line is queued for drawing.
			/// </summary>
			internal static bool NotifyLogicSchemeMouseMove(LogicSchemeEditor elementEditor, int mouseX, int mouseY, ref Cursor cursor)
			{
				if (elementEditor.CurrentElement != null && !elementEditor.InEmulationMode && !elementEditor._mouseDowned)
				{
					MousePos pos = MousePos.None;
					cursor = elementEditor.CurrentElement.GetCursorAt(mouseX, mouseY, ref pos);
					elementEditor._mousePosCursor = pos;
					elementEditor._primitiveToDraw = ((cursor == Cursors.Cross) ? PrimitiveType.SimpleLine : PrimitiveType.None);
					return true;
				}
				return false;
			}

			/// <summary>
			/// Returns false when the cursor is not Cross, on a signal-type mismatch, or on an
			/// exception. Every other path returns true, including rejected drops where no line is
			/// created.
			/// </summary>
			internal static bool NotifyLogicSchemeMouseUp(LogicSchemeEditor elementEditor, int mouseX, int mouseY)
			{
				if (elementEditor.Cursor != Cursors.Cross)
				{
					return false;
				}
				List<LogicalElement> list = elementEditor.LogicScheme.GetElementsAt(mouseX, mouseY).OfType<LogicalElement>().ToList();
				// Takes the first logical element under the point whose active primitive is a
				// connector showing the Cross cursor.
				LogicalElement logicalElement = list.FirstOrDefault((LogicalElement x) => x.GetCursorAt(mouseX, mouseY) == Cursors.Cross && x.ActivePrimitive is PrimConnector);
				if (logicalElement != null && logicalElement != elementEditor.CurrentElement && logicalElement.GetCursorAt(mouseX, mouseY) == Cursors.Cross)
				{
					PrimConnector primConnector = logicalElement.ActivePrimitive as PrimConnector;
					// The target must be an enabled input connector that is not already connected.
					if (primConnector != null && primConnector.ConnectorType == ConnectorType.In && !primConnector.ConnectionDisabled && !primConnector.Connected)
					{
						// A flex element and a non-flex element cannot be linked; the drop is
						// ignored without an error message.
						if (elementEditor.CurrentElement.IsFlex != logicalElement.IsFlex)
						{
							return true;
						}
						PrimConnector primConnector2 = null;
						Point point = Point.Empty;
						Point connectionPoint = primConnector.GetConnectionPoint();
						LineDirectionType primaryDirection = LineDirectionType.Horizontal;
						LogicalElement logicalElement2 = elementEditor.CurrentElement as LogicalElement;
						try
						{
							if (logicalElement2 != null)
							{
								primConnector2 = (logicalElement2.ActivePrimitive as PrimConnector);
								// The source must be an enabled output. An output that is already
								// connected is refused only when the target connector has a
								// non-empty label.
								if (primConnector2 == null || primConnector2.ConnectorType != ConnectorType.Out || primConnector2.ConnectionDisabled || (primConnector2.ConnectorType == ConnectorType.Out && primConnector2.Connected && !string.IsNullOrEmpty(primConnector.Label)))
								{
									return true;
								}
								if (primConnector2.SignalType != primConnector.SignalType)
								{
									Common.ShowError(Resources.ConnectionLineCreator_IncompatableSignalTypes);
									return false;
								}
								point = primConnector2.GetConnectionPoint();
							}
							else
							{
								// Starting from an existing line branches off it: primConnector2
								// stays null, and the start point is the mouse-down point passed
								// by ref to GetLineSectionIndexAt. The new line's primary
								// direction is taken from that line section.
								ComplexLine complexLine = elementEditor.CurrentElement as ComplexLine;
								if (complexLine != null)
								{
									PrimConnector linkedOutputConnector = complexLine.LinkedOutputConnector;
									if (linkedOutputConnector != null && linkedOutputConnector.SignalType != primConnector.SignalType)
									{
										Common.ShowError(Resources.ConnectionLineCreator_IncompatableSignalTypes);
										return false;
									}
									point = new Point(elementEditor._mouseDownX, elementEditor._mouseDownY);
									int lineSectionIndexAt = complexLine.GetLineSectionIndexAt(ref point);
									primaryDirection = complexLine.GetLineSectionDirection(lineSectionIndexAt);
								}
							}
						}
						catch (Exception ex)
						{
							elementEditor.Log.Error(ex.Message);
							return false;
						}
						// primConnector2 is null when the line starts from a ComplexLine rather
						// than an output connector.
						elementEditor.CreateConnectionLineCommand_Execute(primConnector2, logicalElement, primConnector, point, connectionPoint, primaryDirection);
						return true;
					}
				}
				return true;
			}
		}

		private static partial class LogicElementsMover
		{
			public static bool NotifyLogicSchemeMouseMove(LogicSchemeEditor elementEditor, int dx, int dy)
			{
				// Runs once per drag, on the first move with the SizeAll cursor and a non-empty
				// selection. The selection is widened with each scheme element that fits inside a
				// selected ProtectLogicBlock with a 1-pixel margin, skipping hidden lines, and
				// with the block's own Elements.
				if (!elementEditor._elementsMoving && elementEditor.Cursor == Cursors.SizeAll && elementEditor._selectedElements.Count > 0)
				{
					elementEditor._elementsMoving = true;
					List<LogicSchemeElement> list = elementEditor._selectedElements.Cast<LogicSchemeElement>().Union(
						from protectLogicBlock in elementEditor._selectedElements.OfType<ProtectLogicBlock>()
						from element in elementEditor.LogicScheme.Elements
						where protectLogicBlock.Bounds.Contains(Rectangle.Inflate(element.Bounds, 1, 1))
						where !(element is ComplexLine) || ((ComplexLine)element).Visible
						select element).Union(
						from protectLogicBlock in elementEditor._selectedElements.OfType<ProtectLogicBlock>()
						from element in protectLogicBlock.Elements
						select element).Distinct()
						.ToList();
					// Dragging a flex container also drags every visible flex logic element. The
					// selection before this expansion is kept in SelectedElementsOld and restored
					// on mouse up.
					if (elementEditor._selectedElements.Any((LogicSchemeObject x) => x is FlexLogicContainer))
					{
						elementEditor.SelectedElementsOld = list.ToList();
						list = list.Union(from x in elementEditor.GetFlexLogicElements()
							where !(x is ComplexLine) || ((ComplexLine)x).Visible
							select x).Distinct().ToList();
					}
					elementEditor.SelectElementRange(list, true);
					elementEditor._selectedElements.AppendLines();
				}
				if (elementEditor._elementsMoving)
				{
					// A group, or any current element that is not a line, moves the whole
					// selection; a lone line moves by itself.
					if (elementEditor.GroupSelected || !(elementEditor.CurrentElement is ComplexLine))
					{
						foreach (LogicSchemeObject item in elementEditor._selectedElements)
						{
							// Each outline is XOR-drawn once before and once after the translate,
							// so the old outline is erased and the new one shown. Items whose
							// EmulationLocation equals Location are skipped.
							if (item.EmulationLocation != item.Location)
							{
								item.DrawXorShape(elementEditor.SchemeScaleFactor);
							}
						}
						elementEditor._selectedElements.Translate(dx, dy);
						foreach (LogicSchemeObject item2 in elementEditor._selectedElements)
						{
							if (item2.EmulationLocation != item2.Location)
							{
								item2.DrawXorShape(elementEditor.SchemeScaleFactor);
							}
						}
					}
					else
					{
						elementEditor.CurrentElement.DrawXorShape(elementEditor.SchemeScaleFactor);
						elementEditor.CurrentElement.Translate(dx, dy);
						elementEditor.CurrentElement.DrawXorShape(elementEditor.SchemeScaleFactor);
					}
					return true;
				}
				return false;
			}

			public static bool NotifyLogicSchemeMouseUp(LogicSchemeEditor elementEditor)
			{
				// Returns false when no drag is in progress, so other mouse-up handlers can run.
				if (elementEditor == null || !elementEditor._elementsMoving || elementEditor._selectedElements == null)
				{
					return false;
				}
				LogicSchemeElement currentElement = elementEditor.CurrentElement;
				if (currentElement == null)
				{
					return false;
				}
				bool flag = elementEditor.GroupSelected || !(currentElement is ComplexLine);
				if (flag)
				{
					foreach (LogicSchemeObject item in elementEditor._selectedElements)
					{
						if (item.EmulationLocation != item.Location)
						{
							item.DrawXorShape(elementEditor.SchemeScaleFactor);
						}
					}
				}
				else
				{
					elementEditor.CurrentElement.DrawXorShape(elementEditor.SchemeScaleFactor);
				}
				try
				{
					bool moveSelected;
					if (flag)
					{
						// With a flex container present, the move is checked when flex content is
						// involved or the container overlaps non-flex elements. It is accepted
						// only if the dragged element is not the container, every selected element
						// is flex, and every non-line selected element lies fully inside
						// ContainerBounds.
						if (elementEditor.FlexContainer != null && (currentElement.IsFlex || !elementEditor._selectedElements.All((LogicSchemeObject el) => el is ComplexLine || !elementEditor.FlexContainer.ContainerBounds.IntersectsWith(el.BoundsEmulation))) && (currentElement != elementEditor.FlexContainer || !elementEditor.Elements.Where((LogicSchemeElement x) => !(x is ComplexLine) && !x.IsFlex).All((LogicSchemeElement el) => !el.Bounds.IntersectsWith(elementEditor.FlexContainer.BoundsEmulation))))
						{
							moveSelected = currentElement != elementEditor.FlexContainer && elementEditor._selectedElements.All((LogicSchemeObject selElem) => selElem.IsFlex) && elementEditor._selectedElements.Where((LogicSchemeObject selElement) => !(selElement is ComplexLine)).All((LogicSchemeObject selElem) => elementEditor.FlexContainer.ContainerBounds.Contains(selElem.BoundsEmulation));
						}
						else
						{
							moveSelected = true;
						}
					}
					else
					{
						moveSelected = false;
					}
					if (moveSelected)
					{
						// The drag offset is EmulationLocation minus Location; for example,
						// Location (100,50) and EmulationLocation (130,40) give (30,-10). The
						// selection is shifted back by (-30,10), then the command applies
						// (30,-10).
						Point point2 = Point.Subtract(currentElement.EmulationLocation, new Size(currentElement.Location));
						int x2 = point2.X;
						int y = point2.Y;
						if (x2 != 0 || y != 0)
						{
							elementEditor._selectedElements.Translate(-x2, -y);
							elementEditor.MoveSelectedElementsCommand_Execute(x2, y);
						}
					}
					else
					{
						// Rolls back a refused move. Lines attached to a connector whose parent is
						// not selected are rerouted through those connectors; other lines are
						// shifted back by the offset, and non-line elements snap EmulationLocation
						// back to Location.
						if (currentElement.IsFlex || (elementEditor.FlexContainer != null && elementEditor.FlexContainer.ContainerBounds.IntersectsWith(currentElement.BoundsEmulation)))
						{
							Point point = Point.Subtract(currentElement.EmulationLocation, new Size(currentElement.Location));
							foreach (LogicSchemeObject item2 in elementEditor._selectedElements)
							{
								ComplexLine complexLine = item2 as ComplexLine;
								if (complexLine != null && complexLine.ImmediatelyLinkedConnectors != null)
								{
									if (elementEditor.FlexContainer == null || !elementEditor.FlexContainer.ContainerBounds.Contains(complexLine.Bounds) || elementEditor._selectedElements.Any((LogicSchemeObject e) => !(e is ComplexLine)))
									{
										if (complexLine.ImmediatelyLinkedConnectors.Any((PrimConnector conn) => conn != null && !elementEditor._selectedElements.Contains(conn.Parent)))
										{
											complexLine.ImmediatelyLinkedConnectors.ForEach(delegate(PrimConnector conn)
											{
												conn.RelocateConnectedLine();
											});
										}
										else
										{
											complexLine.MoveInternal(-point.X, -point.Y);
										}
										// A single selected line in a top-level scheme also gets
										// its earlier points back.
										if (elementEditor._selectedElements.Count == 1 && elementEditor.SchemeParentElement == null)
										{
											complexLine.RestoreOldPoints();
										}
									}
								}
								else
								{
									item2.EmulationLocation = item2.Location;
								}
							}
						}
						elementEditor.CurrentElement.EndTranslate();
					}
					// Puts back the selection saved on the first move when a flex container was
					// dragged.
					if (elementEditor._selectedElements.Any((LogicSchemeObject x) => x is FlexLogicContainer))
					{
						elementEditor.SelectElementRange(elementEditor.SelectedElementsOld, true);
					}
				}
				catch (Exception ex)
				{
					elementEditor.Log.Error(ex.Message);
				}
				elementEditor._elementsMoving = false;
				return true;
			}
		}

		/// <summary>
		/// Static, so one clipboard instance is shared by every editor in the process.
		/// </summary>
		private static readonly LogicSchemeClipboard logicSchemeClipboard = new LogicSchemeClipboard();

		private static readonly Random Rnd = new Random();

		void ILogicSchemeEditor.Close()
		{
			Close();
		}

		private bool ConnectorLabelExistsInScheme(BlockConnector conn)
		{
			// An empty or null label never counts as a clash.
			if (!string.IsNullOrEmpty(conn.Label))
			{
				return LabelAlreadyExistInScheme(conn.Label, conn.Parent);
			}
			return false;
		}

		private bool IsAllowedInParentScheme(LogicSchemeElement elem)
		{
			// A flex element is allowed only when the parent scheme element is not flex;
			// SchemeParentElement must be non-null for flex elements.
			if (elem.IsFlex)
			{
				return !SchemeParentElement.IsFlex;
			}
			return true;
		}

		private void CheckUserLogicalElementProtects(UserLogicalElement elem)
		{
			CheckProtectsUserLogicalElement(elem);
		}

		private bool ConnectorContainsPrevMousePoint(PrimConnector item)
		{
			return item.ContainsPoint(_prevMouseX, _prevMouseY);
		}

		private bool IsSelectableElement(LogicSchemeElement element)
		{
			return !element.IsAnyOfType(_notSelectingElements);
		}

		private bool IsElementReadOnly(LogicSchemeElement item)
		{
			// Non-flex elements are read-only under the Free or UserLogicalElement licenses, or in
			// the Editor host when the project forbids editing hard logic. Flex elements are never
			// read-only here.
			return (new CzgGeneratorLicense[2] { CzgGeneratorLicense.Free, CzgGeneratorLicense.UserLogicalElement }.Contains(License) || (HostApplicationType == HostApplicationType.Editor && !CZGConfig.Project.EditHardLogic)) && !item.IsFlex;
		}

		private bool IsContainerInSelectionArea(LogicSchemeElement item)
		{
			if (item is ProtectLogicBlock || item is Frame || item is FlexLogicContainer)
			{
				// Only ProtectLogicBlock, Frame and FlexLogicContainer qualify, and only when the
				// mouse-down point is not in the header and the item is not already selected. When
				// both selection corners are (0,0), a plain click at the mouse-down point is
				// tested instead of a rectangle.
				return !((RealLogicSchemeElement)item).PointInHeader(_mouseDownX, _mouseDownY) && !ElementSelected(item) && (((RealLogicSchemeElement)item).SelectionInElement(_pointPrint1.X, _pointPrint1.Y, _pointPrint2.X, _pointPrint2.Y) || (_pointPrint1.X == 0 && _pointPrint1.Y == 0 && _pointPrint2.X == 0 && _pointPrint2.Y == 0 && ((RealLogicSchemeElement)item).SelectionInElement(_mouseDownX, _mouseDownY, _mouseDownX, _mouseDownY)));
			}
			return false;
		}

		private bool ConnectorUnderPrevMousePoint(PrimConnector item)
		{
			return item.ContainsPoint(_prevMouseX, _prevMouseY);
		}

		private bool NotifyElementsMoverMouseUp()
		{
			return LogicElementsMover.NotifyLogicSchemeMouseUp(this);
		}

		private bool NotifyConnectionPointMoverMouseUp()
		{
			return ConnectionPointMover.NotifyLogicSchemeMouseUp(this);
		}

		private bool NotifyElementsResizerMouseUp()
		{
			return LogicElementsResizer.NotifyLogicSchemeMouseUp(this);
		}

		private bool ConnectorLabelDuplicated(BlockConnector conn)
		{
			// An empty or null label is never reported as duplicated.
			if (!string.IsNullOrEmpty(conn.Label))
			{
				return LabelAlreadyExistInScheme(conn.Label, conn.Parent);
			}
			return false;
		}

		private void LinkConnectorByLabel(PrimConnector x)
		{
			LogicScheme.LinkElementConnectorByLabel(x as BlockConnector, null);
		}

		private bool IsFlexContainer(LogicSchemeObject el)
		{
			return el == FlexContainer;
		}

		private bool DoesNotIntersectFlexContainer(LogicSchemeElement x)
		{
			// FlexContainer must be non-null here, or this throws.
			return !x.Bounds.IntersectsWith(FlexContainer.BoundsEmulation);
		}

		private void AddToSelection(LogicSchemeElement el)
		{
			_selectedElements.Add(el);
		}

		private bool IsPlacedValidlyInFlexContainer(LogicSchemeObject x)
		{
			// Lines always pass. A non-line element that is flex or overlaps the container's inner
			// bounds passes only if it is flex and lies fully inside them.
			if (!(x is ComplexLine) && (x.IsFlex || FlexContainer.ContainerBounds.IntersectsWith(x.BoundsEmulation)))
			{
				return x.IsFlex && FlexContainer.ContainerBounds.Contains(x.BoundsEmulation);
			}
			return true;
		}

		private bool CannotBeAddedIntoUserElementSubscheme(LogicSchemeElement x)
		{
			// The CreateUserLogicalElement license is passed on as the flag that widens what the
			// subscheme may accept.
			return !ElementCanBeAddedIntoUserElementSubscheme(x, License == CzgGeneratorLicense.CreateUserLogicalElement);
		}
	}
}
