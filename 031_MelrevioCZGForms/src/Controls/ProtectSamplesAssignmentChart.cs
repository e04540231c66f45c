/*
 * Plots how DSP processing time, measured in DSP tacts, is spread across the samples of one period
 * for a device configuration. Setting CzgConfig reads the number of samples per period and redraws
 * through UpdateView. UpdateView adds each protect's processing time to every sample the protect
 * is assigned to, then draws one point per sample on the single curve created in the constructor.
 */
using System;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protects;
using ZedGraph;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Элемент управления для отображения графика распределения времени обработки защиты  по выборкам.
    /// </summary>
    public partial class ProtectSamplesAssignmentChart : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ProtectSamplesAssignmentChart"/>.
        /// </summary>
        public ProtectSamplesAssignmentChart()
        {
            InitializeComponent();

            var graphPane = zedGraphControl.GraphPane;
            graphPane.Title.Text = Resources.ProtectSamplesAssignmentChart_ProtectSamplesAssignmentChart_Распределение_времени_DSP_по_выборкам;
            graphPane.Legend.IsVisible = true;
            graphPane.XAxis.MajorGrid.IsVisible = true;
            graphPane.XAxis.Title.Text = Resources.ProtectSamplesAssignmentChart_ProtectSamplesAssignmentChart_Выборки__0__23_;
            graphPane.YAxis.MajorGrid.IsVisible = true;
            graphPane.YAxis.Title.Text = Resources.ProtectSamplesAssignmentChart_ProtectSamplesAssignmentChart_Время__в_тактах_DSP_;
            // The legend ends up hidden, because this assignment overrides the earlier one.
            graphPane.Legend.IsVisible = false;
            // This is the only curve; UpdateView finds it at index 0 and replaces its points.
            graphPane.CurveList.Add(new LineItem(String.Empty) {Line = {IsSmooth = false}, Color = System.Drawing.Color.Red});
        }

        /// <summary>
        /// Used until CzgConfig is assigned; UpdateView uses it to size the per-sample array.
        /// </summary>
        private int SamplesPerPeriod = 24;

        private CzgConfig2 _czgConfig;

        /// <summary>
        /// Конфигурация устройства
        /// </summary>
        public CzgConfig2 CzgConfig
        {
            get { return _czgConfig; }
            set
            {
                _czgConfig = value;
                SamplesPerPeriod = _czgConfig.Soft.WorkingFrequency.CountSamples;
                UpdateView();
            }
        }

        /// <summary>
        /// Обновляет внешний вид элемента управления
        /// </summary>
        public void UpdateView()
        {
            // Needs _czgConfig to be set, because the protect list is read from it.
            var graphPane = zedGraphControl.GraphPane;
            LineItem curve = (LineItem) graphPane.CurveList[0];
            PointPairList points = new PointPairList();

            // Each protect's DspProcessingTimeInTacts is added once for every sample value it
            // lists, so sample values must lie in 0..SamplesPerPeriod-1. For protect A with 100
            // tacts on samples 0 and 12, and protect B with 50 tacts on sample 0, slot 0 holds 150
            // and slot 12 holds 100.
            int[] dspProcessingTimesAssignedToSamples = new int[SamplesPerPeriod];
            foreach (CzgProtect2 protect in _czgConfig.ProtectList)
            {
                int dspProcessingTimeInTactsOfCzgProtect = protect.DspProcessingTimeInTacts;
                foreach (var protectSample in protect.Samples)
                    dspProcessingTimesAssignedToSamples[protectSample.Value] += dspProcessingTimeInTactsOfCzgProtect;
            }

            for (int i = 0; i < SamplesPerPeriod; i++)
            {
                points.Add(i, dspProcessingTimesAssignedToSamples[i]);
            }

            curve.Points = points;
            // AxisChange recomputes the axis ranges for the new points before Refresh redraws the
            // chart.
            zedGraphControl.AxisChange();
            zedGraphControl.Refresh();
        }
    }
}
