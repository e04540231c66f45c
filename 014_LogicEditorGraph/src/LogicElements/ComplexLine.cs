/*
 * Represents a connection wire of the logic scheme as a tree of orthogonal polylines. Each
 * ComplexLine keeps its first vertex as an absolute position in Points[0] and every later vertex
 * as an offset from the vertex before it, and its Branches start where it ends. Connectors bind to
 * individual sections through ImmediatelyLinkedConnectors and ConnectionLineID, and ParentLine
 * links lead back to the root line, whose output connector feeds the whole tree. Mouse editing
 * runs in a fixed order: ContainsPoint or GetCursorAt records the section or junction under the
 * mouse, Translate or MoveBranchPoint reshapes the points while _oldPoints keeps a snapshot, and
 * EndTranslate repaints, straightens and tidies the result. Load and Save store the same relative
 * point list and the branch tree as XML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Melrevio.Common;
using Syrotec.AltFXtension;
using Microsoft.Win32;

namespace LogicEditor.Graph.LogicElements
{
	/// <summary>
	/// Линия (возможно с вложенными)
	/// </summary>
	[Serializable]
	public class ComplexLine : LogicSchemeElement
	{
		#region Statics

		/// <summary>
		/// Set only while AttachBranch runs, so that DetachConnector does not call Cleanup when the
		/// input connector is moved off this line and the line briefly has one connector or none.
		/// </summary>
		private bool _addingBranch;
		/// <summary>
		/// Copied by Copy and rescaled in EndResize; nothing else in this class reads it.
		/// </summary>
		public Rectangle Rect;

		#endregion

		#region Constants

		/// <summary>
		/// Side of the square used for junction dots, hit strips and bounds padding. Integer
		/// division makes PointWidthHalf 3, so a square centred on a point p runs from p - 3 over 7
		/// pixels.
		/// </summary>
		private const int PointWidth = 7;
		private const int PointWidthHalf = PointWidth / 2;
		#endregion

		#region Fields

		/// <summary>
		/// Connectors bound directly to this section, not to its branches. InConnector and
		/// OutConnector search it, DetachConnector may trigger Cleanup when it shrinks, and
		/// DetachConnectors empties it on every line of the subtree.
		/// </summary>
		private readonly List<PrimConnector> _immediatelyLinkedConnectors = new List<PrimConnector>();
		/// <summary>
		/// Absolute start of the line. AttachBranch passes a branch's value by reference to
		/// GetLineSectionIndexAt, which snaps it onto the parent section before the split.
		/// </summary>
		private Point _pStart = new Point(0, 0);
		/// <summary>
		/// Vertex indices of the section last hit by ContainsPoint, or -1 after a miss. Translate
		/// moves exactly this section, so a hit test has to come before each drag.
		/// </summary>
		private int _startMovingPointIndex = -1;
		private int _endMovingPointIndex = -1;
		/// <summary>
		/// Consulted by Translate only when the section being moved has zero length, to choose its
		/// axis. Copy carries it over and EndTranslate resets it to Unknown.
		/// </summary>
		private LineDirectionType _oldDirection = LineDirectionType.Unknown;
		/// <summary>
		/// Old data of branch without branches of branch
		/// </summary>
		private readonly List<Point> _oldPoints = new List<Point>();
		/// <summary>
		/// 0 - for children MovingBranchPoint == Start
		/// 1 - for parents MovingBranchPoint == End
		/// </summary>
		public Rectangle[] OldConnectPoints = { Rectangle.Empty, Rectangle.Empty };
		/// <summary>
		/// Указывает, можно ли рисовать точку для перемещения ветви
		/// </summary>
		private bool _canDrawConnectPoint = true;
		/// <summary>
		/// Указывает, в какой точке ветви произошло событие MouseDown
		/// </summary>
		private LineSide _movingBranchPoint = LineSide.None;
		/// <summary>
		/// Порог коррекции линии
		/// </summary>
		private int _correctValue = 5;
		/// <summary>
		/// The constructor always replaces this -1, because Random.Next(Int32.MaxValue) never
		/// returns a negative number, so the setter's equality check never skips that first
		/// assignment.
		/// </summary>
		private int _connectionLineID = -1;
		private bool _visible = true;
		/// <summary>
		/// Emulation value. Signal passes it to every branch, and DrawConnectPoint paints the
		/// junction dot red when it is above zero during emulation.
		/// </summary>
		private float _signal;
		#endregion

		#region Properties
		/// <summary>
		/// Id сегмента, привязка смотри в <see cref="PrimConnector.ConnectionLineID"/>
		/// </summary>
		public int ConnectionLineID 
		{
			get
			{
				return _connectionLineID;
			}
			set
			{
				// Equal values return early so connectors are not told about a change that did not
				// happen. Otherwise each directly linked connector receives both the new and the
				// previous ID so it can update its own bookkeeping.
				if (_connectionLineID == value)
				{
					return;
				}

				var oldConnectionLineID = _connectionLineID;

				_connectionLineID = value;

				foreach (var connector in ImmediatelyLinkedConnectors)
				{
					connector.SetLineID(this, _connectionLineID, oldConnectionLineID);
				}
			}
		}

		/// <summary>
		/// Родительская линия
		/// </summary>
		public ComplexLine ParentLine { get; set; }

		/// <summary>
		/// Коннектор входа, если есть
		/// </summary>
		public PrimConnector InConnector
		{
			// Returns the first directly linked connector of type In, or null. If several In
			// connectors are bound, only the one linked earliest is returned.
			get { return ImmediatelyLinkedConnectors.Cast<PrimConnector>().FirstOrDefault(item=>item.ConnectorType == ConnectorType.In); }
		}

		/// <summary>
		/// Коннектор выхода, если есть
		/// </summary>
		public PrimConnector OutConnector
		{
			get { return ImmediatelyLinkedConnectors.FirstOrDefault(item => item.ConnectorType == ConnectorType.Out); }
		}

		/// <summary>
		/// Видимость сегмента
		/// </summary>
		public bool Visible
		{
			get { return _visible; }
			set
			{
				// Only a switch to false is acted on here. It hides the whole tree starting at the
				// root line; see SetLineInvisible.
				if (value == _visible) return;
				if (!value)
				{
					SetLineInvisible();
				}
			}
		}

		/// <summary>
		/// Смещение линии по вертикали
		/// </summary>
		public int FirstLineHeight { get { return Points[1].Y; } }

		/// <summary>
		/// Смещение линии по горизонтали
		/// </summary>
		public int FirstLineWidth { get { return Points[1].X; } }

		/// <summary>
		/// Смещение последней части линии по веритикали
		/// </summary>
		public int LastLineHeight { get { return Points[Points.Count - 1].Y; } }

		/// <summary>
		/// Смещение последней части линии по горизонтали
		/// </summary>
		public int LastLineWidth { get { return Points[Points.Count - 1].X; } }

		/// <summary>
		/// Точка начала сегмента
		/// </summary>
		public Point FirstPoint
		{
			get			{				return Points[0];			}
			set			{				Points[0] = value;			}
		}

		/// <summary>
		/// Точка конца сегмента.
		/// </summary>
		public Point LastPoint { get { return GetPointAbsoluteLocation(Points.Count - 1); } }

		/// <summary>
		/// Child lines that begin at this line's last vertex. After AttachBranch there are exactly
		/// two, and DetachBranch merges the survivor back into this line when only one is left.
		/// </summary>
		public List<ComplexLine> Branches { get; private set; }

		/// <summary>
		/// Points[0] is absolute and each later entry is the offset from the previous vertex. For
		/// [(10,20),(30,0),(0,15)] the vertices are (10,20), (40,20) and (40,35). Several members
		/// read Points[1], so at least two entries are expected.
		/// </summary>
		public List<Point> Points { get; private set; }

		public List<PrimConnector> ImmediatelyLinkedConnectors
		{
			get { return _immediatelyLinkedConnectors; }
		}

		/// <summary>
		/// The setter passes the value down to every branch, so the whole subtree below this line
		/// shows the same emulation value.
		/// </summary>
		public float Signal
		{
			get { return _signal; }
			set
			{
				_signal = value;
				foreach (var line in Branches)
				{
					line.Signal = value;
				}
			}
		}
		/// <summary>
		/// Returns true if line is standalone and is not linked to anything
		/// </summary>
		/// <value>true if line is unused</value>
		/// <remarks>
		/// This property is technical and shouldn't be used to determine
		/// more complex states in other cases
		/// </remarks>
		public bool IsUnused
		{
			// A root line is unused when it has no output connector, or when it has no branches
			// and exactly one connector. Because && binds tighter than ||, the second part is a
			// single condition. A branch is unused when it has neither branches nor connectors.
			get
			{
				if (ParentLine == null)
				{
					return OutConnector == null || Branches.Count == 0 && ImmediatelyLinkedConnectors.Count == 1;
				}
				return Branches.Count == 0 && ImmediatelyLinkedConnectors.Count == 0;
			}
		}
		/// <summary>
		/// Линии, непосредственно привязанные к входам элементов, которые
		/// связаны с данной линией
		/// </summary>
		public IEnumerable<PrimConnector> LinkedInputConnectors
		{
			// Collects every line in this subtree that has an In connector and returns those
			// connectors. GetLinesLinkedToElementInputs already leaves out lines without one, so
			// no null is yielded.
			get
			{
				return GetLinesLinkedToElementInputs().Select(item => item.InConnector);
			}
		}

		/// <summary>
		/// Коннектор элемента, от которого тянется данная линия.
		/// </summary>
		public PrimConnector LinkedOutputConnector
		{
			get {
				// Always asks the root line, so an output connector bound to a branch is not
				// reported here.
				return RootLine.OutConnector;
			}
		}

		public bool CanDrawConnectPoint
		{
			// Propagates upward only: the flag is set on this line and on each ancestor, never on
			// branches. Translate clears it so junction dots are not drawn during a drag, and
			// EndTranslate sets it back.
			set
			{
				_canDrawConnectPoint = value;
				if (ParentLine != null)
				{
					ParentLine.CanDrawConnectPoint = value;
				}
			}
		}

		/// <summary>
		/// Число сегментов в линии
		/// </summary>
		public int LineSectionCount { get { return Points.Count - 1; } }

		/// <summary>
		/// Базовая линия
		/// </summary>
		public ComplexLine RootLine { get { return (ParentLine != null) ? ParentLine.RootLine : this; } }

		#endregion

		#region Constructor

		public ComplexLine(Point p1, Point p2, LineDirectionType lineDirection = LineDirectionType.Vertical)
			: this(null, p1, p2, lineDirection)
		{
		}

		/// <summary>
		/// Branches and Points must exist before Relocate fills Points and before the ID setter
		/// walks ImmediatelyLinkedConnectors, which is still empty at that point, so the ID change
		/// reaches no connector.
		/// </summary>
		public ComplexLine(Graphics canvas, Point p1, Point p2, LineDirectionType lineDirection = LineDirectionType.Vertical) 
		{
			Branches = new List<ComplexLine>();
			Points = new List<Point>();

			Canvas = canvas;
			Relocate(p1, p2, lineDirection);
			//1первоначально создаем мин. область для структуры
			MinimumSize = new Size(0, 0);
			// Every new line gets a random non-negative ID. Callers that need a specific ID, such
			// as the connection factories and Load, overwrite it afterwards.
			ConnectionLineID = new Random().Next(Int32.MaxValue);
			Belonging = LogicType.All;
		}
		#endregion

		/// <summary>
		/// Recomputes the cached bounds from the extreme vertex positions padded by the dot size,
		/// and the corner markers from GetCorners, then clears BoundsChanged.
		/// </summary>
		public override void UpdateBounds()
		{

			_bounds = new Rectangle(new Point(GetLeftForBounds(), GetTopForBounds()),
				new Size(GetWidthForBounds(), GetHeightForBounds()));
			_corners = GetCorners();
			BoundsChanged = false;
		}

		/// <summary>
		/// Adds the offsets up to get each vertex X and keeps the smallest, then subtracts half a
		/// dot. For [(10,20),(5,0),(0,30),(-15,0)] the X values are 10, 15, 15 and 0, so the result
		/// is 0 - 3 = -3.
		/// </summary>
		private int GetLeftForBounds()
		{
			int minimumLeft = FirstPoint.X;
			int left = minimumLeft;
			for (int index = 1; index < Points.Count; index++)
			{
				left += Points[index].X;
				if (left < minimumLeft) minimumLeft = left;
			}
			return minimumLeft - PointWidthHalf;
		}
		private int GetTopForBounds()
		{
			int minimumTop = FirstPoint.Y;
			int top = minimumTop;
			for (int index = 1; index < Points.Count; index++)
			{
				top += Points[index].Y;
				if (top < minimumTop) minimumTop = top;
			}
			return minimumTop - PointWidthHalf;
		}
		/// <summary>
		/// Here the variable left ends up holding the largest vertex X. The width is its distance
		/// from the padded left edge plus PointWidth: in the example above the largest X is 15,
		/// which gives |15 - (-3)| + 7 = 25, so the box spans from -3 to 22.
		/// </summary>
		private int GetWidthForBounds()
		{
			int left = FirstPoint.X, right = left;
			for (int index = 1; index < Points.Count; index++)
			{
				right += Points[index].X;
				if (right > left) left = right;
			}
			return Math.Abs(left - GetLeftForBounds()) + PointWidth;
		}
		/// <summary>
		/// Same scheme as GetWidthForBounds on the Y axis: top ends up holding the largest vertex
		/// Y, and bottom holds the running sum.
		/// </summary>
		private int GetHeightForBounds()
		{
			int top = FirstPoint.Y, bottom = top;
			for (int index = 1; index < Points.Count; index++)
			{
				bottom += Points[index].Y;
				if (bottom > top) top = bottom;
			}
			return Math.Abs(top - GetTopForBounds()) + PointWidth;
		}
		
		/// <summary>
		/// Removes the binding on this section only. If at most one connector remains and there are
		/// no branches, the line no longer joins two things and removes itself through Cleanup,
		/// except while AttachBranch is running.
		/// </summary>
		internal void DetachConnector(PrimConnector connector)
		{
			if(ImmediatelyLinkedConnectors.Contains(connector))
				ImmediatelyLinkedConnectors.Remove(connector);
			if (ImmediatelyLinkedConnectors.Count <= 1 && Branches.Count == 0 && !_addingBranch)
				Cleanup();
		}
		/// <summary>
		/// Detaches and returns the first connector of the given type, or null if none is bound.
		/// AttachBranch uses it to move the In connector over to the split-off tail.
		/// </summary>
		internal PrimConnector RemoveConnectionWithFirstConnecorOfType(ConnectorType connectorType)
		{
			var connector = ImmediatelyLinkedConnectors.FirstOrDefault(item => item.ConnectorType == connectorType);
			if (connector != null)
				DetachConnector(connector);
			return connector;
		}

		/// <summary>
		/// Records 7x7 squares around the junctions this line touches: slot 0 around the parent's
		/// end, which is this branch's start, and slot 1 around this line's own end when branches
		/// hang from it. A slot that does not apply keeps whatever it held before.
		/// </summary>
		public void SaveOldConnectPoints()
		{
			if (ParentLine != null)
			{
				var p = ParentLine.GetPointAbsoluteLocation(ParentLine.Points.Count - 1);
				OldConnectPoints[0] = new Rectangle(p.X - PointWidthHalf, p.Y - PointWidthHalf, PointWidth, PointWidth);
			}
			if (Branches.Count > 0)
			{
				var p = GetPointAbsoluteLocation(Points.Count - 1);
				OldConnectPoints[1] = new Rectangle(p.X - PointWidthHalf, p.Y - PointWidthHalf, PointWidth, PointWidth);
			}
		}

		/// <summary>
		/// Registers this line and all its descendants under their ConnectionLineID. If this line's
		/// ID is already a key, the whole subtree is skipped. Lines sharing an ID overwrite each
		/// other, and the one that comes later in GetLineSections order wins.
		/// </summary>
		public void FillLineSections(IDictionary<int, ComplexLine> complexlines)
		{
			if (complexlines.ContainsKey(ConnectionLineID)) return;

			foreach (var comlpexLine in GetLineSections())
				complexlines[comlpexLine.ConnectionLineID] = comlpexLine;
		}

		/// <summary>
		/// Depth-first pre-order: this line first, then each branch's own sections in Branches
		/// order. Union drops repeated references.
		/// </summary>
		public IEnumerable<ComplexLine> GetLineSections()
		{
			return (new[]{this}).Union(Branches.SelectMany(item => item.GetLineSections()));
		}

		/// <summary>
		/// Rebuilds the point list from two absolute points and sets Location, EmulationLocation
		/// and _pStart to the first one. Branches are left untouched.
		/// </summary>
		public void Relocate(Point firstPoint, Point lastPoint, LineDirectionType lineDirection = LineDirectionType.Vertical)
		{
			Location = new Point(firstPoint.X, firstPoint.Y);
			EmulationLocation = Location;
			_pStart = firstPoint;

			Points.Clear();
			Points.Add(firstPoint);
			switch (lineDirection)
			{
				// When both coordinates differ, the route goes horizontal, vertical, horizontal,
				// with the vertical run halfway along: (0,0) to (10,20) gives
				// [(0,0),(5,0),(0,20),(5,0)]. Aligned points get a single section, and coinciding
				// points match the equal-X test and add (0,0).
				case LineDirectionType.Vertical:
					if (firstPoint.X != lastPoint.X && firstPoint.Y != lastPoint.Y)
					{
						int halfDY = (lastPoint.X - firstPoint.X) / 2;
						Points.Add(new Point(halfDY, 0));
						Points.Add(new Point(0, lastPoint.Y - firstPoint.Y));
						Points.Add(new Point(halfDY, 0));
					}
					else if (firstPoint.X == lastPoint.X)
						Points.Add(new Point(0, lastPoint.Y - firstPoint.Y));
					else if (firstPoint.Y == lastPoint.Y)
						Points.Add(new Point(lastPoint.X - firstPoint.X, 0));
					break;
				// Mirror image of the Vertical case: vertical, horizontal, vertical, with the
				// horizontal run at half the Y distance, so (0,0) to (10,20) gives
				// [(0,0),(0,10),(10,0),(0,10)].
				case LineDirectionType.Horizontal:
					if (firstPoint.X != lastPoint.X && firstPoint.Y != lastPoint.Y)
					{
						int halfDY = (lastPoint.Y - firstPoint.Y) / 2;
						Points.Add(new Point(0, halfDY));
						Points.Add(new Point(lastPoint.X - firstPoint.X, 0));
						Points.Add(new Point(0, halfDY));
					}
					else
					{
						if (firstPoint.X == lastPoint.X)
							Points.Add(new Point(0, lastPoint.Y - firstPoint.Y));
						else if (firstPoint.Y == lastPoint.Y)
							Points.Add(new Point(lastPoint.X - firstPoint.X, 0));
					}
					break;
			}
		}

		/// <summary>
		/// Recolours the highest lines whose whole subtree is unused in compilation. A line found
		/// unused gets the colour and the recursion does not go below it; a used line keeps its
		/// colour and the search continues in its branches.
		/// </summary>
		internal void SetColorToUnusedLines(Color color)
		{
			if (UnusedInCompilation)
			{
				Color = color;
			}
			else
			{
				foreach (var subline in Branches)
				{
					subline.SetColorToUnusedLines(color);
				}
			}
		}

		/// <summary>
		/// Возвращает направление отрезка линии по его индексу или неизвестно, если индекс некорректный.
		/// </summary>
		/// <param name="lineSectionIndex"></param>
		/// <returns></returns>
		public LineDirectionType GetLineSectionDirection(int lineSectionIndex)
		{
			// Valid indices run from 0 to LineSectionCount - 1, and section i goes from vertex i
			// to vertex i + 1. A zero-length section reports Vertical, because GetLineDirection
			// tests for equal X first.
			if (lineSectionIndex < 0 || lineSectionIndex >= LineSectionCount)
				return LineDirectionType.Unknown;

			var begin = lineSectionIndex;
			return GetLineDirection(GetPointAbsoluteLocation(begin), GetPointAbsoluteLocation(begin + 1));

		}
		/// <summary>
		/// Возвращает индекс отрезка ветви в указанной точке и корректирует переданную точку
		/// </summary>
		/// <returns>Индекс отрезка ветви или -1, если в точке отрезка нет</returns>
		public int GetLineSectionIndexAt(ref Point p)
		{
			// Walks the sections from the absolute start and tests each against the hit strip from
			// GetLineArea; the first hit wins. The point is snapped onto that section's axis:
			// (1,20) on the vertical section from (0,0) to (0,40) becomes (0,20), and index 0 is
			// returned. Diagonal sections have an empty strip and never match.
			Point pStart = Points[0];
			var pEnd = pStart;
			foreach (var index in Enumerable.Range(0, LineSectionCount))
			{
				pEnd.Offset(Points[index + 1]);
				if (GetLineArea(pStart, pEnd).Contains(p))
				{
					switch (GetLineDirection(pStart, pEnd))
					{
						case LineDirectionType.Horizontal:
							p.Y = pStart.Y;
							break;
						case LineDirectionType.Vertical:
							p.X = pStart.X;
							break;
					}
					return index;
				}
				pStart = pEnd;
			}
			return -1;
		} 
		/// <summary>
		/// Добавляет к линии ветвь
		/// </summary>
		/// <param name="branch"></param>
		/// <param name="newComplexLineID"></param>
		/// <returns></returns>
		public ComplexLine AttachBranch(ComplexLine branch, int newComplexLineID)
		{
			// Splits this line at the branch's start into a shortened head and a new tail, then
			// makes the given branch and the tail the only two branches. With this line
			// [(0,0),(0,40)] and a branch starting at (1,20), the start snaps to (0,20), the tail
			// becomes [(0,20),(0,20)] ending at (0,40), and this line becomes [(0,0),(0,20)]. The
			// In connector and any existing branches move to the tail, which gets
			// newComplexLineID.
			_addingBranch = true;
			var input = RemoveConnectionWithFirstConnecorOfType(ConnectorType.In);

			branch.ParentLine = this;

				int startPointIndex = GetLineSectionIndexAt(ref branch._pStart);
				Point p1 = GetPointAbsoluteLocation(startPointIndex);
				Point p2 = GetPointAbsoluteLocation(startPointIndex + 1);

				// offset is the distance from the split point to the end vertex of the split
				// section. It replaces that section's offset in the tail, so the tail still
				// reaches the same vertex.
				Point offset = Point.Subtract(p2, new Size(branch._pStart));
				
				var newBranch = new ComplexLine(Canvas, branch._pStart, branch._pStart, LineDirectionType.Vertical)
									{ConnectionLineID = newComplexLineID};
				
				newBranch.Points.Clear();
				for (int i = startPointIndex; i < Points.Count; i++)
					newBranch.Points.Add(Points[i]);
				newBranch.Points[0] = branch._pStart;
				// If the split point lies within one pixel of the section's end and the tail has
				// more sections, the tail drops that nearly empty section and keeps the ones after
				// it.
				if (AlmostEmpty(offset) && newBranch.Points.Count > 2) 
					newBranch.Points.Remove(newBranch.Points[1]);
				else
					newBranch.Points[1] = offset;

				// Cuts this line after the start vertex of the split section and ends it at the
				// split point, so the head's end and the tail's start coincide.
				while (startPointIndex + 1 < Points.Count)
					Points.RemoveAt(startPointIndex + 1);
				Points.Add(Point.Subtract(branch._pStart, new Size(p1)));
				newBranch._pStart = newBranch.Points[0];
				newBranch.ParentLine = this;
				newBranch.ContextMenu = ContextMenu;
				if (input != null)
				{
					newBranch.LinkToConnector(input);
				}
				// The existing branches hung from the old end, which now belongs to the tail, so
				// they are moved to the tail and reparented to it.
				newBranch.Branches.Clear();
				newBranch.Branches.AddRange(Branches);
				foreach (var item in newBranch.Branches)
					item.ParentLine = newBranch;
				Branches.Clear();
				Branches.AddRange(new[] {branch, newBranch});

			_addingBranch = false;

			return newBranch;
		}

		/// <summary>
		/// Appends the current points to the snapshot. With false, something is stored only when
		/// the snapshot is empty, so repeated Translate calls during one drag keep the geometry
		/// from before the drag. RestoreOldPoints and ClearOldPoints empty the snapshot again.
		/// </summary>
		public void SaveOldPoints(bool saveIfNotEmpty)
		{
			if (saveIfNotEmpty || _oldPoints.Count == 0)
			{
				_oldPoints.AddRange(Points);
			}
		}
		/// <summary>
		/// Create visible connection.
		/// </summary>
		/// <param name="output">Output connector of output element</param>
		/// <param name="input">Input connector of output element</param>
		/// <param name="lineId">Identifier on complex line.</param>
		/// <returns>Complex line of connection.</returns>
		public static ComplexLine CreateVisibleConnection(BlockConnector output, BlockConnector input, int lineId)
		{
			// Requires an output connector first and an input connector second. The line is routed
			// between their connection points with the default Vertical layout and bound to both.
			if (output == null) throw new ArgumentNullException("output");
			if (output.ConnectorType != ConnectorType.Out) throw new ArgumentException("First should be output");
			if (input == null) throw new ArgumentNullException("input");
			if (input.ConnectorType != ConnectorType.In) throw new ArgumentException("Second should be input.");
			var line = new ComplexLine(null, output.GetConnectionPoint(), input.GetConnectionPoint())
						   { ConnectionLineID = lineId };
			line.LinkToConnector(input);
			line.LinkToConnector(output);
			return line;
		}

		/// <summary>
		/// Create connection that are not shown in editor.
		/// </summary>
		/// <param name="output">Output connector of output element</param>
		/// <param name="input">Input connector of output element</param>
		/// <param name="lineId">Identifier on complex line.</param>
		/// <returns>Complex line of connection.</returns>
		public static ComplexLine CreateInvisibleConnection(PrimConnector output, PrimConnector input, int lineId)
		{
			if (output == null) throw new ArgumentNullException("output");
			if (output.ConnectorType != ConnectorType.Out) throw new ArgumentException("First should be output");
			if (input == null) throw new ArgumentNullException("input");
			if (input.ConnectorType != ConnectorType.In) throw new ArgumentException("Second should be input.");
			// Visible = false runs in the initializer, before any connector is linked, so
			// SetLineInvisible finds no output connector and only marks the line hidden. Linking
			// afterwards sends the output connector down the invisible path of LinkToConnector.
			// The line is flexible if either connected element is.
			var line = new ComplexLine(null, output.GetConnectionPoint(), input.GetConnectionPoint())
							  { ConnectionLineID = lineId, Visible = false, IsFlex = output.Parent.IsFlex || input.Parent.IsFlex};
			line.LinkToConnector(input);
			line.LinkToConnector(output);
			return line;
		}
		/// <summary>
		/// Calling this twice with the same connector adds it only once, both to this line's list
		/// and to the connector's invisible-line lists.
		/// </summary>
		public void LinkToConnector(PrimConnector connector)
		{
			if (!ImmediatelyLinkedConnectors.Contains(connector))
				ImmediatelyLinkedConnectors.Add(connector);

			if (connector.ConnectorType == ConnectorType.In || Visible)
			{
				// Входной коннектор автоматически становится видимым когда к нему привязывается хоть простая видимая линия.
				// Но в то же время для выхода нужно выполнить right away, превращение невидимых линий в видимые.

				// Для входов или если линия видимая делается простая привязка к коннектору.
				connector.ConnectedLine = this;
			}
			else if (connector.ConnectorType == ConnectorType.Out)
			{
				// Для выходов, если линия невидимая, привязка к коннектору не делается.
				// Вместо этого коннектор добавляется в специальный список коннекторов, к которым привязана невидимая линия.
				// Такую привязку затем можно использовать чтобы вывести список линий из указанного коннектора
				// (в обычном случае функция коннектора ConnectedLines возвращает пустой список).
				
				if (!connector.InvisibleLines.Contains(this))
					connector.InvisibleLines.Add(this);
				if (!connector.InVisibleLineIDs.Contains(ConnectionLineID))
					connector.InVisibleLineIDs.Add(ConnectionLineID);
			}
		}
		/// <summary>
		/// Gives the same result as RootLine, by walking up the ParentLine chain in a loop.
		/// </summary>
		public ComplexLine GetBaseComplexLine()
		{
			ComplexLine parentLine = this;
			while (parentLine.ParentLine != null)
				parentLine = parentLine.ParentLine;
			return parentLine;
		}

		/// <summary>
		/// Содержит ли линия какую либо из точек прямоугольника
		/// </summary>
		public override bool IntersectsWith(Rectangle r)
		{
			//проверяем на пересечение одной из точек линии прямоугольника
			for (int i = 0; i < Points.Count; i++)
				if (r.Contains(GetPointAbsoluteLocation(i)))
					return true;
			//проверяем на пересечение сегментов линии прямоугольника
			if (Points.Count > 1)
				for (int i = 0; i < Points.Count - 1; i++)
				{
					Point pbegin = GetPointAbsoluteLocation(i);
					Point pend = GetPointAbsoluteLocation(i + 1);
					// An axis-aligned section that meets the rectangle either has an endpoint
					// inside it, which the loop above catches, or crosses it completely. So only
					// full crossings are checked: a horizontal section must lie between Top and
					// Bottom and reach from at or before Left to at or past Right.
					switch (GetLineDirection(pbegin, pend))
					{
						case LineDirectionType.Horizontal:
							if (r.Top <= pbegin.Y && r.Bottom >= pbegin.Y
								&& Math.Min(pbegin.X, pend.X) <= r.Left && Math.Max(pbegin.X, pend.X) >= r.Right)
							{
								return true;
							}
							break;
						case LineDirectionType.Vertical:
							if (r.Left <= pbegin.X && r.Right >= pbegin.X
								&& Math.Min(pbegin.Y, pend.Y) <= r.Top && Math.Max(pbegin.Y, pend.Y) >= r.Bottom)
							{
								return true;
							}
							break;
					}
				}
			return false;
		}
		/// <summary>
		/// Hit-tests the sections of a visible line in order; on a hit it stores the section's
		/// vertex indices for Translate, and on a miss, or for a hidden line, it resets them to -1.
		/// It also changes the geometry as it goes: a diagonal offset such as (8,6) is split into
		/// (8,0) followed by (0,6), so the list grows by one and the loop steps past the new entry.
		/// </summary>
		public override bool ContainsPoint(int x, int y)
		{
			if (Visible)
			{
				Point dp = Point.Empty; // для корректировки, если встретился отрезок некорректной длины
			    Point pStart = Points[0];
				Point pEnd = pStart;
				for (int i = 1; i < Points.Count; i++)
				{
					pEnd.Offset(Points[i]);
					switch (GetLineDirection(pStart, pEnd))
					{
						case LineDirectionType.Horizontal:
						case LineDirectionType.Vertical:
							if (GetLineArea(pStart, pEnd).Contains(x, y))
							{
								_startMovingPointIndex = i - 1;
								_endMovingPointIndex = i;
								return true;
							}
							dp = Points[i];
							break;
						case LineDirectionType.Unknown:
							dp = Points[i];
							Points.Insert(i, new Point(Points[i].X, 0));
							++i;
							Points[i] = new Point(0, Points[i].Y);
							break;
					}
				    // pStart advances by the full offset of the section just tested. dp holds that
				    // offset because Points[i] may have been rewritten in the split above.
				    pStart.Offset(dp);
				}
			}
			_startMovingPointIndex = -1;
			_endMovingPointIndex = -1;
			return false;
		}
		/// <summary>
		/// Возвращает указатель мыши для положения координат. Разварачивает линию
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="mousePos"></param>
		/// <returns></returns>
		public override Cursor GetCursorAt(int x, int y, ref MousePos mousePos)
		{
			// Works only outside emulation and for a visible line. Besides choosing the cursor, it
			// sets _movingBranchPoint for MoveBranchPoint: Start when the mouse is in the 5x5
			// square at a branch's first vertex, End when it is at the last vertex of a line with
			// branches. Holding Control wins and gives the cross cursor. ContainsPoint also
			// records the section for Translate.
			if (!Emulation && Visible)
			{
				_movingBranchPoint = LineSide.None;
				if (ContainsPoint(x, y)) // если координаты принадлежат одной из точек линии, то ищем отрезок в который входит данная точка, при нахождении отрезка запоминаем индекс точек, которые будут перемещаться при перемещении линии
				{
					mousePos = MousePos.None;
					if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
						return Cursors.Cross;
					else if (ParentLine != null && new Rectangle(Point.Subtract(FirstPoint, new Size(2, 2)), new Size(5, 5)).Contains(x, y))
					{
						// Курсор находится над квадратиком для перемещения ветви
						// кликаем - разворачиваем ветви
						_movingBranchPoint = LineSide.Start;
						mousePos = MousePos.ConnectPoint;
						return Commons.UserCursors[0];
					}
					else if (Branches.Count > 0 && new Rectangle(Point.Subtract(LastPoint, new Size(2, 2)), new Size(5, 5)).Contains(x, y))
					{
						_movingBranchPoint = LineSide.End;
						mousePos = MousePos.ConnectPoint;
						return Commons.UserCursors[0];
					}
					return Cursors.SizeAll;
				}
			}
			return Cursors.Default;
		}
		/// <summary>
		/// The order matters. The line first leaves its parent, which may merge a lone remaining
		/// sibling into the parent, and then unbinds its own connectors and those of its whole
		/// subtree.
		/// </summary>
		public override void Cleanup()
		{
			 if (ParentLine != null)
				ParentLine.DetachBranch(this);
			 DetachConnectors();
		}
		/// <summary>
		/// Asks each connector to drop this line, then empties the list; the clear comes only after
		/// the loop has finished walking the same list.
		/// </summary>
		private void DetachConnectors()
		{
			foreach(var connector in ImmediatelyLinkedConnectors)
				connector.DetachConnectedLine(this);
			_immediatelyLinkedConnectors.Clear();
			foreach(var branch in Branches)
				branch.DetachConnectors();
		}
		/// <summary>
		/// Установить канву. Перегружается для установки своим потомкам.
		/// </summary>
		/// <param name="g"></param>
		public override void SetCanvas(Graphics g)
		{
			base.SetCanvas(g);
			foreach (var line in Branches)
				line.SetCanvas(Canvas);
		}
		/// <summary>
		/// Стирает от прошлого
		/// </summary>
		public void ClearOldPoints()
		{
			// Works out the bounding box of the snapshot, padded to include the 7-pixel dots, and
			// reports it through OnRegionChanged so the old drawing gets repainted. Without a
			// canvas it does nothing, and the snapshot is kept.
			if (_oldPoints.Count > 0 && Canvas != null)
			{
				var minPoint = _oldPoints[0];
				var maxPoint = _oldPoints[0];
				var pEnd = _oldPoints[0];
				for (int i = 1; i < _oldPoints.Count; i++)
				{
					pEnd.Offset(_oldPoints[i]);
					minPoint.X = Math.Min(minPoint.X, pEnd.X);
					minPoint.Y = Math.Min(minPoint.Y, pEnd.Y);
					maxPoint.X = Math.Max(maxPoint.X, pEnd.X);
					maxPoint.Y = Math.Max(maxPoint.Y, pEnd.Y);
				}
				var rect = new Rectangle(minPoint.X - PointWidthHalf, minPoint.Y - PointWidthHalf,
					maxPoint.X - minPoint.X + PointWidth, maxPoint.Y - minPoint.Y + PointWidth);
				OnRegionChanged(rect);
				_oldPoints.Clear();
			}
		}

		/// <summary>
		/// Рисует линию
		/// </summary>
		public override void Draw(Rectangle rectangle)
		{
			// The colour comes from the nearest line that has an output connector, checking this
			// line first and then going upward. In emulation that connector's EmulColor is used
			// through a temporary pen that is disposed after drawing; otherwise the line's own Pen
			// is used.
			if (!Visible || Canvas == null)
				return;
			var line = this;

			while (null != line && line.OutConnector == null)
			{
				line = line.ParentLine;
			}

			if (Emulation && line != null && line.OutConnector != null)
			{
				using (var newPen = new Pen(line.OutConnector.EmulColor)) //выделяем память
				{
					DrawComplexLine(Canvas, newPen, Points);
				}
			}
			else
				DrawComplexLine(Canvas, Pen, Points);
			if (_canDrawConnectPoint)
				DrawConnectPoint(Pen.Color);
		}
		/// <summary>
		/// Only a line with branches has a junction to mark, and the dot is centred on its last
		/// vertex.
		/// </summary>
		private void DrawConnectPoint(Color col)
		{
			if (Branches.Count > 0)
			{
				Point p = GetPointAbsoluteLocation(Points.Count - 1);
				col = Emulation && Signal > 0 ? Color.Red : col;
				using (var br = new SolidBrush(col))
					Canvas.FillEllipse(br, p.X - PointWidthHalf, p.Y - PointWidthHalf, PointWidth, PointWidth);
			}
		}
		/// <summary>
		/// Turns each offset into a Size and draws from the running vertex to the next one, so n
		/// points give n - 1 strokes.
		/// </summary>
		private static void DrawComplexLine(Graphics g, Pen pen, IList<Point> points)
		{
			var start = points[0];
			var offsets = from p in points.Skip(1) select new Size(p);
			foreach(var offset in offsets)
			{
				var end = Point.Add(start, offset);

				g.DrawLine(pen, start, end);

				start = end;
			}
		}
		
		/// <summary>
		/// Gives the whole subtree the same pen colour.
		/// </summary>
		protected override void SetColor(Color color)
		{
			Pen.Color = color;
			foreach (var line in Branches)
			{
				line.SetColor(color);
			}
		}
		/// <summary>
		/// Рисует линию в режиме XOR
		/// </summary>
		public static void DrawXorComplexLine(Graphics g, Point startPoint, Point endPoint, LineDirectionType direction, double scaleFactor)
		{
			// Builds the same routing as Relocate, but into a temporary list, to draw a preview
			// between two points without touching any line.
			List<Point> points = new List<Point>{ startPoint };
			switch (direction)
			{
				case LineDirectionType.Vertical:
					if (startPoint.X != endPoint.X && startPoint.Y != endPoint.Y)
					{
						int halfDY = (endPoint.X - startPoint.X) / 2;
						points.Add(new Point(halfDY, 0));
						points.Add(new Point(0, endPoint.Y - startPoint.Y));
						points.Add(new Point(halfDY, 0));
					}
					else if (startPoint.X == endPoint.X)
						points.Add(new Point(0, endPoint.Y - startPoint.Y));
					else if (startPoint.Y == endPoint.Y)
						points.Add(new Point(endPoint.X - startPoint.X, 0));
					break;
				case LineDirectionType.Horizontal:
					if (startPoint.X != endPoint.X && startPoint.Y != endPoint.Y)
					{
						int halfDY = (endPoint.Y - startPoint.Y) / 2;
						points.Add(new Point(0, halfDY));
						points.Add(new Point(endPoint.X - startPoint.X, 0));
						points.Add(new Point(0, halfDY));
					}
					else
					{
						if (startPoint.X == endPoint.X)
							points.Add(new Point(0, endPoint.Y - startPoint.Y));
						else if (startPoint.Y == endPoint.Y)
							points.Add(new Point(endPoint.X - startPoint.X, 0));
					}
					break;
			}
			DrawXorComplexLine(g, points, scaleFactor);
		}
		/// <summary>
		/// Passes each section, as absolute coordinates, to GDIMethods.DrawXORLine with
		/// Color.White, PenStyles.PS_DOT and the given scale factor.
		/// </summary>
		private static void DrawXorComplexLine(Graphics g, IList<Point> points, double scaleFactor)
		{
			Point pStart = points[0];
			for (int i = 0; i < points.Count - 1; i++)
			{
				GDIMethods.DrawXORLine(g, 1, Color.White, pStart.X, pStart.Y, pStart.X + points[i + 1].X, pStart.Y + points[i + 1].Y, PenStyles.PS_DOT, scaleFactor);
				pStart.Offset(points[i + 1]);
			}
		}

		public override void DrawSelectDecoration()
		{
			if (Visible && Points.Any())
				base.DrawSelectDecoration();
		}

		public override Rectangle[] GetCorners()
		{
			// During a drag the snapshot in _oldPoints is used, so the corners show the geometry
			// from before the drag. Each vertex gets a 4x4 square centred on its absolute
			// position: for [(10,20),(30,0)] the squares start at (8,18) and (38,18).
			var points = _oldPoints.Any() ? _oldPoints : Points;

			if (!points.Any())
				return new Rectangle[] { };

			var corners = new Rectangle[points.Count];
			var firstPoint = points[0];

			var roundRadius = 2;
			corners[0] = new Rectangle(firstPoint.X - roundRadius, firstPoint.Y - roundRadius, roundRadius * 2, roundRadius * 2);

			for(var i =1; i < points.Count; i++)
			{
				firstPoint.Offset(points[i]);
				corners[i] = new Rectangle(firstPoint.X - roundRadius, firstPoint.Y - roundRadius, roundRadius * 2, roundRadius * 2);
			}

			return corners;
		}

		public override void DrawXorShape(double scaleFactor)
		{
			if (Visible && Canvas != null)
			{
				DrawXorComplexLine(Canvas, Points, scaleFactor);
			}
		}
		
		public override LogicSchemeObject Copy()
		{
			// Makes a deep copy of the geometry and of the branch tree, with each copied branch
			// pointing back to its new parent. Connectors are not copied, so the copy is unbound,
			// and it keeps the original's ConnectionLineID.
			var ln = new ComplexLine(Canvas, Point.Empty, Point.Empty, LineDirectionType.Vertical);
			CopyPropertiesTo(ln);
			ln.Points.Clear();
			for (int i = 0; i < Points.Count; i++)
				ln.Points.Add(Points[i]);
			ln._oldDirection = _oldDirection;
			ln._visible = _visible;
			ln._correctValue = _correctValue;
			ln.Rect = Rect;
			ln.ConnectionLineID = ConnectionLineID;
			ln.IsLogicSimCreated = IsLogicSimCreated;
			foreach (var line in Branches)
			{
				var childLine = (ComplexLine)line.Copy();
				childLine.ParentLine = ln;
				ln.Branches.Add(childLine);
			}
			return ln;
		}
		
		/// <summary>
		/// Обновляет параметры линии согласно смещению (рекурсивно)
		/// </summary>
		/// <param name="dx"></param>
		/// <param name="dy"></param>
		public override void Translate(int dx, int dy)
		{
			// Moves the section recorded by the last ContainsPoint across its own axis while
			// keeping the line's ends and its junctions with the parent and branches connected.
			// When nothing was hit, only the snapshot is taken. The steps are: limit the delta so
			// that adjacent runs or branch stubs do not reverse, insert zero-length joints where
			// the moved section must separate from a fixed end, shift the section, bring the
			// parent and the sibling or child branches to the new junction, and drop joints that
			// ended up redundant.
			if (dx != 0 || dy != 0)
			{
				CanDrawConnectPoint = false;
				SaveOldConnectPoints();
			}
			SaveOldPoints(false);
			Point prevP1 = GetPointAbsoluteLocation(_startMovingPointIndex);
			Point prevP2 = GetPointAbsoluteLocation(_endMovingPointIndex);
			bool noTranslationOne = false;
			//Сбрасывает отрезок
			if (_startMovingPointIndex != -1)
			{
				// A section whose endpoints share Y lies horizontally and can only move up or
				// down, so vertical is set; shared X sets horizontal. A zero-length section sets
				// both flags, and then _oldDirection decides if it is known.
				bool vertical = prevP1.Y == prevP2.Y, horizontal = prevP1.X == prevP2.X;
				
				if (vertical && horizontal)
				{
					if (_oldDirection != LineDirectionType.Unknown)
					{
						vertical = _oldDirection == LineDirectionType.Horizontal;
						horizontal = _oldDirection == LineDirectionType.Vertical;
					}
				}
				bool translationflagOfLine = false;
				#region Когда смещается по Y
				if (vertical)
				{
					// Если смещение по Y не является нулевым
					if (dy != 0)
					{
						#region Проверка на корректность смещения по Y
						
						// For a root line, or a branch whose moved section touches its own end,
						// the limit comes from each child branch's first vertical run. With dy =
						// -10 and a branch whose FirstLineHeight is -4, dy becomes -4, so that run
						// shrinks to zero instead of turning into +6.
						if (!(ParentLine != null && _endMovingPointIndex != Points.Count - 1))
						{
							foreach (var bline in Branches)
							{
								// dy не равно 0,
								//если первая часть линии не является нулевой, и смещается в сторону первой линии
								if (dy < 0 && bline.FirstLineHeight < 0 && bline.FirstLineHeight > dy
																		 || dy > 0 && bline.FirstLineHeight > 0 && bline.FirstLineHeight < dy)
								{
									dy = bline.FirstLineHeight;
									translationflagOfLine = true;
									break;
								}
							}
						}
						else
						{
							// A branch that moves its first section drags the junction, so the
							// delta is also limited by the siblings' first runs and by the
							// parent's last run. For example, a parent LastLineHeight of 5 and dy
							// = -8 give dy = -5, which brings that run to zero.
							if (_startMovingPointIndex == 0)
							{
								foreach (var bline in from item in ParentLine.Branches
													  where item != this
													  select item)
								{
									if (dy < 0 && bline.FirstLineHeight < 0 && bline.FirstLineHeight > dy
																			 || dy > 0 && bline.FirstLineHeight > 0 && bline.FirstLineHeight < dy)
									{
										dy = bline.FirstLineHeight;
										translationflagOfLine = true;
										break;
									}
								}
								if (dy < 0 && ParentLine.LastLineHeight > 0 && ParentLine.LastLineHeight < -dy
									|| dy > 0 && ParentLine.LastLineHeight < 0 && ParentLine.LastLineHeight > -dy)
								{
									dy = -ParentLine.LastLineHeight;
									translationflagOfLine = true;
								}
							}
						}
						// dy не равно 0,
						//если первая часть линии не является нулевой, и смещается в сторону линии выше
						if (!translationflagOfLine)
						{
							// Otherwise the limit comes from this line's own neighbours. Moving
							// section 1 changes Points[1], the first section, by dy, so with
							// Points[1].Y = 6 and dy = -10 the delta becomes -6 and the first
							// section ends at zero length instead of -4. A similar limit, based on
							// the last offset, applies when the moved section ends at the
							// second-to-last vertex.
							if (_startMovingPointIndex == 1 && dy < 0)
							{
								if (dy < 0 && Points[1].Y > 0 && Points[1].Y < -dy
									|| dy < 0 && Points[1].Y < 0 && Points[1].Y > dy)
								{
									dy = -Math.Abs(Points[1].Y);
								}
							}
							else if (_startMovingPointIndex == 1 && dy > 0)
							{
								if (dy > 0 && Points[1].Y < 0 && Points[1].Y > -dy
									|| dy > 0 && Points[1].Y > 0 && Points[1].Y < dy)
								{
									dy = Math.Abs(Points[1].Y);
								}
							}
							if (_endMovingPointIndex == Points.Count - 2 && dy < 0)
							{
								if (dy < 0 && Points[Points.Count - 1].Y > 0 && Points[Points.Count - 1].Y < -dy
									|| dy < 0 && Points[Points.Count - 1].Y < 0 && Points[Points.Count - 1].Y > dy)
								{
									dy = -Math.Abs(Points[Points.Count - 1].Y);
								}
							}
							else if (_endMovingPointIndex == Points.Count - 2 && dy > 0)
							{
								if (dy > 0 && Points[Points.Count - 1].Y < 0 && Points[Points.Count - 1].Y > -dy
									|| dy > 0 && Points[Points.Count - 1].Y > 0 && Points[Points.Count - 1].Y < dy)
								{
									dy = Math.Abs(Points[Points.Count - 1].Y);
								}
							}
						}

						#endregion

						#region Корректирующие точки
						// A branch made of a single section cannot move without bending, so a zero
						// offset is inserted after its start as a joint, unless a sibling's first
						// run or the parent's last run already reaches far enough in the direction
						// of dy. For example, with dy = -5 a sibling FirstLineHeight of -12 means
						// no joint is inserted. A zero offset is also appended at the end unless a
						// child's first run can take up the move. Inserting at index 1 shifts the
						// moving indices.
						if (ParentLine != null && Points.Count == 2)
						{
							//Первая точка
							bool noExtraPoint = true;
							foreach (var bline in ParentLine.Branches)
								if (!bline.Equals(this))
									if (dy < 0 && bline.FirstLineHeight <= dy
										|| dy > 0 && bline.FirstLineHeight >= dy)
									{
										noExtraPoint = false;
										break;
									}
							if (dy < 0 && (-ParentLine.LastLineHeight) <= dy
								|| dy > 0 && (-ParentLine.LastLineHeight) >= dy)
								noExtraPoint = false;
							if (noExtraPoint)
							{
								Points.Insert(1, new Point(0, 0));
								_endMovingPointIndex++;
								_startMovingPointIndex++;
							}
							//Добавочная точка
							noExtraPoint = true;
							foreach (var bline in Branches)
								if (!bline.Equals(this))
									if (dy < 0 && bline.FirstLineHeight <= dy
										|| dy > 0 && bline.FirstLineHeight >= dy)
									{
										noExtraPoint = false;
										break;
									}
							if (noExtraPoint)
								Points.Add(new Point(0, 0));
							#endregion

							// After the move, the siblings are brought to this branch's new start,
							// the parent's last vertical run is lengthened by dy or a vertical
							// (0,dy) is appended to it so it reaches the new junction, and this
							// line's own branches are brought to its new end.
							MoveLineSegmentByY(_startMovingPointIndex, _endMovingPointIndex, dy);
							#region Поправляем родительскую линию под дочернюю
							foreach (var bline in
								ParentLine.Branches.Where(bline => !bline.Equals(this)))
								bline.SetStartPoint(FirstPoint, LineSegmentPart.ChildStart, LineDirectionType.Horizontal);
							if (!ParentLine.LastPoint.Equals(FirstPoint))
							{
								if (ParentLine.GetLineSectionDirection(ParentLine.Points.Count - 2) == LineDirectionType.Horizontal)
									ParentLine.Points.Add(new Point(0, dy));
								else
									ParentLine.Points[ParentLine.Points.Count - 1] = Point.Add(ParentLine.Points[ParentLine.Points.Count - 1], new Size(0, dy));
							}
							#endregion
							foreach (var bline in Branches)
								bline.SetStartPoint(LastPoint, LineSegmentPart.ParentEnd, LineDirectionType.Horizontal);
						}
						else if (Branches.Count == 0)
						{
							#region Добавление недостающих линий
							// When a leaf moves its first section, a root line duplicates its
							// start as a fixed anchor followed by a zero offset: [(10,20),(0,30)]
							// becomes [(10,20),(0,0),(0,30)], and the moving indices shift by one.
							// A branch does the same only when no sibling or parent run can take
							// up the move, and in that case it also drags the junction, the parent
							// and the siblings along.
							if (_startMovingPointIndex == 0 || _endMovingPointIndex == 0)
							{
								
								// смещение БУДЕТ не горизонтальным             
								// Первую точку вставляем!
								if (ParentLine == null)
								{
									Points.Insert(0, new Point(Points[0].X, Points[0].Y));
									Points[1] = new Point(0, 0);
									_endMovingPointIndex++;
									_startMovingPointIndex++;
								}
								else
								{
									// Если вставляем точку, то не забываем про родительскую линию и ветки!
									if (ParentLine != null)
									{
										#region Проверка на корректность смещения по Y
										//если линия не является нулевой, но без ветвей, 
										//или хотябы одна из ветвей нулевая
										bool noExtraPoint = true;

										foreach (var bline in (from item in ParentLine.Branches
															   where item != this
															   select item))
											if (dy < 0 && bline.FirstLineHeight <= dy
												|| dy > 0 && bline.FirstLineHeight >= dy)
											{
												noExtraPoint = false;
												break;
											}
										if (dy < 0 && (-ParentLine.LastLineHeight) <= dy
											|| dy > 0 && (-ParentLine.LastLineHeight) >= dy)
											noExtraPoint = false;
										if (noExtraPoint)
										{
											Points.Insert(0, new Point(Points[0].X, Points[0].Y));
											Points[1] = new Point(0, 0);
											_endMovingPointIndex++;
											_startMovingPointIndex++;
										}
										#endregion
									}
									MoveLineSegmentByY(_startMovingPointIndex, _endMovingPointIndex, dy);
									noTranslationOne = true;
									foreach (var bline in (from ln in ParentLine.Branches
														   where ln != this
														   select ln))
										bline.SetStartPoint(FirstPoint, LineSegmentPart.ChildStart, LineDirectionType.Horizontal);
									if (!ParentLine.LastPoint.Equals(FirstPoint))
									{
										if (ParentLine.GetLineSectionDirection(ParentLine.Points.Count - 2) == LineDirectionType.Horizontal)
											ParentLine.Points.Add(new Point(0, dy));
										else
											ParentLine.Points[ParentLine.Points.Count - 1] = Point.Add(ParentLine.Points[ParentLine.Points.Count - 1], new Size(0, dy));
									}
								}
							}
							// Moving a leaf's last section appends a zero offset, which
							// MoveLineSegmentByY then turns into (0,-dy), so the end vertex stays
							// where it was.
							if (_startMovingPointIndex == Points.Count - 1 || _endMovingPointIndex == Points.Count - 1) // последнюю точку не вставляем
								Points.Add(new Point(0, 0));
							#endregion
							#region Удаление лишних линий и сдвиг
							// For a root line the move happens here. Afterwards, joints that
							// collapsed onto the start or the end are removed again: if a moved
							// vertex now coincides with Points[0], RemovePoint(0) makes the next
							// vertex the new absolute start.
							if (ParentLine == null)
							{
								MoveLineSegmentByY(_startMovingPointIndex, _endMovingPointIndex, dy);
								prevP1 = GetPointAbsoluteLocation(_startMovingPointIndex);
								prevP2 = GetPointAbsoluteLocation(_endMovingPointIndex);
								if (prevP1.Equals(Points[0]) || prevP2.Equals(Points[0]))
								{
									RemovePoint(0);
									_endMovingPointIndex--;
									_startMovingPointIndex--;
								}
								prevP1 = GetPointAbsoluteLocation(_startMovingPointIndex);
								prevP2 = GetPointAbsoluteLocation(_endMovingPointIndex);
								if (prevP1.Equals(GetPointAbsoluteLocation(Points.Count - 1)) || prevP2.Equals(GetPointAbsoluteLocation(Points.Count - 1)))
									Points.Remove(Points[Points.Count - 1]);
							}
							else
							{
								// noTranslationOne records that the branch case above has already
								// applied the move, so it is not applied a second time.
								if (!noTranslationOne)
									MoveLineSegmentByY(_startMovingPointIndex, _endMovingPointIndex, dy);
								if (Points.Count > 2 && _startMovingPointIndex > 0 && _endMovingPointIndex > 0)
								{
									prevP1 = GetPointAbsoluteLocation(_startMovingPointIndex);
									prevP2 = GetPointAbsoluteLocation(_endMovingPointIndex);
									if (prevP1.Equals(Points[0]) || prevP2.Equals(Points[0]))
									{
										RemovePoint(0);
										_endMovingPointIndex--;
										_startMovingPointIndex--;
									}
								}
								if (Points.Count > 2 && _startMovingPointIndex < Points.Count - 1 && _endMovingPointIndex < Points.Count - 1)
								{
									prevP1 = GetPointAbsoluteLocation(_startMovingPointIndex);
									prevP2 = GetPointAbsoluteLocation(_endMovingPointIndex);
									if (prevP1.Equals(GetPointAbsoluteLocation(Points.Count - 1)) || prevP2.Equals(GetPointAbsoluteLocation(Points.Count - 1)))
										Points.Remove(Points[Points.Count - 1]);
								}
							}
							#endregion
						}
						else
						{
							#region Добавление недостающих линий
							// Same joint handling as for a leaf. Moving the last section also
							// moves the junction, so a joint is appended only when no child's
							// first run can take up dy, and the children are then brought to the
							// new end.
							if (_startMovingPointIndex == 0 || _endMovingPointIndex == 0)
							{
								if (ParentLine == null)
								{
									Points.Insert(0, new Point(Points[0].X, Points[0].Y));
									Points[1] = new Point(0, 0);
									_endMovingPointIndex++;
									_startMovingPointIndex++;
								}
								else
								{
									// Если вставляем точку, то не забываем про родительскую линию и ветки!
									if (ParentLine != null)
									{
										#region Проверка на корректность смещения по Y
										//если линия не является нулевой, но без ветвей, 
										//или хотябы одна из ветвей нулевая
										bool noExtraPoint = true;

										foreach (var bline in (from item in ParentLine.Branches
															   where item != this
															   select item))
											if (dy < 0 && bline.FirstLineHeight <= dy
																|| dy > 0 && bline.FirstLineHeight >= dy)
											{
												noExtraPoint = false;
												break;
											}
										if (dy < 0 && (-ParentLine.LastLineHeight) <= dy
													|| dy > 0 && (-ParentLine.LastLineHeight) >= dy)
											noExtraPoint = false;
										if (noExtraPoint)
										{
											Points.Insert(0, new Point(Points[0].X, Points[0].Y));
											Points[1] = new Point(0, 0);
											_endMovingPointIndex++;
											_startMovingPointIndex++;
										}
										#endregion
									}
									MoveLineSegmentByY(_startMovingPointIndex, _endMovingPointIndex, dy);
									noTranslationOne = true;
									foreach (var bline in
										ParentLine.Branches.Where(bline => !bline.Equals(this)))
										bline.SetStartPoint(FirstPoint, LineSegmentPart.ChildStart, LineDirectionType.Horizontal);
									if (!ParentLine.LastPoint.Equals(FirstPoint))
									{
										if (ParentLine.GetLineSectionDirection(ParentLine.Points.Count - 2) == LineDirectionType.Horizontal)
											ParentLine.Points.Add(new Point(0, dy));
										else
											ParentLine.Points[ParentLine.Points.Count - 1] = Point.Add(ParentLine.Points[ParentLine.Points.Count - 1], new Size(0, dy));
									}
								}

							}
							// A section that lies strictly inside the line moves without needing
							// any joints.
							if (_startMovingPointIndex > 0 && _endMovingPointIndex < Points.Count - 1)
							{
								if (!noTranslationOne)
									MoveLineSegmentByY(_startMovingPointIndex, _endMovingPointIndex, dy);
							}
							if (_startMovingPointIndex == Points.Count - 1 || _endMovingPointIndex == Points.Count - 1) // последнюю точку не вставляем
							{
								bool noExtraPoint = true;
								foreach (var bline in Branches)
									if (dy < 0 && bline.FirstLineHeight <= dy
																|| dy > 0 && bline.FirstLineHeight >= dy)
									{
										noExtraPoint = false;
										break;
									}
								if (noExtraPoint)
									Points.Add(new Point(0, 0));
								MoveLineSegmentByY(_startMovingPointIndex, _endMovingPointIndex, dy);
								foreach (var bline in Branches)
									bline.SetStartPoint(LastPoint, LineSegmentPart.ParentEnd, LineDirectionType.Horizontal);
							}
							#endregion
							#region Удаление лишних линий
							// Collapsed joints at either end are removed, as in the leaf case, but
							// only while more than two points remain.
							if (Points.Count > 2 && _startMovingPointIndex > 0 && _endMovingPointIndex > 0)
							{
								prevP1 = GetPointAbsoluteLocation(_startMovingPointIndex);
								prevP2 = GetPointAbsoluteLocation(_endMovingPointIndex);
								if (prevP1.Equals(Points[0]) || prevP2.Equals(Points[0]))
								{
									RemovePoint(0);
									_endMovingPointIndex--;
									_startMovingPointIndex--;
								}
							}
							if (Points.Count > 2 && _startMovingPointIndex < Points.Count - 1 && _endMovingPointIndex < Points.Count - 1)
							{
								prevP1 = GetPointAbsoluteLocation(_startMovingPointIndex);
								prevP2 = GetPointAbsoluteLocation(_endMovingPointIndex);
								if (prevP1.Equals(GetPointAbsoluteLocation(Points.Count - 1)) || prevP2.Equals(GetPointAbsoluteLocation(Points.Count - 1)))
									Points.Remove(Points[Points.Count - 1]);
							}
							#endregion
						}
					}
				}
				#endregion
				#region Когда смещается по X
				// Mirror of the Y handling for sections that move sideways: widths take the place
				// of heights, and Vertical is passed as the parent direction when branches are
				// brought to the new junction.
				if (horizontal)
				{
					// Если смещение по X не является нулевым
					if (dx != 0)
					{
						translationflagOfLine = false;
						#region Проверка на корректность смещения по X
						//если линия не является нулевой и смещается в сторону первой линии

						if (!(ParentLine != null && _endMovingPointIndex != Points.Count - 1))
						{
							foreach (var bline in Branches)
							{
								// dx не равно 0,
								//если первая часть линии не является нулевой, и смещается в сторону первой линии
								if (dx < 0 && bline.FirstLineWidth < 0 && bline.FirstLineWidth > dx
									|| dx > 0 && bline.FirstLineWidth > 0 && bline.FirstLineWidth < dx)
								{
									dx = bline.FirstLineWidth;
									translationflagOfLine = true;
									break;
								}
							}
						}
						else
						{
							if (_startMovingPointIndex == 0)
							{
								foreach (var bline in from item in ParentLine.Branches
													  where item != this
													  select item)
								{
									// dx не равно 0,
									//если первая часть линии не является нулевой, и смещается в сторону первой линии
									if (dx < 0 && bline.FirstLineWidth < 0 && bline.FirstLineWidth > dx
										|| dx > 0 && bline.FirstLineWidth > 0 && bline.FirstLineWidth < dx)
									{
										dx = bline.FirstLineWidth;
										translationflagOfLine = true;
										break;
									}
								}
								if (dx < 0 && ParentLine.LastLineWidth > 0 && ParentLine.LastLineWidth < -dx
									|| dx > 0 && ParentLine.LastLineWidth < 0 && ParentLine.LastLineWidth > -dx)
								{
									dx = -ParentLine.LastLineWidth;
									translationflagOfLine = true;
								}
							}
						}
						// dx не равно 0,
						//если первая часть линии не является нулевой, и смещается в сторону линии выше
						if (!translationflagOfLine)
						{
							if (_startMovingPointIndex == 1 && dx < 0)
							{
								if (dx < 0 && Points[1].X > 0 && Points[1].X < -dx
									|| dx < 0 && Points[1].X < 0 && Points[1].X > dx)
								{
									dx = -Math.Abs(Points[1].X);
								}
							}
							else if (_startMovingPointIndex == 1 && dx > 0)
							{
								if (dx > 0 && Points[1].X < 0 && Points[1].X > -dx
									|| dx > 0 && Points[1].X > 0 && Points[1].X < dx)
								{
									dx = Math.Abs(Points[1].X);
								}
							}
							if (_endMovingPointIndex == Points.Count - 2 && dx < 0)
							{
								if (dx < 0 && Points[Points.Count - 1].X > 0 && Points[Points.Count - 1].X < -dx
									|| dx < 0 && Points[Points.Count - 1].X < 0 && Points[Points.Count - 1].X > dx)
								{
									dx = -Math.Abs(Points[Points.Count - 1].X);
								}
							}
							else if(_endMovingPointIndex == Points.Count - 2 && dx > 0)
							{
								if (dx > 0 && Points[Points.Count - 1].X < 0 && Points[Points.Count - 1].X > -dx
									|| dx > 0 && Points[Points.Count - 1].X > 0 && Points[Points.Count - 1].X < dx)
								{
									dx = Math.Abs(Points[Points.Count - 1].X);
								}
							}
						}
						#endregion

						#region Корректирующие точки
						if (ParentLine != null && Points.Count == 2)
						{
							bool noExtraPoint = true;
							foreach (var bline in ParentLine.Branches)
								if (!bline.Equals(this))
									if (dx < 0 && bline.FirstLineWidth <= dx
										|| dx > 0 && bline.FirstLineWidth >= dx)
									{
										noExtraPoint = false;
										break;
									}
							if (dx < 0 && (-ParentLine.LastLineWidth) <= dx
								|| dx > 0 && (-ParentLine.LastLineWidth) >= dx)
								noExtraPoint = false;
							if (noExtraPoint)
							{
								Points.Insert(1, new Point(0, 0));
								_endMovingPointIndex++;
								_startMovingPointIndex++;
							}
							noExtraPoint = true;
							foreach (var bline in Branches)
								if (!bline.Equals(this))
									if (dx < 0 && bline.FirstLineWidth <= dx
										|| dx > 0 && bline.FirstLineWidth >= dx)
									{
										noExtraPoint = false;
										break;
									}
							if (noExtraPoint)
								Points.Add(new Point(0, 0));
						#endregion
							MoveLineSegmentByX(_startMovingPointIndex, _endMovingPointIndex, dx);
							#region Поправляем родительскую линию под дочернюю
							foreach (var bline in
								ParentLine.Branches.Where(bline => !bline.Equals(this)))
								bline.SetStartPoint(FirstPoint, LineSegmentPart.ChildStart, LineDirectionType.Vertical);
							if (!ParentLine.LastPoint.Equals(FirstPoint))
							{
								// If the parent ends in a vertical section, a horizontal (dx,0) is
								// appended to it; otherwise its last horizontal offset is
								// lengthened by dx.
								if (ParentLine.GetLineSectionDirection(ParentLine.Points.Count - 2) == LineDirectionType.Vertical)
									ParentLine.Points.Add(new Point(dx, 0));
								else
									ParentLine.Points[ParentLine.Points.Count - 1] = Point.Add(ParentLine.Points[ParentLine.Points.Count - 1], new Size(dx, 0));
							}
							#endregion
							foreach (var bline in Branches)
								bline.SetStartPoint(LastPoint, LineSegmentPart.ParentEnd, LineDirectionType.Vertical);

						}
						else if (Branches.Count == 0)
						{
							#region Добавление недостающих линий
							if (_startMovingPointIndex == 0 || _endMovingPointIndex == 0)
							{
								// смещение НЕ будет горизонтальным             
								// Первую точку вставляем!
								if (ParentLine == null)
								{
									Points.Insert(0, new Point(Points[0].X, Points[0].Y));
									Points[1] = new Point(0, 0);
									_endMovingPointIndex++;
									_startMovingPointIndex++;
								}
								else
								{
									// Если вставляем точку, то не забываем про родительскую линию и ветки!
									if (ParentLine != null)
									{
										#region Проверка на корректность смещения по X

										bool noExtraPoint = true;

										foreach (var bline in (from item in ParentLine.Branches
															   where item != this
															   select item))
											if (dx < 0 && bline.FirstLineWidth <= dx
										|| dx > 0 && bline.FirstLineWidth >= dx)
											{
												noExtraPoint = false;
												break;
											}
										if (dx < 0 && (-ParentLine.LastLineWidth) <= dx
													|| dx > 0 && (-ParentLine.LastLineWidth) >= dx)
											noExtraPoint = false;
										//если линия не является нулевой, но без ветвей, 
										//или хотябы одна из ветвей нулевая
										if (noExtraPoint)
										{
											Points.Insert(0, new Point(Points[0].X, Points[0].Y));
											Points[1] = new Point(0, 0);
											_endMovingPointIndex++;
											_startMovingPointIndex++;
										}
										#endregion

									}

									MoveLineSegmentByX(_startMovingPointIndex, _endMovingPointIndex, dx);
									noTranslationOne = true;
									foreach (var bline in (from ln in ParentLine.Branches
														   where ln != this
														   select ln))
										bline.SetStartPoint(FirstPoint, LineSegmentPart.ChildStart, LineDirectionType.Vertical);
									if (!ParentLine.LastPoint.Equals(FirstPoint))
									{
										// Same effect as the parent adjustment above, with the
										// test written the other way round: a horizontal last
										// section of the parent is lengthened by dx, and otherwise
										// (dx,0) is appended.
										if (ParentLine.GetLineSectionDirection(ParentLine.Points.Count - 2) == LineDirectionType.Horizontal)
											ParentLine.Points[ParentLine.Points.Count - 1] = Point.Add(ParentLine.Points[ParentLine.Points.Count - 1], new Size(dx, 0));
										else
											ParentLine.Points.Add(new Point(dx, 0));
									}
								}

							}
							if (_startMovingPointIndex == Points.Count - 1 || _endMovingPointIndex == Points.Count - 1) // последнюю точку не вставляем
								Points.Add(new Point(0, 0));
							#endregion

							#region Удаление лишних линий и сдвиг
							if (ParentLine == null)
							{
								MoveLineSegmentByX(_startMovingPointIndex, _endMovingPointIndex, dx);
								prevP1 = GetPointAbsoluteLocation(_startMovingPointIndex);
								prevP2 = GetPointAbsoluteLocation(_endMovingPointIndex);
								if (prevP1.Equals(Points[0]) || prevP2.Equals(Points[0]))
								{
									RemovePoint(0);
									_endMovingPointIndex--;
									_startMovingPointIndex--;
								}
								prevP1 = GetPointAbsoluteLocation(_startMovingPointIndex);
								prevP2 = GetPointAbsoluteLocation(_endMovingPointIndex);
								if (prevP1.Equals(GetPointAbsoluteLocation(Points.Count - 1)) || prevP2.Equals(GetPointAbsoluteLocation(Points.Count - 1)))
									Points.Remove(Points[Points.Count - 1]);
							}
							else
							{
								// For a branch leaf this block handles only an inner section; a
								// move of its first section was already applied above.
								if (_startMovingPointIndex > 0 && _endMovingPointIndex < Points.Count - 1)
								{
									if (!noTranslationOne)
										MoveLineSegmentByX(_startMovingPointIndex, _endMovingPointIndex, dx);
									prevP1 = GetPointAbsoluteLocation(_startMovingPointIndex);
									prevP2 = GetPointAbsoluteLocation(_endMovingPointIndex);
									if (prevP1.Equals(Points[0]) || prevP2.Equals(Points[0]))
									{
										RemovePoint(0);
										_endMovingPointIndex--;
										_startMovingPointIndex--;
									}
									prevP1 = GetPointAbsoluteLocation(_startMovingPointIndex);
									prevP2 = GetPointAbsoluteLocation(_endMovingPointIndex);
									if (prevP1.Equals(GetPointAbsoluteLocation(Points.Count - 1)) || prevP2.Equals(GetPointAbsoluteLocation(Points.Count - 1)))
										Points.Remove(Points[Points.Count - 1]);
								}
							}
							#endregion
						}
						else
						{
							#region Добавление недостающих линий
							if (_startMovingPointIndex == 0 || _endMovingPointIndex == 0)
							{

								// смещение НЕ будет горизонтальным             
								// Первую точку вставляем!
								if (ParentLine == null)
								{
									Points.Insert(0, new Point(Points[0].X, Points[0].Y));
									Points[1] = new Point(0, 0);
									_endMovingPointIndex++;
									_startMovingPointIndex++;
								}
								else
								{
									// Если вставляем точку, то не забываем про родительскую линию и ветки!
									if (ParentLine != null)
									{
										#region Проверка на корректность смещения по X
										//если линия не является нулевой, но без ветвей, 
										//или хотябы одна из ветвей нулевая
										bool noExtraPoint = true;

										foreach (var bline in (from item in ParentLine.Branches
															   where item != this
															   select item))
											if (dx < 0 && bline.FirstLineWidth <= dx
																|| dx > 0 && bline.FirstLineWidth >= dx)
											{
												noExtraPoint = false;
												break;
											}
										if (dx < 0 && (-ParentLine.LastLineWidth) <= dx
																|| dx > 0 && (-ParentLine.LastLineWidth) >= dx)
											noExtraPoint = false;
										if (noExtraPoint)
										{
											Points.Insert(0, new Point(Points[0].X, Points[0].Y));
											Points[1] = new Point(0, 0);
											_endMovingPointIndex++;
											_startMovingPointIndex++;
										}
										#endregion
									}
									MoveLineSegmentByX(_startMovingPointIndex, _endMovingPointIndex, dx);
									noTranslationOne = true;
									foreach (var bline in
										ParentLine.Branches.Where(bline => !bline.Equals(this)))
										bline.SetStartPoint(FirstPoint, LineSegmentPart.ChildStart, LineDirectionType.Vertical);
									if (!ParentLine.LastPoint.Equals(FirstPoint))
									{
										if (ParentLine.GetLineSectionDirection(ParentLine.Points.Count - 2) == LineDirectionType.Horizontal)
											ParentLine.Points[ParentLine.Points.Count - 1] = Point.Add(ParentLine.Points[ParentLine.Points.Count - 1], new Size(dx, 0));
										else
											ParentLine.Points.Add(new Point(dx, 0));
									}
								}

							}
							if (_startMovingPointIndex == Points.Count - 1 || _endMovingPointIndex == Points.Count - 1) // последнюю точку не вставляем
							{
								bool noExtraPoint = true;
								foreach (var bline in Branches)
									if (dx < 0 && bline.FirstLineWidth <= dx
																|| dx > 0 && bline.FirstLineWidth >= dx)
									{
										noExtraPoint = false;
										break;
									}
								if (noExtraPoint)
									Points.Add(new Point(0, 0));
								MoveLineSegmentByX(_startMovingPointIndex, _endMovingPointIndex, dx);
								noTranslationOne = true;
								foreach (var bline in Branches)
									bline.SetStartPoint(LastPoint, LineSegmentPart.ParentEnd, LineDirectionType.Vertical);
							}
							if (_startMovingPointIndex > 0 && _endMovingPointIndex < Points.Count - 1)
							{
								if (!noTranslationOne)
									MoveLineSegmentByX(_startMovingPointIndex, _endMovingPointIndex, dx);
							}

							#endregion
							#region Удаление лишних линий
							if (Points.Count > 2 && _startMovingPointIndex > 0 && _endMovingPointIndex > 0)
							{
								prevP1 = GetPointAbsoluteLocation(_startMovingPointIndex);
								prevP2 = GetPointAbsoluteLocation(_endMovingPointIndex);
								if (prevP1.Equals(Points[0]) || prevP2.Equals(Points[0]))
								{
									RemovePoint(0);
									_endMovingPointIndex--;
									_startMovingPointIndex--;
								}
							}
							if (Points.Count > 2 && _startMovingPointIndex < Points.Count - 1 && _endMovingPointIndex < Points.Count - 1)
							{
								prevP1 = GetPointAbsoluteLocation(_startMovingPointIndex);
								prevP2 = GetPointAbsoluteLocation(_endMovingPointIndex);
								if (prevP1.Equals(GetPointAbsoluteLocation(Points.Count - 1)) || prevP2.Equals(GetPointAbsoluteLocation(Points.Count - 1)))
									Points.Remove(Points[Points.Count - 1]);
							}
							#endregion
						}
					}
				}
				#endregion
			}
		}
		
		/// <summary>
		/// Shifts the whole line by moving only its absolute start, because every later point is
		/// relative; branches stay where they are. The snapshot is taken first so the old area can
		/// be repainted.
		/// </summary>
		public void TranslateWithSaveOldPoints(int dx, int dy)
		{
			SaveOldPoints(false);
			FirstPoint = Point.Add(FirstPoint, new Size(dx, dy));
		}
		/// <summary>
		/// Перемещение без стирания старого и с изменением родителя(!)
		/// </summary>
		/// <param name="dx"></param>
		/// <param name="dy"></param>
		public override void MoveInternal(int dx, int dy)
		{
			// Same shift as TranslateWithSaveOldPoints, but without taking a snapshot.
			FirstPoint = Point.Add(FirstPoint, new Size(dx, dy));
		}

		/// <summary>
		/// Восстанавливает прошлую позицию (до предыдущего вызова SaveOldPoints)
		/// </summary>
		public void RestoreOldPoints()
		{
			// Puts the snapshot back and empties it; with an empty snapshot the points are left as
			// they are. Branches keep their current geometry.
			if (_oldPoints.Count > 0)
			{
				Points.Clear();
				Points.AddRange(_oldPoints);
				_oldPoints.Clear();
			}
		}

		/// <summary>
		/// Прекращает перемещения: удаляет старые очертания, устанавливает границы
		/// </summary>
		public override void EndTranslate()
		{
			// ClearOldPoints runs first, so the area from before the drag is invalidated before
			// the snapshot is thrown away. Then junction dots are enabled again, small jogs are
			// straightened by Correct, zero-length and collinear offsets are merged here and in
			// the direct branches, and every bounds rectangle is reported for repaint. A line
			// without a Parent gets its Location back from EmulationLocation.
			ClearOldPoints();
			CanDrawConnectPoint = true;
			Correct();
			RemoveUselessPoints();
			foreach(var branch in Branches)
				branch.RemoveUselessPoints();
			if (Parent == null)
				Location = EmulationLocation;
			_oldDirection = LineDirectionType.Unknown;
			BoundsChanged = true;
			GetAllBounds().Each(OnRegionChanged);
		}

		/// <summary>
		/// Перемещает линию и ветви по X и Y
		/// </summary>
		/// <param name="dx"></param>
		/// <param name="dy"></param>
		public void MoveLineAndBranches(int dx, int dy)
		{
			// Moving only each line's Points[0] shifts the whole tree rigidly, because every other
			// entry is an offset.
			Points[0] = Point.Add(Points[0], new Size(dx, dy));
			foreach (var branch in Branches)
				branch.MoveLineAndBranches(dx, dy);
		}
		/// <summary>
		/// Двигает точку соединения ветвей
		/// </summary>
		/// <param name="dx"></param>
		/// <param name="dy"></param>
		public void MoveBranchPoint(int dx, int dy)
		{
			// Drags the junction that GetCursorAt selected earlier. Snapshots are taken on the
			// parent (or on this line if it has none) and on its branches before anything moves.
			// Start moves the parent's end and the start of every branch of the parent, this one
			// included; End moves this line's end and the start of each of its branches, so the
			// junction stays shared.
			ComplexLine cparent = ParentLine ?? this;
			cparent.SaveOldPoints(false);
			foreach (var bline in cparent.Branches)
				   bline.SaveOldPoints(false);
			switch (_movingBranchPoint)
			{
				//тянем родителя
				case LineSide.Start:
					if (ParentLine != null)
					{
						ParentLine.MoveLineEnd(dx, dy);
						foreach (var bline in ParentLine.Branches)
							bline.MoveLineStart(dx, dy);
					}
					break;
				//тянем ветви
				case LineSide.End:
					if (Branches.Count > 0)
					{
						MoveLineEnd(dx, dy);
						foreach (var bline in Branches)
							bline.MoveLineStart(dx, dy);
					}
					break;
				default:
					break;
			}
		}
		
		/// <summary>
		/// Перемещает начало линии на (dx, dy), используется при перемещении линии в целом
		/// </summary>
		/// <param name="dx"></param>
		/// <param name="dy"></param>
		public void MoveLineStart(int dx, int dy)
		{
			// Moves the start while the end stays fixed: the first horizontal section absorbs -dx
			// and the first vertical section absorbs -dy. If there is no such section, a closing
			// offset is appended, so a purely vertical [(0,0),(0,30)] moved by dx = 5 becomes
			// [(5,0),(0,30),(-5,0)].
			if (dx != 0)
			{
				Points[0] = Point.Add(Points[0], new Size(dx, 0));
				int index = GetFirstLineSectionOfDirection(LineDirectionType.Horizontal);
				if (index != -1)
					Points[index + 1] = Point.Add(Points[index + 1], new Size(-dx, 0));
				else
					Points.Add(new Point(-dx, 0));
			}
			if (dy != 0)
			{
				Points[0] = Point.Add(Points[0], new Size(0, dy));
				int index = GetFirstLineSectionOfDirection(LineDirectionType.Vertical);
				if (index != -1)
					Points[index + 1] = Point.Add(Points[index + 1], new Size(0, -dy));
				else
					Points.Add(new Point(0, -dy));
			}
			RemoveUselessPoints();
			BoundsChanged = true;
			OnRegionChanged(Bounds);
		}
		/// <summary>
		/// Перемещает конец линии на (dx, dy), используется при перемещении линии в целом
		/// </summary>
		/// <param name="dx"></param>
		/// <param name="dy"></param>
		public void MoveLineEnd(int dx, int dy)
		{
			// Moves the end by lengthening the last section on each axis: for
			// [(0,0),(20,0),(0,30)] and dx = 5, the horizontal offset becomes (25,0) and the end
			// moves from (20,30) to (25,30). If there is no section on that axis, a new offset is
			// appended.
			if (dx != 0)
			{
				int index = GetLastLineSectionOfDirection(LineDirectionType.Horizontal);
				if (index != -1)
					Points[index + 1] = Point.Add(Points[index + 1], new Size(dx, 0));
				else
					Points.Add(new Point(dx, 0));
			}
			if (dy != 0)
			{
				int index = GetLastLineSectionOfDirection(LineDirectionType.Vertical);
				if (index != -1)
					Points[index + 1] = Point.Add(Points[index + 1], new Size(0, dy));
				else
					Points.Add(new Point(0, dy));
			}
			RemoveUselessPoints();
			BoundsChanged = true;
			OnRegionChanged(Bounds);
		}

		/// <summary>
		/// Перемещает начало линии в заданное место без стирания
		/// </summary>
		/// <param name="p"></param>
		public void MoveLineStartTo(Point p)
		{
			// Turns an absolute target into a delta from the current start; MoveLineEndTo does the
			// same for the end.
			Point offset = Point.Subtract(p, new Size(GetPointAbsoluteLocation(0)));
			MoveLineStart(offset.X, offset.Y);
		}
		/// <summary>
		/// Перемещает конец линии в заданное место без стирания
		/// </summary>
		/// <param name="p"></param>
		public void MoveLineEndTo(Point p)
		{
			Point offset = Point.Subtract(p, new Size(GetPointAbsoluteLocation(Points.Count - 1)));
			MoveLineEnd(offset.X, offset.Y);
		}
		/// <summary>
		/// Возвращает индекс перого линейного отрезка заданного направления или -1
		/// </summary>
		/// <param name="lineDirection"></param>
		/// <returns></returns>
		private int GetFirstLineSectionOfDirection(LineDirectionType lineDirection)
		{
			// Zero-length sections count as Vertical in this search, just as they do in
			// GetLineSectionDirection.
			for (int i = 0; i < Points.Count - 1; i++)
			{
				if (GetLineSectionDirection(i) == lineDirection)
					return i;
			}
			return -1;
		}
		/// <summary>
		/// Возвращает индекс последнего отрезка заданного направления
		/// </summary>
		/// <param name="lineDirection"></param>
		/// <returns></returns>
		private int GetLastLineSectionOfDirection(LineDirectionType lineDirection)
		{
			for (int i = Points.Count - 2; i >= 0; i--)
			{
				if (GetLineSectionDirection(i) == lineDirection)
					return i;
			}
			return -1;
		}
		/// <summary>
		/// Перемещает сегмент линии из точек startPointIndex, endPointIndex по X-координате на dx,
		/// без стирания старого
		/// </summary>
		private void MoveLineSegmentByX(int startPointIndex, int endPointIndex, int dx)
		{
			// Shifts the section's start vertex by dx and takes dx off the offset after its end
			// vertex, so the vertices beyond stay put. With start 1, end 2 and dx = 4,
			// [(0,0),(10,0),(0,20),(10,0)] becomes [(0,0),(14,0),(0,20),(6,0)]. When the end
			// vertex is the last one, nothing compensates and the line's end moves too.
			Points[startPointIndex] = Point.Add(Points[startPointIndex], new Size(dx, 0));
			int endIndex = endPointIndex + 1;
			if (endIndex < Points.Count)
				Points[endIndex] = Point.Add(Points[endIndex], new Size(-dx, 0));
			BoundsChanged = true;
		}

		/// <summary>
		/// Перемещает сегмент линиии из точек startPointIndex, endPointIndex по Y-координате на dy,
		/// без стирания старого
		/// </summary>
		private void MoveLineSegmentByY(int startPointIndex, int endPointIndex, int dy)
		{
			Points[startPointIndex] = Point.Add(Points[startPointIndex], new Size(0, dy));
			int endIndex = endPointIndex + 1;
			if (endIndex < Points.Count)
				Points[endIndex] = Point.Add(Points[endIndex], new Size(0, -dy));
			BoundsChanged = true;
		}

		/// <summary>
		/// Resize line in emulation.
		/// </summary>
		/// <param name="dsize">Delta in size.</param>
		public override void Resize(Size dsize)
		{
			// Only adds up EmulationSize; EndResize applies the accumulated size.
			EmulationSize = Size.Add(EmulationSize, dsize);
		}

		internal override void EndResize()
		{
			Size size;

			// The accumulated size is adjusted by CorrectSize before it becomes Size. Rect is then
			// scaled by the ratio of EmulationSize to Width and Height, rounded, and adjusted the
			// same way.
			size = EmulationSize;
			CorrectSize(ref size);
			EmulationSize = size;

			Size = EmulationSize;

			double widthRelation = (double)EmulationSize.Width / Width;
			double heightRelation = (double)EmulationSize.Height / Height;
			Rect = Rectangle.Round(new RectangleF(
				(float)(Rect.Left * widthRelation),
				(float)(Rect.Top * heightRelation),
				(float)(Rect.Width * widthRelation),
				(float)(Rect.Height * heightRelation)
			));
			CorrectSize(ref Rect);
		}

		public override string GetXmlTagNameRoot()
		{
			return XmlTagNameRoot;
		}
		private const string XmlTagNamePoints = "Points";
		private const string XmlAttributeValues = "Values";

		private const string XmlAttributeComplexLineID = "ComplexLineID";
		private const string XmlAttributeVisible = "Visible";

		/// <summary>
		/// Загружает информацию об объекте из XML. Если необходимо позволяет объекту загрузить данные из других узлов дерева.
		/// </summary>
		/// <param name="xmlNode"></param>
		public override void Load(XmlNode xmlNode)
		{
			// Reads the base data first, then the relative point list and the branch subtree, and
			// finally the ID, flexibility and visibility attributes of this element.
			base.Load(xmlNode);
			foreach (XmlNode node in xmlNode.ChildNodes)
			{
				if (node.Name == XmlTagNamePoints)
				{
					// Values holds the x,y pairs as one flat list, so "10,20,5,0" gives
					// [(10,20),(5,0)]. Index item << 1 equals 2 * item, and a trailing unpaired
					// number is ignored because Length / 2 rounds down.
					var strPoints = LogicPersistingHelper.ReadAttribute(node, XmlAttributeValues).AsString().Split(',');
					Points.Clear();
					Points.AddRange(Enumerable.Range(0, strPoints.Length / 2)
						.Select(item => new Point(LogicPersistingHelper.Convert.ToInt32(strPoints[item << 1]),
						LogicPersistingHelper.Convert.ToInt32(strPoints[(item << 1) + 1]))));
					_pStart = Points[0];
				}
				if (node.Name == XmlTagNameBranches)
				{
					foreach (XmlNode branchesQuery in node.ChildNodes)
					{
						if (branchesQuery.Name == XmlTagNameBranche)
						{
							foreach (XmlNode line in branchesQuery.ChildNodes)
							{
								// Each branch is created empty, loaded recursively from its
								// element, parented here, and has its points tidied straight away.
								var newLine = new ComplexLine(null, Point.Empty, Point.Empty, LineDirectionType.Vertical);
								newLine.Load(line);
								newLine.ParentLine = this;
								Branches.Add(newLine);
								newLine.RemoveUselessPoints();
							}

						}
					}
				}
			}
			// The attribute comes back as a boxed long, so it is unboxed as long before it is
			// narrowed to int.
			ConnectionLineID = (int)(long)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeComplexLineID);
			IsFlex = (bool)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeIsFlex);
			EmulationLocation = Location;
			// Visible is assigned after the branches exist, so a false value hides the whole
			// loaded tree through SetLineInvisible.
			Visible = (bool)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeVisible);
			//точки привязок останутся невосстановлеными, что позволит корректно заново загрузить всё.
			ImmediatelyLinkedConnectors.Clear();
			//Нужна (!) иначе при перезагрузке мусор от нулевых сегментов мешает.
			RemoveUselessPoints();
		}

		public override XElement Save(XElement parentElement)
		{
			// Writes the reverse of Load: the type name and ID, the flat x,y list of Points, one
			// Branch element per child saved recursively when there are branches, and then the
			// Visible and IsFlex attributes.
			var selfElement = base.Save(parentElement);
			selfElement.SetAttributeValue(XmlAttrTypeName, TypeNameForPersisting);
			selfElement.SetAttributeValue(XmlAttributeComplexLineID, ConnectionLineID);
			var pointsElement = new XElement(XmlTagNamePoints);
			selfElement.Add(pointsElement);
			pointsElement.SetAttributeValue(XmlAttributeValues, string.Join(",",
				Points.SelectMany(item => new[] { item.X, item.Y })
				.Select(item => LogicPersistingHelper.Convert.ToString(item)).ToArray()));
			if (Branches.Count > 0)
			{
				var branchesElement = new XElement(XmlTagNameBranches);
				foreach (ComplexLine line in Branches)
				{
					var branchElement = new XElement(XmlTagNameBranche);
					line.Save(branchElement);
					branchesElement.Add(branchElement);
				}
				selfElement.Add(branchesElement);
			}
			selfElement.SetAttributeValue(XmlAttributeVisible, LogicPersistingHelper.Convert.ToString(Visible));
			selfElement.SetAttributeValue(XmlAttributeIsFlex, LogicPersistingHelper.Convert.ToString(IsFlex));
			return selfElement;
		}

		#region Resources
		private const string TypeNameForPersisting = "ComplexLine";
		private const string XmlAttrTypeName = "Type";
		private const string XmlTagNameBranches = "Branches";
		private const string XmlTagNameBranche = "Branch";
		private const string XmlAttributeIsFlex = "IsFlex";			
		#endregion

		/// <summary>
		/// Устанавливает значение #Editor#. Польностью переопределить.
		/// </summary>
		/// <param name="value"></param>
		public override void SetEmulation(bool value)
		{
			// Emulation mode is passed down so the whole subtree draws in the same mode.
			base.SetEmulation(value);
			foreach (var bline in Branches)
				bline.SetEmulation(value);
		}
		/// <summary>
		/// Возвращает абсолютные координаты начала линии
		/// </summary>
		/// <returns></returns>
		public override Point GetAbsoluteLocation()
		{
			return GetPointAbsoluteLocation(0);
		}
		/// <summary>
		/// Adds offsets 1 through pointIndex onto Points[0]. An index of -1, which Translate passes
		/// when nothing was hit, or any index not below Count, returns Points[0] unchanged.
		/// </summary>
		private Point GetPointAbsoluteLocation(int pointIndex)
		{
			var pStart = Points[0];
			if (Points.Count > pointIndex)
				for (int i = 1; i <= pointIndex; i++)
					pStart.Offset(Points[i]);
			return pStart;
		}

		/// <summary>
		/// Before the first vertex is removed, the second one is stored as its absolute position so
		/// it becomes the new start. Removing any other index drops that offset, so every later
		/// vertex shifts back by it.
		/// </summary>
		private void RemovePoint(int index)
		{
			if (index == 0)
				Points[1] = GetPointAbsoluteLocation(1);
			Points.RemoveAt(index);
		}
		/// <summary>
		/// Equal X is tested first, so identical points report Vertical; only a diagonal pair gives
		/// Unknown.
		/// </summary>
		private static LineDirectionType GetLineDirection(Point point1, Point point2)
		{
			if (point1.X == point2.X)
				return LineDirectionType.Vertical;
			else if (point1.Y == point2.Y)
				return LineDirectionType.Horizontal;
			return LineDirectionType.Unknown;
		}

		/// <summary>
		/// Корректирует линию: в случае встречи сегмента малой длины
		/// выпрямляет линию относительно этого малого сегмента: второй сегмент
		/// принимает длину первого, третий - длину второго, а первый и второй удаляются.
		/// </summary>
		private void Correct()
		{
			// Straightens jogs of up to _correctValue (5) pixels. With offsets
			// (0,10),(3,0),(0,20),(40,0) starting at index 1, the short (3,0) at index 2 makes the
			// next offset (0,30) and the one after it (43,0), and the first two are removed, so
			// the end vertex stays put. A short offset without two offsets after it is left alone.
			if (Points.Count < 3)
				return;

			int index = 2;
			while(index < Points.Count)
			{
				if (Points[index].X != 0 && Math.Abs(Points[index].X) <= _correctValue)
				{
					if (index + 2 < Points.Count)
					{
						Points[index + 1] = Point.Add(Points[index + 1], new Size(0, Points[index - 1].Y));
						Points[index + 2] = Point.Add(Points[index + 2], new Size(Points[index].X, 0));
						Points.RemoveAt(index - 1);
						Points.RemoveAt(index - 1);
					}
					else 
					{
						++index;
					}
				}
				else if (Points[index].Y != 0 && Math.Abs(Points[index].Y) <= _correctValue)
				{
					if (index + 2 < Points.Count)
					{
						Points[index + 1] = Point.Add(Points[index + 1], new Size(Points[index - 1].X, 0));
						Points[index + 2] = Point.Add(Points[index + 2], new Size(0, Points[index].Y));
						Points.RemoveAt(index - 1);
						Points.RemoveAt(index - 1);
					}
					else
					{
						++index;
					}
				}
				else
				{
					++index;
				}
			}
		}
		/// <summary>
		/// First removes interior offsets of at most one pixel on each axis, keeping the first and
		/// last entries. Then it merges each pair of consecutive offsets that lie on the same axis,
		/// so (0,10) followed by (0,-4) becomes (0,6). Lines of two points or fewer are left alone.
		/// </summary>
		private void RemoveUselessPoints()
		{
			if (Points.Count <= 2) return;

			int i = 1;
			while (i < Points.Count - 1)
			{
				if (AlmostEmpty(Points[i]))
					Points.RemoveAt(i);
				else
					i++;
			}

			i = 1;
			while (i < Points.Count - 1)
			{
				if (Points[i].X == 0 && Points[i + 1].X == 0 ||
					Points[i].Y == 0 && Points[i + 1].Y == 0)
				{
					Points[i + 1] = new Point(Points[i + 1].X + Points[i].X, Points[i + 1].Y + Points[i].Y);
					Points.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}
			if (Points.Count == 1)
				Points.Add(new Point(0, 0));
		}
		private static bool AlmostEmpty(Point p)
		{
			return Math.Abs(p.X) <= 1 && Math.Abs(p.Y) <= 1;
		}
		/// <summary>
		/// Extra length of a hit strip along its section: one pixel past each end.
		/// </summary>
		private const int W = 2;
		/// <summary>
		/// Builds a hit strip PointWidth thick across the section and W longer than it along the
		/// section: horizontal (10,20) to (40,20) gives X 9, Y 17, width 32 and height 7. The start
		/// and end are swapped by hand when the section runs backwards. A diagonal gives
		/// Rectangle.Empty, which contains no point.
		/// </summary>
		private static Rectangle GetLineArea(Point startPoint, Point endPoint)
		{
			switch (GetLineDirection(startPoint, endPoint))
			{
				case LineDirectionType.Horizontal:
					return startPoint.X <= endPoint.X ? new Rectangle( // для оптимизации не пользуемся нормализацией по X
									 startPoint.X - W / 2, startPoint.Y - PointWidthHalf,
									 Math.Abs(startPoint.X - endPoint.X) + W, PointWidth)
									 : new Rectangle(
										endPoint.X - W / 2, endPoint.Y - PointWidthHalf,
										Math.Abs(endPoint.X - startPoint.X) + W, PointWidth);
				case LineDirectionType.Vertical:
					return startPoint.Y <= endPoint.Y ? new Rectangle( // для оптимизации не пользуемся нормализацией по Y
									 startPoint.X - PointWidthHalf, startPoint.Y - W / 2,
									 PointWidth, Math.Abs(startPoint.Y - endPoint.Y) + W)
									 : new Rectangle(
										endPoint.X - PointWidthHalf, endPoint.Y - W / 2,
										PointWidth, Math.Abs(endPoint.Y - startPoint.Y) + W);
				default:
					return Rectangle.Empty;
			}
		}
		/// <summary>
		/// Удаляет указанную ветвь из данной линии
		/// </summary>
		/// <param name="branch">Удаляемая ветвь (если есть)</param>
		private void DetachBranch(ComplexLine branch)
		{
			// The parent link is cleared even if the branch is not in the list. When exactly one
			// branch is left, the junction is no longer needed: that branch is detached as well,
			// and its offsets, connectors and sub-branches move onto this line, which is then
			// tidied.
			branch.ParentLine = null;
			if (!Branches.Contains(branch))
				return;
			Branches.Remove(branch);
			//если каким-то образом осталась одна ветвь - объединяем с текущей линией
			if (Branches.Count == 1)
			{
				var branchToMove = Branches[0];
				DetachBranch(branchToMove);
				// Index 0 is skipped because the branch starts where this line ends, so only its
				// offsets are appended.
				for (int i = 1; i < branchToMove.Points.Count; i++)
					Points.Add(branchToMove.Points[i]);
				foreach (var connector in branchToMove.ImmediatelyLinkedConnectors)
				{
					LinkToConnector(connector);
				}
				foreach (var subbranch in branchToMove.Branches)
				{
					subbranch.ParentLine = this;
					Branches.Add(subbranch);
				}
				branchToMove.Branches.Clear();
			}
			RemoveUselessPoints();
		}

		private IList<ComplexLine> GetLinesLinkedToElementInputs()
		{
			// Takes this line if it has an In connector, then does the same for every branch,
			// depth first, and returns the lines as an array.
			return (InConnector != null ? Enumerable.Repeat(this, 1) : Enumerable.Empty<ComplexLine>())
				.Union(Branches.SelectMany(item => item.GetLinesLinkedToElementInputs()))
				.ToArray();

		}
		/// <summary>
		/// Moves a branch's start to p after the junction has moved; offset is p minus the current
		/// start. If the branch's first section runs along the axis that moved, only that section's
		/// length changes; otherwise a new first vertex is inserted to bridge the gap. For
		/// ChildStart the start is moved inside the switch, and for ParentEnd Points[0] and _pStart
		/// are shifted after it.
		/// </summary>
		private void SetStartPoint(Point p, LineSegmentPart lineSegmentPart, LineDirectionType parentDirection)
		{
			LineDirectionType mydir =
				GetLineDirection(GetPointAbsoluteLocation(0), GetPointAbsoluteLocation(1));
			Point offset = Point.Subtract(p, new Size(Points[0]));
			switch (lineSegmentPart)
			{
				case LineSegmentPart.ParentEnd:
					if (parentDirection == LineDirectionType.Horizontal)
						switch (mydir)
						{
							case LineDirectionType.Horizontal:
								if (!offset.Equals(Point.Empty))
								{
									Points.Insert(0, new Point(Points[0].X, Points[0].Y));
									Points[1] = new Point(0, -offset.Y);
								}
								break;
							case LineDirectionType.Vertical:
								Points[1] = Point.Subtract(Points[1], new Size(0, offset.Y));
								break;
							default:
								break;
						}
					else if (parentDirection == LineDirectionType.Vertical)
					{
						switch (mydir)
						{
							case LineDirectionType.Horizontal:
								Points[1] = Point.Subtract(Points[1], new Size(offset.X, 0));
								break;
							case LineDirectionType.Vertical:
								if (!offset.Equals(Point.Empty))
								{
									Points.Insert(0, new Point(Points[0].X, Points[0].Y));
									Points[1] = new Point(-offset.X, 0);
								}
								break;
							default:
								break;
						}
					}
					break;
				case LineSegmentPart.ChildStart:
					if (parentDirection == LineDirectionType.Horizontal)
						switch (mydir)
						{
							case LineDirectionType.Horizontal:
								if (!offset.Equals(Point.Empty))
								{
									Points.Insert(0, new Point(Points[0].X, Points[0].Y));
									Points[1] = new Point(0, -offset.Y);
									Points[0] = Point.Add(Points[0], new Size(offset));
								}
								break;
							case LineDirectionType.Vertical:
								Points[0] = Point.Add(Points[0], new Size(0, offset.Y));
								Points[1] = Point.Subtract(Points[1], new Size(0, offset.Y));
								break;
							default:
								break;
						}
					else if (parentDirection == LineDirectionType.Vertical)
					{
						switch (mydir)
						{
							case LineDirectionType.Horizontal:
								Points[0] = Point.Add(Points[0], new Size(offset.X, 0));
								Points[1] = Point.Subtract(Points[1], new Size(offset.X, 0));
								break;
							case LineDirectionType.Vertical:
								if (!offset.Equals(Point.Empty))
								{
									Points.Insert(0, new Point(Points[0].X, Points[0].Y));
									Points[1] = new Point(-offset.X, 0);
									Points[0] = Point.Add(Points[0], new Size(offset));
								}
								break;
							default:
								break;
						}
					}
					break;
			}
			if (lineSegmentPart != LineSegmentPart.ChildStart && !offset.Equals(Point.Empty))
			{
				Points[0] = Point.Add(Points[0], new Size(offset));
				_pStart = Points[0];
			}
		}
		/// <summary>
		/// Hides the whole tree starting at the root, not just this line. The root's output
		/// connector, held in input, is then linked by invisible connection to every input
		/// connector in the tree under that line's ID. Those lines clear their connector lists, and
		/// the output connector loses its ConnectedLine.
		/// </summary>
		private void SetLineInvisible()
		{
			if (!Visible)
				return;

			HideLineAndItsBranches(RootLine);
			
			var input = RootLine.OutConnector;
			
			if (input != null)
			{
				// Всем от исчезающей линии линиям добавляем к коннектору связь (input.InvisibleLines) 
				// а для их привязок сбрасываем ссылку на коннектор.
				//
				// После того когда линия станет в результате исчезновения главной линии сбросим ссылку на коннектор в этой линии.
				// (см ниже)
				foreach (var line in GetLinesLinkedToElementInputs())
				{
					input.LinkToInputByInvisibleConnection(line.InConnector, line.ConnectionLineID);
					line.ImmediatelyLinkedConnectors.Clear();
				}

				input.ConnectedLine = null;
			}
		}

		/// <summary>
		/// Writes _visible directly, bypassing the Visible setter so that SetLineInvisible is not
		/// started again for each branch.
		/// </summary>
		private static void HideLineAndItsBranches(ComplexLine line)
		{
			line._visible = false;
			foreach (var branch in line.Branches)
			{
				HideLineAndItsBranches(branch);
			}
		}
		private bool UnusedInCompilation
		{
			get
			{
				// A line with branches counts as unused only if every one of its branches does. A
				// leaf is decided by DisabledInCompilation on the parent element of its In
				// connector, taken as a LogicalFunction with false as the fallback; a leaf without
				// an In connector counts as used.
				return Branches.Any()
					? Branches.All(x => x.UnusedInCompilation)
					: InConnector != null && InConnector.Parent.As<LogicalFunction>()
						.Maybe(x => x.DisabledInCompilation, false);
			}
		}

		/// <summary>
		/// Kinds of connection lines the ARM's logic test (011 LogicTestForm2) draws; the value goes to ConnectionLineID.
		/// </summary>
		public enum ConnectionLineIDs
		{
			LogicElement = 0,
			LogicElementAndFrame = 1,
			LogicElementAndRelow = 2,
			Relow = 3
		}
	}
}
