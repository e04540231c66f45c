/*
 * Two drawable view-model elements for a WPF DrawingContext. SvInputViewModel draws a table of
 * sampled-value input states and the chains tied to them. It chooses one of two layouts through
 * IsCpSvVersion, and in both every row is Size.Height divided by the number of outputs passed in.
 * TestElementViewModel draws a control-output marker with dashed link lines to its connectors. A
 * line turns red when the connector state is nonzero. NotifyStateUpdated copies the output
 * connector's state into State and raises change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks.SV;

namespace Arm4.View
{
	/// <summary>
	/// Row height is Size.Height / _outCount, a double division, so zero outputs gives an infinite
	/// row height rather than an exception.
	/// </summary>
	internal class SvInputViewModel : CommonElementViewModel
	{
		private readonly int _outCount;
		private readonly CzgConfig2 _config2;

		/// <summary>
		/// This is the first SmvInput block and is used only by the older layout; First() throws if
		/// the config has no such block. The newer layout walks _svBlocks instead.
		/// </summary>
		private readonly CzgSvBlock _svblock;
		private IList<CzgSvBlock> _svBlocks;
		private readonly LzgSmvBlockStatesList _states;

		public SvInputViewModel(LogicSchemeElement element, IEnumerable<LogicSchemeElement> outs)
			: base(element)
		{
			_config2 = MainViewModel.T200Static.Config;

			_svblock = (CzgSvBlock)_config2.BlockList.GetBlocksOfType(LzgBlockType2.SmvInput).First();
			_states = _config2.LZGConfig.SmvBlockStatesList;
			_outCount = outs.Count();
			_svBlocks = _config2.BlockList.SVSensorBlocks;
		}

		public override void Render(System.Windows.Media.DrawingContext dc, DrawTools tools)
		{
			base.Render(dc, tools);
			if (_config2.IsCpSvVersion())
				DrawElement_4_5_1_4(dc, tools);
			else
				DrawElement(dc, tools);
		}

		/// <summary>
		/// Older layout: a vertical line at 60% of the width separates state names, and a line at
		/// 15% marks the data-set label column. The top band holds the main states (Type 0, Group
		/// 0) with the block name centred to their left. Then each data set gets a band with one
		/// row per sub-state (Type 1, Group above 0).
		/// </summary>
		private void DrawElement(System.Windows.Media.DrawingContext dc, DrawTools tools)
		{
			var dataSetNames = _svblock.GetDataSetNames().ToArray();
			var mainStates = _states.Where(s => s.ShowInArm && s.Type == 0 && s.Group == 0).ToArray();
			var subStates = _states.Where(s => s.ShowInArm && s.Type == 1 && s.Group > 0).ToArray();

			// Example: height 300 and 10 outputs give leftAdd 30; two main states make the top
			// band 60, and three sub-states make each data-set band 90.
			var leftAdd = Size.Height / _outCount;
			var leftRow = leftAdd * mainStates.Length;
			var asduDataHeigth = leftAdd * subStates.Length;
			const float mainStatesIndent = 0.6f;

			var mainLeft = Size.Width * mainStatesIndent;
			var asduLeft = Size.Width * 0.15f;
			dc.DrawLine(tools.Pen, new System.Windows.Point(mainLeft, 0), new System.Windows.Point(mainLeft, Size.Height));
			dc.DrawLine(tools.Pen, new System.Windows.Point(asduLeft, leftRow), new System.Windows.Point(asduLeft, Size.Height));

			string name = Cfg.Properties.Resources.BlockStatusSpace + _svblock.LzgBlock.Name;
			var txt = FText(name, tools);
			dc.DrawText(txt, new System.Windows.Point((mainLeft - txt.Width) * 0.5, (leftRow - txt.Height) * 0.5));

			for (int i = 0; i < mainStates.Length; i++)
			{
				if (i > 0)
					dc.DrawLine(tools.Pen, new System.Windows.Point(mainLeft, i * leftAdd), new System.Windows.Point(Size.Width, i * leftAdd));

				string src = mainStates[i].DataName;
				dc.DrawText(FText(src, tools), new System.Windows.Point(mainLeft + 2, i * leftAdd));
			}

			int asduControlIndex = 0;
			int asduInputOffset = 0;
			for (int i = 0; i < dataSetNames.Length; i++)
			{
				var asdu = _svblock.ASDUs[asduControlIndex];
				//Summary Indicator
				txt = FText(dataSetNames[i], tools);
				// After the -90° rotation about the drawing point the text runs upward. Adding
				// half its width to the band centre therefore centres it vertically in band i, and
				// indicatorTop centres its height across the label column.
				double indicatorTop = (asduLeft - txt.Height) * 0.5;
				double indicatorLeft = leftRow + asduDataHeigth * i + (asduDataHeigth + txt.Width) * 0.5;
				dc.PushTransform(new System.Windows.Media.RotateTransform(-90, indicatorTop, indicatorLeft));
				dc.DrawText(txt, new System.Windows.Point(indicatorTop, indicatorLeft));
				dc.Pop();
				double top = leftRow + i * asduDataHeigth;
				dc.DrawLine(tools.Pen, new System.Windows.Point(0, top), new System.Windows.Point(Size.Width, top));

				int svgroup = 1;
				for (int j = 0; j < subStates.Length; j++)
				{
					if (j == 0)
					{
						txt = FText(Cfg.Properties.Resources.General, tools);
						dc.DrawText(txt,
							new System.Windows.Point(0.375 * Size.Width - txt.Width * 0.5, leftRow + (leftRow + txt.Height) * 0.5 + i * asduDataHeigth + 1));
					}

					// A group change is detected against svgroup, which starts at 1. Chains are
					// selected for the group value held before the change, by the SV output index
					// svgroup-1 plus asduInputOffset. They are drawn from the row where the new
					// group begins, then svgroup moves on.
					if (svgroup != subStates[j].Group)
					{
						var chains = MainViewModel.T200Static.Config.ChainList.OfType<CzgRealChain2>()
							.Where(c => c.SensorOutput is CzgSvSensorOutput && ((CzgSvSensorOutput)c.SensorOutput).ASDU == asdu && ((CzgSvSensorOutput)c.SensorOutput).Index == svgroup - 1 + asduInputOffset)
							.ToArray();
						for (int k = 0; k < chains.Length; k++)
						{
							txt = FText(chains[k].FullName, tools);
							dc.DrawText(txt,
								new System.Windows.Point(0.375 * Size.Width - txt.Width * 0.5,
								leftRow + leftRow * 0.5 + (chains.Length == 1 ? txt.Height * 0.5 : 0) + i * asduDataHeigth + j * leftAdd + (txt.Height + 1) * k));
						}
						top = leftRow + i * asduDataHeigth + j * leftAdd;
						dc.DrawLine(tools.Pen, new System.Windows.Point(asduLeft, top), new System.Windows.Point(Size.Width, top));
						svgroup = subStates[j].Group;
					}
					if (j > 0)
					{
						top = leftRow + i * asduDataHeigth + j * leftAdd;
						dc.DrawLine(tools.Pen, new System.Windows.Point(mainLeft, top), new System.Windows.Point(Size.Width, top));
					}

					dc.DrawText(FText(subStates[j].DataName, tools), new System.Windows.Point(mainLeft + 2, leftRow + i * asduDataHeigth + j * leftAdd));
				}

				// A Frequency ASDU covers two data sets. The first pass sets offset 4 and keeps
				// the same ASDU, and the second pass advances. Example: ASDUs [Frequency, B] with
				// three data sets map to ASDU 0 at offset 0, ASDU 0 at offset 4, then B.
				if (asdu.DataSetType == SVDataSetType.Frequency && asduInputOffset == 0)
				{
					asduInputOffset = 4;
					continue;
				}
				asduControlIndex++;
				asduInputOffset = 0;
			}
		}

		private void DrawElement_4_5_1_4(System.Windows.Media.DrawingContext dc, DrawTools tools)
		{
			DrawSvAsdus(dc, tools);
		}

		/// <summary>
		/// Newer layout with three columns: 15% for the rotated data-set name, 45% for group labels
		/// and 40% for state names. asduNamePosition is a running y offset advanced only by row
		/// heights, so blocks for every owned ASDU across all SV blocks stack downward.
		/// </summary>
		private void DrawSvAsdus(System.Windows.Media.DrawingContext Canvas, DrawTools tools)
		{
			var mainStates = _config2.LZGConfig.SmvBlockStatesList.Where(s => s.ShowInArm && s.Type == 1 && s.Group == 1).ToList();
			var subStates = _config2.LZGConfig.SmvBlockStatesList.Where(s => s.ShowInArm && s.Type == 1 && s.Group == 2).ToList();

			var commonHeigth = Size.Height / _outCount;
			var asduDataHeigth = commonHeigth * subStates.Count;
			var mainRow = commonHeigth * mainStates.Count;
			int startX = 0;
			int startY = 0;

			const float svasduLeftRatio = 0.15f;
			const float svasduDataLabelRatio = 0.45f;
			const float svasduDataRatio = 0.4f;

			var svasduLeft = startX + Size.Width * svasduLeftRatio;
			var svasduDataLeft = svasduLeft + Size.Width * svasduDataLabelRatio;

			Canvas.DrawLine(tools.Pen, new System.Windows.Point(svasduLeft, startY), new System.Windows.Point(svasduLeft, startY + Size.Height));
			Canvas.DrawLine(tools.Pen, new System.Windows.Point(svasduDataLeft, startY), new System.Windows.Point(svasduDataLeft, startY + Size.Height));

			double asduNamePosition = 0;
			foreach (var svBlock in _svBlocks)
			{
				// list[i] is read for every owner index, so GetDataSetNames must return at least
				// ASDUsOwnerCount names.
				var list = svBlock.GetDataSetNames();
				for (int i = 0; i < svBlock.ASDUsOwnerCount; i++)
				{
					var svAsdu = svBlock.ASDUsOwners[i];
					// Distinct collapses chains that share one SV sensor output into a single
					// entry, so each output gets one group of rows.
					var sensorOutputs = _config2.ChainList.OfType<CzgRealChain2>()
						.Where(c => c.SensorOutput is CzgSvSensorOutput sv && sv.ASDU == svAsdu)
						.Select(x => x.SensorOutput).Distinct().ToArray();

					// An ASDU with no linked outputs is skipped and takes no vertical space.
					if (sensorOutputs.Length == 0)
					{
						continue;
					}

					// Example: row height 20, two main states, three sub-states and two outputs
					// give 40 + 120 = 160.
					double blockDataHeight = commonHeigth * mainStates.Count + commonHeigth * subStates.Count * sensorOutputs.Length;
					// The block's bottom border is drawn first, which is why the loops below skip
					// the separator after the last row and after the last output.
					Canvas.DrawLine(tools.Pen, new System.Windows.Point(startX, startY + asduNamePosition + blockDataHeight), new System.Windows.Point(startX + Size.Width, startY + asduNamePosition + blockDataHeight));

					DrawVerticalCenteredRotateText(Canvas, tools, list[i], new System.Windows.Rect(startX, startY + asduNamePosition, Size.Width * svasduLeftRatio, blockDataHeight));

					DrawFullCenteredText(Canvas, tools, "Общие", new System.Windows.Rect(svasduLeft, startY + asduNamePosition, Size.Width * svasduDataLabelRatio, commonHeigth * mainStates.Count));
					foreach (var item in mainStates)
					{
						DrawVerticalCenteredText(Canvas, tools, item.DataName, new System.Windows.Rect(svasduDataLeft, startY + asduNamePosition, Size.Width * svasduDataRatio, commonHeigth));
						asduNamePosition += commonHeigth;
						Canvas.DrawLine(tools.Pen, new System.Windows.Point(svasduDataLeft, startY + asduNamePosition), new System.Windows.Point(startX + Size.Width, startY + asduNamePosition));
					}
					Canvas.DrawLine(tools.Pen, new System.Windows.Point(svasduLeft, startY + asduNamePosition), new System.Windows.Point(svasduDataLeft, startY + asduNamePosition));

					foreach (var item in sensorOutputs)
					{
						DrawFullCenteredText(Canvas, tools, item.Name, new System.Windows.Rect(svasduLeft, startY + asduNamePosition, Size.Width * svasduDataLabelRatio, subStates.Count * commonHeigth));
						foreach (var svSensorDataName in subStates)
						{
							var dataRect = new System.Windows.Rect(svasduDataLeft, startY + asduNamePosition, Size.Width * svasduDataRatio, commonHeigth);
							DrawVerticalCenteredText(Canvas, tools, svSensorDataName.DataName, dataRect);

							asduNamePosition = asduNamePosition + dataRect.Height;

							if (svSensorDataName != subStates.Last())
								Canvas.DrawLine(tools.Pen, new System.Windows.Point(svasduDataLeft, startY + asduNamePosition), new System.Windows.Point(startX + Size.Width, startY + asduNamePosition));
						}

						if (item != sensorOutputs.Last())
							Canvas.DrawLine(tools.Pen, new System.Windows.Point(svasduLeft, startY + asduNamePosition), new System.Windows.Point(startX + Size.Width, startY + asduNamePosition));
					}
				}
			}
		}

		/// <summary>
		/// Centres the text on both axes of rect; text larger than rect spills evenly on both
		/// sides.
		/// </summary>
		private void DrawFullCenteredText(System.Windows.Media.DrawingContext drawingContext, DrawTools tools, string text, System.Windows.Rect rect)
		{
			var formattedText = FText(text, tools);
			double x = rect.X + (rect.Width - formattedText.Width) / 2;
			double y = rect.Y + (rect.Height - formattedText.Height) / 2;
			drawingContext.DrawText(formattedText, new System.Windows.Point(x, y));
		}

		/// <summary>
		/// Left-aligns the text with a 2-unit inset and centres it vertically.
		/// </summary>
		private void DrawVerticalCenteredText(System.Windows.Media.DrawingContext drawingContext, DrawTools tools, string text, System.Windows.Rect rect)
		{
			var formattedText = FText(text, tools);
			drawingContext.DrawText(formattedText, new System.Windows.Point(rect.X + 2, rect.Y + (rect.Height - formattedText.Height) / 2));
		}

		/// <summary>
		/// Moves the origin to the rect centre, then rotates. Offsetting by half the text size
		/// centres the upward-reading text; the two pops undo both transforms.
		/// </summary>
		private void DrawVerticalCenteredRotateText(System.Windows.Media.DrawingContext drawingContext, DrawTools tools, string text, System.Windows.Rect rect)
		{
			var formattedText = FText(text, tools);
			drawingContext.PushTransform(new System.Windows.Media.TranslateTransform(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
			drawingContext.PushTransform(new System.Windows.Media.RotateTransform(-90));
			drawingContext.DrawText(formattedText, new System.Windows.Point(-formattedText.Width / 2, -formattedText.Height / 2));
			drawingContext.Pop();
			drawingContext.Pop();
		}
	}

	/// <summary>
	/// Placed at a fixed x of 350 with size 20×50. Its local mid-height 25 is lined up with the
	/// output connector (cOut.Pos.Y - 25), or top is 30 when there is no connector. All link lines
	/// are drawn at local y 25.
	/// </summary>
	internal class TestElementViewModel : PrimitiveViewModel, IActiveElement
	{
		private static readonly System.Windows.Media.Geometry G = System.Windows.Media.Geometry.Parse("M0,0 M19,49 m-2,-2 H5 V30 L0,20 M5,20 V2 H17");
		private readonly string _name;
		private readonly BlockConnectorViewModel _cOut;
		private readonly BlockConnectorViewModel _cIn;
		private readonly LogicPointInfo _srcPoint;

		public float State { get; private set; }

		public MemoryBlock MemoryBlock { get; }

		public TestElementViewModel(BlockConnectorViewModel cIn, BlockConnectorViewModel cOut, LogicPointInfo srcPoint)
			: base(null)
		{
			_name = Cfg.Properties.Resources.ControlOutput;
			_cIn = cIn;
			_cOut = cOut;
			// Null when there is no output connector.
			MemoryBlock = cOut?.MemoryBlock;
			_srcPoint = srcPoint;
			var top = 30.0;
			if (cOut != null)
				top = cOut.Pos.Y - 25;
			Pos = new System.Windows.Point(350, top);
			Size = new System.Windows.Size(20, 50);
		}

		/// <summary>
		/// Drawing is in local coordinates, so connector x positions are shifted by -Pos.X. State
		/// is truncated to int before the red test, so 0.5 still draws a plain dashed line. With no
		/// input connector, the source label sits on a plain 200-unit stub to the left.
		/// </summary>
		public override void Render(System.Windows.Media.DrawingContext dc, DrawTools tools)
		{
			var txt = FText(_name, tools);
			dc.DrawText(txt, new System.Windows.Point(Size.Width / 2 - txt.Width / 2, -(txt.Height + 1)));
			dc.DrawGeometry(null, tools.Pen, TransformGeometry(G, 0));

			if (_cOut != null)
				dc.DrawLine((int)State != 0 ? tools.RedDashPen : tools.DashPen, new System.Windows.Point(_cOut.Pos.X - Pos.X + _cOut.CrossPosX, 25), new System.Windows.Point(0, 25));

			if (_srcPoint == null)
				return;
			txt = FText(_srcPoint.Name, tools);
			if (_cIn != null)
			{
				dc.DrawLine(_cIn.State != 0 ? tools.RedDashPen : tools.DashPen, new System.Windows.Point(25 - Pos.X, 25), new System.Windows.Point(_cIn.Pos.X - Pos.X + _cIn.CrossPosX, 25));
				dc.DrawText(txt, new System.Windows.Point(25 - Pos.X, 26 - txt.Height));
				return;
			}

			dc.DrawLine(tools.DashPen, new System.Windows.Point(-200, 25), new System.Windows.Point(0, 25));
			dc.DrawText(txt, new System.Windows.Point(-200, 26 - txt.Height));
		}

		/// <summary>
		/// State changes only here, so Render shows the value from the last notification.
		/// </summary>
		public void NotifyStateUpdated()
		{
			if (_cOut == null)
				return;
			State = _cOut.State;
			OnPropertyChanged(() => State);
		}
	}
}
