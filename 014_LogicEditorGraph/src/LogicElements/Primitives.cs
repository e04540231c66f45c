using System;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Melrevio.CZGLib;

namespace LogicEditor.Graph.LogicElements
{
	/// <summary>
	/// Примитивы (линия, прямоугольник, эллипс, текст).
	/// </summary>
	[Serializable]
	public class LogicSchemePrimitive : LogicSchemeObject
	{
		/// <summary>
		/// Тип примитива.
		/// </summary>
		public PrimitiveType PrimitiveType { get; set; }

		/// <summary>
		/// Копирование свойств из этого примитива в другой примитив.
		/// </summary>
		/// <param name="p">Другой примитив.</param>
		protected override void CopyPropertiesTo(LogicSchemeObject p)
		{
			base.CopyPropertiesTo(p);
			var prim = p as LogicSchemePrimitive;
			if (prim == null) return;
			prim.PrimitiveType = PrimitiveType;
		}

		#region Файл

		/// <summary>
		/// Загрузка с XML-узла.
		/// </summary>
		/// <param name="xmlNode">XML-узел, с которого загружаем.</param>
		public override void Load(XmlNode xmlNode)
		{
			base.Load(xmlNode);
			// The primitive type is read only when the node tag is this class's root tag.
			if (xmlNode.Name == GetXmlTagNameRoot())
			{
				PrimitiveType = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributePrimitiveType).AsEnum(PrimitiveType.None);
			}
		}
		/// <summary>
		/// Сохранение в XML-дерево.
		/// </summary>
		/// <param name="parentElement"> Узел родительского элемента, в который сохраняем.</param>
		public override XElement Save(XElement parentElement)
		{
			var locNode = base.Save(parentElement);
			locNode.SetAttributeValue(XmlAttributePrimitiveType, PrimitiveType);
			return locNode;
		}

		#endregion

		public override Rectangle[] GetCorners()
		{
			// Primitives expose no resize corner handles.
			return new Rectangle[0];
		}

