/*
 * Shows the graph of one protection of a terminal and feeds it with live measurements. Setting the
 * protection looks up its description by index and subscribes to the terminal's measurement
 * manager. The subscription is for protect measures when the protection is a reacting body, or for
 * power and analogue inputs otherwise; Initialize is then called. Each incoming batch is filtered
 * through the description into the local lists, after which CalculateData runs and the control is
 * invalidated. Subclasses supply the actual processing through CalculateData, OnCalcMeasuresAdd
 * and Initialize.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Melrevio.ARM.ARMGraph;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG2.Protects;
using Terminal = Melrevio.ARMLib.Terminals.TerminalE3.Terminal;

namespace Melrevio.ARM.ARMGraph2
{
    //График конкретной защиты.
    public class ProtectGraphic2 : Graph, IAnMeasuresSubscriber
    {
        protected List<AnalogueInputData> m_AnalogueData = new List<AnalogueInputData>();
        protected List<double> m_CalcMeasures = new List<double>();
        protected ProtectDesc m_CurrentProtectDesc;
        protected Terminal m_Terminal;
        protected CzgProtect2 m_czgProtect;

        //Конструктор
        public ProtectGraphic2(Control c, Terminal terminal, CzgProtect2 protect) : base(c)
        {
            // Terminal is assigned first because the CzgProtect setter subscribes only when a
            // terminal with a measurement map is present.
            Terminal = terminal;
            CzgProtect = protect;
        }

        //Устройство
        public Terminal Terminal
        {
            get { return m_Terminal; }
            set { m_Terminal = value; }
        }

        //Защита
        public CzgProtect2 CzgProtect
        {
            get { return m_czgProtect; }
            set
            {
                // Setting the same protection again does nothing, which avoids a second
                // subscription.
                if (ReferenceEquals(m_czgProtect, value)) return;
                m_czgProtect = value;
                if (m_Terminal != null && m_Terminal.MapMeasurements != null)
                {
                    // The description is replaced only when the index is in range; otherwise the
                    // previous one stays in m_CurrentProtectDesc.
                    if (m_Terminal.MapMeasurements.ProtectsDescription.Protects.Count > m_czgProtect.Index)
                    {
                        m_CurrentProtectDesc = m_Terminal.MapMeasurements.ProtectsDescription.Protects[m_czgProtect.Index];
                    }
                    if (ProtectGraphFactory2.IsReactingBody(m_czgProtect))
                    {
                        m_Terminal.AnMeasuresManager.AddSubscriber(this, MeasureType.ProtectMeasures, 2000);
                    }
                    else
                    {
                        m_Terminal.AnMeasuresManager.AddSubscriber(this, MeasureType.Power, 2000);

                        if (m_czgProtect.LzgProtect.Index == 24)
                        {
                            // For this protection, the terminal's measurement period is set to 300
                            // only while the subscription is added, and the previous period is
                            // then restored.
                            var time = Terminal.TerminalMeasuresPeriod;
                            Terminal.TerminalMeasuresPeriod = 300;
                            m_Terminal.AnMeasuresManager.AddSubscriber(this, MeasureType.AnalogueInputs, 2000);
                            Terminal.TerminalMeasuresPeriod = time;
                        }
                        else
                        {
                            m_Terminal.AnMeasuresManager.AddSubscriber(this, MeasureType.AnalogueInputs, 2000);
                        }
                    }
                    Initialize();
                }
            }
        }

        public void HandleMeasures(List<AnalogueData> analoguedata)
        {
        }

        public void HandleCalcMeasures(List<double> calcMeasures)
        {
            // The list is cleared first, so when the description has no calculated measures, it
            // stays empty and no redraw happens.
            m_CalcMeasures.Clear();
            if (m_CurrentProtectDesc.CalcMeasures == null) return;
            foreach (var anMeasuresInfo in m_CurrentProtectDesc.CalcMeasures)
            {
                // ValueIndex selects from the incoming list, and the resulting order follows the
                // description.
                m_CalcMeasures.Add(calcMeasures[(int) anMeasuresInfo.ValueIndex]);
            }
            // The hook runs before CalculateData, so a subclass can use the freshly copied values
            // there.
            OnCalcMeasuresAdd();
            CalculateData();
            GraphControl.Invalidate();
        }

        public void HandleAnalogueInputs(List<AnalogueInputData> analogueInputs)
        {
            m_AnalogueData.Clear();
            if (m_CurrentProtectDesc.AnalogueInputs == null) return;
            foreach (var analogueInput in m_CurrentProtectDesc.AnalogueInputs)
            {
                // Input numbers are 1-based, so input 3 is read from index 2.
                m_AnalogueData.Add(analogueInputs[analogueInput.Number - 1]);
            }
            CalculateData();
            GraphControl.Invalidate();
        }

        public void HandleProtectMeasures(List<AnalogueInputData> protectMeasures)
        {
            // Protect measures share m_AnalogueData with analogue inputs, so whichever handler ran
            // last determines its content.
            m_AnalogueData.Clear();
            if (m_CurrentProtectDesc.ProtectVectors == null) return;
            foreach (var vectorInfo in m_CurrentProtectDesc.ProtectVectors)
            {
                m_AnalogueData.Add(protectMeasures[(int) vectorInfo.VectorIndex]);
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
        /// The received bytes are not used; the call only recomputes and redraws.
        /// </summary>
        public virtual void Visit(List<byte> data)
        {
            CalculateData();
            GraphControl.Invalidate();
        }

        public virtual void Initialize()
        {
        }

        public override void Dispose()
        {
            // Unsubscribes before base disposal so that the manager stops calling into a disposed
            // graph. This needs a terminal to have been set.
            m_Terminal.AnMeasuresManager.RemoveSubscriber(this);
            base.Dispose();
        }
    }
}
