using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;

namespace LogicEditor.Graph.LogicElements
{
	/// <summary>
	/// Константная задержка на установку сигнала.
	/// </summary>
	[Serializable]
	public abstract class MonostableConstantBase : LogicalFunction
	{
		#region Поля и свойства

		/// <summary>
		/// Допустимость изменения значения уставки.
		/// </summary>
		public bool SettingChangeable { get; set; }

		/// <summary>
		/// Значение задержки.
		/// </summary>
		public double SettingValue { get; set; }

		/// <summary>
		/// Адрес хранения значения задержки.
		/// </summary>
		public WordAddress SettingValueAddress { get; set; }

		/// <summary>
		/// Адрес временных ячеек для реализации алгоритмов на дискретных процессорах
		/// </summary>
		public WordAddress TempVariableAddress { get; set; }

		#endregion

		/// <summary>
		/// Ctr.
		/// </summary>
		protected MonostableConstantBase()
		{
			// Every timer has exactly one direct input and one direct output; Emulate reads index
			// 0 of each.
			ElementNick = string.Empty;
			AddInput("", ConnectLineMode.Direct);
			AddOutput("", ConnectLineMode.Direct);

			ConfigVersion = "4.1.0.0";
			SettingChangeable = true;
		}

		/// <summary>
		/// Рисование.
		/// </summary>
		/// <param name="rectangle">В переопределенном методе не используется.</param>
		public override void Draw(Rectangle rectangle)
		{
			//При пока не соединенных входе/выходе рисуем
			base.Draw(rectangle);

			if (Canvas != null)
			{
				//Рисовалка периода
				var loc = Border.GetAbsoluteLocation();
				int xbase = loc.X;
				int ybase = loc.Y;
				int sizewidth = (int)Math.Round(Border.Width * ScaleX);
				int sizeheight = (int)Math.Round(Border.Height * ScaleY);
				// The pulse picture spans from a quarter of the height up to half the height, with
				// the raised part in the middle third of the width less a 4 px margin on each
				// side.
				double heightend = sizeheight * 0.25;
				int height2 = (int)Math.Round(ybase + heightend + heightend);
				int liney2 = (int)Math.Round(ybase + heightend);

				heightend = (sizewidth - 8) / 3.0;
				int xpul = xbase + 4;
				int pl1 = (int)Math.Round(xpul + heightend);
				int pl2 = (int)Math.Round(xpul + heightend + heightend);
				Canvas.DrawLine(Pen, xpul, height2, pl1, height2);
				Canvas.DrawLine(Pen, pl1, height2, pl1, liney2);
				Canvas.DrawLine(Pen, pl1, liney2, pl2, liney2);
				Canvas.DrawLine(Pen, pl2, liney2, pl2, height2);
				Canvas.DrawLine(Pen, pl2, height2, xpul + sizewidth - 8, height2);
				using (var fontforelement = new Font(Font.FontFamily, 7))
				{
					// The invariant culture keeps the decimal point the same on any system locale.
					string max2 = SettingValue.ToString(CultureInfo.InvariantCulture);
					var size1 = Canvas.MeasureString(max2, fontforelement);
					Canvas.DrawString(max2, fontforelement, Pen.Brush, (int)Math.Round(xbase + 0.5 * sizewidth - size1.Width / 2), ybase + sizeheight + 1);
				}
			}
		}

		#region Методы из LogicSchemeObject
		/// <summary>
		/// Специальная функция, которая возвращает дополнительный регион для точного определения попадания в объект.
		/// </summary>
		/// <param name="emulation"></param>
		public override SimpleRegion GetRegion(bool emulation)
		{
			var region = base.GetRegion(emulation);

			if (Canvas == null)
				return region;

			//Рисовалка периода
			var loc = emulation ? Border.GetAbsoluteEmulationLocation() : Border.GetAbsoluteLocation();
			int xbase = loc.X;
			int ybase = loc.Y;
			int sizewidth = (int)Math.Round(Border.Width * ScaleX);
			int sizeheight = (int)Math.Round(Border.Height * ScaleY);

			using (var fontforelement = new Font(Font.FontFamily, 7))
			{
				string max2 = SettingValue.ToString(CultureInfo.InvariantCulture);
				var size1 = Canvas.MeasureString(max2, fontforelement);

				// This rectangle must match where Draw places the setting text, so that clicking
				// on the value selects the element.
				var drawRect = new Rectangle((int)Math.Round(xbase + 0.5 * sizewidth - size1.Width / 2),//Эквивалентно Center
											 ybase + sizeheight + 1,
											 (int)Math.Ceiling(size1.Width),
											 (int)Math.Ceiling(size1.Height));

				region.Union(drawRect);

			}

			return region;
		}
		/// <summary>
		/// Создать копию объекта.
		/// </summary>
		/// <returns>Возвращает копию объекта.</returns>
		public override LogicSchemeObject Copy()
		{
			// Copy uses the runtime type, so every subclass needs a public parameterless
			// constructor.
			var prim = (LogicSchemeObject)Activator.CreateInstance(GetType());
			CopyPropertiesTo(prim);
			return prim;
		}

