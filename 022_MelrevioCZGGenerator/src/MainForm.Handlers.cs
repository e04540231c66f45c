/*
 * Main-form menu handlers that act on the active document. They generate the setting blank
 * asynchronously into a chosen folder, import IEC 61850 data sets from a CID file and a signal
 * list, export settings to XML, and list the unconnected outputs of the active logic scheme. Each
 * handler returns quietly when there is no suitable active document or the user cancels a dialog.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGGenerator.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.Export;
using Melrevio.CzgServices.Reports_v6;
using LogicEditor;
using LogicEditor.Graph.LogicElements;

namespace Melrevio.CZGGenerator
{
	/// <summary>
	/// Обработчики пунктов меню, которые назначены в конструкторе формы: бланк уставок, импорт наборов
	/// данных МЭК 61850, экспорт уставок в XML и перечень неиспользуемых выходов логики.
	/// </summary>
	public partial class MainForm
	{
		/// <summary>
		/// Сформировать бланк уставок (документ Word) в выбранную папку.
		/// </summary>
		private void settingSheetToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Only CzgConfig2 configurations support the blank; an older configuration or no open
			// document makes the command do nothing.
			if (!(ActiveDocument?.CzgConfig is CzgConfig2 config))
				return;

			var generator = new SettingBlankDocXReportGenerator(config);
			// The handler is attached before generation starts, so completion, whether successful
			// or not, always ends the progress display started further down.
			generator.Completed += (_, ea) =>
			{
				EndProcessProgressShowing();
				if (ea.Error != null)
					LogErrorAndNotifyUser(Log, Resources.MainForm_WhenGeneratingSettingFormError, ea.Error);
			};
			using (var dialog = new FolderBrowserDialog { Description = Resources.MainForm_SpecifyDirectorySavingSettingBlank })
			{
				if (dialog.ShowDialog() != DialogResult.OK)
					return;
				try
				{
					// A folder whose path is too long is reported here, and nothing is generated.
					generator.SaveFolderPath = dialog.SelectedPath;
				}
				catch (PathTooLongException)
				{
					LogErrorAndNotifyUser(Log, Resources.MainForm_PathLong);
					return;
				}
				// An existing blank is overwritten only when the user agrees.
				if (generator.HasBlankFile() &&
					MessageBox.Show(Common.Properties.Resources.SettingBlankExists, Resources.MainForm_ExecuteOpenDocumentCommand_CZG_generator,
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					return;
				// Progress is shown before the asynchronous call and is ended only by the
				// Completed handler.
				BeginProcessProgressShowing();
				// The interface language is passed on as the report language.
				generator.GenerateReportAsync(config, ResourceHelper.GetParameter(CommonParamType.Language).ToString());
			}
		}

		/// <summary>
		/// Импорт наборов данных МЭК 61850 из CID-файла по файлу перечня сигналов.
		/// </summary>
		private void actImportData61850_Execute(object sender, EventArgs e)
		{
			if (!(ActiveDocument?.CzgConfig is CzgConfig2 config))
				return;

			string cidFileName, signalFileName;
			using (var ofd = new OpenFileDialog { Filter = Resources.MainForm_icdfiles })
			{
				if (ofd.ShowDialog() != DialogResult.OK) return;
				cidFileName = ofd.FileName;
			}
			using (var ofd = new OpenFileDialog { Filter = "XML|*.xml" })
			{
				if (ofd.ShowDialog() != DialogResult.OK) return;
				signalFileName = ofd.FileName;
			}

			// The importer logs through a static property, so the form's log is assigned before
			// each import.
			IEC61850DataImporter.Log = Log;
			if (IEC61850DataImporter.ImportDS(config, cidFileName, signalFileName))
			{
				LogInfoFormat(Resources.MainForm_Datasets_imported);
				// The view is refreshed only after a successful import, so the new data sets
				// appear.
				ActiveDocument.UpdateView();
			}
			else
				LogErrorAndNotifyUser(Log, Resources.MainForm_Dataset_import_error + " " + Resources.MainForm_actImportData61850_Execute_See_output_window_for_details);
		}

		/// <summary>
		/// Экспорт уставок конфигурации в XML (обратная операция к ImportXmlMenuItem_Click).
		/// </summary>
		private void ExportXmlMenuItem_Click(object sender, EventArgs e)
		{
			if (ActiveDocument?.CzgConfig == null)
				return;

			using (var saveFileDialog = new SaveFileDialog { Filter = "XML|*.xml", FileName = Path.GetFileNameWithoutExtension(ActiveDocument.FileName) })
			{
				if (saveFileDialog.ShowDialog() != DialogResult.OK)
					return;
				try
				{
					// CzgConfig2 documents go to ExportXml, and any other configuration is cast to
					// CZGConfig for ExportXml100. Any failure, including that cast, is logged and
					// shown in a message box instead of propagating.
					if (ActiveDocument.CzgConfig is CzgConfig2 config2)
						ExportXml.Save(config2, saveFileDialog.FileName);
					else
						ExportXml100.Save((CZGConfig)ActiveDocument.CzgConfig, saveFileDialog.FileName);
					MessageBox.Show(Resources.MainForm_ExportXmlMenuItem_Click_Экспорт_уставок_выполнен_успешно,
									Resources.MainForm_ExecuteOpenDocumentCommand_CZG_generator, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch (Exception ex)
				{
					Log.Error(CultureInfo.CurrentCulture, ex.Message);
					MessageBox.Show(Resources.MainForm_ExportXmlMenuItem_Click_Ошибка_экспорта__Подробности_смотрите_в_окне_вывода_,
									Resources.MainForm_ExecuteOpenDocumentCommand_CZG_generator, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Вывести в окно вывода выходы элементов активной схемы логики (CP), которые никуда не подключены.
		/// </summary>
		private void ToolStripMenuItemUnusedOutputs_Click(object sender, EventArgs e)
		{
			if (!(ActiveDocumentView is LogicSchemeEditor scheme))
				return;

			// Each unconnected output of a LogicalElement yields one line, "element name: output
			// label"; elements of other types are skipped.
			var unusedOutputs = scheme.Elements.OfType<LogicalElement>()
				.SelectMany(element => element.Outputs.Where(output => !output.Connected).Select(output => element.Name + ": " + output.Label))
				.ToList();
			// The count line is written first, followed by one line per output.
			OutputForm.WriteLine(string.Format(CultureInfo.CurrentCulture, Resources.MainForm_UnusedOutputs, unusedOutputs.Count));
			unusedOutputs.ForEach(OutputForm.WriteLine);
			OutputForm.Show();
		}
	}
}
