/*
 * Represents one scheme element as a WPF control on a canvas. Assigning SchemeElement runs
 * OnSchemeElementChanged, which applies rotation and canvas placement and copies the element's X
 * and Y into PosX and PosY. Coordinates are kept inside the scheme area WCells x HCells of
 * SchemeElementVisualSelector.ViewModel. CheckCoords shifts a position and СheckParametersVisual
 * clips a position and size, both from the axis-aligned box of the rotated element. Bus and line
 * visuals may overhang by half their thickness. Size edits go through ApplyChanges, which applies
 * the new size and position inside a view-model command.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.MnemoArt.ViewModels;
using Melrevio.MnemoArt.Properties;
using FontStyle = System.Drawing.FontStyle;
using Size = System.Windows.Size;
using Point = System.Windows.Point;
using Border = System.Windows.Controls.Border;
using Melrevio.Common;
using Syrotec.AltFXtension;


namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    public class SchemeElementVisual : Control
    {
        /// <summary>
        /// Most members dereference this field without checks, so an element must be assigned
        /// before RotationAngle, Name, SizeX, SizeY or the Display setters are used.
        /// </summary>
        protected MnemoSchemeElement _schemeElement;
        public MnemoSchemeElement SchemeElement
        {
            get { return _schemeElement; }
            set
            {
                // Every assignment, even of the same element, reruns OnSchemeElementChanged.
                _schemeElement = value;
                OnSchemeElementChanged();
            }
        }





        /// <summary>
        /// SetWidthByNewElement uses this as the font size and truncates it to a whole number.
        /// </summary>
        public virtual double FSize { set; get; }

        public Adorner Adorner { set; get; }

        // Свойства, добавленные для Property Grid
        public int RotationAngle
        {
            get { return _schemeElement.RotationAngle; }
            set
            {
                // Reapplying through OnSchemeElementChanged updates the RenderTransform and also
                // re-reads X and Y into PosX and PosY.
                _schemeElement.RotationAngle = value;
                OnSchemeElementChanged();
            }
        }
        /// <summary>
        /// Hides the control's own Name, so through this type it reads and writes the scheme
        /// element's name.
        /// </summary>
        public string Name { set { _schemeElement.Name = value; } get { return _schemeElement.Name; } }

        /// <summary>
        /// Walks Canvas, Grid, Border, Grid upward and returns null as soon as any parent has
        /// another type. Its DataContext is where DisplayX and DisplayY look for the view model.
        /// </summary>
        private Grid ParentGrid
        {
            get
            {
                var canvas = this.Parent as Canvas;
                if (canvas == null)
                    return null;

                var grid = canvas.Parent as Grid;
                if (grid == null)
                    return null;

                var border = grid.Parent as Border;
                if (border == null)
                    return null;

                return border.Parent as Grid;
            }


        }
        #region Position

        /// <summary>
        /// PosX is not tied to the element; SetPosition and ChangeLoadVisual copy it into the
        /// element themselves.
        /// </summary>
        private float _posX;
        [System.ComponentModel.Category("Position")]
        [System.ComponentModel.DisplayName("PosX")]
        [System.ComponentModel.Description("This property uses for setup coordinate X of element.")]
        public float PosX
        {
            get
            {
                return _posX;
            }
            set
            {
                _posX = value;
            }
        }

        private float _posY;
        [System.ComponentModel.Category("Position")]
        [System.ComponentModel.DisplayName("PosY")]
        [System.ComponentModel.Description("This property uses for setup coordinate Y of element.")]
        public float PosY
        {
            get
            {
                return _posY;
            }
            set
            {
                _posY = value;
            }
        }

        /// <summary>
        /// Returns false only for measure and label visuals.
        /// </summary>
        public virtual bool Enabled { get { return !(this is MeasureVisual) && !(this is LabelVisual); } }
        #endregion
        #region Size
        /// <summary>
        /// Writes the element's width directly, with no redraw or bounds check.
        /// </summary>
        public virtual int SizeX
        {
            get { return _schemeElement.Width; }
            set
            {
                _schemeElement.Width = value;
            }
        }

        public virtual int SizeY
        {
            get { return _schemeElement.Height; }
            set
            {
                _schemeElement.Height = value;
            }
        }

        #endregion

        #region Полные координаты (существующие свойства дополнены возможностью проверки границы мнемосхемы)

        public float DisplayX
        {
            get
            {
                return _posX;
            }
            set
            {
                // The setter does nothing if the control is not hosted in the expected layout, has
                // no view model, or gets a value below 0 after truncation toward zero. A value of
                // -0.5 truncates to 0 and passes.
                if (ParentGrid == null) return;
                MnemoSchemeViewModel vm = ParentGrid.DataContext as MnemoSchemeViewModel;
                if (vm == null) return;
                if ((int)value < 0) return;
                // The request becomes a delta from the element's X. For X 10 and value 25 the
                // delta is 15, and whatever delta the view model allows is added to X.
                var delta = new Point((int)value - _schemeElement.X, 0);
                var deltaM = vm.CheckMovementSelectedSchemeElements(new[] { this }, delta);
                _schemeElement.X = _schemeElement.X + (int)deltaM.X;
                PosX = _schemeElement.X;
                // Moves the control on its canvas to the new element coordinates.
                UpdateSchemeElement();
            }
        }

        public float DisplayY
        {
            get
            {
                return _posY;
            }
            set
            {
                if (ParentGrid == null) return;
                MnemoSchemeViewModel vm = ParentGrid.DataContext as MnemoSchemeViewModel;
                if (vm == null) return;
                if ((int)value < 0) return;

                var delta = new Point(0, (int)value - _schemeElement.Y);

                var deltaM = vm.CheckMovementSelectedSchemeElements(new[] { this }, delta);
                _schemeElement.Y = _schemeElement.Y + (int)deltaM.Y;
                PosY = _schemeElement.Y;
                UpdateSchemeElement();
            }
        }




        #endregion

        static SchemeElementVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SchemeElementVisual), new FrameworkPropertyMetadata(typeof(SchemeElementVisual)));
        }

        public SchemeElementVisual()
        {
            // Centres the origin so the RotateTransform set in UpdateSchemeElement turns the
            // control in place.
            RenderTransformOrigin = new Point(0.5, 0.5);
        }

        /// <summary>
        /// Returns the axis-aligned box of a w by h rectangle at the point, rotated by the
        /// element's angle about its own centre. A width or height of 0 or less falls back to the
        /// element's size. Example: 10x4 at (0,0) rotated 90 gives (3,-3,4,10).
        /// </summary>
        public Rect FindRotatedRect(Point points, double width = 0, double height = 0)
        {
            double w = width > 0 ? width : SchemeElement.Width;
            double h = height > 0 ? height : SchemeElement.Height;
            var matrix = new Matrix();
            var rect = new Rect(points.X, points.Y, w, h);
            matrix.RotateAt(SchemeElement.RotationAngle, w / 2 + points.X, h / 2 + points.Y);
            rect.Transform(matrix);
            // X and Y are rounded; width and height are truncated.
            return new Rect((int)Math.Round(rect.X), (int)Math.Round(rect.Y), (int)rect.Width, (int)rect.Height);
        }

        /// <summary>
        /// Returns a clipped point and size. A default argument means the current PosX, PosY or
        /// ElementWidth, ElementHeight, so an explicit (0,0) point also falls back to PosX, PosY.
        /// </summary>
        public void СheckParametersVisual(out Point newPoint, out Size newSize, Point point = default(Point), Size size = default(Size))
        {
            newPoint = point == default(Point) ? new Point(PosX, PosY) : point;
            newSize = size == default(Size) ? new Size(ElementWidth, ElementHeight) : size;

            var rectE = FindRotatedRect(newPoint, newSize.Width, newSize.Height);
            var rectS = FindRotatedRect(new Point(0, 0));
            var vectorBL = new Point(0, 0);
            var isBusVisual = this is BusVisual;
            if (isBusVisual || this is LineVisual)
            {
                var indXb = isBusVisual ? 0 : SchemeElement.Bounds.Width / 2.0;
                var indYb = isBusVisual ? SchemeElement.Bounds.Height / 2.0 : 0;
                var rotate = new RotateTransform(SchemeElement.RotationAngle);
                vectorBL = rotate.Transform(new Point(indXb, indYb));
                vectorBL = new Point(Math.Abs((int)vectorBL.X), Math.Abs((int)vectorBL.Y));
            }
            // Clipping happens only when RotationAngle.In(0, 180) holds; otherwise the initial
            // point and size are returned.
            var flag1 = RotationAngle.In(0, 180);

            if (!flag1)
                return;

            if (rectE.Left < -vectorBL.X)
            {
                // rectS.X is how far the rotated box's left edge sits from the unrotated origin,
                // so this places that edge exactly at -vectorBL.X. With rectS.X 3 and no overhang,
                // X becomes -3 and the box starts at 0.
                newPoint.X = -rectS.X - vectorBL.X;
                // rectE.Left is negative here, so the width shrinks by the part lying beyond the
                // allowed overhang past the left edge.
                newSize.Width += (float)(rectE.Left + vectorBL.X);
            }
            if (rectE.Top < -vectorBL.Y)
            {
                newPoint.Y = -rectS.Y - vectorBL.Y;
                newSize.Height += (float)(rectE.Top + vectorBL.Y);
            }
            // On the right and bottom the size shrinks by the overshoot past WCells or HCells,
            // with no overhang allowed.
            if (rectE.Right > SchemeElementVisualSelector.ViewModel.WCells)
                newSize.Width += (float)(SchemeElementVisualSelector.ViewModel.WCells - rectE.Right);
            if (rectE.Bottom > SchemeElementVisualSelector.ViewModel.HCells)
                newSize.Height += (float)(SchemeElementVisualSelector.ViewModel.HCells - rectE.Bottom);

        }

        /// <summary>
        /// Applies rotation and placement first, then refreshes PosX and PosY from the element.
        /// </summary>
        public virtual void OnSchemeElementChanged()
        {
            UpdateSchemeElement();

            if (_schemeElement == null)
                return;
            _posX = _schemeElement.X;
            _posY = _schemeElement.Y;
        }

        protected virtual void OnElementParameterUpdate(int width, int height)
        { }

        /// <summary>
        /// Sets the rotation and moves the control to the element's X and Y on the parent canvas;
        /// it needs an element to be assigned.
        /// </summary>
        protected void UpdateSchemeElement()
        {
            RenderTransform = new RotateTransform(_schemeElement.RotationAngle);
            Canvas.SetLeft(this, _schemeElement.X);
            Canvas.SetTop(this, _schemeElement.Y);
        }



        /// <summary>
        /// Sizes the element to fit the text. A 5x5 bitmap only provides a GDI+ Graphics for
        /// MeasureString. The width is the measured Segoe UI string width, and the height is max(5,
        /// 5*FSize/8). FSize 16 gives height 10; FSize 6 gives 3.75, raised to 5. Both values are
        /// also written to the element.
        /// </summary>
        public void SetWidthByNewElement(string value)
        {
            using (Bitmap bitmap = new Bitmap(5, 5))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    FSize = (int)FSize;
                    // The font size is FSize times 100/96, divided by DpiScale.GetScaledSize(100),
                    // and is given in inches through GraphicsUnit.Inch.
                    var size = (float)(FSize * (100f / 96f) / Melrevio.Common.DpiScale.GetScaledSize(100));
                    using (var font = new Font("Segoe UI", size, GraphicsUnit.Inch))
                    {
                        ElementWidth = (int)graphics.MeasureString(value, font).Width;
                    }
                }
            var kF = FSize / 8.0;
            ElementHeight = (int)Math.Max(5, 5 * kF);
            SchemeElement.Width = (int)ElementWidth;
            SchemeElement.Height = (int)ElementHeight;
        }

        public virtual void ScaleChildrenOnResize(float oldWidth, float oldHeight, float newWidth, float newHeight, bool saveAspectY = false)
        { }

        public virtual float ElementWidth { set; get; }
        public virtual float ElementHeight { set; get; }

        /// <summary>
        /// Raises the size to at least 5x5 and captures it as ints. It then writes the old sizes
        /// back to the element, so the new size and position are applied only inside the action
        /// passed to ExecuteCommand. When oldWidth and oldHeight are omitted, the element is first
        /// set to 0x0.
        /// </summary>
        public virtual void ApplyChanges(int newX = 0, int newY = 0, int oldWidth = 0, int oldHeight = 0)
        {
            ElementWidth = Math.Max(ElementWidth, 5);
            ElementHeight = Math.Max(ElementHeight, 5);
            var width = (int)ElementWidth;
            var height = (int)ElementHeight;
            SchemeElement.Width = oldWidth;
            SchemeElement.Height = oldHeight;
            SchemeElementVisualSelector.ViewModel.ExecuteCommand(Properties.Resources.ChangingSizesOfElement).Action(new Action(() =>
            {
                SchemeElement.Width = width;
                SchemeElement.Height = height;
                SetPosition(newX, newY);
            }));
        }

        /// <summary>
        /// With no arguments the visual moves to (0,0). The element gets truncated ints.
        /// </summary>
        public virtual void SetPosition(int newX = 0, int newY = 0)
        {
            PosX = newX;
            PosY = newY;
            SchemeElement.X = (int)PosX;
            SchemeElement.Y = (int)PosY;
        }

        public virtual void LoadVisual()
        {
            ChangeLoadVisual();
        }

        /// <summary>
        /// Loads the size from the element, then clamps its position with CheckCoords. Only
        /// PreciseX and PreciseY are written back; X and Y are left as they were.
        /// </summary>
        public void ChangeLoadVisual()
        {
            ElementHeight = SchemeElement.Height;
            ElementWidth = SchemeElement.Width;

            var x = (double)SchemeElement.X;
            var y = (double)SchemeElement.Y;

            CheckCoords(ref x, ref y);

            PosX = (int)x;
            SchemeElement.PreciseX = PosX;
            PosY = (int)y;
            SchemeElement.PreciseY = PosY;
        }

        /// <summary>
        /// Shifts a proposed position so the rotated box stays between -overhang and WCells or
        /// HCells plus overhang. Right overflow is checked before left, so an element wider than
        /// the area ends up pushed left. Example: WCells 100, width 10, angle 0, x 95 gives Right
        /// 105 and x 90; x -3 gives 0.
        /// </summary>
        public void CheckCoords(ref double newX, ref double newY)
        {
            var rectE = FindRotatedRect(new Point(newX, newY));
            var rectS = FindRotatedRect(new Point(0, 0));
            var vectorBL = new Point(0, 0);
            var isBusVisual = this is BusVisual;
            if (isBusVisual || this is LineVisual)
            {
                var indXb = isBusVisual ? 0 : SchemeElement.Bounds.Width / 2.0;
                var indYb = isBusVisual ? SchemeElement.Bounds.Height / 2.0 : 0;
                var rotate = new RotateTransform(SchemeElement.RotationAngle);
                vectorBL = rotate.Transform(new Point(indXb, indYb));
                vectorBL = new Point(Math.Abs((int)vectorBL.X), Math.Abs((int)vectorBL.Y));
            }
            
            if (rectE.Right > SchemeElementVisualSelector.ViewModel.WCells + vectorBL.X)
                newX = newX - (rectE.Right - SchemeElementVisualSelector.ViewModel.WCells - vectorBL.X);
            else if (rectE.Left < -vectorBL.X)
                newX = -rectS.X - vectorBL.X;
            if (rectE.Top < -vectorBL.Y)
                newY = -rectS.Y - vectorBL.Y;
            else if (rectE.Bottom > SchemeElementVisualSelector.ViewModel.HCells + vectorBL.Y)
                newY = newY - (rectE.Bottom - SchemeElementVisualSelector.ViewModel.HCells - vectorBL.Y);
        }
    }
}
