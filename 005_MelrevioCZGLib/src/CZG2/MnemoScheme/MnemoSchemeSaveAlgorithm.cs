/*
 * Writes a mnemonic-scheme element list into an ETAL section as two component parts. The terminal
 * part holds numbered "E" entries: background sheets, switches, dynamic symbols, measurements,
 * links and, last, dialogs. The art part holds "M" entries that mirror the whole element tree,
 * children included. The terminal path shares instance state: the total element count, the dialog
 * name list, the dialog counter and the Y correction. The dialog names are registered first and
 * are later looked up again in the same order, so those two passes must walk the same states
 * identically. The art path keeps only a counter passed by reference.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.MnemoScheme
{
	/// <summary>
	/// Алгоритм сохранения мнемосхемы.
	/// </summary>
	internal class MnemoSchemeSaveAlgorithm :
		CZG.CzgComponentSaveAlgorithm<MnemoSchemeElementList>
	{
		/// <summary>
		/// Смещение элементов мнемосхемы относительно растровой картинки для CZG версии 4.2.
		/// </summary>
		private int _dy;

		/// <summary>
		/// Общее количество элементов мнемосхемы, включая все вложенные.
		/// </summary>
		private int _allTerminalElementsCount;

		/// <summary>
		/// Each part is opened with NewComponentPart before its elements are written, so the
		/// terminal entries and then the art entries are filed under their own part names in the
		/// same section.
		/// </summary>
		protected override void SaveComponentData(ETAL.IETALSectionWriter componentWriter, MnemoSchemeElementList czgComponent)
		{
			ETAL.IETALWriter documentWriter = componentWriter.DocumentWriter;
			string sectionName = componentWriter.SectionName;
			documentWriter.NewComponentPart(sectionName, "TerminalMnemoScheme");
			SaveTerminalMnemoScheme(componentWriter, czgComponent);

			documentWriter.NewComponentPart(sectionName, "MnemoArtScheme");
			SaveMnemoArtScheme(componentWriter, czgComponent);
		}

		private void SaveTerminalMnemoScheme(ETAL.IETALSectionWriter componentWriter, MnemoSchemeElementList mnemoSchemeElements)
		{
			// The counter starts at 1 and is passed by reference through every recursive call, so
			// E keys run consecutively across sheets, group contents and top-level elements.
			int elementIndex = 1;
			// Resetting the dialog counter and name list makes every save start from D1 with an
			// empty list, even when the same instance is reused.
			_dlgIndex = 1;
			_allDialogs.Clear();

			CzgIndicationBlock indicationBlock = mnemoSchemeElements.Owner.Maybe(x => x.BlockList).Maybe(x => x.IndicationBlock);
			// && binds tighter than ||, so sheets are written for a non-empty list that either has
			// static elements or has an indication block whose scheme is wider than it is tall.
			if (mnemoSchemeElements.Any() &&
				(mnemoSchemeElements.ContainsStaticMnemoElements ||
				 indicationBlock != null && indicationBlock.LzgBlock.SchemeWidth > indicationBlock.LzgBlock.SchemeHeight))
			{
				Tuple<int, int> schemeOffset = indicationBlock.Maybe(x => x.LzgBlock.SchemeOffset, Tuple.Create(0, 40));

				// Sheets are counted from the highest PageIndex, not from the pages actually used.
				// With elements only on pages 0 and 2 this gives three bitmap entries.
				int numberOfSheet = mnemoSchemeElements.Max(x => x.PageIndex) + 1;
				for (int i = 0; i < numberOfSheet; i++)
				{
					// Type code 1, then the offset and the file name. Sheet 0 is "Mnemo.bmp" and
					// sheet 2 is "Mnemo2" followed by Features.BmpFileExtension; the last
					// parameter is the sheet index.
					ETAL.IETALElementWriter elementWriter = componentWriter.WriteElement("E" + elementIndex++);
					elementWriter
						.WriteParameter(0, 1)
						.WriteParameter(1, schemeOffset.Item1)
						.WriteParameter(2, schemeOffset.Item2)
						.WriteParameter(3, (i != 0) ? string.Concat("Mnemo", i, Features.BmpFileExtension)
							: "Mnemo.bmp")
						.WriteParameter(4, i);
				}
			}

			// The total must be known before any dynamic symbol is written, because its dialog
			// references are computed from it.
			_allTerminalElementsCount = 0;
			// нужно сообщить в ETAL-секции общее количество элементов
			// для отображения этого количества в мнемосхеме
			// оно слагается из количества полноценных элементов + минимальное количество диалогов на всех страницах
			// минимальное количество диалогов = сколько есть где-то диалоговых элементов, по одному на каждую страницу
			if (mnemoSchemeElements.Any())
			{
				// One slot per page from 0 to the highest PageIndex. With pages 0 and 3 in use
				// this adds 4, matching the sheet entries written above.
				_allTerminalElementsCount += mnemoSchemeElements.Max(x => x.PageIndex) + 1;
			}

			// Counts the top-level switches, dynamic symbols, measurements and links; dialogs are
			// not included in the total.
			_allTerminalElementsCount += mnemoSchemeElements.Count(x => x is SwitchElementBase || x is UserDynamicElement || x is MeasureElement || x is LinkElement);
			// Adds the same four kinds found among the direct children of each top-level group
			// that is not a dialog. Deeper nesting is not looked into here.
			_allTerminalElementsCount += mnemoSchemeElements.OfType<UserElement>()
				.Where(x => !(x is DialogElement))
				.SelectMany(el => el.Elements)
				.Count(x => x is SwitchElementBase || x is UserDynamicElement || x is MeasureElement || x is LinkElement);

			SaveTerminalMnemoSchemeElement(componentWriter, mnemoSchemeElements, ref elementIndex);
		}

		private void SaveTerminalMnemoSchemeElement(ETAL.IETALSectionWriter componentWriter, MnemoSchemeElementList mnemoSchemeElements, ref int elementIndex)
		{
			// в CZG версии 4.2 есть ошибка в подсчете координат (разница в 6 точек) относительно картинки растра для динамических элемнтов
			// и относительно нарисованных ещё в мнемосхеме.
			// чтобы хоть как-то сгладить её, добавлено это смещение по оси Y. Смещение по Х вроде и так работает
			_dy = mnemoSchemeElements.Owner.Maybe(x => x.CzgVersion) >= (CZGVersion)"4.3.0.0" ? 0 : -6;

			// сначала обрабатываются элементы - результат групп
			// и добавляются к общему списку элементов, записывая с ними всю написанную ниже логику
			foreach (UserElement el in mnemoSchemeElements.OfType<UserElement>().Where(u => !(u is DialogElement) && u.Elements.Any()))
			{
				// The wrapper takes the same config and the group's children, so the recursive
				// call runs every per-kind pass below on them and continues the shared E
				// numbering.
				var elementsWrapper = new MnemoSchemeElementList(mnemoSchemeElements.CzgConfig as CzgConfig2);

				elementsWrapper.AddRange(el.Elements);
				// Children are moved by the group's position so the recursive call writes absolute
				// coordinates. For example, a child at 5,5 inside a group at 100,40 is written at
				// 105,45.
				foreach (MnemoSchemeElement en in el.Elements)
				{
					en.X += el.X;
					en.Y += el.Y;
				}

				SaveTerminalMnemoSchemeElement(componentWriter, elementsWrapper, ref elementIndex);

				foreach (MnemoSchemeElement en in el.Elements)
				{
					// Undoes the shift so the model keeps relative coordinates. With no
					// try/finally, an exception in the recursive call leaves the children shifted.
					en.X -= el.X;
					en.Y -= el.Y;
				}
			}

			List<DialogElement> dialogs = mnemoSchemeElements.OfType<DialogElement>().ToList();
			List<UserDynamicElement> userDynamicElements = mnemoSchemeElements.OfType<UserDynamicElement>().ToList();

			// This first pass only registers names D<n> and D<n>_next in state order. The starting
			// counter is kept so the counter can be rewound, and the symbol writer then rebuilds
			// the same names for its lookups.
			int firstDlgIndex = _dlgIndex;
			foreach (UserDynamicElement userDynamicElement in userDynamicElements)
			{
				foreach (UserDynamicElementState state in userDynamicElement.States)
				{
					// Only a dialog that is itself an element of this list is registered. A state
					// pointing to any other dialog gets zeros later.
					if ((state.Dialog != null) && (dialogs.IndexOf(state.Dialog) != -1))
					{
						_allDialogs.Add(String.Concat("D", _dlgIndex));
						if (state.Dialog.Next != null)
						{
							_allDialogs.Add(String.Concat("D", _dlgIndex, "_next"));
						}
						_dlgIndex++;
					}
				}
			}

			foreach (var switchElement in mnemoSchemeElements.OfType<SwitchElementBase>())
			{
				var elementWriter = componentWriter.WriteElement("E" + elementIndex++);

				// Type code 2 marks a switch with control enabled and 5 one without.
				elementWriter.WriteParameter(0, switchElement.ControlEnabled ? 2 : 5);

				// Angles that are multiples of 180 keep X and lift Y by 3. Other angles shift to
				// the rotated box: with X 100, Y 50, Height 40, Width 20 and a correction of -6, X
				// = 100-10+1 = 91 and Y = 50+10-6 = 54.
				if (switchElement.RotationAngle % 180 == 0)
				{
					elementWriter
						.WriteParameter(1, switchElement.X)
						.WriteParameter(2, switchElement.Y - 3);
				}
				else
				{
					elementWriter
						.WriteParameter(1, switchElement.X - (switchElement.Height - switchElement.Width) / 2 + 1)
						.WriteParameter(2, switchElement.Y + (switchElement.Height - switchElement.Width) / 2 + _dy);
				}
				// SwitchOnBy0 writes image 0 and then image 1; any other influence swaps them.
				// Both lines need at least two image names. The measuring index is 1-based, with 0
				// meaning none.
				elementWriter
					.WriteParameter(3, switchElement.SignalInfluence == SwitchSignalInfluence.SwitchOnBy0 ? switchElement.ImageNames[0] : switchElement.ImageNames[1])
					.WriteParameter(4, switchElement.SignalInfluence == SwitchSignalInfluence.SwitchOnBy0 ? switchElement.ImageNames[1] : switchElement.ImageNames[0])
					.WriteParameter(5, switchElement.InitState == SwitchElementState.Opened ? 1 : 0)
					.WriteParameter(6, switchElement.CalculatedMeasuring != null ? switchElement.CalculatedMeasuring.Index + 1 : 0)
					.WriteParameter(7, switchElement.PageIndex);
			}

			// Rewinds the counter so the symbol writer derives the same dialog names, in the same
			// order, as the registration pass.
			_dlgIndex = firstDlgIndex;

			foreach (UserDynamicElement userDynamicElement in userDynamicElements)
			{
				// Each dynamic symbol takes the next E key whether or not it has dialogs. The
				// writer is virtual, so a subclass may change the layout.
				string elementKey = "E" + elementIndex++;
				WriteUserDynamicElementParameters(componentWriter, userDynamicElement, elementKey);
			}

			var hasSimpleMeasureElements = mnemoSchemeElements.Owner != null &&
				mnemoSchemeElements.Owner.CzgVersion >= (CZGVersion)"4.5.1.0" &&
				mnemoSchemeElements.Owner.CzgVersion < (CZGVersion)"5.0.0.0";
			foreach (var meazureElement in mnemoSchemeElements.OfType<MeasureElement>())
			{
				var elementWriter = componentWriter.WriteElement("E" + elementIndex++);
				// Type code 3. Y is centred for an 8-pixel line, so Height 20 adds 6. With
				// ValuePrecision 2 the format is "%s = %3.2f %s", or "%s %3.2f %s" when a caption
				// is used. The measuring and unit indexes are 1-based with 0 for none; the unit
				// mode flag is 1 only for absolute units.
				elementWriter
					.WriteParameter(0, 3)
					.WriteParameter(1, meazureElement.X)
					.WriteParameter(2, meazureElement.Y + (meazureElement.Height - 8) / 2)
					.WriteParameter(3, String.Format(CultureInfo.InvariantCulture, meazureElement.UseCaption && hasSimpleMeasureElements ? "%s %{0}.{1}f %s" : "%s = %{0}.{1}f %s", meazureElement.ValuePrecision + 1, meazureElement.ValuePrecision))
					.WriteParameter(4, meazureElement.CalculatedMeasuring != null ? meazureElement.CalculatedMeasuring.Index + 1 : 0)
					.WriteParameter(5, meazureElement.CalculatedMeasuring != null && meazureElement.CalculatedMeasuring.MeasuringUnitMode == Melrevio.CZGLib.LZG.Units.UnitMode.Absolute ? 1 : 0)
					.WriteParameter(6, meazureElement.CalculatedMeasuring != null && meazureElement.CalculatedMeasuring.MeasuringUnit != null ? meazureElement.CalculatedMeasuring.MeasuringUnit.Index + 1 : 0)
					.WriteParameter(7, meazureElement.PageIndex);
					// Parameters 8 and 9 exist only in that version range. The caption is wrapped
					// in double quotes.
					if (hasSimpleMeasureElements)
					{
						elementWriter
						.WriteParameter(8, meazureElement.UseCaption)
						.WriteParameter(9, String.Format(CultureInfo.CurrentUICulture, "\"{0}\"", meazureElement.Caption));
					}
			}

			foreach (var link in mnemoSchemeElements.OfType<LinkElement>())
			{
				var elementWriter = componentWriter.WriteElement("E" + elementIndex++);
				// Type code 6. The destination is written minus one, so DestinationPage 1 becomes
				// 0, the same base as PageIndex.
				elementWriter
					.WriteParameter(0, 6)
					.WriteParameter(1, link.X)
					.WriteParameter(2, link.Y)
					.WriteParameter(3, link.Width)
					.WriteParameter(4, link.Height)
					.WriteParameter(5, link.PageIndex)
					.WriteParameter(6, link.DestinationPage - 1);
			}

			// Dialogs come after every other kind at this level and in registration order, each
			// _next dialog right after its main one. Their E keys follow the last link's key.
			foreach (var userDynamicElement in userDynamicElements)
			{
				foreach (var state in userDynamicElement.States)
				{
					if ((state.Dialog != null) && (dialogs.IndexOf(state.Dialog) != -1))
					{
						SaveTerminalDialog(componentWriter, elementIndex++, state.Dialog, state.DialogImageName);
						if (state.Dialog.Next != null)
						{
							SaveTerminalDialog(componentWriter, elementIndex++, state.Dialog.Next, state.DialogNextImageName);
						}
					}
				}
			}
		}

		/// <summary>
		/// Записать информацию об одном элементе символа в файл ETAL-секции.
		/// </summary>
		/// <param name="componentWriter">Объект для записи состояния символа.</param>
		/// <param name="userDynamicElement">Описание элемента символа.</param>
		/// <param name="elementKey">Ключ элемента символа.</param>
		protected virtual void WriteUserDynamicElementParameters(ETAL.IETALSectionWriter componentWriter, UserDynamicElement userDynamicElement, string elementKey)
		{
			// Type code 7. Rotated symbols use the same centring and Y correction as switches.
			var elementWriter = componentWriter.WriteElement(elementKey);
			elementWriter.WriteParameter(0, 7);

			if (userDynamicElement.RotationAngle % 180 == 0)
			{
				elementWriter
					.WriteParameter(1, userDynamicElement.X)
					.WriteParameter(2, userDynamicElement.Y);
			}
			else
			{
				elementWriter
					.WriteParameter(1, userDynamicElement.X - (userDynamicElement.Height - userDynamicElement.Width) / 2 + 1)
					.WriteParameter(2, userDynamicElement.Y + (userDynamicElement.Height - userDynamicElement.Width) / 2 + _dy);
			}
			// Measuring indexes are 1-based with 0 for none, and parameter 5 is always 0. For N
			// states, the state image names take parameters 9 to 8+N and the English name takes
			// 9+N.
			elementWriter
				.WriteParameter(3, userDynamicElement.StateMeasuring == null ? 0 : userDynamicElement.StateMeasuring.Index + 1)
				.WriteParameter(4, userDynamicElement.EditEnabledMeasuring == null ? 0 : userDynamicElement.EditEnabledMeasuring.Index + 1)
				.WriteParameter(5, 0)
				.WriteParameter(6, userDynamicElement.PageIndex)
				.WriteParameter(7, userDynamicElement.Name_Param.Ru)
				.WriteParameter(8, userDynamicElement.States.Count);

			for (int pn = 1; pn <= userDynamicElement.States.Count; pn++)
			{
				elementWriter.WriteParameter(8 + pn, userDynamicElement.States[pn - 1].StateImageName);
			}
			elementWriter.WriteParameter(9 + userDynamicElement.States.Count, userDynamicElement.Name_Param.En);

			// Dialog references start at 10+N with two slots per state. With 3 states, the images
			// are at 9 to 11, the English name at 12 and the dialog pairs at 13-14, 15-16 and
			// 17-18.
			int stateIndex = 10 + userDynamicElement.States.Count;
			// The dialog list comes from the list that holds this symbol, the same test the
			// registration pass applied, so the counter advances in step with it.
			var dialogs = userDynamicElement.Owner.OfType<DialogElement>().ToList();

			foreach (UserDynamicElementState state in userDynamicElement.States)
			{
				if ((state.Dialog != null) && (dialogs.IndexOf(state.Dialog) != -1))
				{
					// The reference is the total element count plus the dialog's position in the
					// name list plus one. With a total of 10 and D2 at position 1 the value is 12.
					// A missing name gives -1 and yields just the total.
					int rawValue = _allTerminalElementsCount + _allDialogs.IndexOf(String.Concat("D", _dlgIndex)) + 1;
					elementWriter.WriteParameter(stateIndex, rawValue);
					stateIndex++;
					if (state.Dialog.Next != null)
					{
						int rawValue2 = _allTerminalElementsCount + _allDialogs.IndexOf(String.Concat("D", _dlgIndex, "_next")) + 1;
						elementWriter.WriteParameter(stateIndex, rawValue2);
					}
					else
					{
						elementWriter.WriteParameter(stateIndex, 0);
					}
					// The counter advances only for states with a listed dialog, mirroring the
					// registration pass exactly.
					_dlgIndex++;
				}
				else
				{
					// A state without a listed dialog still fills both slots with 0, so each
					// state's pair stays in place.
					elementWriter.WriteParameter(stateIndex, 0);
					stateIndex++;
					elementWriter.WriteParameter(stateIndex, 0);
				}
				stateIndex++;
			}
		}

		/// <summary>
		/// Записать терминальную информацию об одном диалоге.
		/// </summary>
		/// <param name="componentWriter">Объект для записи</param>
		/// <param name="elementIndex">Индекс(ключ) элемента</param>
		/// <param name="dialogElement">Описание диалога</param>
		/// <param name="dialogName">Имя диалога</param>
		private static void SaveTerminalDialog(ETAL.IETALSectionWriter componentWriter, int elementIndex, DialogElement dialogElement, string dialogName)
		{
			// Type code 8 with the dialog location. The key count is 1 plus each assigned key, so
			// both keys give 3. Key indexes are written 1-based and the list ends with 18. With
			// only Key2 assigned, parameter 4 is 2, Key2 goes to parameter 5 and 18 to parameter
			// 6.
			var elementWriter = componentWriter.WriteElement("E" + elementIndex);
			/*idStateType*/
			elementWriter
				.WriteParameter(0, 8)
				.WriteParameter(1, dialogElement.LocationX)
				.WriteParameter(2, dialogElement.LocationY);
				// кроме того нужно отдавать имя картинки - заставки диалогового окна

				elementWriter.WriteParameter(3, dialogName);
				/*кроме того нужно отдавать количество клавиш, которое в течение одного нажатия кнопки отображаемого диалогового окна слегка отличается:
				 не для каждой из кнопок диалогового окна - для каждой "Key1", "Key2" отдельное значение в количестве клавиш;
				 кроме того всё количество кнопок подсчитывается как значение после имени картинки*/
				int keysLength = 1 + ((dialogElement.Key1 == null) ? 0 : 1) + ((dialogElement.Key2 == null) ? 0 : 1);
				elementWriter.WriteParameter(4, keysLength);
				int keysCount = 1;
				if (dialogElement.Key1 != null)
				{
					elementWriter.WriteParameter(5, dialogElement.Key1.Index +/*terminal expects*/1);
					keysCount++;
				}
				if (dialogElement.Key2 != null)
				{
					elementWriter.WriteParameter(4 + keysCount, dialogElement.Key2.Index + /*terminal expects*/1);
					keysCount++;
				}
				elementWriter.WriteParameter(4 + keysCount, 18/*terminal expects*/);
		}

		private static void SaveMnemoArtScheme(ETAL.IETALSectionWriter componentWriter, MnemoSchemeElementList czgComponent)
		{
			// The P entry records the page count. Parameter 0 of the section is left-aligned,
			// where the art entries keep their type id.
			componentWriter.WriteElement("P")
				.WriteNamedParameter("pageCount", czgComponent.Pages.Count);
			componentWriter.DocumentWriter.SetElementParameterAlignment(
				componentWriter.SectionName,
				0,
				ETAL.ETALParameterAlignment.Left);

			// Because the index is pre-incremented, the first entry is M1. Sharing it by reference
			// numbers children depth-first, right after their parent.
			int elementIndex = 0;
			foreach (var el in czgComponent)
			{
				SaveMnemoArtSchemeElement(componentWriter, el, ref elementIndex);
			}
		}

		private static void SaveMnemoArtSchemeElement(ETAL.IETALSectionWriter componentWriter, MnemoSchemeElement mnemoElement, ref int elementIndex)
		{
			var elementWriter = componentWriter.WriteElement("M" + ++elementIndex);
			// The version is read through the owner of the owning list; without both owners,
			// measurement captions are skipped.
			var hasSimpleMeasureElements = mnemoElement.Owner != null && mnemoElement.Owner.Owner != null
				&& mnemoElement.Owner.Owner.CzgVersion >= (CZGVersion)"4.5.1.0" && mnemoElement.Owner.Owner.CzgVersion < (CZGVersion)"5.0.0.0";
			string typeIdName = MnemoSchemeElementRegistry.GetElementTypeId(mnemoElement);
			// Every entry begins with the registry type id, position and rotation, followed by the
			// named page index; Tag is written only when it is non-empty.
			elementWriter
				.WriteParameter(0, typeIdName)
				.WriteParameter(1, mnemoElement.X)
				.WriteParameter(2, mnemoElement.Y)
				.WriteParameter(3, mnemoElement.RotationAngle);
			elementWriter.WriteNamedParameter("pageIndex", mnemoElement.PageIndex);

			if (!string.IsNullOrEmpty(mnemoElement.Tag))
			{
				elementWriter.WriteNamedParameter("Tag", mnemoElement.Tag);
			}

			// The first matching kind wins. A link is handled inside the label branch and a dialog
			// inside the group branch, so both also get their base kind's parameters.
			var busElement = mnemoElement as BusElement;
			if (busElement != null)
			{
				elementWriter.WriteParameter(4, busElement.Length);
			}
			else
			{
				var lineElement = mnemoElement as LineElement;
				if (lineElement != null)
				{
					elementWriter.WriteParameter(4, lineElement.Length);
				}
				else
				{
					var switchElement = mnemoElement as SwitchElementBase;
					if (switchElement != null)
					{
						// Unlike the terminal part, the measuring index here is 0-based with -1
						// for none. An influence missing from the lookup table throws
						// KeyNotFoundException.
						elementWriter
							.WriteParameter(4, switchElement.InitState.ToString())
							.WriteParameter(5, switchElement.CalculatedMeasuring != null ? switchElement.CalculatedMeasuring.Index : -1)
							.WriteParameter(6, new Dictionary<SwitchSignalInfluence, string>()
						   {
							   {
								   SwitchSignalInfluence.SwitchOnBy0, "SwitchOnBy0"
							   },
							   {
								   SwitchSignalInfluence.SwitchOnBy1, "SwitchOnBy1"
							   }
						   }[switchElement.SignalInfluence]);
					}
					else
					{
						var measureElement = mnemoElement as MeasureElement;
						if (measureElement != null)
						{
							// The precision and the 0-based measuring index (-1 for none) are
							// followed by the caption flag and quoted caption only in the same
							// version range as the terminal part.
							elementWriter
								.WriteParameter(4, measureElement.ValuePrecision)
								.WriteParameter(5, measureElement.CalculatedMeasuring != null ? measureElement.CalculatedMeasuring.Index : -1);
							if (hasSimpleMeasureElements)
							{
								elementWriter
								.WriteParameter(6, measureElement.UseCaption)
								.WriteParameter(7, String.Format(CultureInfo.CurrentUICulture, "\"{0}\"", measureElement.Caption));
							}
						}
						else
						{
							var labelElement = mnemoElement as LabelElement;
							if (labelElement != null)
							{
								elementWriter.WriteParameter(4, labelElement.Text);
								// The font size uses the invariant culture, and the colour string
								// is written without any '#' characters.
								elementWriter.WriteNamedParameter("FontSize", labelElement.FontSize.ToString(CultureInfo.InvariantCulture));
								string textColor = labelElement.TextColorString;
								textColor = textColor.Replace("#", "");
								elementWriter.WriteNamedParameter("TextColor", textColor);
								var linkElement = labelElement as LinkElement;
								if (linkElement != null)
								{
									elementWriter.WriteNamedParameter("destinationPage", linkElement.DestinationPage - 1);
								}
							}
							else
							{
								var userElement = mnemoElement as UserElement;
								if (userElement != null)
								{
									// The child count is written before the children, so a reader
									// knows how many following M entries belong to this group.
									elementWriter.WriteParameter(4, userElement.Elements.Count);
									var dialogElement = userElement as DialogElement;
									if (dialogElement != null)
									{
										elementWriter
											.WriteNamedParameter("ElementName", dialogElement.ElementName)
											.WriteNamedParameter("LocationX", dialogElement.LocationX)
											.WriteNamedParameter("LocationY", dialogElement.LocationY);
											// Key entries are written only when the dialog holds a
											// child tagged Button1 or Button2. A child with a null
											// Tag matches neither.
											if (dialogElement.Elements.FirstOrDefault(x => x.Tag == "Button1") != null)
											{
												elementWriter.WriteNamedParameter("Key1", dialogElement.Key1 != null ? dialogElement.Key1.Index : -1);
											}
											if (dialogElement.Elements.FirstOrDefault(x => x.Tag == "Button2") != null)
											{
												elementWriter.WriteNamedParameter("Key2", dialogElement.Key2 != null ? dialogElement.Key2.Index : -1);
											}
											// Key entries and Next use 0-based indexes with -1 for
											// unset.
											elementWriter.WriteNamedParameter("Next", dialogElement.Next != null ? dialogElement.Next.Index : -1);
									}
									foreach (MnemoSchemeElement element in userElement.Elements)
									{
										SaveMnemoArtSchemeElement(componentWriter, element, ref elementIndex);
									}
								}
								else
								{
									var userDynamicElement = mnemoElement as UserDynamicElement;
									if (userDynamicElement != null)
									{
										// Writes the state count, then for each state its child
										// count followed by those children recursively, so each
										// state's entries directly follow that count.
										int parameterIndex = 4;
										elementWriter.WriteParameter(parameterIndex++, userDynamicElement.States.Count);
										foreach (UserDynamicElementState state in userDynamicElement.States)
										{
											elementWriter.WriteParameter(parameterIndex++, state.Elements.Count);
											foreach (MnemoSchemeElement element in state.Elements)
												SaveMnemoArtSchemeElement(componentWriter, element, ref elementIndex);
										}
										elementWriter
											.WriteNamedParameter("stateNumber", userDynamicElement.StateMeasuring == null ? -1 : userDynamicElement.StateMeasuring.Index)
											.WriteNamedParameter("stateEditEnabled", userDynamicElement.EditEnabledMeasuring == null ? -1 : userDynamicElement.EditEnabledMeasuring.Index)
											.WriteNamedParameter("elementNameRu", userDynamicElement.Name_Param.Ru)
											.WriteNamedParameter("elementNameEn", userDynamicElement.Name_Param.En)
											.WriteNamedParameter("elementNameEs", userDynamicElement.Name_Param.Es)
											.WriteNamedParameter("width", userDynamicElement.Width)
											.WriteNamedParameter("height", userDynamicElement.Height);
										// Each state gets a named entry State0, State1 and so on,
										// holding its dialog's index or -1 when it has none.
										int count = 0;
										foreach (UserDynamicElementState state in userDynamicElement.States)
										{
											int key = state.Dialog != null ? state.Dialog.Index : -1;
											elementWriter.WriteNamedParameter("State" + count, key);
											count++;												
										}
									}
									else
									{
										// Ellipses and rectangles always carry their size in
										// positional parameters 4 and 5.
										if (mnemoElement is EllipseElement || mnemoElement is RectangleElement)
										{
											elementWriter
												.WriteParameter(4, mnemoElement.Width)
												.WriteParameter(5,mnemoElement.Height);
										}
										else
										{
											var userImageElement = mnemoElement as UserImageElement;
											if (userImageElement != null)
											{
												// A user image records only its file name under
												// imagePath.
												string filename = userImageElement.ImageFileName;
												elementWriter.WriteNamedParameter("imagePath", filename);
											}
										}
									}
								}
							}
						}
					}
				}
			}

			// Elements of non-standard size also get named width and height. Lines and buses are
			// excluded because their Length already sets their extent.
			if ((mnemoElement.SizeDifferFromOrdinary) && (!(mnemoElement is LineElement)) && (busElement == null))
			{
				elementWriter
					.WriteNamedParameter("width", mnemoElement.Width)
					.WriteNamedParameter("height", mnemoElement.Height);
			}
		}

		#region Вспомогательные поля и функции.

		/// <summary>
		/// Список имён записанных диалогов.
		/// </summary>
		private readonly List<string> _allDialogs = new List<string>();

		/// <summary>
		/// Текущий индекс диалога.
		/// </summary>
		private int _dlgIndex = 1;

		#endregion
	}
}
