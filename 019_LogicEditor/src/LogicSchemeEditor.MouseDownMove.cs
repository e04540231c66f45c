/*
 * Turns mouse presses and moves on the scheme canvas into editing actions: linking connectors,
 * drawing primitives, selecting, dragging and resizing elements. Both handlers first divide the
 * event position by SchemeScaleFactor to get scheme coordinates. MouseDown records the press point
 * in _mouseDownX/_mouseDownY and _prevMouseX/_prevMouseY and sets _mouseDowned or
 * _elementsSelecting. MouseMove reads these to draw XOR previews from the press point, or to pass
 * grid-snapped deltas to the mover and resizer helpers. MouseMove also computes
 * _isCtrlShiftPressed, which MouseDown reads, so connector-linking mode depends on a move made
 * while both keys are held.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Xml.Linq;
using System.Xml.Serialization;
using Crad.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.Common;
using Melrevio.UUtils;
using Melrevio.Licensing;
using NLog;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Classes;
using LogicEditor.Properties;

namespace LogicEditor
{
	public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
	{
		/// <summary>
		/// Picks the element under the press and acts on it by mode: two-click connector linking
		/// when Ctrl+Shift is active, otherwise primitive drawing, selection changes, or starting a
		/// rubber-band selection.
		/// </summary>
		private void panelCanvas_MouseDown(object sender, MouseEventArgs e)
		{
			// Gives the panel focus so that keyboard input goes to it after a click on the canvas.
			if (!pnScheme.Focused)
				pnScheme.Focus();
			// Truncating division into scheme space; with a scale of 2, e.X = 301 gives coordX =
			// 150.
			int coordX = (int)(e.X / SchemeScaleFactor);
			int coordY = (int)(e.Y / SchemeScaleFactor);
			// Evaluates to false when there is no FlexContainer.
			bool elementIsInFlexContainer = FlexContainer?.ContainerBounds.Contains(coordX, coordY) ?? false;
			// True when flex logic is enabled and the point is inside the flex container, or hard
			// logic is enabled and the point is outside it.
			bool emulationMode = (EnabledFlexLogic && elementIsInFlexContainer) || (EnabledHardLogic && !elementIsInFlexContainer);
			bool notInEditOrElementIsNotOnFlexContainer = (SchemeEditorState == LogicSchemeEditorState.ReadOnly && !elementIsInFlexContainer) || !emulationMode;
		    var elementsAtMousePosition = this.LogicScheme.GetElementsAt(coordX, coordY).ToList();
            // Protect blocks, frames and flex containers count as hit only on their header or when
            // already selected, so a click in their body reaches the elements inside them.
            elementsAtMousePosition.RemoveAll(item => (item is ProtectLogicBlock || item is Frame || item is FlexLogicContainer) && !((RealLogicSchemeElement) item).PointInHeader(coordX, coordY) && !this.ElementSelected(item));
			if (FlexContainer != null && elementsAtMousePosition.Contains(FlexContainer))
			{
				int correctionCoefficient = 5;
				// Keeps the container only inside its bounds shifted 5 up-left and grown by the
				// margin; with X = 100, Width = 200 and a margin of 10, x must satisfy 95 <= x <
				// 305.
				if (new Rectangle(FlexContainer.Bounds.X - correctionCoefficient, FlexContainer.Bounds.Y - correctionCoefficient, FlexContainer.Bounds.Width + BoundsUsedByLogicSchemeElementsMargin, FlexContainer.Bounds.Height + BoundsUsedByLogicSchemeElementsMargin).Contains(coordX, coordY) == false)
					elementsAtMousePosition.Remove(FlexContainer);
			}
			// Already selected elements under the cursor come first, smallest Square first, then
			// the rest by Square; Union drops duplicates, and the result is null when nothing is
			// hit.
			var element = this._selectedElements.Cast<LogicSchemeElement>().Intersect(elementsAtMousePosition).OrderBy(item => item.Square).
                Union(elementsAtMousePosition.OrderBy(item => item.Square)).FirstOrDefault();
			bool elementHasSubscheme = (element as LogicalElement)?.Subscheme != null;

			// Where editing is not allowed, a plain click only clears the selection, unless it is
			// a Ctrl+Shift link or the element has a subscheme.
			if (notInEditOrElementIsNotOnFlexContainer && !_isCtrlShiftPressed && !elementHasSubscheme)
			{
				ClearElementsSelection(false);
				UpdateStyles();
				return;
			}

			// Only left and right presses update the press point; other buttons keep the previous
			// values.
			if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
			{
				_mouseDownX = coordX;
				_mouseDownY = coordY;
				_prevMouseX = _mouseDownX;
				_prevMouseY = _mouseDownY;
			}

			if (_isCtrlShiftPressed)
			{
				MousePos cursorPos = MousePos.None;
				// Linking starts only when the press lands on a connector hot spot, which the
				// element reports with a Cross cursor and by making the connector its active
				// primitive.
				if (LogicScheme.GetElementAt(_mouseDownX, _mouseDownY) is LogicalElement logicalElement && logicalElement.GetCursorAt(_mouseDownX, _mouseDownY, ref cursorPos) == Cursors.Cross && logicalElement.ActivePrimitive is PrimConnector connector)
				{
					if (_selectedSourceConnector is null)
					{
						_selectedSourceConnector = connector;

						// Disabled connectors, inputs that are already connected, and clicks where
						// editing is not allowed cannot start a link.
						if ((_selectedSourceConnector.ConnectionDisabled)
							|| (_selectedSourceConnector.ConnectorType == ConnectorType.In && _selectedSourceConnector.Connected)
							|| notInEditOrElementIsNotOnFlexContainer)
						{
							_selectedSourceConnector = null;
							return;
						}

						_selectedSourceConnector.IsSelectToConnect = true;
						UpdateSchemeView();
					}
					else
					{
						_selectedDestConnector = connector;

						// A second click on the same connector cancels the pending link.
						if (ReferenceEquals(_selectedDestConnector, _selectedSourceConnector))
						{
							_selectedSourceConnector.IsSelectToConnect = false;
							_selectedSourceConnector = null;
							UpdateSchemeView();
							return;
						}

						// Two inputs, two outputs, or a disabled destination reject only the
						// destination, so the source stays armed for another click.
						if (_selectedDestConnector.ConnectorType == _selectedSourceConnector.ConnectorType
							|| _selectedDestConnector.ConnectionDisabled)
						{
							_selectedDestConnector = null;
							return;
						}

						// Sorts the two ends into input and output whatever order they were
						// clicked in.
						var inputConnector = _selectedSourceConnector.ConnectorType == ConnectorType.In
												? _selectedSourceConnector
												: _selectedDestConnector;
						var outputConnector = _selectedSourceConnector.ConnectorType == ConnectorType.Out
												? _selectedSourceConnector
												: _selectedDestConnector;

						if (string.IsNullOrEmpty(inputConnector.Label) && string.IsNullOrEmpty(outputConnector.Label))
						{
							Common.ShowError(Resources.ErrorMessageLinkConnectors_EmptyLabelInOutConnector);
							return;
						}

						// The remaining checks return quietly and leave the source armed.
						if (outputConnector.SignalType != inputConnector.SignalType)
							return;

						// An output on the flex side cannot feed a non-flex input.
						if (outputConnector.Parent.IsFlex != inputConnector.Parent.IsFlex && outputConnector.Parent.IsFlex)
							return;
						
						// A non-flex output may not feed a flex input that is NotUsedInCompile
						// while hard logic is disabled.
						if (outputConnector.Parent.IsFlex != inputConnector.Parent.IsFlex && !outputConnector.Parent.IsFlex && inputConnector.NotUsedInCompile && !this.EnabledHardLogic) 
							return;

						// Rejects a link from an output that is already connected and whose
						// non-empty label equals the input's label.
						if (outputConnector.ConnectorType == ConnectorType.Out 
							&& outputConnector.Connected 
							&& (String.IsNullOrEmpty(outputConnector.Label) ? false : outputConnector.Label == inputConnector.Label)) 
							return;
						if (notInEditOrElementIsNotOnFlexContainer && (!inputConnector.Parent.IsFlex))
							return;

						// Finds again the connector under the last recorded point by testing each
						// PrimConnector of the element there with ContainsPoint.
						var prevMousePosElement = LogicScheme.GetElementAt(_prevMouseX, _prevMouseY) as LogicalElement;
						var connectorAtCursor = prevMousePosElement?.Primitives.OfType<PrimConnector>()
																						  .FirstOrDefault(item => item.ContainsPoint(_prevMouseX, _prevMouseY));
						// Takes the end opposite the connector under the cursor; if that connector
						// is an input, the output end is used.
						var initialСonnector = ConnectorType.In.Equals(connectorAtCursor.ConnectorType)
													? outputConnector
													: inputConnector;
						// The slow-logic outputs element may sit at either end of the link.
						var slOutputElement = initialСonnector.Parent as SlowLogicOutputsElement ?? connectorAtCursor.Parent as SlowLogicOutputsElement;

						// Refuses a link when helpers report an existing connection at the same
						// address with another type, or a slow-logic output already bound to that
						// address.
						if (HasConnectedWithSameAdressAndOtherType(connectorAtCursor, initialСonnector.Label) ||
							slOutputElement != null && HasSlOutputsConnectedWithSameAdress(slOutputElement, initialСonnector.Label))
							return;

						// Refuses a link when a matrix at either end holds an imos, not carrying a
						// slow-logic output signal, whose FSAddress equals the other end's
						// non-empty label.
						var sourceMatrixInputs = prevMousePosElement as MatrixInputs;
						if (sourceMatrixInputs?.CzgMatrix != null 
							&& sourceMatrixInputs.CzgMatrix.Imoses.OfType<CzgImos2>().Any(imos => initialСonnector.Label.IsNotEmpty() && !(imos.DiscreteSignal is CzgSlowLogicOutputSignal) && imos.FSAddress == initialСonnector.Label) 
							|| (initialСonnector.Parent as MatrixInputs) is MatrixInputs targetMatrixInputs && targetMatrixInputs?.CzgMatrix != null && targetMatrixInputs.CzgMatrix.Imoses.OfType<CzgImos2>().Any(imos => connectorAtCursor.Label.IsNotEmpty() && !(imos.DiscreteSignal is CzgSlowLogicOutputSignal) && imos.FSAddress == connectorAtCursor.Label))
							return;

						_selectedSourceConnector.IsSelectToConnect = false;

						string label = outputConnector.Label;
						// Cleans up the input before the output is linked to it; the new invisible
						// connection gets a fresh complex line ID and is added to Elements.
						inputConnector.Cleanup();
						Elements.Add(outputConnector.LinkToInputByInvisibleConnection(inputConnector, this.LogicScheme.GenerateComplexLineID()));
						// If linking changed the output's label, the scheme links connectors again
						// by that label.
						if (label != outputConnector.Label)
						{
							LogicScheme.LinkElementConnectorByLabel((BlockConnector)outputConnector, null);
						}
						
						_selectedSourceConnector = null;
						_selectedDestConnector = null;
						UpdateSchemeView();
						// Matrix inputs get an extra property-change notification once they gain a
						// link.
						if (inputConnector.Parent is MatrixInputs)
						{
							OnMatrixInputsPropertiesChanged();
						}
					}

					SetGuiEnableds();
				
				}
			}
			else // (_isCtrlShiftPressed)
			{
				if (e.Button == MouseButtons.Left)
				{
                    // With a primitive tool active, the press only arms _mouseDowned; MouseMove
                    // then draws the preview from the press point.
                    if (_primitiveToDraw != PrimitiveType.None)
                    {
                        if (!notInEditOrElementIsNotOnFlexContainer)
                            _mouseDowned = true;
                    }
					else if (this.InEmulationMode)
					{
						// In this branch a hit selects one element and takes the cursor from its
						// hit zone; a miss starts a rubber-band selection.
						if (element != null)
						{
							if (SchemeEditorState != LogicSchemeEditorState.ReadOnly)
							{
								SelectElement(element, true, false);
								var cursorPos = MousePos.None;
								Cursor = CurrentElement.GetCursorAt(_mouseDownX, _mouseDownY, ref cursorPos);
							}
						}
						else
						{
							_elementsSelecting = true;
						}
					}
					else
					{
						// Ctrl+click toggles the element in or out of the selection.
						if ((ModifierKeys & Keys.Control) == Keys.Control)
						{
							if (element != null && SchemeEditorState != LogicSchemeEditorState.ReadOnly && emulationMode)
							{
								if (ElementSelected(element))
									DeselectElement(element);
								else
									SelectElement(element, false, false);
							}
						}
						else
						{
							if (element != null)
							{
								// Read-only mode still allows selecting elements that have a
								// subscheme or lie in the flex container; an already selected
								// element is passed false and an unselected one true.
								if (SchemeEditorState != LogicSchemeEditorState.ReadOnly || elementHasSubscheme || elementIsInFlexContainer)
								{
									if (ElementSelected(element))
										SelectElement(element, false, false);
									else
										SelectElement(element, true, false);
								}
							}
							else
							{
								ClearElementsSelection(false);
							}
						}

						// A current element arms dragging only where editing is allowed, and sets
						// the cursor that MouseMove later checks to choose between moving and
						// resizing.
						if (CurrentElement != null)
						{
							if (!notInEditOrElementIsNotOnFlexContainer)
								_mouseDowned = true;
							var cursorPos = MousePos.None;
							Cursor = CurrentElement.GetCursorAt(_mouseDownX, _mouseDownY, ref cursorPos);
						}
						else
						{
                            // A press on a non-flex element in read-only mode does not start a
                            // rubber band.
                            if ((element != null && SchemeEditorState == LogicSchemeEditorState.ReadOnly) && !((LogicSchemeObject)element).IsFlex)
                            {
                                return;
                            }
                            _elementsSelecting = true;
						}
						SetGuiEnableds();
					}
				}
			}
		}

		/// <summary>
		/// Updates the previous-position fields, then draws rubber-band or primitive previews,
		/// drags or resizes grid-snapped, or chooses the hover cursor.
		/// </summary>
		private void panelCanvas_MouseMove(object sender, MouseEventArgs e)
		{
			int curX = 0, curY = 0;
			// A scale of 1 skips the division, giving the same values.
			if (SchemeScaleFactor == 1)
			{
				curX = e.X;
				curY = e.Y;
			}
			else
			{
				curX = (int)(e.X / SchemeScaleFactor);
				curY = (int)(e.Y / SchemeScaleFactor);
			}
			// Keeps the old position so its XOR shape can be drawn again and erased.
			int prevX = _prevMouseX;
			int prevY = _prevMouseY;
			_prevMouseX = curX;
			_prevMouseY = curY;

			// Computed again on every move; in emulation mode it is always false.
			_isCtrlShiftPressed = !this.InEmulationMode && (ModifierKeys & Keys.Control) == Keys.Control && (ModifierKeys & Keys.Shift) == Keys.Shift;
			if (_isCtrlShiftPressed)
			{
				Cursor = Cursors.Hand;
				return;
			}

			if (_elementsSelecting)
			{
				// Drawing the previous rectangle again with XOR erases it, and then the current
				// one is drawn.
				var prevRect = GetRectangleOnTwoPoints(_mouseDownX, _mouseDownY, prevX, prevY);
				GDIMethods.DrawXORRectangle(_canvas, 1, _selectRegionColor, prevRect, PenStyles.PS_DASH, SchemeScaleFactor);

				var currRect = GetRectangleOnTwoPoints(_mouseDownX, _mouseDownY, curX, curY);
				GDIMethods.DrawXORRectangle(_canvas, 1, _selectRegionColor, currRect, PenStyles.PS_DASH, SchemeScaleFactor);
			}
			else
			{
				if (_primitiveToDraw != PrimitiveType.None && _mouseDowned)
				{
					var prevRect = GetRectangleOnTwoPoints(_mouseDownX, _mouseDownY, prevX, prevY);
					if (_primitiveToDraw != PrimitiveType.SimpleLine)
					{
						// Snaps to the grid with Math.Round, where exact halves go to the even
						// value; grid 10 and Left 37 gives 40, Width 23 gives 20.
						prevRect.X = (int)(Math.Round((double)prevRect.Left / GridSizeHoriz) * GridSizeHoriz);
						prevRect.Y = (int)(Math.Round((double)prevRect.Top / GridSizeVert) * GridSizeVert);
						prevRect.Width = (int)(Math.Round((double)prevRect.Width / GridSizeHoriz) * GridSizeHoriz);
						prevRect.Height = (int)(Math.Round((double)prevRect.Height / GridSizeVert) * GridSizeVert);
					}

					// Erases the previous preview by repeating the same XOR shape.
					switch (_primitiveToDraw)
					{
						case PrimitiveType.Text:
							GDIMethods.DrawXORRectangle(_canvas, 1, Color.Black, prevRect, PenStyles.PS_SOLID, SchemeScaleFactor);
							break;
						case PrimitiveType.Circle:
							GDIMethods.DrawXOREllipse(_canvas, 1, Color.Black, prevRect, PenStyles.PS_SOLID, SchemeScaleFactor);
							break;
						case PrimitiveType.Connector:
							GDIMethods.DrawXORConnector(_canvas, 1, Color.Black, prevRect, PenStyles.PS_SOLID, false, ConnectorType.In, ConnectLineMode.Direct, SchemeScaleFactor);
							break;
						case PrimitiveType.SimpleLine:
							GDIMethods.DrawXORLine(_canvas, 1, Color.Black, prevRect.Left, prevRect.Top, prevRect.Right, prevRect.Bottom, PenStyles.PS_SOLID, SchemeScaleFactor);
							break;
						case PrimitiveType.ComplexLine:
							// Complex lines use the raw press and mouse points, not the snapped
							// rectangle.
							ComplexLine.DrawXorComplexLine(_canvas, new Point(_mouseDownX, _mouseDownY), new Point(prevX, prevY), LineDirectionType.Vertical, SchemeScaleFactor);
							break;
						default:
							break;
					}

					var currRect = GetRectangleOnTwoPoints(_mouseDownX, _mouseDownY, curX, curY);
					if (_primitiveToDraw != PrimitiveType.SimpleLine)
					{
						currRect.X = (int)(Math.Round((double)currRect.Left / GridSizeHoriz) * GridSizeHoriz);
						currRect.Y = (int)(Math.Round((double)currRect.Top / GridSizeVert) * GridSizeVert);
						currRect.Width = (int)(Math.Round((double)currRect.Width / GridSizeHoriz) * GridSizeHoriz);
						currRect.Height = (int)(Math.Round((double)currRect.Height / GridSizeVert) * GridSizeVert);
					}

					switch (_primitiveToDraw)
					{
						case PrimitiveType.Text:
							GDIMethods.DrawXORRectangle(_canvas, 1, Color.Black, currRect, PenStyles.PS_SOLID, SchemeScaleFactor);
							break;
						case PrimitiveType.Circle:
							GDIMethods.DrawXOREllipse(_canvas, 1, Color.Black, currRect, PenStyles.PS_SOLID, SchemeScaleFactor);
							break;
						case PrimitiveType.Connector:
							GDIMethods.DrawXORConnector(_canvas, 1, Color.Black, currRect, PenStyles.PS_SOLID, false, ConnectorType.In, ConnectLineMode.Direct, SchemeScaleFactor);
							break;
						case PrimitiveType.SimpleLine:
							GDIMethods.DrawXORLine(_canvas, 1, Color.Black, currRect.Left, currRect.Top, currRect.Right, currRect.Bottom, PenStyles.PS_SOLID, SchemeScaleFactor);
							break;
						case PrimitiveType.ComplexLine:
							ComplexLine.DrawXorComplexLine(_canvas, new Point(_mouseDownX, _mouseDownY), new Point(curX, curY), LineDirectionType.Vertical, SchemeScaleFactor);
							break;
						default:
							break;
					}
				}
				else
				{
					// Dragging is handled only when the cursor is neither Default nor Cross.
					if (_mouseDowned)
					{

						if (Cursor != Cursors.Default && Cursor != Cursors.Cross)
						{
							// Integer division snaps down; with grid 10, moving from 19 to 21
							// gives 10 and 20, so dx = 10, while 21 to 28 gives dx = 0.
							int gridX = curX / GridSizeHoriz * GridSizeHoriz;
							int gridY = curY / GridSizeVert * GridSizeVert;
							int prevGridX = prevX / GridSizeHoriz * GridSizeHoriz;
							int prevGridY = prevY / GridSizeVert * GridSizeVert;
							int dx = gridX - prevGridX;
							int dy = gridY - prevGridY;
							// A zero delta still passes when the cursor marks a logic block
							// resize.
							if (dx != 0 || dy != 0 || _mousePosCursor == MousePos.RESIZE_LOGIC_BLOCK)
							{
								// The element mover, connection point mover and resizer are
								// offered the delta in this order through EachUntil.
								new Func<bool>[]
								{
									() => LogicElementsMover.NotifyLogicSchemeMouseMove(this, dx, dy),
									() => ConnectionPointMover.NotifyLogicSchemeMouseMove(this, dx, dy),
									() => LogicElementsResizer.NotifyLogicSchemeMouseMove(this, dx, dy),
								}.EachUntil(item => item());
							}
						}
					}
					else
					{
						var cursor = Cursors.Default;

                        // With a group selected, the selection set chooses the cursor and stores
                        // the hit zone in _mousePosCursor.
                        if (GroupSelected)
                        {
                            cursor = this._selectedElements.GetCursorAt(curX, curY, ref _mousePosCursor);
                        }
						else if (!ConnectionLineCreator.NotifyLogicSchemeMouseMove(this, curX, curY, ref cursor))
                        {
                            if (this.InEmulationMode)
                            {
                                CurrentElement = LogicScheme.GetElementAt(curX, curY);
                                if (CurrentElement != null)
                                {
                                    cursor = CurrentElement.GetCursorAt(curX, curY, ref _mousePosCursor);
                                    // A Cross cursor in emulation mode switches the tool to
                                    // ComplexLine, so the next press draws a connection line.
                                    _primitiveToDraw = cursor == Cursors.Cross ? PrimitiveType.ComplexLine : PrimitiveType.None;
                                }
                                // Any cursor other than Default or Hand, including Cross, is shown
                                // as Default in this mode.
                                if (cursor != Cursors.Default && cursor != Cursors.Hand)
                                    cursor = Cursors.Default;
                            }
                        }
						Cursor = cursor;
					}
				}
				
				// Each move outside Ctrl+Shift mode clears the label highlight on the last
				// searched connector.
				if (_prevSearchCurrentConnector != null)
					_prevSearchCurrentConnector.SelectByLabel = false;
			}
		}
	}
}
