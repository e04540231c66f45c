/*
 * Menu and action handlers of the main window that act on the active document: importing settings
 * from XML, toggling logging and the logic grid, showing and sorting the project tree, syncing an
 * IEC 61850 data model, hiding FP logic elements and building an IEC 104 XML report in the
 * background. Many handlers branch on whether ActiveDocument.CzgConfig is a CzgConfig2, and the
 * matching _Update handlers show or enable their actions only in that case. Several handlers
 * detach their own event handlers before setting checked states and reattach them afterwards, so
 * that these programmatic changes do not re-enter the handler. The report handlers share the
 * _iec104XmlReportRunning flag and one lazily created generator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGForms;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGGenerator.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.Export;
using Melrevio.CzgServices.Reports_v6;
using LogicElements = LogicEditor.Graph.LogicElements;

namespace Melrevio.CZGGenerator
{
	/// <summary>
	/// Class MainForm.
	/// </summary>
	public partial class MainForm : Form, ICzgDocumentHostApplication
	{
		/// <summary>
		/// Imports settings from a chosen XML file into the active configuration, using ImportXml
		/// for a CzgConfig2 and ImportXml100 otherwise. A configuration of any other type fails the
		/// cast to CZGConfig, and that exception is handled by the catch block.
		/// </summary>
		void ImportXmlMenuItem_Click(object sender, EventArgs e)
		{
			var openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "XML|*.xml";

			// Cancelling the dialog returns before any import is attempted or the view is
			// refreshed.
			if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;
			try
			{
				List<string> errors = ActiveDocument.CzgConfig is CzgConfig2
										? ImportXml.Import((CzgConfig2)ActiveDocument.CzgConfig, openFileDialog.FileName)
										: ImportXml100.Import((CZGConfig)ActiveDocument.CzgConfig, openFileDialog.FileName);

				// Each error string returned by the import is logged on its own line; an empty
				// list counts as success.
				foreach (var err in errors)
					Log.Error(CultureInfo.CurrentCulture, err);

				if (errors.Any())
					MessageBox.Show(Resources.MainForm_ImportXmlMenuItem_Click_Ошибка_импорта__Подробности_смотрите_в_окне_вывода_,
									Resources.MainForm_ExecuteOpenDocumentCommand_CZG_generator, MessageBoxButtons.OK,
									MessageBoxIcon.Error);
				else
					MessageBox.Show(Resources.MainForm_ImportXmlMenuItem_Click_Импорт_уставок_выполнен_успешно,
									Resources.MainForm_ExecuteOpenDocumentCommand_CZG_generator, MessageBoxButtons.OK,
									MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				Log.Error(CultureInfo.CurrentCulture, ex.Message);
				MessageBox.Show(Resources.MainForm_ImportXmlMenuItem_Click_Ошибка_импорта__Подробности_смотрите_в_окне_вывода_,
								Resources.MainForm_ExecuteOpenDocumentCommand_CZG_generator, MessageBoxButtons.OK,
								MessageBoxIcon.Error);
			}

			// Runs after success, after reported errors and after a caught exception.
			ActiveDocument.UpdateView();
		}

		///<summary>Обработчик для реакции на изменение наличия протоколов в списке последовательных протоколов (пока с точностью до типа, т.е. IEC103 мастер;
		///потом надо разбираться индивидуально)
		///</summary>
		public void SerialProtocolListChanged(object sender, EventArgs args)
		{
			// The sender is the protocol list, and Owner.Owner walks two levels up from it; if
			// that object is not a CzgDocumentBase, nothing is closed.
			var config = ((CzgSerialProtocolList)sender).Owner.Owner;

			var cdb = config as CzgDocumentBase;
			if(cdb!=null)
			{
				// The IEC 103 master view is found by its title and closed on every list change,
				// whichever protocol was added or removed.
				var masterWindow = cdb.OpenedDocumentViews.FirstOrDefault(view => view.ViewName.Equals(Resources.Iec103MasterTitle));
				if(masterWindow != null)
					masterWindow.Close();

				// обработка появления/исчезновения ДДТSensor-протокола - закрытие соотв. документа, если есть
				var ddtSensors = cdb.OpenedDocumentViews.OfType<DDTSensorsView>().FirstOrDefault();
				// The sensors view is closed only when no CzgDDTSensorProtocol remains in its
				// configuration's serial protocols.
				if(ddtSensors != null && !ddtSensors.CZGConfig.SerialProtocols.Any(x => x is CzgDDTSensorProtocol))
					ddtSensors.Close();
			}
		}

		private void SettingsMode_Values_Click(object sender, EventArgs e)
		{
			// The clicked item's Tag chooses the mode: "1" shows values, and any other tag hides
			// them.
			bool valuesVisible = (((ToolStripMenuItem)sender).Tag).Equals("1");
			ResourceHelper.SetParameter(CommonParamType.PrimaryDisplayMode, valuesVisible);
			UpdateToolsSettingsDisplayMode(valuesVisible);
		}

		private void toolStripMenuItem16_Click(object sender, EventArgs e)
		{
			_sclFileForm.Show();
		}

		private void actEnterLog_Execute(object sender, EventArgs e)
		{
			// Keeps the field, the user settings (persisted by Save) and the shared parameter
			// store in agreement with the action's checked state.
			_isLogging = Settings.Default.IsLogging = actEnterLog.Checked;
			Settings.Default.Save();
			ResourceHelper.SetParameter(CommonParamType.IsLogging, actEnterLog.Checked, true);
		}

		/// <summary>
		/// The action is enabled only while a document is active.
		/// </summary>
		private void actEnterLog_Update(object sender, EventArgs e)
		{
			((Crad.Windows.Forms.Actions.Action)sender).Enabled = ActiveDocument != null;
		}

		private void actOnOffGrid_Execute(object sender, EventArgs e)
		{
			// Publishes the new checked state through a shared static handler, with the bool
			// passed as the sender; nothing happens if no handler is attached.
			Melrevio.Common.Common.LogicGridUseChangeHandler?.Invoke(this.tsMenuOnOffGrid.Checked, null);
		}

		/// <summary>
		/// Обработчик события загрузки (первоначальная прорисовка) сетки в выбранной логической матрице
		/// </summary>
		/// <param name="sender">Параметр используется типом bool, определяющим признак наличия сетки</param>
		private void OnLogicGridLoad(object sender, EventArgs e)
		{
			// This is the reverse path: the logic view reports whether its grid exists by passing
			// a bool as the sender, and any other sender is ignored.
			if (sender is bool isGridExist) tsMenuOnOffGrid.Checked = isGridExist;
		}

		private void actOnOffGrid_Update(object sender, EventArgs e)
		{
			((Crad.Windows.Forms.Actions.Action)sender).Enabled = ActiveDocument != null;
		}

		/// <summary>
		/// Re-reads the license on each tick and compares the host application type before and
		/// after. Only a change in that type triggers a refresh of every open document, the active
		/// view, the library form, command availability and the caption.
		/// </summary>
		private void tmrLicenseUpdater_Tick(object sender, EventArgs e)
		{
			var typeHost = HostApplicationType;
			InitLicense(false, false);

			if (typeHost != HostApplicationType)
			{
				_openedDocuments.ForEach(x => x.UpdateView());
				if (activeDocumentView != null)
					OnDocumentViewActivated(activeDocumentView);
				LibraryForm.UpdateView();
				UpdateUserCommandsAvailability();
				UpdateFormCaption();
			}
		}

		private void ToolStripMenuItemConfigsLibrary_Click(object sender, EventArgs e)
		{
			// On OK, the deletions are applied before the additions. The log receives the whole
			// exception, while the user sees only its message.
			using (var form = new ConfigsLibraryEditForm(ConfigsLibrary.GetInstance()))
			{
				if (form.ShowDialog() == DialogResult.OK)
					try
					{
						ConfigsLibrary.GetInstance().Remove(form.ViewModel.GetDeleteConfigsLibrary());
						ConfigsLibrary.GetInstance().AddNewConfigsLibrary(form.ViewModel.GetNewConfigsLibrary());
					}
					catch (Exception ex)
					{
						Log.Error(string.Format(Resources.ErrorSave0, ex));
						Melrevio.Common.Common.ShowError(string.Format(Resources.ErrorSave0, ex.Message));
					}
			}
		}

		private void окноПроектаToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			// Detaching first keeps the sync of Checked with the tree's visibility from calling
			// Show or Hide.
			miHideShowProjectTree.CheckedChanged -= miHideShowProjectTree_CheckedChanged;  // временно убираю обработку, чтобы не барахталась туда-сюда анимация
			miHideShowProjectTree.Checked = _projectTreeFrom.Visible;  //если панель спрятана - Visible = false
			miHideShowProjectTree.CheckedChanged += miHideShowProjectTree_CheckedChanged;
			}

		private void miHideShowProjectTree_CheckedChanged(object sender, EventArgs e)
		{
			if (miHideShowProjectTree.Checked)
			{
				_projectTreeFrom.Show();
			}
			else
			{
				_projectTreeFrom.Hide();
			}
		}

		/// <summary>
		/// Both sort menu items share this handler. It is removed from both before they are
		/// cleared, so the clearing writes do not recurse, and then the clicked item is checked,
		/// which gives radio-button behaviour.
		/// </summary>
		private void miProjectTreeSortByFuncGroup_CheckedChanged(object sender, EventArgs e)
		{
			miProjectTreeNoSort.CheckedChanged -= miProjectTreeSortByFuncGroup_CheckedChanged;
			miProjectTreeSortByFuncGroup.CheckedChanged -= miProjectTreeSortByFuncGroup_CheckedChanged;

			miProjectTreeSortByFuncGroup.Checked = miProjectTreeNoSort.Checked = false;
			((ToolStripMenuItem)sender).Checked = true;

			miProjectTreeNoSort.CheckedChanged += miProjectTreeSortByFuncGroup_CheckedChanged;
			miProjectTreeSortByFuncGroup.CheckedChanged += miProjectTreeSortByFuncGroup_CheckedChanged;
		}

		private void actNoSortTree_Execute(object sender, EventArgs e)
		{
			// Uses the same detach and reattach pattern for the two actions and also sets the
			// tree's sort mode. A sender that is neither action leaves the states unchanged.
			actNoSortTree.Execute -= actNoSortTree_Execute;
			actSortTreeByFuncGroup.Execute -= actNoSortTree_Execute;

			if (sender == actNoSortTree)
			{
				actSortTreeByFuncGroup.Checked = false;
				actNoSortTree.Checked = true;
				ProjectTreeFrom.SortMode = ProjectTreeSortMode.NoSort;
			}
			else if (sender == actSortTreeByFuncGroup)
			{
				actSortTreeByFuncGroup.Checked = true;
				actNoSortTree.Checked = false;
				ProjectTreeFrom.SortMode = ProjectTreeSortMode.ByFuncGroup;
			}
			actNoSortTree.Execute += actNoSortTree_Execute;
			actSortTreeByFuncGroup.Execute += actNoSortTree_Execute;
		}

		private void mnuItemReports_DropDownOpening(object sender, EventArgs e)
		{
			// For a configuration that is not a CzgConfig2, both items keep their previous state.
			var config = _activeDocument.CzgConfig as CzgConfig2;
			if (config == null)
				return;
			if (config.Iec104ServerSupported())
			{
				// When an IEC 104 server is supported, the old item is hidden and the XML item is
				// shown; the XML item is enabled only while no report is running.
				mnuItem104.Enabled = mnuItem104.Visible = false;
				tsmiIec104ReportInXml.Visible = true;
				tsmiIec104ReportInXml.Enabled = !_iec104XmlReportRunning;
			}
			else
			{
				mnuItem104.Enabled = mnuItem104.Visible = true;
				tsmiIec104ReportInXml.Enabled = tsmiIec104ReportInXml.Visible = false;
			}
		}

		/// <summary>
		/// Set when generation starts and cleared by the generator's Completed callback.
		/// </summary>
		private bool _iec104XmlReportRunning;

		private void tsmiIec104ReportInXml_Click(object sender, EventArgs e)
		{
			var config = ActiveDocument.CzgConfig as CzgConfig2;
			if (config == null)
				throw new ArgumentNullException("config");
			string fileName = string.Empty;
			using (var sfd = new SaveFileDialog
			{
				Filter = Features.StringXmlFilter,
				FileName = Resources.Iec104S_ReportName
			})
			{
				if (sfd.ShowDialog(this) != DialogResult.OK)
					return;
				fileName = sfd.FileName;
			}
			// The generator is created once and reused, and its handlers are attached only at
			// creation, so later runs do not subscribe them again.
			if (_iec104XmlReportGenerator == null)
			{
				_iec104XmlReportGenerator = new Iec104XmlReportGenerator();
				_iec104XmlReportGenerator.ProgressChanged += (s, ea) =>
					UpdateProcessProgressShowing(ea.ProgressPercentage, (string)ea.UserState);
				_iec104XmlReportGenerator.Completed += (s, ea) =>
				{
					EndProcessProgressShowing();
					// An error is logged and reported, and in every case the flag is cleared and
					// the item is enabled again.
					if (ea.Error != null)
					{
						LogErrorAndNotifyUser(Log, Resources.Iec104S_ReportGenerateError, ea.Error);
					}
					_iec104XmlReportRunning = false;
					tsmiIec104ReportInXml.Enabled = true;
				};
			}
			_iec104XmlReportGenerator.SetFileName(fileName);
			// Disabling the item and setting the flag before the asynchronous start prevents a
			// second run until Completed fires.
			tsmiIec104ReportInXml.Enabled = false;
			_iec104XmlReportRunning = true;
			BeginProcessProgressShowing();
			UpdateProcessProgressShowing(0, Resources.Iec104S_ReportGenerating);
			_iec104XmlReportGenerator.GenerateReportAsync(config, ResourceHelper.GetParameter(CommonParamType.Language).ToString());
		}

		private void actionSyncIec61850Model_Execute(object sender, EventArgs e)
		{
			if (!(ActiveDocument.CzgConfig is CzgConfig2 config))
				return;

			// The data model is synced from the configuration first. The open IEC 61850 views are
			// then refreshed, and the info message is shown only if the document is a
			// CzgDocument2.
			config.ConfigIec61850Synchronizer.SyncConfigToDataModel();
			
			var doc = ActiveDocument as CzgDocument2;
			if (doc == null)
				return;

			doc.GetOpenedDocumentView(CzgDocumentViewTypes2.CidModelEditorForm)?.UpdateView();
			doc.GetOpenedDocumentView(CzgDocumentViewTypes2.Iec61850DataSetView)?.UpdateView();
			doc.GetOpenedDocumentView(CzgDocumentViewTypes2.Iec61850ReportBlockView)?.UpdateView();
			doc.GetOpenedDocumentView(CzgDocumentViewTypes2.Iec61850OutGooseSettingsView)?.UpdateView();

			Melrevio.Common.Common.ShowInfo(Resources.SyncUserDataModel);
		}

		private void actionSyncIec61850Model_Update(object sender, EventArgs e)
		{
			// Visible and Enabled are set together from the same condition.
			actionSyncIec61850Model.Visible = actionSyncIec61850Model.Enabled = ActiveDocument?.CzgConfig is CzgConfig2 config && config.IsAuto61850DataModelEnabled();
		}
		
		private void actHideElements_Update(object sender, EventArgs e)
		{
			actHideElements.Visible = actHideElements.Enabled = ActiveDocument?.CzgConfig is CzgConfig2 config && config.SupportedHidingFPLogicElements();
		}

		private void actHideElements_Execute(object sender, EventArgs e)
		{
			// Requires a CzgDocument2 whose LogicViewFP is a LogicViewFP with a non-null element
			// list.
			if (!(ActiveDocument is CzgDocument2 doc) || !(doc.LogicViewFP is LogicViewFP viewFp) || viewFp.Elements == null)
				return;

			var hiddenElement = (viewFp.Elements).OfType<LogicElements.HiddenContainer>().FirstOrDefault();

			using (var dlgHideElements = new SchemeElementsOptions(viewFp.GetElementsVisibility()))
			{
				if (dlgHideElements.ShowDialog() != DialogResult.OK)
					return;
				// Only elements whose visibility changed are applied, and an empty set does
				// nothing. The change runs through ExecuteCommand, with a description listing the
				// changed elements' descriptions separated by ", ".
				var changedElements = dlgHideElements.VisibleChangedElements;
				if (changedElements.IsEmpty())
					return;
				ExecuteCommand(() => viewFp.SetElementsVisibility(changedElements), string.Format(Resources.HideLogicFPElements, string.Join(", ", changedElements.Select(x => x.Item1.ElementDescription).ToArray())));
				doc.GetOpenedDocumentView(CzgDocumentViewTypes2.LogicViewTypeFP)?.UpdateView();
			}
		}

		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit dispose and when it exists; base.Dispose
			// runs in every case.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
