/*
 * Searches the scheme by element name, connector label or unconnected input and highlights the
 * first hit, rewires lines around a user element built from copied scheme elements, and manages
 * the editor toolbar. The search box calls findElements on Enter. That method clears the previous
 * highlight, fills _foundElements or _foundConnectors, selects and scrolls to the first match,
 * then redraws. LinkInputsOutputsOfUserElement takes a map from each original element or line to
 * its copy and moves lines that cross the boundary of the copied set onto twin connectors of the
 * user element. Permission handling shows or hides the editing, emulation and compile buttons
 * together, and the context-menu handlers add or remove inputs on the current element.
 */
#region

#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.Common;
using LogicEditor.Graph.LogicElements;
using LogicEditor;
using LogicEditor.Graph;
using NLog;

#endregion
#endregion

namespace LogicEditor
{
	public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
	{
		private void findElements(string logicElementName = "")
		{
			SearchMode mode = ((SearchModeItem) tSCboxSearchBy.ComboBox.SelectedItem).Mode;
			// The name is trimmed and upper-cased before it is stored and searched, so " and2 " is
			// looked up and reported as "AND2"; the full-parity button state is stored alongside
			// it.
			logicElementName = logicElementName.Trim().ToUpper();
			oldFindElementName = logicElementName;
			oldFullParity = tsbFullParity.Checked;
			//// Функция устанавливает отсутствие выделения у текущих элементов и пробегает по схеме, находя и 
			//// запоминая ВСЕ элементы с именами, с вхождением в имя, содержащегося в переменной logicElementName.
			//// Соответствующим элементам присваивается значение "выделен". 
			if (string.IsNullOrEmpty(logicElementName) && mode != SearchMode.SearchByNotConnectedInputs)
			{
				// An empty name ends a name or label search here, leaving the previous highlight
				// in place; only the unconnected-inputs mode runs without text. oldFindElementName
				// has already been overwritten at this point.
				return;
			}
			// Old results are cleared before the lists are replaced, so colours and label marks
			// from the previous search do not stay on screen.
			UnselectFoundElements();
			UnselectFoundConnectors();
			switch (mode)
			{
				case SearchMode.SearchByElement:
					// Every match is coloured blue, but only the first LogicSchemeElement becomes
					// the selection and is scrolled into view; three matches give three blue
					// elements with the first one selected.
					_foundElements = GetListLogicElementsByName(logicElementName, tsbFullParity.Checked);
					_foundElements.ForEach(el => el.Color = Color.Blue);
					if (_foundElements.Any())
					{
						searchSelected = _foundElements.OfType<LogicSchemeElement>().FirstOrDefault();
						SelectElement(searchSelected, false, true);
						if (searchSelected != null)
							ScrollToElement(searchSelected);
					}
					else
					{
						MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Properties.Resources.ElementNotFoundInScheme, logicElementName),
										Properties.Resources.LogicEditorFindElementInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					break;
				case SearchMode.SearchByLabel:
					// In label mode the connector's parent element is selected and drawn black,
					// while the scroll targets the connector itself.
					_foundConnectors = GetBlockConnectorsByLabelMask(logicElementName, tsbFullParity.Checked);
					if (_foundConnectors.Any())
					{
						searchCurrentConnector = _foundConnectors.FirstOrDefault();
						// This early return, like the one in the unconnected-inputs branch, also
						// skips UpdateSchemeView.
						if (searchCurrentConnector == null)
							return;
						searchSelected = searchCurrentConnector.Parent;
						if (searchSelected != null)
						{
							SelectElement(searchSelected, false, true);
							searchSelected.Color = Color.Black;
							// Only one connector carries the SelectByLabel mark at a time: the
							// connector remembered from the previous search is unmarked before the
							// new one is marked and remembered.
							if (_prevSearchCurrentConnector != null)
								_prevSearchCurrentConnector.SelectByLabel = false;
							_prevSearchCurrentConnector = searchCurrentConnector;
							searchCurrentConnector.SelectByLabel = true;
						}
						ScrollToElement(searchCurrentConnector);
					}
					else
					{
						MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Properties.Resources.ElementNotFoundInScheme, logicElementName),
										Properties.Resources.LogicEditorFindElementInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					break;
				// Highlighting works as in label mode, but an empty result shows no message box.
				case SearchMode.SearchByNotConnectedInputs:
					_foundConnectors = GetNotConnectedInputs();
					if (_foundConnectors.Any())
					{
						searchCurrentConnector = _foundConnectors.FirstOrDefault();
						if (searchCurrentConnector == null)
							return;
						searchSelected = searchCurrentConnector.Parent;
						if (searchSelected != null)
						{
							SelectElement(searchSelected, false, true);
							searchSelected.Color = Color.Black;
							if (_prevSearchCurrentConnector != null)
								_prevSearchCurrentConnector.SelectByLabel = false;
							_prevSearchCurrentConnector = searchCurrentConnector;
							searchCurrentConnector.SelectByLabel = true;
						}
						ScrollToElement(searchCurrentConnector);
					}
					break;
				// Unknown modes return without redrawing.
				default:
					return;
			}
			// One redraw after the switch makes all colour and selection changes visible.
			UpdateSchemeView();
		}

		/// <summary>
		/// Keys of elementsAndCopies are the originals and values are their copies. For each
		/// original, a line joining it to something outside the map is detached and re-attached to
		/// the user element connector that twins the matching copy connector, so the outside scheme
		/// then runs through userElement. The originals themselves are not removed here.
		/// </summary>
		private void LinkInputsOutputsOfUserElement(Dictionary<LogicSchemeElement, LogicSchemeElement> elementsAndCopies,
													UserLogicalElement userElement)
		{
			foreach (var element in elementsAndCopies.Keys)
			{
				LogicalElement el = element as LogicalElement;
				if (el != null)
				{
					// соединяем входы
					for (int i = 0; i < el.Inputs.Count; i++)
					{
						ComplexLine line = el.Inputs[i].ConnectedLine;
						if (line != null)
						{
							// This branch handles an input fed by a line that was not copied, or
							// is hidden, and so comes from outside the set.
							if (!elementsAndCopies.ContainsKey(line) || !line.Visible)
							{
								// если родительский элемент входа линии неменяющийся
								if (!elementsAndCopies.ContainsKey(line.LinkedOutputConnector.Parent))
								{
									// The copy's input i leads, through the output connector wired
									// to it inside the copy, to a twin on the user element. The
									// external line is retargeted there only if that twin is still
									// free.
									var varOutputConnector = (elementsAndCopies[element] as LogicalElement).Inputs[i].ConnectedOutputConnector().ParentTwinConnector;
									if (!varOutputConnector.Connected)
									{
										el.Inputs[i].DetachLine(line);
										line.LinkToConnector(varOutputConnector);
										// The line keeps its start point and only its end moves
										// onto the twin, so it still leaves the same external
										// source.
										line.Relocate(line.FirstPoint, varOutputConnector.GetConnectionPoint());
									}
								}
							}
							else // если линия входа в мапе
							{
								// если не копи, то нам нечего корректировать
								if ((elementsAndCopies[line] as ComplexLine).LinkedOutputConnector != null)
								{
									// For a copied line: if the copy is fed by a connector whose
									// parent is not a copy, the original external source conn1
									// gets a fresh line to that connector's twin on the user
									// element.
									if (!elementsAndCopies.ContainsValue((elementsAndCopies[line] as ComplexLine).LinkedOutputConnector.Parent))
									{
										BlockConnector conn = (elementsAndCopies[line] as ComplexLine).LinkedOutputConnector.ParentTwinConnector;
										PrimConnector conn1 = line.LinkedOutputConnector;
										if (conn1 != null)
										{
											// The whole root line is detached from the source
											// before the replacement is drawn. The user element is
											// selected before every CreateConnectionLine call in
											// this method.
											conn1.DetachLine(line.RootLine);
											SelectElement(userElement);
											CreateConnectionLine(conn1, userElement, conn, conn1.GetConnectionPoint(), conn.GetConnectionPoint());
										}
									}
								}
								// входы которые не копируются, а теперь будут.
								var enumerable =
										line.RootLine.LinkedInputConnectors.Where(
																				  connetor =>
																				  !elementsAndCopies.ContainsKey(connetor.Parent));
								// Inputs on the same root line whose elements were not copied
								// would lose their feed. Each of them gets a new line from the
								// user element twin of the copied line's InConnector.
								foreach (var connectBroken in enumerable)
								{
									BlockConnector conn =
											(elementsAndCopies[connectBroken.ConnectedLine] as ComplexLine).InConnector.ParentTwinConnector;
									connectBroken.DetachLine(connectBroken.ConnectedLine);
									SelectElement(userElement);
									CreateConnectionLine(conn, userElement, connectBroken, conn.GetConnectionPoint(),
														 connectBroken.GetConnectionPoint());
								}
							}
						}
					}
					// соединяем выходы
					for (int el_i = 0; el_i < el.Outputs.Count; el_i++)
					{
						// An output line that was not copied is moved so that it starts at the
						// user element twin of the copy's matching output, reached through that
						// output's first child connector.
						if (el.Outputs[el_i].Connected)
						{
							ComplexLine line = el.Outputs[el_i].ConnectedLine;
							if (line != null)
							{
								if (!elementsAndCopies.Keys.Contains(line))
								{
									var copyElement = elementsAndCopies[element] as LogicalElement;
									var varInputConnector = copyElement == null
																? null
																: (copyElement.Outputs[el_i] as BlockConnector).GetChildConnectors().
																		FirstOrDefault()?.ParentTwinConnector;
									el.Outputs[el_i].DetachLine(line);
									if (varInputConnector != null)
									{
										line.LinkToConnector(varInputConnector);
										line.Relocate(varInputConnector.GetConnectionPoint(), line.LastPoint);
									}
								}
								else
								{
									// входы линии
									foreach (PrimConnector primConnector in line.LinkedInputConnectors)
									{
										// For a copied output line, each of its inputs that sits
										// on an element outside the set is rewired to start from
										// the user element twin of the copied line's InConnector.
										if (!elementsAndCopies.ContainsKey(primConnector.Parent))
										{
											BlockConnector conn =
													(elementsAndCopies[primConnector.ConnectedLine] as ComplexLine).InConnector.ParentTwinConnector;
											primConnector.DetachLine(primConnector.ConnectedLine);
											SelectElement(userElement);
											CreateConnectionLine(conn, userElement, primConnector, conn.GetConnectionPoint(),
																 primConnector.GetConnectionPoint());
										}
									}
								}
							}

							// This runs once per connected output. For every output of el already
							// linked to the user element through a child connector, the user
							// element input with the same label (ordinal, case-sensitive
							// comparison) is removed. The subscheme then links el's connectors to
							// its own by label.
							IEnumerable<BlockConnector> connectorsToLink =
									el.Outputs.Where(
													 conn =>
													 ((BlockConnector) conn).GetChildConnectors().Select(c => c.Parent).Contains(userElement));
							connectorsToLink.Each(conn =>
													  {
														  var possibleSameConnector = userElement.Inputs.FirstOrDefault(c => String.CompareOrdinal(c.Label, conn.Label) == 0);
														  userElement.RemoveConnectorAndItsInOutElement(possibleSameConnector);
													  });
							userElement.Subscheme.LinkConnectorsOfElementByLabels(el);

							// ToArray takes a snapshot, so detaching lines inside the loop does
							// not change the sequence being enumerated.
							foreach (
								var connectorLine in el.Outputs[el_i].InvisibleLines.ToArray())
							{
								// Invisible lines are handled through the copy's output at the
								// same index. If that output has an invisible line, the twin of
								// its InConnector becomes the new source of each invisible line
								// whose InConnector's parent was not copied.
								var copyOfElement = elementsAndCopies[element] as LogicalElement;
								// кейс 1: выход линии - портал от элемента
								BlockConnector parentPortalConnectorOutput = copyOfElement == null
																				 ? null
																				 : (copyOfElement.Outputs[el_i] as BlockConnector).InvisibleLines.
																						   FirstOrDefault()?.InConnector?.ParentTwinConnector;

								PrimConnector parentCopyeOutputConnector = connectorLine?.InConnector;

								if (parentPortalConnectorOutput != null && parentCopyeOutputConnector != null &&
									!elementsAndCopies.ContainsKey(parentCopyeOutputConnector.Parent))
								{
									el.Outputs[el_i].DetachLine(connectorLine);
									connectorLine.LinkToConnector(parentPortalConnectorOutput);
									connectorLine.Relocate(parentPortalConnectorOutput.GetConnectionPoint(), connectorLine.LastPoint);
								}
							}
						}
					}
				}
				else
				{
					// This branch handles a copied line with no parent line that is visible, whose
					// OutConnector is absent or uncopied, and whose input connectors all lie
					// outside the set. Both of its ends are reconnected through the user element.
					var line = element as ComplexLine;
					if (line != null)
					{
						// если родительской линии нету, не копируемая линия, но подключена к копии линии
						if (line.ParentLine == null && line.Visible &&
							(line.OutConnector == null || !elementsAndCopies.ContainsKey(line.OutConnector.Parent)) &&
							line.LinkedInputConnectors.All(connector => !elementsAndCopies.ContainsKey(connector.Parent)))
						{
							// выход главной линии
							if ((elementsAndCopies[line] as ComplexLine)?.LinkedOutputConnector != null &&
								line.LinkedOutputConnector != null)
							{
								BlockConnector conn = (elementsAndCopies[line] as ComplexLine).LinkedOutputConnector.ParentTwinConnector;
								PrimConnector conn1 = line.LinkedOutputConnector;
								conn1.DetachLine(line.RootLine);
								SelectElement(userElement);
								CreateConnectionLine(conn1, userElement, conn, conn1.GetConnectionPoint(), conn.GetConnectionPoint());
							}
							foreach (PrimConnector connetor in line.LinkedInputConnectors)
							{
								if (!elementsAndCopies.ContainsKey(connetor.Parent))
								{
									// Inputs whose copied line has no InConnector are left as they
									// are.
									if ((elementsAndCopies[connetor.ConnectedLine] as ComplexLine).InConnector != null)
									{
										BlockConnector conn =
												(elementsAndCopies[connetor.ConnectedLine] as ComplexLine).InConnector.ParentTwinConnector;
										connetor.DetachLine(connetor.ConnectedLine);
										SelectElement(userElement);
										CreateConnectionLine(conn, userElement, connetor, conn.GetConnectionPoint(), connetor.GetConnectionPoint());
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Enter starts a search unless the box still shows the placeholder text from
		/// Properties.Resources.Search.
		/// </summary>
		private void toolStripTextBox1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && ((ToolStripTextBox) sender).Text != Properties.Resources.Search)
			{
				findElements((sender as ToolStripTextBox).Text);
			}
		}


		/// <summary>
		/// Применяет необходимые ограничения прав пользователя
		/// </summary>
		/// <param name="extendedMode">Пользователь имеет право на расширенный функционал</param>
		protected virtual void ApplyPermissions(bool extendedMode)
		{
			// The chained assignment gives all nine toolbar items the same Enabled and Visible
			// value, so in limited mode these items are hidden rather than just greyed out.
			toolStripButtonCopyElement.Enabled =
			toolStripButtonCutElement.Enabled =
			toolStripButtonPasteElement.Enabled =
			toolStripButtonDeleteElement.Enabled =
			toolStripSeparator5.Enabled =
			toolStripButtonEmulateScheme.Enabled =
			toolStripButtonCompileScheme.Enabled =
			toolStripButtonRefreshScheme.Enabled =
			toolStripSeparator8.Enabled =
			extendedMode;

			toolStripButtonCopyElement.Visible =
			toolStripButtonCutElement.Visible =
			toolStripButtonPasteElement.Visible =
			toolStripButtonDeleteElement.Visible =
			toolStripSeparator5.Visible =
			toolStripButtonEmulateScheme.Visible =
			toolStripButtonCompileScheme.Visible =
			toolStripButtonRefreshScheme.Visible =
			toolStripSeparator8.Visible =
			extendedMode;
		}

		public void DisplayLimitedToolStripElementEditor()
		{
			// The offset is added to the canvas's current position, so each call moves the canvas
			// down by another toolbar height.
			panelCanvas.Location = new Point(panelCanvas.Location.X, panelCanvas.Location.Y + toolStripElementEditor.Height);
			ApplyPermissions(false);
			toolStripElementEditor.Visible = true;
		}

		/// <summary>
		/// The cast requires CurrentElement to be a LogicalFunction; the new input gets an empty
		/// label and the Direct connection mode.
		/// </summary>
		private void toolStripMenuAddLogicElementInput_Click(object sender, EventArgs e)
		{
			((LogicalFunction) CurrentElement).AddInput("", ConnectLineMode.Direct);
			UpdateSchemeView();
		}

		private void toolStripMenuDeleteLogicElementInput_Click(object sender, EventArgs e)
		{
			if (CurrentElement == null)
				return;
			// The menu item's Tag holds the index of the input to delete in the element's Inputs
			// list.
			var inputNumber = (int) ((ToolStripItem) sender).Tag;
			((LogicalFunction) CurrentElement).RemoveConnector(((LogicalElement) CurrentElement).Inputs[inputNumber]);
			UpdateSchemeView();
		}

		private void toolStripTextBox1_Enter(object sender, EventArgs e)
		{
			// Focusing the box clears the placeholder so typed text does not mix with it; KeyDown
			// makes the same placeholder check before searching.
			if (((ToolStripTextBox) sender).Text.Equals(Properties.Resources.Search))
				((ToolStripTextBox) sender).Text = "";
		}
	}
}
