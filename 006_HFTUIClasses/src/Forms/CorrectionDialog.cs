using System;
using System.Windows.Forms;
using HFTProtocols;
using Telerik.WinControls.UI;
using HFTUIClasses.Properties;

namespace HFTUIClasses.Forms
{
	/// <summary>
	/// Класс формы с корректляция измерений тока и напряжения
	/// </summary>
	public partial class CorrectionDialog : RadForm
	{
		/// <summary>
		/// Режим коррекции тока или напряжения
		/// </summary>
		private CorrectionMeasures Mode;

		/// <summary>
		/// Значение, внесенное в форме
		/// </summary>
		public Int16 Value
		{
			get
			{
				// Inverse of the constructor scaling: 12.3 V returns 123, 150 mA returns 150.
				// Convert.ToInt16 rounds, and results stay within -999..999, which fits Int16.
				return Mode == CorrectionMeasures.Current ?
					Convert.ToInt16(udValue.Value) :
					Convert.ToInt16(udValue.Value * 10);
			}
		}

		/// <summary>
		/// Констрктор по умолчанию
		/// </summary>
		public CorrectionDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Констрктор с заданием текущего режима и начального значения
		/// </summary>
		/// <param name="meas">Текущий режим</param>
		/// <param name="val">Начальное значение</param>
		public CorrectionDialog(CorrectionMeasures meas, Int16 val)
			: this()
		{
			Mode = meas;
			lblText.Text = Resources.HFTMonitor_Value + ", ";

			// Параметры в зависимости от режима
			switch (meas)
			{
				// Измерение тока
				case CorrectionMeasures.Current:
					// Limits must be set before Value, or NumericUpDown throws for values outside
					// its old range.
					udValue.Minimum = -999;
					udValue.Maximum = 999;
					udValue.DecimalPlaces = 0;
					lblText.Text += Resources.HFTMonitor_mA;
					udValue.Value = val;
					break;

				// Измерение напряжения
				case CorrectionMeasures.Voltage:
					udValue.Minimum = -50;
					udValue.Maximum = 50;
					udValue.DecimalPlaces = 1;
					lblText.Text += Resources.HFTMonitor_Volt;
					// Device units are 0.1 V, so 123 shows as 12.3 V. A val outside -500..500
					// throws, as it falls outside the range set above.
					udValue.Value = (decimal)val * 0.1m;
					break;
			}
		}

		/// <summary>
		/// Нажатие на кнопку вырить
		/// </summary>
		private void btnApply_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes the modal dialog with OK.
			DialogResult = DialogResult.OK;
		}
	}
}
