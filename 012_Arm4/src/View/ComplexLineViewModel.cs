/*
 * Draws a connecting polyline on the logic scheme and colours it by the live value of the block
 * connector it is tied to. The constructor builds the points from relative offsets and finds that
 * connector by line id, or by the parent line id if none matches. NotifyStateUpdated copies the
 * connector's value into State, and Render picks a pen from the connector's signal type and that
 * value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Arm4.Model;

namespace Arm4.View
{
	class ComplexLineViewModel : PrimitiveViewModel, IActiveElement
	{
		private readonly BlockConnectorViewModel _bc;

		public PointCollection Points { get; }

		public bool Branch { get; set; }

		public MemoryBlock MemoryBlock => _bc?.MemoryBlock;

		public float State { get; private set; }

		public ComplexLineViewModel(LogicSchemeElement element, IEnumerable<BlockConnectorViewModel> blockConnectors) : base(element)
		{
			Points = new PointCollection();
			string[] linePoints = element.Attributes["Points"].Split(',');
			Branch = element.Attributes.ContainsKey("Branch");
			var complexLineId = int.Parse(element.Attributes["ComplexLineID"]);
			// Every connector with this line id is marked as connected below, but only the first
			// one supplies state. When the parent id fallback is used, bcList is empty, so no
			// connector gets marked.
			var bcList = blockConnectors.Where(b => b.ComplexLineId == complexLineId).ToList();
			_bc = bcList.FirstOrDefault();
			if (_bc == null && element.Attributes.ContainsKey("ParentComplexLineID"))
			{
				var complexLineParentId = int.Parse(element.Attributes["ParentComplexLineID"]);
				_bc = blockConnectors.Where(b => b.ComplexLineId == complexLineParentId).ToList().FirstOrDefault();
			}
			foreach (BlockConnectorViewModel b in bcList)
				b.ComplexLineConnected = true;
			Points.Add(new Point(0.5, 0.5));
			// Offsets come as comma-separated pairs. The first pair is skipped and each later pair
			// is added to the previous point: "0,0,10,0,0,5" gives (0.5,0.5), (10.5,0.5),
			// (10.5,5.5), and an odd trailing value is ignored.
			for (int i = 1; i < linePoints.Length/2; i++)
			{
				int index = i << 1;
				Points.Add(Points[i - 1] + new Vector(int.Parse(linePoints[index]), int.Parse(linePoints[index + 1])));
			}
		}
		public override void Render(DrawingContext dc, DrawTools tools)
		{
			Pen pen = tools.Pen;
		    // With no connector the default pen is kept. For dp, values 1, 2 and 3 map to red,
		    // green and blue, and any other value keeps the default pen.
		    switch (_bc?.SignalType)
		    {
		        case SchemeSignalType.@bool:
					if (State != 0)
						pen = tools.RedPen;
					break;
				case SchemeSignalType.@float:
				    pen = tools.MagentaPen;
				    break;
		        case SchemeSignalType.dp:
				    if (1f.Equals(State))
				        pen = tools.RedPen;
				    else if (2f.Equals(State))
				        pen = tools.GreenPen;
				    else if (3f.Equals(State))
				        pen = tools.BluePen;
					break;
            }
		    if (Branch)
		        dc.DrawEllipse(pen.Brush, pen, Points[0], 2, 2);
		    
		    for (int i = 1; i < Points.Count; i++)
		        dc.DrawLine(pen, Points[i - 1], Points[i]);
        }

		public void NotifyStateUpdated()
		{
		    State = _bc?.State ?? 0;
		    OnPropertyChanged(() => State);
		}
	}
}
