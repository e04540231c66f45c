using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;

using LogicEditor.Graph.LogicElements;
using DrawOperation = LogicEditor.Graph.LogicElements.DrawOperation;


namespace LogicEditor.Graph
{
    /// <summary>
    /// Thin wrappers over gdi32 that draw in XOR raster mode. Drawing the same shape twice with the
    /// same pen restores the pixels beneath, so a dragged outline can be erased by drawing it again
    /// at the old position.
    /// </summary>
    public static class GDIMethods
    {
        public const int WHITE_BRUSH = 0;
        public const int LTGRAY_BRUSH = 1;
        public const int GRAY_BRUSH = 2;
        public const int DKGRAY_BRUSH = 3;
        public const int BLACK_BRUSH = 4;
        public const int NULL_BRUSH = 5;
        public const int HOLLOW_BRUSH = 5;
        public const int WHITE_PEN = 6;
        public const int BLACK_PEN = 7;
        public const int NULL_PEN = 8;
        public const int OEM_FIXED_FONT = 10;
        public const int ANSI_FIXED_FONT = 11;
        public const int ANSI_VAR_FONT = 12;
        public const int SYSTEM_FONT = 13;
        public const int DEVICE_DEFAULT_FONT = 14;
        public const int DEFAULT_PALETTE = 15;
        public const int SYSTEM_FIXED_FONT = 16;

