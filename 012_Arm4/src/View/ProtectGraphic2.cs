/*
 * Base view for a protection chart: it binds a terminal and one protection, looks up that
 * protection's descriptor in the terminal's configuration, and filters incoming measurement lists
 * down to the entries the descriptor names. Each Handle method rebuilds its cached list in
 * descriptor order, then calls the CalculateData hook and invalidates the control so the next
 * paint uses the new data. Terminal has to be set before CzgProtect, because the descriptor lookup
 * and the Initialize hook run only from the CzgProtect setter when a terminal with a configuration
 * is present. Subclasses override Initialize, CalculateData and OnCalcMeasuresAdd to derive what
 * they draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Arm4.Model;
using Melrevio.CZGLib.CZG2.Protects;
using Cfg.Properties;

namespace Arm4.View
{
    internal class ProtectGraphic2:Graph
    {
     

        #region Field

        /// <summary>
        /// Descriptor for the bound protection, taken from the configuration's Protects list at the
        /// protection's Index.
        /// </summary>
        protected ProtectDescr m_CurrentProtectDesc;

        protected T200 m_Terminal;
        protected CzgProtect2 m_czgProtect;

        #endregion

        #region Properties

        public T200 Terminal
        {
            get { return m_Terminal; }
            set { m_Terminal = value; }
        }
        

        public CzgProtect2 CzgProtect
        {
            get { return m_czgProtect;}
            set
            {
                // Assigning the same instance does nothing, so Initialize does not rerun.
                if (m_czgProtect != value)
                {
                    m_czgProtect = value;
                    if (m_Terminal != null && m_Terminal.ConfigDescription != null)
                    {
                        // An out-of-range Index leaves the previous descriptor in place, yet
                        // Initialize still runs.
                        if (m_Terminal.ConfigDescription.Protects.Count > m_czgProtect.Index)
                            m_CurrentProtectDesc = m_Terminal.ConfigDescription.Protects[m_czgProtect.Index];
                        Initialize();
                    }
                }
            }
        }
        #endregion

        #region Field

        protected List<AnalogInputViewModel> m_AnalogueData = new List<AnalogInputViewModel>();
        protected List<double> m_CalcMeasures = new List<double>();

        #endregion

        #region Constructor

        public ProtectGraphic2(Control c, T200 terminal, CzgProtect2 protect)
            : base(c)
        {
            // Order matters: the CzgProtect setter reads this terminal's configuration.
            Terminal = terminal;
            CzgProtect = protect;
            SetDoubleBuffering(c, true);
        }

        private void SetDoubleBuffering(Control control, bool value)
        {
            // DoubleBuffered is protected on Control, so it is reached through reflection; if the
            // lookup finds nothing the control is left as it was.
            PropertyInfo controlProperty = typeof(Control)
                .GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);

            if (controlProperty == null)
                return;

            controlProperty.SetValue(control, value, null);
        }

        #endregion Контруктор

        #region Methods

        public void HandleCalcMeasures(List<ProtectCalculatedValueViewModel> calcMeasures)
        {
            m_CalcMeasures.Clear();
            // With no calculated values in the descriptor the list stays empty and neither the
            // hooks nor a repaint run.
            if (m_CurrentProtectDesc.CalcMeasures == null) return;

            foreach (var calcMeasure in m_CurrentProtectDesc.CalcMeasures)
            {
                // Matching is by ValueIndex; values absent from the incoming list are skipped, so
                // later positions in m_CalcMeasures shift down.
                ProtectCalculatedValueViewModel calcMeasureData = calcMeasures.FirstOrDefault(c => c.ValueIndex == calcMeasure.ValueIndex);
                if(calcMeasureData!=null)
                m_CalcMeasures.Add(calcMeasureData.DataValue);
            }
            OnCalcMeasuresAdd();
            CalculateData();
            GraphControl.Invalidate();
        }

        public void HandleAnalogueInputs(List<AnalogInputViewModel> analogueInputs)
        {
            m_AnalogueData.Clear();
            if (m_CurrentProtectDesc.AnalogueInputs == null) return;

            foreach (ProtectAnalogueInputDescr input in m_CurrentProtectDesc.AnalogueInputs)
            {
                // Descriptor numbers are one-based and view-model indexes zero-based: input Number
                // 3 matches Index 2.
                AnalogInputViewModel data = analogueInputs.FirstOrDefault(a => a.Index == input.Number - 1);
                if(data!=null)
                m_AnalogueData.Add(data);
            }
            CalculateData();
            GraphControl.Invalidate();
        }

        public void HandleProtectMeasures(List<AnalogInputViewModel> protectMeasures)
        {
            // Fills the same m_AnalogueData as HandleAnalogueInputs, so whichever ran last decides
            // what is drawn.
            m_AnalogueData.Clear();
            if (m_CurrentProtectDesc.ProtectVectors == null) return;

            foreach (ProtectVectorDescr vector in m_CurrentProtectDesc.ProtectVectors)
            {
                AnalogInputViewModel data = protectMeasures.FirstOrDefault(a => a.VectorDescr.DataIndex == vector.DataIndex);
                if(data!=null)
                m_AnalogueData.Add(data);
            }
            CalculateData();
            GraphControl.Invalidate();
        }

        public virtual void CalculateData()
        {
        }

        public virtual void OnCalcMeasuresAdd()
        {
        }

        /// <summary>
        /// The byte payload is not read; it only triggers a recalculation and repaint.
        /// </summary>
        public virtual void Visit(List<byte> data)
        {
            CalculateData();
            GraphControl.Invalidate();
        }
        #endregion

        public virtual void Initialize()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
            Terminal = null;
            m_czgProtect = null;
            m_AnalogueData = null;
            m_CurrentProtectDesc = null;
        }
    }
}
