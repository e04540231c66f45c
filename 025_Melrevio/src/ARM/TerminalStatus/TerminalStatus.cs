/*
 * Shows one terminal's status as a row of round indicator lamps beside a name label, and turns
 * status data read from the terminal into lamp colours. TerminalStatusPanel builds one ServiceLED
 * for each flag set in LEDs. On every resize it lays the lamps out edge to edge and keeps their
 * label fonts equal through each lamp's ChangeFontSizeHandler event. Assigning Terminal works out
 * where the status byte and operation bits sit in incoming data, then raises the start or stop
 * reading event. Decoded bits from ISubscriber.Handle set each lamp's State, and each real state
 * change repaints that lamp.
 */
using Arm4.View;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.Common.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.UUtils;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.ARM.TerminalStatus
{
    /// <summary>
    /// Maps a single lamp type to its display text from resources; None, or any value that is not
    /// exactly one of the four types, gives an empty string.
    /// </summary>
    internal class ServiceLEDNameProvider
    {
        public static string GetServiceLEDName(ServiceLEDType type)
        {
            switch (type)
            {
                case ServiceLEDType.Work:
                    return Resources.Melrevio_ARM_TermStatusLEDWork;
                case ServiceLEDType.Error:
                    return Resources.Melrevio_ARM_TermStatusLEDError;
                case ServiceLEDType.Operation:
                    return Resources.Melrevio_ARM_TermStatusLEDOperation;
                case ServiceLEDType.Online:
                    return Resources.Melrevio_ARM_TermStatusLEDOnline;
            }
            return string.Empty;
        }
    }
    internal class GraphicsUtils
    {
        /// <summary>
        /// Counts up from size 6 and returns the largest integer font size whose rendering of s
        /// stays under both width and height. For example, if size 12 is the first to reach a
        /// limit, 11 is returned. An empty string or a null Graphics gives 5, and so does a text
        /// for which size 6 already reaches a limit.
        /// </summary>
        public static int GetFontSize(Graphics g, Font f, FontStyle style, string s, int width, int height)
        {
            if (string.IsNullOrEmpty(s) || g == null) return 5;
            int fontSize = 5;
            // ищем размер шрифта подходящий по размеру для заданного текста
            do
            {
                fontSize++;
                SizeF labelSize;
                // Each trial font is disposed right after measuring, so the loop leaves no fonts
                // behind.
                using (Font newF = new Font(f.FontFamily, fontSize, style))
                {
                    labelSize = g.MeasureString(s, newF);
                }
                if (labelSize.Height >= height || labelSize.Width >= width) break;
            } while (true);
            return --fontSize;
        }
    }

    /// <summary>
    /// Одна индикаторная лампочка состояния терминала
    /// </summary>
    public sealed class ServiceLED : Panel
    {
        /// <summary>
        /// FontSize changes of one point or less are ignored, so small differences between lamps do
        /// not recreate fonts.
        /// </summary>
        private const float fontSizeEpsilon = 1.0f;

        /// <summary>
        /// Raised by ResizeLed after a new font has been fitted, so the owning panel can bring all
        /// lamps to one size.
        /// </summary>
        public event EventHandler ChangeFontSizeHandler = null;
        private Font m_Font;
        private string m_Label = String.Empty;
        private ServiceLEDState m_State = ServiceLEDState.Unknown;
        private ServiceLEDType m_Type = ServiceLEDType.None;

        /// <summary>
        /// Double buffering keeps the lamp from flickering when it is repainted on each state
        /// change.
        /// </summary>
        public ServiceLED()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            UpdateStyles();
        }

        /// <summary>
        /// A null label takes the type's resource name. The initial font is a quarter of the
        /// current height minus two (a height of 100 gives 23) and is replaced by ResizeLed once
        /// the panel lays the lamp out.
        /// </summary>
        public ServiceLED(string label, ServiceLEDState state, ServiceLEDType type)
        {
            m_State = state;
            m_Type = type;
            m_Label = label ?? ServiceLEDNameProvider.GetServiceLEDName(type);
            m_Font = new Font(Font.FontFamily, Height / 4 - 2);
        }

        private void OnChangeFontSize(EventArgs e)
        {
            if (ChangeFontSizeHandler != null) ChangeFontSizeHandler(this, e);
        }

        /// <summary>
        /// Перерисовывает контрол в соответствии с новым размером
        /// </summary>
        public void ResizeLed(Graphics g)
        {
            if (m_Font != null) m_Font.Dispose();
            // The label may use the full lamp width but only a quarter of its height; the rest is
            // left for the circle drawn below it in OnPaint.
            m_Font = new Font(Font.FontFamily, GraphicsUtils.GetFontSize(g, Font, Font.Style, Label, Width, Height / 4));
            OnChangeFontSize(EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Graphics g = e.Graphics)
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                base.OnPaint(e);
                // The label is centred horizontally at the top; its measured height decides how
                // much room is left for the circle.
                SizeF labelSize = g.MeasureString(Label, m_Font);
                int labelLeft = ((int)(Width - labelSize.Width)) / 2;
                g.DrawString(Label, m_Font, Brushes.Black, labelLeft, 0);
                using (SolidBrush brush = new SolidBrush(Color.Black))
                {
                    // Green for Good, red for Bad, orange for Warn, grey for Unknown; any other
                    // value keeps the black fill.
                    switch (m_State)
                    {
                        case ServiceLEDState.Good:
                            brush.Color = Color.Lime;
                            break;
                        case ServiceLEDState.Bad:
                            brush.Color = Color.Red;
                            break;
                        case ServiceLEDState.Warn:
                            brush.Color = Color.Orange;
                            break;
                        case ServiceLEDState.Unknown:
                            brush.Color = Color.Gray;
                            break;
                    }
                    // The circle fills a square as high as the space under the label, centred and
                    // ending at the bottom edge. With Height 60 and a label 15 high, ledSide is
                    // 44, the circle starts 16 pixels down and is 43 pixels wide. One pixel less
                    // than the side keeps the outline inside the control.
                    Int32 ledSide = (Int32)(Height - labelSize.Height - 1);
                    Int32 ledLeft = (Width - ledSide) / 2;
                    Int32 lampSide = ledSide - 1;
                    g.FillEllipse(brush, ledLeft, Height - ledSide, lampSide, lampSide);
                    g.DrawEllipse(Pens.Black, ledLeft, Height - ledSide, lampSide, lampSide);
                }
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            }
        }

        /// <summary>
        /// The getter needs a font to exist. The setter recreates the font only when the new size
        /// differs by more than fontSizeEpsilon, so setting 11.5 over 11 keeps 11.
        /// </summary>
        public float FontSize
        {
            get
            {
                return m_Font.Size;
            }
            set
            {
                if (m_Font != null && Math.Abs(m_Font.Size - value) > fontSizeEpsilon)
                {
                    m_Font.Dispose();
                    m_Font = new Font(Font.FontFamily, value);
                }
            }
        }

        public string Label
        {
            get { return m_Label; }
            set
            {
                // Repaints only on a real change.
                if (m_Label != value)
                {
                    m_Label = value;
                    Invalidate();
                }
            }
        }

        public ServiceLEDState State
        {
            get { return m_State; }
            set
            {
                // Handle sets State on every status reply; the equality check means only lamps
                // whose state actually changed are repainted.
                if (m_State != value)
                {
                    m_State = value;
                    Invalidate();
                }
            }
        }

        public ServiceLEDType Type
        {
            get { return m_Type; }
            set
            {
                if (m_Type != value)
                {
                    m_Type = value;
                    // Label's own setter repaints when the text changes; the extra Invalidate also
                    // covers a new type whose name equals the old label.
                    Label = ServiceLEDNameProvider.GetServiceLEDName(m_Type);
                    Invalidate();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The lamp owns its label font and releases it together with the control.
            if (m_Font != null) m_Font.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Status strip for one terminal: it receives status reads as ISubscriber and owns the lamps
    /// that LEDs creates.
    /// </summary>
    public sealed class TerminalStatusPanel : Panel, ISubscriber
    {
        // Определение индексов запросов для нтервальных обновлений
        private const Int32 StatusTaskID = 0;
        /// <summary>
        /// Client ids passed back to Handle select the bit layout to decode: 0 for the general one,
        /// 1 for the one marked for 2191.
        /// </summary>
        private const Int32 StatusTaskID91 = 1;

        private const Int32 OutMatrIndex = 0;

        private const Int32 PSWWarnBit1 = 10;
        private const Int32 PSWWarnBit2 = 11;
        private const Int32 PSWWarnBit3 = 27;
        private const Int32 PSWWarnBit4 = 30;

        public readonly Label TerminalNameLabel;

        // Параметр указывает на то что мы запускали обновление
        public bool PanelEnabled;

        // Идентификатор терминала
        public int TerminalID;

        /// <summary>
        /// Битовая маска срабатывания.
        /// </summary>
        private Int32 m_OperationBitMask;

        /// <summary>
        /// ID блока срабатывания.
        /// </summary>
        private Int32 m_OperationBitWordIndex;
        /// <summary>
        /// Position of the status word in a reply; Handle doubles it and adds four to get a byte
        /// index. It stays 24 unless the Terminal setter finds the UI_NaladkaPCOut_86 block and
        /// replaces it with the output matrix size.
        /// </summary>
        private Int32 PSWIndex = 24;
        private Terminal m_Terminal;
        /// <summary>
        /// Lamps in creation order, which is also their left-to-right order after
        /// ResizeStatusPanel.
        /// </summary>
        private readonly List<ServiceLED> m_ServiceLEDs = new List<ServiceLED>();
        private ToolTip toolTip = null;

        // min размер статуса терминала по любой из сторон
        public const int minSize = 25;

        public event EventHandler StartReadStatusHandler = null;
        public event EventHandler StopReadStatusHandler = null;

        /// <summary>
        /// The terminal is assigned last because UpdateName, reached through the Terminal setter,
        /// writes to the label and to the tooltip created above.
        /// </summary>
        public TerminalStatusPanel(Terminal terminal)
        {
            MinimumSize = new Size(minSize, minSize);
            Dock = DockStyle.Top;
            // Any change to the label's text or size refits its font through RecalculateFontSize.
            TerminalNameLabel = new Label { AutoSize = false, Dock = DockStyle.Top, TextAlign = ContentAlignment.MiddleLeft };
            TerminalNameLabel.Paint += TerminalNameLabelOnPaint;
            TerminalNameLabel.Resize += TerminalNameLabelOnResize;
            TerminalNameLabel.TextChanged += TerminalNameLabelOnTextChanged;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.EnableNotifyMessage, true);
			UpdateStyles();
            toolTip = new ToolTip();
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 500;
            toolTip.ShowAlways = true;
            Terminal = terminal;
        }

        private void TerminalNameLabelOnTextChanged(object sender, EventArgs e)
        {
            RecalculateFontSize();
        }

        private void TerminalNameLabelOnResize(object sender, EventArgs e)
        {
            RecalculateFontSize();
        }

        /// <summary>
        /// Расчитывает размер шрифта TerminalNameLabel так, чтобы вся надпись легко помещалась на контрол
        /// </summary>
        private void RecalculateFontSize()
        {
            // The name is fitted bold and underlined into three times the label width and a
            // quarter of its height; for example, a label 40 high limits the text height to 10
            // pixels.
            using (Graphics g = TerminalNameLabel.CreateGraphics())
            {
                TerminalNameLabel.Font = new Font(TerminalNameLabel.Font.FontFamily,
                    GraphicsUtils.GetFontSize(g, TerminalNameLabel.Font,
                    FontStyle.Bold | FontStyle.Underline, TerminalNameLabel.Text,
                    TerminalNameLabel.Width * 3, TerminalNameLabel.Height / 4),
                    FontStyle.Bold | FontStyle.Underline);
            }
        }

        private void TerminalNameLabelOnPaint(object sender, PaintEventArgs e)
        {
            // Only the bottom edge gets a one-pixel line; the other three widths are zero.
            ControlPaint.DrawBorder(e.Graphics, TerminalNameLabel.ClientRectangle,
                Color.Black, 0, ButtonBorderStyle.Solid,
                Color.Black, 0, ButtonBorderStyle.Solid,
                Color.Black, 0, ButtonBorderStyle.Solid,
                Color.Black, 1, ButtonBorderStyle.Solid);
        }

        private ServiceLEDType m_LEDs = ServiceLEDType.None;
        /// <summary>
        /// Setting a new combination rebuilds all lamps, while setting the current value does
        /// nothing. New lamps get their positions and fonts only at the next ResizeStatusPanel.
        /// </summary>
        public ServiceLEDType LEDs
        {
            get
            {
                return m_LEDs;
            }
            set
            {
                if (m_LEDs == value) return;
                // Every existing lamp leaves the panel before the list is cleared, so a rebuilt
                // set never shows duplicates.
                this.InvokeControlAction(panel => panel.Controls.OfType<ServiceLED>().Each(panel.Controls.Remove));
                m_ServiceLEDs.Clear();
                m_LEDs = value;
                // Flags are tested in the fixed order Work, Error, Operation, Online, which
                // becomes the left-to-right order. Each new lamp starts Unknown and joins font
                // equalising through its event.
                if ((m_LEDs & ServiceLEDType.Work) == ServiceLEDType.Work)
                {
                    ServiceLED serviceLED = new ServiceLED(null,
                        ServiceLEDState.Unknown, ServiceLEDType.Work);
                    serviceLED.ChangeFontSizeHandler += serviceLED_ChangeFontSizeHandler;
                    Controls.Add(serviceLED);
                    m_ServiceLEDs.Add(serviceLED);
                }
                if ((m_LEDs & ServiceLEDType.Error) == ServiceLEDType.Error)
                {
                    ServiceLED serviceLED = new ServiceLED(null,
                        ServiceLEDState.Unknown, ServiceLEDType.Error);
                    serviceLED.ChangeFontSizeHandler += serviceLED_ChangeFontSizeHandler;
                    Controls.Add(serviceLED);
                    m_ServiceLEDs.Add(serviceLED);
                }
                if ((m_LEDs & ServiceLEDType.Operation) == ServiceLEDType.Operation)
                {
                    ServiceLED serviceLED = new ServiceLED(null,
                        ServiceLEDState.Unknown, ServiceLEDType.Operation);
                    serviceLED.ChangeFontSizeHandler += serviceLED_ChangeFontSizeHandler;
                    Controls.Add(serviceLED);
                    m_ServiceLEDs.Add(serviceLED);
                }
                if ((m_LEDs & ServiceLEDType.Online) == ServiceLEDType.Online)
                {
                    // Only the Online lamp starts from the connection: Good when the terminal has
                    // a tcpConnection, otherwise Bad.
                    ServiceLED serviceLED = new ServiceLED(null,
                        m_Terminal == null || m_Terminal.tcpConnection == null ? ServiceLEDState.Bad : ServiceLEDState.Good, ServiceLEDType.Online);
                    serviceLED.ChangeFontSizeHandler += serviceLED_ChangeFontSizeHandler;
                    Controls.Add(serviceLED);
                    m_ServiceLEDs.Add(serviceLED);
                }
            }
        }

        /// <summary>
        /// Assigning a terminal reads its id and caption, works out where the status and operation
        /// bits sit, and starts reading if the terminal is online. Assigning null stops reading,
        /// sets three lamps to Unknown and shows Online as Bad.
        /// </summary>
        public Terminal Terminal
        {
            get
            {
                return m_Terminal;
            }
            set
            {
                m_Terminal = value;
                if (m_Terminal != null)
                {
                    TerminalID = m_Terminal.TerminalInfo.TERM_ID_;
                    UpdateName();
                    if (m_Terminal.Config != null)
                    {
                        Int32 outMatrSize;
                        if (m_Terminal.Config.Versions[CZGVersionType.CZG] < (CZGVersion)"4.1.0.0")
                        {
                            if (((CZGConfig)m_Terminal.Config).Soft != null)
                            {
                                m_OperationBitWordIndex = ((m_Terminal.Config as CZGConfig).Soft.SrabBits.Block != null)
                                    ? (((m_Terminal.Config as CZGConfig).Soft.SrabBits.Block.Address - 1) << 2)
                                    : 0;
                                m_OperationBitMask = (Int32)(m_Terminal.Config as CZGConfig).Soft.SrabBits.CircuitSetMask;
                            }
                            // The output matrix size comes from the memory map, or is 16 when
                            // there is no map.
                            outMatrSize = m_Terminal.MemMapManager != null
                                ? m_Terminal.MemMapManager.OPCServerOutMatrSize
                                : 16;
                        }
                        else
                        {
                            // Newer configs zero the index and mask when they are a CzgConfig2
                            // with Soft. The StatusTaskID decode then shows Operation as Good, and
                            // the output matrix size becomes 0.
                            CzgConfig2 czg2 = m_Terminal.Config as CzgConfig2;
                            if (czg2 != null && czg2.Soft != null)
                            {
                                m_OperationBitWordIndex = 0;
                                m_OperationBitMask = 0;
                            }
                            outMatrSize = 0;
                        }
                        // The panel counts as enabled only when the memory map has the
                        // UI_NaladkaPCOut_86 block. Only then does the status index move to the
                        // output matrix size; for example, 16 puts the status byte at 4 + 16 + 16
                        // = 36.
                        PanelEnabled = (m_Terminal.MemMapManager != null && m_Terminal.MemMapManager[MemoryIndexes.UI_NaladkaPCOut_86] != null);

                        if (PanelEnabled)
                            PSWIndex = outMatrSize;
                    }
                    // Reading starts only for online terminals; for others the lamps stay as they
                    // are.
                    if (m_Terminal.WorkMode == TerminalWorkMode.Online)
                        StartReadStatus();
                }
                else
                {
                    StopReadStatus();
                    UpdateStatus(ServiceLEDType.Work, ServiceLEDState.Unknown);
                    UpdateStatus(ServiceLEDType.Error, ServiceLEDState.Unknown);
                    UpdateStatus(ServiceLEDType.Operation, ServiceLEDState.Unknown);
                    UpdateStatus(ServiceLEDType.Online, ServiceLEDState.Bad);
                }
            }
        }

        /// <summary>
        /// Keeps every lamp on the smallest font seen since the last layout. m_FontSize starts
        /// below 1, so the first lamp sets it, and any smaller size replaces it and is pushed to
        /// all lamps. For example, fitted sizes 12 and then 10 leave every lamp at 10. The setter's
        /// one-point tolerance lets a lamp within one point of that size keep its own font.
        /// </summary>
        private void serviceLED_ChangeFontSizeHandler(object sender, EventArgs e)
        {
            ServiceLED serviceLED = sender as ServiceLED;
            if (serviceLED == null) return;
            if (serviceLED.FontSize != m_FontSize)
            {
                if (serviceLED.FontSize < m_FontSize || m_FontSize < 1.0f) m_FontSize = serviceLED.FontSize;
                foreach (ServiceLED item in m_ServiceLEDs) item.FontSize = m_FontSize;
            }
        }
        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            ResizeStatusPanel();
        }

        /// <summary>
        /// Shared lamp font size; a value below 1 means it is not yet set for the current layout.
        /// </summary>
        private float m_FontSize = -1.0f;

        /// <summary>
        /// Изменяет положение статусных светодиодов при изменении размера статусной панели
        /// </summary>
        private void ResizeStatusPanel()
        {
            // There is nothing to lay out without a size or without lamps, and this check also
            // avoids dividing by a zero lamp count.
            if (Width == 0 || Height == 0 || m_ServiceLEDs.Count == 0) return;
            // Resetting lets font equalising start over, since the new size may allow a larger
            // font.
            m_FontSize = -1.0f;
            // вычисление левой границы для выравнивания светодиодов по правому краю статусной панели
            Int32 ledWidth = Width / m_ServiceLEDs.Count;
            // выравнивает смещение первого светодиода
            Int32 left = Width - (ledWidth * m_ServiceLEDs.Count) + 1;
            // Lamps sit edge to edge, with the rounding remainder on the left: Width 100 and three
            // lamps give ledWidth 33 and left 2, so lamps start at 2, 35 and 68. Each lamp is one
            // pixel shorter than the panel, leaving the bottom border visible. ResizeLed fits its
            // font right after its size is set.
            using (Graphics g = CreateGraphics())
            {
                foreach (ServiceLED led in m_ServiceLEDs)
                {
                    led.Left = left;
                    led.Top = 0;
                    led.Width = ledWidth;
                    led.Height = Height - 1;
                    led.ResizeLed(g);
                    left += ledWidth;
                }
                // The name label gets the panel's full height, and when that changes its height,
                // its Resize handler refits the font.
                TerminalNameLabel.Height = Height;
            }
            Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle,
                Color.Black, 0, ButtonBorderStyle.Solid,
                Color.Black, 0, ButtonBorderStyle.Solid,
                Color.Black, 0, ButtonBorderStyle.Solid,
                Color.Black, 1, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Lamp types with no lamp in the current set are skipped without effect, so callers may
        /// update any type.
        /// </summary>
        private void UpdateStatus(ServiceLEDType type, ServiceLEDState state)
        {
            foreach (ServiceLED service in m_ServiceLEDs.Where(t => t.Type == type)) service.State = state;
        }

        public void UpdateName()
        {
            // The test suite host gets no caption. Otherwise the label text, which triggers font
            // refitting, and the tooltips are set through InvokeControlAction. Tooltips go only to
            // the panel and its current child controls, so lamps built later by LEDs get them on
            // the next call.
            if (m_Terminal.HostApp == TerminalHostApp.TestSuiteDriver) return;
            TerminalNameLabel.InvokeControlAction(() =>
            {
                TerminalNameLabel.Text = m_Terminal.GetCaption();
                toolTip.SetToolTip(this, TerminalNameLabel.Text);
                foreach (object item in Controls)
                {
                    toolTip.SetToolTip((Control)item, TerminalNameLabel.Text);
                }
            });
        }

        private void OnStartReadStatusHandler(EventArgs e)
        {
            if (StartReadStatusHandler != null) StartReadStatusHandler(this, e);
        }

        /// <summary>
        /// Only raises StartReadStatusHandler; the actual reading is left to its handlers.
        /// </summary>
        public void StartReadStatus()
        {
            OnStartReadStatusHandler(EventArgs.Empty);
        }

        private void OnStopReadStatusHandler(EventArgs e)
        {
            if (StopReadStatusHandler != null) StopReadStatusHandler(this, e);
        }

        /// <summary>
        /// Likewise only raises StopReadStatusHandler.
        /// </summary>
        public void StopReadStatus()
        {
            OnStopReadStatusHandler(EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region ISubscriber Members
        /// <summary>
        /// Decodes one status reply into lamp states. clientid selects the layout, and any other id
        /// only repaints.
        /// </summary>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, Int32 clientid)
        {
            switch (clientid)
            {
                case StatusTaskID:
                    // The status byte lies four bytes in, at twice PSWIndex; PSWIndex 24 gives 52.
                    // Each byte test checks its index against data.Count, so a reply that is too
                    // short reads as bits clear.
                    Int32 PSW_index1 = 4 + PSWIndex + PSWIndex;

                    // Work is bit 0x01 of the status byte; when it is clear the lamp shows Bad.
                    bool workState =  (PSW_index1 < data.Count) && ((data[PSW_index1] & 0x01) != 0);
                    Int32 offset = PSW_index1 + 1;
                    bool errorState = (offset < data.Count) && ((data[offset] & 0x08) != 0);
                    Int32 PSW_index1_1 = PSW_index1 + 1;
                    Int32 PSW_index1_2 = PSW_index1 + 3;
                    Int32 PSW_index1_3 = PSW_index1 + 3;
                    bool errorState2 = (PSW_index1_1 < data.Count && ((data[PSW_index1_1] & 0x04) != 0)) ||
                                       (PSW_index1_2 < data.Count && ((data[PSW_index1_2] & 0x08) != 0)) ||
                                       (PSW_index1_3 < data.Count && ((data[PSW_index1_3] & 0x40) != 0));
                    // The value read at 4 + m_OperationBitWordIndex is ANDed with
                    // m_OperationBitMask, and any matching bit shows Operation as Bad.
                    UInt32 test = Utils.ByteArrayToUInt(data, 4 + m_OperationBitWordIndex);
                    bool operationState = (test & m_OperationBitMask) != 0;

                    UpdateStatus(ServiceLEDType.Work, workState ? ServiceLEDState.Good : ServiceLEDState.Bad);
                    // Error is Bad if the next byte has 0x04 or the byte three further on has 0x08
                    // or 0x40. Otherwise it is Warn if the next byte has 0x08, and Good if none of
                    // these bits is set.
                    UpdateStatus(ServiceLEDType.Error, errorState2 ? ServiceLEDState.Bad : errorState ? ServiceLEDState.Warn : ServiceLEDState.Good);
					UpdateStatus(ServiceLEDType.Operation, operationState ? ServiceLEDState.Bad : ServiceLEDState.Good);
		            UpdateStatus(ServiceLEDType.Online, ServiceLEDState.Good);	// Терминал подключен
                    break;
                case StatusTaskID91:		// Спец. задача для 2191
                    // This layout reads the same status byte and the one after it: 0x01 is Work
                    // and 0x80 makes Error Warn. In the next byte, 0x01 makes Error Bad and 0x02
                    // makes Operation Bad.
                    PSW_index1 = 4 + PSWIndex + PSWIndex;

                    Int32 PSW_index2 = PSW_index1 + 1;

                    workState = (PSW_index1 < data.Count)&& ((data[PSW_index1] & 0x01) != 0);

					bool errorState1 = (PSW_index1 < data.Count)&& ((data[PSW_index1] & 0x80) != 0);

					bool errorState3 = (PSW_index2 < data.Count) && ((data[PSW_index2] & 0x01) != 0);

					bool operationState1 = (PSW_index2 < data.Count) && ((data[PSW_index2] & 0x02) != 0);

                    UpdateStatus(ServiceLEDType.Work, workState ? ServiceLEDState.Good : ServiceLEDState.Bad);
                    UpdateStatus(ServiceLEDType.Error, errorState3 ? ServiceLEDState.Bad : errorState1 ? ServiceLEDState.Warn : ServiceLEDState.Good);
					UpdateStatus(ServiceLEDType.Operation, operationState1 ? ServiceLEDState.Bad : ServiceLEDState.Good);
		            UpdateStatus(ServiceLEDType.Online, ServiceLEDState.Good);	// Терминал подключен
                    break;
            }
            // A single repaint of the panel after all lamp updates.
            Invalidate();
        }

        /// <summary>
        /// Failed reads leave every lamp state unchanged.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, Int32 clientid)
        {
        }
        #endregion
    }
}
