/*
 * Opens, closes and saves configuration documents for the main window, and drives the status-bar
 * progress display and the report menu actions. OpenDocument checks the file's version against the
 * registry and the host type, asks the user for open options, then loads or upgrades the document
 * through a factory. If the config must be kept as an archive, it repacks the file before
 * registering the document in _openedDocuments and the project tree. prevConfigs holds a
 * pre-upgrade copy keyed by file name: OpenDocument rekeys it when the file becomes an archive,
 * and CloseDocument uses it both to decide whether to prompt and to restore the old config when
 * changes are discarded. The progress methods marshal through Invoke and are meant to be paired
 * Begin/End; the report handlers start asynchronous generators whose completion callbacks end the
 * progress display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CzgServices.Reports;
using Melrevio.CzgServices.Reports_v6;
using Melrevio.CzgServices.Reports_v6.ModbusDataDescription;
using Melrevio.CZGGenerator.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGForms;
using LogicEditor;
using LogicEditor.Graph;
using NLog;
using WeifenLuo.WinFormsUI.Docking;
using System.Xml;
using XmlElement = System.Xml.XmlElement;
using LogicEditor.Graph.LogicElements;

namespace Melrevio.CZGGenerator {
	/// <summary>
	/// Главная форма CZGGenerator, описывающая его главное окно
	/// </summary>
	public partial class MainForm : Form, ICzgDocumentHostApplication {

		/// <summary>
		/// Выполняет открытие документа *.czg (частичную или полную загрузку)
		/// и добавляет документ в список открытых документов.
		/// </summary>
		/// <param name="fileName">Имя файла конфигурации *.czg</param>
		/// <exception cref="ArgumentNullException"><paramref name="fileName" /> is <see langword="null" />.</exception>
		/// <exception cref="FileNotFoundException">Ошибка открытия CZG-файла.Файл не найден.</exception>
		public ICzgDocument OpenDocument(string fileName) {
			// The null check comes before File.Exists, which returns false for null and would
			// otherwise turn a null argument into a misleading not-found error.
			if (fileName == null) throw new ArgumentNullException("fileName");
			if (!File.Exists(fileName))
				throw new FileNotFoundException(
					string.Format(CultureInfo.CurrentCulture, Resources.MainForm_OpenDocument_Ошибка_открытия_CZG_файла__0___файл_не_найден_,
								  fileName));
			// The version is read from the file header before any full load. Unsupported versions
			// are rejected, and so are 100-series configs unless the host is CzgAdmin. The splash
			// screen is closed and the form shown before the exception is thrown.
			CZGVersion version = CZGLib.CZG.CzgConfigBase.GetConfigCzgVersion(fileName);
			bool versionSupported = CZGVersionsRegistry.CzgVersionSupported(version);
			if (versionSupported == false || (version.IsSeries100() && this.HostApplicationType != HostApplicationType.CzgAdmin)) {
				CloseSplashScreen();
				this.Show();
				throw new Exception(
					(versionSupported == false
						 ? String.Format(Resources.MainForm_OpenDocument_Версия_CZG_не_поддерживается__, version)
						 : String.Format(Resources.VersionNotSupportedByLicense, version)) + "\n"
					);
			}
			var targetConfigType = CZGLib.CZG.CzgConfigBase.GetCzgFileConfigType(fileName);
			var configAdvVersion = CZGLib.CZG.CzgConfigBase.GetConfigAdvVersion(fileName);
			var targetAdvVersion = configAdvVersion;
			var isCzgVersion_410plus = version >= "4.1.0.0";
			var configLanguage = CZGLib.CZG.CzgConfigBase.GetConfigLanguage(fileName);
			if (isCzgVersion_410plus)
				configLanguage = Thread.CurrentThread.CurrentUICulture.Name.StartsWith("en")
									 ? CzgConfigLanguage.English
									 : Thread.CurrentThread.CurrentUICulture.Name.StartsWith("es")
											 ? CzgConfigLanguage.Spanish
											 : CzgConfigLanguage.Russian;
			// An unknown language read from an older file falls back to Russian.
			// flexConfigLanguage starts equal to it and may be overridden by the options dialog.
			if (configLanguage == CzgConfigLanguage.UnknownLanguage) configLanguage = CzgConfigLanguage.Russian;
			var flexConfigLanguage = configLanguage;
			bool isLoadMnemoFile = false;
			var mnemoFilePath = String.Empty;
			CloseSplashScreen();
			this.Show();
			// Only these host types get the options dialog. Other hosts keep targetAdvVersion
			// equal to configAdvVersion, so the upgrade branch below is never taken and no mnemo
			// file is loaded.
			if (HostApplicationType.In(
				HostApplicationType.CzgFull
				, HostApplicationType.CzgGenerator
				, HostApplicationType.CzgAdmin
				, HostApplicationType.CzgConfigurators)) {
				using (var czgConfigOpenOptionsForm = new CZGConfigOpenOptionsForm()) {
					czgConfigOpenOptionsForm.HostApplicationType = HostApplicationType;
					// The companion file name stored in the config is resolved relative to the
					// config's directory, and the dialog is told only whether that file exists.
					// Path.GetDirectoryName can return null for a root path, hence the fallback to
					// an empty string.
					var dzgFileName = CzgConfigBase.GetDzgFileName(fileName);
					bool checkDzgFileExists = false;
					if (!String.IsNullOrEmpty(dzgFileName)) {
						dzgFileName = Path.Combine(Path.GetDirectoryName(fileName) ?? String.Empty, dzgFileName);
						checkDzgFileExists = File.Exists(dzgFileName);
					}
					// A false result means the user cancelled. OpenDocument then returns null
					// without loading anything, so callers must handle a null document.
					if (czgConfigOpenOptionsForm.Execute(fileName, checkDzgFileExists, configLanguage, targetConfigType, configAdvVersion,
														 isCzgVersion_410plus, version) == false) return null;
					targetAdvVersion = czgConfigOpenOptionsForm.TargetAdvVersion;
					targetConfigType = czgConfigOpenOptionsForm.TargetConfigType;
					flexConfigLanguage = czgConfigOpenOptionsForm.ConfigLanguage;
					mnemoFilePath = czgConfigOpenOptionsForm.LzgFilePath;
					isLoadMnemoFile = czgConfigOpenOptionsForm.IsLoadDzg;
				}
				// Repaints the form once the dialog has closed, before the long load begins.
				Update();
			}
			// Case-insensitive comparison of the extension. When an archive is opened, its bitmaps
			// are first extracted into a freshly created temp folder.
			bool arhIsReceived = string.Compare(Features.ArhFileExtension, Path.GetExtension(fileName), true) == 0;
			var tempFolder = Common.Common.CreateTempDir(Globals.TempDir);
			if (arhIsReceived)
				UnpackingMnemoFilesFromArh(fileName, tempFolder);
			// Progress is shown for the whole load. The finally block ends it even if opening or
			// repacking throws.
			BeginProcessProgressShowing();
			CzgDocumentBase czgDocument;
			try {
				// An upgrade happens only when the chosen adv version is higher than the file's,
				// for example file 3 and target 5. The un-upgraded config is loaded separately and
				// stored in prevConfigs under fileName so that closing without saving can restore
				// it.
				if (configAdvVersion < targetAdvVersion) {
					CzgConfigFactory czgConfigFactory = new CzgConfigFactory();
					prevConfigs[fileName] = czgConfigFactory.OpenWithLatestLzg(fileName, flexConfigLanguage, isLoadMnemoFile, mnemoFilePath, tempFolder);
					czgDocument = _czgDocumentFactory.OpenWithUpgrading(fileName, flexConfigLanguage, targetConfigType, targetAdvVersion, isLoadMnemoFile,
																		mnemoFilePath, tempFolder);
				}
				else
					czgDocument = _czgDocumentFactory.Open(fileName, flexConfigLanguage, isLoadMnemoFile, mnemoFilePath, tempFolder);
				czgDocument.CzgConfig.OldAdvVersion = configAdvVersion;
				if (czgDocument.CzgConfig.CzgVersion < "4.1.0.0") czgDocument.CzgConfig.ConfigLanguage = flexConfigLanguage;
				// Logic elements that failed to load are reported as an error with their count.
				if (czgDocument.LogicScheme != null && czgDocument.LogicScheme.NotLoadedElementCount > 0)
					LogErrorFormat(Resources.MainForm_OpenDocument_При_загрузке_схемы_логики_не_удалось_загрузить__0__элемент_ов___Эти_элементы_были_удалены_,
						czgDocument.LogicScheme.NotLoadedElementCount);
				// Converts a non-archive input into an archive when the config requires one. The
				// archive takes the source's name with the archive extension in the same
				// directory, and any existing archive is backed up and deleted before files are
				// added.
				if (ConfigMustBeSavedAsArh(czgDocument.CzgConfig) && arhIsReceived == false) {
					var fileNameArh = Path.Combine(Path.GetDirectoryName(fileName) ?? String.Empty,
												   Path.GetFileNameWithoutExtension(fileName) + Features.ArhFileExtension);
					BackupFile(fileNameArh);
					if (File.Exists(fileNameArh))
						File.Delete(fileNameArh);
					// The list always starts with the source file. Each companion file is added
					// only if its name is known, the version gate passes and the file exists on
					// disk.
					List<string> archiveFiles = new List<string>() { fileName };
					var logicFileName = CZGLib.CZG.CzgConfigBase.GetLogicFileName(fileName);
					if (!String.IsNullOrEmpty(logicFileName)) {
						logicFileName = Path.Combine(Path.GetDirectoryName(fileName) ?? String.Empty, logicFileName);
						if (File.Exists(logicFileName))
							archiveFiles.Add(logicFileName);
					}
					var pathMnemoDisp = Path.Combine(Path.GetDirectoryName(fileNameArh), "lcd_disp");
					if (czgDocument.CzgConfig.CzgVersion >= "4.4.0.0" && Directory.Exists(pathMnemoDisp)) {
						ArhFile.AddFolderToArh(pathMnemoDisp, "lcd_disp", fileNameArh);
						Common.Common.DirectoryCopy(pathMnemoDisp, czgDocument.CzgConfig.MnemoElementsDirectory, false, true);
					}
					// The name from the file header is preferred, and the loaded project's name is
					// used when the header gives none. The model and scheme file names below
					// follow the same pattern.
					var flexFileName = string.IsNullOrEmpty(CzgConfigBase.GetFlexFileName(fileName))
										   ? czgDocument.CzgConfig.Project.LogicFile.FlexFileName
										   : CzgConfigBase.GetFlexFileName(fileName);
					if (czgDocument.CzgConfig.CzgVersion >= "4.4.0.1" && !String.IsNullOrEmpty(flexFileName)) {
						flexFileName = Path.Combine(Path.GetDirectoryName(fileName) ?? String.Empty, flexFileName);
						if (File.Exists(flexFileName))
							archiveFiles.Add(flexFileName);
					}
					var model61850fileName = string.IsNullOrEmpty(CzgConfigBase.GetModel61850FileName(fileName))
												 ? czgDocument.CzgConfig.Project.Iec61850ModelFileName
												 : CzgConfigBase.GetModel61850FileName(fileName);
					if (czgDocument.CzgConfig.CzgVersion >= "4.5.0.7" && !String.IsNullOrEmpty(model61850fileName)) {
						model61850fileName = Path.Combine(Path.GetDirectoryName(fileName) ?? String.Empty, model61850fileName);
						if (File.Exists(model61850fileName))
							archiveFiles.Add(model61850fileName);
					}
					var logicSchemeFileName = string.IsNullOrEmpty(CzgConfigBase.GetLogicSchemeFileName(fileName))
												  ? czgDocument.CzgConfig.Project.LogicFile.SchemeFileName
												  : CzgConfigBase.GetLogicSchemeFileName(fileName);
					if (czgDocument.CzgConfig.CzgVersion >= "4.5.0.8" && !String.IsNullOrEmpty(logicSchemeFileName)) {
						logicSchemeFileName = Path.Combine(Path.GetDirectoryName(fileName) ?? String.Empty, logicSchemeFileName);
						if (File.Exists(logicSchemeFileName))
							archiveFiles.Add(logicSchemeFileName);
					}
					if (version >= "4.5.0.9" && version != "5.0.0.0" && version != "5.0.0.1") {
						string sClassicTxt = Path.Combine(Path.GetDirectoryName(fileName),
														  Path.GetFileNameWithoutExtension(fileName) + Features.Rsx_Xml);
						if (File.Exists(sClassicTxt))
							archiveFiles.Add(sClassicTxt);
					}
					// The archive format comes from the config. The document's FileName is
					// redirected to the archive, so later saves target it.
					ArhFile.AddFilesToArh(archiveFiles, fileNameArh, czgDocument.CzgConfig.GetPreferredArhVersion());
					czgDocument.FileName = fileNameArh;
					// The pre-upgrade copy is rekeyed to the archive name because CloseDocument
					// looks it up by the document's current FileName.
					if (prevConfigs.ContainsKey(fileName)) {
						prevConfigs[fileNameArh] = prevConfigs[fileName];
						prevConfigs.Remove(fileName);
					}
					LogInfoAndNotifyUser(Log, Resources.MainForm_OpenDocument_Выполнено_преобразование_формата_файла_конфигурации__czg____arh__Создан_файл_конфигурации_ + fileNameArh + ".");
				}
				CzgFileSettingsManager.LoadCzgFileSettings(czgDocument.CzgConfig);
			}
			finally {
				EndProcessProgressShowing();
			}
			// The open file is dropped from the recent list; FinalizeClose pushes it back on
			// close. The document is then registered, its first view opened if one exists, and the
			// tree activated.
			RemoveFileNameFromRecentFileList(fileName);
			_openedDocuments.Add(czgDocument);
			_projectTreeFrom.AddDocument(czgDocument, CzgDocumentTreeBuilder.DocumentInfo.OpenDocument);
			var documentView = _projectTreeFrom.GetDocumentFirstView(czgDocument);
			if (documentView.IsNotNull()) czgDocument.OpenDocumentView(documentView);
			_projectTreeFrom.Activate();
			CzgConfig2 czgConfig2 = czgDocument.CzgConfig as CzgConfig2;
			// A CzgConfig2 whose Flash_Param reports changes right after loading triggers a user
			// notification.
			if (czgConfig2 != null && czgConfig2.Soft.Flash_Param.IsChanged) LogInfoAndNotifyUser(Log, Resources.MainForm_OpenDocument_);
			VerifyConfig(czgDocument.CzgConfig);
			// AcceptChanges is called last, after the open-time changes such as OldAdvVersion and
			// language have been applied.
			czgDocument.CzgConfig.AcceptChanges();
			return czgDocument;
		}

		/// <summary>
		/// Закрывает текущую активную конфигурацию.
		/// </summary>
		public void CloseCurrentDocument() {
			// Falls back to the first opened document when none is active. It does nothing when no
			// documents are open.
			var docToClose = ActiveDocument ?? _openedDocuments.FirstOrDefault();
			if (docToClose != null) CloseDocument(docToClose);
		}

		/// <summary>
		/// Закрывает конфигурацию
		/// </summary>
		/// <param name="czgDoc">Документ конфигурации</param>
		/// <returns><c>true</c> - если документ успешно закрыт; иначе <c>false</c> - если произошла ошибка</returns>
		public bool CloseDocument(ICzgDocument czgDoc) {
			if (czgDoc == null) throw new ArgumentNullException("czgDoc");
			var czgDocFileName = czgDoc.FileName;
			var doc = czgDoc as CzgDocumentBase;
			// For CzgConfig2, a false protect-version check closes the document at once with no
			// save prompt. Other config types default to true and take the normal path.
			bool checkFlag = (czgDoc.CzgConfig as CzgConfig2)?.CheckProtectsVersions(out CzgProtect2[] protects) ?? true;
			if (checkFlag == false) return FinalizeClose(czgDoc, czgDocFileName);
			//closes current window if no changes at all
			if (doc != null) {
				// Only CzgDocumentBase instances can prompt. The prompt appears if the config or
				// either logic view's scheme changed, or if a pre-upgrade copy exists, so an
				// upgraded document counts as unsaved even without edits.
				if (doc.CzgConfig.IsChanged || doc.LogicViewFP.SchemeChanged || doc.LogicViewCP.SchemeChanged || prevConfigs.ContainsKey(czgDoc.FileName)) {
					//запрос сохранения документа в случае закрытия
					switch (MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.MainForm_CloseDocument_, czgDoc.FileName),
											Resources.MainForm_CloseDocument_CZG_генератор__Закрытие_конфигурации_,
											MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning)) {
						case DialogResult.Yes:
							// A failed save cancels the close. InSaveUiUpdate(false) runs on both
							// paths to undo the UI state set by SaveDocument.
							if (!SaveDocument(czgDoc)) {
								InSaveUiUpdate(false);
								return false; //отмена закрытия документа
							}
							InSaveUiUpdate(false);
							break;
						case DialogResult.No:
							// On No, the pre-upgrade config is put back into the document and the
							// copy dropped before the document is finalized.
							if (prevConfigs.ContainsKey(czgDoc.FileName)) {
								czgDoc.UpdateCzgConfig((ICzgConfig)prevConfigs[czgDoc.FileName]);
								prevConfigs.Remove(czgDoc.FileName);
							}
							break;
						case DialogResult.Cancel:
							return false; //отмена закрытия документа
					}
				}
			}
			return FinalizeClose(czgDoc, czgDocFileName);
		}

		/// <summary>
		/// Закрывает документ конфигурации
		/// </summary>
		/// <param name="czgDoc">Документ конфигурации для закрытия</param>
		/// <param name="czgDocFileName">имя файла закрываемого документа</param>
		/// <returns><c>true</c> - если документ успешно закрыт; иначе <c>false</c> - если произошла ошибка</returns>
		private bool FinalizeClose(ICzgDocument czgDoc, string czgDocFileName) {
			// Named documents are pushed back to the recent list. The file name captured before
			// closing is used for the log because czgDoc is closed first.
			if (!czgDoc.IsNoName) PushFileNameToRecentFileList(czgDoc.CzgConfig.FileName);
			_openedDocuments.Remove(czgDoc);
			ProjectTreeFrom.RemoveDocument(czgDoc, CzgDocumentTreeBuilder.DocumentInfo.CloseDocument);
			//удаление временного каталога для медиа-файлов для выбранного документа
			Common.Common.DeleteRecursiveFolder(((CzgConfigBase)(object)czgDoc.CzgConfig).MnemoElementsDirectory, true);
			czgDoc.Close();
			Log.Info(CultureInfo.CurrentCulture, Resources.MainForm_CloseDocument_Конфигурация__0__закрыта, czgDocFileName);
			// Stale verification results are cleared and command availability refreshed. The
			// method always returns true.
			_configVerificationResultForm.ConfigVerificationResult = null;
			UpdateUserCommandsAvailability();
			return true;
		}

		/// <summary>
		/// Сохраняет активную конфигурацию
		/// </summary>
		/// <returns>если конфигурация успешно сохранена - <c>true</c>, иначе <c>false</c></returns>
		public bool SaveDocument(ICzgDocument doc) {
			// The save UI state and progress are set even before the null check. Unnamed documents
			// are delegated to the Save As dialog.
			InSaveUiUpdate(true);
			toolStripProgressBar.Value = 30;
			bool result;
			if (doc == null) throw new ArgumentNullException("doc");
			if (doc.IsNoName) return SaveDocumentAs(doc);
			toolStripProgressBar.Value = 50;
			//запрос подтверждения верификации и логической проверки
			//upd всегда проверяем при сохранении
			if (!VerifyConfigBeforSave(doc.CzgConfig))
				return false;
			toolStripProgressBar.Value = 70;
			// Verification failure or an invalid file name returns false. Otherwise result is set
			// true once the two-argument SaveDocumentAs returns.
			if (!DocumentFileNameIsValid(doc.FileName))
				return false;
			toolStripProgressBar.Value = 90;
			SaveDocumentAs(doc, doc.FileName);
			result = true;
			//Обновляем все текстовые элементы для видов мнемосхемы и диалогов.
			if (ActiveDocumentView?.ViewType == CzgDocumentViewTypes2.MnemoDialogsView)
				ActiveDocumentView.UpdateView();
			return result;
		}

		/// <summary>
		/// Сохраняет в xml активную конфигурацию под выбранным именем
		/// </summary>
		/// <returns>если конфигурация успешно сохранена - <c>true</c>, иначе <c>false</c></returns>
		public bool SaveDocumentAs(ICzgDocument doc) {
			// Verification runs before the file dialog. RequestCzgFileNameForSave fills
			// czgFileName by ref, and a false result means the user cancelled.
			toolStripProgressBar.Value = 30;
			if (doc == null) throw new ArgumentNullException("doc");
			var czgFileName = String.Empty;
			var configMustBeSavedAsArh = ConfigMustBeSavedAsArh(doc.CzgConfig);
			//upd всегда проверяем при сохранении
			if (!VerifyConfigBeforSave(doc.CzgConfig)) return false;
			if (!RequestCzgFileNameForSave(ref czgFileName, configMustBeSavedAsArh, doc.CzgConfig)) return false;
			toolStripProgressBar.Value = 50;
			if (doc.CzgConfig.CzgVersion >= "5.0.0.0") czgFileName = czgFileName.ToLower();
			// The previous file goes to the recent list only if it exists; the new name is removed
			// from the list after saving.
			if (File.Exists(doc.CzgConfig.FileName))
				PushFileNameToRecentFileList(doc.CzgConfig.FileName);
			toolStripProgressBar.Value = 70;
			doc.LogicScheme.SchemeChanged = true;
			if (doc.CzgConfig.CzgVersion >= "4.4.0.0") CalculateTempBuffer((CzgConfig2)doc.CzgConfig, doc.LogicScheme);
			SaveDocumentAs(doc, czgFileName);
			toolStripProgressBar.Value = 90;
			RemoveFileNameFromRecentFileList(czgFileName);
			//Обновляем все текстовые элементы в видах мнемосхемы и диалогов.
			if (ActiveDocumentView?.ViewType == CzgDocumentViewTypes2.MnemoDialogsView)
				ActiveDocumentView.UpdateView();
			return true;
		}

		/// <summary>
		/// Counts BaseOutImpulseTrigger elements, including those inside subsystems, split by
		/// IsFlex. With 3 non-flex and 2 flex triggers it calls Calculate(3, 2); elements of other
		/// types are ignored by OfType.
		/// </summary>
		private static void CalculateTempBuffer(CzgConfig2 czgConfig, MainLogicScheme logicScheme) => czgConfig.TempBufferLE.Calculate(
			logicScheme.GetElementsWithSubsystemElements().Where(elem => !elem.IsFlex).OfType<BaseOutImpulseTrigger>().Count()
			, logicScheme.GetElementsWithSubsystemElements().Where(elem => elem.IsFlex).OfType<BaseOutImpulseTrigger>().Count()
		);

		/// <summary>
		/// Extracts the archive's bitmaps matching the filter, skipping any whose archive path
		/// contains "nemo" (case-sensitive IndexOf). Files are written flat into the unpack folder
		/// by file name only.
		/// </summary>
		private static void UnpackingMnemoFilesFromArh(string arhFileName, string unpackFolder) {
			using (ArhFile arhFile = new ArhFile(arhFileName, ArhVersion.None)) {
				var allBmpInArh = arhFile.GetFiles(Features.AllBmpFilter);
				foreach (string file in allBmpInArh.Where(file => file.IndexOf("nemo") == -1)) {
					arhFile.ExtractFileTo(file, Path.Combine(unpackFolder, Path.GetFileName(file)));
				}
			}
		}

		#region Реализация интерфейса ICzgDocumentHostApplication

		/// <summary>
		/// Показ представления документа
		/// </summary>
		/// <param name="documentView">Представление документа</param>
		public void ShowDocumentView(ICzgDocumentView documentView) => documentView.Show(this.dockPanel);

		/// <summary>
		/// Включает в интерфейс возможность визуального отображения процесса работы
		/// внутри процесса
		/// </summary>
		public void BeginProcessProgressShowing() => this.Invoke(new EventHandler(OnBeginProcessProgressShowing), null, new EventArgs());

		/// <summary>
		/// Включает в интерфейс возможность визуального отображения процесса работы
		/// </summary>
		private void OnBeginProcessProgressShowing(object sender, EventArgs e) {
			// Invoke runs this on the UI thread and blocks the caller until it finishes. Refresh
			// and DoEvents repaint the bar at once because the caller then continues with long
			// work on the same thread.
			UseWaitCursor = true;
			//показывать прогресс загрузку
			toolStripProgressBar.Value = 0;
			toolStripStatusLabel.Text = String.Empty;
			toolStripProgressBar.Visible = true;
			toolStripStatusLabel.Visible = true;
			//перерисовать главное окно
			Refresh();
			Application.DoEvents();
		}

		/// <summary>
		/// Обновляет состояние панели прогресса
		/// </summary>
		/// <param name="progress">Текущий прогресс в процентах от ЗК_</param>
		/// <param name="stateDescription">Описание текущей операции</param>
		public void UpdateProcessProgressShowing(int progress, string stateDescription) {
			// Invoke marshals synchronously to the UI thread, so background report generators can
			// call this. A null description keeps the current label text.
			this.Invoke(
				new ProgressChangedEventHandler(OnUpdateProcessProgressShowing), null
				, new ProgressChangedEventArgs(progress, stateDescription));
		}

		/// <summary>
		/// Обновляет состояние панели прогресса
		/// </summary>
		/// <param name="progress">Текущий прогресс в процентах от ЗК_</param>
		public void UpdateProcessProgressShowing(int progress) {
			// Progress-only overload; the status label keeps its current text.
			UpdateProcessProgressShowing(progress, null);
		}

		private void OnUpdateProcessProgressShowing(object sender, ProgressChangedEventArgs e) {
			// ToolStripProgressBar.Value throws ArgumentOutOfRangeException for values outside its
			// Minimum..Maximum range. DoEvents keeps the window responsive between updates.
			toolStripProgressBar.Value = e.ProgressPercentage;
			if (e.UserState != null) toolStripStatusLabel.Text = (string)e.UserState;
			Application.DoEvents();
		}

		/// <summary>
		/// Производит отключение интерфейса от возможности визуального отображения процесса работы
		/// </summary>
		public void EndProcessProgressShowing() => this.Invoke(new EventHandler(OnEndProcessProgressShowing), null, new EventArgs());

		/// <summary>
		/// Reverses OnBeginProcessProgressShowing: hides and resets the bar and label and restores
		/// the cursor.
		/// </summary>
		private void OnEndProcessProgressShowing(object sender, EventArgs e) {
			//убрать панель для показа прогресса загрузки
			toolStripProgressBar.Visible = false;
			toolStripStatusLabel.Visible = false;
			toolStripProgressBar.Value = 0;
			toolStripStatusLabel.Text = String.Empty;
			UseWaitCursor = false;
		}

		#endregion

		#region Обработчики событий для панели инструментов

		/// <summary>
		/// Does nothing without an active document. The cast throws if the active dock content is
		/// not an ICzgDocumentView, and configs of other types are ignored.
		/// </summary>
		private void mnuItmModBusData_Click(object sender, EventArgs e) {
			if (dockPanel.ActiveDocument == null) return;
			ICzgDocument czgDocument = ((ICzgDocumentView)dockPanel.ActiveDocument).CzgDocument;
			var czgConfig = czgDocument.CzgConfig;
			if (czgConfig is CZGConfig czgConfigV5) {
				// The CZGConfig path asks for report options first. It disables the menu item,
				// which the completion handler below re-enables.
				using (ModBusOpcReportOptionsForm optionsForm = new ModBusOpcReportOptionsForm()) {
					var reportOptions = new ReportOptions();
					if (optionsForm.Execute(reportOptions)) {
						this.mnuItmModBusData.Enabled = false;
						this.BeginProcessProgressShowing();
						this.UpdateProcessProgressShowing(0, Melrevio.Common.Properties.Resources.Melrevio_CZGGenerator_ReportGenerationMessage);
						this._modBusReportGenerator.GenerateReportAsync(czgConfigV5, reportOptions);
					}
				}
			}
			else if (czgConfig is CzgConfig2 czgConfigV6) {
				// The CzgConfig2 path creates a new generator and wires its lambdas on each click.
				// Its completion ends progress and logs errors, and it leaves the menu item
				// untouched because this path never disables it.
				var actionExecutor = new ModbusDataDescriptionReportGenerator();
				actionExecutor.ProgressChanged += (_, le) => UpdateProcessProgressShowing(le.ProgressPercentage, (string)le.UserState);
				actionExecutor.Completed += (_, le) => {
					this.EndProcessProgressShowing();
					if (le.Error != null) {
						LogErrorAndNotifyUser(this.Log, Resources.MainForm_actGenerateProtocol103DataExcelReport_Execute_При_генерации_отчёта_в_Excel_произошла_ошибка_, le.Error);
					}
				};
				this.BeginProcessProgressShowing();
				this.UpdateProcessProgressShowing(0, Resources.MainForm_mnuItmModBusData_Click_Генерация_отчёта_по_данным_для_ModBus____);
				// The report language comes from the common Language parameter.
				actionExecutor.GenerateReportAsync(czgConfigV6, Melrevio.Common.ResourceHelper.GetParameter(CommonParamType.Language).ToString());
			}
		}

		//это обработчики событий от фонового процесса
		[SuppressMessage("Microsoft.Usage", "CA2202:Не удается создать объект через несколько путей выполнения.")]
		private void CZGModBusDataExcelReportGenerator_ProgressChanged(object sender, ProgressChangedEventArgs e) => UpdateProcessProgressShowing(e.ProgressPercentage);

		[SuppressMessage("Microsoft.Usage", "CA2202:Не удается создать объект через несколько путей выполнения.")]
		private void CZGModBusDataExcelReportGenerator_ReportGenerationCompleted(object sender, AsyncCompletedEventArgs e) {
			// Ends progress, shows any error in a message box and re-enables mnuItmModBusData,
			// which the CZGConfig branch disabled before starting.
			EndProcessProgressShowing();
			if (e.Error != null) {
				MessageBox.Show(
					Resources.MainForm_CZGModBusDataExcelReportGenerator_ReportGenerationCompleted_При_генерации_отчёта_произошла_ошибка__ + e.Error.Message,
					Resources.MainForm_CZGModBusDataExcelReportGenerator_ReportGenerationCompleted_CZG_generator__Генерация_отчёта_для_ModBus_, MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			mnuItmModBusData.Enabled = true;
		}

		/// <summary>
		/// Создать отчет OPC v6
		/// </summary>
		private void mnuItmOPCDataReport_v6_Click(object sender, EventArgs e) {
			// Configs that are not CzgConfig2 throw. The generator is created once and reused, and
			// its handlers are subscribed only at creation, so repeated clicks do not stack
			// callbacks.
			if (ActiveDocument.CzgConfig is CzgConfig2 czgConfig) {
				if (_opcDataReportGeneratorV6 == null) {
					_opcDataReportGeneratorV6 = new Melrevio.CzgServices.Reports_v6.OPCDataReportGenerator();
					_opcDataReportGeneratorV6.ProgressChanged += (_, ea) => UpdateProcessProgressShowing(ea.ProgressPercentage, (string)ea.UserState);
					_opcDataReportGeneratorV6.Completed += (_, ea) => {
						EndProcessProgressShowing();
						if (ea.Error != null) {
							LogErrorAndNotifyUser(this.Log, Resources.MainForm_mnuItmOPCDataReport_v6_Click_При_генерации_отчёта_произошла_ошибка, ea.Error);
						}
						this.mnuItmOPCDataReportToolStripMenuItem.Enabled = true;
					};
				}
				// The menu item stays disabled until the Completed handler re-enables it.
				this.mnuItmOPCDataReportToolStripMenuItem.Enabled = false;
				this.BeginProcessProgressShowing();
				this.UpdateProcessProgressShowing(0, Resources.MainForm_actGenerateOPCDataReport);
				_opcDataReportGeneratorV6.GenerateReportAsync(czgConfig, Melrevio.Common.ResourceHelper.GetParameter(CommonParamType.Language).ToString());
			}
			else
				throw new ArgumentNullException("config");
		}

		private void mnuItmOPCXmlReport_v6_ToolStripMenuItem_Click(object sender, EventArgs e) {
			// Configs that are not CzgConfig2 throw before any dialog. Cancelling the save dialog
			// returns before any progress is shown.
			if (!(ActiveDocument.CzgConfig is CzgConfig2 czgConfig)) throw new ArgumentNullException("config");
			string pathFileXml = string.Empty;
			// The default file name is the resource name without its extension.
			using (var saveFileDialog = new SaveFileDialog { Filter = Features.StringXmlFilter, FileName = Path.GetFileNameWithoutExtension(Resources.ListPCSSignalsXmlName) }) {
				if (saveFileDialog.ShowDialog() != DialogResult.OK) return;
				pathFileXml = saveFileDialog.FileName;
			}
			// Created lazily once, as with the OPC report generator. It disables and re-enables
			// the same OPC menu item.
			if (_opcDataXmlReportGenerator == null) {
				_opcDataXmlReportGenerator = new Melrevio.CzgServices.Reports_v6.OPCDataXmlReportGenerator();
				_opcDataXmlReportGenerator.ProgressChanged += (_, ea) => UpdateProcessProgressShowing(ea.ProgressPercentage, (string)ea.UserState);
				_opcDataXmlReportGenerator.Completed += (_, ea) => {
					EndProcessProgressShowing();
					if (ea.Error != null) {
						LogErrorAndNotifyUser(this.Log, Resources.MainForm_mnuItmOPCDataReport_v6_Click_При_генерации_отчёта_произошла_ошибка, ea.Error);
					}
					this.mnuItmOPCDataReportToolStripMenuItem.Enabled = true;
				};
			}
			// The output path is set on each run before the asynchronous generation starts.
			_opcDataXmlReportGenerator.SetFileName(pathFileXml);
			this.mnuItmOPCDataReportToolStripMenuItem.Enabled = false;
			this.BeginProcessProgressShowing();
			this.UpdateProcessProgressShowing(0, Resources.MainForm_actGenerateOPCDataReport);
			_opcDataXmlReportGenerator.GenerateReportAsync(czgConfig, Melrevio.Common.ResourceHelper.GetParameter(CommonParamType.Language).ToString());
		}

		#endregion

	}
}
