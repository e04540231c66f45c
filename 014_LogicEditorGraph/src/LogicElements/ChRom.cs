/*
 * Emulates a step counter block in the logic scheme with three inputs (C+, C-, R) and three
 * outputs (max, min, D). Emulate acts on rising edges of the inputs: it moves the current step up
 * or down within NMin..NMax, or sets it to NStart. It then raises the outputs when the step equals
 * a bound or a forbidden step. Draw renders the box with pin labels and, during emulation, the
 * step value. Load and Save keep the settings as XML attributes, and CopyPropertiesTo gives a copy
 * its own forbidden-step list.
 */
namespace LogicEditor.Graph.LogicElements
{
	using System;
	using System.Drawing;
	using System.Linq;
	using System.Collections.Generic;

	using System.Xml;
	using System.Xml.Linq;

	using Melrevio.CZGLib.CZG;
	using Melrevio.CZGLib.CZG.Version;
	using Melrevio.Common;
	
	[Serializable]	
	public class ChRom : LogicalFunction
	{
		public bool SettingChangeable { get; set; }
		private const string XmlAttrLogicElementIndex = "LogicElementIndex";
		/// <summary>
		/// Starts at zero rather than NStart and only becomes NStart on the first rising edge of R.
		/// </summary>
		private int _nCur;//текущее значение шага
		private int _prevReset;//предыдущее значение сигнала R
		private int _prevCPlus;//предыдущее значение сигнала C+
		private int _prevCMinus;//предыдущее значение сигнала C-
		
		//максимальный шаг
		public int NMax { get; set; }

		//минимальный шаг
		public int NMin { get; set; }
		//начальный шаг
		public int NStart { get; set; }

		public int DeadLevelCount { get { return DeadLevelsList.Count; } }

		//только для хранения значений, можно читать, но не стоит писать
		protected List<int> DeadLevelsList { get; private set; }
		
		//запретные шаги
		public string DeadLevels
		{
			get
			{
				try
				{
					// Joins the stored steps with commas, so the list [2, 5, 7] gives "2,5,7"; an
					// empty list gives an empty string.
					var rez = DeadLevelsList.Any() ? DeadLevelsList.Select(i => i.ToString()).Aggregate((i1, i2) => i1 + "," + i2) : String.Empty;
					return rez;
				}
				catch (InvalidOperationException)
				{
					return String.Empty;
				}
			}
			set
			{
				if (!String.IsNullOrEmpty(value))
				{
					var adr = value.Split(',').ToList();
					// Parses a comma list, trims each entry, and drops out-of-range values and
					// duplicates using the NMin and NMax set at this moment. For example, with
					// NMin=1 and NMax=30, " 5,40,5,2" becomes [5, 2]. A non-numeric entry makes
					// Int32.Parse throw.
					DeadLevelsList = adr.Select(i => Int32.Parse(i.Trim())).Where(i => i >= NMin && i <= NMax).Distinct().ToList();
				}
				else
				{
					// A null or empty value clears the existing list in place instead of replacing
					// it.
					DeadLevelsList.Clear();
				}
			}
			}
		
		/// <summary>
		/// These accessors depend on the order of the AddInput and AddOutput calls in the
		/// constructor.
		/// </summary>
		public BlockConnector CPlusInput { get { return Inputs[0]; } }
		public BlockConnector CMinusInput { get { return Inputs[1]; } }
		public BlockConnector ResetInput { get { return Inputs[2]; } }
		
		public BlockConnector MaxLevelOutput { get { return Outputs[0]; } }
		public BlockConnector MinLevelOutput { get { return Outputs[1]; } }
		public BlockConnector DeadLevelOutput { get { return Outputs[2]; } }

		public WordAddress UstAddress{ get; set; }
		public WordAddress TempVariableAddress { get; set; }
		public WordAddress TempVariable1Address { get; set; }

		public int CurrentStep { get; set; }

		public ChRom() : base(new Point(0, 0), new Size(50, 60))
		{
			AddInput("C+", ConnectLineMode.Direct);
			AddInput("C-", ConnectLineMode.Direct);
			AddInput("R", ConnectLineMode.Direct);
			
			AddOutput("max", ConnectLineMode.Direct);
			AddOutput("min", ConnectLineMode.Direct);
			AddOutput("D", ConnectLineMode.Direct);
			
			Name = "CHrom";
			//запретные шаги
			DeadLevelsList = new List<int>();
			ConfigVersion = (CZGVersion)"4.1.0.0";
			SettingChangeable = true;
		}

		/// <summary>
		/// Sx and Sy convert unscaled lengths to canvas pixels, rounding to the nearest integer.
		/// </summary>
		private int Sx(int x)
		{
			return (int)Math.Round(x*ScaleX);
		}

		private int Sy(int x)
		{
			return (int)Math.Round(x*ScaleY);
		}
		
