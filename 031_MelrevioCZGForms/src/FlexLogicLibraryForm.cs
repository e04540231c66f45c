/*
 * Shows the flexible-logic elements from a logic library as a horizontal strip of drawn elements,
 * each with a caption "available(max)", and lets the user drag one out with the left mouse button.
 * SetLogicLibrary must be called first: it stores the config version and config, collects the
 * eligible elements into _flexElements and then writes the limits onto those same item objects.
 * UpdateView recomputes the limits after the caller supplies edge-trigger counts and repaints the
 * panel. Paint lays out and draws every collected element and records where it sits, and MouseDown
 * hit-tests against those drawn positions. Uninitializing drops the library and config, after
 * which limit updates do nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG2;
using LogicEditor;
using LogicEditor.Graph.LogicElements;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGForms
{
    public partial class FlexLogicLibraryForm : DockContent
    {
        /// <summary>
        /// Every element is drawn in this colour; the background is taken from the form so elements
        /// blend into the panel.
        /// </summary>
        private static readonly Color ElementColor = Color.Black;
        
        /// <summary>
        /// Elements whose presenter needs a newer version than this are skipped both when loading
        /// and when drawing.
        /// </summary>
        private CZGVersion _configVersion;
        /// <summary>
        /// Set by MouseDown and used by the next paint to draw the selection decoration.
        /// </summary>
        private LogicLibraryElementItem _selectedElement;
        /// <summary>
        /// Kept so UpdateView can recompute limits without being given the config again.
        /// </summary>
        private CzgConfig2 _config;

        public LogicLibrary LogicLibrary { get;  private set;}
        /// <summary>
        /// Only library elements that pass the version and CanUseInFlex filters in LoadElements;
        /// the limit fields written by InitializeLimits live on these items.
        /// </summary>
        private readonly List<LogicLibraryElementItem> _flexElements = new List<LogicLibraryElementItem>();

        /// <summary>
        /// Falling and rising trigger counts come from the caller through UpdateView, not from the
        /// config's logic elements like the other kinds.
        /// </summary>
        private int _FTriggerCount = 0;
        private int _RTriggerCount = 0;

        public FlexLogicLibraryForm()
        {
            InitializeComponent();
            TabText = Properties.Resources.FlexLogicLibraryForm_FlexLogicLibraryForm_Зарезервированные_элементы_гибкой_логики;
        }

        public void SetLogicLibrary(LogicLibrary library, CZGVersion configVer, CzgConfig2 config)
        {
            // Version must be stored before loading, because LoadElements filters on it.
            LogicLibrary = library;
            _configVersion = configVer;
            _config = config;
            // Loading has to come before InitializeLimits; with an empty list every getter returns
            // null or nothing and no limits would be set.
            UpdateLogicLibraryTreeView();
            InitializeLimits(config);
        }

        public void UpdateView(int rtrigs, int ftrigs)
        {
            _RTriggerCount = rtrigs;
            _FTriggerCount = ftrigs;
            InitializeLimits(_config);
            panelFlexElements.Invalidate();
        }

        /// <summary>
        /// Rebuilds the list from scratch, so calling it again does not duplicate elements; with no
        /// library the old list is left as is.
        /// </summary>
        private void UpdateLogicLibraryTreeView()
        {
            if (LogicLibrary != null)
            {
                _flexElements.Clear();
                LoadElements(LogicLibrary.Items);
            }
        }

        public void Uninitializing()
        {
            _flexElements.Clear();
            _config = null;
            LogicLibrary = null;
        }

        /// <summary>
        /// These getters return the first collected item whose presenter is of the given type, or
        /// null if none was loaded.
        /// </summary>
        private LogicLibraryElementItem GetDT()
        {
            return _flexElements.FirstOrDefault(elem => elem.ElementPresenter is DTElement);
        }
        private LogicLibraryElementItem GetDC()
        {
            return _flexElements.FirstOrDefault(elem => elem.ElementPresenter is CounterElement);
        }
        private LogicLibraryElementItem GetPulseGen()
        {
            return _flexElements.FirstOrDefault(elem => elem.ElementPresenter is LogicEditor.Graph.LogicElements.PulseGenerator);
        }
        /// <summary>
        /// Unlike the other getters this returns every monostable item, since more than one
        /// presenter type can derive from MonostableConstantBase.
        /// </summary>
        private List<LogicLibraryElementItem> GetTMOs()
        {
            return _flexElements.Where(elem => elem.ElementPresenter is MonostableConstantBase).ToList();
        }
        private LogicLibraryElementItem GetVXN()
        {
            return _flexElements.FirstOrDefault(elem => elem.ElementPresenter is LogicEditor.Graph.LogicElements.ProgramLining);
        }
        private LogicLibraryElementItem GetChrom()
        {
            return _flexElements.FirstOrDefault(elem => elem.ElementPresenter is LogicEditor.Graph.LogicElements.ChRom);
        }
        private LogicLibraryElementItem GetFTrig()
        {
            return _flexElements.FirstOrDefault(elem => elem.ElementPresenter is FTrigger);
        }
        private LogicLibraryElementItem GetRTrig()
        {
            return _flexElements.FirstOrDefault(elem => elem.ElementPresenter is RTrigger);
        }

        /// <summary>
        /// For each kind, the max comes from the config's per-type description table and the
        /// available count is max minus the config logic elements of the matching class marked
        /// IsUseInFlexLogic. For example a max of 8 with 3 delays in use gives 5, drawn as "5(8)".
        /// </summary>
        private void InitializeLimits(CzgConfig2 config)
        {
            if (config == null) return;
            
            var dt = GetDT();
            if (dt != null)
            {
                dt.MaxFlexElements = config.LZGConfig.DescriptionUstLE[LogicElementTypes.DT];
                dt.AvailableFlexElements = dt.MaxFlexElements -
                                           config.LogicElements.Where(le => le is Delay && le.IsUseInFlexLogic).Count();
            }

            var dc = GetDC();
            if (dc != null)
            {
                dc.MaxFlexElements = config.LZGConfig.DescriptionUstLE[LogicElementTypes.CH];
                dc.AvailableFlexElements = dc.MaxFlexElements -
                                           config.LogicElements.Where(le => le is Counter && le.IsUseInFlexLogic).Count();
            }

            var pg = GetPulseGen();
            if (pg != null)
            {
                pg.MaxFlexElements = config.LZGConfig.DescriptionUstLE[LogicElementTypes.GEN];
                pg.AvailableFlexElements = pg.MaxFlexElements -
                                           config.LogicElements.Where(le => le is Melrevio.CZGLib.CZG2.Logic.PulseGenerator && le.IsUseInFlexLogic).Count();
            }

            var tmos = GetTMOs();
            if (tmos.Any())
            {
                // All monostable library items share one pool, so each gets the same max and the
                // same available count.
                foreach (var tmo in tmos)
                {
                    tmo.MaxFlexElements = config.LZGConfig.DescriptionUstLE[LogicElementTypes.TMO];
                    tmo.AvailableFlexElements = tmo.MaxFlexElements -
                                                config.LogicElements.Where(le => le is Melrevio.CZGLib.CZG2.Logic.MonostableConstant && le.IsUseInFlexLogic).
                                                    Count();
                }
            }

            var vxn = GetVXN();
            if (vxn != null)
            {
                vxn.MaxFlexElements = config.LZGConfig.DescriptionUstLE[LogicElementTypes.VXN];
                vxn.AvailableFlexElements = vxn.MaxFlexElements -
                                            config.LogicElements.Where(le => le is Melrevio.CZGLib.CZG2.Logic.ProgramLining && le.IsUseInFlexLogic).Count();
            }

            var chrom = GetChrom();
            if (chrom != null)
            {
                chrom.MaxFlexElements = config.LZGConfig.DescriptionUstLE[LogicElementTypes.CHRom];
                chrom.AvailableFlexElements = chrom.MaxFlexElements -
                                              config.LogicElements.Where(le => le is Melrevio.CZGLib.CZG2.Logic.ChRom && le.IsUseInFlexLogic).Count();
            }

            var ftrig = GetFTrig();
            if (ftrig != null)
            {
                ftrig.MaxFlexElements = config.LZGConfig.DescriptionUstLE[LogicElementTypes.F_Trig];
                // With _FTriggerCount at its initial 0, available equals max until UpdateView
                // supplies a count.
                ftrig.AvailableFlexElements = ftrig.MaxFlexElements - _FTriggerCount;
            }

            var rtrig = GetRTrig();
            if (rtrig != null)
            {
                rtrig.MaxFlexElements = config.LZGConfig.DescriptionUstLE[LogicElementTypes.R_Trig];
                rtrig.AvailableFlexElements = rtrig.MaxFlexElements - _RTriggerCount;
            }
        }

        /// <summary>
        /// Walks the tree recursively: groups are descended into, and a leaf is kept only if its
        /// presenter is a RealLogicSchemeElement with CanUseInFlex and its version is not newer
        /// than the config's.
        /// </summary>
        private void LoadElements(IEnumerable<LogicLibraryItem> libItmList)
        {
            foreach (var libItm in libItmList)
            {
                LogicLibraryGroupItem groupItem;
                if ((groupItem = libItm as LogicLibraryGroupItem) != null)
                {
                    if (groupItem.SubItems.Count > 0)
                        LoadElements(groupItem.SubItems);
                }
                else
                {
                    LogicLibraryElementItem elemInst;
                    if ((elemInst = libItm as LogicLibraryElementItem) != null)
                    {
                        var ver = elemInst.ElementPresenter.ConfigVersion;
                        if (_configVersion < ver)
                        {
                            continue;
                        }

                        var realLe = elemInst.ElementPresenter as RealLogicSchemeElement;
                        if ((realLe != null) && realLe.CanUseInFlex)
                            _flexElements.Add(elemInst);
                    }
                }
            }
        }

        /// <summary>
        /// Elements are placed left to right starting at x=10, each slot as wide as the widest
        /// scaled element plus 20, and each vertically centred in a band as tall as the tallest
        /// one, starting at y=20. With max 60 and an element of height 40, its top is 20 +
        /// (60-40)/2 = 30.
        /// </summary>
        private void DrawLibraryGroupElements(Graphics g, List<LogicLibraryElementItem> elements, Rectangle rectangle)
        {
            var start = 10;

            var libObjs = elements?.Select(elem => elem.ElementPresenter);
            if (libObjs?.Count() > 0)
            {
                var m = (int)libObjs.Max(elem => elem.Width * elem.ScaleX);
                var step = m + 20;
                var max = (int)libObjs.Max(elem => elem.Height * elem.ScaleY);

                foreach (var libitm in elements)
                {
                    var libItmObj = libitm.ElementPresenter;
                    if (_configVersion < libItmObj.ConfigVersion)
                    {
                        continue;
                    }

                    var dy = (int)Math.Round(libItmObj.Height * libItmObj.ScaleY);
                    libItmObj.SetCanvas(g);
                    libItmObj.BackColor = BackColor;
                    libItmObj.Color = ElementColor;
                    // Location written here is what ContainsPoint uses later in MouseDown, so
                    // hit-testing follows the last paint.
                    libItmObj.Location =new Point(start, 20 + (max - dy) / 2);
                    libItmObj.EmulationLocation = libItmObj.Location;
                    libItmObj.Draw(rectangle);

                    if (_selectedElement != null && libitm == _selectedElement)
                        libItmObj.DrawSelectDecoration();

                    string text = string.Format("{0}({1})", libitm.AvailableFlexElements, libitm.MaxFlexElements);
                    int gausswidth = (int) Math.Round(libItmObj.Width * libItmObj.ScaleX);
                    var size = g.MeasureString(text, libItmObj.CaptionFont);
                    // The caption is centred under the element and sits 10 pixels below the
                    // tallest element's band.
                    g.DrawString(text, libItmObj.CaptionFont, Brushes.Black, start + (gausswidth -  size.Width) / 2f, 20 + max + 10);
                    start += step;
                }
                // Widening the panel to the end of the last slot lets the form's AutoScroll reach
                // every element.
                panelFlexElements.Width = start;
            }
        }

        private void FlexLogicLibraryForm_Paint(object sender, PaintEventArgs e)
        {
            DrawLibraryGroupElements(e.Graphics, _flexElements, e.ClipRectangle);
        }


        /// <summary>
        /// Only the left button starts a drag; the first element under the cursor becomes selected
        /// and is offered as a Copy drag with the library item as data. The selection decoration
        /// appears on the next paint of the panel.
        /// </summary>
        private void FlexLogicLibraryForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            using (var g = panelFlexElements.CreateGraphics())
            {
                var libElem =
                    _flexElements.FirstOrDefault(item => item.ElementPresenter.ContainsPoint(e.X, e.Y, g));

                if (libElem != null)
                {
                    _selectedElement = libElem;
                    DoDragDrop(libElem, DragDropEffects.Copy);
                }
            }
        }
    }
}
