/*
 * Reads a terminal's vector (phasor) measurements periodically and shows them on up to six vector
 * diagrams, docked next to a channel table and a graph-parameter panel. Setting Term or calling
 * UpdateConfig builds the vector list from the configuration, places vectors on graphs and
 * registers one memory-reader request per packet. ISubscriber.Handle puts the packets together in
 * one buffer. Once every packet has arrived, Handle_4_0_0_0 turns each X/Y pair into amplitude and
 * angle and refreshes the child views. Settings are loaded before InitializeForm because it reads
 * the dock states they restore.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Linq;

using Melrevio.ARM.ARMGraph;
using Melrevio.ARM.Classes;
using Melrevio.ARM.Properties;
using Melrevio.ARM.FormsBaseClasses;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.Common;
using static Melrevio.Common.Types;
using WeifenLuo.WinFormsUI.Docking;
using Melrevio.UUtils;
using System.Resources;
using System.Globalization;
using System.Threading;

namespace Melrevio.ARM.Forms
{
    public class VectorsForm : VectorsFormBase, ISettingsSupport, ITerminalSupport, ISubscriber, IToolStripMenuSupport, IFontSupport
    {
        #region fields

        /// <summary>
        /// The six graphs created by InitializeForm; the graph at index i has ID i + 1, which is
        /// the ID the child forms report in their events.
        /// </summary>
        private readonly List<VectorGraph> AvailableGraphs = new List<VectorGraph>();
        /// <summary>
        /// Vectors of the current configuration that can be drawn (real and calculated ones only),
        /// rebuilt by every InitializeConfig.
        /// </summary>
        private readonly List<VectorData> Vectors = new List<VectorData>();
        /// <summary>
        /// Start address of each read packet, in the same order as m_PacketSizes and m_GetFlag.
        /// </summary>
        private readonly List<int> m_Adresses = new List<int>();
        /// <summary>
        /// One flag per packet, set when that packet arrives; the frame is processed only when all
        /// flags are set.
        /// </summary>
        private readonly List<bool> m_GetFlag = new List<bool>();
        /// <summary>
        /// Vectors currently shown, a subset of Vectors; replaced wholesale when the selection
        /// dialog returns OK.
        /// </summary>
        private List<VectorData> SelectedVectors = new List<VectorData>();
        /// <summary>
        /// Packet sizes in bytes; halved when registered with the memory reader, which counts
        /// words.
        /// </summary>
        private List<int> m_PacketSizes = new List<int>();
        /// <summary>
        /// Buffer that collects the payloads of all packets; its length is the sum of
        /// m_PacketSizes.
        /// </summary>
        private byte[] m_VectorData;
        VectorChannelsForm vectorChannelsForm;
        VectorGraphUC vectorGraphForm;
        VectorGraphParamsForm vectorGraphParamsForm;
        /// <summary>
        /// Non-null only while the selection dialog is open on its worker thread; the click handler
        /// uses it to avoid opening a second copy.
        /// </summary>
        SelectVectorsForVectorsForm selectVectorsForVectorsForm;
        string m_FormSettingsFileName = string.Empty;
        Terminal _Term;
        #endregion

        #region ctor

        /// <summary>
        /// The settings file sits in the profile folder, so each profile keeps its own dock layout
        /// for this form.
        /// </summary>
        public VectorsForm(string settingsprofile)
            : base()
        {
            InitializeComponent();
            
            FormSettingsFileName = settingsprofile + System.IO.Path.DirectorySeparatorChar + SettingsFileName;
            
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);

            // Must come after LoadSettings: the dock states and auto-hide portions it applies are
            // the ones just loaded.
            InitializeForm();
            
        }

        #endregion

        #region ITerminalSupport Members

        /// <summary>
        /// Removes this subscriber's read requests from the current terminal before
        /// InitializeConfig registers new ones. If this is skipped, requests for the old packet
        /// layout keep arriving alongside the new ones.
        /// </summary>
        void ITerminalSupport.UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, Melrevio.CZGLib.CZG.CzgConfigBase newconfig)
        {
            if (terminal != null)
            {
                _Term.MemoryReader.ExplicitRemove(this);
            }
            // A config that is not a CZGConfig becomes null, and InitializeConfig then only clears
            // the lists and refreshes the child forms.
            InitializeConfig(terminal, newconfig as CZGConfig);
        }
        #endregion

        #region event OnFormToolStateChange
        
        public event FormToolStateChangeEventHandler FormToolStateChangeHandler;
        /// <summary>
        /// Raised on Enter, Leave and Shown so the host can enable or disable this form's tools.
        /// </summary>
        public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
        {
           
            if (FormToolStateChangeHandler != null)
            {
                FormToolStateChangeHandler(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Returns null for any ID outside 1..6, including an ID the channel form reports for "no
        /// graph".
        /// </summary>
        private VectorGraph GetGraphByID(int id)
        {
            return AvailableGraphs.FirstOrDefault(t => t.ID == id);
        }

        #region UI events

        /// <summary>
        /// Moves a vector between graphs. It is detached from the old graph, and that graph's area
        /// is removed once the graph is empty; it is then attached to the new graph and its area is
        /// added. If the new ID matches no graph, the vector is left with no graph.
        /// </summary>
        private void vectorChannelsForm_GraphicChanellParamChangedHandler(object sender, VectorChannelsForm.GraphicChanellParamChangedEventArgs e)
        {
            e.Vector.Graph = null;
            VectorGraph oldgraph = GetGraphByID(e.LastGraphicID);
            if (oldgraph != null)
            {
                oldgraph.Vectors.Remove(e.Vector);
                if (oldgraph.Vectors.Count == 0)
                {
                    vectorGraphForm.RemoveArea(oldgraph);
                }
            }
            VectorGraph newgraph = GetGraphByID(e.NewGraphicID);
            if (newgraph != null)
            {
                newgraph.AddVector(e.Vector);
                e.Vector.Graph = newgraph;
                vectorGraphForm.AddArea(newgraph);
            }
        }

        /// <summary>
        /// BaseU1 and BaseU2 index into the full Vectors list, not SelectedVectors; a negative
        /// value clears that reference vector.
        /// </summary>
        private void vectorsForm_GraphicParamChangedHandler(object sender, VectorGraphParamsForm.GraphicParamChangedEventArgs e)
        {
            VectorGraph selectedgraph = GetGraphByID(e.GraphicID);
            if (selectedgraph == null)
            {
                throw new ARMException("Argument cann't be null: vectorsForm_GraphicParamChangedHandler() at module VectorForm.cs");
            }
            selectedgraph.U1 = e.BaseU1 >= 0 ? Vectors[e.BaseU1] : null;
            selectedgraph.U2 = e.BaseU2 >= 0 ? Vectors[e.BaseU2] : null;
        }

        /// <summary>
        /// Child forms stay hidden when their saved state is Unknown or Hidden. HideOnClose keeps
        /// them alive when the user closes them, so they can be shown again from the context menu.
        /// </summary>
        private void InitializeForm()
        {
            vectorChannelsForm = new VectorChannelsForm(Path.GetDirectoryName(FormSettingsFileName));
            if (VectorChanelFormState != DockState.Unknown && VectorChanelFormState != DockState.Hidden)
            {
                vectorChannelsForm.Show(dockPanel, VectorChanelFormState);
            }
            vectorChannelsForm.AutoHidePortion = VectorChanelFormAHPortion;
            vectorChannelsForm.HideOnClose = true;

            vectorGraphParamsForm = new VectorGraphParamsForm(Path.GetDirectoryName(FormSettingsFileName));
            if (ParamFormState != DockState.Unknown && ParamFormState != DockState.Hidden)
            {
                vectorGraphParamsForm.Show(dockPanel, ParamFormState);
            }
            vectorGraphParamsForm.AutoHidePortion = ParamFormAHPortion;
            vectorGraphParamsForm.HideOnClose = true;

            vectorGraphForm = new VectorGraphUC();
            vectorGraphForm.Show(dockPanel, DockState.Document);

            vectorChannelsForm.Activate();

            // Creates the fixed pool of six graphs. InitializeConfig and the selection dialog only
            // add vectors to these graphs or remove vectors from them; the pool itself never
            // grows.
            for (int i = 0; i < 6; i++)
            {
                VectorGraph vg = new VectorGraph(new Panel()) { ID = i + 1 };
                AvailableGraphs.Add(vg);
            }
        }

        /// <summary>
        /// The data starts with a 4-byte address header followed by the whole vector buffer. A
        /// vector's X word is at Offset + 4 and its Y word at Offset + 6. Each 16-bit word is
        /// reinterpreted as signed, so 0xFFFF reads as -1.
        /// </summary>
        private void Handle_4_0_0_0(CZGConfig czgConfig, List<byte> data)
        {
            ADC_XY adc_xy;
            foreach (var item in SelectedVectors)
            {
                adc_xy = new ADC_XY(
                    (short)Utils.ByteArrayToUShort(data, item.Offset + 4),
                    (short)Utils.ByteArrayToUShort(data, item.Offset + 6));
                double angle = Melrevio.Common.Common.GetAngle(adc_xy.X, adc_xy.Y);
                double amplitude = Melrevio.Common.Common.GetAmplitude(adc_xy.X, adc_xy.Y);
                // Ch_amp_abs converts raw ADC units to primary units, and K is a further user
                // factor (1.0 by default). For example, a raw amplitude of 1000 with Ch_amp_abs
                // 0.02 and K 1 gives 20.
                amplitude *= item.Ch_amp_abs;
                item.Amplitude = amplitude*item.K;
                item.Angle = angle;
            }

            // The reference vectors U1 and U2 keep only their raw X/Y values; they may belong to
            // the full list and not be selected, so the loop above does not update them.
            foreach (var vector in AvailableGraphs)
            {
                if (vector.U1 != null)
                    vector.U1.adc_xy = new ADC_XY(
                        (short)Utils.ByteArrayToUShort(data, vector.U1.Offset + 4),
                        (short)Utils.ByteArrayToUShort(data, vector.U1.Offset + 6));
                if (vector.U2 != null)
                    vector.U2.adc_xy = new ADC_XY(
                        (short)Utils.ByteArrayToUShort(data, vector.U2.Offset + 4),
                        (short)Utils.ByteArrayToUShort(data, vector.U2.Offset + 6));
            }

            if (vectorChannelsForm != null)
            {
                vectorChannelsForm.UpdateVectorMeasures();
            }
            if (vectorGraphForm != null)
            {
                vectorGraphForm.UpdateAreas();
            }
        }

        /// <summary>
        /// If the dialog is already open, it is only brought to the front. Activate is marshalled
        /// through Invoke; this form's own handle lives on the UI thread, and the dialog runs on
        /// its own thread.
        /// </summary>
        private void toolStripButtonSelectVectors_Click(object sender, EventArgs e)
        {
            if (selectVectorsForVectorsForm != null)
            {
                Invoke(new Action(() => selectVectorsForVectorsForm.Activate()));
                return;
            }

            // The worker thread gets the UI culture of the caller, so the dialog loads the same
            // localized resources as the rest of the interface.
            CultureInfo ci = Thread.CurrentThread.CurrentUICulture;
            new Thread(() =>
                           {
                               Thread.CurrentThread.CurrentUICulture = ci;

                               selectVectorsForVectorsForm = new SelectVectorsForVectorsForm();
                               try
                               {
                                   selectVectorsForVectorsForm.Vectors = Vectors;
                                   selectVectorsForVectorsForm.SelectedVectors = SelectedVectors;
                                   selectVectorsForVectorsForm.StartPosition = FormStartPosition.CenterScreen;
                                   // ShowDialog runs a message loop on this worker thread.
                                   // Everything below runs there too, so any change to controls
                                   // owned by the UI thread is wrapped in InvokeControlAction.
                                   if (selectVectorsForVectorsForm.ShowDialog() == DialogResult.OK)
                                   {
                                       SelectedVectors = selectVectorsForVectorsForm.SelectedVectors;
                                       if (vectorChannelsForm != null)
                                       {
                                           this.InvokeControlAction(() => vectorChannelsForm.Vectors = SelectedVectors);
                                       }

                                       // The graphs are pruned on the UI thread, which draws them and
                                       // reads their vectors.
                                       this.InvokeControlAction(() =>
                                       {
                                           foreach (VectorGraph vgraph in AvailableGraphs)
                                           {
                                               bool isValid = false;

                                               // Removes every vector of this graph that is no
                                               // longer selected and clears its Graph link.
                                               // Stepping i back after RemoveAt re-checks the
                                               // element that shifted into slot i; for example,
                                               // with [A, B, C] where A and B are deselected, both
                                               // are removed and C stays.
                                               for (int i = 0; i < vgraph.Vectors.Count; i++)
                                               {
                                                   isValid = isValid || SelectedVectors.Contains(vgraph.Vectors[i]);
                                                   if (!SelectedVectors.Contains(vgraph.Vectors[i]))
                                                   {
                                                       vgraph.Vectors[i].Graph = null;
                                                       vgraph.Vectors.RemoveAt(i);
                                                       i--;
                                                   }
                                               }
                                               if (!isValid)
                                               {
                                                   for (int i = 0; i < vgraph.Vectors.Count; i++)
                                                   {
                                                       vgraph.Vectors[i].Graph = null;
                                                   }
                                                   vgraph.Vectors.Clear();
                                               }
                                           }
                                       });

                                       // Graphs left without vectors lose their drawing area;
                                       // graphs that kept at least one vector keep theirs.
                                       if (vectorGraphForm != null)
                                       {
                                           foreach (VectorGraph vgraph in AvailableGraphs)
                                           {
                                               if (vgraph.Vectors.Count <= 0)
                                               {
                                                   this.InvokeControlAction(() => vectorGraphForm.RemoveArea(vgraph));
                                               }
                                           }
                                       }


                                   }
                               }
                               finally
                               {
                                   // Runs whether or not the user pressed OK. Clearing the field
                                   // lets the next click create a new dialog.
                                   selectVectorsForVectorsForm.Dispose();
                                   selectVectorsForVectorsForm = null;
                               }
                           }).Start();

        }

        /// <summary>
        /// Rotates every graph's axis by a quarter turn; repeated clicks go 90, 180, 270 and so on,
        /// as AxisAngle handles them.
        /// </summary>
        private void toolStripButtonRotate_Click(object sender, EventArgs e)
        {

            foreach (VectorGraph vectorGraph in AvailableGraphs)
            {
                vectorGraph.AxisAngle += 90;
            }
            if (vectorGraphForm != null)
            {
                vectorGraphForm.Refresh();
            }
        }

        /// <summary>
        /// The manual zoom buttons are usable only while auto scale is off, because IncScale and
        /// DecScale act on the fixed scale.
        /// </summary>
        private void toolStripButtonAutoScale_Click(object sender, EventArgs e)
        {
            foreach (VectorGraph vectorGraph in AvailableGraphs)
            {
                vectorGraph.AutoScale = toolStripButtonAutoScale.Checked;
            }

            toolStripButtonIncScale.Enabled = !toolStripButtonAutoScale.Checked;
            toolStripButtonDecScale.Enabled = !toolStripButtonAutoScale.Checked;

            if (vectorGraphForm != null)
            {
                vectorGraphForm.Refresh();
            }
        }

        private void toolStripButtonIncScale_Click(object sender, EventArgs e)
        {
            foreach (VectorGraph vectorGraph in AvailableGraphs)
            {
                vectorGraph.IncScale();
            }
            if (vectorGraphForm != null)
            {
                vectorGraphForm.Refresh();
            }
        }

        private void toolStripButtonDecScale_Click(object sender, EventArgs e)
        {
            foreach (VectorGraph vectorGraph in AvailableGraphs)
            {
                vectorGraph.DecScale();
            }

            if (vectorGraphForm != null)
            {
                vectorGraphForm.Refresh();
            }
        }

        /// <summary>
        /// Settings are written first, while the child forms still report their dock state.
        /// HideOnClose is then turned off so Close really closes the docked children and does not
        /// just hide them.
        /// </summary>
        private void VectorsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
            if (vectorChannelsForm != null)
            {
                vectorChannelsForm.HideOnClose = false;
                vectorChannelsForm.Close();
            }
            if (vectorGraphParamsForm != null)
            {
                vectorGraphParamsForm.HideOnClose = false;
                vectorGraphParamsForm.Close();
            }
            if (selectVectorsForVectorsForm != null)
            {
                // Closes the selection dialog on its own thread; its finally block then disposes
                // it and clears the field.
                Invoke(new Action(() => selectVectorsForVectorsForm.Close()));
            }
        }

        private void VectorsForm_Leave(object sender, EventArgs e)
        {
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Inactive));
        }

        private void VectorsForm_Enter(object sender, EventArgs e)
        {
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Active));
        }

        private void VectorsForm_Shown(object sender, EventArgs e)
        {
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Active));
        }
        #endregion



        #region IFormSettingsSupport Members

        public System.Windows.Forms.ToolStripItemCollection ToolStripItems
        {
            get { return toolStrip.Items; }
        }

        public System.Windows.Forms.ToolStripItem[] FormToolStripItems
        {
            // Adds no extra items to the host's tool strip; the form's tools stay in its own
            // ToolStrip.
            get
            {
                return new ToolStripItem[] {
                };
            }
        }

        public System.Windows.Forms.ToolStrip FormToolStrip
        {
            get { return toolStrip; }
        }

        #endregion

        #region IFontSupport Members

        Font m_UserFont;

        public Font UserFont
        {
            get
            {
                return m_UserFont;
            }
            // Applies the font to this form and passes it on to each child form that already
            // exists.
            set
            {
                m_UserFont = value;
                Font = value;
                if (vectorChannelsForm != null)
                {
                    ((IFontSupport)vectorChannelsForm).UserFont = value;
                }
                if (vectorGraphForm != null)
                {
                    ((IFontSupport)vectorGraphForm).UserFont = value;
                }
                if (vectorGraphParamsForm != null)
                {
                    ((IFontSupport)vectorGraphParamsForm).UserFont = value;
                }
            }
        }

        #endregion

        #region ISettingsSupport Members

        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

        #endregion

        #region IAdvTerminalSupport Members

        public Terminal Term
        {
            get { return _Term; }
            // Rebuilds only when a different, non-null terminal is assigned, always from its
            // Config81. Assigning the same terminal again does not re-register its read requests.
            set { if (_Term != value) { _Term = value; if (_Term != null) InitializeConfig(_Term, _Term.Config81); } }
        }

        #endregion

        /// <summary>
        /// Picks a phase colour from the name's ending. The "CA" check comes before the last-letter
        /// checks, because "CA" ends in 'A'. Examples: "UCA" gives colour 2, "UAB" colour 0, "IB"
        /// colour 1, "3I0" colour 3. Names that are null or shorter than two characters get colour
        /// 3.
        /// </summary>
        Color GetDefaultColor(string name)
        {
            if (string.IsNullOrEmpty(name) || name.Length < 2)
                return _vectorColors[3];
            if (name.Substring(name.Length - 2) == "CA")
                return _vectorColors[2];
            if (name.Last() == 'A' || name.Substring(name.Length - 2) == "AB")
                return _vectorColors[0];
            if (name.Last() == 'B' || name.Substring(name.Length - 2) == "BC")
                return _vectorColors[1];
            if (name.Last() == 'C')
                return _vectorColors[2];
            return _vectorColors[3];
        }

        /// <summary>
        /// Rebuilds the vector list for a new configuration and places the vectors on graphs. On
        /// the first call (nothing selected yet) a default layout is chosen. Later calls keep the
        /// user's graph layout and selection, matching them by VectorID. It then registers the read
        /// packets.
        /// </summary>
        void InitializeConfig(Terminal terminal, CZGConfig config)
        {
            List<int> oldVectorIDs = SelectedVectors.Select(vectorData => vectorData.VectorID).ToList();
            bool firstInitialisation = SelectedVectors.Count == 0;

            Vectors.Clear();
            SelectedVectors.Clear();

            if (config != null)
            {
                int offset = 0;
                // VectorID is the index in config.VectorList, counting vectors that are not
                // displayed, so VectorList[vd.VectorID] always finds the source vector. Offset is
                // the running byte position of that vector's data in the packet buffer.
                for (int i = 0; i < config.VectorList.Count; i++)
                {
                    VectorData vd = new VectorData
                    {
                        VectorID = i,
                        K = 1.0,
                        Name = Convert.ToString(i + 1) + "." + config.VectorList[i].Name,
                        Offset = offset,
                        Pen = new Pen(GetDefaultColor(config.VectorList[i].Name)),
                        Brush = new SolidBrush(GetDefaultColor(config.VectorList[i].Name)),
                        SensorInputType =  config.VectorList[i].GetSensorType()
                    };
                    if (config.VectorList[i] is CZGRealVector)
                    {
                        CZGRealVector cur_vector = config.VectorList[i] as CZGRealVector;
                        // Channel frequency, e.g. harmonic 1 with decimation 1 gives 50, used to
                        // look up the correction factor kaf.
                        double freq = 50*cur_vector.HarmonicNumber/cur_vector.GetDecimationCount();
                        double kaf = CommFunc.GetKaf(config, freq);
                        // If the sensor output value or the nominal is zero, Ch_amp_abs and Ch_amp
                        // keep their defaults instead of being divided by zero.
                        if (cur_vector.GetSensorOutputValue() != 0 && cur_vector.Nominal != 0)
                        {
                            vd.Ch_amp_abs = kaf*16*cur_vector.GetSensorInputValue()/cur_vector.GetSensorOutputValue();
                            vd.Ch_amp = vd.Ch_amp_abs/cur_vector.Nominal;
                        }
                        offset += 4;
                        Vectors.Add(vd);
                    }
                    else if (config.VectorList[i] is CZGCalculatedVector)
                    {
                        CZGCalculatedVector cur_vector = config.VectorList[i] as CZGCalculatedVector;
                        // A calculated vector's amplitude is additionally scaled by the indication
                        // coefficient of its function; with no function found the factor stays 1.
                        LZGVectorFunction f = config.LZGConfig.VectorFunctionList[cur_vector.Function.Index];
                        double factor = 1;
                        if (f != null)
                        {
                            factor = f.IndicationCoeff;
                        }
                        double freq = 50*cur_vector.GetHarmonicNumber()/cur_vector.GetDecimationCount();
                        double kaf = CommFunc.GetKaf(config, freq);
                        if (cur_vector.GetSensorOutputValue() != 0 && cur_vector.Nominal != 0)
                        {
                            vd.Ch_amp_abs = factor*kaf*16*
                                                cur_vector.GetSensorInputValue()/cur_vector.GetSensorOutputValue();
                            vd.Ch_amp = vd.Ch_amp_abs/cur_vector.Nominal;
                        }
                        offset += 4;
                        Vectors.Add(vd);
                    }
                    else if (config.VectorList[i] is CZGProtectVector)
                    {
                        offset += 4;
                    }
                    else if (config.VectorList[i] is CZGVirtualVector)
                    {
                    }
                    else if (config.VectorList[i] is CZGAverageVector)
                    {
                        offset += 12;
                    }
                }
                if (firstInitialisation)
                {
                    // инициализация выбранных векторов одна фаза на каждый график, что бы не портить вид программы
                    // инициализация двух привелигированных групп, и если все вектора уже указаны, все оставляем по графикам

                    int selected_ch = 0;
                    int selected_index = -1;
                    for (int i = 0; i < Vectors.Count; i++)
                        if (config.VectorList[Vectors[i].VectorID].Name.TrimStart(' ').ToUpper()[0] == 'U')
                        {
                            selected_ch = (int)config.VectorList[Vectors[i].VectorID].NominalGroup;
                            selected_index = i;
                            break;
                        }

                    int ic = 0;
                    if (selected_index >= 0)
                    {
                        if (selected_ch > 0)
                            foreach (VectorData vd in Vectors)
                            {
                                if (config.VectorList[vd.VectorID].NominalGroup == selected_ch)
                                {
                                    vd.Graph = AvailableGraphs[ic];
                                    AvailableGraphs[ic].AddVector(vd);
                                    SelectedVectors.Add(vd);
                                }
                            }
                        else
                        {
                            Vectors[selected_index].Graph = AvailableGraphs[ic];
                            AvailableGraphs[ic].AddVector(Vectors[selected_index]);
                            SelectedVectors.Add(Vectors[selected_index]);
                        }

                        if (vectorGraphForm != null)
                            vectorGraphForm.AddArea(AvailableGraphs[ic]);

                        ic++;
                    }

                    List<int> NominalGroups = new List<int>();
                    // Collects the other groups in order of first appearance. Group 0 is listed
                    // unless the only group-0 vector met is the one already placed; with no 'U'
                    // vector, selected_index is -1 and every group is listed.
                    for (int i = 0; i < Vectors.Count; i++)
                    {
                        int curgroup = (int)config.VectorList[Vectors[i].VectorID].NominalGroup;
                        if (!NominalGroups.Contains(curgroup))
                            if (curgroup != selected_ch || (curgroup == 0 && selected_index != i))
                                NominalGroups.Add(curgroup);
                    }

                    int count = Math.Min(2, NominalGroups.Count);
                    for (int i = 0; i < count; i++)
                    {
                        foreach (VectorData vd in Vectors.Where(t => (int)config.VectorList[t.VectorID].NominalGroup == NominalGroups[i]).ToArray())
                        {
                            vd.Graph = AvailableGraphs[ic];
                            AvailableGraphs[ic].AddVector(vd);
                            SelectedVectors.Add(vd);
                            if (NominalGroups[i] == 0)
                                break;
                        }

                        if (vectorGraphForm != null)
                            vectorGraphForm.AddArea(AvailableGraphs[ic]);

                        ic++;
                    }

                }
                else
                {
                    // Swaps each graph's old VectorData objects, including U1 and U2, for the new
                    // objects with the same VectorID. First throws if an ID is missing, so the new
                    // configuration must still contain every vector that was on a graph.
                    List<VectorData> tempList = new List<VectorData>();
                    foreach (VectorGraph graph in AvailableGraphs)
                    {
                        foreach (VectorData vd in graph.Vectors)
                        {
                            VectorData newvd = Vectors.First(t => t.VectorID == vd.VectorID);
                            newvd.Graph = graph;
                            tempList.Add(newvd);
                        }
                        graph.Vectors.Clear();
                        graph.Vectors.AddRange(tempList.ToArray());
                        if (graph.U1 != null) graph.U1 = Vectors.First(t => t.VectorID == graph.U1.VectorID);
                        if (graph.U2 != null) graph.U2 = Vectors.First(t => t.VectorID == graph.U2.VectorID);
                        tempList.Clear();
                    }

                    // Restores the previous selection in its old order, with the same requirement
                    // that every old ID still exists.
                    foreach (var oldVectorID in oldVectorIDs)
                    {
                        SelectedVectors.Add(Vectors.First(t => t.VectorID == oldVectorID));
                    }
                }

                int period = Settings.Default.MeasurePeriod;
                // Memory block 26 supplies the start address of the vector data; packets follow
                // one another from there.
                LZGMemoryBlock cOffMemBlock = terminal.MemMapManager[26];
                m_PacketSizes = CommFunc.GetVectorModBusReadSizes(config);

                int packetSize = 0;
                m_GetFlag.Clear();
                foreach (var item in m_PacketSizes)
                {
                    packetSize += item;
                    m_GetFlag.Add(false);
                }
                m_VectorData = new byte[packetSize];

                m_Adresses.Clear();
                int address = cOffMemBlock.Address;
                // Each packet is registered with its index as the client ID and a length in words.
                // For example, sizes of 200 and 100 bytes from address A give requests at A (100
                // words) and A + 100 (50 words), and a 300-byte buffer.
                for (int i = 0; i < m_PacketSizes.Count; i++)
                {
                    m_Adresses.Add(address);
                    terminal.MemoryReader.Add(
                        new MemReaderInfo(address, m_PacketSizes[i] / 2, period),
                        this, i);
                    address += m_PacketSizes[i] / 2;
                }
            }

            if (vectorChannelsForm != null)
            {
                vectorChannelsForm.GraphicCount = 6;
                vectorChannelsForm.Vectors = SelectedVectors;
                vectorChannelsForm.Config = config;
                // Unsubscribing before subscribing keeps repeated InitializeConfig calls from
                // attaching the handler more than once.
                vectorChannelsForm.GraphicChanellParamChangedHandler -= vectorChannelsForm_GraphicChanellParamChangedHandler;
                vectorChannelsForm.GraphicChanellParamChangedHandler += vectorChannelsForm_GraphicChanellParamChangedHandler;
            }
            if (vectorGraphParamsForm != null)
            {
                // The parameter form receives the full Vectors list, so the BaseU1 and BaseU2
                // indices it reports point into that list.
                vectorGraphParamsForm.GraphicCount = 0;
                vectorGraphParamsForm.Vectors = Vectors;
                vectorGraphParamsForm.GraphicCount = 6;
                vectorGraphParamsForm.GraphicParamChangedHandler -= vectorsForm_GraphicParamChangedHandler;
                vectorGraphParamsForm.GraphicParamChangedHandler += vectorsForm_GraphicParamChangedHandler;
            }
        }

        /// <summary>
        /// The check marks show whether each child form is currently visible, whatever state the
        /// user left it in.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e) {
            this.toolStripMenuItemVectorParamsForm.Checked = vectorGraphParamsForm.DockState != DockState.Hidden && vectorGraphParamsForm.DockState != DockState.Unknown;
            this.toolStripMenuItemVectorChannelsForm.Checked = vectorChannelsForm.DockState != DockState.Hidden && vectorChannelsForm.DockState != DockState.Unknown;
        }

        /// <summary>
        /// Hidden forms are shown again in their last place. A form that was never docked (Unknown)
        /// is docked on the right. A visible form is hidden.
        /// </summary>
        private void toolStripMenuItemVectorParamsForm_Click(object sender, EventArgs e) {
            if (vectorGraphParamsForm.DockState == DockState.Hidden) {
                vectorGraphParamsForm.Show();
                return;
            }
            if (vectorGraphParamsForm.DockState == DockState.Unknown) {
                vectorGraphParamsForm.Show(this.dockPanel, DockState.DockRight);
                return;
            }
            vectorGraphParamsForm.Hide();
        }

        void toolStripMenuItemVectorChannelsForm_Click(object sender, EventArgs e) {
            if (vectorChannelsForm.DockState == DockState.Hidden) {
                vectorChannelsForm.Show();
                return;
            }
            if (vectorChannelsForm.DockState == DockState.Unknown) {
                vectorChannelsForm.Show(this.dockPanel, DockState.DockRight);
                return;
            }
            vectorChannelsForm.Hide();
        }




        #region ISubscriber Members

        /// <summary>
        /// The first 4 bytes of each packet hold its start address and identify which packet
        /// arrived. If the address matches no entry, the index stays 0 and no flag is set.
        /// </summary>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            CZGConfig config = _Term.Config81;
            if (config != null)
            {
                int curradress = Utils.ByteArrayToInt(data, 0);
                int curraddressindex = 0;

                for (int i = 0; i < m_Adresses.Count; i++)
                {
                    if (m_Adresses[i] == curradress)
                    {
                        curraddressindex = i; m_GetFlag[i] = true; break;
                    }
                }

                // Turns the packet index into the byte position of that packet in m_VectorData,
                // where the payload after the 4-byte header is copied.
                curraddressindex = CommFunc.GetPacketIndex(m_PacketSizes, curraddressindex);

                for (int i = 4; i < data.Count; i++)
                {
                    m_VectorData[curraddressindex + i - 4] = data[i];
                }
                // True only when every packet of the current cycle has arrived. The flags are then
                // reset and the whole buffer is processed once, behind a 4-byte address header so
                // that the Offset + 4 reads in Handle_4_0_0_0 line up.
                bool fff = m_GetFlag.Aggregate(true, (current, t) => current && t);
                if (fff == true)
                {
                    for (int i = 0; i < m_GetFlag.Count; i++)
                    {
                        m_GetFlag[i] = false;
                    }
                    List<byte> resData = new List<byte>();
                    resData.AddRange(Utils.ToByteArray(curradress));
                    resData.AddRange(m_VectorData);
                    Handle_4_0_0_0(config, resData);
                }
            }
        }


        /// <summary>
        /// Read errors are ignored: the packet's flag stays unset, so the frame is processed only
        /// after a later successful read.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
        }

        #endregion

        #region ISettingsSupport Members

        /// <summary>
        /// A missing file leaves the defaults in place. Dock states are parsed by enum name, and
        /// splitter portions are applied only when strictly between 0 and 1. Any parse or load
        /// error is shown to the user and skips the remaining attributes.
        /// </summary>
        void ISettingsSupport.LoadSettings(string fileName)
        {
            XmlDocument doc = new XmlDocument();

            if (!File.Exists(fileName)) return;

            try
            {
                doc.Load(fileName);
                XmlElement root = doc.DocumentElement;
                if (root != null)
                {
                    if (root.Attributes[ParamGraphFormStateAttributeName] != null)
                    {
                        ParamFormState =
                            (DockState)Enum.Parse(typeof(DockState),
                                                  root.Attributes[ParamGraphFormStateAttributeName].Value);
                    }
                    if (root.Attributes[VectorChanelFormStateAttributeName] != null)
                    {
                        VectorChanelFormState =
                            (DockState)Enum.Parse(typeof(DockState),
                                                  root.Attributes[VectorChanelFormStateAttributeName].Value);
                    }
                    if (root.Attributes[ParamFormPortionAttributeName] != null)
                    {
                        double portion = Convert.ToDouble(root.Attributes[ParamFormPortionAttributeName].Value);
                        if (portion > 0 && portion < 1)
                        {
                            if (ParamFormState == DockState.DockLeftAutoHide || ParamFormState == DockState.DockLeft)
                            {
                                dockPanel.DockLeftPortion = portion;
                            }
                            else if (ParamFormState == DockState.DockRightAutoHide ||
                                     ParamFormState == DockState.DockRight)
                            {
                                dockPanel.DockRightPortion = portion;
                            }
                            else if (ParamFormState == DockState.DockTopAutoHide || ParamFormState == DockState.DockTop)
                            {
                                dockPanel.DockTopPortion = portion;
                            }
                            else if (ParamFormState == DockState.DockBottomAutoHide ||
                                     ParamFormState == DockState.DockBottom)
                            {
                                dockPanel.DockBottomPortion = portion;
                            }
                        }
                    }

                    if (root.Attributes[VectorChanelFormPortionAttributeName] != null)
                    {
                        // Uses ParamFormState to choose the dock side, the same rule as the block
                        // above.
                        double portion = Convert.ToDouble(root.Attributes[VectorChanelFormPortionAttributeName].Value);
                        if (portion > 0 && portion < 1)
                        {
                            if (ParamFormState == DockState.DockLeftAutoHide || ParamFormState == DockState.DockLeft)
                            {
                                dockPanel.DockLeftPortion = portion;
                            }
                            else if (ParamFormState == DockState.DockRightAutoHide ||
                                     ParamFormState == DockState.DockRight)
                            {
                                dockPanel.DockRightPortion = portion;
                            }
                            else if (ParamFormState == DockState.DockTopAutoHide || ParamFormState == DockState.DockTop)
                            {
                                dockPanel.DockTopPortion = portion;
                            }
                            else if (ParamFormState == DockState.DockBottomAutoHide ||
                                     ParamFormState == DockState.DockBottom)
                            {
                                dockPanel.DockBottomPortion = portion;
                            }
                        }
                    }
                    if (root.Attributes[VectorChanelFormAHPortionAttributeName] != null)
                    {
                        VectorChanelFormAHPortion =
                            Convert.ToDouble(root.Attributes[VectorChanelFormAHPortionAttributeName].Value);
                    }
                    if (root.Attributes[ParamFormAHPortionAttributeName] != null)
                    {
                        ParamFormAHPortion = Convert.ToDouble(root.Attributes[ParamFormAHPortionAttributeName].Value);
                    }
                }
            }
            catch (Exception exc)
            {
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, exc);
            }
        }

        /// <summary>
        /// Writes a new XML file each time. SaveUserSettings fills the first attribute from the two
        /// child forms, and the channel form's auto-hide portion follows. Errors are shown to the
        /// user instead of being thrown.
        /// </summary>
        void ISettingsSupport.SaveSettings(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                XmlElement root = doc.CreateElement(VectorsFormBase.RootTagName);

                XmlAttribute attribute = doc.CreateAttribute(ParamGraphFormStateAttributeName);
                this.SaveUserSettings(doc, root, attribute, vectorGraphParamsForm, vectorChannelsForm);
                root.Attributes.Append(attribute);

                attribute = doc.CreateAttribute(VectorChanelFormAHPortionAttributeName);
                if (vectorChannelsForm != null)
                {
                    attribute.Value = vectorChannelsForm.AutoHidePortion.ToString();
                }
                root.Attributes.Append(attribute);


                doc.AppendChild(root);
                doc.Save(fileName);
            }
            catch (Exception exc)
            {
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, exc);
            }
        }
        #endregion

        #region Bitmap

        /// <summary>
        /// Compares screen coordinates with strict bounds, so a point exactly on the control's edge
        /// counts as outside.
        /// </summary>
        private static bool InControl(Control control, int left, int top)
        {
            Point cscreen = control.PointToScreen(Point.Empty);

            return left > cscreen.X && left < cscreen.X + control.Width &&
                   top > cscreen.Y && top < cscreen.Y + control.Height;
        }

        /// <summary>
        /// Builds a printable image: a header with caption, time and reference vectors, the
        /// diagram, and a table of name, value and angle. A first pass measures column widths and
        /// widens the image to fit the title. The graph needs at least one vector, because Max
        /// throws on an empty sequence.
        /// </summary>
        private Bitmap GraphToBitmap(VectorGraph graph)
        {
            int width = graph.GraphControl.Width;

            int maxlen;
            int valueutglen;
            using (Bitmap bitmap = new Bitmap(width, graph.GraphControl.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    float namelen = Math.Max(g.MeasureString(Resources.VectorsForm2_Vector, Font).Width, graph.Vectors.Max(x => g.MeasureString(x.Name, Font).Width));
                    maxlen = Math.Max((int)namelen, 100);

                    // The angle column starts at least 200 px from the left, or 7.2 font sizes
                    // past the name column if that is wider.
                    valueutglen = Math.Max((int)(maxlen + Font.Size * 7.2), 200);

                    int titlelen = (int)Math.Max(g.MeasureString(Term.TerminalInfo.CAPTION_ + ", " + Term.TerminalInfo.PROTECT_OBJ_, Font).Width, 10 + valueutglen + Font.Size * 5.6) + 2;
                    if (titlelen > width) width = titlelen;
                }
            }

            Bitmap tempbitmap = new Bitmap(width, graph.GraphControl.Height);
            int lineheight;
            using (Graphics g = Graphics.FromImage(tempbitmap))
            {
                lineheight = (int)g.MeasureString("S", Font).Height + 2;
                graph.Paint(g);
            }
            // The height allows the diagram, margins and 5 + n text lines: four header lines, the
            // table header and one line per vector. For example, a lineheight of 15 and 3 vectors
            // add 40 + 120 px.
            Bitmap res = new Bitmap(width + 20, graph.GraphControl.Height + 40 + lineheight * (5 + graph.Vectors.Count));
            using (Graphics g = Graphics.FromImage(res))
            {
                g.Clear(Color.White);
                g.DrawString(Term.TerminalInfo.CAPTION_ + ", " + Term.TerminalInfo.PROTECT_OBJ_, graph.GraphControl.Font, Brushes.Black, 10, 10);
                g.DrawString(DateTime.Now.ToString("g", CultureInfo.InstalledUICulture), graph.GraphControl.Font, Brushes.Black, 10, 10 + lineheight);
                g.DrawString(Resources.VectorsForm2_CopyImage_Click_BaseVector + " U1: " + (graph.U1 != null ? graph.U1.Name : "-"), graph.GraphControl.Font, Brushes.Black, 10, 10 + lineheight * 2);
                g.DrawString(Resources.VectorsForm2_CopyImage_Click_BaseVector + " U2: " + (graph.U2 != null ? graph.U2.Name : "-"), graph.GraphControl.Font, Brushes.Black, 10, 10 + lineheight * 3);

                // The diagram starts below the four header lines; lineheight << 2 is 4 *
                // lineheight.
                int y = 20 + (lineheight << 2);
                g.DrawImage(tempbitmap, new Point(10, y));

                y += 10 + graph.GraphControl.Height;
                int yy = y;

                g.DrawLine(Pens.DarkGray, new Point(10, yy), new Point(10 + width, yy));


                g.DrawString(Resources.VectorsForm2_Vector, graph.GraphControl.Font, Brushes.Black, 10, y);
                g.DrawString(Resources.E1AnalogChanelView_InitializeConfig_Значение, graph.GraphControl.Font, Brushes.Black, 10 + maxlen, y);
                g.DrawString(Resources.ADCUC2_InitializeComponent_Угол, graph.GraphControl.Font, Brushes.Black, 10 + valueutglen, y);
                y += lineheight;

                g.DrawLine(Pens.DarkGray, new Point(10, y), new Point(10 + width, y));

                for (int i = 0; i < graph.Vectors.Count; i++)
                {
                    VectorData vdata = graph.Vectors[i];
                    // Values and angles come from the channel table as displayed, matched by
                    // vector name. A vector with no matching row is left out of the table.
                    var row = vectorChannelsForm.DataGridViewChanells.Rows
                        .OfType<DataGridViewRow>()
                        .Select(r => new
                        {
                            Name = r.Cells[vectorChannelsForm.NameColumn.Index].Value,
                            Angle = r.Cells[vectorChannelsForm.AngleColumn.Index].Value,
                            Value = r.Cells[vectorChannelsForm.ValueColumn.Index].Value
                        })
                        .FirstOrDefault(x => x.Name.Equals(vdata.Name));
                    if (row != null)
                    {
                        g.DrawString(vdata.Name, graph.GraphControl.Font, vdata.Brush, 10, y);
                        g.DrawString(row.Value.ToString(), graph.GraphControl.Font, vdata.Brush, 10 + maxlen, y);
                        g.DrawString(row.Angle + "°", graph.GraphControl.Font, vdata.Brush, 10 + valueutglen, y);
                        y += lineheight;

                        g.DrawLine(Pens.DarkGray, new Point(10, y), new Point(10 + width, y));
                    }
                }
                // Vertical grid lines close the table from the top border yy to the last row line
                // y.
                g.DrawLine(Pens.DarkGray, new Point(10, yy), new Point(10, y));
                g.DrawLine(Pens.DarkGray, new Point(10 + maxlen, yy), new Point(10 + maxlen, y));
                g.DrawLine(Pens.DarkGray, new Point(10 + valueutglen, yy), new Point(10 + valueutglen, y));
                g.DrawLine(Pens.DarkGray, new Point(10 + width, yy), new Point(10 + width, y));
            }
            return res;
        }

        /// <summary>
        /// The context menu's top-left corner gives the screen point of the right-click. The graph
        /// under it is copied; if no graph contains that point, an error is shown.
        /// </summary>
        private void CopyImageMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem im = (ToolStripMenuItem)sender;
            ContextMenuStrip owner = (ContextMenuStrip)im.Owner;

            for (int i = 0; i < vectorGraphForm.GraphAreas.Count; i++)
            {
                VectorGraph vectorGraph = vectorGraphForm.GraphAreas[i];
                if (InControl(vectorGraph.GraphControl, owner.Left, owner.Top))
                {
                    Bitmap bitmap = GraphToBitmap(vectorGraph);
                    Clipboard.SetImage(bitmap);
                    return;
                }
            }

            Melrevio.Common.Common.ShowError(Resources.VectorsForm2_SaveImage_Click_GraphNotSelected);
        }

        private void SaveImageMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem im = (ToolStripMenuItem)sender;
            ContextMenuStrip owner = (ContextMenuStrip)im.Owner;

            for (int i = 0; i < vectorGraphForm.GraphAreas.Count; i++)
            {
                VectorGraph vectorGraph = vectorGraphForm.GraphAreas[i];
                if (InControl(vectorGraph.GraphControl, owner.Left, owner.Top))
                {
                    // The bitmap is disposed once SaveBitmap returns.
                    using (Bitmap bitmap = GraphToBitmap(vectorGraph))
                    {
                        SaveBitmap(bitmap);
                    }
                    return;
                }
            }

            Melrevio.Common.Common.ShowError(Resources.VectorsForm2_SaveImage_Click_GraphNotSelected);
        }

        #endregion

        #region Component Designer

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonSelectVectors;
        private System.Windows.Forms.ToolStripButton toolStripButtonRotate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAutoScale;
        private System.Windows.Forms.ToolStripButton toolStripButtonIncScale;
        private System.Windows.Forms.ToolStripButton toolStripButtonDecScale;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemVectorParamsForm;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemVectorChannelsForm;
        private System.Windows.Forms.ToolStripMenuItem CopyImageMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveImageMenuItem;

        /// <summary>
        /// Only the designer container is disposed here, before the base class disposes its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the docking panel with its skin and theme, the tool strip and the context menu,
        /// and wires every handler used above. Auto scale starts checked, and both child-form menu
        /// items start checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VectorsForm));
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSelectVectors = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRotate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAutoScale = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonIncScale = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDecScale = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemVectorParamsForm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemVectorChannelsForm = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockPanel
            // 
            resources.ApplyResources(this.dockPanel, "dockPanel");
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanel.Name = "dockPanel";
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.InactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.InactiveCaptionText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanel.Theme = new WeifenLuo.WinFormsUI.Docking.VS2015LightTheme();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSelectVectors,
            this.toolStripSeparator2,
            this.toolStripButtonRotate,
            this.toolStripSeparator1,
            this.toolStripButtonAutoScale,
            this.toolStripButtonIncScale,
            this.toolStripButtonDecScale});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripButtonSelectVectors
            // 
            this.toolStripButtonSelectVectors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSelectVectors.Image = Resources.SelectVectorsImage;
            resources.ApplyResources(this.toolStripButtonSelectVectors, "toolStripButtonSelectVectors");
            this.toolStripButtonSelectVectors.Name = "toolStripButtonSelectVectors";
            this.toolStripButtonSelectVectors.Click += new System.EventHandler(this.toolStripButtonSelectVectors_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonRotate
            // 
            this.toolStripButtonRotate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRotate.Image = Resources.RotateImage;
            resources.ApplyResources(this.toolStripButtonRotate, "toolStripButtonRotate");
            this.toolStripButtonRotate.Name = "toolStripButtonRotate";
            this.toolStripButtonRotate.Click += new System.EventHandler(this.toolStripButtonRotate_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonAutoScale
            // 
            this.toolStripButtonAutoScale.Checked = true;
            this.toolStripButtonAutoScale.CheckOnClick = true;
            this.toolStripButtonAutoScale.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButtonAutoScale.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAutoScale.Image = Resources.ZoomImage;
            resources.ApplyResources(this.toolStripButtonAutoScale, "toolStripButtonAutoScale");
            this.toolStripButtonAutoScale.Name = "toolStripButtonAutoScale";
            this.toolStripButtonAutoScale.Click += new System.EventHandler(this.toolStripButtonAutoScale_Click);
            // 
            // toolStripButtonIncScale
            // 
            this.toolStripButtonIncScale.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonIncScale, "toolStripButtonIncScale");
            this.toolStripButtonIncScale.Image = Resources.ZoomPlusImage;
            this.toolStripButtonIncScale.Name = "toolStripButtonIncScale";
            this.toolStripButtonIncScale.Click += new System.EventHandler(this.toolStripButtonIncScale_Click);
            // 
            // toolStripButtonDecScale
            // 
            this.toolStripButtonDecScale.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonDecScale, "toolStripButtonDecScale");
            this.toolStripButtonDecScale.Image = Resources.ZoomMinusImage;
            this.toolStripButtonDecScale.Name = "toolStripButtonDecScale";
            this.toolStripButtonDecScale.Click += new System.EventHandler(this.toolStripButtonDecScale_Click);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemVectorParamsForm,
            this.toolStripMenuItemVectorChannelsForm,
            this.CopyImageMenuItem,
            this.SaveImageMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // toolStripMenuItemVectorParamsForm
            // 
            this.toolStripMenuItemVectorParamsForm.Checked = true;
            this.toolStripMenuItemVectorParamsForm.CheckOnClick = true;
            this.toolStripMenuItemVectorParamsForm.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemVectorParamsForm.Name = "toolStripMenuItemVectorParamsForm";
            resources.ApplyResources(this.toolStripMenuItemVectorParamsForm, "toolStripMenuItemVectorParamsForm");
            this.toolStripMenuItemVectorParamsForm.Click += new System.EventHandler(this.toolStripMenuItemVectorParamsForm_Click);
            // 
            // toolStripMenuItemVectorChannelsForm
            // 
            this.toolStripMenuItemVectorChannelsForm.Checked = true;
            this.toolStripMenuItemVectorChannelsForm.CheckOnClick = true;
            this.toolStripMenuItemVectorChannelsForm.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemVectorChannelsForm.Name = "toolStripMenuItemVectorChannelsForm";
            resources.ApplyResources(this.toolStripMenuItemVectorChannelsForm, "toolStripMenuItemVectorChannelsForm");
            this.toolStripMenuItemVectorChannelsForm.Click += new System.EventHandler(this.toolStripMenuItemVectorChannelsForm_Click);
            // 
            // CopyImageMenuItem
            // 
            this.CopyImageMenuItem.Name = "CopyImageMenuItem";
            resources.ApplyResources(this.CopyImageMenuItem, "CopyImageMenuItem");
            this.CopyImageMenuItem.Click += new System.EventHandler(this.CopyImageMenuItem_Click);
            // 
            // SaveImageMenuItem
            // 
            this.SaveImageMenuItem.Name = "SaveImageMenuItem";
            resources.ApplyResources(this.SaveImageMenuItem, "SaveImageMenuItem");
            this.SaveImageMenuItem.Click += new System.EventHandler(this.SaveImageMenuItem_Click);
            // 
            // VectorsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStrip;
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.toolStrip);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Name = RootTagName;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VectorsForm_FormClosing);
            this.Shown += new System.EventHandler(this.VectorsForm_Shown);
            this.Enter += new System.EventHandler(this.VectorsForm_Enter);
            this.Leave += new System.EventHandler(this.VectorsForm_Leave);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
