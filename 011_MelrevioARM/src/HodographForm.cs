/*
 * Shows impedance hodographs for a terminal's configuration in a docked window, with a graph form
 * in the document area and a parameters form listing the loci. When a terminal is assigned,
 * InitializeConfig splits the device's vector measurement area into packets and subscribes each
 * packet to the terminal's memory reader. It also builds one locus per circuit of every
 * reacting-body protection that ZGraphFactory reports as Z. Handle collects packets into one
 * buffer; once every packet has arrived, HandleData turns the raw X/Y pairs into scaled vector
 * amplitudes and angles, derives each locus's Z, angle, P and Q, and refreshes both child forms.
 * Layout, scale and marker settings are read from an XML file at construction and written back
 * when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using static Melrevio.Common.Types;
using System.IO;
using Melrevio.UUtils;
using System.Xml;
using Melrevio.Common;
using Melrevio.ARM.Properties;
using Melrevio.ARM.Forms;
using Melrevio.ARM.ARMGraph;
using WeifenLuo.WinFormsUI.Docking;
using Melrevio.ARM.Classes;
using Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARM
{
	/// <summary>
    /// Форма, которая отображает годограф, выбранный пользователем. 
	/// </summary>
    public class HodographForm : BaseForm, IToolStripMenuSupport, ISettingsSupport, ITerminalSupport, ISubscriber, IFontSupport
    {
		#region Нсстрйки формы, в которых сохраняется состояние формы

		/// <summary>
		/// XML file and attribute names for the saved state. The file sits in the settings profile
		/// folder passed to the constructor, and LoadSettings and SaveSettings must use the same
		/// names for values to round-trip.
		/// </summary>
		private const string SettingsFileName = "LocusForm.xml";
		private const string RootTagName = "LocusForm";
		private const string AutoScaleAttributeName = "AutoScale";
		private const string VectEndTypeAttributeName = "VectEndType";
		private const string ParamGraphFormStateAttributeName = "ParamGraphFormState";
		private const string PortionAttributeName = "Portion";
		private const string AHPortionAttributeName = "AHPortion";
        private const string ScaleAtttibuteName = "Scale";

		#endregion

        #region Элементы формы

        /// <summary>
        /// Child forms hosted in dockPanel. Both are created in InitializeForm and may be null
        /// until then, which is why most handlers test them before use.
        /// </summary>
        private HodographGraphForm HodographGraphForm;
        private HodographParamsForm HodographParamsForm;

        #endregion

        #region Цвета

        /// <summary>
        /// Sixteen locus colours. User-added loci pick a colour by m_Locuses.Count % 16 and
        /// protection loci by a protection counter modulo the array length, so both wrap back to
        /// Maroon after the sixteenth: with 17 loci already present, the next user locus gets index
        /// 1, Red.
        /// </summary>
        private readonly Color[] VectorColors = new Color[] 
        {
            Color.Maroon, Color.Red, Color.Green, Color.Blue, Color.LightGreen, 
            Color.Chocolate,Color.Olive,Color.SeaGreen,Color.DarkCyan, Color.DarkViolet,
            Color.Magenta, Color.Crimson, Color.Indigo,Color.SteelBlue, Color.Aqua,
            Color.Violet
        };

        #endregion

		#region Массивы с адресами памяти

        /// <summary>
        /// Start address of each read packet, in the same order as m_PacketSizes. Handle matches
        /// the first four bytes of an incoming packet against this list to find which packet
        /// arrived.
        /// </summary>
        private readonly List<int> m_Adresses = new List<int>();
        /// <summary>
        /// One flag per packet, set when that packet has been received since the last full parse.
        /// HandleData runs only when all flags are true, and then they are reset together.
        /// </summary>
        private readonly List<bool> m_GetFlag = new List<bool>();
        /// <summary>
        /// Loci shown by both child forms. They are built from protections in InitializeConfig and
        /// are extended, replaced or removed by the parameters form's user actions.
        /// </summary>
        private readonly List<LocusData> m_Locuses = new List<LocusData>();
        /// <summary>
        /// One LocusVectorData per device vector, keyed by the configuration vector. Loci that use
        /// the same vector reuse this entry, so each vector's X/Y pair is parsed once per cycle and
        /// its Offset is computed only when it is first inserted.
        /// </summary>
        private readonly Dictionary<CZGVector, LocusVectorData> m_Vectors = new Dictionary<CZGVector, LocusVectorData>();

		#endregion

        #region Свойства

        /// <summary>
        /// Buffer holding the payloads of all packets back to back. Its length is the sum of
        /// m_PacketSizes, and it is reallocated on each InitializeConfig.
        /// </summary>
        private byte[] m_VectorData;

		#endregion

	    /// <summary>
	    /// Defaults used when the settings file lacks these attributes: the parameters window's
	    /// auto-hide portion, its dock side, and the graph scale. LoadSettings may overwrite all
	    /// three before InitializeForm and InitializeConfig read them.
	    /// </summary>
	    private double ParamFormAHPortion = 0.25;
	    private DockState ParamFormState = DockState.DockRight;
        private double ParamFormScale = 1;

        /// <summary>
        /// Byte sizes of the packets the vector area is split into, as returned by
        /// CommFunc.GetVectorModBusReadSizes.
        /// </summary>
        private List<int> m_PacketSizes = new List<int>();

	    /// <summary>
		/// Конструктор.
		/// </summary>
		public HodographForm(string settingsprofile)
		{
		    InitializeComponent();

            // Settings must be loaded before InitializeForm runs, because InitializeForm docks the
            // parameters window using the dock state and auto-hide portion read here.
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;

            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);

		    InitializeForm();
		}

        #region IToolStripMenuSupport Members

        public ToolStripItemCollection ToolStripItems
        {
            get { return toolStrip.Items; }
        }

        public ToolStripItem[] FormToolStripItems
        {
            get { return new ToolStripItem[0]; }
        }

        public ToolStrip FormToolStrip
        {
            get { return toolStrip; }
        }

        #endregion

	    #region Event Handlers

	    /// <summary>
	    /// Событие, происходит когда состояние одного из пунктов панели инструментов изменяется.
	    /// </summary>
	    public event FormToolStateChangeEventHandler FormToolStateChangeHandler;
		
		/// <summary>
		/// Метод, вызывающий событие.
		/// </summary>
		/// <param name="e"></param>
		public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
		{
            if (FormToolStateChangeHandler != null)
                FormToolStateChangeHandler(this, e);
		}

		#endregion

        #region Вспомогательные функции

	    /// <summary>
        /// Инициализация формы.
	    /// </summary>
	    private void InitializeForm()
        {
            //Окно с параметрами
            HodographParamsForm = new HodographParamsForm(Path.GetDirectoryName(FormSettingsFileName));
            // The parameters form reports the user's add, delete and modify actions for custom
            // loci through this event.
            HodographParamsForm.ActionUserZHandler += HodographParamsForm_ActionUserZHandler;
            // A saved Hidden or Unknown state leaves the parameters window unshown; the context
            // menu item can show it later.
            if (ParamFormState != DockState.Unknown && ParamFormState != DockState.Hidden)
            {
                HodographParamsForm.Show(dockPanel, ParamFormState);
            }
            // The auto-hide portion and HideOnClose are set even when the window is not shown, so
            // closing the tool window from its own button hides it and keeps the instance for
            // reuse.
            HodographParamsForm.AutoHidePortion = ParamFormAHPortion;
            HodographParamsForm.HideOnClose = true;

            //Окно с годографом
            HodographGraphForm = new HodographGraphForm();
            HodographGraphForm.Show(dockPanel, DockState.Document);
	    }

	    /// <summary>
	    /// Handles user-defined loci from the parameters form. Add and Mod both build a LocusData
	    /// from the chosen current and voltage vectors, register any vector not yet in m_Vectors
	    /// with its buffer offset, label it and append it to m_Locuses. Mod first removes the old
	    /// locus, and Del only removes one. Nothing happens while no configuration is loaded,
	    /// because offsets are computed from Config81.
	    /// </summary>
	    private void HodographParamsForm_ActionUserZHandler(object sender, HodographParamsForm.ActionUserZEventArgs e)
	    {
            //Если конфигурация не инициализирована - то выходим за пределы метода
            if (_Term.Config81 == null)
                return;

            if (e.Action == HodographParamsForm.ActionType.Add)
            {
                //Создаем attr
                var attr = new LocusData { IsZVect = false, EndType = (toolStripButtonPoint.Checked ? VectEndType.Point : VectEndType.Arrow) };
                //Работаем с векторной величиной тока
                CZGVector vect = e.VectorI;
                // An entry that already exists for a vector is reused, so several loci share one
                // set of measured values.
                attr.VectorI = m_Vectors.ContainsKey(vect) ? m_Vectors[vect] : new LocusVectorData { K = vect.Transformation, czgVector = vect };
                //Работаем с векторной величиной напряжения
                vect = e.VectorU;
                attr.VectorU = m_Vectors.ContainsKey(vect) ? m_Vectors[vect] : new LocusVectorData { K = vect.Transformation, czgVector = vect };

                // Only newly created entries need an offset. A virtual vector has no X/Y pair of
                // its own in the buffer, so it takes the offset of its source vector. Any other
                // vector is located by its own index among all vectors in the configuration's
                // list, from the first to the last.
                if (attr.VectorI != null && !m_Vectors.ContainsKey(attr.VectorI.czgVector))
                {
                    if (attr.VectorI.czgVector is CZGVirtualVector)
                        attr.VectorI.Offset = CommFunc.CalcXYIndex(_Term.Config81, 0, _Term.Config81.VectorList.Count - 1, (attr.VectorI.czgVector as CZGVirtualVector).SourceVector.Index);
                    else
                        attr.VectorI.Offset = CommFunc.CalcXYIndex(_Term.Config81, 0, _Term.Config81.VectorList.Count - 1, attr.VectorI.czgVector.Index);
                    m_Vectors.Add(attr.VectorI.czgVector, attr.VectorI);
                }
                if (attr.VectorU != null && !m_Vectors.ContainsKey(attr.VectorU.czgVector))
                {
                    if (attr.VectorU.czgVector is CZGVirtualVector)
                        attr.VectorU.Offset = CommFunc.CalcXYIndex(_Term.Config81, 0, _Term.Config81.VectorList.Count - 1, (attr.VectorU.czgVector as CZGVirtualVector).SourceVector.Index);
                    else
                        attr.VectorU.Offset = CommFunc.CalcXYIndex(_Term.Config81, 0, _Term.Config81.VectorList.Count - 1, attr.VectorU.czgVector.Index);
                    m_Vectors.Add(attr.VectorU.czgVector, attr.VectorU);
                }

                // The label is the user's name followed by the vector names in parentheses,
                // current first: name Z1 with vectors Ia and Ua gives Z1(Ia,Ua). The trailing
                // comma is trimmed before the parentheses are added, and if neither vector is
                // present the name stays bare.
                attr.ZLabel = e.Name;
                string strE = string.Empty;
                if(attr.VectorI != null)
                {
                    strE += attr.VectorI.czgVector.Name + ",";
                }
                if(attr.VectorU != null)
                {
                    strE += attr.VectorU.czgVector.Name + ",";
                }
                if(strE != string.Empty)
                {
                    strE = "(" + strE.Remove(strE.Length - 1) + ")";
                }
                attr.ZLabel += strE;

                // User loci are tied to no protection, which sets them apart from the loci built
                // in InitializeConfig.
                attr.czgProtect = null;
                attr.Type = LocusType.User;

                attr.Color = VectorColors[0];

                if (m_Locuses != null)
                {
                    // The colour cycles through the sixteen palette entries according to the
                    // number of loci already present.
                    attr.Color = VectorColors[m_Locuses.Count % 16];
                    m_Locuses.Add(attr);
                }

                if (HodographParamsForm != null)
                {
                    // The new locus is also handed to the parameters form so its measures appear
                    // in that form's list.
                    HodographParamsForm.AddLocusMeasures(attr);
                }
            }
            else if (e.Action == HodographParamsForm.ActionType.Del)
            {
                if (m_Locuses != null)
                {
                    // Removing a locus leaves its vectors in m_Vectors, so they keep being parsed
                    // until the next InitializeConfig clears the dictionary.
                    m_Locuses.Remove(e.Locus);
                }
            }
            else if (e.Action == HodographParamsForm.ActionType.Mod)
            {
                if (m_Locuses != null)
                {
                    // A modification is a removal followed by a fresh add, so the changed locus
                    // moves to the end of m_Locuses and its colour is recomputed from the new
                    // count.
                    m_Locuses.Remove(e.OldLocus);
                }
                //Создаем attr
                var attr = new LocusData { IsZVect = false };
                //Работаем с векторной величиной тока
                CZGVector vect = e.VectorI;
                attr.VectorI = m_Vectors.ContainsKey(vect) ? m_Vectors[vect] : new LocusVectorData { K = vect.Transformation, czgVector = vect };
                //Работаем с векторной величиной напряжения
                vect = e.VectorU;
                attr.VectorU = m_Vectors.ContainsKey(vect) ? m_Vectors[vect] : new LocusVectorData { K = vect.Transformation, czgVector = vect };

                if (attr.VectorI != null && !m_Vectors.ContainsKey(attr.VectorI.czgVector))
                {
                    if (attr.VectorI.czgVector is CZGVirtualVector)
                        attr.VectorI.Offset = CommFunc.CalcXYIndex(_Term.Config81, 0, _Term.Config81.VectorList.Count - 1, (attr.VectorI.czgVector as CZGVirtualVector).SourceVector.Index);
                    else
                        attr.VectorI.Offset = CommFunc.CalcXYIndex(_Term.Config81, 0, _Term.Config81.VectorList.Count - 1, attr.VectorI.czgVector.Index);
                    m_Vectors.Add(attr.VectorI.czgVector, attr.VectorI);
                }
                if (attr.VectorU != null && !m_Vectors.ContainsKey(attr.VectorU.czgVector))
                {
                    if (attr.VectorU.czgVector is CZGVirtualVector)
                        attr.VectorU.Offset = CommFunc.CalcXYIndex(_Term.Config81, 0, _Term.Config81.VectorList.Count - 1, (attr.VectorU.czgVector as CZGVirtualVector).SourceVector.Index);
                    else
                        attr.VectorU.Offset = CommFunc.CalcXYIndex(_Term.Config81, 0, _Term.Config81.VectorList.Count - 1, attr.VectorU.czgVector.Index);
                    m_Vectors.Add(attr.VectorU.czgVector, attr.VectorU);
                }

                attr.ZLabel = e.Name;
                string strE = string.Empty;
                if (attr.VectorI != null)
                {
                    strE += attr.VectorI.czgVector.Name + ",";
                }
                if (attr.VectorU != null)
                {
                    strE += attr.VectorU.czgVector.Name + ",";
                }
                if (strE != string.Empty)
                {
                    strE = "(" + strE.Remove(strE.Length - 1) + ")";
                }
                attr.ZLabel += strE;

                attr.czgProtect = null;
                attr.Color = VectorColors[0];
                attr.Type = LocusType.User;

                if (m_Locuses != null)
                {
                    attr.Color = VectorColors[m_Locuses.Count % 16];
                    m_Locuses.Add(attr);
                }

                if (HodographParamsForm != null)
                {
                    HodographParamsForm.AddLocusMeasures(attr);
                }
            }
	    }

        /// <summary>
        /// Парсинг данных, полученных от устройства.
        /// </summary>
        /// <param name="config">Конфигурация, загруженная в устройство.</param>
        /// <param name="data">Данные с устройства.</param>
        private void HandleData(CZGConfig config, List<byte> data)
        {
            //Парсинг данных с устройства
            
            foreach (var v in m_Vectors.Keys)
            {
                // Each vector's X and Y are 16-bit values at Offset+4 and Offset+6. The extra four
                // bytes skip the packet address that Handle prepends to the assembled buffer, and
                // casting the reads to short gives the components a sign.
                var xy = new ADC_XY((short)Utils.ByteArrayToUShort(data, m_Vectors[v].Offset + 4), (short)Utils.ByteArrayToUShort(data, m_Vectors[v].Offset + 6));

                // Angle and amplitude come from the raw X/Y pair before any scaling. The angle is
                // later passed to Math.Cos and Math.Sin, which take radians.
                double angle = Common.Common.GetAngle(xy.X, xy.Y);
                double amplitude = Common.Common.GetAmplitude(xy.X, xy.Y);
                // Both values stay zero for a vector type not matched below or when a divisor is
                // zero, which keeps the later locus values finite.
                double champ = 0;
                double dAbsChamp = 0;

                if (v is CZGRealVector)
                {
                    CZGRealVector realVector = v as CZGRealVector;
                    // The frequency for the ADC coefficient is 50 times the harmonic number over
                    // the decimation count, rounded to an integer: harmonic 3 with decimation 1
                    // gives 150, and harmonic 1 with decimation 2 gives 25.
                    double freq = (int)Math.Round(50.0 * realVector.HarmonicNumber / realVector.GetDecimationCount());
                    double KAF = CommFunc.GetKaf(config, freq);
                    if (realVector.GetSensorOutputValue() != 0 && realVector.Nominal != 0)
                    {
                        // The absolute value is the raw amplitude times KAF, a fixed factor of 16
                        // and the sensor input-to-output ratio; the relative value divides it by
                        // the nominal. For example, amplitude 10, KAF 0.5, input 100 and output 1
                        // give 8000, and with nominal 5000 the relative value is 1.6.
                        dAbsChamp = amplitude * KAF * 16 * realVector.GetSensorInputValue() / realVector.GetSensorOutputValue();
                        champ = dAbsChamp / realVector.Nominal;
                    }
                }
                else if (v is CZGCalculatedVector)
                {
                    var calcVector = v as CZGCalculatedVector;
                    
					// A calculated vector first scales the raw amplitude by the indication
					// coefficient of its vector function, or by 1 if the function entry is null.
					// It then follows the same formula as a real vector.
					LzgElementListComponent<LZGVectorFunction> functions = config.LZGConfig.VectorFunctionList;
					LZGVectorFunction function = functions[calcVector.Function.Index];
					double coeff = 1;
					if(function != null)
					{
						coeff = function.IndicationCoeff;
					}
					amplitude *= coeff;
					
                    double freq = (int)Math.Round(50.0 * calcVector.GetHarmonicNumber() / calcVector.GetDecimationCount());
                    double KAF = CommFunc.GetKaf(config, freq);
                    if (calcVector.GetSensorOutputValue() != 0 && calcVector.Nominal != 0)
                    {
                        dAbsChamp = amplitude * KAF * 16 * calcVector.GetSensorInputValue() / calcVector.GetSensorOutputValue();
                        champ = dAbsChamp / calcVector.Nominal;
                    }
                }
                else if (v is CZGProtectVector)
                {
                    CZGProtectVector protectVector = v as CZGProtectVector;
                    double freq = (int)Math.Round(50.0 * protectVector.HarmonicNumber / protectVector.DecimationCount);
                    double KAF = CommFunc.GetKaf(config, freq);
                    if (protectVector.SensorOutputValue != 0 && protectVector.Nominal != 0)
                    {
                        // A protection vector applies its indication coefficient inside the
                        // absolute value rather than to the amplitude beforehand.
                        dAbsChamp = amplitude * KAF * 16 * protectVector.SensorInputValue * protectVector.IndicationCoeff / protectVector.SensorOutputValue;
                        champ = dAbsChamp / protectVector.Nominal;
                    }
                }
                else if (v is CZGVirtualVector)
                {
                    CZGVirtualVector virtualVector = v as CZGVirtualVector;
                    
                    // A virtual vector borrows frequency and sensor ratio from its source vector,
                    // since it is read from the source's buffer position. With a zero nominal, its
                    // relative value falls back to the absolute one.
                    double freq = (int)Math.Round(50.0 * virtualVector.SourceVector.GetHarmonicNumber() / virtualVector.SourceVector.GetDecimationCount());
                    double KAF = CommFunc.GetKaf(config, freq);
                    if (virtualVector.SourceVector.GetSensorOutputValue() != 0)
                    {
                        dAbsChamp = amplitude * KAF * 16 * virtualVector.SourceVector.GetSensorInputValue() / virtualVector.SourceVector.GetSensorOutputValue();
                    }
                    
                    if (virtualVector.Nominal != 0)
                    {
                        champ = dAbsChamp/ virtualVector.Nominal;
                    }
                    else
                    {
                        champ = dAbsChamp;
                    }
                }

                // Absolute values not above 5% of the nominal are set to zero: with nominal 100, a
                // value of 5 becomes 0 while 5.1 stays. The relative value already stored in champ
                // is not cut.
                dAbsChamp = dAbsChamp > 0.05 * v.Nominal ? dAbsChamp : 0;

                m_Vectors[v].Ch_amp = champ;
                m_Vectors[v].Ch_amp_abs = dAbsChamp;
                m_Vectors[v].adc_xy = xy;
                // The displayed amplitude is the absolute value scaled by the vector's
                // transformation ratio.
                m_Vectors[v].Amplitude = dAbsChamp * m_Vectors[v].czgVector.Transformation;
                m_Vectors[v].Angle = angle;
            }

            // Locus values are derived from the vector entries updated above, so this loop must
            // follow the vector loop.
            foreach (var attr in m_Locuses)
            {
                // A single-vector locus takes its magnitude and angle straight from its voltage
                // entry.
                if (attr.IsZVect)
                {
                    attr.Angle = attr.VectorU.Angle;
                    attr.ZValue = attr.VectorU.Ch_amp_abs;
                    attr.P = attr.ZValue * Math.Cos(attr.Angle);
                    attr.Q = attr.ZValue * Math.Sin(attr.Angle);
                }
                else
                {
                    // Impedance is voltage over current, and zero when the current has been cut to
                    // zero, which avoids dividing by zero.
                    if (attr.VectorI.Ch_amp_abs != 0)
                    {
                        attr.ZValue = attr.VectorU.Ch_amp_abs / attr.VectorI.Ch_amp_abs;
                    }
                    else
                    {
                        attr.ZValue = 0;
                    }
                    // P and Q use the transformed amplitudes, each divided by 1000, and the phase
                    // difference U minus I: I 2000 and U 3000 at angle 0 give P 6 and Q 0.
                    attr.Angle = attr.VectorU.Angle - attr.VectorI.Angle;
                    attr.P = attr.VectorI.Amplitude / 1000 * attr.VectorU.Amplitude / 1000 * Math.Cos(attr.Angle);
                    attr.Q = attr.VectorI.Amplitude / 1000 * attr.VectorU.Amplitude / 1000 * Math.Sin(attr.Angle);
                }
            }

            //Обновляем приклепленные формы
            if (HodographGraphForm != null)
                HodographGraphForm.UpdateAreas();

            // Both child forms are refreshed only after every vector and locus has been
            // recomputed.
            if (HodographParamsForm != null)
                HodographParamsForm.UpdateZMeasures();
        }

		#endregion

		#region ISettingsSupport Members

		/// <summary>
		/// Reads the saved state from the root element's attributes. A missing file leaves all
		/// defaults, and each absent attribute leaves its own default. A parse failure is reported
		/// and stops the reading, so attributes read before it keep their new values.
		/// </summary>
		void ISettingsSupport.LoadSettings(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			if (!File.Exists(fileName))
			{
				return;
			}
			try
			{
				doc.Load(fileName);
				XmlElement rootElem = doc.DocumentElement;
				if (rootElem != null)
				{
					//Считаем значения в атрибутах
					if (rootElem.Attributes[ParamGraphFormStateAttributeName] != null)
					{
                        // The dock state is read first because the Portion attribute below is
                        // applied to the side it names.
                        ParamFormState = (DockState)Enum.Parse(typeof(DockState), rootElem.Attributes[ParamGraphFormStateAttributeName].Value);
					}
					if (rootElem.Attributes[AutoScaleAttributeName] != null)
					{
                        // The manual zoom buttons are usable only while auto-scale is off.
                        toolStripButtonAutoScale.Checked = Convert.ToBoolean(rootElem.Attributes[AutoScaleAttributeName].Value);
					    toolStripButtonMinusScale.Enabled = !toolStripButtonAutoScale.Checked;
                        toolStripButtonPlusScale.Enabled = toolStripButtonMinusScale.Enabled;
					}
                    if (rootElem.Attributes[ScaleAtttibuteName] != null)
                    {
                        ParamFormScale = Utils.ParseDouble(rootElem.Attributes[ScaleAtttibuteName].Value);
                        // A stored scale outside 0.001 to 100000, or no stored scale at all, turns
                        // auto-scale on and disables the zoom buttons. An out-of-range value is
                        // still kept in ParamFormScale.
                        if (ParamFormScale < 0.001 || ParamFormScale > 100000)
                        {
                            toolStripButtonAutoScale.Checked = true;
                            toolStripButtonPlusScale.Enabled = toolStripButtonMinusScale.Enabled = false;
                        }
                    }
                    else
                    {
                        toolStripButtonAutoScale.Checked = true;
                        toolStripButtonPlusScale.Enabled = toolStripButtonMinusScale.Enabled = false;
                    }
					if (rootElem.Attributes[VectEndTypeAttributeName] != null)
					{
						VectEndType ret = (VectEndType)Enum.Parse(typeof(VectEndType), rootElem.Attributes[VectEndTypeAttributeName].Value);
						toolStripButtonPoint.Checked = (ret == VectEndType.Point);
					}
					if (rootElem.Attributes[PortionAttributeName] != null)
					{
						double docksize = Utils.ParseDouble(rootElem.Attributes[PortionAttributeName].Value);
						// Only a fraction strictly between 0 and 1 is applied, and only to the
						// dock side matching the saved state; a floating or document state ignores
						// it.
						if (docksize > 0 && docksize < 1)
						{
							if(ParamFormState == DockState.DockLeft || ParamFormState == DockState.DockLeftAutoHide)
							{
								dockPanel.DockLeftPortion = docksize;
							}
							else if(ParamFormState == DockState.DockRight || ParamFormState == DockState.DockRightAutoHide)
							{
								dockPanel.DockRightPortion = docksize;
							}
							else if(ParamFormState == DockState.DockTop || ParamFormState == DockState.DockTopAutoHide)
							{
								dockPanel.DockTopPortion = docksize;
							}
							else if(ParamFormState == DockState.DockBottom || ParamFormState == DockState.DockBottomAutoHide)
							{
								dockPanel.DockBottomPortion = docksize;
							}
						}
					}
					if (rootElem.Attributes[AHPortionAttributeName] != null)
					{
						ParamFormAHPortion = Utils.ParseDouble(rootElem.Attributes[AHPortionAttributeName].Value);
					}
				}
			}
			catch(Exception e)
			{
				Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, e);
			}
		}

		/// <summary>
		/// Writes the same attributes that LoadSettings reads. A fresh document is built each time,
		/// so the file is replaced, and failures are reported rather than thrown.
		/// </summary>
		void ISettingsSupport.SaveSettings(string fileName)
		{
			XmlDocument xml = new XmlDocument();
			try
			{
				xml.AppendChild(xml.CreateXmlDeclaration("1.0", "UTF-8", null));
				//Корневой элемент
				XmlElement rootElem = xml.CreateElement(RootTagName);
				//Создаем атрибут StateAttributeName и сохраняем состояние DockState формы локуса
				XmlAttribute xmlAttr = xml.CreateAttribute(ParamGraphFormStateAttributeName);
                if (HodographParamsForm != null)
				{
                    xmlAttr.Value = HodographParamsForm.DockState.ToString();
					rootElem.Attributes.Append(xmlAttr);
				}
				// A new attribute starts with an empty value, so if the parameters window is
				// missing or not docked to a side, the portion falls back to 0.25.
				xmlAttr = xml.CreateAttribute(PortionAttributeName);
                if (HodographParamsForm != null)
				{
                    switch (HodographParamsForm.DockState)
					{
						case DockState.DockBottom:
						case DockState.DockBottomAutoHide:
							xmlAttr.Value = dockPanel.DockBottomPortion.ToString();
							break;
						case DockState.DockLeft:
						case DockState.DockLeftAutoHide:
							xmlAttr.Value = dockPanel.DockLeftPortion.ToString();
							break;
						case DockState.DockTop:
						case DockState.DockTopAutoHide:
							xmlAttr.Value = dockPanel.DockTopPortion.ToString();
							break;
						case DockState.DockRight:
						case DockState.DockRightAutoHide:
							xmlAttr.Value = dockPanel.DockRightPortion.ToString();
							break;
					}
				}
				if (xmlAttr.Value == string.Empty)
				{
					xmlAttr.Value = 0.25.ToString();
				}
				rootElem.Attributes.Append(xmlAttr);
				xmlAttr = xml.CreateAttribute(AHPortionAttributeName);
                if (HodographParamsForm != null)
				{
                    xmlAttr.Value = HodographParamsForm.AutoHidePortion.ToString();
				}
				rootElem.Attributes.Append(xmlAttr);
				xmlAttr = xml.CreateAttribute(AutoScaleAttributeName);
                xmlAttr.Value = toolStripButtonAutoScale.Checked.ToString();
                rootElem.Attributes.Append(xmlAttr);
                //Сохраняем масштаб
                xmlAttr = xml.CreateAttribute(ScaleAtttibuteName);
                // The graph's current scale is stored so that InitializeConfig can restore it
                // through ParamFormScale on the next start.
                xmlAttr.Value = HodographGraphForm.ScaleGraph.ToString();
                rootElem.Attributes.Append(xmlAttr);
				//Сохраняем тип конца вектора
				xmlAttr = xml.CreateAttribute(VectEndTypeAttributeName);
				xmlAttr.Value = toolStripButtonPoint.Checked ? VectEndType.Point.ToString() : VectEndType.Arrow.ToString();
				rootElem.Attributes.Append(xmlAttr);

				xml.AppendChild(rootElem);
				xml.Save(fileName);
			}
			catch(Exception e)
			{
				Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, e);
			}
		}

		#endregion

	    #region ISubscriber Members

	    /// <summary>
	    /// Called for each packet received from the memory reader. The first four bytes hold the
	    /// packet's address, which identifies its slot, and the payload after them is copied into
	    /// m_VectorData. Once every packet has arrived since the last parse, the whole buffer is
	    /// parsed in one go so all vectors come from the same cycle.
	    /// </summary>
	    void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
	    {
	        var  config = _Term.Config81;
            if (config != null)
            {
                int adr = Utils.ByteArrayToInt(data, 0);

                int index = 0;
                for (int i = 0; i < m_Adresses.Count; i++)
                {
                    if (m_Adresses[i] == adr)
                    {
                        index = i;
                        m_GetFlag[i] = true;
                        break;
                    }
                }

                // CommFunc maps the packet number to the position in m_VectorData where this
                // packet's payload starts.
                index = CommFunc.GetPacketIndex(m_PacketSizes, index);

                for (int i = 4; i < data.Count; i++)
                {
                    m_VectorData[index + i - 4] = data[i];
                }

                // Logical AND over all flags, seeded with true, so an empty flag list also yields
                // true.
                bool TrueFlag = m_GetFlag.Aggregate(true, (current, t) => current & t);
                if (TrueFlag)
                {
                    // Flags are cleared before parsing, so the next cycle starts collecting
                    // afresh.
                    for (int i = 0; i < m_GetFlag.Count; i++)
                    {
                        m_GetFlag[i] = false;
                    }

                    var mData = new List<byte>();

                    // The address is prepended so the buffer layout matches the Offset+4 reads in
                    // HandleData.
                    mData.AddRange(Utils.ToByteArray(adr));
                    mData.AddRange(m_VectorData);

                    HandleData(config, mData);
                }
            }
	    }

        /// <summary>
        /// Read errors are ignored, which leaves the last parsed values in place.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {  }

	    #endregion

        #region ITerminalSupport Members

        /// <summary>
        /// Removes this form's registrations from the current terminal's reader, then rebuilds
        /// packets, buffers and loci for the new configuration.
        /// </summary>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            if (terminal != null)
            {
                _Term.MemoryReader.ExplicitRemove((ISubscriber)this);
                InitializeConfig(terminal, newconfig as CZGConfig);
            }
        }

        #endregion

        #region Event Handlers

	    /// <summary>
	    /// Settings are saved before the child forms close, so the parameters window's dock state
	    /// and the graph scale can still be read. HideOnClose is cleared so that Close really
	    /// closes the parameters window instead of hiding it.
	    /// </summary>
	    private void HodographForm_FormClosing(object sender, FormClosingEventArgs e)
	    {
            ((ISettingsSupport) this).SaveSettings(FormSettingsFileName);
			
            if (HodographParamsForm != null)
            {
                HodographParamsForm.HideOnClose = false;
                HodographParamsForm.Close();
            }
            if (HodographGraphForm != null)
            { 
                HodographGraphForm.Close();
            }
	    }

        /// <summary>
        /// CheckOnClick has already toggled the button, so its Checked value is the new mode,
        /// applied to every graph area.
        /// </summary>
        private void toolStripButtonAutoScale_Click(object sender, EventArgs e)
        {
            if (HodographGraphForm != null)
            {
                foreach (Graph graph in HodographGraphForm.GraphArea)
                {
                    graph.AutoScale = toolStripButtonAutoScale.Checked;
                }
                toolStripButtonMinusScale.Enabled = !toolStripButtonAutoScale.Checked;
                toolStripButtonPlusScale.Enabled = toolStripButtonMinusScale.Enabled;
                HodographGraphForm.Refresh();
            }
        }

	    /// <summary>
	    /// Switches the marker at the end of every locus between point and arrow.
	    /// </summary>
	    private void toolStripButtonPoint_Click(object sender, EventArgs e)
	    { 
	         foreach(LocusData attr in m_Locuses)
	         {
                 attr.EndType = toolStripButtonPoint.Checked ? VectEndType.Point : VectEndType.Arrow;
	         }
	    }

        /// <summary>
        /// Zooming applies to every graph area at once; these buttons are enabled only while
        /// auto-scale is off.
        /// </summary>
        private void toolStripButtonPlusScale_Click(object sender, EventArgs e)
        {
            if (HodographGraphForm != null)
            {
                foreach (Graph graph in HodographGraphForm.GraphArea)
                {
                    graph.IncScale();
                }
                HodographGraphForm.Refresh();
            }
        }

        private void toolStripButtonMinusScale_Click(object sender, EventArgs e)
        {
            if (HodographGraphForm != null)
            {
                foreach (Graph graph in HodographGraphForm.GraphArea)
                {
                    graph.DecScale();
                }
                HodographGraphForm.Refresh();
            }
        }

        #endregion

        #region Функции инициализации

        /// <summary>
        /// Инициализация данных необходимых для вывода графика.
        /// </summary>
        /// <param name="config">Конфигурация, загруженная в устройтсво.</param>
        private void InitializeConfig(Terminal terminal, CZGConfig config)
        {
            // Rebuilds everything that depends on the configuration: first the packet layout and
            // subscriptions, then the loci for Z-type reacting-body protections, then the hand-off
            // of the configuration and loci to both child forms. With a null configuration the
            // first two steps are skipped and the child forms receive null.
            if (config != null)
            {
                var block = terminal.MemMapManager[LogicMemoryMapAreaID.FixMeasure];
                int period = Settings.Default.MeasurePeriod;
                // Packet sizes are in bytes. Their sum gives the length of m_VectorData, and each
                // packet gets an unset arrival flag.
                m_PacketSizes = CommFunc.GetVectorModBusReadSizes(config);
                int dataLen = 0;
                m_GetFlag.Clear();
                foreach (int temp in m_PacketSizes)
                {
                    dataLen += temp;
                    m_GetFlag.Add(false);
                }
                m_VectorData = new byte[dataLen];

                m_Adresses.Clear();
                int adr = block.Address;
                for (int i = 0; i < m_PacketSizes.Count; i++)
                {
                    m_Adresses.Add(adr);
                    terminal.MemoryReader.Add(new MemReaderInfo(adr, m_PacketSizes[i] / 2, period), this, i);
                    adr += m_PacketSizes[i] / 2;
                }

                // Old loci and vector entries are dropped, and user-added loci are not rebuilt
                // here.
                m_Locuses.Clear();
                m_Vectors.Clear();

                // This counts qualifying protections, not circuits, to pick colours, so all phases
                // of one protection share a colour.
                int index = 0;
                foreach (var protect in config.ProtectList)
                {
                    if (protect.ProtectType == CZGProtectType.ReactingBody)
                    {
                        if (ZGraphFactory.IsZ(protect.LZGProtect.Index))
                        {
                            // A protection whose first input uses three phases yields three loci,
                            // one per phase; otherwise it yields one.
                            int circCount = 1;

                            if (protect.InputList.Count > 0)
                                if (protect.InputList[0].PhaseUsing == CZGLib.LZG.Protects.ProtectInputPhaseUsingType.Three)
                                    circCount = 3;

                            for (int j = 0; j < circCount; j++)
                            {
                                var attr = new LocusData();
                                // A single input must be a calculated vector whose function
                                // operands give the voltage (operand 0) and the current (operand
                                // 1); any other binding type raises an exception. The phase offset
                                // j selects the vector j places after each operand in the owning
                                // configuration's vector list.
                                bool isZVect = protect.InputList.Count == 1;
                                attr.IsZVect = isZVect;

                                if (isZVect)
                                {
                                    CZGVector vect;

                                    //Берем вектор
                                    vect = protect.InputList[0].Binding;
                                    if (!(vect is CZGCalculatedVector))
                                        throw new ArgumentException("Vector type is wrong. Expected CZGCalculatedVector!");

                                    vect = ((CZGProtectList)protect.Owner).Owner.VectorList[((CZGVector)(vect as CZGCalculatedVector).Function.GetOperand(0).Value).Index + j];
                                    attr.VectorU = m_Vectors.ContainsKey(vect) ? m_Vectors[vect] : new LocusVectorData { K = vect.Transformation, czgVector = vect };
                                    vect = ((CZGProtectList)protect.Owner).Owner.VectorList[((CZGVector)(protect.InputList[0].Binding as CZGCalculatedVector).Function.GetOperand(1).Value).Index + j];
                                    attr.VectorI = m_Vectors.ContainsKey(vect) ? m_Vectors[vect] : new LocusVectorData { K = vect.Transformation, czgVector = vect };
                                }
                                else
                                {
                                    CZGVector vect;
                                    //Берем вектор тока
                                    vect = protect.InputList[0].Binding;
                                    // With two inputs, input 0 is the current and input 1 the
                                    // voltage. Phase j uses the vector j places after the bound
                                    // one, so a three-phase protection bound to index 4 uses 4, 5
                                    // and 6.
                                    vect = config.VectorList[vect.Index + j];
                                    attr.VectorI = m_Vectors.ContainsKey(vect) ? m_Vectors[vect] : new LocusVectorData { K = vect.Transformation, czgVector = vect };
                                    //Берем вектор напряжения
                                    vect = protect.InputList[1].Binding;
                                    vect = config.VectorList[vect.Index + j];
                                    attr.VectorU = m_Vectors.ContainsKey(vect) ? m_Vectors[vect] : new LocusVectorData { K = vect.Transformation, czgVector = vect };
                                }

                                // Registration works as for user loci: new entries get their
                                // buffer offset, and virtual vectors use their source vector's
                                // position.
                                if (attr.VectorI != null && !m_Vectors.ContainsKey(attr.VectorI.czgVector))
                                {
                                    if (attr.VectorI.czgVector is CZGVirtualVector)
                                        attr.VectorI.Offset = CommFunc.CalcXYIndex(config, 0, config.VectorList.Count - 1, (attr.VectorI.czgVector as CZGVirtualVector).SourceVector.Index);
                                    else
                                        attr.VectorI.Offset = CommFunc.CalcXYIndex(config, 0, config.VectorList.Count - 1, attr.VectorI.czgVector.Index);
                                    m_Vectors.Add(attr.VectorI.czgVector, attr.VectorI);
                                }
                                if (attr.VectorU != null && !m_Vectors.ContainsKey(attr.VectorU.czgVector))
                                {
                                    if (attr.VectorU.czgVector is CZGVirtualVector)
                                        attr.VectorU.Offset = CommFunc.CalcXYIndex(config, 0, config.VectorList.Count - 1, (attr.VectorU.czgVector as CZGVirtualVector).SourceVector.Index);
                                    else
                                        attr.VectorU.Offset = CommFunc.CalcXYIndex(config, 0, config.VectorList.Count - 1, attr.VectorU.czgVector.Index);
                                    m_Vectors.Add(attr.VectorU.czgVector, attr.VectorU);
                                }

                                // The label is the protection name plus the vector names, current
                                // first; protection Z1 with Ia and Ua gives Z1(Ia,Ua).
                                attr.ZLabel = protect.Name;
                                string strE = string.Empty;
                                if (attr.VectorI != null)
                                {
                                    strE += attr.VectorI.czgVector.Name + ",";
                                }
                                if (attr.VectorU != null)
                                {
                                    strE += attr.VectorU.czgVector.Name + ",";
                                }
                                if (strE != string.Empty)
                                {
                                    strE = "(" + strE.Remove(strE.Length - 1) + ")";
                                }
                                attr.ZLabel += strE;

                                // Keeping the protection marks this locus as protection-based,
                                // unlike user loci, which have null here.
                                attr.czgProtect = protect;
                                attr.Color = VectorColors[index % VectorColors.Length];

                                attr.EndType = toolStripButtonPoint.Checked ? VectEndType.Point : VectEndType.Arrow;

                                attr.IsZVect = false;
                                m_Locuses.Add(attr);
                            }

                            index++;
                        }
                    }
                }
            }

            // The graph scale is restored from settings after auto-scale has been applied to every
            // graph area.
            if (HodographGraphForm != null)
            {
                HodographGraphForm.czgConfig = config;
                HodographGraphForm.Locus.Locuses = m_Locuses;

                foreach (Graph graph in HodographGraphForm.GraphArea)
                {
                    graph.AutoScale = toolStripButtonAutoScale.Checked;
                }

                HodographGraphForm.ScaleGraph = ParamFormScale;
            }

            if (HodographParamsForm != null)
            {
                HodographParamsForm.czgConfig = config;
				HodographParamsForm.Terminal = terminal;
                HodographParamsForm.Locuses = m_Locuses;
            }
        }

        #endregion

        #region Text Translation

        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Before the menu shows, its check mark is synced with whether the parameters window
            // is currently visible.
            toolStripMenuItemLocusParamsForm.Checked = (HodographParamsForm.DockState != DockState.Hidden && HodographParamsForm.DockState != DockState.Unknown);
        }

        #endregion

        #region IFontSupport Members

        /// <summary>
        /// Setting the font applies it to this form and to both child forms; the getter returns the
        /// stored font.
        /// </summary>
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                Font = value;
                if (HodographGraphForm != null)
                    ((IFontSupport)HodographGraphForm).UserFont = value;
                if (HodographParamsForm != null)
                    ((IFontSupport)HodographParamsForm).UserFont = value;
            }
        }

        #endregion

	    #region ISettingsSupport Members

        private string m_FormSettingsFileName = string.Empty;

        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

	    #endregion

        #region ITerminalSupport Members

        private Terminal _Term;

        /// <summary>
        /// Assigning a different terminal unsubscribes from the old one and builds everything from
        /// the new terminal's configuration. Assigning the same terminal does nothing, and
        /// assigning null only unsubscribes.
        /// </summary>
        public Terminal Term
        {
            get { return _Term; }
            set
            {
                if (_Term != value)
                {
                    if (_Term != null)
                        _Term.MemoryReader.ExplicitRemove((ISubscriber)this);
                    _Term = value;
                    if (_Term != null)
                        InitializeConfig(_Term, _Term.Config as CZGConfig);
                }
            }
        }

        #endregion

        #region Лейаут формы

        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonMinusScale;
        private ToolStripButton toolStripButtonPlusScale;
        private ToolStripButton toolStripButtonAutoScale;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonPoint;
        private ContextMenuStrip contextMenuStrip;
        private DockPanel dockPanel;
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

	    /// <summary>
	    /// Designer layout: a docking panel with the VS2015 light theme, a toolbar with auto-scale,
	    /// zoom-in, zoom-out and point/arrow buttons, and a context menu that toggles the
	    /// parameters window. Auto-scale starts checked, and LoadSettings adjusts it and the zoom
	    /// buttons afterwards.
	    /// </summary>
	    private void InitializeComponent()
	    {
			components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HodographForm));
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
            this.toolStripButtonAutoScale = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPlusScale = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMinusScale = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPoint = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemLocusParamsForm = new System.Windows.Forms.ToolStripMenuItem();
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
            this.toolStripButtonAutoScale,
            this.toolStripButtonPlusScale,
            this.toolStripButtonMinusScale,
            this.toolStripSeparator1,
            this.toolStripButtonPoint});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripButtonAutoScale
            // 
            this.toolStripButtonAutoScale.Checked = true;
            this.toolStripButtonAutoScale.CheckOnClick = true;
            this.toolStripButtonAutoScale.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButtonAutoScale.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAutoScale.Image = global::Melrevio.ARM.Properties.Resources.ZoomImage;
            resources.ApplyResources(this.toolStripButtonAutoScale, "toolStripButtonAutoScale");
            this.toolStripButtonAutoScale.Name = "toolStripButtonAutoScale";
            this.toolStripButtonAutoScale.Click += new System.EventHandler(this.toolStripButtonAutoScale_Click);
            // 
            // toolStripButtonPlusScale
            // 
            this.toolStripButtonPlusScale.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonPlusScale, "toolStripButtonPlusScale");
            this.toolStripButtonPlusScale.Image = global::Melrevio.ARM.Properties.Resources.ZoomPlusImage;
            this.toolStripButtonPlusScale.Name = "toolStripButtonPlusScale";
            this.toolStripButtonPlusScale.Click += new System.EventHandler(this.toolStripButtonPlusScale_Click);
            // 
            // toolStripButtonMinusScale
            // 
            this.toolStripButtonMinusScale.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonMinusScale, "toolStripButtonMinusScale");
            this.toolStripButtonMinusScale.Image = global::Melrevio.ARM.Properties.Resources.ZoomMinusImage;
            this.toolStripButtonMinusScale.Name = "toolStripButtonMinusScale";
            this.toolStripButtonMinusScale.Click += new System.EventHandler(this.toolStripButtonMinusScale_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonPoint
            // 
            this.toolStripButtonPoint.CheckOnClick = true;
            this.toolStripButtonPoint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPoint.Image = global::Melrevio.ARM.Properties.Resources.ZPointImage;
            resources.ApplyResources(this.toolStripButtonPoint, "toolStripButtonPoint");
            this.toolStripButtonPoint.Name = "toolStripButtonPoint";
            this.toolStripButtonPoint.Click += new System.EventHandler(this.toolStripButtonPoint_Click);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemLocusParamsForm});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // toolStripMenuItemLocusParamsForm
            // 
            this.toolStripMenuItemLocusParamsForm.Checked = true;
            this.toolStripMenuItemLocusParamsForm.CheckOnClick = true;
            this.toolStripMenuItemLocusParamsForm.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemLocusParamsForm.Name = "toolStripMenuItemLocusParamsForm";
            resources.ApplyResources(this.toolStripMenuItemLocusParamsForm, "toolStripMenuItemLocusParamsForm");
            this.toolStripMenuItemLocusParamsForm.Click += new System.EventHandler(this.toolStripMenuItemLocusParamsForm_Click);
            // 
            // HodographForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStrip;
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.toolStrip);
            this.Name = "HodographForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HodographForm_FormClosing);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #endregion

        /// <summary>
        /// A Hidden window is shown at its previous place, an Unknown one is docked on the right,
        /// and any visible state is hidden. HideOnClose keeps the instance alive so it can be
        /// reopened.
        /// </summary>
        private void toolStripMenuItemLocusParamsForm_Click(object sender, EventArgs e)
        {
            if (HodographParamsForm.DockState == DockState.Hidden)
            {
                HodographParamsForm.Show();
            }else if (HodographParamsForm.DockState == DockState.Unknown)
            {
                HodographParamsForm.Show(dockPanel, DockState.DockRight);
            }
            else
            {
                HodographParamsForm.Hide();
            }
        }

        private ToolStripMenuItem toolStripMenuItemLocusParamsForm;
        #region IFontSupport Members

        private Font m_UserFont;

        #endregion
	}
}
