/*
 * Adds, removes, repositions and queries elements on the logic scheme shown by this editor form.
 * AddElementsRange is the path every add takes: it styles each element, attaches it to the canvas
 * and context menu, sets its flex flag, relinks logical elements by label, renumbers new in/out
 * connectors, marks the scheme changed and only then raises the element-added notifications.
 * AddElement and InsertElement are wrappers over it. DeleteElementsRange follows the same order
 * for removal and ends with the element-removed notifications. OverflowFlexLogicElements checks a
 * paste against per-type limits from the CZG2 configuration, and the getters at the end collect
 * elements by type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG2;
using Melrevio.Common;
using Melrevio.Licensing;
using LogicEditor.Classes;
using LogicEditor.Graph.LogicElements;
using Logger = NLog.Logger;


namespace LogicEditor
{
    using Melrevio.UUtils;
    using LogicEditor.Properties;
    using Graph;
    using Graph.LogicElements;
    using Melrevio.UUtils;
    using Syrotec.AltFXtension;
    using NLog;

	public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
	{
		/// <summary>
		/// Returns true when pasting pasteElems would push any counted element type past its limit
		/// in the CZG2 configuration. For each type, the pasted elements of that type are added to
		/// the existing LogicElements entries of the matching library type that have
		/// IsUseInFlexLogic set. The test is strict: with a DT limit of 4, 3 flex delays in use and
		/// 2 DT elements pasted, 5 &gt; 4 gives true, while pasting 1 gives 4 and passes. Types are
		/// checked in a fixed order and the first one over its limit decides the result.
		/// </summary>
		private bool OverflowFlexLogicElements(List<LogicSchemeElement> pasteElems)
		{
			bool result;
			// A separate list lets subscheme contents be appended without changing the caller's
			// pasteElems.
			var allPastedElements = new List<LogicSchemeElement>();
			allPastedElements.AddRange(pasteElems);
			// Only the direct children of a pasted logical element's subscheme are added here, not
			// elements in subschemes nested below them.
			foreach (LogicSchemeElement element in pasteElems)
			{
				var logicalElement = element as LogicalElement;
				if (logicalElement != null && logicalElement.Subscheme != null)
				{
					allPastedElements.AddRange(((LogicScheme)logicalElement.Subscheme).Elements);
				}
			}
			// Any configuration that is not a CzgConfig2 has no limits here, so the paste never
			// counts as overflowing.
			var configCzg2 = CZGConfig as CzgConfig2;
			if (configCzg2 == null)
			{
				result = false;
			}
			else
			{
				// These are lazy queries, so each Count() below enumerates allPastedElements
				// again.
				var dtElements = allPastedElements.Where(elem => elem is DTElement);
				var chroms = allPastedElements.Where(elem => elem is ChRom);
				var pulseGenerators = allPastedElements.Where(elem => elem is PulseGenerator);
				var counters = allPastedElements.Where(elem => elem is CounterElement);
				var programLinings = allPastedElements.Where(elem => elem is ProgramLining);
				// This matches every MonostableConstantBase subtype, but the existing elements are
				// counted only as the library MonostableConstant type.
				var monostableConstants = allPastedElements.Where(elem => elem is MonostableConstantBase);
				var rTriggers = allPastedElements.Where(elem => elem is RTrigger);
				var fTriggers = allPastedElements.Where(elem => elem is FTrigger);

				// Each limit is read from DescriptionUstLE, using the logic element type as the
				// key.
				int maxDelayes = configCzg2.LZGConfig.DescriptionUstLE[LogicElementTypes.DT];
				if (dtElements.Count() + LogicElements.Count(le => le is Delay && le.IsUseInFlexLogic) > maxDelayes)
					result = true;
				else
				{
					int maxCounters = configCzg2.LZGConfig.DescriptionUstLE[LogicElementTypes.CH];
					if (counters.Count() + LogicElements.Count(le => le is Counter && le.IsUseInFlexLogic) > maxCounters)
						result = true;
					else
					{
						int maxPulseGenerators = configCzg2.LZGConfig.DescriptionUstLE[LogicElementTypes.GEN];
						if (pulseGenerators.Count() + LogicElements.Count(le => le is Melrevio.CZGLib.CZG2.Logic.PulseGenerator && le.IsUseInFlexLogic) > maxPulseGenerators)
							result = true;
						else
						{
							int maxMonostableConstans = configCzg2.LZGConfig.DescriptionUstLE[LogicElementTypes.TMO];
							if (monostableConstants.Count() + LogicElements.Count(le => le is Melrevio.CZGLib.CZG2.Logic.MonostableConstant && le.IsUseInFlexLogic) > maxMonostableConstans)
								result = true;
							else
							{
								int maxProgramLininigs = configCzg2.LZGConfig.DescriptionUstLE[LogicElementTypes.VXN];
								if (programLinings.Count() + LogicElements.Count(le => le is Melrevio.CZGLib.CZG2.Logic.ProgramLining && le.IsUseInFlexLogic) > maxProgramLininigs)
									result = true;
								else
								{
									int maxChroms = configCzg2.LZGConfig.DescriptionUstLE[LogicElementTypes.CHRom];
									if (chroms.Count() + LogicElements.Count(le => le is Melrevio.CZGLib.CZG2.Logic.ChRom && le.IsUseInFlexLogic) > maxChroms)
										result = true;
									else
									{
										int maxTriggers = configCzg2.LZGConfig.DescriptionUstLE[LogicElementTypes.F_Trig];
										// Unlike the other types, existing flex triggers come from
										// GetFlexFTriggersCount and GetFlexRTriggersCount rather
										// than from a query over LogicElements.
										if (fTriggers.Count() + GetFlexFTriggersCount() > maxTriggers)
											result = true;
										else
										{
											int maxTriggersR = configCzg2.LZGConfig.DescriptionUstLE[LogicElementTypes.R_Trig];
											if (rTriggers.Count() + this.GetFlexRTriggersCount() > maxTriggersR)
												result = true;
											else
												result = false;
										}
									}
								}
							}
						}
					}
				}
			}
			return result;
		}

        /// <summary>
        /// Добавляет элементы в ЛС по указанной позиции
        /// </summary>
        /// <param name="elements">Добавляемые элементы</param>
        /// <param name="insertIndex">Индекс элемента слева от которого вставлять новый. Если -1, то вставка осуществляется в конец</param>
        /// <param name="updateBounds"></param>
        public void AddElementsRange(IEnumerable<LogicSchemeElement> elements, int insertIndex = -1, bool updateBounds = true)
        {
            // A null sequence or a missing element list is ignored silently, while AddElement and
            // InsertElement throw on a null element.
            if (elements == null || Elements == null)
                return;

            // Materialised once, so the loops below and the in/out counts all see the same
            // elements.
            var elementsArray = elements.ToArray();

            foreach (var item in elementsArray)
            {
                // The emulation position starts at the element's current position.
                item.EmulationLocation = item.Location;

                // The scheme-wide colours and fonts replace whatever styling the element came
                // with, for example from a paste.
                item.BackColor = _schemeBackColor;
                item.Color = _schemeElementColor;
                item.SetFont(_schemeCaptionFont, FontTarget.Caption);
                item.SetFont(_schemeConnectorFont, FontTarget.Connector);
                item.SetFont(_schemeBlockFont, FontTarget.Element);

                item.SetCanvas(_canvas);
                item.ContextMenu = contextMenuStripBasePrimitive;
                // -1 appends each item; any other value passes the same insertIndex for every item
                // in the range.
                if (insertIndex == -1)
                    Elements.Add(item);
                else
                    Elements.Insert(item, insertIndex);
                item.SettingVisible = true;

                // Runs after the item joins Elements and uses its current Location against the
                // flex container bounds.
                SetFlexFlagIfPossible(item);

                var logicalElement = item as LogicalElement;
                if (logicalElement != null)
                {
                    //подтягиваем связанные элементы логики и все связи по меткам
                    //Если не сделать так, то подтягивание разрывов будет неправильным.
                    //После этого нужно восстановить связи
                    logicalElement.CzgLogicalElement = null;
                    LogicScheme.LinkConnectorsOfElementByLabels(logicalElement);
                }
            }

            // New in/out elements are renumbered so they take the last numbers. With InCount 5 and
            // two new inputs, they get 5 - 2 + 0 = 3 and 5 - 2 + 1 = 4.
            if (elementsArray.OfType<InOutElement>().Any())
            {
                int count = 0;
                foreach (var elementInput in elementsArray.OfType<InOutElement>().Where(x => x.CommonElementType == CommonElementType.InConn))
                {
                    elementInput.Connector.InOutNumber = InCount - elementsArray.OfType<InOutElement>().Where(x => x.CommonElementType == CommonElementType.InConn).ToList().Count + count;
                    count++;
                }
                count = 0;
                foreach (var elementInput in elementsArray.OfType<InOutElement>().Where(x => x.CommonElementType == CommonElementType.OutConn))
                {
                    elementInput.Connector.InOutNumber = OutCount - elementsArray.OfType<InOutElement>().Where(x => x.CommonElementType == CommonElementType.OutConn).ToList().Count + count;
                    count++;
                }
                // Called only when in/out elements changed, in the same way as in
                // DeleteElementsRange.
                UpdateSubschemeParentElement();
            }

            SchemeChanged = true;
            if (updateBounds)
                RecomputeBoundsUsedByLogicSchemeElements();

            // Notifications are raised after all elements are added and the bounds are recomputed,
            // so handlers see the final scheme.
            foreach (var item in elementsArray)
            {
                OnElementAdded(item);
            }
        }

        /// <summary>
        /// An element is flex when it lies inside the flex container bounds, where a ComplexLine
        /// also counts if its FirstPoint is inside. It is also flex in a subsystem editor whose
        /// parent element is flex. &amp;&amp; binds tighter than ||, so the two groups are
        /// alternatives. A user logical element passes its flag on to the direct elements of its
        /// subscheme.
        /// </summary>
        private void SetFlexFlagIfPossible(LogicSchemeElement element)
        {
            element.IsFlex = FlexContainer != null 
                                && (FlexContainer.ContainerBounds.Contains(element.Location)
                                            || (element is ComplexLine && FlexContainer.ContainerBounds.Contains(((ComplexLine)element).FirstPoint)))
                             || Mode == SchemeMode.SubSystem
                                && SchemeParentElement != null
                                && SchemeParentElement.IsFlex;

            var logicalElement = element as UserLogicalElement;
            if (logicalElement != null)
            {
                ((LogicScheme)logicalElement.Subscheme).Elements.Each(elem => elem.IsFlex = element.IsFlex);
            }
        }

        /// <summary>
        /// Добавяет элемент в ЛС
        /// </summary>
        /// <param name="element">Добавляемый элемент</param>
        /// <param name="updateBounds"></param>
        public void AddElement(LogicSchemeElement element, bool updateBounds = true)
        {
            // Throws on null, while AddElementsRange ignores a null sequence.
            if (element == null)
                throw new ArgumentNullException("element");

            AddElementsRange(new[] { element }, updateBounds: updateBounds);
        }

		/// <summary>
		/// Добавляет элемент на указанную позицию
		/// </summary>
		/// <param name="element">Добавляемый элемент</param>
		/// <param name="position">Позиция куда будет вставлен элемент</param>
		public void InsertElement(LogicSchemeElement element, int position)
		{
			if (element == null)
				throw new ArgumentNullException("element");

		    // updateBounds is not passed, so bounds are always recomputed after an insert.
		    AddElementsRange(new [] { element }, position);
		}

        /// <summary>
        /// Удаляет элементы из ЛС
        /// </summary>
        /// <param name="elements">Элементы</param>
        /// <param name="updateBounds"></param>
        public void DeleteElementsRange(IEnumerable<LogicSchemeElement> elements, bool updateBounds = true)
        {
            // Null is ignored; an empty sequence runs through but leaves SchemeChanged untouched.
            if (elements == null)
                return;

            // A caller's list is reused as it is; any other sequence is enumerated once into a new
            // list.
            var seq = elements as IList<LogicSchemeElement> ?? elements.ToList();

            // These are all input and output connectors of the logical elements being deleted.
            List<BlockConnector> blockConnectors = seq
                .OfType<LogicalElement>()
                .SelectMany(x => x.Inputs.Union(x.Outputs))
                .ToList();

            // If the pending link starts at a connector being deleted, both ends of the selection
            // are cleared, so no half-made link refers to a removed element.
            if (_selectedSourceConnector.In(blockConnectors))
            {
                _selectedSourceConnector = _selectedDestConnector = null;
            }

            // The snapshot gives this loop and the later steps the same elements, even if seq is a
            // collection that LogicScheme.DeleteElement changes.
            var array = seq.ToArray();
            foreach (LogicSchemeElement item in array)
            {
                var complexLine = item as ComplexLine;
                List<BlockConnector> linkedInputs = null;
                if (complexLine != null)
                {
                    // The inputs a line feeds are captured before the line is deleted, so they can
                    // be relinked afterwards.
                    linkedInputs = complexLine.LinkedInputConnectors.OfType<BlockConnector>().ToList();
                }

                var userLogicalElement = item as UserLogicalElement;
                if (userLogicalElement != null)
                {
                    var subScheme = userLogicalElement.Subscheme;
                    if (subScheme != null)
                    {
                        // An open editor for the subscheme is closed and its reference is cleared
                        // before the element goes away.
                        var subEditor = subScheme.SchemeEditor;
                        if (subEditor != null)
                        {
                            subEditor.Close();
                            subScheme.SchemeEditor = null;
                        }
                    }
                }

                LogicScheme.DeleteElement(item);
                if (_selectedElements.Contains(item))
                    _selectedElements.Remove(item);

                // Each input that the deleted line fed gets an empty label, is relinked by label
                // and has its area redrawn.
                if (linkedInputs != null)
                {
                    linkedInputs.ForEach(
                        con =>
                            {
                                con.Label = string.Empty;
                                LogicScheme.LinkElementConnectorByLabel(con);
                            });
                    linkedInputs.Each(x => UpdateSchemeView(x.Bounds));
                }
            }
            // dl and config hold the same cast result.
            CzgConfig2 dl;
            var config = dl = CZGConfig as CzgConfig2;
            if (dl != null)
            {
                (from el in array.OfType<ProtectLogicBlock>() select el.LinkedProtectGroup).ToList().ForEach(el => config.ProtectGroupList.Remove(el));
            }
            if (array.OfType<InOutElement>().Any())
                UpdateSubschemeParentElement();

            // SchemeChanged is set only when at least one element was passed.
            if (array.Any())
                SchemeChanged = true;

            if (updateBounds)
                RecomputeBoundsUsedByLogicSchemeElements();

            // Removal notifications come last, after the scheme, the selection and the bounds are
            // updated.
            foreach (LogicSchemeElement item in array)
            {
                OnElementRemoved(item);
            }
        }

        /// <summary>
        /// Удаляет элемент из ЛС
        /// </summary>
        /// <param name="element">Элемент</param>
        public void DeleteElement(LogicSchemeElement element)
        {
            if (element == null)
                return;

            DeleteElementsRange(new[] { element });
        }

        /// <summary>
        ///     Перемещает элемент под пересекающиеся
        /// </summary>
        /// <param name="element"></param>
        /// <param name="elements"></param>
        /// <param name="updateBounds"></param>
        public void MoveElementDownToFreePosition(LogicSchemeElement element,
                                                  IEnumerable<LogicSchemeElement> elements,
                                                  bool updateBounds = true)
        {
            // Pushes element straight down until it clears the others in one pass. For example, an
            // element at Y=10 with height 20, horizontally overlapping another that spans Y 0–25,
            // is moved to Y=25.
            if (element == null)
                throw new ArgumentNullException(nameof(element));
            if (elements == null)
                throw new ArgumentNullException(nameof(elements));

            var elementBounds = LogicScheme.GetBounds(element);
            var proposedLocation = elementBounds.Location;

            // An element whose bounds start at (0,0) is left where it is.
            if (proposedLocation == default(Point))
                return;

            // The element itself and invisible lines are not treated as obstacles. The filtered
            // list is copied first, before any move.
            foreach (var e in elements.Where(
                    item =>
                    {
                        var line = item as ComplexLine;
                        return item != element && (line == null || line.Visible);
                    })
                .ToList())
            {
                var currentElementBounds = LogicScheme.GetBounds(e);
                // This is a single pass in enumeration order. Y is pushed below each element that
                // overlaps the proposed position horizontally and vertically, so an element
                // met earlier in the pass may still overlap after a later push. Touching edges
                // count as overlap.
                if (
                    proposedLocation.Y < currentElementBounds.Bottom &&
                    proposedLocation.Y + elementBounds.Height >= currentElementBounds.Top &&
                    elementBounds.Left <= currentElementBounds.Right &&
                    elementBounds.Right >= currentElementBounds.Left)
                        proposedLocation.Y = currentElementBounds.Bottom;
            }

            // The element is moved, and the bounds recomputed, only when its position actually
            // changed.
            if (elementBounds.Location != proposedLocation)
            {
                element.MoveTo(proposedLocation);
                if (updateBounds)
                    RecomputeBoundsUsedByLogicSchemeElements();
            }
        }

        #region [Работа с элементами на схеме]

        /// <summary>
        /// Список защит на схеме.
        /// </summary>
        /// <remarks>
        /// - Список зашит это Защиты с учетом подсхем.
        /// Вставляем все, что есть непосредственно в Scheme.
        /// </remarks>
        public IList<ProtectElement> GetProtects()
        {
            // Includes protects inside subschemes, through the recursive search of
            // GetAllElementsOfType.
            return GetAllElementsOfType<ProtectElement>();
        }

        /// <summary>
        /// Получить все элементы заданного типа со схемы
        /// </summary>
        /// <param name="elements">Элементы для поиска</param>
        public IList<T> GetAllElementsOfType<T>(LogicElementsList elements = null) where T : LogicSchemeElement
        {
            var result = new List<T>();
            // With no list given, the search starts from this editor's Elements.
            CollectElementsOfType(elements ?? Elements, result);
            return result;
        }

        /// <summary>
        /// An element that matches T is added and not searched further. A non-matching logical
        /// element with a subscheme is searched recursively, to any depth.
        /// </summary>
        private void CollectElementsOfType<T>(LogicElementsList elements, List<T> result) where T : LogicSchemeElement
        {
            foreach (LogicSchemeElement element in elements)
            {
                T t;
                if ((t = (element as T)) != null)
                    result.Add(t);
                else
                {
                    LogicalElement logicalElement;
                    if ((logicalElement = (element as LogicalElement)) != null && logicalElement.Subscheme != null)
                        CollectElementsOfType(((LogicScheme)logicalElement.Subscheme).Elements, result);
                }
            }
        }

        /// <summary>
        /// Возвращает список DT-элементов
        /// </summary>
        public IList<DTElement> GetSchemeDTElements()
        {
            // Only elements placed directly on this scheme are returned, not those in subschemes.
            // The result is an array, so adding to the returned IList throws.
            return Elements.OfType<DTElement>().ToArray();
        }

        /// <summary>
        /// Получить список элементов программируемая развязка
        /// </summary>
        public IList<ProgramLining> GetProgramLinings()
        {
            // Returns a new list of direct elements only; changing it does not change the scheme.
            return Elements.OfType<ProgramLining>().ToList();
        }

        /// <summary>
        /// Получить список элементов счетчик
        /// </summary>
        public IList<CounterElement> GetCounters()
        {
            return Elements.OfType<CounterElement>().ToList();
        }

        /// <summary>
        /// Получить список элементов моностабильная константа
        /// </summary>
        public IList<MonostableConstant> GetMonostableConstants()
        {
            return Elements.OfType<MonostableConstant>().ToList();
        }

        /// <summary>
        /// Получить список элементов моностабильная константа с переустановкой
        /// </summary>
        public IList<MonostableConstantInterrupted> GetMonostableConstantInterruptedList()
        {
            return Elements.OfType<MonostableConstantInterrupted>().ToList();
        }
        /// <summary>
        /// Получить список программирумых последовательностей
        /// </summary>
        public IList<PulseGenerator> GetPulseGenerators()
        {
            // Returned as an array, like GetSchemeDTElements and GetChroms, so it cannot grow.
            return Elements.OfType<PulseGenerator>().ToArray();
        }

        /// <summary>
        /// Получить список ПЗУ
        /// </summary>
        public IList<ChRom> GetChroms()
        {
            return Elements.OfType<ChRom>().ToArray();
        }

        /// <summary>
        /// Возвращает элемент 'Матрица входов'
        /// </summary>
        /// <returns></returns>
        public MatrixInputs GetMatrixInputs()
        {
            // Returns the first non-flex inputs matrix, or null when there is none or when
            // Elements is null.
            return Elements?.OfType<MatrixInputs>().FirstOrDefault(mi => !mi.IsFlex);
        }

        #endregion
    }
}
