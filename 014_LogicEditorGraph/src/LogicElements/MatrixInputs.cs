using System;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using static System.Xml.Linq.Extensions;
using Melrevio.CZGLib;

namespace LogicEditor.Graph.LogicElements
{
	/// <summary>
	/// Матричные входы.
	/// </summary>
	[Serializable]
	public class MatrixInputs : BoxBorderLogicalElement
	{
		#region Поля и свойства

		/// <summary>
		/// Слово, связанное с элементом.
		/// </summary>
		public int Word;

		/// <summary>
		/// Виртуальное свойство, возвращающее префикс для меток входов
		/// </summary>
		protected virtual string ImputPrefix
		{
			get { return "I"; }
		}

		/// <summary>
		/// Ссылка на CzgMatrix соответствующую этому элементу
		/// </summary>
		public Melrevio.CZGLib.CZGConceptModel.Matrix.ICzgMatrix CzgMatrix { get; set; }

		/// <summary>
		/// Минимальный размер первого пустого столбца в пикселях.
		/// </summary>
		protected const int EmptyColumnFirstMinWidth = 16;
		/// <summary>
		/// Минимальный размер второго пустого столбца в пикселях.
		/// </summary>
		protected const int EmptyColumnSecondMinWidth = 30;
		/// <summary>
		/// Минимальный размер столбца с номером вывода в пикселях.
		/// </summary>
		protected const int NumberColumnMinWidth = 16;
		/// <summary>
		/// Минимальный размер столбца с именем вывода в пикселях.
		/// </summary>
		protected const int NameColumnMinWidth = 176;

		/// <summary>
		/// Натуральная процентная длина первой линии.
		/// </summary>
		public double Line1PerCent { get { return 0.13; } }
		/// <summary>
		/// Натуральная процентная длина второй линии.
		/// </summary>
		public double Line2PerCent { get { return 0.06; } }
		/// <summary>
		/// Натуральная процентная длина третьей линии.
		/// </summary>
		public double Line3PerCent { get { return 0.68; } }
		/// <summary>
		/// Натуральная процентная длина четвертой линии.
		/// </summary>
		public double Line4Percent { get { return 0.13; } }
		/// <summary>
		/// Процент сдвига начала отсчета на X при отображении.
		/// </summary>
		public double MinimScalex = 0.5;
		/// <summary>
		/// Метки для входов в одну строку, разделённые запятыми
		/// </summary>
		public string Labels = string.Empty;

		#endregion

		/// <summary>
		/// The box is widened by SpaceValue on each side (shifted left once, so doubled) before the
		/// base lays it out; a new element always starts with one input.
		/// </summary>
		public MatrixInputs(Point location, Size boxsize)
			: base(location, Size.Add(boxsize, new Size(SpaceValue << 1, 0)))
		{
			Name = "MatrixInputs";
			ElementType = ElementType.MatrixInputs;

			AddInput();
		}

		/// <summary>
		/// Добавить вход, а так же присвоить метку
		/// </summary>
		/// <param name="label">Имя входа</param>
		/// <param name="bitnumber">Бит данного входа</param>
		/// <param name="inoutname">Имя вхуда/выхода (достаточно на первом входе задать)</param>
		/// <param name="inoutnumber">Номер входа/выхода</param>
		/// <returns>Созданный вход</returns>
		public BlockConnector AddInput(string label = "", int bitnumber = -1, string inoutname = "", int inoutnumber = -1)
		{
			BlockConnector bc = base.AddInput();
			bc.Label = label;
			bc.BitNumber = bitnumber;
			bc.InOutName = inoutname;
			bc.InOutNumber = inoutnumber;
			return bc;
		}

		public BlockConnector InsertInput(int index, string name, bool relocateAndResize = true)
		{
			// Index may equal Inputs.Count, which appends at the end.
			if (index < 0 || index > Inputs.Count)
				throw new ArgumentOutOfRangeException("index");

			BlockConnector blockConnector = InsertInput(index, relocateAndResize);
			blockConnector.InOutName = name;
			return blockConnector;
		}

		/// <summary>
		/// Удаление выхода (обертка, чтобы можно было использовать метод родителя, не смещая аргументов)
		/// </summary>
		/// <param name="connector">Соединитель для удаления</param>
		/// <param name="isUpdateConnectors"></param>
		public void RemoveInput(BlockConnector connector, bool isUpdateConnectors = true)
		{
			base.RemoveConnector(connector, isUpdateConnectors);
		}

		/// <summary>
		/// Определяет, соответствует ли элемент params этому созданному элементу.
		/// Предназначен для проверки элементов на схеме.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public override bool ParamsEqual(LogicalElement element)
		{
			// Equal only when the other element is also MatrixInputs and the base parameters
			// match.
			return element is MatrixInputs && base.ParamsEqual(element);
		}