		public LogicSchemePrimitive() { }
	}

	/// <summary>
	/// Прямоугольник.
	/// </summary>
	[Serializable]
	public class PrimRectangle : LogicSchemePrimitive
	{
		/// <summary>
		/// Координаты и размер прямоугольника.
		/// </summary>
		public Rectangle Rect { get { return new Rectangle(new Point(0, 0), Size); } }
		#region Методы из LogicSchemeObject
		/// <summary>
		/// Специальная функция, которая возвращает дополнительный регион для точного определения попадания в объект (ортогональные линии)
		/// </summary>
		/// <param name="emulation"></param>
		public override SimpleRegion GetRegion(bool emulation)
		{
			var region = base.GetRegion(emulation);
			region.Union(GetRectangleToDraw(emulation));
			return region;
		}
		#endregion


		/// <summary>
		/// Ctr.
		/// </summary>
		/// <param name="rectangle">Прямоугольник.</param>
		public PrimRectangle(Rectangle rectangle)
		{
			PrimitiveType = PrimitiveType.Rectangle;
			Location = new Point(rectangle.X, rectangle.Y);
			// Emulation position and size start out equal to the edit ones.
			EmulationLocation = Location;
			Size = new Size(rectangle.Width, rectangle.Height);
			EmulationSize = Size;
		}

		/// <summary>
		/// Создать копию объекта.
		/// </summary>
		/// <returns>Возвращает копию объекта.</returns>
		public override LogicSchemeObject Copy()
		{
			var prim = new PrimRectangle(new Rectangle(Location, Size));
			CopyPropertiesTo(prim);
			return prim;
		}

		private Rectangle GetRectangleToDraw(bool emulation)
		{
			var rect = Rect;
			var absoluteLocation = emulation ? GetAbsoluteEmulationLocation() : GetAbsoluteLocation();
			rect.X = absoluteLocation.X + (int)Math.Round(rect.X * ScaleX);
			rect.Y = absoluteLocation.Y + (int)Math.Round(rect.Y * ScaleY);
			rect.Width = (int)Math.Round(rect.Width * ScaleX);
			rect.Height = (int)Math.Round(rect.Height * ScaleY);
			CorrectSize(ref rect);
			// One pixel is taken off the right and bottom edges because DrawRectangle draws the
			// outline one pixel past the given width and height.
			return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right - 1, rect.Bottom - 1);
		}
		/// <summary>
		/// Рисует на canvas в масштабе масштаб, чем является объект - графический примитив.
		/// </summary>
		/// <param name="rectangle"></param>
		public override void Draw(Rectangle rectangle)
		{
			if (Canvas == null)
				return;


			Canvas.DrawRectangle(Pen, GetRectangleToDraw(false));

		}

		#region Файл
		/// <summary>
		/// Сохранение в XML-дерево.
		/// </summary>
		/// <param name="parentElement"> Узел родительского элемента, в который сохраняем.</param>
		public override XElement Save(XElement parentElement)
		{

			var locNode = base.Save(parentElement);

			XElement myLocNode = new XElement(XmlTagNameRect);

			myLocNode.SetAttributeValue(XmlAttributeRectX, Rect.X);
			myLocNode.SetAttributeValue(XmlAttributeRectY, Rect.Y);
			myLocNode.SetAttributeValue(XmlAttributeRectW, Rect.Width);
			myLocNode.SetAttributeValue(XmlAttributeRectH, Rect.Height);
			locNode.Add(myLocNode);
			return locNode;
		}
		/// <summary>
		/// Загрузка с XML-узла.
		/// </summary>
		/// <param name="xmlNode">XML-узел, с которого загружаем.</param>
		public override void Load(XmlNode xmlNode)
		{
			base.Load(xmlNode);
			// Rect is not read back here; it follows Size.
			EmulationLocation = Location;
		}

		public override string GetXmlTagNameRoot() { return XmlTagNameRoot; }

		#endregion

		#region XML

		private const string XmlTagNameRect = "Rect";
		private const string XmlAttributeRectX = "X";
		private const string XmlAttributeRectY = "Y";
		private const string XmlAttributeRectW = "Width";
		private const string XmlAttributeRectH = "Height";
		#endregion
	}

	/// <summary>
	/// Окружность.
	/// </summary>
	[Serializable]
	public class PrimCircle : LogicSchemePrimitive
	{
		#region Методы из LogicSchemeObject
		/// <summary>
		/// Специальная функция, которая возвращает дополнительный регион для точного определения попадания в объект (ортогональные линии)
		/// </summary>
		/// <param name="emulation"></param>
		public override SimpleRegion GetRegion(bool emulation)
		{
			var region = base.GetRegion(emulation);
			region.Union(GetEllipseToDraw(emulation));
			return region;
		}
		#endregion
		/// <summary>
		/// Координаты и размер окружности.
		/// </summary>
		public Rectangle Rect;

		/// <summary>
		/// Ctr.
		/// </summary>
		/// <param name="rectangle">Координаты и размер окружности.</param>
		public PrimCircle(Rectangle rectangle)
		{
			PrimitiveType = PrimitiveType.Circle;
			Location = new Point(rectangle.X, rectangle.Y);
			EmulationLocation = Location;
			Size = new Size(rectangle.Width, rectangle.Height);
			EmulationSize = Size;
			Rect = new Rectangle(new Point(0, 0), Size);
		}

		/// <summary>
		/// Создать копию объекта.
		/// </summary>
		/// <returns>Возвращает копию объекта.</returns>
		public override LogicSchemeObject Copy()
		{
			var prim = new PrimCircle(new Rectangle(Location, Size))
			{
				Rect = Rect,
			};
			CopyPropertiesTo(prim);
			return prim;
		}

		private Rectangle GetEllipseToDraw(bool emulation)
		{
			var rect = Rect;
			var absoluteLocation = emulation ? GetAbsoluteEmulationLocation() : GetAbsoluteLocation();
			// The ellipse uses the smaller of the two scales so it stays a circle, and it is
			// centred vertically by half the unused height.
			double scale = (ScaleX < ScaleY) ? ScaleX : ScaleY;
			rect.X = absoluteLocation.X + (int)Math.Round(rect.X * ScaleX);
			rect.Y = absoluteLocation.Y + (int)Math.Round((rect.Y * ScaleY) + (rect.Height * 0.5 * (ScaleY - scale)));
			rect.Width = (int)Math.Round(rect.Width * scale);
			rect.Height = (int)Math.Round(rect.Height * scale);
			CorrectSize(ref rect);
			// Shrunk by one pixel for the same outline reason as the rectangle.
			rect.Height -= 1;
			rect.Width -= 1;
			return rect;
		}


		/// <summary>
		/// Рисует на canvas в масштабе масштаб, чем является объект - графический примитив.
		/// </summary>
		/// <param name="rectangle"></param>
		public override void Draw(Rectangle rectangle)
		{
			if (Canvas == null)
				return;
			Canvas.DrawEllipse(Pen, GetEllipseToDraw(false));

		}
		public override string GetXmlTagNameRoot() { return XmlTagNameRoot; }
		#region Файл
		/// <summary>
		/// Сохранение в XML-дерево.
		/// </summary>
		/// <param name="parentElement"> Узел родительского элемента, в который сохраняем.</param>
		public override XElement Save(XElement parentElement)
		{
			var locNode = base.Save(parentElement);
			var myLocNode = new XElement(XmlTagNameRect);

			myLocNode.SetAttributeValue(XmlAttributeRectX, Rect.X.ToString());
			myLocNode.SetAttributeValue(XmlAttributeRectY, Rect.Y.ToString());
			myLocNode.SetAttributeValue(XmlAttributeRectW, Rect.Width.ToString());
			myLocNode.SetAttributeValue(XmlAttributeRectH, Rect.Height.ToString());
			locNode.Add(myLocNode);
			return locNode;
		}
		/// <summary>
		/// Загрузка с XML-узла.
		/// </summary>
		/// <param name="xmlNode">XML-узел, с которого загружаем.</param>
		public override void Load(XmlNode xmlNode)
		{
			base.Load(xmlNode);
			foreach (XmlNode node in xmlNode.ChildNodes)
				if (node.Name == XmlTagNameRect)
				{
					// X and Y are read by literal names that must stay the same as the Save
					// constants.
					Rect = new Rectangle(Convert.ToInt32(node.Attributes.GetNamedItem("X").Value),
					Convert.ToInt32(node.Attributes.GetNamedItem("Y").Value),
					Convert.ToInt32(node.Attributes.GetNamedItem(XmlAttributeRectW).Value),
					Convert.ToInt32(node.Attributes.GetNamedItem(XmlAttributeRectH).Value));
				}
			EmulationLocation = Location;
		}
		#endregion

		#region XML

		private const string XmlTagNameRect = "Rect";
		private const string XmlAttributeRectX = "X";
		private const string XmlAttributeRectY = "Y";
		private const string XmlAttributeRectW = "Width";
		private const string XmlAttributeRectH = "Height";
		#endregion
	}

	/// <summary>
	/// Текст.
	/// </summary>
	[Serializable]
	public class PrimText : LogicSchemePrimitive
	{
		/// <summary>
		/// Координаты и размер поля текста.
		/// </summary>
		public Rectangle Rect;

		#region Методы из LogicSchemeObject
		/// <summary>
		/// Специальная функция, которая возвращает дополнительный регион для точного определения попадания в объект (ортогональные линии)
		/// </summary>
		/// <param name="emulation"></param>
		public override SimpleRegion GetRegion(bool emulation)
		{
			var region = base.GetRegion(emulation);
			region.Union(GetRectangleToDrawText(emulation));
			return region;
		}
		#endregion

		#region Переменные и свойства.

		private string m_Text = "";
		/// <summary>
		/// Текст для вывода.
		/// </summary>
		public string Text { get { return m_Text; } set { m_Text = value; } }

		/// <summary>
		/// Флаг признака многострочного текста.
		/// </summary>
		public bool MultiLine;

		/// <summary>
		/// Разделитель надписей при многострочном тексте.
		/// </summary>
		public string Separator = ";";

		#endregion


		/// <summary>
		/// Ctr.
		/// </summary>
		/// <param name="canvas">Канва для рисования.</param>
		/// <param name="rectangle">Границы текста.</param>
		/// <param name="text">Текст.</param>
		public PrimText(Graphics canvas, Rectangle rectangle, string text)
		{
			PrimitiveType = PrimitiveType.Text;
			Canvas = canvas;
			Location = new Point(rectangle.X, rectangle.Y);
			EmulationLocation = Location;

			// Width is estimated as point size times the number of characters, not measured; the
			// text must not be null.
			Size = new Size((int)Math.Round(Font.SizeInPoints * text.Length), Font.Height);
			EmulationSize = Size;
			Rect = new Rectangle(new Point(0, 0), Size);

			Text = text;

			// Uses the same estimate as GetMinimumSize, truncated instead of rounded.
			MinimumSize = new Size((int)(Font.SizeInPoints * Text.Length), Font.Height);
		}

		/// <summary>
		/// Ctr.
		/// </summary>
		/// <param name="canvas">Канва для рисования.</param>
		/// <param name="rectangle">Границы текста.</param>
		/// <param name="text">Текст.</param>
		/// <param name="multiline">Признак многострочностии.</param>
		/// <param name="separator">Разделитель многострочного текста.</param>
		public PrimText(Graphics canvas, Rectangle rectangle, string text, bool multiline, string separator)
			: this(canvas, rectangle, text)
		{
			MultiLine = multiline;
			Separator = separator;
		}

		/// <summary>
		/// Определение внешнего вида текста.
		/// </summary>
		/// <param name="font">Шрифт.</param>
		/// <param name="color">Цвет.</param>
		/// <param name="text">Текст для вывода.</param>
		public void SetTextProperties(Font font, Color color, string text)
		{
			Text = text;
			// Text is drawn with a brush built from this pen's color.
			Pen = new Pen(color);
			Font = font;
		}

		/// <summary>
		/// Создать копию объекта.
		/// </summary>
		/// <returns>Возвращает копию объекта.</returns>
		public override LogicSchemeObject Copy()
		{
			var prim = new PrimText(Canvas, new Rectangle(Location, Size), Text, MultiLine, Separator);
			CopyPropertiesTo(prim);
			// Rect is copied after construction because the constructor rebuilds it from the text
			// length.
			prim.Rect = Rect;
			return prim;
		}
		private Rectangle GetRectangleToDrawText(bool emulation)
		{
			var rect = Rect;
			var absoluteLocation = emulation ? GetAbsoluteEmulationLocation() : GetAbsoluteLocation();
			rect.X = absoluteLocation.X + (int)Math.Round(rect.X * ScaleX);
			rect.Y = absoluteLocation.Y + (int)Math.Round(rect.Y * ScaleY);
			rect.Width = (int)Math.Round(rect.Width * ScaleX);
			rect.Height = (int)Math.Round(rect.Height * ScaleY);
			CorrectSize(ref rect);
			return rect;
		}
		/// <summary>
		/// Рисует на canvas в масштабе масштаб, чем является объект - графический примитив.
		/// </summary>
		/// <param name="rectangle"></param>
		public override void Draw(Rectangle rectangle)
		{
			if (Canvas == null)
				return;

			var rect = GetRectangleToDrawText(false);

			// Multiline text is split by Separator and drawn in copy-pen mode.
			if (MultiLine)
				GDIMethods.DrawXorMultiline(Canvas, Pen, Font, rect.Left, rect.Top, rect.Width, rect.Height, Text,
					Separator, 1, false, GDIMethods.R2_COPYPEN);
			else
			{
				using (var s = new SolidBrush(Pen.Color))
					Canvas.DrawString(Text, Font, s, rect);
			}
		}

		#region Файл
		public override string GetXmlTagNameRoot()
		{
			return XmlTagNameRoot;
		}

		/// <summary>
		/// Сохранение в XML-дерево.
		/// </summary>
		/// <param name="parentElement"> Узел родительского элемента, в который сохраняем.</param>
		public override XElement Save(XElement parentElement)
		{
			var locNode = base.Save(parentElement);

			var myLocNode = new XElement(XmlTagNameRect);
			myLocNode.SetAttributeValue(XmlAttributeRectX, Rect.X.ToString());
			myLocNode.SetAttributeValue(XmlAttributeRectY, Rect.Y.ToString());
			myLocNode.SetAttributeValue(XmlAttributeRectW, Rect.Width.ToString());
			myLocNode.SetAttributeValue(XmlAttributeRectH, Rect.Height.ToString());
			locNode.Add(myLocNode);

			locNode.SetAttributeValue(XmlAttributeText, Text);
			locNode.SetAttributeValue(XmlAttributeMultiline, MultiLine.ToString());
			locNode.SetAttributeValue(XmlAttributeSeparator, Separator);
			return locNode;
		}

		/// <summary>
		/// Загрузка с XML-узла.
		/// </summary>
		/// <param name="xmlNode">XML-узел, с которого загружаем.</param>
		public override void Load(XmlNode xmlNode)
		{
			base.Load(xmlNode);
			// Text, Multiline and Separator must be present in the XML, or loading fails.
			Text = xmlNode.Attributes.GetNamedItem(XmlAttributeText).Value;
			MultiLine = Convert.ToBoolean(xmlNode.Attributes.GetNamedItem(XmlAttributeMultiline).Value);
			Separator = xmlNode.Attributes.GetNamedItem(XmlAttributeSeparator).Value;
			foreach (XmlNode node in xmlNode.ChildNodes)
				if (node.Name == XmlTagNameRect)
				{
					Rect = new Rectangle(Convert.ToInt32(node.Attributes.GetNamedItem("X").Value),
					Convert.ToInt32(node.Attributes.GetNamedItem("Y").Value),
					Convert.ToInt32(node.Attributes.GetNamedItem(XmlAttributeRectW).Value),
					Convert.ToInt32(node.Attributes.GetNamedItem(XmlAttributeRectH).Value));
				}
			EmulationLocation = Location;
		}
		#endregion
		/// <summary>
		/// Возвращает минимальный размер.
		/// </summary>
		protected override Size GetMinimumSize()
		{
			return new Size((int)(Text.Length * Font.SizeInPoints), Font.Height);
		}
		#region XML

		private const string XmlAttributeText = "Text";
		private const string XmlTagNameRect = "Rect";
		private const string XmlAttributeRectX = "X";
		private const string XmlAttributeRectY = "Y";
		private const string XmlAttributeRectW = "Width";
		private const string XmlAttributeRectH = "Height";
		private const string XmlAttributeMultiline = "Multiline";
		private const string XmlAttributeSeparator = "Separator";
		#endregion
	}
}
