/*
 * Shows per-sample DSP timing for a terminal's program sections in a read-only grid. Assigning
 * Term sizes the columns to the terminal's sample count, names the first AreaCount rows after the
 * program sections, subscribes to the diagnostic's completion event and starts the diagnostic.
 * Each completion rewrites the cells with scaled times, picking the formula by CZG version. Row 20
 * holds minimum remaining times, row 21 is a thin black separator, and row 22 is painted as one
 * merged cell showing interrupt time. Closing the form unsubscribes, stops the diagnostic and
 * rewrites the settings file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG2;
using NLog;

namespace Melrevio.ARM.Forms2
{
	public class DSPDiagnosticForm : BaseForm, ISettingsSupport, ITerminalSupport, IFontSupport
	{
		/// <summary>
		/// Setting the font also assigns it to the form itself, not only to the backing field.
		/// </summary>
		public Font UserFont
		{
			get { return m_UserFont; }
			set
			{
				m_UserFont = value;
				Font = value;
			}
		}

		private const string SettingsFileName = "DSPDiagnosticForm.xml";
		private const string RootTagName = "DSPDiagnosticForm";
		/// <summary>
		/// Number of section rows at the top of the grid; the row with index AreaCount (20) holds
		/// the minimum times.
		/// </summary>
		private const int AreaCount = 20;

		private Terminal m_terminal;
		private Font m_UserFont;
		private IContainer components;
		private DataGridView dataGridView;

		public string FormSettingsFileName
		{
			get { return m_FormSettingsFileName; }
			set { m_FormSettingsFileName = value; }
		}

		/// <summary>
		/// Assigning the same instance does nothing, and null only clears the field. SamplesCount
		/// is read before InitializeForm so the column count matches, and InitializeConfig runs
		/// after it so the section rows already exist.
		/// </summary>
		public Terminal Term
		{
			get { return m_terminal; }
			set
			{
				if (m_terminal != value)
				{
				    m_terminal = value;
					if(m_terminal != null)
                    {
                        SamplesCount = m_terminal.Config.WorkingFrequency.CountSamples;
                        InitializeForm();
                        InitializeConfig(m_terminal, m_terminal.Config81);
                    }
				}
			}
		}

		/// <summary>
		/// Used as the column count until a terminal supplies CountSamples.
		/// </summary>
		private int SamplesCount = 24;
		private string m_FormSettingsFileName = string.Empty;

		/// <summary>
		/// The settings path joins the profile directory, the platform separator and the file name;
		/// for example, "cfg" gives "cfg/DSPDiagnosticForm.xml" on systems that use '/'.
		/// </summary>
		public DSPDiagnosticForm(string settingsprofile)
		{
			InitializeComponent();
			FormSettingsFileName = String.Format("{0}{1}{2}", settingsprofile, Path.DirectorySeparatorChar,
				SettingsFileName);
			LoadSettings(FormSettingsFileName);
			InitializeForm();
		}

		#region Работа с файлом настроек

		/// <summary>
		/// A missing file returns silently. An existing file is only parsed and nothing is read
		/// from it, so the only effect is an error message when parsing fails.
		/// </summary>
		public void LoadSettings(string fileName)
		{
			if (!File.Exists(fileName))
				return;
			var xmlDocument = new XmlDocument();
			try
			{
				xmlDocument.Load(fileName);
			}
			catch (Exception ex)
			{
				Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, ex);
			}
		}

		/// <summary>
		/// Overwrites the file with an XML declaration and an empty root element.
		/// </summary>
		public void SaveSettings(string fileName)
		{
			var xmlDocument = new XmlDocument();
			try
			{
				xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));
				XmlElement RootElement = xmlDocument.CreateElement(RootTagName);
				xmlDocument.AppendChild(RootElement);
				xmlDocument.Save(fileName);
			}
			catch (Exception ex)
			{
				Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, ex);
			}
		}

		#endregion

		#region Обновление тестового комплекта

		/// <summary>
		/// Detaching first keeps the handler from being attached twice, because InitializeConfig
		/// attaches it again and restarts the diagnostic.
		/// </summary>
		public void UpdateConfig(Terminal terminal, Melrevio.CZGLib.CZG.CzgConfigBase newconfig)
		{
			terminal.DSPDiagnostic.CompleteHandler -= DSPDiagnostic_CompleteHandler;
			InitializeConfig(terminal, newconfig as Melrevio.CZGLib.CZG.CZGConfig);
		}

		#endregion

		#region Инициализация формы

		private void InitializeForm()
		{
			// Runs from the constructor with the default of 24 columns, and again when Term is
			// assigned so the column count follows the terminal's CountSamples.
			dataGridView.ColumnCount = SamplesCount;
			// 23 rows: 20 section rows, the minimum-time row (20), the separator (21) and the
			// interrupt row (22).
			dataGridView.RowCount = 23;
			dataGridView.Rows[dataGridView.RowCount - 2].Height = 3;
			dataGridView.Rows[dataGridView.RowCount - 2].DefaultCellStyle.BackColor = Color.Black;
			for (int i = 0; i < SamplesCount; i++)
			{
				dataGridView.Columns[i].HeaderCell.Value = i.ToString();
				dataGridView.Columns[i].Width = 50;
			}
			dataGridView.Rows[dataGridView.RowCount - 3].Height = 50;
			dataGridView.Rows[dataGridView.RowCount - 1].Height = 50;
			dataGridView.Rows[dataGridView.RowCount - 3].HeaderCell.Value =
				Properties.Resources.DSPDiagnosticForm_InitializeForm_Остаток_времени_на_выборке_мин_;
			dataGridView.Rows[dataGridView.RowCount - 1].HeaderCell.Value =
				Properties.Resources.DSPDiagnosticForm_InitializeForm_Время__затраченное_на_прерывания;
			foreach (DataGridViewColumn column in dataGridView.Columns)
				column.SortMode = DataGridViewColumnSortMode.NotSortable;
		}

		/// <summary>
		/// Needs at least AreaCount entries in ProgramSectionList and the rows created by
		/// InitializeForm. Each row height is fitted to its header text.
		/// </summary>
		private void InitializeConfig(Terminal terminal, Melrevio.CZGLib.CZG.CZGConfig config)
		{
			for (int i = 0; i < AreaCount; i++)
			{
				dataGridView.Rows[i].HeaderCell.Value = Term.Config91.LZGConfig.ProgramSectionList[i].Name;
				dataGridView.Rows[i].Height = dataGridView.Rows[i].HeaderCell.PreferredSize.Height;
			}
			terminal.DSPDiagnostic.CompleteHandler += DSPDiagnostic_CompleteHandler;
			terminal.DSPDiagnostic.Run();
		}

		#endregion

		#region Обработчики событий

		private void DSPDiagnostic_CompleteHandler(object sender, EventArgs e)
		{
			var DSPDiagnostic = sender as DSPDiagnostic;
			if (DSPDiagnostic != null)
				if (Term.Config91 != null && Term.Config91.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.4")
				{
					// Converts raw counts with CNTx_Scale / CpuFreq. For example, with a scale of
					// 1000, a CpuFreq of 200000000 and a label of 400000, the cell shows 400000 ×
					// 5e-6 = "2.000".
					double scale = 1.0 * DSPDiagnostic.NInt.CNTx_Scale / DSPDiagnostic.NInt.CpuFreq;
					double tmr = 0.0;

                    for (int i = 0; i < AreaCount; i++)
                    {
                        for (int j = 0; j < SamplesCount; j++)
                        {
                            dataGridView.Rows[i].Cells[j].Value = string.Format("{0:F3}", Math.Abs(DSPDiagnostic.TimeLabels[i, j] * scale));
						}
					}
					for (int i = 0; i < SamplesCount; i++)
						dataGridView.Rows[AreaCount].Cells[i].Value = string.Format("{0:F3}",
							DSPDiagnostic.MinTimes[i]*scale);

					// Interrupt time is InterruptsTime / CpuFreq; only cell 0 is set, because the
					// painter spreads it across row 22.
					tmr = 1.0 * DSPDiagnostic.NInt.InterruptsTime / DSPDiagnostic.NInt.CpuFreq;
					dataGridView.Rows[22].Cells[0].Value = string.Format("{0:F3}", tmr);
				}
				else
				{
					// For older versions, row 0 shows the remaining time, scost minus the first
					// label. The long tmr expression reduces to InterruptsTime / CpuFreq, the same
					// value as the newer branch.
					double scost = 1e+06*DSPDiagnostic.NInt.PerFreq/(2*Term.Config.WorkingFrequency.Frequency);

					double tmr =
						1.0*DSPDiagnostic.NInt.InterruptsTime*DSPDiagnostic.NInt.PerFreq/(2.0*DSPDiagnostic.NInt.CpuFreq)*2.0/
						DSPDiagnostic.NInt.PerFreq;

					double scale = 2.0/DSPDiagnostic.NInt.PerFreq;
					for (int i = 0; i < SamplesCount; i++)
						dataGridView.Rows[0].Cells[i].Value =
							string.Format("{0:F3}", (scost - DSPDiagnostic.TimeLabels[0, i])*scale);
					// Rows 1–13 show the absolute difference between consecutive labels, giving
					// each section's own duration. Rows 14–19 show their labels scaled directly.
					for (int j = 1; j < 14; j++)
						for (int i = 0; i < SamplesCount; i++)
							dataGridView.Rows[j].Cells[i].Value =
								string.Format("{0:F3}", Math.Abs((DSPDiagnostic.TimeLabels[j - 1, i] - DSPDiagnostic.TimeLabels[j, i])*scale));

                    for (int j = 14; j < AreaCount; j++)
						for (int i = 0; i < SamplesCount; i++)
							dataGridView.Rows[j].Cells[i].Value = string.Format("{0:F3}",
								Math.Abs(DSPDiagnostic.TimeLabels[j, i]*scale));
					for (int i = 0; i < SamplesCount; i++)
						dataGridView.Rows[AreaCount].Cells[i].Value = string.Format("{0:F3}",
							DSPDiagnostic.MinTimes[i]*scale);
					dataGridView.Rows[22].Cells[0].Value = string.Format("{0:F3}", tmr);
				}
			// Runs even when the sender is not a DSPDiagnostic, so the merged row is repainted in
			// every case.
			dataGridView.Invalidate();
		}

		/// <summary>
		/// Unsubscribing before Stop keeps a late completion from writing into a closing grid.
		/// </summary>
		private void DSPDiagnosticForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			Term.DSPDiagnostic.CompleteHandler -= DSPDiagnostic_CompleteHandler;
			Term.DSPDiagnostic.Stop();
			SaveSettings(FormSettingsFileName);
		}

		#endregion

		private void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// The top-left corner cell is split by a diagonal line, with one resource string
			// right-aligned at the top and the section-name caption at the bottom left.
			if ((e.ColumnIndex == -1) && (e.RowIndex == -1))
			{
				e.Paint(e.CellBounds, DataGridViewPaintParts.All);
				using (var p = new Pen(dataGridView.GridColor))
					e.Graphics.DrawLine(p, e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Right, e.CellBounds.Bottom);
				string s;
				SizeF sz;
				s = Properties.Resources.DSPDiagnosticForm_dataGridView_CellPainting_;
				sz = e.Graphics.MeasureString(s, e.CellStyle.Font);
				e.Graphics.DrawString(s, e.CellStyle.Font, Brushes.Black, e.CellBounds.Left + e.CellBounds.Width - sz.Width - 1,
					2);
				s = Properties.Resources.DSPDiagnosticForm_dataGridView_CellPainting_Имя_участка;
				sz = e.Graphics.MeasureString(s, e.CellStyle.Font);
				e.Graphics.DrawString(s, e.CellStyle.Font, Brushes.Black, 2, e.CellBounds.Bottom - sz.Height - 1);
				e.Handled = true;
				return;
			}

			// Every cell of row 22 paints the same strip across the whole row from cell 0's value,
			// so the row looks like one merged cell. w sums the displayed widths of the columns,
			// and columns scrolled out of view add nothing.
			if ((e.RowIndex == 22) && (e.ColumnIndex >= 0))
			{
				int w = 0;
				for (int i = 0; i < dataGridView.ColumnCount; i++)
					w = w + dataGridView.GetCellDisplayRectangle(i, e.RowIndex, false)
						.Width;

				Rectangle cellRect = new Rectangle(dataGridView.RowHeadersWidth, e.CellBounds.Top, w, e.CellBounds.Height - 1);
				// An empty cell becomes 0 and is formatted as "0.000". A stored string passes
				// through the format unchanged.
				var value = dataGridView.Rows[22].Cells[0].Value ?? 0;
				string v = String.Format("{0:F3}", value);
				SizeF sz = e.Graphics.MeasureString(v, e.CellStyle.Font);
				using (var p = new Pen(dataGridView.GridColor))
				{
					e.Graphics.FillRectangle(Brushes.White, dataGridView.RowHeadersWidth, e.CellBounds.Top, w,
						e.CellBounds.Height - 2);
					e.Graphics.DrawRectangle(p, cellRect);
					e.Graphics.DrawString(v, e.CellStyle.Font, Brushes.Black, (w - sz.Width + dataGridView.RowHeadersWidth)/2,
						e.CellBounds.Top + (e.CellBounds.Height - sz.Height)/2);
				}
				e.Handled = true;
				return;
			}

			// All other cells use default painting.
			e.Handled = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The grid is read-only and cannot add or delete rows, its header sizes are fixed, and
		/// both event handlers the form relies on are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DSPDiagnosticForm));
			this.dataGridView = new DataGridView();
			((ISupportInitialize)(this.dataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView
			// 
			resources.ApplyResources(this.dataGridView, "dataGridView");
			this.dataGridView.AllowUserToAddRows = false;
			this.dataGridView.AllowUserToDeleteRows = false;
			this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dataGridView.EnableHeadersVisualStyles = false;
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.ReadOnly = true;
			this.dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dataGridView.CellPainting += new DataGridViewCellPaintingEventHandler(this.dataGridView_CellPainting);
			// 
			// DSPDiagnosticForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.dataGridView);
			this.Name = "DSPDiagnosticForm";
			this.FormClosing += new FormClosingEventHandler(this.DSPDiagnosticForm_FormClosing);
			((ISupportInitialize)(this.dataGridView)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