		/// <summary>
		/// Установка высоты.
		/// </summary>
		/// <param name="height">Желаемая высота.</param>
		protected override void SetHeight(int height)
		{
			base.SetHeight(height);
			// Border may be null while the base constructor is still running.
			if (Border != null)
				Border.Height = height;
		}

		/// <summary>
		/// Создать копию объекта.
		/// </summary>
		/// <returns>Возвращает копию объекта.</returns>
		public override LogicSchemeObject Copy()
		{
			var prim = new MatrixInputs(Point.Empty, Size.Empty);
			CopyPropertiesTo(prim);
			// Labels and Word are not handled by CopyPropertiesTo, so they are copied here.
			prim.Labels = Labels;
			prim.Word = this.Word;
			return prim;
		}

		/// <summary>
		/// Рисует на canvas, чем является объект - графический примитив.
		/// </summary>
		/// <param name="rectangle"></param>
		public override void Draw(Rectangle rectangle)
		{
			if (Canvas == null)
				return;

			Border.Draw(rectangle);

			var activeinps = Inputs.Where(x => x.VisibleOutput).ToList();
			Brush brush = Pen.Brush;
			int countinp = activeinps.Count;
			Point loc = Border.GetAbsoluteLocation();
			int xbase = loc.X;
			int ybase = loc.Y;
			int sizewidth = (int)Math.Round(Border.Width * ScaleX);
			int sizeheight = (int)Math.Round(Border.Height * ScaleY);

			// With no visible inputs this is a division by zero; the result is not used because
			// drawing stops after the three column lines.
			double singleheight = (double)sizeheight / countinp;
			//Размер заголовка блока
			SizeF headerSize = Canvas.MeasureString(Name, CaptionFont);
			//вывод заголовка
			Canvas.DrawString(Name, CaptionFont, brush, (int)Math.Round(xbase + sizewidth / 2d - headerSize.Width / 2d), ybase - CaptionFont.Height - 1);

			//размер одной строки всякой
			SizeF sizeonetext = Canvas.MeasureString(ImputPrefix + activeinps.Count, Font);
			// First column fits the widest "I<n>" label plus one pixel, at least 16 px, but never
			// more than 13% of the width. Example: width 400 gives a cap of 52 px.
			double line1size =
				Math.Min(Math.Max(sizeonetext.Width + 1, EmptyColumnFirstMinWidth), sizewidth * Line1PerCent);
			float maxNameElementSize = activeinps.Any() ? activeinps.Max(item => Canvas.MeasureString(item.InOutName, Font).Width) : 0;
			// Name column fits the longest name plus 3 px, at least 176 px and at least 68% of the
			// width, capped so the two empty columns keep their 16 and 30 px minimums.
			double line3size = Math.Min(Math.Max(Math.Max(maxNameElementSize + 3, NameColumnMinWidth),
				sizewidth * Line3PerCent), sizewidth - line1size - EmptyColumnFirstMinWidth - EmptyColumnSecondMinWidth);
			// The leftover width is split between the second and fourth columns in the ratio 0.06
			// : 0.13. Example: 100 px left gives about 31.6 px to the second column.
			double line2size = (sizewidth - line1size - line3size) / (Line2PerCent + Line4Percent) * Line2PerCent;

			int outbase = ybase + sizeheight - 1;
			double linestart = xbase + line1size;
			int _xl = (int)Math.Round(linestart);
			Canvas.DrawLine(Pen, _xl, ybase, _xl, outbase); //Первая линия

			double linew2start = linestart + line2size;
			int _xlw2 = (int)Math.Round(linew2start);
			Canvas.DrawLine(Pen, _xlw2, ybase, _xlw2, outbase); //вторая линия

			double line3start = (linew2start + line3size);
			int _xl3 = (int)Math.Round(line3start);
			Canvas.DrawLine(Pen, _xl3, ybase, _xl3, outbase); //третья линия

			// The column lines are drawn even with no inputs, then the rows are skipped.
			if (countinp <= 0)
				return;

			double ystart = ybase;
			double texthalfheight = 1 + (singleheight - sizeonetext.Height) / 2;
			int firstidx = 0;
			// For a partial repaint, start from the row under the top of the invalidated
			// rectangle, clamped to the valid row range.
			if (rectangle.Y >= ybase) //Если обновляется нижняя граница начинаем не с первой 
			{
				firstidx = (int)Math.Floor(((rectangle.Y - ybase - 1) / singleheight));
				if (firstidx < 0)
					firstidx = 0;
				else if (firstidx >= countinp)
					firstidx = countinp - 1;
			}

			int filalidx = countinp - 1;
			// When the invalidated rectangle ends inside the box, stop at the row under its bottom
			// edge instead of drawing every row.
			if (rectangle.Bottom <= ybase + sizeheight) //Если обновляется верхняя граница рисуем до последнего
			{
				filalidx = (int)Math.Floor(((rectangle.Bottom - ybase) / singleheight));
				if (filalidx >= countinp)
					filalidx = countinp - 1;
			}

			// If the update area gives an end above the start, at least the start row is drawn.
			if (filalidx < firstidx) //В случае копирования от любого блока надо рисовать до конца
				filalidx = firstidx;
			ystart += singleheight * firstidx;

			//Первый символ
			int xtext = xbase + 1;
			// Names start two pixels right of the second column line.
			int xtext2 = _xlw2 + 2;

			for (int i = firstidx; i <= filalidx; i++)
			{
				//Надписи
				var input = activeinps[i];
				int textstartdraw = (int)Math.Round(ystart + texthalfheight);
				// The row separator is rounded up so it never overlaps the text line above it.
				int liney = (int)Math.Ceiling(ystart);
				Canvas.DrawString(ImputPrefix + (i + 1), Font, brush, xtext, textstartdraw);

				//Надпись
				Canvas.DrawString(input.InOutName, Font, brush, xtext2, textstartdraw);
				Canvas.DrawLine(Pen, xbase, liney, _xl3, liney);
				ystart += singleheight;
			}
			//Рисуем все входные разъемы
			var outs = Primitives.OfType<BlockConnector>().Where(x => x.VisibleOutput).OrderBy(x => x.InOutNumber)
				.ToList();
			for (int i = firstidx; i <= filalidx; i++)
				outs[i].Draw(rectangle);
		}