		protected override void CopyPropertiesTo(LogicSchemeObject prim)
		{
			base.CopyPropertiesTo(prim);
			var copiedPrim = prim as MonostableConstantBase;
			if (copiedPrim != null)
			{
				copiedPrim.SettingValue = SettingValue;
				copiedPrim.SettingChangeable = SettingChangeable;
			}
		}

		/// <summary>
		/// Загрузка с XML-узла.
		/// </summary>
		/// <param name="xmlNode">XML-узел, с которого загружаем.</param>
		public override void Load(System.Xml.XmlNode xmlNode)
		{
			base.Load(xmlNode);

			SettingValue = (double)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttrSettingValue);
			// A missing or unreadable index is loaded as -1.
			LogicElementIndex = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttrLogicElementIndex).AsInt32(-1);
		}
		public override System.Xml.Linq.XElement Save(System.Xml.Linq.XElement parentElement)
		{
			var locNode = base.Save(parentElement);
			locNode.SetAttributeValue(XmlAttrSettingValue, LogicPersistingHelper.Convert.ToString(SettingValue));
			locNode.SetAttributeValue(XmlAttrLogicElementIndex, LogicElementIndex);
			return locNode;
		}

		#endregion

		#region XML

		private const string XmlAttrSettingValue = "SettingValue";
		private const string XmlAttrLogicElementIndex = "LogicElementIndex";

		#endregion
	}
	/// <summary>
	/// Константная задержка на установление.
	/// </summary>
	[Serializable]
	public class MonostableConstant : MonostableConstantBase
	{
		#region Переменные
		private bool _generateOutput;   // true, когда генерируется выходной импульс
		private DateTime _generateOutputEndTime; // Время окончания импульса    
		private int _prevInputSignal = default(int);
		#endregion

		/// <summary>
		/// Ctr.
		/// </summary>
		public MonostableConstant()
		{
			CommonElementType = CommonElementType.MonostableConstant;
			Name = "TMOC";
		}

		/// <summary>
		/// В uРСАМВ реализован в виде обьекта CMonoStaticTimerRunto
		/// </summary>
		public override void Emulate()
		{
			int input = (int)Inputs[0].Signal;

			if (_generateOutput)
			{
				if (DateTime.Now >= _generateOutputEndTime)
				{
					_generateOutput = false;
					Outputs[0].SetSignalAndPropagate(0);
				}
			}
			else
			{
				// Only a rising edge (0 to non-zero) starts a pulse; input changes during a pulse
				// are ignored until it ends.
				if (_prevInputSignal == 0 && input != 0)
				{
					_generateOutput = true;
					// The pulse end is wall-clock time, so the pulse is cut on the first Emulate
					// call after the deadline, not at the exact moment.
					_generateOutputEndTime = DateTime.Now.AddSeconds(SettingValue * TimeScaleEmulation); //Уставка задана в секундах
					Outputs[0].SetSignalAndPropagate(1);
				}
			}

			_prevInputSignal = input;
		}
	}
	/// <summary>
	/// Константная задержка на установление с прерыванием.
	/// </summary>
	[Serializable]
	public class MonostableConstantInterrupted : MonostableConstantBase
	{
		#region Переменные
		private bool _generateOutput;   // true, когда генерируется выходной импульс
		private DateTime _generateOutputEndTime; // Время окончания импульса   
		private int _prevInputSignal = default(int);
		#endregion

		/// <summary>
		/// Ctr.
		/// </summary>
		public MonostableConstantInterrupted()
		{
			CommonElementType = CommonElementType.MonostableConstantInterrupted;
			Name = "TMOI";
		}

		/// <summary>
		/// В uРСАМВ реализован в виде обьекта CMonoStaticTimerWithmissbackRunto
		/// </summary>
		public override void Emulate()
		{
			float inputSignal = Inputs[0].Signal;

			if (_generateOutput)
			{
				// Unlike MonostableConstant, dropping the input to 0 cuts the pulse early.
				if (inputSignal == 0f || DateTime.Now >= _generateOutputEndTime)
				{
					_generateOutput = false;
					Outputs[0].SetSignalAndPropagate((int)Constants.EmulationSignal.False);
				}
			}
			else
			{
				if ((_prevInputSignal == (int)Constants.EmulationSignal.False) && inputSignal != 0f)
				{
					_generateOutput = true;
					_generateOutputEndTime = DateTime.Now.AddSeconds(SettingValue * TimeScaleEmulation); //Уставка задана в секундах
					Outputs[0].SetSignalAndPropagate((int)Constants.EmulationSignal.True);
				}
			}

			// The float input is truncated, so a value between 0 and 1 counts as 0 for edge
			// detection.
			_prevInputSignal = (int)inputSignal;
		}
	}
}
