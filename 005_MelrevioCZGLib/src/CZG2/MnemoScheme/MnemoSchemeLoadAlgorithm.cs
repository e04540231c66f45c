/*
 * Loads a mnemonic scheme from an ETAL section into a MnemoSchemeElementList in several passes. It
 * creates the pages and reads the numbered M entries depth-first, with LoadMnemoSchemeElement
 * recursing into group, dialog and dynamic elements and recording dialog indices in two
 * dictionaries. Once all elements exist, those indices are turned into object references and link
 * destination pages are checked against the page count. LoadTerminalMnemoSchemeElementImages then
 * walks the numbered E entries with a shared cursor to fill in image names. Image errors are
 * gathered in instance flags and copied to the component at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.MnemoScheme
{
	/// <summary>
	/// Component loader whose dictionaries and error flags live on the instance, so values recorded
	/// by LoadMnemoSchemeElement carry over into the later passes of LoadComponentData.
	/// </summary>
	class MnemoSchemeLoadAlgorithm : CzgComponentLoadAlgorithm2<MnemoSchemeElementList>
	{
		/// <summary>
		/// Maps each loaded dialog to the Index of its Next dialog as read from the file; the
		/// reference is resolved only after all elements are loaded, because the target may appear
		/// later. Dialogs with Next -1 are not added.
		/// </summary>
		private readonly Dictionary<DialogElement, int> dialogsToLoad = 
			new Dictionary<DialogElement, int>();
		/// <summary>
		/// For each dynamic element, the dialog Index read from the named parameters State0, State1
		/// and so on, in state order, -1 when absent; turned into UserDynamicElementState.Dialog
		/// once every dialog exists.
		/// </summary>
		private readonly Dictionary<UserDynamicElement, List<int>> dynamicElementsDialogs =
			new Dictionary<UserDynamicElement, List<int>>();

		/// <summary>
		/// Set when a dialog index in an E entry does not point at a type 8 entry; from then on
		/// every dialog lookup in this load goes straight to the index shifted by the grouped
		/// element count.
		/// </summary>
		private bool groupElementError;

		/// <summary>
		/// Reset before the image pass and copied to component.ImageError when it ends.
		/// </summary>
		private bool imageError; //если во время загрузки элементов мнемосхемы найдена ошибка (неверное имя картинки или ее отсутствие)

		protected override void LoadComponentData(IETALReader czgLoader, string componentName,
			MnemoSchemeElementList component)
		{			
			IETALSectionReader sectionReader = czgLoader.Section(componentName);
			// At least one page is always created: a missing or zero pageCount still yields one
			// page.
			var pageCount = Math.Max(sectionReader.Element("P").NamedParameter("pageCount").AsInt(0), 1);
			component.Pages.Clear();
			pageCount.Times(() => component.Pages.Add(new MnemoSchemePage()));
			int elementIndex = 0;
			// M entries are numbered from 1 and the loop ends at the first missing number.
			// LoadMnemoSchemeElement advances elementIndex itself, including past the children of
			// nested elements, so each pass here starts at the next top-level element.
			for (;
			     sectionReader.GetElementsCount("M" + (elementIndex + 1)) > 0;)
			{
				MnemoSchemeElement lastLoadedElement =
					LoadMnemoSchemeElement(sectionReader, component.Owner, ref elementIndex);
				// Null comes back when the registry does not know the element name; the entry is
				// skipped, but its M number was still consumed.
				if (lastLoadedElement != null)
					component.Add(lastLoadedElement);	
			}

			//связывание диалогов после загрузки всех элементов
			CzgConfig2 czgConfig = component.Owner;
			// Only dialogs directly in the owner's element list take part in the lookup; a Next or
			// state dialog index that matches no Index leaves the reference null through
			// FirstOrDefault.
			List<DialogElement> dialogs = czgConfig.MnemoSchemeElements.OfType<DialogElement>().ToList();
			foreach (DialogElement dialog in dialogs)
			{
				if (dialogsToLoad.ContainsKey(dialog))
				{
					int index = dialogsToLoad[dialog];
					dialog.Next = dialogs.FirstOrDefault(x => x.Index == index);
				}
			}
			List<UserDynamicElement> dynamicElements = GetUserDynamicElements(czgConfig.MnemoSchemeElements);
			foreach (UserDynamicElement dynamicElement in dynamicElements)
			{
				if (dynamicElementsDialogs.ContainsKey(dynamicElement))
				{
					// The State indices were recorded in the same order as States, so a running
					// counter pairs each state with its own entry.
					int stateIndex = 0;
					foreach (UserDynamicElementState state in dynamicElement.States)
					{
						int index = dynamicElementsDialogs[dynamicElement][stateIndex];
						state.Dialog = dialogs.FirstOrDefault(x => x.Index == index);
						stateIndex++;
					}
				}
			}

			//проверка страницы назначения у переходов
			elementIndex = 0;
			// E entries are scanned from E1 until the first missing number; entries of type 6
			// carry a destination page in parameter 6.
			while (true)
			{
				if(sectionReader.GetElementsCount("E" + (elementIndex + 1)) == 0)
					break;
				IETALElementReader elementReader = sectionReader.Element("E" + (elementIndex + 1));
				int elementType = elementReader.ParameterAsInt(0);
				if (elementType == 6)
				{
					int destinationPage = elementReader.ParameterAsInt(6, 0);
					// The raw value is zero-based here, while LinkElement.DestinationPage stores
					// it plus one. With pageCount 3, values 0 to 2 pass and 3 fails; one bad entry
					// marks every LinkElement in the component and stops the scan.
					if (destinationPage < 0 || destinationPage > pageCount-1)
					{
						component.Where(comp => comp is LinkElement).OfType<LinkElement>().ToList()
							.ForEach(comp => comp.DestinationPageErrorFlag = true);
						break;
					}
				}
				elementIndex++;
			}
	
			//Сохранение номера страницы последенего элемента
			elementIndex = 0;

			// The image pass starts its E cursor after max PageIndex + 1 entries: if the highest
			// page index is 2 the cursor is 3 and the first entry read is E4. With no elements it
			// starts at E1.
			if (component.Any())
				elementIndex = component.Max(x => x.PageIndex) + 1;

			// Both flags are instance fields, so they are cleared here rather than left over from
			// an earlier load.
			imageError = groupElementError = false;
			

			//Получаем количество элементов в наборе (вычисляется алгоритмом без учета диалогов - они выводятся отдельно).
			//Необходимо для определения индекса в mim-файле картинок диалогов входящих в группу
			int groupedElementsCount = component.OfType<UserElement>().Where(u => !(u is DialogElement)).
				SelectMany(x => x.Elements).Where(
					x =>
					x is SwitchElementBase || x is UserDynamicElement || x is MeasureElement ||
					x is LinkElement).Count();

			LoadTerminalMnemoSchemeElementImages(sectionReader, component, ref elementIndex, false, groupedElementsCount);

			//Если при загрузке документа была найдена ошибка, то поле ImageError установится в "true"
			component.ImageError = imageError;
		}
		/// <summary>
		/// Collects every UserDynamicElement at any depth: those in the given list, then,
		/// recursively, those inside each dynamic element's states and each UserElement's children.
		/// The input is materialised once so it is not enumerated twice.
		/// </summary>
		private List<UserDynamicElement> GetUserDynamicElements(IEnumerable<MnemoSchemeElement> component)
		{
			IList<MnemoSchemeElement> elems = (component as IList<MnemoSchemeElement>) ?? component.ToList();
			
			List<UserDynamicElement> result = elems.OfType<UserDynamicElement>().ToList();
			foreach (var elem in elems)
			{
				var dinElem = elem as UserDynamicElement;
				if (dinElem != null)
				{
					foreach (UserDynamicElementState state in dinElem.States)
						result.AddRange(GetUserDynamicElements(state.Elements));
				}
				var userElem = elem as UserElement;
				if (userElem != null)
					result.AddRange(GetUserDynamicElements(userElem.Elements));

			}

			return result;
		}

		/// <summary>
		/// Advances the shared E cursor in the order the entries are expected: children of
		/// non-dialog groups first, depth-first, then this level's switches, then dynamic elements,
		/// then one step per measure and per link, which carry no images here. Each switch and
		/// dynamic element uses one E entry whether or not its images are valid.
		/// </summary>
		protected void LoadTerminalMnemoSchemeElementImages(IETALSectionReader sectionReader, IEnumerable<MnemoSchemeElement> mnemoSchemeElements,
														 ref int elementIndex,
														 bool insideElements, int groupedElementsCount)
		{
			IList<MnemoSchemeElement> elems = (mnemoSchemeElements as IList<MnemoSchemeElement>) ?? mnemoSchemeElements.ToList();
			foreach (UserElement item in elems.OfType<UserElement>().Where(u => !(u is DialogElement) && u.Elements.Any()))
				LoadTerminalMnemoSchemeElementImages(sectionReader, item.Elements, ref elementIndex, true, groupedElementsCount);

			foreach (SwitchElementBase item in elems.OfType<SwitchElementBase>())
			{
				IETALElementReader reader = sectionReader.Element("E" + (elementIndex + 1));
				var image1 = reader.ParameterAsString(3, "");
				var image2 = reader.ParameterAsString(4, "");				
				// Both names must be non-empty and contain the BMP extension anywhere, ignoring
				// case; otherwise the element keeps its previous image names and only the error
				// flag is raised.
				if (
					string.IsNullOrEmpty(image1) || string.IsNullOrEmpty(image2) ||
					image1.IndexOf(Features.BmpFileExtension, StringComparison.CurrentCultureIgnoreCase) == -1 ||
					image2.IndexOf(Features.BmpFileExtension, StringComparison.CurrentCultureIgnoreCase) == -1
				)
				{
					imageError = true;
				}
				else
				{
					// The pair is stored swapped when SignalInfluence is not the enum's zero
					// value, so ImageNames[0] then holds the image from parameter 4.
					item.ImageNames[0] = ((int)item.SignalInfluence == 0) ? image1 : image2;
					item.ImageNames[1] = ((int)item.SignalInfluence == 0) ? image2 : image1;
				}
				elementIndex++;
			}

			//получаем имена картинок для динамических элементов
			foreach (UserDynamicElement dynamicElement in elems.OfType<UserDynamicElement>().ToList())
			{
				IETALElementReader reader = sectionReader.Element("E" + (elementIndex + 1));
				// A dynamic entry has state images from parameter 9, then a pair of dialog indices
				// per state starting at 10 + state count. With 2 states the images are parameters
				// 9 and 10, state 0 uses 12 and 13, and state 1 uses 14 and 15.
				int parameterIndex = 10 + dynamicElement.States.Count;
				for (var i = 0; i < dynamicElement.States.Count; i++)
				{
					//получаем имя картинки для каждого состояния
					var stateImageName = reader.ParameterAsString(9 + i, "");
					if (string.IsNullOrEmpty(stateImageName) || stateImageName.IndexOf(Features.BmpFileExtension, StringComparison.CurrentCultureIgnoreCase) == -1)
						imageError = true;
					else
						dynamicElement.States[i].StateImageName = stateImageName;

					//получаем имя картинки для диалога, соответствующего состоянию
					int dialogIndex1 = reader.ParameterAsInt(parameterIndex, 0);
					// Dialog indices are one-based E numbers; 0 or less means no dialog, and
					// DialogImageName is left unchanged.
					if (dialogIndex1 > 0)
					{
						string dialogImageName = string.Empty;
						if (!groupElementError)
						{
							var dialogElementReader1 = sectionReader.Element("E" + dialogIndex1);
							int dialogReaderType = dialogElementReader1.ParameterAsInt(0);
							dialogImageName = dialogElementReader1.ParameterAsString(3, "");
							
							//В том случае, если тип элемента не выбранный диалог, включаем флаг ошибки и пробуем
							//получить картиночку при помощи GroupElement
							if (dialogReaderType != 8)
							{
								// Type 8 marks a dialog entry. A mismatch sets the flag for the
								// rest of the load, and the block below retries the same dialog at
								// the shifted index right away.
								groupElementError = true;
							}
							else if (string.IsNullOrEmpty(dialogImageName) || dialogImageName.IndexOf(Features.BmpFileExtension, StringComparison.CurrentCultureIgnoreCase) == -1)
							{
								imageError = true;
								dialogImageName = string.Empty;
							}
						}

						//Пробуем получить имя картинки выбранного диалога через GroupElement
						if (groupElementError)
						{
							// Shifted lookup: dialog index 5 with 3 grouped elements reads E8.
							// That entry must also be type 8 with a BMP name, or the state gets an
							// empty name and the error flag is raised.
							var dialogElementReader1Group = sectionReader.Element("E" + (dialogIndex1 + groupedElementsCount));
							int dialogElementReaderType =
								dialogElementReader1Group.ParameterAsInt(0);
							dialogImageName = dialogElementReader1Group.ParameterAsString(3, "");
							if (dialogElementReaderType != 8 || string.IsNullOrEmpty(dialogImageName) || dialogImageName.IndexOf(Features.BmpFileExtension, StringComparison.CurrentCultureIgnoreCase) == -1)
							{
								imageError = true;
								dialogImageName = string.Empty;
							}
						}
						dynamicElement.States[i].DialogImageName = dialogImageName;
					}

					// The cursor moves past the dialog slot even when it held no dialog, so each
					// state's pair stays aligned.
					parameterIndex += 1;

					//получаем имя картинки для кнопки NEXT, соответствующей состоянию
					int dialogIndex2 = reader.ParameterAsInt(parameterIndex, 0);
					// Same lookup as above for the NEXT button image, including the shifted
					// fallback.
					if (dialogIndex2 > 0)
					{
						string dialogImageName = string.Empty;
						if (!groupElementError)
						{
							var dialogElementReader2 = sectionReader.Element("E" + dialogIndex2);
							int dialogElementReader2Type = dialogElementReader2.ParameterAsInt(0);
							dialogImageName = dialogElementReader2.ParameterAsString(3, "");
							
							//В том случае, если тип элемента не выбранный диалог, включаем флаг ошибки и пробуем
							//получить картиночку при помощи GroupElement
							if (dialogElementReader2Type != 8)
							{
								groupElementError = true;
							}
							else if (string.IsNullOrEmpty(dialogImageName) || dialogImageName.IndexOf(Features.BmpFileExtension, StringComparison.CurrentCultureIgnoreCase) == -1)
							{
								imageError = true;
								dialogImageName = string.Empty;
							}
						}

						//Пробуем получить имя картинки выбранного диалога через GroupElement
						if (groupElementError)
						{
							var dialogElementReader2Group = sectionReader.Element("E" + (dialogIndex2 + groupedElementsCount));
							int dialogElementReader2Type =
								dialogElementReader2Group.ParameterAsInt(0);
							dialogImageName = dialogElementReader2Group.ParameterAsString(3, "");
							if (dialogElementReader2Type != 8 || string.IsNullOrEmpty(dialogImageName) || dialogImageName.IndexOf(Features.BmpFileExtension, StringComparison.CurrentCultureIgnoreCase) == -1)
							{
								imageError = true;
								dialogImageName = string.Empty;
							}
						}
						dynamicElement.States[i].DialogNextImageName = dialogImageName;
					}

					parameterIndex += 1;
				}
				// One E entry per dynamic element, however many states it has.
				elementIndex += 1;
			}
			//Пропускаем все измерения
			elementIndex += elems.OfType<MeasureElement>().Count();
			//Пропускаем все переходы
			elementIndex += elems.OfType<LinkElement>().Count();
		}

		/// <summary>
		/// Reads M entry elementIndex+1 and advances the cursor before any recursion, so children
		/// of groups, dialogs and dynamic states take the following M numbers depth-first. Returns
		/// null for an unknown element name. The first matching cast in the chain below picks the
		/// type-specific parameters, so the order of the checks decides the branch; LinkElement,
		/// for one, is read in the label branch.
		/// </summary>
		private MnemoSchemeElement LoadMnemoSchemeElement(IETALSectionReader sectionReader, CzgConfig2 czgConfig,
		                                                  ref int elementIndex)
		{
			CalculatedMeasuringList calculatedMeasuringList = czgConfig.CalculatedMeasuringList;
			IETALElementReader elementReader = sectionReader.Element("M" + (elementIndex + 1));
			elementIndex++;
			string elementName = elementReader.Parameter(0).AsString();

			MnemoSchemeElement mnemoSchemeElement = MnemoSchemeElementRegistry.CreateElementInstance(elementName);
			if (mnemoSchemeElement == null)
				return null;

			// Parameters 1 to 3 are common to all types: X, Y and rotation angle, after the name
			// in parameter 0.
			mnemoSchemeElement.X = elementReader.ParameterAsInt(1);
			mnemoSchemeElement.Y = elementReader.ParameterAsInt(2);
			mnemoSchemeElement.RotationAngle = elementReader.ParameterAsInt(3);
			var mnemoSchemeElementAsBus = mnemoSchemeElement as BusElement;
			var mnemoSchemeElementAsLine = mnemoSchemeElement as LineElement;
			var mnemoSchemeElementAsSwitch = mnemoSchemeElement as SwitchElementBase;
			var mnemoSchemeElementAsMeasure = mnemoSchemeElement as MeasureElement;
			var mnemoSchemeElementAsLabel = mnemoSchemeElement as LabelElement;
			var mnemoSchemeElementAsUserElement = mnemoSchemeElement as UserElement;
			var mnemoSchemeElementAsDynamicElement = mnemoSchemeElement as UserDynamicElement;
			var mnemoSchemeElementAsUserImage = mnemoSchemeElement as UserImageElement;
			if (mnemoSchemeElementAsBus != null)
			{
				mnemoSchemeElementAsBus.Length = elementReader.ParameterAsInt(4, 10);
			}
			else if (mnemoSchemeElementAsLine != null)
			{
				mnemoSchemeElementAsLine.Length = elementReader.ParameterAsInt(4, 10);
			}
			else if (mnemoSchemeElementAsSwitch != null)
			{
				// Enum.Parse throws for a name outside SwitchElementState; a missing parameter
				// means Closed.
				mnemoSchemeElementAsSwitch.InitState =
					(SwitchElementState)Enum.Parse(typeof(SwitchElementState), elementReader.ParameterAsString(4, "Closed"));

				// A negative index means no calculated measuring; an index at or past the list's
				// Count throws a load exception naming parameter 5.
				int measuringIndex = elementReader.ParameterAsInt(5, -1);
				if (measuringIndex >= calculatedMeasuringList.Count)
					throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 5, Resources.MnemoSchemeLoadAlgorithm_LoadMnemoSchemeElement_Не_найдено_вычисляемое_измерение_для_переключаемого_элемента_в_мнемосхеме_);
				mnemoSchemeElementAsSwitch.CalculatedMeasuring = measuringIndex < 0
				                                                 	? null
				                                                 	: calculatedMeasuringList[measuringIndex];

				string signalInfluenceName = elementReader.ParameterAsString(6, string.Empty);
				var signalInfluences = new Dictionary<string, SwitchSignalInfluence>
					{
						{string.Empty, SwitchSignalInfluence.SwitchOnBy0},
						{"SwitchOnBy0", SwitchSignalInfluence.SwitchOnBy0},
						{"SwitchOnBy1", SwitchSignalInfluence.SwitchOnBy1}
					};

				// An absent parameter maps to SwitchOnBy0; any name not in the table throws
				// KeyNotFoundException.
				mnemoSchemeElementAsSwitch.SignalInfluence = signalInfluences[signalInfluenceName];
			}
			else if (mnemoSchemeElementAsMeasure != null)
			{
				mnemoSchemeElementAsMeasure.ValuePrecision = elementReader.ParameterAsInt(4, 4);

				int index = elementReader.ParameterAsInt(5, -1);
				if (index >= calculatedMeasuringList.Count)
					throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 5, Resources.MnemoSchemeLoadAlgorithm_LoadMnemoSchemeElement_Не_найдено_вычисляемое_измерение_для_измерения_в_мнемосхеме_);
				mnemoSchemeElementAsMeasure.CalculatedMeasuring = index < 0 ? null : calculatedMeasuringList[index];
				mnemoSchemeElementAsMeasure.UseCaption = elementReader.ParameterAsBool(6);
				string caption = elementReader.ParameterAsString(7, string.Empty);
				// Double quotes are stripped from the caption text.
				mnemoSchemeElementAsMeasure.Caption = caption.Replace("\"", "");
			}
			else if (mnemoSchemeElementAsLabel != null)
			{
				mnemoSchemeElementAsLabel.Text = elementReader.ParameterAsString(4);
				mnemoSchemeElementAsLabel.FontSize = elementReader.NamedParameter("FontSize").AsDouble(14);

				// The color is kept as a hex string prefixed with '#', defaulting to FF000000 when
				// TextColor is absent.
				string colorString = "#" + elementReader.NamedParameter("TextColor").AsString("FF000000");
				mnemoSchemeElementAsLabel.TextColorString = colorString;

				var mnemoSchemeElementAsLink = mnemoSchemeElementAsLabel as LinkElement;
				if (mnemoSchemeElementAsLink != null)
				{
					// The file stores the destination page zero-based and the element keeps it
					// one-based, so 0 in the file becomes 1.
					mnemoSchemeElementAsLink.DestinationPage = elementReader.NamedParameter("destinationPage").AsInt() + 1;
				}
			}
			else if (mnemoSchemeElementAsUserElement != null)
			{
				// Parameter 4 is the number of children; they follow this entry as the next M
				// entries and are loaded recursively, with any unknown child added as null.
				int elementCount = elementReader.ParameterAsInt(4);
				mnemoSchemeElementAsUserElement.Elements.Clear();
				for (int i = 0; i < elementCount; i++)
				{
					mnemoSchemeElementAsUserElement.Elements.Add(LoadMnemoSchemeElement(sectionReader, czgConfig, ref elementIndex));
				}
				var mnemoSchemeElementAsDialog = mnemoSchemeElementAsUserElement as DialogElement;
				if (mnemoSchemeElementAsDialog != null)
				{
					mnemoSchemeElementAsDialog.ElementName = elementReader.NamedParameter("ElementName").AsString("dialog");
					mnemoSchemeElementAsDialog.LocationX = elementReader.NamedParameter("LocationX").AsInt();
					mnemoSchemeElementAsDialog.LocationY = elementReader.NamedParameter("LocationY").AsInt();
					LzgKeyboardEventList keyboardEventList = czgConfig.LZGConfig.KeyboardEvents;
					int key1 = elementReader.NamedParameter("Key1").AsInt(-1);
					int key2 = elementReader.NamedParameter("Key2").AsInt(-1);
					int next = elementReader.NamedParameter("Next").AsInt(-1);
					// Key index -1 means no key; other values index the LZG keyboard event list.
					if(key1 != -1)
						mnemoSchemeElementAsDialog.Key1 = keyboardEventList[key1];
					if (key2 != -1)
						mnemoSchemeElementAsDialog.Key2 = keyboardEventList[key2];
					// Next is only stored as a number here and linked in LoadComponentData once
					// all dialogs exist.
					if (next != -1)
						dialogsToLoad.Add(mnemoSchemeElementAsDialog, next);
					mnemoSchemeElementAsDialog.Reload();
				}
			}
			else if (mnemoSchemeElementAsDynamicElement != null)
			{
				// Positional layout from parameter 4: state count, each state's child count,
				// signal count, each signal's measuring index, then one bool per state per signal.
				// With 2 states and 1 signal: 4 holds 2, 5 and 6 the child counts, 7 holds 1, 8
				// the measuring index, 9 and 10 the state conditions.
				int parameterIndex = 4;
				int statesCount = elementReader.Parameter(parameterIndex++).AsInt();
				for (int i = 0; i < statesCount; i++)
				{
					UserDynamicElementState state = mnemoSchemeElementAsDynamicElement.AddState();
					int stateElementCount = elementReader.Parameter(parameterIndex++).AsInt();
					for (int j = 0; j < stateElementCount; j++)
					{
						state.AddElement(LoadMnemoSchemeElement(sectionReader, czgConfig, ref elementIndex));
					}
				}
				// Measuring indices outside the calculated list, negatives included, are ignored
				// and leave the property unchanged.
				int stateMeasureNumber = elementReader.NamedParameter("stateNumber").AsInt();
				if (stateMeasureNumber >= 0 && stateMeasureNumber < calculatedMeasuringList.Count)
					mnemoSchemeElementAsDynamicElement.StateMeasuring = calculatedMeasuringList[stateMeasureNumber];
				int stateEditEnabledMeasureNumber = elementReader.NamedParameter("stateEditEnabled").AsInt();
				if(stateEditEnabledMeasureNumber >= 0 && stateEditEnabledMeasureNumber < calculatedMeasuringList.Count)
					mnemoSchemeElementAsDynamicElement.EditEnabledMeasuring = calculatedMeasuringList[stateEditEnabledMeasureNumber];
				mnemoSchemeElementAsDynamicElement.Name_Param.Ru = elementReader.NamedParameter("elementNameRu").AsString();
			    mnemoSchemeElementAsDynamicElement.Name_Param.En = elementReader.NamedParameter("elementNameEn").AsString();

				string elementNameEs = elementReader.NamedParameter("elementNameEs").AsString();			
				// The Spanish name falls back to the English one when empty.
				mnemoSchemeElementAsDynamicElement.Name_Param.Es = !string.IsNullOrEmpty(elementNameEs) ? elementNameEs : mnemoSchemeElementAsDynamicElement.Name_Param.En;

				int signalCount = elementReader.Parameter(parameterIndex++).AsInt();
				for (int i = 0; i < signalCount; i++)
				{
					UserDynamicElementSignal signal = mnemoSchemeElementAsDynamicElement.AddSignal();
					int signalMeasureNumer = elementReader.Parameter(parameterIndex++).AsInt(0);
					if (signalMeasureNumer >= 0 && signalMeasureNumer < calculatedMeasuringList.Count)
					{
						signal.Source = calculatedMeasuringList[signalMeasureNumer];
					}
				}
				int ind = 0;
				var dialogNumbers = new List<int>();
				foreach (UserDynamicElementState state in mnemoSchemeElementAsDynamicElement.States)
				{
					// The -1 default stands for no dialog; the numbers are kept for linking after
					// the whole load.
					int dialogNumber = elementReader.NamedParameter("State" + ind).AsInt(-1);
					dialogNumbers.Add(dialogNumber);
					ind++;
					foreach (UserDynamicElementSignal signal in mnemoSchemeElementAsDynamicElement.Signals)
					{
						state.ActivarionCondition.SetValueOfSignal(signal, elementReader.Parameter(parameterIndex++).AsBool(false));
					} 
				}
				dynamicElementsDialogs.Add(mnemoSchemeElementAsDynamicElement, dialogNumbers);
				mnemoSchemeElementAsDynamicElement.Width = elementReader.NamedParameter("width").AsInt(mnemoSchemeElementAsDynamicElement.Width);
				mnemoSchemeElementAsDynamicElement.Height = elementReader.NamedParameter("height").AsInt(mnemoSchemeElementAsDynamicElement.Height);

				//Все картиночки динамического элемента должны быть одной ширины и одной высоты.
				//Устанавливаем это требование при загрузке
				foreach (UserImageElement userImageElement in
					mnemoSchemeElementAsDynamicElement.States.SelectMany(state => state.Elements.OfType<UserImageElement>()))
				{
					userImageElement.Width = mnemoSchemeElementAsDynamicElement.Width;
					userImageElement.Height = mnemoSchemeElementAsDynamicElement.Height;
				}
			}
			else if (mnemoSchemeElement is EllipseElement || mnemoSchemeElement is RectangleElement)
			{
				// These positional sizes may still be replaced by the named width and height
				// below.
				mnemoSchemeElement.Width = elementReader.Parameter(4).AsInt();
				mnemoSchemeElement.Height = elementReader.Parameter(5).AsInt();
			}
			else if (mnemoSchemeElementAsUserImage != null)
			{
				// A non-empty imagePath is joined to the configuration's mnemo elements directory.
				if (elementReader.NamedParameter("imagePath").AsString() != string.Empty)
					mnemoSchemeElementAsUserImage.ImagePath = czgConfig.MnemoElementsDirectory + System.IO.Path.DirectorySeparatorChar +
															  elementReader.NamedParameter("imagePath").AsString();
			}

			// Every type except links takes named width and height when present and keeps its
			// current size otherwise.
			if (mnemoSchemeElement is LinkElement == false)
			{
				mnemoSchemeElement.Width = elementReader.NamedParameter("width").AsInt(mnemoSchemeElement.Width);
				mnemoSchemeElement.Height = elementReader.NamedParameter("height").AsInt(mnemoSchemeElement.Height);
			}
			var pageIndex =	elementReader.NamedParameter("pageIndex").AsInt();
			// A pageIndex outside the owner's page list gives a null Page rather than an error.
			mnemoSchemeElement.Page = czgConfig.MnemoSchemeElements.Pages.ElementAtOrDefault(pageIndex);
			mnemoSchemeElement.Tag = elementReader.NamedParameter("Tag").AsString(string.Empty);
			return mnemoSchemeElement;
		}
	}
}
