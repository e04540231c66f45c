/*
 * Reads and writes a library of mnemo-scheme elements as XML with a UserLibrary root whose
 * children are named by the element registry's type ids, and copies the image files those elements
 * use into a folder. Loading goes from a path or stream to an XDocument, then through the
 * recursive LoadElement, which rebuilds each element with its nested children. Saving runs the
 * reverse way through SaveElement. Both directions share the Elements list, which Load clears and
 * refills. Nested user elements and the states of dynamic elements are walked recursively by the
 * XML code and by the image copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.Common;

namespace Melrevio.MnemoArt.Models
{
	/// <summary>
	/// Each instance owns its own Elements list, while UserElement is static and so shared by every
	/// instance.
	/// </summary>
	public class UserLibrary
	{
		/// <summary>
		///     			Коэффициенты, которые приходится использовать из-за модели XAML (куча ненужных помещается в Grid).
		/// </summary>
		private const Int32 DeltaHeight = 2;
		private const Int32 DeltaWidth = 5;
		/// <summary>
		/// Set only in the constructor; Load clears and refills this same list instead of replacing
		/// it, so references to it held elsewhere see the new contents.
		/// </summary>
		public IList<MnemoSchemeElement> Elements { get; private set; }
		/// <summary>
		/// 			Загружаемый в мнемосхему элемент. Используется при перетаскивании.
		/// 			</summary>
		public static UserDynamicElement UserElement { get; set; }

		public UserLibrary(IEnumerable<MnemoSchemeElement> userElements = null)
		{
			// Copies the given sequence into a new list, so later changes to the caller's
			// collection do not reach Elements; null gives an empty library.
			Elements = new List<MnemoSchemeElement>(userElements ?? Enumerable.Empty<MnemoSchemeElement>());
		}

		public void Load(String filePath)
		{
			// A null or missing path fails here, before any stream is opened, and Elements is left
			// as it was.
			if (null == filePath) throw new ArgumentNullException("filePath");
			if (!File.Exists(filePath)) throw new FileNotFoundException();

			// FileShare.Read lets other readers open the file while it is parsed.
			using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				Load(stream);
			}
		}

		public void Load(Stream stream)
		{
			// XDocument.Load parses the whole stream before the private Load clears Elements, so
			// malformed XML throws and leaves the current elements untouched.
			Load(XDocument.Load(stream));
		}

		/// <summary>
		/// Creates the target folder if needed, then copies the image files of the top-level
		/// elements into it. Children of user elements and of every dynamic-element state are
		/// passed to the recursive SaveImage, so all images end up in one flat folder. Two images
		/// with the same ImageFileName map to the same target path.
		/// </summary>
		public void SaveImageInDir(String filePath)
		{
			Directory.CreateDirectory(filePath);
			foreach (var element in Elements)
			{
				element.IfIs((UserElement userElement) =>
				{
					foreach (var childElement in userElement.Elements)
					{
						SaveImage(filePath, childElement);
					}
				});
				element.IfIs((UserDynamicElement userDynamicElement) =>
				{
					foreach (var state in userDynamicElement.States)
					{
						foreach (var childElement in state.Elements)
						{
							SaveImage(filePath, childElement);
						}
					}
				});
				// A top-level image element is copied directly here, without the empty-path and
				// file-exists check that SaveImage makes.
				element.IfIs((UserImageElement userImageElement) => Common.Common.CopyFileWithClearAttributes(userImageElement.ImagePath, Path.Combine(filePath, userImageElement.ImageFileName), true));
			}
		}

		public void Save(String filePath)
		{
			// FileMode.Create replaces the content of an existing file.
			using (var stream = new FileStream(filePath, FileMode.Create))
			{
				Save(stream);
			}
		}

		public void Save(Stream stream)
		{
			if (null == stream) throw new ArgumentNullException("stream");
			Save().Save(stream);
		}

		private void Load(XDocument xDocument)
		{
			// Clearing first makes Load a replacement, not a merge: loading the same file twice
			// gives one copy of each element.
			Elements.Clear();
			// An empty document leaves the library empty. Element names not found in the registry
			// come back as null and are skipped.
			xDocument.Root.IfNotNull((XElement xRoot) => Elements.AddItems(xRoot.Elements().Select(LoadElement).Where(x => x != null)));
		}

		private static MnemoSchemeElement LoadElement(XElement xElement)
		{
			// The XML element name is the registry type id written by SaveElement, so the two
			// methods must use the same registry for a file to round-trip.
			var element = MnemoSchemeElementRegistry.CreateElementInstance(xElement.Name.ToString());
			if (null == element) return null;
			// Numbers are parsed with the invariant culture to match SaveElement; X="15" gives 15,
			// and 0 is the fallback passed to Maybe. A value that is not an integer makes
			// Int32.Parse throw, which aborts the whole Load.
			element.X = xElement.Attribute("X").Maybe(x => Int32.Parse(x.Value, CultureInfo.InvariantCulture), 0);
			element.Y = xElement.Attribute("Y").Maybe(x => Int32.Parse(x.Value, CultureInfo.InvariantCulture), 0);
			element.RotationAngle = xElement.Attribute("RotationAngle")
				.Maybe(x => Int32.Parse(x.Value, CultureInfo.InvariantCulture), 0);
			element.Tag = xElement.Attribute("Tag").Maybe(x => x.Value);
			element.IfIs((LineElement lineElement) =>
			{
				lineElement.Length = xElement.Attribute("Length")
				.Maybe(x => Int32.Parse(x.Value, CultureInfo.InvariantCulture), 0);
			})
			.IfIs((BusElement busElement) =>
			{
				busElement.Length = xElement.Attribute("Length")
				.Maybe(x => Int32.Parse(x.Value, CultureInfo.InvariantCulture), 0);
			})
			.IfIs((BorderlessBlackRectangle borderlessRect) =>
			{
				borderlessRect.Width = xElement.Attribute("Width")
				.Maybe(x => Int32.Parse(x.Value, CultureInfo.InvariantCulture), 0);
				borderlessRect.Height = xElement.Attribute("Height")
				.Maybe(x => Int32.Parse(x.Value, CultureInfo.InvariantCulture), 0);
			})
			.IfIs((BorderlessRectangle borderlessRect) =>
			{
				borderlessRect.Width = xElement.Attribute("Width")
				.Maybe(x => Int32.Parse(x.Value, CultureInfo.InvariantCulture), 0);
				borderlessRect.Height = xElement.Attribute("Height")
				.Maybe(x => Int32.Parse(x.Value, CultureInfo.InvariantCulture), 0);
			})
			.IfIs((UserElement userElement) =>
			{
				xElement.Element("Elements").IfNotNull((XElement xElements) =>
				{
					// A dialog element's existing children are dropped so that only the children
					// from the file remain.
					if (userElement is DialogElement) userElement.Elements.RemoveAll(x => true);
					// Unknown child names yield null entries, which are skipped.
					foreach (var element2 in xElements.Elements().Select(LoadElement).Where(x => x != null))
						userElement.Elements.Add(element2);

					// Reload runs only after every child has been added, so it sees the complete
					// list.
					userElement.IfIs((DialogElement dialogElement) => dialogElement.Reload());
				});
			})
			.IfIs((LabelElement labelElement) =>
			{
				labelElement.Text = xElement.Attribute("Text").Maybe(x => x.Value);
				labelElement.FontSize = xElement.Attribute("FontSize")
				.Maybe(x => Double.Parse(x.Value, CultureInfo.InvariantCulture), 0.0);
				// TextColorString is assigned only when the attribute is present; otherwise the
				// element keeps the color it already had.
				var textColorString = xElement.Attribute("TextColor").Maybe(x => x.Value);
				if (textColorString != null)
				{
					labelElement.TextColorString = textColorString;
				}
			})
			.IfIs((UserImageElement userImageElement) =>
			{
				userImageElement.Width = xElement.Attribute("Width").Maybe(x => int.Parse(x.Value), 0);
				userImageElement.Height = xElement.Attribute("Height").Maybe(x => int.Parse(x.Value), 0);
				userImageElement.ReloadImage(xElement.Attribute("ImagePath").Maybe(x => x.Value));
			})
			.IfIs((UserDynamicElement userDynamicElement) =>
			{
				userDynamicElement.Width = xElement.Attribute("Width").Maybe(x => int.Parse(x.Value), 0);
				userDynamicElement.Height = xElement.Attribute("Height").Maybe(x => int.Parse(x.Value), 0);
				// Signals are created before the states are read, because each state's activation
				// condition looks signals up by index in Signals.
				var signalCount = xElement.Attribute("SignalCount").Maybe(x => int.Parse(x.Value), 0);
				signalCount.Times(() => userDynamicElement.AddSignal());
				xElement.Element("States").IfNotNull((XElement xStates) => 
					xStates.Elements("State").Each(xState =>
					{
						var state = userDynamicElement.AddState();
						xState.Element("Elements").IfNotNull((XElement xElements) =>
							xElements.Elements().Select(LoadElement).Where(x => x != null).Each(state.AddElement));
						xState.Element("ActivationCondition").IfNotNull((XElement xActivationCondition) =>
							xActivationCondition.Elements("Signal").Each((XElement xSignal) =>
							{
								// With SignalCount="3", valid indexes are 0 to 2; Index="5", or a
								// missing Index (fallback -1), is skipped without error.
								var index = xSignal.Attribute("Index").Maybe(x => int.Parse(x.Value), -1);
								if (index.InRange(0, userDynamicElement.Signals.Count - 1))
								{
									var signal = userDynamicElement.Signals[index];
									// Any non-zero number counts as true, so "1" and "2" both
									// switch the signal on and "0" switches it off; SaveElement
									// writes only 1 or 0.
									var value = int.Parse(xSignal.Value);
									state.ActivarionCondition.SetValueOfSignal(signal, value != 0);
								}
							}));
					}));
			});

			return element;
		}

		private void SaveImage(String filePath, MnemoSchemeElement element)
		{
			// Null children are skipped. Otherwise the method recurses through user elements and
			// dynamic-element states.
			if (null == element) return;
			element.IfIs((UserElement userElement) =>
			{
				foreach (var childElement in userElement.Elements)
				{
					SaveImage(filePath, childElement);
				}
			});
			element.IfIs((UserDynamicElement userDynamicElement) =>
			{
				foreach (var state in userDynamicElement.States)
				{
					foreach (var childElement in state.Elements)
					{
						SaveImage(filePath, childElement);
					}
				}
			});
			element.IfIs((UserImageElement userImageElement) =>
			{
				// Images with no path, or whose source file no longer exists, are skipped instead
				// of failing the whole copy.
				if (String.IsNullOrEmpty(userImageElement.ImagePath) || !File.Exists(userImageElement.ImagePath))
					return;

				Common.Common.CopyFileWithClearAttributes(userImageElement.ImagePath,
					Path.Combine(filePath, userImageElement.ImageFileName), true);
			});
		}

		private XDocument Save()
		{
			return new XDocument(new XElement("UserLibrary", Elements.Select(SaveElement).ToArray()));
		}

		/// <summary>
		///     		Реализация сохранения: конвертация объекта в XML.
		/// 		</summary>
		private static XElement SaveElement(MnemoSchemeElement element)
		{
			// X, Y and RotationAngle are always written, so LoadElement never needs its fallback
			// for files made here.
			var xElement = new XElement(MnemoSchemeElementRegistry.GetElementTypeId(element),
			                                 new XAttribute("X", element.X.ToString(CultureInfo.InvariantCulture)),
			                                 new XAttribute("Y", element.Y.ToString(CultureInfo.InvariantCulture)),
			                                 new XAttribute("RotationAngle",
			                                                element.RotationAngle.ToString(CultureInfo.InvariantCulture)));
			// A null Tag is written as no attribute at all, which keeps it apart from an empty
			// Tag.
			if (element.Tag != null) xElement.Add(new XAttribute("Tag", element.Tag));
			element.IfIs((LineElement lineElement) => xElement.Add(new XAttribute("Length", lineElement.Length.ToString(CultureInfo.InvariantCulture))));
			element.IfIs((BusElement busElement) => xElement.Add(new XAttribute("Length", busElement.Length.ToString(CultureInfo.InvariantCulture))));
			element.IfIs((BorderlessRectangle rectElement) =>
			{
				xElement.Add(new XAttribute("Width", rectElement.Width.ToString(CultureInfo.InvariantCulture)));
				xElement.Add(new XAttribute("Height", rectElement.Height.ToString(CultureInfo.InvariantCulture)));
			});
			element.IfIs((BorderlessBlackRectangle rectElement) =>
			{
				xElement.Add(new XAttribute("Width", rectElement.Width.ToString(CultureInfo.InvariantCulture)));
				xElement.Add(new XAttribute("Height", rectElement.Height.ToString(CultureInfo.InvariantCulture)));
			});
			element.IfIs((LabelElement labelElement) =>
			{
				xElement.Add(new XAttribute("Text", labelElement.Text));
				xElement.Add(new XAttribute("FontSize", labelElement.FontSize.ToString(CultureInfo.InvariantCulture)));
				xElement.Add(new XAttribute("TextColor", labelElement.TextColorString));
			});
			element.IfIs((UserElement userElement) =>
			{
				var xElements = new XElement("Elements");
				xElement.Add(xElements);
				// DialogElement children with an empty Tag are removed from the live object during
				// save, not only left out of the XML. A child with a null Tag is kept.
				if (element is DialogElement) (element as DialogElement).Elements.RemoveAll(x => String.Empty.Equals(x.Tag));
				foreach (var element2 in userElement.Elements)
				{
					xElements.Add(SaveElement(element2));
				}
			});
			element.IfIs((UserDynamicElement userDynamicElement) =>
			{
				xElement.Add(
					new XAttribute("Width", element.Width.ToString(CultureInfo.InvariantCulture)),
					new XAttribute("Height", element.Height.ToString(CultureInfo.InvariantCulture)),
					new XAttribute("SignalCount", userDynamicElement.Signals.Count));
				var xStates = new XElement("States");
				xElement.Add(xStates);
				foreach (var state in userDynamicElement.States)
				{
					var xState = new XElement("State");
					xStates.Add(xState);
					var xElements = new XElement("Elements");
					xState.Add(xElements);
					foreach (var state_element in state.Elements)
					{
						xElements.Add(SaveElement(state_element));
					}
					var xActivationCondition = new XElement("ActivationCondition");
					xState.Add(xActivationCondition);
					// Every state gets one Signal entry per signal, in index order: with two
					// signals where only the second is active, the state holds Signal Index="0"
					// with value 0 and Signal Index="1" with value 1.
					for (var signalIndex = 0; signalIndex < userDynamicElement.Signals.Count; signalIndex++)
					{
						var signal = userDynamicElement.Signals[signalIndex];
						var xSignal = new XElement("Signal", state.ActivarionCondition.GetValueOfSignal(signal) ? 1 : 0);
						xActivationCondition.Add(xSignal);
						xSignal.Add(new XAttribute("Index", signalIndex));
					}
				}
			});
			// ImagePath stores only ImageFileName, the name under which SaveImageInDir copies the
			// file into its folder, not the full source path.
			element.IfIs((UserImageElement userImageElement) => xElement.Add(new XAttribute("Width", element.Width.ToString(CultureInfo.InvariantCulture)),
						new XAttribute("Height", element.Height.ToString(CultureInfo.InvariantCulture)),
						new XAttribute("ImagePath", userImageElement.ImageFileName)));

			return xElement;
		}
	}
}