        /// <summary>
        /// Every method here takes the raw HDC from a Graphics through GetHdc. Managed drawing on
        /// that Graphics must not run until ReleaseHdc is called.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool GetTextExtentPoint(IntPtr hdc, string lpString, int cbString, int[] lpSize);
        [DllImport("gdi32.dll")]
        public static extern bool GetCharWidth(IntPtr hdc, uint iFirstChar, uint iLastChar, IntPtr lpBuffer);
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateFont(int nHeight, int nWidth, int nEscapement, int nOrientation, int fnWeight, uint fdwItalic, uint fdwUnderline, uint fdwStrikeOut, uint fdwCharSet, uint fdwOutputPrecision, uint fdwClipPrecision, uint fdwQuality, uint fdwPitchAndFamily, string lpszFace);
        [DllImport("gdi32.dll")]
        static extern IntPtr CreatePen(PenStyles enPenStyle, int nWidth, uint crColor); 
        [DllImport("gdi32.dll")]
        static extern bool DeleteObject(IntPtr hObject);
        [DllImport("gdi32.dll")]
        static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObject);
        [DllImport("gdi32.dll")]
        public static extern uint SetDCPenColor(IntPtr hdc, uint crColor);                 
        [DllImport("gdi32.dll")]
        static extern void LineTo(IntPtr hdc, int X, int Y);
        [DllImport("gdi32.dll")]
        static extern void MoveToEx(IntPtr hdc, int X, int Y, IntPtr lpPoint);
        [DllImport("gdi32.dll")]
        public static extern int SetROP2(IntPtr HDC, int mode);
        [DllImport("gdi32.dll")]
        static extern IntPtr GetStockObject(int brStyle);   
        [DllImport("gdi32.dll")]
        static extern bool Ellipse(IntPtr hdc, int x1, int y1, int x2, int y2);
        [DllImport("gdi32.dll")]
        public static extern bool Rectangle(IntPtr HDC, int x1, int y1, int x2, int y2); 
        [DllImport("gdi32.dll")]
        static extern bool TextOut(IntPtr hdc, int x, int y, string str, int count);                 
        [DllImport("gdi32.dll")]
        static extern int SetBkMode(IntPtr hdc, int iBkMode);
        [DllImport("gdi32.dll")]
        static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop);
        [DllImport("gdi32.dll")]
        static extern uint SetTextColor(IntPtr hdc, uint crColor);
        [DllImport("gdi32.dll")]
        static extern uint SetBkColor(IntPtr hdc, uint crColor);

        /// <summary>
        /// Binary raster operation codes for SetROP2. The trailing notes are the reverse-Polish
        /// form of each operation, with D for destination and P for pen.
        /// </summary>
        public static int R2_BLACK = 1;	  /*  0 */
        public static int R2_NOTMERGEPEN = 2;	  /* DPon */
        public static int R2_MASKNOTPEN = 3;	  /* DPna */
        public static int R2_NOTCOPYPEN = 4;   /* PN */
        public static int R2_MASKPENNOT = 5;	  /* PDna */
        public static int R2_NOT = 6;	  /* Dn */
        public static int R2_XORPEN = 7;	  /* DPx */
        public static int R2_NOTMASKPEN = 8;	  /* DPan */
        public static int R2_MASKPEN = 9;	  /* DPa */
        public static int R2_NOTXORPEN = 10;	  /* DPxn */
        public static int R2_NOP = 11;	  /* D */
        public static int R2_MERGENOTPEN = 12;	  /* DPno */
        public static int R2_COPYPEN = 13;	  /* P */
        public static int R2_MERGEPENNOT = 14;	  /* PDno */
        public static int R2_MERGEPEN = 15;	  /* DPo */
        public static int R2_WHITE = 16;	  /*  1 */
        public static int R2_LAST = 16;

        public static int TRANSPARENT = 1;
        public static int OPAQUE = 2;

        /// <summary>
        /// Ternary raster operation codes passed to BitBlt as dwRop.
        /// </summary>
        public static uint SRCCOPY = 0x00CC0020; // dest = source
        public static uint SRCPAINT = 0x00EE0086; // dest = source OR dest
        public static uint SRCAND = 0x008800C6; // dest = source AND dest
        public static uint SRCINVERT = 0x00660046; // dest = source XOR dest
        public static uint SRCERASE = 0x00440328; // dest = source AND (!dest )
        public static uint NOTSRCCOPY = 0x00330008; // dest = (!source)
        public static uint NOTSRCERASE = 0x001100A6; // dest = (!src) AND (!dest)
        public static uint MERGECOPY = 0x00C000CA; // dest = (source AND pattern)
        public static uint MERGEPAINT = 0x00BB0226; // dest = (NOT source) OR dest
        public static uint PATCOPY = 0x00F00021; // dest = pattern
        public static uint PATPAINT = 0x00FB0A09; // dest = DPSnoo
        public static uint PATINVERT   = 0x005A0049; // dest = pattern XOR dest
        public static uint DSTINVERT = 0x00550009; // dest = (NOT dest)
        public static uint BLACKNESS = 0x00000042; // dest = BLACK
        public static uint WHITENESS = 0x00FF0062; // dest = WHITE

        /// <summary>
        /// Метод, отрисовывающий линию с эффектом XOR
        /// </summary>
        /// <param name="g">Графическая рабочая поверхность</param>
        /// <param name="color">Цвет линии</param>
        /// <param name="width">Ширина линии в пикселях</param>
        /// <param name="x1">X координата начальной точки линии</param>
        /// <param name="y1">Y координата начальной точки линии</param>
        /// <param name="x2">X координата конечной точки линии</param>
        /// <param name="y2">Y координата конечной точки линии</param>
        public static void DrawXORLine(Graphics g, int width, Color color, int x1, int y1, int x2, int y2, PenStyles penStyle, double scaleFactor)
        {
            // получаем контекст устройства
            IntPtr dc = g.GetHdc();
            // создаем перо для GDI функций        
            IntPtr pen = CreatePen(penStyle, width, (uint)RGB(color.R, color.G, color.B, false));
            // устанавливаем режим перехода для пера - переходом должен быть результат исключающего ИЛИ 
            // между цветом в контексте устройства и цветом пера (т.е. с ранее нарисованной частью линии)

            SetROP2(dc, R2_XORPEN);

            // это необходимо для старых реализаций GDI, т.к. там создание
            // пера завершиться аварийно после второго его использования
            IntPtr oldobj = SelectObject(dc, pen);
            // рисуем линию
            if (scaleFactor == 1)
            {
                // Coordinates go to GDI unscaled when the factor is exactly 1. This skips a double
                // multiply and truncation for the common zoom level.
                MoveToEx(dc, x1, y1, (IntPtr.Zero));
                LineTo(dc, x2, y2);
            }
            else
            {
                // Each coordinate is scaled and then truncated toward zero. With a factor of 1.5,
                // x1 = 7 becomes 10, not 11. Erasing a previous XOR line needs the same inputs and
                // factor so it hits the same pixels.
                MoveToEx(dc, (int)(x1 * scaleFactor), (int)(y1 * scaleFactor), (IntPtr.Zero));
                LineTo(dc, (int)(x2 * scaleFactor), (int)(y2 * scaleFactor));
            }
            // Финализация
            // возвращаем старый GDI объект для контекста устройства
            SelectObject(dc, oldobj);

            // освобождаем ресурсы GDI
            DeleteObject(pen);

            // освобождаем контекст устройства
            g.ReleaseHdc(dc);
        }
        /// <summary>
        /// Метод, отрисовывающий прямоугольник с эффектом XOR
        /// </summary>
        /// <param name="g">Графическая рабочая поверхность</param>
        /// <param name="color">Цвет линии</param>
        /// <param name="width">Ширина линии в пикселях</param>
        /// <param name="rect">Координаты вершин прямоугольника</param>
        public static void DrawXORRectangle(Graphics g, int width, Color color, Rectangle rect, PenStyles penStyle, double scaleFactor)
        {
            
            // получаем контекст устройства
            IntPtr dc = g.GetHdc();
            // создаем перо для GDI функций        
            IntPtr pen = CreatePen(penStyle, width, (uint)RGB(color.R, color.G, color.B, false));
            // устанавливаем режим перехода для пера - переходом должен быть результат исключающего ИЛИ 
            // между цветом в контексте устройства и цветом пера (т.е. с ранее нарисованным прямоугольником)
            SetROP2(dc, R2_XORPEN);
            // это необходимо для старых реализаций GDI, т.к. там создание
            // пера завершиться аварийно после второго его использования
            IntPtr oldobj = SelectObject(dc, pen);
            // A hollow brush leaves the interior unfilled. Without it the current brush would fill
            // the rectangle and XOR its whole area.
            IntPtr holdobj = SelectObject(dc, GetStockObject(HOLLOW_BRUSH));
            // рисуем прямоугольник
            if (scaleFactor == 1)
            {
                // The GDI Rectangle call excludes the right and bottom edges, so the frame covers
                // Left to Right - 1.
                Rectangle(dc, rect.Left, rect.Top, rect.Right, rect.Bottom);
            }
            else
            {
                Rectangle(dc, (int)(rect.Left * scaleFactor), (int)(rect.Top * scaleFactor), (int)(rect.Right * scaleFactor), (int)(rect.Bottom * scaleFactor));
            }
            // возвращаем старый GDI объект для контекста устройства
            SelectObject(dc, holdobj);
            // Selected objects are restored in reverse order. The pen must be deselected before
            // DeleteObject, because a pen still selected into a DC is not freed.
            SelectObject(dc, oldobj);
            // освобождаем ресурсы GDI
            DeleteObject(pen);

            // освобождаем контекст устройства
            g.ReleaseHdc(dc);

        }

        /// <summary>
        /// Метод, отрисовывающий эллипс с эффектом XOR
        /// </summary>
        /// <param name="grp">Графическая рабочая поверхность</param>
        /// <param name="Width">Ширина линии в пикселях</param>
        /// <param name="color">Цвет линии</param>
        /// <param name="rect">Координаты вершин прямоугольника</param>
        public static void DrawXOREllipse(Graphics grp, int Width, Color color, Rectangle rect, PenStyles penStyle, double scaleFactor)
        {

            // получаем контекст устройства
            IntPtr dc = grp.GetHdc();
            // создаем перо для GDI функций        
            IntPtr pen = CreatePen(penStyle, Width, (uint)RGB(color.R, color.G, color.B, false));
            // устанавливаем режим перехода для пера - переходом должен быть результат исключающего ИЛИ 
            // между цветом в контексте устройства и цветом пера (т.е. с ранее нарисованным прямоугольником)
            SetROP2(dc, R2_XORPEN);
            // это необходимо для старых реализаций GDI, т.к. там создание
            // пера завершиться аварийно после второго его использования
            IntPtr oldobj = SelectObject(dc, pen);
            // A hollow brush keeps the ellipse as an outline only, as in DrawXORRectangle.
            IntPtr holdobj = SelectObject(dc, GetStockObject(HOLLOW_BRUSH));
            // рисуем эллипс
            if (scaleFactor == 1)
            {
                // The ellipse is inscribed in the bounding box, whose right and bottom edges are
                // excluded.
                Ellipse(dc, rect.Left, rect.Top, rect.Right, rect.Bottom);
            }
            else
            {
                // Scaling and truncation follow the same rule as DrawXORLine, so a repeated call
                // with the same arguments erases the ellipse.
                Ellipse(dc, (int)(rect.Left * scaleFactor), (int)(rect.Top * scaleFactor), (int)(rect.Right * scaleFactor), (int)(rect.Bottom * scaleFactor));

            }
            // возвращаем старый GDI объект для контекста устройства
            SelectObject(dc, holdobj);
            SelectObject(dc, oldobj);
            // освобождаем ресурсы GDI
            DeleteObject(pen);
            // освобождаем контекст устройства
            grp.ReleaseHdc(dc);
        }

        /// <summary>
        /// Метод, отрисовывающий строку c эффектом XOR
        /// </summary>
        /// <param name="grp">Графическая рабочая поверхность</param>
        /// <param name="Width">Ширина линии в пикселях</param>
        /// <param name="color">Цвет линии</param>
        /// <param name="x">X - Координата левого верхнего угла строки</param>
        /// <param name="y">Y - Координата левого верхнего угла строки</param>
        /// <param name="font">Параметры шрифта</param>
        /// <param name="text">Строка с текстом</param>
        /// <param name="count">Длина строки с текстом</param>
        public static void DrawXORString(Graphics grp, int Width, Color color, int x, int y, Font font, 
            string text, int count, double scaley, PenStyles penStyle, Color backcolor, double scaleFactor )
        {

            // Empty text draws nothing. No font or bitmap is created in that case.
            if (text.Length > 0)
            {
                // Fonts are renewed when the zoom is changed
                Font scaledFont = new Font(font.FontFamily, (float)(font.SizeInPoints * scaleFactor), font.Style, font.Unit);
                // Creating a temporary graphic environment
                using (Bitmap bmp = new Bitmap((int)(scaledFont.SizeInPoints * (text.Length + 1)), scaledFont.Height))
                {
                    // The text is first rendered into an off-screen bitmap, then XOR-copied onto
                    // the target. TextOut itself does not honour SetROP2.
                    using (Graphics temporaryGraphics = Graphics.FromImage(bmp))
                    {
                        // обработка временного контекста устройства
                        IntPtr tempDC = temporaryGraphics.GetHdc();
                        // установка цвета лицевой поверхности 
                        uint oldForeColor = SetTextColor(tempDC, (uint)RGB(color.R, color.G, color.B, false));
                        // установка задней поверхности для текста
                        uint oldBackColor = SetBkColor(tempDC, 0);
                      
                        // установка шрифта для контекста устройства
                        IntPtr hFont = scaledFont.ToHfont();
                        // The scaled font must be selected before GetTextExtentPoint, so the
                        // measured size matches what TextOut draws.
                        IntPtr oldFont = SelectObject(tempDC, hFont);
                        // получаем размер выводимого текста
                        int[] TextSize = new int[2];
                        // TextSize receives cx and cy, the width and height in pixels of the full
                        // string. This size bounds the BitBlt below.
                        GetTextExtentPoint(tempDC, text, text.Length, TextSize);
                        // выбор черной кисти для контекста устройства
                        IntPtr hLogObjNode = SelectObject(tempDC, GetStockObject(BLACK_BRUSH));
                        // вывод текста
                        TextOut(tempDC, 0, 0, text, count);                        

                        // перенос изображения на основную графическую поверхность методом исключающего ИЛИ        
                        // обработка контекста устройства

                        SetBkColor(tempDC, oldBackColor);
                        // The target HDC is taken only after all drawing on the temporary DC, and
                        // it is released before the temporary one.
                        SetTextColor(tempDC, oldForeColor);                        
                        IntPtr DC = grp.GetHdc();
                        // копирование изображения                        
                        BitBlt(DC, (int)(x * scaleFactor), (int)(y * scaleFactor), TextSize[0], TextSize[1], tempDC, 0, 0, SRCINVERT);

         
                        // The HFONT from ToHfont is owned here. It is deselected first and then
                        // deleted, or each call would keep a GDI handle.
                        SelectObject(tempDC, oldFont);
                        DeleteObject(hFont);
                        SelectObject(tempDC, hLogObjNode);

                        // освобождаем контекст устройства
                        grp.ReleaseHdc(DC);


                        // обработка временного контекста устройства
                        temporaryGraphics.ReleaseHdc(tempDC);
                    }
                }
            }
        }

        /// <summary>
        /// Measures text in device pixels with the GDI extent function, for the same font the XOR
        /// methods draw with. Null or empty text gives 0 by 0 without touching the DC.
        /// </summary>
        public static Size GetTextSize(Graphics grp, string text, Font font)
        {
            if (string.IsNullOrEmpty(text)) return new Size(0, 0);
            int[] sizes = new int[2];
            IntPtr DC = grp.GetHdc();
            // The try/finally ensures ReleaseHdc runs even if font conversion throws. Otherwise
            // the Graphics would stay locked.
            try
            {
                // Установка шрифта для контекста устройства
                IntPtr hFont = font.ToHfont();
                IntPtr oldFont = SelectObject(DC, hFont);

                GetTextExtentPoint(DC, text, text.Length, sizes);

                //restore the original font
                SelectObject(DC, oldFont);
                DeleteObject(hFont);
            }
            finally
            {
                // освобождаем контекст устройства
                grp.ReleaseHdc(DC);
            }
            // sizes holds cx and cy as filled by GetTextExtentPoint, in pixels.
            return new Size(sizes[0], sizes[1]);
        }


        /// <summary>
        /// This overload ignores isbrush, isbitmap and the bitmap mode. It forwards to the full
        /// overload with DrawOperation.None, so the connector label is always drawn.
        /// </summary>
        public static void DrawXORConnector(Graphics grp, int width, Color color, Rectangle rect,
            PenStyles penStyle, bool isbrush, bool connected, bool isbitmap,
            ConnectorType connectortype, ConnectLineMode connectlinemode, PrimConnector connector, double scaleFactor)
        {
            DrawXORConnector(grp, width, color, rect, penStyle, connected, connectortype, connectlinemode, connector, DrawOperation.None, scaleFactor);
        }
        /// <summary>
        /// Overload that works without a PrimConnector. It uses the unscaled ConnectedLineLength
        /// and draws no label.
        /// </summary>
        public static void DrawXORConnector(Graphics grp, int width, Color color, Rectangle rect,
            PenStyles penStyle, bool connected, ConnectorType connectorType, ConnectLineMode connectlinemode, double scaleFactor)
        {
            int rectWidth = rect.Width;
            int rectHeight = rect.Height;
            int rectLeft = rect.Left;
            int rectTop = rect.Top;
            int rectRight = rect.Right;
            int rectBottom = rect.Bottom;
            int dx = rectRight - rectLeft;
            // Odd sizes are rounded up to even, so the centre line falls on a whole pixel. For
            // example, a height of 7 becomes 8 and centerY = top + 4.
            if (rectWidth % 2 == 1) rectWidth++;
            if (rectHeight % 2 == 1) rectHeight++;

            // An unconnected pin is marked with a cross made of the box's two diagonals. The +1
            // and -1 extend the ends by one pixel, because LineTo leaves out its last point.
            if (!connected)
            {
                //Линия соединения
                DrawXORLine(grp, width, color, rectLeft, rectTop, rectRight, rectBottom + 1, penStyle, scaleFactor);
                DrawXORLine(grp, width, color, rectLeft, rectTop + (rectBottom - rectTop), rectLeft + dx, rectTop - 1, penStyle, scaleFactor);
            }

            int centerY = rectTop + (int)Math.Round(rectHeight / 2.0);

            System.Drawing.Point p1 = new System.Drawing.Point(0, 0);
            System.Drawing.Point p2 = new System.Drawing.Point(0, 0);

            switch (connectorType)
            {
                // Output pins run a stub leftward from the box to ConnectedLineLength past its
                // left edge. Input pins mirror this to the right.
                case ConnectorType.Out:
                    p1.X = rectLeft - PrimConnector.ConnectedLineLength;
                    p1.Y = centerY;
                    p2.X = rectLeft + (int)Math.Round(dx / 2.0);
                    p2.Y = centerY;
                    //connected
                    DrawXORLine(grp, width, color, p1.X, p1.Y, p2.X, p2.Y, penStyle, scaleFactor);
                    break;

                case ConnectorType.In:
                    //connected
                    p1.X = rectRight + PrimConnector.ConnectedLineLength;
                    p1.Y = centerY;
                    p2.X = rectRight - (int)Math.Round(dx / 2.0);
                    p2.Y = centerY;
                    DrawXORLine(grp, width, color, p1.X, p1.Y, p2.X, p2.Y, penStyle, scaleFactor);
                    break;
            }
            // Inverse mode adds the inversion circle centred on the far end of the stub.
            if (connectlinemode == ConnectLineMode.Inverse)
            {
                int dxAbs = Math.Abs(dx);
                Rectangle rectInversion = new Rectangle(0, 0, 0, 0);

                switch (connectorType)
                {
                    case ConnectorType.In:
                        rectInversion.X = rectRight + PrimConnector.ConnectedLineLength - dxAbs / 2;
                        break;
                    case ConnectorType.Out:
                        rectInversion.X = rectLeft - PrimConnector.ConnectedLineLength - dxAbs / 2;
                        break;
                }
                rectInversion.Y = rectTop;
                rectInversion.Width = dxAbs;
                // The height is taken from the rounded-up width, not the height. The circle is
                // therefore dx wide and up to one pixel taller.
                rectInversion.Height = Math.Abs(rectWidth);
                //Окружность
                DrawXOREllipse(grp, width, color, rectInversion, penStyle, scaleFactor);
            }
        }

        /// <summary>
        /// Full connector drawing. It draws the cross for unconnected pins, the stub line, the
        /// inversion circle and the label. Colours and lengths come from the connector.
        /// </summary>
        public static void DrawXORConnector(Graphics grp, Int32 Width, Color color, Rectangle rect,
            PenStyles penStyle, bool connected, ConnectorType connectortype, ConnectLineMode connectlinemode, PrimConnector connector, DrawOperation draw_operation, double scaleFactor)
        {
            int rectLeft = rect.Left;
            int rectTop = rect.Top;
            int rectRight = rect.Right;
            int rectBottom = rect.Bottom;
            int dx = rectRight - rectLeft;
            int dxAbs = Math.Abs(dx);
            int dy = rectBottom - rectTop;
            int dyAbs = Math.Abs(dy);
            // The cross is capped at 8 by 8 pixels and centred in the box. For example, a box 12
            // wide gives ellipse_dx = 8 and ellipse_x = left + 2.
            int ellipse_dx = dxAbs > 8 ? 8 : dxAbs;
            int ellipse_dy = dyAbs > 8 ? 8 : dyAbs;
            int ellipse_x = rectLeft + (int)Math.Round((dxAbs - ellipse_dx) / 2.0);
            int ellipse_x1 = ellipse_x + ellipse_dx;
            int ellipse_y = rectTop + (int)Math.Round((dyAbs - ellipse_dy) / 2.0);
            int ellipse_y1 = ellipse_y + ellipse_dy;
            int notused_x = 0;
            // This adjusts only dy. It is used for centerY and for the circle's vertical position.
            if (dy % 2 == 1) dy++;
            bool stublines = false;
            bool stubellipse = false;

            String connectorLabel = connector.Label;

            // While simulating, a connected pin with a positive signal is drawn red. A
            // connect-selection highlight set afterwards overrides this.
            if (connector.Emulation && connector.Connected && connector.Signal > 0f)
            {
                color = Color.Red;
            }

            if (connector.IsSelectToConnect)
                color = connector.SelectedConnectorToConnectColor;

            if (!connected)
            {
                //Линия соединения
                //Верх
                DrawXORLine(grp, Width, color, ellipse_x, ellipse_y, ellipse_x1, ellipse_y1 + 1, penStyle, scaleFactor);
                //Низ
                DrawXORLine(grp, Width, color, ellipse_x, ellipse_y + (ellipse_y1 - ellipse_y), ellipse_x + (ellipse_x1 - ellipse_x), ellipse_y - 1, penStyle, scaleFactor);
            }
            Font font = connector.ConnectorFont;
            Size strSize = GetTextSize(grp, connectorLabel, font);
            
            int centerY = rectTop + (int)Math.Round(dy / 2.0);
            
            System.Drawing.Point point1 = new Point(0, 0);
            System.Drawing.Point point2 = new Point(0, 0);
            switch (connectortype)
            {
                case ConnectorType.Out:
                    // The stub length scales with the connector's ScaleX and is truncated to whole
                    // pixels.
                    point1.X = rectLeft - (int)(PrimConnector.ConnectedLineLength * connector.ScaleX);
                    point1.Y = centerY;
                    point2.X = rectLeft + (int)Math.Round(dx / 2.0);
                    point2.Y = centerY;
                    //connected
                    DrawXORLine(grp, Width, color, point1.X, point1.Y, point2.X, point2.Y, penStyle, scaleFactor);
                    // On outputs the label starts 2 px right of the cross. On inputs it ends 2 px
                    // left of it, so the measured text width is subtracted.
                    notused_x = ellipse_x1 + 2;
                    break;
                case ConnectorType.In:
                    //connected
                    point1.X = rectRight + (int)(PrimConnector.ConnectedLineLength * connector.ScaleX);
                    point1.Y = centerY;
                    point2.X = rectRight - (int)Math.Round(dx / 2.0);
                    point2.Y = centerY;
                    DrawXORLine(grp, Width, color, point1.X, point1.Y, point2.X, point2.Y, penStyle, scaleFactor);
                    notused_x = ellipse_x - 2 - strSize.Width;
                    break;
            }

            bool isBackIndicator = false;
            // Back-type DT elements always show the inversion circle, whatever the line mode.
            if (connector.Parent != null && connector.Parent is LogicEditor.Graph.LogicElements.DTElement)
                if ((connector.Parent as LogicEditor.Graph.LogicElements.DTElement).DTType == LogicEditor.Graph.LogicElements.DTType.Back)
                    isBackIndicator = true;

            if (connectlinemode == ConnectLineMode.Inverse || isBackIndicator)
            {
                Rectangle rectInversion = new Rectangle(0, 0, 0, 0);
                // The circle diameter has a minimum of 8 px, so narrow pins still show a visible
                // ring.
                if (dxAbs < 8) dxAbs = 8;
                switch (connectortype)
                {
                    case ConnectorType.In:
                        rectInversion.X = rectRight + (int)Math.Round(PrimConnector.ConnectedLineLength * connector.ScaleX - dxAbs / 2.0);
                        break;
                    case ConnectorType.Out:
                        rectInversion.X = rectLeft - (int)Math.Round(PrimConnector.ConnectedLineLength * connector.ScaleX + dxAbs / 2.0);
                        break;
                }
                // The circle is centred vertically on the box. For example, with top 10, dy 12 and
                // diameter 8, the result is Y = 12.
                rectInversion.Y = (int)Math.Round(rectTop + (Math.Abs(dy) - dxAbs) / 2.0);
                rectInversion.Width = dxAbs;
                rectInversion.Height = dxAbs;
                //Окружность
                DrawXOREllipse(grp, Width, color, rectInversion, penStyle, scaleFactor);
            }
           
            // The label is drawn with ordinary GDI+ DrawString, not XOR, and only for
            // DrawOperation.None. Drag previews skip it because a second pass would not erase it.
            if (draw_operation == DrawOperation.None && !string.IsNullOrEmpty(connectorLabel))
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    grp.DrawString(connectorLabel, font, brush, notused_x, centerY - font.Height - 1);
                }
            }
            
        }

        /// <summary>
        /// XOR-draws text split on separator. Empty parts are dropped, and each remaining line gets
        /// h / count pixels of height. The pen's colour is used, and pen_mode is not read.
        /// </summary>
        public static void DrawXorMultiline(Graphics grp, Pen pen, Font font, int x, int y, int w, int h, string s, 
            string separator, double scaley, bool isbitmap, int pen_mode)
        {
            string[] lines = s.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);

            if (lines.Length == 0) return;

            // The widest line by character count sizes the scratch bitmap, estimated as the font
            // size in points times the number of characters.
            int maximumLenOfLine = Enumerable.Max(Enumerable.Range(0, lines.Length), i => lines[i].Length);
            float fsize = LogicSchemeObject.GetFontSize(font, font.Height * scaley);
            Font scaled = new Font(font.FontFamily, fsize, font.Style, font.Unit);

            using (Bitmap bmp = new Bitmap((int)(scaled.SizeInPoints * maximumLenOfLine), h))
            {
                using (Graphics temporaryGraphics = Graphics.FromImage(bmp))
                {
                    IntPtr temporaryDC = temporaryGraphics.GetHdc();
                    IntPtr DC = grp.GetHdc();

                    uint oldForeColor = SetTextColor(temporaryDC, (uint)RGB(pen.Color.R, pen.Color.G, pen.Color.B, isbitmap));
                    uint oldBackColor = SetBkColor(temporaryDC, 0);
                   
                    // The line pitch is integer division. With h = 50 and 3 lines, each line gets
                    // 16 px and the last 2 px stay unused.
                    int lineHeight = h / lines.Length;

                    IntPtr hFont = scaled.ToHfont();
                    IntPtr oldFont = SelectObject(temporaryDC, hFont);

                    int drawlineY = 0;
                    for (int i = 0; i < lines.Length; i++)
                    {
                        // All lines are rendered into the scratch bitmap first. Each one is then
                        // copied at its own measured width, so the blank area right of a short
                        // line is not XORed.
                        TextOut(temporaryDC, 0, drawlineY, lines[i], lines[i].Length);
                        drawlineY += lineHeight;
                    }

                    SetBkColor(temporaryDC, oldBackColor);
                    SetTextColor(temporaryDC, oldForeColor);

                    int[] TextSize = new int[2];
                    drawlineY = 0;

                    for (int i = 0; i < lines.Length; i++)
                    {
                        GetTextExtentPoint(temporaryDC, lines[i], lines[i].Length, TextSize);
                        // The source Y matches the destination offset, so each line is copied from
                        // the same band it was drawn in.
                        BitBlt(DC, x, (y + drawlineY), TextSize[0], TextSize[1], temporaryDC, 0, drawlineY, SRCINVERT);
                        drawlineY += lineHeight;
                    }
                    SelectObject(temporaryDC, oldFont);
                    DeleteObject(hFont);
                    grp.ReleaseHdc(DC);
                    temporaryGraphics.ReleaseHdc(temporaryDC);
                }
            }

        }

        //
        // it is necessary to reverse the bits in color for correct display on the form, 
        // since by default the colors in GDI are stored differently than in the .Net environment
        //
        private static uint RGB(byte R, byte G, byte B, bool isbitmap)
        {
            // Converts to GDI's COLORREF layout of 0x00BBGGRR. SYSTEM_FIXED_FONT equals 16, so
            // blue lands in bits 16 to 23. Pure black is nudged to R = 1 first.
            if (R == 0 && G == 0 && B == 0) R = 1; //black
            // Unless drawing for a bitmap, each channel is inverted. The final drawn colour then
            // depends on what lies underneath. For example, (0x10, 0x20, 0x30) gives 0xCFDFEF, and
            // black gives 0xFFFFFE.
            if (!isbitmap) { R = (byte)~R; G = (byte)~G; B = (byte)~B; } //invert color text
            return R | ((uint)G << 8) | ((uint)B << SYSTEM_FIXED_FONT);
        }

        /// <summary>
        /// Blits a rectangle between two Graphics using the given raster operation. Both HDCs are
        /// held only for the copy and released in reverse order.
        /// </summary>
        internal static void CopyImage(Graphics gDest, Rectangle rectangle, Graphics gSrc, System.Drawing.Point loc, uint op)
        {
            // обработка контекста устройства
            IntPtr DC1 = gDest.GetHdc();
            // обработка контекста устройства
            IntPtr DC2 = gSrc.GetHdc();
            // копирование изображения                        
            BitBlt(DC1, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, DC2, loc.X, loc.Y, op);
            // освобождаем контекст устройства
            gSrc.ReleaseHdc(DC2);
            // освобождаем контекст устройства
            gDest.ReleaseHdc(DC1);
        }
    }
}