		public override void Draw(Rectangle rectangle)
		{
			base.Draw(rectangle);
			if (Canvas == null) return;
			
			Point border = Border.GetAbsoluteLocation();
			int left = border.X;
			int top = border.Y;
			int width = Sx(Border.Width);
			int height = Sy(Border.Height);
			// Divides the scaled height into three rows, one per pin pair; with Height 60 and
			// ScaleY 1, third is 20 and twoThirds is 40 (shifting left by one doubles the value).
			int third = (int)(ScaleY * Border.Height / 3.0);
			int twoThirds = third << 1;
			
			using (Font font = new Font(Font.Name,8, Font.Style, Font.Unit))
			{
				Brush brush = Pen.Brush;
				int dx = Sx(24);
				int dx1 = Sx(25);
				int right = left + width;
				int bottom = top + height;
				int halfofFontHeight = font.Height / 2;
				// dx is the width of each side pin column, and max_x is where the right column
				// begins.
				int max_x = right - dx;
					
				Canvas.DrawString("CH", font, brush, left + dx1, top + 1);
				Canvas.DrawString("rom", font, brush, left + dx1, top + Sy(10));
				
				Canvas.DrawLine(Pen, left + dx, top, left + dx, bottom - 1);
				Canvas.DrawLine(Pen, max_x, top, max_x, bottom - 1);
				
				Canvas.DrawLine(Pen, left, top + third, left + dx, top + third);
				Canvas.DrawLine(Pen, max_x, top + third, right - 1, top + third);

				Canvas.DrawLine(Pen, left, top + twoThirds, left + dx, top + twoThirds);
				Canvas.DrawLine(Pen, max_x, top + twoThirds, right - 1, top + twoThirds);
					
				Canvas.DrawString("C+", font, brush, left + 1, Inputs[0].Bounds.Y + Inputs[0].Bounds.Height / 2f - halfofFontHeight);
				Canvas.DrawString("C-", font, brush, left + 1, Inputs[1].Bounds.Y + Inputs[1].Bounds.Height / 2f - halfofFontHeight);
				Canvas.DrawString("R", font, brush, left + 1, Inputs[2].Bounds.Y + Inputs[2].Bounds.Height / 2f - halfofFontHeight);
					
				Canvas.DrawString("max", font, brush, max_x + 1, Outputs[0].Bounds.Y + Outputs[0].Bounds.Height / 2f - halfofFontHeight);
				Canvas.DrawString("min", font, brush, max_x + 1, Outputs[1].Bounds.Y + Outputs[1].Bounds.Height / 2f - halfofFontHeight);
				Canvas.DrawString("D", font, brush, max_x + 1, Outputs[2].Bounds.Y + Outputs[2].Bounds.Height / 2f - halfofFontHeight);
				
				// During emulation, the current step is centred horizontally just below the box.
				if (Emulation)
				{
					using (Font valueFont = new Font(Font.FontFamily, 7))
					{
						string currentStepToDisplay = CurrentStep.ToString();
						SizeF stringSize = Canvas.MeasureString(currentStepToDisplay, valueFont);
						Canvas.DrawString(currentStepToDisplay, valueFont, brush, (int)Math.Round(left + 0.5 * width - stringSize.Width / 2), bottom + 1);
					}
				}
			}
		}

		public override void Load(XmlNode xmlNode)
		{
			base.Load(xmlNode);
			
			// The values 30, 1 and 3 are passed as fallbacks. NMin and NMax are read before
			// DeadLevels because the DeadLevels setter filters against them.
			NMax = LogicPersistingHelper.ReadAttribute(xmlNode, "NMax").AsInt32(30);
			NMin = LogicPersistingHelper.ReadAttribute(xmlNode, "NMin").AsInt32(1);
			NStart = LogicPersistingHelper.ReadAttribute(xmlNode, "NStart").AsInt32(3);
			DeadLevels = (string)LogicPersistingHelper.ReadAttribute(xmlNode, "DeadLevels");
			LogicElementIndex = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttrLogicElementIndex).AsInt32(-1);
		}

		public override XElement Save(XElement parentElement)
		{
			var xElement = base.Save(parentElement);
			xElement.SetAttributeValue("NMax", NMax);

			xElement.SetAttributeValue("NMin", NMin);

			xElement.SetAttributeValue("NStart", NStart);
			
			// Written through the getter as a comma-separated string, which is the form the setter
			// parses on Load.
			xElement.SetAttributeValue("DeadLevels", DeadLevels);
			xElement.SetAttributeValue(XmlAttrLogicElementIndex, LogicElementIndex);
			return xElement;
		}
		
		protected override string GetElementTypeForPersisting()
		{
			return GetType().Name;
		}
		
		public override void Emulate()
		{
			// Only a 0→1 transition counts. When several inputs rise in the same call, C+ wins
			// over C- and C- over R, so only one change happens. At NMax a C+ edge is ignored, and
			// at NMin a C- edge is ignored.
			if (_prevCPlus == 0 && CPlusInput.InternalSignal == 1 && _nCur < NMax)
			{
				_nCur++;
			}
			else if (_prevCMinus == 0 && CMinusInput.InternalSignal == 1 && _nCur > NMin)
			{
				_nCur--;
			}
			else if (_prevReset == 0 && ResetInput.InternalSignal == 1)
			{
				_nCur = NStart;
			}

			// The outputs are recomputed on every call from the step value, so they follow the
			// step rather than the edges.
			MaxLevelOutput.InternalSignal = (_nCur == NMax) ? 1 : 0;
			MinLevelOutput.InternalSignal = (_nCur == NMin) ? 1 : 0;
			DeadLevelOutput.InternalSignal = DeadLevelsList.Where(i => i == _nCur).Any() ? 1 : 0;

			// The previous values are saved only after the step logic, so the next call can detect
			// new rising edges.
			_prevReset = ResetInput.InternalSignal;
			_prevCPlus = CPlusInput.InternalSignal;
			_prevCMinus = CMinusInput.InternalSignal;

			CurrentStep = _nCur;
		}
		
		protected override void CopyPropertiesTo(LogicSchemeObject prim)
		{
			base.CopyPropertiesTo(prim);
			
			var obj = prim as ChRom;
			if (obj != null)
			{
				obj.NMax = NMax;
				obj.NMin = NMin;
				obj.NStart = NStart;
				obj.SettingChangeable = SettingChangeable;
				// A new list keeps the copy's forbidden steps separate from the source's; the step
				// and edge state are not copied.
				obj.DeadLevelsList = new List<int>();
				obj.DeadLevelsList.AddRange(DeadLevelsList.ToArray());
			}
		}
	}
}
