/*
 * Hosts a hodograph window whose DockPanel holds a graph document and a parameters pane. It builds
 * a list of loci from the Z protections in a terminal's configuration, plus voltage/current pairs
 * the user adds from the parameters pane. On each batch of analogue-input or protection
 * measurements it recomputes every locus's P, Q, Z magnitude and angle, then asks both panes to
 * redraw. The constructor runs InitializeComponent, then LoadSettings, then InitializeForm, so
 * loaded values are in place before the child forms are created. Assigning Term builds the loci
 * and subscribes to measurements; BeginUpdateConfig and UpdateConfig pause and resume measurement
 * handling around a configuration change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARM.ARMGraph;
using Melrevio.ARM.ARMGraph2;
using ZGraphFactory = Melrevio.ARM.ARMGraph2.ZGraphFactory;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.UUtils;

using WeifenLuo.WinFormsUI.Docking;


namespace Melrevio.ARM.Forms2
{
    public partial class HodographForm2 : BaseForm, ISettingsSupport, ITerminalSupport, IAnMeasuresSubscriber, IToolStripMenuSupport, IFontSupport
    {
        /// <summary>
        /// Sixteen colours handed out by modulo. Protection loci advance the index once per
        /// protection, and user loci use the current locus count, so colours repeat after sixteen.
        /// </summary>
        readonly Color[] VectorColors = {
                Color.Maroon, Color.Red,
                Color.Green, Color.Blue, Color.LightGreen,
                Color.Chocolate, Color.Olive, Color.SeaGreen,
                Color.DarkCyan, Color.DarkViolet, Color.Magenta,
                Color.Crimson, Color.Indigo, Color.SteelBlue,
                Color.Aqua, Color.Violet
         };

        /// <summary>
        /// The single list of loci. InitializeConfig passes this same instance to the graph and
        /// parameters forms, so every later Add or Remove here is seen by them without
        /// reassignment.
        /// </summary>
        readonly List<LocusData2> m_Locuses = new List<LocusData2>();
        readonly Dictionary<CzgChain2, LocusVectorData2> m_Vectors =  new Dictionary<CzgChain2, LocusVectorData2>();

        /// <summary>
        /// Full path of the XML settings file: the settings profile directory plus
        /// SettingsFileName, set in the constructor.
        /// </summary>
        private string m_FormSettingsFileName = string.Empty;

        /// <summary>
        /// The file name, root tag and attribute names below must match between SaveSettings and
        /// LoadSettings, or saved values are silently ignored on the next load.
        /// </summary>
        private const string SettingsFileName = "LocusForm.xml";
        private const string RootTagName = "LocusForm";
        private const string AutoScaleAttributeName = "AutoScale";
        private const string VectEndTypeAttributeName = "VectEndType";
        private const string ParamGraphFormStateAttributeName = "ParamGraphFormState";
        private const string PortionAttributeName = "Portion";
        private const string AHPortionAttributeName = "AHPortion";
        private const string ScaleAtttibuteName = "Scale";

        /// <summary>
        /// Both child forms are created in InitializeForm and shown inside dockPanel; most handlers
        /// check them for null before use.
        /// </summary>
        private HodographGraphForm2 m_HodographGraphForm;
        private HodographParamsForm2 m_HodographParamsForm;

        /// <summary>
        /// The defaults here apply when the settings file or an attribute is missing: a quarter
        /// auto-hide portion, a pane docked right, and a graph scale of 1.
        /// </summary>
        private double ParamFormAHPortion = 0.25;
        private DockState ParamFormState = DockState.DockRight;
        private double ParamFormScale = 1;

        /// <summary>
        /// Set by BeginUpdateConfig and cleared by UpdateConfig; while it is true both measurement
        /// handlers return at once.
        /// </summary>
        private bool _paused;

        //--------------  Методы ISettings  -------------
        void ISettingsSupport.LoadSettings(string fileName)
        {
            // With no settings file every field keeps its default, and the autoscale button keeps
            // the checked state set by the designer.
            if (!File.Exists(fileName)) return;

            XmlDocument doc = new XmlDocument();

            try
            {
                // Any parse or load failure jumps to the catch, so attributes after the failing
                // one are not read, while values already applied stay applied.
                doc.Load(fileName);

                XmlElement root = doc.DocumentElement;

                if (root == null) return;

                // The dock state is read first because the Portion handling below needs it to pick
                // which side of dockPanel the portion belongs to.
                if (root.Attributes[ParamGraphFormStateAttributeName] != null)
                    ParamFormState = (DockState)Enum.Parse(typeof(DockState), root.Attributes[ParamGraphFormStateAttributeName].Value);

                if (root.Attributes[AutoScaleAttributeName] != null)
                {
                    toolStripButtonAutoScale.Checked = Convert.ToBoolean(root.Attributes[AutoScaleAttributeName].Value);
                    // Manual zoom buttons are usable only while autoscale is off.
                    toolStripButtonPlusScale.Enabled = toolStripButtonMinusScale.Enabled = !toolStripButtonAutoScale.Checked;
                }

                if (root.Attributes[ScaleAtttibuteName] != null)
                {
                    // The scale is stored here but reaches the graph only in InitializeConfig,
                    // which assigns it to ScaleGraph.
                    ParamFormScale = Utils.ParseDouble(root.Attributes[ScaleAtttibuteName].Value);
                    // A scale outside 0.001 to 100000 forces autoscale on and disables manual
                    // zoom, but ParamFormScale keeps the out-of-range value.
                    if ((ParamFormScale < 0.001) || (ParamFormScale > 100000))
                    {
                        toolStripButtonAutoScale.Checked = true;
                        toolStripButtonPlusScale.Enabled = toolStripButtonMinusScale.Enabled = false;
                    }
                }
                else
                {
                    // Without a saved scale the form falls back to autoscale.
                    toolStripButtonAutoScale.Checked = true;
                    toolStripButtonPlusScale.Enabled = toolStripButtonMinusScale.Enabled = false;
                }

                if (root.Attributes[VectEndTypeAttributeName] != null)
                {
                    VectEndType endtype = (VectEndType)Enum.Parse(typeof(VectEndType), root.Attributes[VectEndTypeAttributeName].Value);
                    // Any end type other than Point leaves the point button unchecked, so loci are
                    // drawn with arrows.
                    toolStripButtonPoint.Checked = (endtype == VectEndType.Point);
                }

                if (root.Attributes[PortionAttributeName] != null)
                {
                    double portion = Utils.ParseDouble(root.Attributes[PortionAttributeName].Value);
                    // Only a portion strictly between 0 and 1 is applied; for example 0.3 with a
                    // DockRightAutoHide state sets DockRightPortion to 0.3. A Document, Float,
                    // Hidden or Unknown state matches no branch and applies nothing.
                    if ((portion > 0) && (portion < 1))
                    {
                        if ((ParamFormState == DockState.DockLeft) || (ParamFormState == DockState.DockLeftAutoHide))
                            dockPanel.DockLeftPortion = portion;
                        else if ((ParamFormState == DockState.DockRight) || (ParamFormState == DockState.DockRightAutoHide))
                            dockPanel.DockRightPortion = portion;
                        else if ((ParamFormState == DockState.DockTop) || (ParamFormState == DockState.DockTopAutoHide))
                            dockPanel.DockTopPortion = portion;
                        else if ((ParamFormState == DockState.DockBottom) || (ParamFormState == DockState.DockBottomAutoHide))
                            dockPanel.DockBottomPortion = portion;
                    }
                }

                // Used by InitializeForm as the parameters pane's AutoHidePortion.
                if (root.Attributes[AHPortionAttributeName] != null)
                    ParamFormAHPortion = Utils.ParseDouble(root.Attributes[AHPortionAttributeName].Value);
            }
            catch (Exception e)
            {
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, e);
            }
        }

        /// <summary>
        /// Writes every setting as an attribute of a single root element, replacing the file. It
        /// reads the parameters form's dock state and the graph form's ScaleGraph, so it must run
        /// before those forms are closed.
        /// </summary>
        void ISettingsSupport.SaveSettings(string fileName)
        {
            var doc = new XmlDocument();

            try
            {
                XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                doc.AppendChild(declaration);

                XmlElement root = doc.CreateElement(RootTagName);

                XmlAttribute attr = doc.CreateAttribute(ParamGraphFormStateAttributeName);
                // The state attribute is written only when the parameters form exists, so a later
                // load keeps the DockRight default.
                if (m_HodographParamsForm != null)
                {
                    attr.Value = m_HodographParamsForm.DockState.ToString();
                    root.Attributes.Append(attr);
                }

                attr = doc.CreateAttribute(PortionAttributeName);
                if (m_HodographParamsForm != null)
                {
                    // The portion is taken from whichever side the pane is docked on; states such
                    // as Float, Document or Hidden match no case and leave the value empty.
                    switch (m_HodographParamsForm.DockState)
                    {
                        case DockState.DockBottom:
                        case DockState.DockBottomAutoHide:
                            attr.Value = dockPanel.DockBottomPortion.ToString();
                            break;
                        case DockState.DockLeft:
                        case DockState.DockLeftAutoHide:
                            attr.Value = dockPanel.DockLeftPortion.ToString();
                            break;
                        case DockState.DockTop:
                        case DockState.DockTopAutoHide:
                            attr.Value = dockPanel.DockTopPortion.ToString();
                            break;
                        case DockState.DockRight:
                        case DockState.DockRightAutoHide:
                            attr.Value = dockPanel.DockRightPortion.ToString();
                            break;
                    }
                }
                // An empty portion is written as 0.25, so the attribute is always present.
                if (attr.Value == string.Empty) attr.Value = 0.25.ToString();
                root.Attributes.Append(attr);

                // The auto-hide portion attribute is appended even when no parameters form exists,
                // with an empty value in that case.
                attr = doc.CreateAttribute(AHPortionAttributeName);
                if (m_HodographParamsForm != null)
                    attr.Value = m_HodographParamsForm.AutoHidePortion.ToString();
                root.Attributes.Append(attr);

                attr = doc.CreateAttribute(AutoScaleAttributeName);
                attr.Value = toolStripButtonAutoScale.Checked.ToString();
                root.Attributes.Append(attr);

                attr = doc.CreateAttribute(ScaleAtttibuteName);
                attr.Value = m_HodographGraphForm.ScaleGraph.ToString();
                root.Attributes.Append(attr);

                // Only two end types are saved: Point when the button is checked, otherwise Arrow.
                attr = doc.CreateAttribute(VectEndTypeAttributeName);
                attr.Value = toolStripButtonPoint.Checked ? VectEndType.Point.ToString() : VectEndType.Arrow.ToString();
                root.Attributes.Append(attr);

                doc.AppendChild(root);
                doc.Save(fileName);
            }
            catch (Exception e)
            {
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, e);
            }
        }

        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

        public HodographForm2(string settingsprofile)
        {
            InitializeComponent();
            // For example, a profile directory "Profile" gives "Profile" + separator +
            // "LocusForm.xml".
            this.FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;

            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
            // Must follow LoadSettings, because InitializeForm reads the loaded dock state and
            // auto-hide portion.
            InitializeForm();
        }


        public event FormToolStateChangeEventHandler FormToolStateChangeHandler;

        public ToolStripItemCollection ToolStripItems
        {
            get { return toolStrip.Items; }
        }

        /// <summary>
        /// A new empty array is returned on every read; this form exposes no toolbar items through
        /// this property.
        /// </summary>
        public ToolStripItem[] FormToolStripItems
        {
            get { return new ToolStripItem[0]; }
        }

        public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
        {
            if (FormToolStateChangeHandler != null) FormToolStateChangeHandler(this, e);
        }


        private void InitializeForm()
        {
            // The parameters form gets the same settings directory, taken back out of
            // FormSettingsFileName.
            m_HodographParamsForm = new HodographParamsForm2(Path.GetDirectoryName(FormSettingsFileName));
            m_HodographParamsForm.ActionUserZHandler += HodographParamsForm_ActionUserZHandler;

            // A pane saved as Hidden or Unknown is created but not shown; the context menu item
            // can show it later.
            if ((ParamFormState != DockState.Unknown) && (ParamFormState != DockState.Hidden))
                m_HodographParamsForm.Show(dockPanel, ParamFormState);


            m_HodographParamsForm.AutoHidePortion = ParamFormAHPortion;
            // With HideOnClose true, closing the pane only hides it, so the context menu can bring
            // it back; FormClosing turns this off before the real close.
            m_HodographParamsForm.HideOnClose = true;

            // The graph fills the document area of dockPanel.
            m_HodographGraphForm = new HodographGraphForm2();
            m_HodographGraphForm.Show(dockPanel, DockState.Document);
        }

        /// <summary>
        /// Adds, replaces or removes a user-defined locus built from two analogue inputs picked in
        /// the parameters pane. Nothing happens until the terminal has both a chain list and
        /// analogue input descriptions.
        /// </summary>
        private void HodographParamsForm_ActionUserZHandler(object sender, HodographParamsForm2.ActionUserZEventArgs e)
        {
            if ((Term.Config91?.ChainList == null) || (Term.MapMeasurements?.AnaloguesDescription?.AnalogueInputs == null))
                return;

            if ((e.Action == HodographParamsForm2.ActionType.Add) || (e.Action == HodographParamsForm2.ActionType.Mod))
            {
                // Indices must be real positions in the analogue input list; -1 stands for no
                // selection and aborts.
                if ((e.VectorI >= Term.MapMeasurements.AnaloguesDescription.AnalogueInputs.Count) || (e.VectorU >= Term.MapMeasurements.AnaloguesDescription.AnalogueInputs.Count)
                        || (e.VectorI == -1) || (e.VectorU == -1))
                    return;

                // Получим параметры 
                var userZ = new LocusData2()
                {
                    IsZVect = false,
                    VectorI = new LocusVectorData2()
                    {
                        K = Term.Config91.ChainList[e.VectorI].Transformation,
                        VectorID = e.VectorI,
                        Name = Term.MapMeasurements.AnaloguesDescription.AnalogueInputs[e.VectorI].Name
                    },
                    VectorU = new LocusVectorData2()
                    {
                        K = Term.Config91.ChainList[e.VectorU].Transformation,
                        VectorID = e.VectorU,
                        Name = Term.MapMeasurements.AnaloguesDescription.AnalogueInputs[e.VectorU].Name
                    },
                    ZLabel = e.Name,
                    EndType = toolStripButtonPoint.Checked ? VectEndType.Point : VectEndType.Arrow
                };

                // Builds a suffix from the two input names; for e.Name "Z1" with inputs "Ia" and
                // "Ua" the label becomes "Z1(Ia,Ua)". The trailing comma is removed before the
                // parentheses are added.
                string paramsstr = string.Empty;
                if (userZ.VectorI != null) paramsstr += userZ.VectorI.Name + ",";
                if (userZ.VectorU != null) paramsstr += userZ.VectorU.Name + ",";
                if (paramsstr != string.Empty) paramsstr = "(" + paramsstr.Remove(paramsstr.Length - 1) + ")";

                userZ.ZLabel += paramsstr;

                userZ.czgProtect = null;
                userZ.Type = LocusType.User;
                userZ.Color = VectorColors[0];

                if (m_Locuses != null)
                {
                    // The colour comes from the count before any removal, so with five loci a
                    // modified one gets VectorColors[5], and the replacement goes to the end of
                    // the list rather than the old position.
                    userZ.Color = VectorColors[m_Locuses.Count % VectorColors.Length];
                    if (e.Action == HodographParamsForm2.ActionType.Mod)
                        m_Locuses.Remove(e.OldLocus);

                    m_Locuses.Add(userZ);
                }
                // The parameters pane is told about both added and modified loci; a deletion only
                // removes the locus from the shared list.
                if (m_HodographParamsForm != null)
                {
                    m_HodographParamsForm.AddLocusMeasures(userZ);
                }
            }
            else if ((e.Action == HodographParamsForm2.ActionType.Del) && (m_Locuses != null))
                m_Locuses.Remove(e.Locus);

        }

        /// <summary>
        /// Left empty; loci are updated only from analogue inputs and protection measures.
        /// </summary>
        public void HandleMeasures(List<AnalogueData> analoguedata)
        {
        }

        public void HandleCalcMeasures(List<double> calcMeasures)
        {
        }

        /// <summary>
        /// Recomputes power and, for user loci and loci from older configurations, impedance from
        /// raw analogue inputs, then redraws both panes once after all loci are updated.
        /// </summary>
        public void HandleAnalogueInputs(List<AnalogueInputData> analogueInputs)
        {
            if (_paused || Term?.MapMeasurements?.ProtectsDescription?.Protects == null) return;

            foreach (var locus in m_Locuses)
            {
                // Loci without both vectors, as can happen for a protection locus whose
                // configuration version matched neither branch in InitializeConfig, are skipped.
                if ((locus.VectorI != null) && (locus.VectorU != null))
                {
                    var vectIIndex = locus.VectorI.VectorID;

                    // For a protection locus, VectorID is a position in that protection's
                    // AnalogueInputs table, whose Number is one-based, so Number minus 1 gives the
                    // index into analogueInputs; a protection index out of range skips the locus.
                    if (locus.czgProtect != null)
                    {
                        if (Term.MapMeasurements.ProtectsDescription.Protects.Count <= locus.czgProtect.Index)
                            continue;

                        vectIIndex = Term.MapMeasurements.ProtectsDescription.Protects[locus.czgProtect.Index].AnalogueInputs[locus.VectorI.VectorID].Number - 1;
                    }

                    var vectUIndex = locus.czgProtect != null ? Term.MapMeasurements.ProtectsDescription.Protects[locus.czgProtect.Index].AnalogueInputs[locus.VectorU.VectorID].Number - 1 : locus.VectorU.VectorID;
                    // The absolute difference of the two angles in degrees; it makes Q
                    // non-negative whichever vector leads.
                    var angle = Math.Abs(analogueInputs[vectIIndex].Angle - analogueInputs[vectUIndex].Angle);

                    locus.P = analogueInputs[vectIIndex].Value * Term.MapMeasurements.AnaloguesDescription.AnalogueInputs[vectIIndex].Transformation
                            * analogueInputs[vectUIndex].Value * Term.MapMeasurements.AnaloguesDescription.AnalogueInputs[vectUIndex].Transformation
                            * Math.Cos(0.017453292519943295 * angle) / 1000000;

                    // Same product with the sine; the example above gives about 8.66.
                    locus.Q = analogueInputs[vectIIndex].Value * Term.MapMeasurements.AnaloguesDescription.AnalogueInputs[vectIIndex].Transformation
                            * analogueInputs[vectUIndex].Value * Term.MapMeasurements.AnaloguesDescription.AnalogueInputs[vectUIndex].Transformation
                            * Math.Sin(0.017453292519943295 * angle) / 1000000;

                    // Z vector loci get Z and its angle from HandleProtectMeasures instead; only P
                    // and Q are set for them here.
                    if (!locus.IsZVect)
                    {
                        // Z is the plain ratio of raw U to raw I, with no transformations applied.
                        // A zero current cannot be divided by, so a float limit is substituted
                        // instead.
                        if (analogueInputs[vectIIndex].Value != 0)
                            locus.ZValue = analogueInputs[vectUIndex].Value / analogueInputs[vectIIndex].Value;
                        else locus.ZValue = analogueInputs[vectIIndex].Value >= 0 ? float.MaxValue : float.MinValue;

                        // Signed angle of U relative to I, unlike the absolute angle used for P
                        // and Q.
                        locus.Angle = analogueInputs[vectUIndex].Angle - analogueInputs[vectIIndex].Angle;
                    }
                }
            }

            if (m_HodographGraphForm != null) m_HodographGraphForm.UpdateAreas();
            if (m_HodographParamsForm != null) m_HodographParamsForm.UpdateZMeasures();
        }

        public void HandleProtectMeasures(List<AnalogueInputData> protectMeasures)
        {
            if (_paused || Term.Config91 == null || Term.MapMeasurements?.ProtectsDescription?.Protects == null) return;

            if (Term.Config91.Versions[CZGVersionType.CZG] < "4.2.0.0") return;

            foreach (var locus in m_Locuses)
            {
                if ((locus.czgProtect != null) && (Term.MapMeasurements.ProtectsDescription.Protects.Count > locus.czgProtect.Index))
                {
                    // VectorID is a position in the protection's ProtectVectors, and its
                    // VectorIndex is the position of that vector's value in protectMeasures.
                    var vectIIndex = Term.MapMeasurements.ProtectsDescription.Protects[locus.czgProtect.Index].ProtectVectors[locus.VectorI.VectorID].VectorIndex;
                    var vectUIndex = Term.MapMeasurements.ProtectsDescription.Protects[locus.czgProtect.Index].ProtectVectors[locus.VectorU.VectorID].VectorIndex;
                    var angle = Math.Abs(protectMeasures[vectIIndex].Angle - protectMeasures[vectUIndex].Angle);

                    // Same formula as in HandleAnalogueInputs, but scaled by each protection
                    // vector's own VectorTransformation.
                    locus.P = protectMeasures[vectIIndex].Value * Term.MapMeasurements.ProtectsDescription.Protects[locus.czgProtect.Index].ProtectVectors[locus.VectorI.VectorID].VectorTransformation
                            * protectMeasures[vectUIndex].Value * Term.MapMeasurements.ProtectsDescription.Protects[locus.czgProtect.Index].ProtectVectors[locus.VectorU.VectorID].VectorTransformation
                            * Math.Cos(0.017453292519943295 * angle) / 1000000;

                    locus.Q = protectMeasures[vectIIndex].Value * Term.MapMeasurements.ProtectsDescription.Protects[locus.czgProtect.Index].ProtectVectors[locus.VectorI.VectorID].VectorTransformation
                            * protectMeasures[vectUIndex].Value * Term.MapMeasurements.ProtectsDescription.Protects[locus.czgProtect.Index].ProtectVectors[locus.VectorU.VectorID].VectorTransformation
                            * Math.Sin(0.017453292519943295 * angle) / 1000000;

                    // VectorZ
                    locus.ZValue = protectMeasures[Term.MapMeasurements.ProtectsDescription.Protects[locus.czgProtect.Index].ProtectVectors[locus.VectorZ.VectorID].VectorIndex].Value;
                    // Z is read directly from the protection's Z vector. NaN becomes 0 and either
                    // infinity becomes float.MaxValue, so the graph always gets a finite value.
                    if (double.IsNaN(locus.ZValue))
                        locus.ZValue = 0;
                    if (double.IsInfinity(locus.ZValue))
                        locus.ZValue = float.MaxValue;
                    locus.Angle = protectMeasures[Term.MapMeasurements.ProtectsDescription.Protects[locus.czgProtect.Index].ProtectVectors[locus.VectorZ.VectorID].VectorIndex].Angle;
                    // An unusable angle is drawn as 0 degrees.
                    if (double.IsInfinity(locus.Angle) || double.IsNaN(locus.Angle))
                        locus.Angle = 0;
                }
            }

            if (m_HodographGraphForm != null) m_HodographGraphForm.UpdateAreas();
            if (m_HodographParamsForm != null) m_HodographParamsForm.UpdateZMeasures();
        }

        //----  Сообщения от ITerminalSupport  ------
        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            // Rebuilds loci for the new configuration before clearing the pause flag, so no
            // measurement is matched against loci from the old configuration.
            InitializeConfig(terminal, newconfig as CzgConfig2);
            _paused = false;
        }

        //-----  Обработчики событий  ----- 
        private void HodographForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);

            // Settings are saved first because SaveSettings reads the dock state of the parameters
            // form and the scale of the graph form, which are closed below.
            if (m_HodographParamsForm != null)
            {
                // Turning HideOnClose off makes Close really close the pane instead of only hiding
                // it.
                m_HodographParamsForm.HideOnClose = false;
                m_HodographParamsForm.Close();
            }

            if (m_HodographGraphForm != null)
                m_HodographGraphForm.Close();
        }

        /// <summary>
        /// CheckOnClick has already toggled the button when Click fires, so Checked is the new
        /// state, applied to every graph; manual zoom is enabled only when autoscale is off.
        /// </summary>
        private void toolStripButtonAutoScale_Click(object sender, EventArgs e)
        {
            if (m_HodographGraphForm != null)
            {
                foreach (Graph graph in m_HodographGraphForm.GraphArea)
                    graph.AutoScale = toolStripButtonAutoScale.Checked;

                toolStripButtonMinusScale.Enabled = !toolStripButtonAutoScale.Checked;
                toolStripButtonPlusScale.Enabled = toolStripButtonMinusScale.Enabled;

                m_HodographGraphForm.Refresh();
            }
        }

        /// <summary>
        /// Only loci that already exist are changed, and no redraw is requested here; new loci read
        /// the button when they are created.
        /// </summary>
        private void toolStripButtonPoint_Click(object sender, EventArgs e)
        {
            foreach (var locus in m_Locuses)
                locus.EndType = toolStripButtonPoint.Checked ? VectEndType.Point : VectEndType.Arrow;
        }

        /// <summary>
        /// Each click zooms every graph one step via IncScale; the button is enabled only while
        /// autoscale is off.
        /// </summary>
        private void toolStripButtonPlusScale_Click(object sender, EventArgs e)
        {
            if (m_HodographGraphForm != null)
            {
                foreach (Graph graph in m_HodographGraphForm.GraphArea)
                    graph.IncScale();

                m_HodographGraphForm.Refresh();
            }
        }
        private void toolStripButtonMinusScale_Click(object sender, EventArgs e)
        {
            if (m_HodographGraphForm != null)
            {
                foreach (Graph graph in m_HodographGraphForm.GraphArea)
                    graph.DecScale();

                m_HodographGraphForm.Refresh();
            }
        }


        /// <summary>
        /// Rebuilds the locus list from the Z protections in config, hands the list and config to
        /// both child forms and subscribes to measurements. A null config keeps the current loci
        /// but still passes null to the child forms and subscribes.
        /// </summary>
        private void InitializeConfig(Terminal terminal, CzgConfig2 config)
        {
            if (config != null)
            {
                // Both collections are emptied so loci from a previous configuration never survive
                // a rebuild.
                m_Locuses.Clear();
                m_Vectors.Clear();

                var colorIndex = 0;

                foreach (var protect in config.ProtectList)
                {
                    // Only protections the factory classes as Z and that have an entry in the
                    // terminal's protection descriptions produce loci.
                    if (ZGraphFactory.IsZ(protect.LzgProtect.BaseProtectName) && (terminal.MapMeasurements.ProtectsDescription.Protects.Count > protect.Index))
                    {
                        var phaseCount = 1;

                        // A protection whose first input uses three phases gives three loci, A, B
                        // and C; otherwise one.
                        if ((protect.InputCount > 0) && (protect.Inputs[0].LzgInput.PhaseUsing == ProtectInputPhaseUsingType.Three))
                            phaseCount = 3;

                        // The factory's indices are reduced by the protection's input count, and
                        // the results are used as positions in its ProtectVectors. Phase i uses
                        // index plus i, so the phase vectors sit next to each other.
                        var zIndex = ZGraphFactory.GetZVectorIndex(protect) - terminal.MapMeasurements.ProtectsDescription.Protects[protect.Index].ProtectInputCount;
                        var iIndex = ZGraphFactory.GetIVectorIndex(protect) - terminal.MapMeasurements.ProtectsDescription.Protects[protect.Index].ProtectInputCount;
                        var uIndex = ZGraphFactory.GetUVectorIndex(protect) - terminal.MapMeasurements.ProtectsDescription.Protects[protect.Index].ProtectInputCount;

                        for (var i = 0; i < phaseCount; i++)
                        {
                            // A phase whose Z position falls outside the protection's vector count
                            // gets no locus.
                            if (zIndex + i < terminal.MapMeasurements.ProtectsDescription.Protects[protect.Index].ProtectVectorsCount)
                            {
                                var zLocus = new LocusData2();

                                if (terminal.Config91.Versions[CZGVersionType.CZG] <= "4.1.0.0")
                                {
                                    var chainGroup = protect.Inputs[0].Binding.ChainGroup;
                                    var chain = chainGroup.Chains[i];
                                    zLocus.VectorI = new LocusVectorData2()
                                    {
                                        K = chain.Transformation,
                                        VectorID = chain.Index
                                    };

                                    if (terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs.Count > zLocus.VectorI.VectorID)
                                        zLocus.VectorI.Name = terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs[zLocus.VectorI.VectorID].Name;

                                    chainGroup = protect.Inputs[1].Binding.ChainGroup;
                                    chain = chainGroup.Chains[i];
                                    zLocus.VectorU = new LocusVectorData2()
                                    {
                                        K = chain.Transformation,
                                        VectorID = chain.Index
                                    };

                                    if (terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs.Count > zLocus.VectorU.VectorID)
                                        zLocus.VectorU.Name = terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs[zLocus.VectorU.VectorID].Name;
                                }

                                if (terminal.Config91.Versions[CZGVersionType.CZG] >= "4.2.0.0")
                                {
                                    zLocus.VectorZ = new LocusVectorData2()
                                    {
                                        VectorID = zIndex + i
                                    };
                                    zLocus.VectorI = new LocusVectorData2()
                                    {
                                        VectorID = iIndex + i
                                    };
                                    zLocus.VectorU = new LocusVectorData2()
                                    {
                                        VectorID = uIndex + i
                                    };

                                    // A Z position out of range falls back to 0 and gets no name,
                                    // so the label below uses the protection name.
                                    if (terminal.MapMeasurements.ProtectsDescription.Protects[protect.Index].ProtectVectorsCount > zLocus.VectorZ.VectorID)
                                        zLocus.VectorZ.Name = terminal.MapMeasurements.ProtectsDescription.Protects[protect.Index].ProtectVectors[zLocus.VectorZ.VectorID].VectorName;
                                    else zLocus.VectorZ.VectorID = 0;

                                    if (terminal.MapMeasurements.ProtectsDescription.Protects[protect.Index].ProtectVectorsCount > zLocus.VectorI.VectorID)
                                        zLocus.VectorI.Name = terminal.MapMeasurements.ProtectsDescription.Protects[protect.Index].ProtectVectors[zLocus.VectorI.VectorID].VectorName;

                                    if (terminal.MapMeasurements.ProtectsDescription.Protects[protect.Index].ProtectVectorsCount > zLocus.VectorU.VectorID)
                                        zLocus.VectorU.Name = terminal.MapMeasurements.ProtectsDescription.Protects[protect.Index].ProtectVectors[zLocus.VectorU.VectorID].VectorName;
                                }

                                // The protection name plus a phase letter, for example "Z1 A"; a
                                // single-phase protection also gets " A".
                                zLocus.ZLabel = protect.Name;
                                switch (i)
                                {
                                    case 0: zLocus.ZLabel += " A"; break;
                                    case 1: zLocus.ZLabel += " B"; break;
                                    case 2: zLocus.ZLabel += " C"; break;
                                }

                                var paramsstr = string.Empty;

                                if (zLocus.VectorI != null) paramsstr += zLocus.VectorI.Name + ",";
                                if (zLocus.VectorU != null) paramsstr += zLocus.VectorU.Name + ",";

                                if (paramsstr != string.Empty) paramsstr = "(" + paramsstr.Remove(paramsstr.Length - 1) + ")";

                                // The label becomes the Z vector name plus the input names when
                                // the Z vector has a name, for example "Zx(Ia,Ua)", otherwise the
                                // phase label plus the same suffix.
                                zLocus.ZLabel = zLocus.VectorZ != null && !string.IsNullOrEmpty(zLocus.VectorZ.Name) ?
                                                    zLocus.VectorZ.Name + paramsstr :
                                                    zLocus.ZLabel + paramsstr;

                                zLocus.czgProtect = protect;
                                // All phases of one protection share a colour; colorIndex only
                                // advances per Z protection. Past sixteen such protections the
                                // colours repeat from the start of VectorColors.
                                zLocus.Color = VectorColors[colorIndex % VectorColors.Length];
                                // New loci pick up the current end type from the toolbar button.
                                zLocus.EndType = toolStripButtonPoint.Checked ? VectEndType.Point : VectEndType.Arrow;
                                // True makes HandleAnalogueInputs leave Z and angle alone and lets
                                // HandleProtectMeasures supply them.
                                zLocus.IsZVect = terminal.Config91.Versions[CZGVersionType.CZG] >= "4.2.0.0";

                                m_Locuses.Add(zLocus);
                            }
                        }

                        // Advances once per Z protection, after all its phases.
                        colorIndex++;
                    }
                }
            }

            if (m_HodographGraphForm != null)
            {
                m_HodographGraphForm.czgConfig = config;
                // Shares the list instance, not a copy, with the graph.
                m_HodographGraphForm.Locus.Locuses = m_Locuses;

                foreach (Graph graph in m_HodographGraphForm.GraphArea)
                    graph.AutoScale = toolStripButtonAutoScale.Checked;

                // Applies the scale read by LoadSettings; it stays in effect only while autoscale
                // is off.
                m_HodographGraphForm.ScaleGraph = ParamFormScale;
            }

            if (m_HodographParamsForm != null)
            {
                m_HodographParamsForm.czgConfig = config;
                m_HodographParamsForm.Terminal = terminal;
                // The parameters pane gets the same list instance, so loci it adds or removes
                // through ActionUserZHandler affect the graph as well.
                m_HodographParamsForm.Locuses = m_Locuses;
            }

            terminal.AnMeasuresManager.AddSubscriber(this, MeasureType.Analogue, 2000);
            if (Term.Config91.Versions[CZGVersionType.CZG] >= "4.2.0.0")
                terminal.AnMeasuresManager.AddSubscriber(this, MeasureType.ProtectMeasures, 2000);
        }


        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // The menu item is checked whenever the parameters pane is visible in any docked,
            // floating or auto-hide state.
            toolStripMenuItemLocusParamsForm.Checked = (m_HodographParamsForm.DockState != DockState.Unknown) && (m_HodographParamsForm.DockState != DockState.Hidden);
        }

        /// <summary>
        /// Toggles the parameters pane. A hidden pane is shown where it was, a pane never placed is
        /// docked on the right, and a visible pane is hidden; CheckOnClick's toggle is recomputed
        /// the next time the menu opens.
        /// </summary>
        private void toolStripMenuItemLocusParamsForm_Click(object sender, EventArgs e)
        {
            if (m_HodographParamsForm.DockState == DockState.Hidden)
                m_HodographParamsForm.Show();
            else if (m_HodographParamsForm.DockState == DockState.Unknown)
                m_HodographParamsForm.Show(dockPanel, DockState.DockRight);
            else
                m_HodographParamsForm.Hide();
        }


        public override void BeginUpdateConfig(object terminal)
        {
            // Only a configuration update for this form's own terminal pauses measurement
            // handling.
            if (Term == terminal)
            {
                _paused = true;
            }

        }
        private Terminal _Term;

        /// <summary>
        /// Assigning the same terminal again does nothing. A new non-null terminal rebuilds the
        /// loci from its Config taken as CzgConfig2, which is null when Config is of another type.
        /// Setting null only drops the reference.
        /// </summary>
        public Terminal Term
        {
            get { return _Term; }
            set
            {
                if (_Term != value)
                {
                    _Term = value;
                    if (_Term != null)
                    {
                        InitializeConfig(_Term, _Term.Config as CzgConfig2);
                    }
                }
            }
        }

        private Font m_UserFont;
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                // The font is applied to this form and passed on to both child forms that exist.
                m_UserFont = value; Font = value;

                if (m_HodographGraphForm != null)
                    ((IFontSupport)m_HodographGraphForm).UserFont = value;
                if (m_HodographParamsForm != null)
                    ((IFontSupport)m_HodographParamsForm).UserFont = value;
            }
        }

        public ToolStrip FormToolStrip
        {
            get { return toolStrip; }
        }
    }
}
