/*
 * Shows a terminal's measured quantities as vector diagrams inside a dock panel, with a channel
 * table panel, a diagram-parameters panel and a graph host as docked subforms. Assigning a new
 * terminal builds the graphs, turns the terminal's analogue-input and protection descriptions into
 * Vectors through InitializeConfig, and subscribes to measurement updates, which are then passed
 * on to the graphs and the channel table. Vectors is the full set, SelectedVectors the part shown
 * in the table, and each graph keeps its own vector list; the subform event handlers, the
 * selection dialog and config reloads keep these three in step. Dock states, panel portions and
 * background colour are read from an XML settings file before the subforms are created and written
 * back when the form closes. The graph under the context menu can be rendered, with a header and a
 * value table, to the clipboard or to a file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARM.ARMGraph2;
using Melrevio.ARM.FormsBaseClasses;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using System.ComponentModel.Design;
using Melrevio.CZGLib.LZG;
using WeifenLuo.WinFormsUI.Docking;


namespace Melrevio.ARM.Forms2
{
    /// <summary>
    /// Форма ввода векторных величин
    /// </summary>
    public partial class VectorsForm2 : VectorsFormBase, ISettingsSupport, ITerminalSupport, IToolStripMenuSupport, IFontSupport, IAnMeasuresSubscriber
    {
        /// <summary>
        /// Channel table panel; it raises the event that moves a vector between graphs and supplies
        /// the displayed values and angles when a graph is exported.
        /// </summary>
        private VectorChannelsForm2 vectorChannelsForm;
        private VectorGraphUC2 vectorGraphForm;
        private VectorGraphParamsForm2 vectorGraphParamsForm;
        /// <summary>
        /// Non-null only while the selection dialog is open; the finally block in the select
        /// handler resets it so the next click builds a new dialog.
        /// </summary>
        private SelectVectorsForVectorsForm2 selectVectorsForVectorsForm;

        private Terminal _Term;

        /// <summary>
        /// Filled by the Term setter with graphs whose IDs run 1 to 6; handlers find graphs by ID
        /// through GetGraphByID, not by position.
        /// </summary>
        private readonly List<VectorGraph2> AvailableGraphs = new List<VectorGraph2>();

        /// <summary>
        /// Every vector built from the terminal description. It is readonly and is cleared and
        /// refilled in place, so the same list object handed to the selection dialog and to the
        /// parameters panel stays current. Base-vector indices from the parameters panel index into
        /// this list.
        /// </summary>
        private readonly List<VectorData2> Vectors = new List<VectorData2>();
        /// <summary>
        /// Subset of Vectors shown in the channel table. The dialog result replaces it on OK, but
        /// config reloads clear and refill it in place, and an empty list marks the first load in
        /// InitializeConfig.
        /// </summary>
        private List<VectorData2> SelectedVectors = new List<VectorData2>();

        #region IToolStripSupport Members

        /// <summary>
        /// Returns the tool strip's live item collection, not a copy.
        /// </summary>
        public ToolStripItemCollection ToolStripItems
        {
            get { return toolStrip.Items; }
        }

        public ToolStripItem[] FormToolStripItems
        {
            get
            {
                // An empty array, so the form contributes no items beyond its own tool strip.
                return new ToolStripItem[] { };
            }
        }

        #endregion

        #region IFontSupport Members

        private Font m_UserFont;

        public Font UserFont
        {
            get { return m_UserFont; }
            // The font goes to the form and to each subform already created; subforms that are
            // still null are skipped, and InitializeForm does not apply the font to the subforms
            // it creates.
            set
            {
                m_UserFont = value;
                Font = value;
                if (vectorChannelsForm != null)
                    vectorChannelsForm.UserFont = value;
                if (vectorGraphForm != null)
                    ((IFontSupport)vectorGraphForm).UserFont = value;
                if (vectorGraphParamsForm != null)
                    ((IFontSupport)vectorGraphParamsForm).UserFont = value;
            }
        }

        #endregion

        #region ISettingsSupport Members

        /// <summary>
        /// White is the default and is also the value SaveSettings leaves out of the file, so a
        /// missing attribute means white.
        /// </summary>
        public Color BackgroundColor = Color.White;

        private string m_FormSettingsFileName = string.Empty;

        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

        #endregion

        #region ITerminalSupport Members

        public Terminal Term
        {
            get { return _Term; }
            // Set-up runs only when the value changes to a different non-null terminal; assigning
            // the same terminal does nothing, and assigning null only stores it.
            set
            {
                if (_Term != value)
                {
                    _Term = value;
                    if (_Term != null)
                    {
                        // Six graphs with IDs 1 to 6 are appended, matching the GraphicCount of 6
                        // that InitializeConfig gives the channel table and the parameters panel.
                        for (int i = 0; i < 6; i++)
                        {
                            var graph = new VectorGraph2(new Panel(), Term) {ID = i + 1};
                            AvailableGraphs.Add(graph);
                        }

                        // Vectors and their graph assignments are built before the two
                        // subscriptions below are registered.
                        InitializeConfig(_Term, _Term.Config91);
                        _Term.AnMeasuresManager.AddSubscriber(this, MeasureType.AnalogueInputs, 2000);
                        _Term.AnMeasuresManager.AddSubscriber(this, MeasureType.ProtectMeasures, 2000);

                    }

                }
            }
        }

        public ToolStrip FormToolStrip
        {
            get { return toolStrip; }
        }

        #endregion

        /// <summary>
        /// The order matters: InitializeComponent creates dockPanel, which LoadSettings writes dock
        /// portions into, and LoadSettings sets the dock states, auto-hide portions and background
        /// that InitializeForm then uses to create and place the subforms.
        /// </summary>
        public VectorsForm2(string settingsprofile)
        {
            InitializeComponent();

            // The settings file sits in the profile directory; InitializeForm and InitializeConfig
            // recover that directory with GetDirectoryName for the subforms' own settings.
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);

            InitializeForm();
        }

        #region IAnMeasuresSubscriber Members

        /// <summary>
        /// Measures of these kinds are ignored; only analogue inputs and protection measures are
        /// used.
        /// </summary>
        public void HandleMeasures(List<AnalogueData> analoguedata)
        {
        }

        public void HandleCalcMeasures(List<double> calcMeasures)
        {
        }

        /// <summary>
        /// The channel table gets the whole list. Each graph gets element i copied into slot i only
        /// where that slot already exists, so its Analogues list never grows: with 8 inputs and a
        /// graph holding 5 slots, slots 0–4 are replaced and inputs 5–7 are ignored for that graph.
        /// </summary>
        public void HandleAnalogueInputs(List<AnalogueInputData> analogueInputs)
        {
            vectorChannelsForm.analogueInputsList = analogueInputs;

            foreach (var graphic in AvailableGraphs)
            {
                for (int i = 0; i < analogueInputs.Count; i++)
                {
                    if (graphic.Analogues.Count > i)
                        graphic.Analogues[i] = analogueInputs[i];
                }

                
            }


        }

        /// <summary>
        /// Every graph gets the same list instance. The channel table then stores the list and
        /// recomputes its vector values, and the graph host redraws its areas; either step is
        /// skipped if that subform does not exist.
        /// </summary>
        public void HandleProtectMeasures(List<AnalogueInputData> protectMeasures)
        {
            foreach (var graphic in AvailableGraphs)
            {
                graphic.ProtectMeasures = protectMeasures;
            }

            if (vectorChannelsForm != null)
            {
                vectorChannelsForm.protectMeasuresList = protectMeasures;
                vectorChannelsForm.UpdateVectorMeasures();
            }

            if (vectorGraphForm != null)
            {
                vectorGraphForm.UpdateAreas();
            }
        }

        #endregion

        #region ITerminalSupport Members

        /// <summary>
        /// A config that is not a CzgConfig2 arrives as null; InitializeConfig then clears Vectors
        /// and the selection and pushes the empty lists to both panels.
        /// </summary>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            if (terminal != null)
                InitializeConfig(terminal, newconfig as CzgConfig2);
        }

        #endregion

        #region Events

        public event FormToolStateChangeEventHandler FormToolStateChangeHandler;

        /// <summary>
        /// Raised on Enter, Leave and Shown with this form's FormID; nothing happens when there are
        /// no subscribers.
        /// </summary>
        public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
        {
            if (FormToolStateChangeHandler != null)
                FormToolStateChangeHandler(this, e);
        }
        #endregion

        // Обработчик изменений параметров векторных величин
        #region

        /// <summary>
        /// Получить объект графика по его идентификатору
        /// </summary>
        /// <param name="id">идентификатор</param>
        /// <returns></returns>
        private VectorGraph2 GetGraphByID(int id)
        {
            // Returns the first graph with the ID, or null when none matches, which both handlers
            // below treat as no graph on that side.
            return AvailableGraphs.FirstOrDefault(t => t.ID == id);
        }

        /// <summary>
        /// Moves a vector from the graph with LastGraphicID to the graph with NewGraphicID. The
        /// vector is detached first; the old graph's area is removed once it holds no vectors, and
        /// the new graph gets the vector, the current background colour and an area in the host. An
        /// ID that matches no graph skips that side, so an unknown new ID leaves the vector with no
        /// graph.
        /// </summary>
        private void vectorChannelsForm_GraphicChanellParamChangedHandler(object sender, VectorChannelsForm2.GraphicChanellParamChangedEventArgs e)
        {
            e.Vector.Graph = null;
            var lastGraph = GetGraphByID(e.LastGraphicID);
            if (lastGraph != null)
            {
                lastGraph.Vectors.Remove(e.Vector);
                if (lastGraph.Vectors.Count <= 0) vectorGraphForm.RemoveArea(lastGraph);
            }
            var newGraph = GetGraphByID(e.NewGraphicID);
            if (newGraph != null)
            {
                newGraph.AddVector(e.Vector);
                e.Vector.Graph = newGraph;
                // Graphs take the background here because the background button only recolours
                // graphs that already hold a vector.
                e.Vector.Graph.BackgroundColor = BackgroundColor;
                vectorGraphForm.AddArea(newGraph);
            }
        }

        /// <summary>
        /// Sets the two base vectors of one graph, and throws ARMException for an unknown graph ID.
        /// For each base, an index of 0 or more picks Vectors[index], -2 keeps the current base and
        /// any other negative clears it: BaseU1 = 3 gives Vectors[3], BaseU1 = -2 leaves U1
        /// unchanged, BaseU1 = -1 gives null.
        /// </summary>
        private void vectorsForm_GraphicParamChangedHandler(object sender, VectorGraphParamsForm2.GraphicParamChangedEventArgs e)
        {
            VectorGraph2 graphic;
            if ((graphic = GetGraphByID(e.GraphicID)) == null)
                throw new ARMException("Argument cann't be null: vectorsForm_GraphicParamChangedHandler() at module VectorForm.cs");

            graphic.U1 = e.BaseU1 >= 0 ? Vectors[e.BaseU1] : (e.BaseU1 == -2 ? graphic.U1 : null);
            graphic.U2 = e.BaseU2 >= 0 ? Vectors[e.BaseU2] : (e.BaseU2 == -2 ? graphic.U2 : null);
        }
        #endregion

        #region Инициализация формы

        /// <summary>
        /// Инициализация подформ и панели
        /// </summary>
        private void InitializeForm()
        {
            // The two panels are always created but are shown only when their saved dock state is
            // a visible one; otherwise they stay at DockState.Unknown until the context menu docks
            // them on the right.
            vectorChannelsForm = new VectorChannelsForm2(Path.GetDirectoryName(FormSettingsFileName));

            if (VectorChanelFormState != DockState.Unknown &&
                VectorChanelFormState != DockState.Hidden)
            {
                vectorChannelsForm.Show(dockPanel, VectorChanelFormState);
            }
            vectorChannelsForm.AutoHidePortion = VectorChanelFormAHPortion;
            // HideOnClose keeps a panel alive when the user closes it, so the context-menu toggles
            // can show it again; the closing handler turns it off so that Close really closes the
            // panel.
            vectorChannelsForm.HideOnClose = true;

            vectorGraphParamsForm = new VectorGraphParamsForm2();


            if (ParamFormState != DockState.Unknown &&
                ParamFormState != DockState.Hidden)
                vectorGraphParamsForm.Show(dockPanel, ParamFormState);

            vectorGraphParamsForm.AutoHidePortion = ParamFormAHPortion;
            vectorGraphParamsForm.HideOnClose = true;

            // The graph host is always shown as the document, whatever the saved settings say, and
            // takes the loaded background colour.
            vectorGraphForm = new VectorGraphUC2();
            vectorGraphForm.Show(dockPanel, DockState.Document);
            vectorGraphForm.BackColor = BackgroundColor;

            // The channel table is activated after all three subforms are placed.
            vectorChannelsForm.Activate();
        }
        #endregion

        #region Обработчики панели инструментов

        /// <summary>
        /// Обработчик событий панели инструментов "Выбор векторной величины"
        /// </summary>
        private void toolStripButtonSelectVectors_Click(object sender, EventArgs e)
        {
            // A dialog that is still referenced is only brought to the front. Otherwise a new
            // modal dialog receives the full list and the current selection. On OK its selection
            // replaces SelectedVectors and goes to the channel table, each graph drops the vectors
            // that are no longer selected, and the areas of emptied graphs are removed from the
            // host. The dialog is disposed and the field reset whatever the result.
            if (selectVectorsForVectorsForm != null)
            {
                selectVectorsForVectorsForm.Activate();
            }
            else
            {
                selectVectorsForVectorsForm = new SelectVectorsForVectorsForm2();

                try
                {
                    selectVectorsForVectorsForm.Vectors = Vectors;
                    selectVectorsForVectorsForm.SelectedVectors = SelectedVectors;

                    selectVectorsForVectorsForm.StartPosition = FormStartPosition.CenterScreen;

                    if (selectVectorsForVectorsForm.ShowDialog() == DialogResult.OK)
                    {
                        SelectedVectors = selectVectorsForVectorsForm.SelectedVectors;

                        if (vectorChannelsForm != null)
                        {
                            vectorChannelsForm.Vectors = SelectedVectors;
                        }

                        foreach (var graphic in AvailableGraphs)
                        {

                            // IsEmpty becomes true once any vector of this graph is still
                            // selected; when it stays false the graph's list is cleared.
                            bool IsEmpty = false;

                            for (int j = 0; j < graphic.Vectors.Count; j++)
                            {
                                IsEmpty = IsEmpty || SelectedVectors.Contains(graphic.Vectors[j]);
                                // Removing at j and stepping j back makes the next pass test the
                                // element that slid into slot j. With [a, b, c] and b deselected,
                                // b is removed at j = 1, j returns to 0 and then to 1, and c is
                                // checked next.
                                if (!SelectedVectors.Contains(graphic.Vectors[j]))
                                {
                                    graphic.Vectors[j].Graph = null;
                                    graphic.Vectors.RemoveAt(j);
                                    j--;
                                }
                            }

                            if (!IsEmpty)
                            {
                                for (int j = 0; j < graphic.Vectors.Count; j++)
                                    graphic.Vectors[j].Graph = null;
                                graphic.Vectors.Clear();
                            }
                        }

                        // Only graphs left without vectors lose their area; graphs that still hold
                        // vectors keep theirs, and no area is added here.
                        if (vectorGraphForm != null)
                        {
                            foreach (var graphic in AvailableGraphs)
                            {
                                if (graphic.Vectors.Count <= 0)
                                    vectorGraphForm.RemoveArea(graphic);
                            }
                        }
                    }
                }
                finally
                {
                    selectVectorsForVectorsForm.Dispose();
                    selectVectorsForVectorsForm = null;
                }
            }
        }


        /// <summary>
        /// Обработчик событий панели инструментов "Поворот осей координат"
        /// </summary>
        private void toolStripButtonRotate_Click(object sender, EventArgs e)
        {
            // Each click turns every graph's axes by a further 90, then one host refresh redraws
            // all the areas.
            foreach (var graphic in AvailableGraphs)
            {
                graphic.AxisAngle += 90;
            }
            if (vectorGraphForm != null)
                vectorGraphForm.Refresh();
        }

        /// <summary>
        /// Обработчик событий панели инструментов "Автоматический масштаб"
        /// </summary>
        private void toolStripButtonAutoScale_Click(object sender, EventArgs e)
        {

            // CheckOnClick has already toggled the button when Click runs, so Checked gives the
            // new mode; the manual zoom buttons are enabled only while auto scale is off.
            foreach (var graphic in AvailableGraphs)
            {
                graphic.AutoScale = toolStripButtonAutoScale.Checked;
            }
            toolStripButtonIncScale.Enabled = !toolStripButtonAutoScale.Checked;
            toolStripButtonDecScale.Enabled = toolStripButtonIncScale.Enabled;
            if (vectorGraphForm != null) vectorGraphForm.Refresh();
        }

        /// <summary>
        /// Обработчик событий панели инструментов "Увеличение масштаба"
        /// </summary>
        private void toolStripButtonIncScale_Click(object sender, EventArgs e)
        {
            // Zoom changes all graphs together, including those with no area in the host.
            foreach (var graphic in AvailableGraphs)
            {

                graphic.IncScale();
            }

            if (vectorGraphForm != null)
                vectorGraphForm.Refresh();
        }

        /// <summary>
        /// Обработчик событий панели инструментов "Уменьшение масштаба"
        /// </summary>
        private void toolStripButtonDecScale_Click(object sender, EventArgs e)
        {
            foreach (var graphic in AvailableGraphs)
            {

                graphic.DecScale();
            }
            if (vectorGraphForm != null)
                vectorGraphForm.Refresh();
        }
        #endregion

        #region Обработчики события открытия формы

        /// <summary>
        /// Обработчик закрытия формы: сохраняет настройки и закрывает подчинённые панели
        /// </summary>
        private void VectorsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);

            // Settings are saved above while the panels still report their dock states; only then
            // is HideOnClose cleared, so that Close closes each panel instead of hiding it.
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
            
            // An open selection dialog is closed together with the form.
            if (selectVectorsForVectorsForm != null)
            {
                this.Invoke((Action)(() =>
                {
                    selectVectorsForVectorsForm.Close();
                }));
            }
        }

        private void VectorsForm_Leave(object sender, EventArgs e)
        {
            // Leave reports the form inactive and Enter reports it active; Shown also reports it
            // active when the form first appears.
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Inactive));
        }

        private void VectorsForm_Enter(object sender, EventArgs e)
        {
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Active));
        }

        /// <summary>
        /// Обработчик события "Отображение окна. Позволяет обратиться к VectorGraphForm при открытии окна"
        /// </summary>
        private void VectorsForm_Shown(object sender, EventArgs e)
        {
            OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Active));
        }

        #endregion

        #region Работа с конфигурацией

        /// <summary>
        /// Picks a default colour index from the end of a vector name. If the last two characters
        /// are "CA" the index is 2; otherwise a final 'A' or "AB" gives 0, a final 'B' or "BC"
        /// gives 1 and a final 'C' gives 2. Anything else, including null, empty or one-character
        /// names, gives 3. For example "UCA" gives 2 because "CA" is tested before the 'A' rule,
        /// "IAB" gives 0, "UBC" gives 1 and "3I0" gives 3.
        /// </summary>
        private Color GetDefaultColor(String name)
        {
            if (String.IsNullOrEmpty(name) || name.Length < 2) return _vectorColors[3];
            if (name.Substring(name.Length - 2) == "CA") return _vectorColors[2];
            if (name.Last() == 'A' || (name.Substring(name.Length - 2) == "AB")) return _vectorColors[0];
            if (name.Last() == 'B' || (name.Substring(name.Length - 2) == "BC")) return _vectorColors[1];
            if (name.Last() == 'C') return _vectorColors[2];
            return _vectorColors[3];
        }

        /// <summary>
        /// Rebuilds Vectors from the terminal's descriptions. On the first load, when
        /// SelectedVectors is empty, it lays out a default graph assignment; on later loads it maps
        /// the old assignment onto the new vector objects. Because every call creates new
        /// VectorData2 instances, later loads match vectors by VectorID, ChainInputType and
        /// VectorType rather than by identity. With a null config the lists are only cleared; in
        /// every case the panels then get the results and the handlers are attached.
        /// </summary>
        private void InitializeConfig(Terminal terminal, CzgConfig2 config)
        {
            // The snapshot is taken before the in-place clear below, because the reload branch
            // needs the old vectors' keys and graphs.
            List<VectorData2> PrevSelectedVectors = SelectedVectors.ToList();
            bool IsFirstLoading = (SelectedVectors.Count == 0);

            Vectors.Clear();
            SelectedVectors.Clear();

            if (config != null)
            {
                // Input vectors get consecutive IDs from 0 in description order, counting only
                // inputs with VectorCreated, so an input's ID can differ from its position in the
                // description. Protection vectors keep the VectorIndex given in their description.
                int cnt = 0;
                foreach (var anIn in terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs)
                {
                    if (anIn.VectorCreated)
                    {
                        var vd = new VectorData2
                                     {
                                         VectorID = cnt++,
                                         K = 1,
                                         Name = anIn.Name,
                                         Pen = new Pen(GetDefaultColor(anIn.Name)),
                                         Brush = new SolidBrush(GetDefaultColor(anIn.Name)),
                                         VectorType = MeasureVectorType.Input,
                                         ChainInputType = (ChainInputType) anIn.MeasureType,
                                     };
                        Vectors.Add(vd);
                    }
                }


                // Only protection vectors marked visible become vectors, and each one carries its
                // protection's name.
                var Protects = terminal.MapMeasurements.ProtectsDescription.Protects;
                foreach (var prot in Protects)
                {
                    foreach (var protVectInfo in prot.ProtectVectors)
                    {
                        if (protVectInfo.VectorVisible)
                        {
                            var vd = new VectorData2
                            {
                                VectorID = protVectInfo.VectorIndex,
                                K = 1,
                                Name = protVectInfo.VectorName,
                                Pen = new Pen(GetDefaultColor(protVectInfo.VectorName)),
                                Brush = new SolidBrush(GetDefaultColor(protVectInfo.VectorName)),
                                VectorType = MeasureVectorType.ProtectVector,
                                ChainInputType = (ChainInputType)protVectInfo.VectorMeasureType,
                                ProtectName = prot.Name
                            };
                            Vectors.Add(vd);
                        }
                    }
                }
                
                // First load: graph index 0 gets the vectors of the first chain group whose
                // SensorInputType is None, limited to chains with HarmonicForCreatingVector above
                // 0. The following graphs are then filled from up to two other distinct groups.
                if (IsFirstLoading)
                {

                    #region Поще графиков с аналоговыми величинами
                    CzgChainGroup group = null;
                    int pos = -1;
                    // Only the first such group is taken; pos stays -1 when there is none, and the
                    // first graph is then skipped.
                    for (int i = 0; i < config.ChainList.ChainGroups.Count; i++)
                    {
                        if (config.ChainList.ChainGroups[i].SensorInputType == SensorInputType.None)
                        {
                            group = config.ChainList.ChainGroups[i];
                            pos = i;
                            break;
                        }
                    }

                    int graphIndex = 0;
                    // Chain indices are used directly as positions in Vectors.
                    if (pos >= 0 && Vectors.Count > 0)
                    {
                        if (group != null)
                        {
                            foreach (var chain in group.Chains.Where(x => x.HarmonicForCreatingVector > 0))
                            {
                                Vectors[chain.Index].Graph = AvailableGraphs[graphIndex];
                                AvailableGraphs[graphIndex].AddVector(Vectors[chain.Index]);
                                SelectedVectors.Add(Vectors[chain.Index]);
                            }
                        }
                        else
                        {
                            Vectors[0].Graph = AvailableGraphs[graphIndex];
                            AvailableGraphs[graphIndex].AddVector(Vectors[0]);
                            SelectedVectors.Add(Vectors[0]);
                        }

                        // graphIndex advances only when this step selected something, so if no
                        // chain vector was selected the next group takes graph index 0 instead.
                        if (SelectedVectors.Count > 0)
                        {
                            if (vectorGraphForm != null) vectorGraphForm.AddArea(AvailableGraphs[graphIndex]);
                            graphIndex++;
                        }

                    }
                    // All input vectors are then selected for the channel table even if no graph
                    // holds them; protection vectors are selected only through a graph.
                    SelectedVectors.AddRange(Vectors.Where(vector => vector.VectorType == MeasureVectorType.Input && !SelectedVectors.Contains(vector)).ToList());
                    #endregion

                    #region Поще графиков с пользовательскими векторными величинами
                    // Collects the distinct groups other than the one already placed, in config
                    // order. With groups [G0 (None), G1, G2, G3], G1 and G2 go to the next two
                    // graphs and G3 to none.
                    var tmpGroups = new List<CzgChainGroup>();
                    foreach (var chainGroup in config.ChainList.ChainGroups)
                    {
                        if (!tmpGroups.Contains(chainGroup) && chainGroup != group)
                        {
                            tmpGroups.Add(chainGroup);
                        }
                    }

                    // At most two groups are placed. Unlike the first graph, each of these takes a
                    // graph and an area even if it adds no vectors, and all of its chains are used
                    // regardless of HarmonicForCreatingVector.
                    int cntGroups = Math.Min(2, tmpGroups.Count);
                    for (int i = 0; i < cntGroups; i++)
                    {
                        if (Vectors.Count > 0 && tmpGroups[i] != null)
                        {
                            foreach (var chain in tmpGroups[i].Chains)
                            {
                                Vectors[chain.Index].Graph = AvailableGraphs[graphIndex];
                                AvailableGraphs[graphIndex].AddVector(Vectors[chain.Index]);

                                if (!SelectedVectors.Contains(Vectors[chain.Index]))
                                    SelectedVectors.Add(Vectors[chain.Index]);
                            }
                        }

                        if (vectorGraphForm != null) vectorGraphForm.AddArea(AvailableGraphs[graphIndex]);
                        graphIndex++;
                    }


                    #endregion
                }
                else
                {
                    #region Быстрая перезагрузка
                    // Reload: each graph's vectors are replaced by the new objects with the same
                    // key, and a vector with no match is dropped from the graph. tmpVectors is
                    // reused for each graph and cleared at the end of each pass.
                    var tmpVectors = new List<VectorData2>();
                    foreach (var vectGr in AvailableGraphs)
                    {
                        foreach (var vectData in vectGr.Vectors)
                        {
                            var v = Vectors.FirstOrDefault(v1 => v1.VectorID == vectData.VectorID && v1.ChainInputType == vectData.ChainInputType &&
                                    v1.VectorType == vectData.VectorType);
                            if (v != null)
                            {
                                v.Graph = vectGr;
                                tmpVectors.Add(v);
                            }
                        }

                        vectGr.Vectors.Clear();
                        vectGr.Vectors.AddRange(tmpVectors);

                        // Base vectors are mapped the same way and become null when their key no
                        // longer exists.
                        if (vectGr.U1 != null)
                        {
                            vectGr.U1 = Vectors.FirstOrDefault(v => v.VectorID == vectGr.U1.VectorID && v.ChainInputType == vectGr.U1.ChainInputType &&
                                                                    v.VectorType == vectGr.U1.VectorType);
                        }
                        if (vectGr.U2 != null)
                        {
                            vectGr.U2 = Vectors.FirstOrDefault(v => v.VectorID == vectGr.U2.VectorID && v.ChainInputType == vectGr.U2.ChainInputType &&
                                                                    v.VectorType == vectGr.U2.VectorType);

                        }

                        tmpVectors.Clear();
                    }

                    // The selection is rebuilt in its previous order from the snapshot's keys, and
                    // each vector found takes the graph that its old counterpart pointed to.
                    foreach (var vd in PrevSelectedVectors)
                    {
                        var newvd = Vectors.FirstOrDefault(v => v.VectorID == vd.VectorID &&
                            v.VectorType == vd.VectorType && v.ChainInputType == vd.ChainInputType);
                        if (newvd != null)
                        {
                            SelectedVectors.Add(newvd);
                            newvd.Graph = vd.Graph;
                        }
                    }


                    #endregion
                }
            }

            // Both panels get the new lists on every call; removing each handler before adding it
            // keeps exactly one subscription across repeated calls.
            if (vectorChannelsForm != null)
            {
                vectorChannelsForm.GraphicCount = 6;
                vectorChannelsForm.Vectors = SelectedVectors;
                vectorChannelsForm.Config = config;
                vectorChannelsForm.GraphicChanellParamChangedHandler -= vectorChannelsForm_GraphicChanellParamChangedHandler;
                vectorChannelsForm.GraphicChanellParamChangedHandler += vectorChannelsForm_GraphicChanellParamChangedHandler;
            }

            if (vectorGraphParamsForm != null)
            {

                // The parameters panel gets the full Vectors list, and the base-vector indices it
                // reports are read as positions in this same list by
                // vectorsForm_GraphicParamChangedHandler.
                vectorGraphParamsForm.GraphicCount = 0;
                vectorGraphParamsForm.Vectors = Vectors;
                vectorGraphParamsForm.VectorGraphParamsLoad(Path.GetDirectoryName(FormSettingsFileName));
                vectorGraphParamsForm.GraphicCount = 6;
                vectorGraphParamsForm.GraphicParamChangedHandler -= vectorsForm_GraphicParamChangedHandler;
                vectorGraphParamsForm.GraphicParamChangedHandler += vectorsForm_GraphicParamChangedHandler;
            }
        }

        #endregion

        #region Обработчики панели контекстного меню

        /// <summary>
        /// Обработчик открытия панели контекстного меню - включает и отключает нужные формы
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // The check marks follow the panels' actual dock states, because a panel can also be
            // closed, and so hidden, from its own window rather than through this menu.
            toolStripMenuItemVectorParamsForm.Checked = vectorGraphParamsForm.DockState != DockState.Unknown
                                                         &&
                                                         vectorGraphParamsForm.DockState != DockState.Hidden;
            toolStripMenuItemVectorChannelsForm.Checked = vectorChannelsForm.DockState != DockState.Unknown
                                                           &&
                                                          vectorChannelsForm.DockState != DockState.Hidden;
        }


        /// <summary>
        /// Обработчик события нажания на кнопку"Панель параметров векторных величин" - открывает/закрывает панель параметров векторных величин(vectorGraphParamsForm)
        /// </summary>
        private void toolStripMenuItemVectorParamsForm_Click(object sender, EventArgs e)
        {

            // Если панель скрыта, то показываем
            if (vectorGraphParamsForm.DockState == DockState.Hidden)
            {
                // A hidden panel is shown again in its last dock position, a panel never shown
                // (Unknown) is docked on the right, and any visible state is hidden.
                vectorGraphParamsForm.Show();
            }

                // Если панель ещё не отображалась, то пристыковываем справа
            else if (vectorGraphParamsForm.DockState == DockState.Unknown)
            {
                vectorGraphParamsForm.Show(dockPanel, DockState.DockRight);
            }

                // Если панель открыта, то скрываем
            else
                vectorGraphParamsForm.Hide();
        }

        /// <summary>
        /// Обработчик события нажания на кнопку"Панель векторных величин каналов" - открывает/закрывает панель векторных величин каналов(vectorChannelsForm)
        /// </summary>
        private void toolStripMenuItemVectorChannelsForm_Click(object sender, EventArgs e)
        {
            // Если панель скрыта, то показываем
            if (vectorChannelsForm.DockState == DockState.Hidden)
            {
                // Same three-way toggle as the parameters panel, applied to the channel table.
                vectorChannelsForm.Show();
            }

                // Если панель ещё не отображалась, то пристыковываем справа
            else if (vectorChannelsForm.DockState == DockState.Unknown)
            {
                vectorChannelsForm.Show(dockPanel, DockState.DockRight);
            }

                // Если панель открыта, то скрываем
            else
                vectorChannelsForm.Hide();

        }

        #endregion

        #region Загрузка/сохранение позиции формы из настроек

        /// <summary>
        /// Загрузки положения форм из файла настроек
        /// </summary>
        void ISettingsSupport.LoadSettings(string fileName)
        {
            // Without a file the defaults are kept, and the background stays white.
            if (!File.Exists(fileName))
            {
                return;
            }

            // Any failure, such as malformed XML, an unknown DockState name, an unparsable number
            // or an out-of-range colour component, is caught and shown; values read before the
            // failure stay applied.
            var doc = new XmlDocument();
            try
            {
                doc.Load(fileName);
                var rootNode = doc.DocumentElement;

                if (rootNode != null)
                {
                    // Dock states are stored as enum names; Enum.Parse here is case-sensitive and
                    // throws on a name it does not know.
                    if (rootNode.Attributes[ParamGraphFormStateAttributeName] != null)
                        ParamFormState = (DockState)Enum.Parse(typeof(DockState),
                                                    rootNode.Attributes[ParamGraphFormStateAttributeName].Value);

                    if (rootNode.Attributes[VectorChanelFormStateAttributeName] != null)
                        VectorChanelFormState = (DockState)Enum.Parse(typeof(DockState),
                                                    rootNode.Attributes[VectorChanelFormStateAttributeName].Value);

                    if (rootNode.Attributes[ParamFormPortionAttributeName] != null)
                    {
                        var _value = Convert.ToDouble(rootNode.Attributes[ParamFormPortionAttributeName].Value);
                        if (_value > 0 && _value < 1 )
                        {
                            if (ParamFormState == DockState.DockLeft || ParamFormState == DockState.DockLeftAutoHide)
                                dockPanel.DockLeftPortion = _value;
                            else if (ParamFormState == DockState.DockRight || ParamFormState == DockState.DockRightAutoHide)
                                dockPanel.DockRightPortion = _value;
                            else if (ParamFormState == DockState.DockTop || ParamFormState == DockState.DockTopAutoHide)
                                dockPanel.DockTopPortion = _value;
                            else if (ParamFormState == DockState.DockBottom || ParamFormState == DockState.DockBottomAutoHide)
                                dockPanel.DockBottomPortion = _value;
                        }

                    }

                    if (rootNode.Attributes[VectorChanelFormPortionAttributeName] != null)
                    {
                        var _value = Convert.ToDouble(rootNode.Attributes[VectorChanelFormPortionAttributeName].Value);
                        // Same range rule as above, and the side is again chosen from
                        // ParamFormState.
                        if (_value > 0 && _value < 1)
                        {
                            if (ParamFormState == DockState.DockLeft || ParamFormState == DockState.DockLeftAutoHide)
                                dockPanel.DockLeftPortion = _value;
                            else if (ParamFormState == DockState.DockRight || ParamFormState == DockState.DockRightAutoHide)
                                dockPanel.DockRightPortion = _value;
                            else if (ParamFormState == DockState.DockTop || ParamFormState == DockState.DockTopAutoHide)
                                dockPanel.DockTopPortion = _value;
                            else if (ParamFormState == DockState.DockBottom || ParamFormState == DockState.DockBottomAutoHide)
                                dockPanel.DockBottomPortion = _value;
                        }

                    }

                    // Auto-hide portions are stored as read, with no range check.
                    if (rootNode.Attributes[VectorChanelFormAHPortionAttributeName] != null)
                        VectorChanelFormAHPortion = Convert.ToDouble(
                            rootNode.Attributes[VectorChanelFormAHPortionAttributeName].Value);

                    if (rootNode.Attributes[ParamFormAHPortionAttributeName] != null)
                        ParamFormAHPortion = Convert.ToDouble(
                            rootNode.Attributes[ParamFormAHPortionAttributeName].Value);

                    if (rootNode.Attributes[ParamFormBackgroundColor] != null)
                    {
                        // Expects "a,r,g,b" in decimal as written by SaveSettings: "255,0,0,128"
                        // gives an opaque colour with red 0, green 0 and blue 128.
                        List<string> argbComponents = rootNode.Attributes[ParamFormBackgroundColor].Value.Split(new char[] { ',' }).ToList();
                        int a, r, g, b;
                        if (argbComponents.Any() &&
                            int.TryParse(argbComponents[0], out a) &&
                            int.TryParse(argbComponents[1], out r) &&
                            int.TryParse(argbComponents[2], out g) &&
                            int.TryParse(argbComponents[3], out b))

                            BackgroundColor = Color.FromArgb(a, r, g, b);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }

        }

        /// <summary>
        /// Сохраняем положение форм в файл настроек
        /// </summary>
        void ISettingsSupport.SaveSettings(string fileName)
        {
            // The document is rebuilt from scratch and overwrites the file. The panels' layout
            // attributes are written by SaveUserSettings, which receives the root element and both
            // panels.
            var doc = new XmlDocument();
            try
            {
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                var rootNode = doc.CreateElement(RootTagName);
                var attr = doc.CreateAttribute(ParamGraphFormStateAttributeName);

                SaveUserSettings(doc, rootNode, attr, vectorGraphParamsForm, vectorChannelsForm);

                // Color.Equals also compares the colour's name, so only the named Color.White is
                // left out; an unnamed white, such as one loaded through FromArgb, is still
                // written.
                if (!BackgroundColor.Equals(Color.White))
                {
                    attr = doc.CreateAttribute(ParamFormBackgroundColor);
                    // On little-endian hardware GetBytes returns the ARGB integer's bytes as B, G,
                    // R, A; reversing them gives A, R, G, B, the order LoadSettings parses. The
                    // colour 0xFF000080 is written as "255,0,0,128".
                    var argbComponents = BitConverter.GetBytes(BackgroundColor.ToArgb()).AsEnumerable().Reverse().ToList();
                    attr.Value = String.Join<byte>(",", argbComponents);
                    rootNode.Attributes.Append(attr);
                }

                doc.AppendChild(rootNode);
                doc.Save(fileName);
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }

        #endregion

        #region Обработчики вывода графиков в буфер и файл
        // Вспомогательная функция для перевода целого графика в растровое изображение
        // Проверка на попадание в элемент управления
        private bool InControl(Control control, int left, int top)
        {
            // Both sides are compared in screen coordinates with strict inequalities, so a point
            // on the control's edge does not count as inside.
            Point LeftTop = control.PointToScreen(Point.Empty);

            return (left > LeftTop.X && left < LeftTop.X + control.Width &&
                    top > LeftTop.Y && top < LeftTop.Y + control.Height);
        }

        // Вспомогательный метод, который формирует графическое изображение графика и всех элементов
        private Bitmap GraphToBitmap(VectorGraph2 graph)
        {
            // Builds an export image with a header (terminal caption and protected object, date
            // and time, both base vectors), the graph drawn at its control size, and a bordered
            // table giving number, name, value and angle for each vector of the graph that appears
            // in the channel table.
            int width = graph.GraphControl.Width;
            int width1 = 0;
            int width2 = 0;
            int width3 = 0;
            
            int graphCount = graph.Vectors.Count;
            // Суть этого странного выражения состоит в том, чтобы достаточно было двух символов для вывода порядкового номера векторной величины в таблице
            string NOStr = "№";
            // With 12 vectors, for example, "12" is measured, so the number column is wide enough
            // for two-digit row numbers.
            if (graphCount >= 10)
                NOStr = graphCount.ToString(); 
            int heightLine = 0;
            // A first pass measures text on a scratch bitmap to place the columns; the image
            // becomes wider than the control when the header or the table would not fit.
            using (Graphics formGraphics = Graphics.FromImage(new Bitmap(width, graph.GraphControl.Height)))
            {
                // An empty graph.Vectors gives a name width of 0, so the column header sets the
                // width.
                var maxLength1 = Math.Max(formGraphics.MeasureString(Resources.VectorsForm2_Vector, Font).Width,
                    graph.Vectors.Select(x => formGraphics.MeasureString(x.Name, Font).Width).DefaultIfEmpty(0f).Max());

                // Column offsets from the left margin: the number column is at least 30 wide, the
                // value column starts at width3 plus the longest name but not before 130, and the
                // angle column starts 7.2 font-size units further on but not before 230. At font
                // size 9 with width1 = 130, 130 + 64.8 = 194.8 is raised to 230.
                width3 = Math.Max((int)formGraphics.MeasureString(NOStr, Font).Width, 30);

                width1 = (int)Math.Max((double)(width3 + maxLength1), 130);
                width2 = (int)Math.Max((double)(width1 + Font.Size * 7.2), 230);

                // The needed width is the larger of the caption line and the angle column plus
                // room for its text, plus 2: 10 + 230 + 9·5.6 = 290.4 truncates to 290, then 292,
                // when the caption is shorter.
                int maxLength2 = (int)Math.Max((double)formGraphics.MeasureString(((BaseTerminal)Term).TerminalInfo.CAPTION_ + ", " + ((BaseTerminal)Term).TerminalInfo.PROTECT_OBJ_,
                    Font).Width, 10 + width2 + Font.Size * 5.6) + 2;

                if (maxLength2 > width)
                    width = maxLength2;
            }
            Bitmap gr = new Bitmap(width, graph.GraphControl.Height);
            using (Graphics formGraphics = Graphics.FromImage(gr))
            {
                heightLine = (int)formGraphics.MeasureString("S", Font).Height + 2;
                // The graph paints itself into an image the size of its control, which is later
                // placed below the header.
                graph.Paint(formGraphics);
            }

            // The height fits the graph plus 40 pixels of margins and heightLine for five fixed
            // lines and one per vector: a 300-pixel graph with heightLine 17 and 3 vectors gives
            // 300 + 40 + 17·8 = 476.
            Bitmap bmp = new Bitmap(width + 20, graph.GraphControl.Height + 40 + heightLine * (5 + graph.Vectors.Count));
            using (Graphics formGraphics = Graphics.FromImage(bmp))
            {
                formGraphics.Clear(BackgroundColor);
                formGraphics.DrawString(((BaseTerminal)Term).TerminalInfo.CAPTION_ + ", " + ((BaseTerminal)Term).TerminalInfo.PROTECT_OBJ_, graph.GraphControl.Font,
                                        Brushes.Black, 10, 10); // Выводим тип и место установки
                DateTime dt = DateTime.Now;

                formGraphics.DrawString(Resources.VectorsForm2_Date + dt.ToString("d", CultureInfo.InstalledUICulture) + Resources.VectorsForm2_Time +
                                        dt.ToString("t", CultureInfo.InstalledUICulture), graph.GraphControl.Font, Brushes.Black, 10, 10 + heightLine); // Выводим дату и время
                // Определяем базовые векторные величины
                formGraphics.DrawString(Resources.VectorsForm2_CopyImage_Click_BaseVector + " U1: " + (graph.U1 != null ? graph.U1.Name : "-"),
                                        graph.GraphControl.Font, Brushes.Black, 10, 10 + heightLine * 2);
                formGraphics.DrawString(Resources.VectorsForm2_CopyImage_Click_BaseVector + " U2: " + (graph.U2 != null ? graph.U2.Name : "-"),
                                        graph.GraphControl.Font, Brushes.Black, 10, 10 + heightLine * 3);

                // Header lines sit at y = 10 + k·heightLine for k = 0 to 3; the graph starts at 20
                // + 4·heightLine and the table 10 pixels below the graph.
                int YNew = 20 + 4*heightLine;
                // Выводим сам график
                formGraphics.DrawImage(gr, new Point(10, YNew));

                YNew += 10 + graph.GraphControl.Height;

                int Y0 = YNew;

                formGraphics.DrawLine(Pens.DarkGray, 10, Y0, 10 + width, Y0); // Рисуем линию разделения между графиком и таблицей вывода значений

                // Выводим заголовки столбцов таблицы
                formGraphics.DrawString("№", graph.GraphControl.Font, Brushes.Black, 10, YNew);

                formGraphics.DrawString(Resources.VectorsForm2_Vector, graph.GraphControl.Font, Brushes.Black, 10 + width3, YNew);
                formGraphics.DrawString(Resources.E1AnalogChanelView_InitializeConfig_Значение, graph.GraphControl.Font, Brushes.Black, 10 + width1, YNew);
                formGraphics.DrawString(Resources.ADCUC2_InitializeComponent_Угол, graph.GraphControl.Font, Brushes.Black, 10 + width2, YNew);

                YNew += heightLine;

                formGraphics.DrawLine(Pens.DarkGray, 10, YNew, 10 + width, YNew);

                // Выводим информацию по значениям векторных величин
                for (int i = 0; i < graph.Vectors.Count; i++)
                {
                    var vdata = graph.Vectors[i];
                    // Value and angle are taken as the channel table currently displays them,
                    // matched by vector name. A vector without a row is left out and does not
                    // advance YNew, but its number i + 1 is still used up.
                    var vector = vectorChannelsForm.DataGridViewChanells.Rows.OfType<DataGridViewRow>().Select(r => new
                    {
                        Name = r.Cells[vectorChannelsForm.NameColumn.Index].Value,
                        Angle = r.Cells[vectorChannelsForm.AngleColumn.Index].Value,
                        Value = r.Cells[vectorChannelsForm.ValueColumn.Index].Value,
                    }).FirstOrDefault(x => x.Name.Equals(vdata.Name));

                    if (vector != null)
                    {
                        formGraphics.DrawString((i + 1).ToString("D"), graph.GraphControl.Font, vdata.Brush, 10, YNew);
                        formGraphics.DrawString(vdata.Name, graph.GraphControl.Font, vdata.Brush, 10 + width3, YNew);
                        // Voltage chains get the volt suffix, and every other chain type gets the
                        // ampere suffix.
                        string ChName = (vdata.ChainInputType == ChainInputType.Voltage) ? " В" : " А";
                        formGraphics.DrawString(vector.Value + ChName, graph.GraphControl.Font, vdata.Brush, 10 + width1, YNew);
                        formGraphics.DrawString(vector.Angle + "°", graph.GraphControl.Font, vdata.Brush, 10 + width2, YNew);

                        YNew += heightLine;

                        formGraphics.DrawLine(Pens.DarkGray, 10, YNew, 10 + width, YNew);
                    }
                }

                // The outer borders and column lines are drawn last, once the table's bottom is
                // known.
                formGraphics.DrawLine(Pens.DarkGray, 10, Y0, 10, YNew);
                formGraphics.DrawLine(Pens.DarkGray, 10 + width3, Y0, 10 + width3, YNew);
                formGraphics.DrawLine(Pens.DarkGray, 10 + width1, Y0, 10 + width1, YNew);
                formGraphics.DrawLine(Pens.DarkGray, 10 + width2, Y0, 10 + width2, YNew);

                formGraphics.DrawLine(Pens.DarkGray, 10 + width, Y0, 10 + width, YNew);
            }

            return bmp;
        }

        // Псевдообработчик события CopyImage_Click для работы с графиками из элемента ToolStripMenuItem
        private void CopyImage_Click(object sender, EventArgs e)
        {
            // The item's Owner is the context menu, whose Left and Top give the screen point where
            // it opened; the first graph area containing that point is exported.
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            ContextMenuStrip strip = (ContextMenuStrip)item.Owner;

            // Поиск графика, попадающего в точку
            for (int i = 0; i < vectorGraphForm.GraphAreas.Count; i++)
            {
                VectorGraph2 graph = vectorGraphForm.GraphAreas[i];
                if (InControl(graph.GraphControl, strip.Left, strip.Top))
                {
                    // Получаем изображение и устанавливаем его в буфер копирования
                    Bitmap bmp = GraphToBitmap(graph);
                    // The bitmap goes to the clipboard; when no area contains the point, an error
                    // is shown instead.
                    Clipboard.SetImage(bmp);
                    return;
                }
            }
            Common.Common.ShowError(Resources.VectorsForm2_SaveImage_Click_GraphNotSelected);

        }

        // Псевдообработчик события SaveImageMenuItem_Click для работы с графиками из элемента ToolStripMenuItem
        private void SaveImageMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            ContextMenuStrip strip = (ContextMenuStrip)item.Owner;

            // Поиск графика, попадающего в точку
            for (int i = 0; i < vectorGraphForm.GraphAreas.Count; i++)
            {
                VectorGraph2 graph = vectorGraphForm.GraphAreas[i];
                if (InControl(graph.GraphControl, strip.Left, strip.Top))
                {
                    // Получаем изображение, отображаем диалог сохранения и сохраняем
                    using (Bitmap bmp = GraphToBitmap(graph))
                        SaveBitmap(bmp);

                    return;
                }
            }
            Common.Common.ShowError(Resources.VectorsForm2_SaveImage_Click_GraphNotSelected);

        }
        #endregion

        private void toolStripButtonBackground_Click(object sender, EventArgs e)
        {
            // A cancelled dialog changes nothing. The chosen colour goes to this form, the graph
            // host and every graph that holds a vector; graphs without vectors receive it when the
            // channel-move handler assigns them a vector.
            if (colorDialog.ShowDialog() != DialogResult.OK)
                return; 
            BackgroundColor = vectorGraphForm.BackColor = colorDialog.Color;
            Vectors.Where(v => v.Graph != null).ToList().ForEach(v => { v.Graph.BackgroundColor = colorDialog.Color;});
        }

    }
}