		/// <summary>
		/// Возвращает минимальный размер.
		/// </summary>
		protected override Size GetMinimumSize()
		{
			var minimumSize = base.GetMinimumSize();
			if (Canvas == null)
				return minimumSize;

			#region Расчет SIze в пирселях
			// Uses the fixed "I" prefix and counts all inputs, visible or not, unlike Draw.
			SizeF sizeonetext = Canvas.MeasureString("I" + Inputs.Count, Font);
			float line1size = Math.Max(sizeonetext.Width + 1, EmptyColumnFirstMinWidth);

			float maxNameSize = Inputs.Any() ? Inputs.Max(item =>
														  Canvas.MeasureString(item.InOutName, Font).Width)
											: 0;
			float line3size = Math.Max(maxNameSize + 3, NameColumnMinWidth);
			#endregion

			//Проверка, что размер не слишком маленкий
			int tempSize = (int)Math.Round((line1size + EmptyColumnFirstMinWidth + line3size + EmptyColumnSecondMinWidth) / Border.Width * Width);
			if (tempSize > minimumSize.Width) minimumSize.Width = tempSize;
			//Высоту можно менять на все минимально большую 
			//не проверяйте - размер высоты зависит от количества выводов, которые вы будете добавлять/удвлять

			return minimumSize;
		}

		/// <summary>
		/// Корректировка размера до минимально допустимого при его выходе за пределы.
		/// </summary>
		public void CorrectSize()
		{
			var size = new Size();
			CorrectSize(ref size);
			//0 - Меньше быть не может, надо указывать макс возможный индекс а не кол-во
			if (size.Width != Melrevio.CZGLib.Features.MinSize) EmulationSize = new Size(size.Width, EmulationSize.Height);

			//Проверка, что выходят за правую границу
			if (Border.Width + Border.Location.X > Width)
				Border.Width = Width - Border.Location.X;
			base.EndResize();
		}
		#region Работа с файлом
		private const string XmlAttributeNameLabels = "Labels";
		private const string XmlAttributeNameWord = "Word";

		/// <summary>
		/// Сохраняем в XML-дерево.
		/// </summary>
		/// <param name="parentElement"> Узел родительского элемента, в который сохраняем.</param>
		public override XElement Save(XElement parentElement)
		{
			var locNode = base.Save(parentElement);

			locNode.SetAttributeValue(XmlAttributeNameLabels, Labels);
			locNode.SetAttributeValue(XmlAttributeNameWord, Word);
			return locNode;
		}

		/// <summary>
		/// Загружаем с XML-дерева.
		/// </summary>
		/// <param name="xmlNode">XML-узел, с которого загружаем.</param>
		public override void Load(XmlNode xmlNode)
		{
			base.Load(xmlNode);
			Labels = (string)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeNameLabels);
			// The attribute is read as a long and then narrowed to int.
			Word = (int)(long)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeNameWord);
		}
		#endregion
	}
}
