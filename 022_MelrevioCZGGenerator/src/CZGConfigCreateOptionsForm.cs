/*
 * Dialog that collects the options for creating a CZG config: a config type, a version, a language
 * that follows the UI culture, an LZG file path and an optional library config. The constructor
 * fills the combo boxes and looks for LZG files in an "LZG" folder next to the executing assembly.
 * Changing the config type refills the version list, and selecting a version refreshes LzgFilePath
 * and LibraryConfigs. The caller runs Execute and reads the public properties after it returns
 * true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG;
using Melrevio.Common;
using Melrevio.CZGGenerator.Properties;

namespace Melrevio.CZGGenerator
{
	public class CZGConfigCreateOptionsForm : Form
	{
		#region Fields
		private LZGFilesCollectionManager _lzgManager;
		private string _lzgFilePath;
		private List<ConfigLibraryItem> _libraryConfigs;
		#endregion

		#region Properties
		/// <summary>
		/// The constructor preselects this value in the type combo, and only
		/// cmbBxCZGConfigType_SelectionChangeCommitted changes it afterwards.
		/// </summary>
		private CzgConfigType _configType = CzgConfigType.v06_Cf_Target_FreqIndependent;
		public CzgConfigType ConfigType
		{
			get
			{
				return _configType;
			}
		}

		public CzgConfigLanguage ConfigLanguage
		{
			get
			{
				// Matches the culture name by prefix, so "ru-RU" gives Russian, "en-US" gives
				// English and any other culture gives None.
				return Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ru") ? CzgConfigLanguage.Russian :
					Thread.CurrentThread.CurrentUICulture.Name.StartsWith("en") ? CzgConfigLanguage.English : CzgConfigLanguage.None;
			}
		}

		public CZGVersion AdvVersion
		{
			get
			{
				if (comboBoxCoreVersion.SelectedItem == null)
					return CZGVersion.Null;
				// This comparison relies on the enum's declaration order. From that type onward
				// the combo lists core versions, which the registry maps to AdvVersion. Older
				// types list AdvVersion values directly.
				return _configType >= CzgConfigType.v06_Cf_Target_FreqIndependent ? CZGVersionsRegistry.GetAdvVersionByCore(_configType, (CZGVersion)comboBoxCoreVersion.SelectedItem) :
					(CZGVersion)comboBoxCoreVersion.SelectedItem;
			}
		}

		public string LzgFilePath
		{
			get
			{
				return _lzgFilePath;
			}
			set
			{
				_lzgFilePath = value;
				textBoxLzgPath.Text = _lzgFilePath;
				// Moves the caret past the last character of the path.
				textBoxLzgPath.Select(textBoxLzgPath.Text.Length, 0);
			}
		}

		public List<ConfigLibraryItem> LibraryConfigs
		{
			get
			{
				return _libraryConfigs;
			}
			set
			{
				_libraryConfigs = value;
				bool isConfigLibraryAvailable = _libraryConfigs.Any();
				comboBoxLibraryConfigs.Visible = checkBoxHasLibraryConfig.Visible = labelHasLibraryConfig.Visible = isConfigLibraryAvailable;
				// A hidden check box must not keep an earlier tick, or IsConfigLibrary would ask for a
				// library item that is not listed.
				if (!isConfigLibraryAvailable)
					checkBoxHasLibraryConfig.Checked = false;
				// The library combo can be picked from only while the check box is ticked,
				// matching checkBoxHasLibraryConfig_CheckedChanged.
				comboBoxLibraryConfigs.Enabled = checkBoxHasLibraryConfig.Checked;
				comboBoxLibraryConfigs.DataSource = value;
			}
		}

		public bool IsConfigLibrary
		{
			get
			{
				return checkBoxHasLibraryConfig.Checked;
			}
		}

		public string ConfigLibraryFileName
		{
			get
			{
				return ((ConfigLibraryItem)comboBoxLibraryConfigs.SelectedItem).FilePath;
			}
		}
		#endregion

		#region Constructors
		public CZGConfigCreateOptionsForm()
		{
			InitializeComponent();
			MaximizeBox = false;
			MinimizeBox = false;

			cmbBxCZGConfigLanguage.ValueMember = "Language";
			cmbBxCZGConfigLanguage.DisplayMember = "Title";
			cmbBxCZGConfigLanguage.DataSource = Enum.GetValues(typeof(CzgConfigLanguage))
				.Cast<CzgConfigLanguage>()
				.Where(lang => lang != CzgConfigLanguage.None)
				.Select(lang => new CzgConfigLanguagePresenter(lang))
				.ToList();
			// The language is preselected from the UI culture and the combo is then disabled, so
			// ConfigLanguage cannot differ from the culture.
			cmbBxCZGConfigLanguage.SelectedValue = ConfigLanguage;
			cmbBxCZGConfigLanguage.Enabled = false;

			cmbBxCZGConfigType.ValueMember = CzgConfigTypePresenter.FieldName_ConfigType;
			cmbBxCZGConfigType.DisplayMember = CzgConfigTypePresenter.FieldName_Title;
			cmbBxCZGConfigType.DataSource = CZGVersionsRegistry.SupportedConfigTypes
				.Select(configType => new CzgConfigTypePresenter(configType))
				.ToList();
			// Setting SelectedValue in code does not raise SelectionChangeCommitted, so
			// _configType is not reassigned here.
			cmbBxCZGConfigType.SelectedValue = _configType;

			_lzgManager = new LZGFilesCollectionManager(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "LZG"));
			// The version combo is still empty at this point, so AdvVersion is CZGVersion.Null.
			// UpdateAdvVersionsList then selects the first version, which raises
			// comboBoxAdvVersion_SelectedIndexChanged and recomputes the path and the library
			// list.
			LzgFilePath = _lzgManager.GetLatestLzgFilePathByAdv(AdvVersion, ConfigLanguage);

			UpdateAdvVersionsList();
			comboBoxLibraryConfigs.DisplayMember = "Name";
			comboBoxLibraryConfigs.ValueMember = "FilePath";

			tableLayoutPanel1.SetColumnSpan(textBoxLzgPath, 2);
			textBoxLzgPath.Width = 400;
		}
		#endregion

		#region Methods
		public bool Execute()
		{
			return ShowDialog() == DialogResult.OK;
		}

		private void UpdateAdvVersionsList()
		{
			comboBoxCoreVersion.Items.Clear();
			// Duplicates are removed and the list is sorted newest first. For example, versions 3,
			// 5, 5 and 4 become 5, 4, 3, and index 0 selects 5.
			comboBoxCoreVersion.Items.AddRange(_configType >= CzgConfigType.v06_Cf_Target_FreqIndependent ? CZGVersionsRegistry.GetCoreVersonsFor(_configType).Distinct().OrderByDescending(item => item).Select(item => (object)item).ToArray() :
				CZGVersionsRegistry.GetAdvVersionsFor(_configType).Distinct().OrderByDescending(item => item).Select(item => (object)item).ToArray());
			// With no versions the index is -1, and AdvVersion then returns CZGVersion.Null.
			comboBoxCoreVersion.SelectedIndex = comboBoxCoreVersion.Items.Count > 0 ? 0 : -1;
		}

		/// <summary>
		/// Raised only by a user's choice, so the version list is rebuilt only when the type
		/// actually changes.
		/// </summary>
		private void cmbBxCZGConfigType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			CzgConfigType newConfigType = (CzgConfigType)cmbBxCZGConfigType.SelectedValue;
			if (newConfigType != _configType)
			{
				_configType = newConfigType;
				UpdateAdvVersionsList();
			}
		}

		private void comboBoxAdvVersion_SelectedIndexChanged(object sender, EventArgs e)
		{
			LzgFilePath = _lzgManager.GetLatestLzgFilePathByAdv(AdvVersion, ConfigLanguage);
			// Both values are looked up from AdvVersion, so they follow every change of the
			// version selection.
			LibraryConfigs = ConfigsLibrary.GetInstance().GetLibrariesByVersion(AdvVersion);
		}

		private void btnChangePath_Click(object sender, EventArgs e)
		{
			var dialog = new OpenFileDialog()
			{
				Filter = Resources.CZGConfigOpenOptionsForm_btnChangeLZGPath_Click_Files_LZG___lzg
			};
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				LzgFileVersions versions = LZGConfig.ExtractVersionsFromLzgFile(dialog.FileName);
				// The chosen file is accepted only if its config type supports the CZG version for
				// the current AdvVersion and its own AdvVersion equals the selected one. Otherwise
				// an error is shown and LzgFilePath keeps its previous value.
				if (!CZGVersionsRegistry.ConfigTypeSupportCzgVersion(LZGFilesCollectionManager.GetLzgConfigType(versions.LzgVersion),
					CZGVersionsRegistry.GetCzgVersionForAdv(AdvVersion)) || AdvVersion != versions.AdvVersion)
				{
					Common.Common.ShowError(Resources.IncompatibleVersionOfLZGFile);
				}
				else
				{
					LzgFilePath = dialog.FileName;
					btnOK.Focus();
				}
			}
		}

		private void CZGConfigCreateOptionsForm_KeyDown(object sender, KeyEventArgs e)
		{
			// Setting DialogResult on a modal form closes it, so Escape cancels and Enter
			// confirms, the same as the Cancel and OK buttons.
			switch (e.KeyCode)
			{
				case Keys.Escape: 
					{
						DialogResult = DialogResult.Cancel;
						break;
					}
				case Keys.Enter :
					{
						DialogResult = DialogResult.OK;
						break;
					}
			}
		}

		private void CZGConfigCreateOptionsForm_Shown(object sender, EventArgs e)
		{
			this.Focus();
		}

		private void checkBoxHasLibraryConfig_CheckedChanged(object sender, EventArgs e)
		{
			comboBoxLibraryConfigs.Enabled = checkBoxHasLibraryConfig.Checked;
		}

		private void textBoxLzgPath_MouseDown(object sender, MouseEventArgs e)
		{
			// Clicking the read-only path copies it to the clipboard and highlights the box for
			// one second as a sign that the copy happened.
			if (sender is TextBox textBox)
			{
				Clipboard.SetText(textBox.Text);

				// The colours are captured before they are changed, so the timer can restore them.
				var originalBackColor = textBox.BackColor;
				var originalForeColor = textBox.ForeColor;

				var tooltip = new ToolTip();
				tooltip.Show(Resources.Copied, textBox, textBox.Width, textBox.Height - 20, 1000);
				
				textBox.BackColor = Color.LightSkyBlue;
				textBox.ForeColor = Color.Blue;

				var timer = new System.Windows.Forms.Timer
				{
					Interval = 1000
				};

				// A one-shot tick restores the colours, then stops and disposes the timer and the
				// tooltip it used.
				timer.Tick += (s, args) =>
				{
					textBox.BackColor = originalBackColor;
					textBox.ForeColor = originalForeColor;
					timer.Stop();
					tooltip.Dispose();
					timer.Dispose();
				};
				timer.Start();
			}
		}
		#endregion

		#region Designer
		private System.ComponentModel.IContainer components = null;
		private GroupBox groupBox2;
		private Label label2;
		private ComboBox cmbBxCZGConfigLanguage;
		private Label label1;
		private ComboBox cmbBxCZGConfigType;
		private Button btnCancel;
		private Button btnOK;
		private ComboBox comboBoxCoreVersion;
		private Label label3;
		private TextBox textBoxLzgPath;
		private TableLayoutPanel tableLayoutPanel1;
		private Label labelHasLibraryConfig;
		private ComboBox comboBoxLibraryConfigs;
		private Button btnChangePath;
		private Label label4;
		private CheckBox checkBoxHasLibraryConfig;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Places each control in a table cell given as column and row. It also wires the event
		/// handlers and sets OK and Cancel as the form's accept and cancel buttons.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CZGConfigCreateOptionsForm));
			this.groupBox2 = new GroupBox();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.textBoxLzgPath = new TextBox();
			this.btnChangePath = new Button();
			this.label1 = new Label();
			this.label4 = new Label();
			this.cmbBxCZGConfigType = new ComboBox();
			this.label3 = new Label();
			this.cmbBxCZGConfigLanguage = new ComboBox();
			this.label2 = new Label();
			this.comboBoxCoreVersion = new ComboBox();
			this.labelHasLibraryConfig = new Label();
			this.comboBoxLibraryConfigs = new ComboBox();
			this.checkBoxHasLibraryConfig = new CheckBox();
			this.btnCancel = new Button();
			this.btnOK = new Button();
			this.groupBox2.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.tableLayoutPanel1);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.textBoxLzgPath, 0, 6);
			this.tableLayoutPanel1.Controls.Add(this.btnChangePath, 1, 5);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.label4, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.cmbBxCZGConfigType, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.cmbBxCZGConfigLanguage, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.comboBoxCoreVersion, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelHasLibraryConfig, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.comboBoxLibraryConfigs, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.checkBoxHasLibraryConfig, 1, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// textBoxLzgPath
			// 
			resources.ApplyResources(this.textBoxLzgPath, "textBoxLzgPath");
			this.textBoxLzgPath.Name = "textBoxLzgPath";
			this.textBoxLzgPath.ReadOnly = true;
			this.textBoxLzgPath.MouseDown += new MouseEventHandler(this.textBoxLzgPath_MouseDown);
			// 
			// btnChangePath
			// 
			resources.ApplyResources(this.btnChangePath, "btnChangePath");
			this.btnChangePath.Name = "btnChangePath";
			this.btnChangePath.UseVisualStyleBackColor = true;
			this.btnChangePath.Click += new EventHandler(this.btnChangePath_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// cmbBxCZGConfigType
			// 
			resources.ApplyResources(this.cmbBxCZGConfigType, "cmbBxCZGConfigType");
			this.cmbBxCZGConfigType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbBxCZGConfigType.FormattingEnabled = true;
			this.cmbBxCZGConfigType.Name = "cmbBxCZGConfigType";
			this.cmbBxCZGConfigType.SelectionChangeCommitted += new EventHandler(this.cmbBxCZGConfigType_SelectionChangeCommitted);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// cmbBxCZGConfigLanguage
			// 
			resources.ApplyResources(this.cmbBxCZGConfigLanguage, "cmbBxCZGConfigLanguage");
			this.cmbBxCZGConfigLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbBxCZGConfigLanguage.FormattingEnabled = true;
			this.cmbBxCZGConfigLanguage.Items.AddRange(new object[] {
				resources.GetString("cmbBxCZGConfigLanguage.Items"),
				resources.GetString("cmbBxCZGConfigLanguage.Items1"),
				resources.GetString("cmbBxCZGConfigLanguage.Items2")});
			this.cmbBxCZGConfigLanguage.Name = "cmbBxCZGConfigLanguage";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// comboBoxCoreVersion
			// 
			resources.ApplyResources(this.comboBoxCoreVersion, "comboBoxCoreVersion");
			this.comboBoxCoreVersion.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxCoreVersion.FormattingEnabled = true;
			this.comboBoxCoreVersion.Name = "comboBoxCoreVersion";
			this.comboBoxCoreVersion.SelectedIndexChanged += new EventHandler(this.comboBoxAdvVersion_SelectedIndexChanged);
			// 
			// labelHasLibraryConfig
			// 
			resources.ApplyResources(this.labelHasLibraryConfig, "labelHasLibraryConfig");
			this.labelHasLibraryConfig.Name = "labelHasLibraryConfig";
			// 
			// comboBoxLibraryConfigs
			// 
			resources.ApplyResources(this.comboBoxLibraryConfigs, "comboBoxLibraryConfigs");
			this.comboBoxLibraryConfigs.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxLibraryConfigs.FormattingEnabled = true;
			this.comboBoxLibraryConfigs.Name = "comboBoxLibraryConfigs";
			// 
			// checkBoxHasLibraryConfig
			// 
			resources.ApplyResources(this.checkBoxHasLibraryConfig, "checkBoxHasLibraryConfig");
			this.checkBoxHasLibraryConfig.Name = "checkBoxHasLibraryConfig";
			this.checkBoxHasLibraryConfig.UseVisualStyleBackColor = true;
			this.checkBoxHasLibraryConfig.CheckedChanged += new EventHandler(this.checkBoxHasLibraryConfig_CheckedChanged);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// CZGConfigCreateOptionsForm
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Name = "CZGConfigCreateOptionsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Shown += new EventHandler(this.CZGConfigCreateOptionsForm_Shown);
			this.KeyDown += new KeyEventHandler(this.CZGConfigCreateOptionsForm_KeyDown);
			this.groupBox2.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Wraps a language value so the combo can bind ValueMember to Language and DisplayMember
		/// to Title. Title is looked up again on every read.
		/// </summary>
		private class CzgConfigLanguagePresenter
		{
			public const string FieldName_Language = "Language";
			public const string FieldName_Title = "Title";

			public CzgConfigLanguage Language { get; private set; }
			public string Title { get { return CzgConfigLanguageManager.GetLanguageTitle(Language); } }

			public CzgConfigLanguagePresenter(CzgConfigLanguage lang)
			{
				this.Language = lang;
			}
		}

		/// <summary>
		/// Wraps a config type for binding. Its field-name constants are the ones the constructor
		/// uses for ValueMember and DisplayMember.
		/// </summary>
		private class CzgConfigTypePresenter
		{
			public const string FieldName_ConfigType = "ConfigType";
			public const string FieldName_Title = "Title";

			public CzgConfigType ConfigType { get; private set; }
			public string Title { get { return CzgConfigTypeManager.GetCZGConfigTypeTitle(ConfigType); } }

			public CzgConfigTypePresenter(CzgConfigType configType)
			{
				ConfigType = configType;
			}
		}
	}
}
