/*
 * Shows a dialog for choosing one IED name read from a CID file. The constructor that takes a path
 * first builds the designer controls. LoadFile then streams the XML through GetIedNames and turns
 * each name into a RadioButton stacked in panelIEDs. When there is only one name, that button is
 * checked in advance. After the dialog closes through OK or Cancel, both of which set
 * DialogResult, SelectedIedName reads back the checked button's text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using Melrevio.Common;
using Melrevio.CZGLib;
using Melrevio.CZGForms.Properties;

using IEC61850TreeModel;
using IEC61850TreeModel.Enums;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Диалог выбора IED, устройства, из найденных в cid файле
    /// </summary>
    public class CidModelImportForm : Form
    {
        #region Поля и свойства

        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox groupBoxIEDs;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button btnOK;
        private Panel panelIEDs;
        private Button btnCancel;
        private IContainer components = null;

        /// <summary>
        /// Имя выбранного устройства (если в файле найдено одно IED, оно выбирается по умолчанию)
        /// </summary>
        public string SelectedIedName
        {
            get
            {
                // Assumes panelIEDs holds only RadioButtons, as LoadFile adds. It yields null when
                // the file had no usable IED or no button is checked.
                return panelIEDs.Controls.Cast<RadioButton>().FirstOrDefault(b => b.Checked)?.Text;
            }
        }

        #endregion

        #region Конструкторы

        public CidModelImportForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Конструктор формы с загрузкой списка IED из указанного файла
        /// </summary>
        /// <param name="path"></param>
        public CidModelImportForm(string path) : this()
        {
            // Runs after this(), so panelIEDs already exists when the buttons are added.
            LoadFile(path);
        }

        #endregion

        #region Методы

        /// <summary>
        /// Загрузка в форму
        /// </summary>
        private void LoadFile(string path)
        {
            try
            {
                var iedNames = GetIedNames(path);
                // With no names the panel stays empty and SelectedIedName stays null.
                if (!iedNames.Any())
                    return;

                panelIEDs.SuspendLayout();
                var controls = GetRadioButtons(iedNames);
                panelIEDs.Controls.AddRange(controls);
                // A lone IED is checked so the user can confirm with OK at once; with two or more,
                // nothing is preselected.
                if (controls.Length == 1)
                    controls[0].Checked = true;
            }
            catch (Exception e)
            {
                Common.Common.ShowError(Resources.ImportIEDError);
                Common.Common.WriteLogStackTrace(Resources.ImportIEDError, e);
                // Any read or parse failure is shown and logged, and then the form closes instead
                // of offering an empty list.
                Close();
            }
            finally
            {
                panelIEDs.ResumeLayout(true);
            }

        }

        /// <summary>
        /// получение массива радио баттонов для расположения на форме (модель - иед)
        /// </summary>
        /// <param name="iedNames"></param>
        /// <returns></returns>
        private RadioButton[] GetRadioButtons(IList<string> iedNames)
        {
            var radioButtons = new RadioButton[iedNames.Count];
            for (int i = 0; i < iedNames.Count; i++)
            {
                // Buttons stack 25 pixels apart from the top, indented 10 on each side. For
                // example, the third name (i = 2) sits at y = 50.
                var radioButton =
                    new RadioButton
                    {
                        Text = iedNames[i],
                        AutoSize = true,
                        Location = new Point(10, i * 25),
                        Width = panelIEDs.Width - 20
                    };
                radioButtons[i] = radioButton;
            }
            return radioButtons;
        }

        /// <summary>
        /// получение полного списка имен ied из файла
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static List<string> GetIedNames(string path)
        {
            var iedNames = new List<string>();
            using (XmlReader xmlReader = XmlReader.Create(path, new XmlReaderSettings
            {
                IgnoreComments = true,
                IgnoreWhitespace = true,
                IgnoreProcessingInstructions = true,
                CheckCharacters = false,
                DtdProcessing = DtdProcessing.Ignore
            }))
            {
                // ReadToFollowing matches the qualified element name, so only IED elements written
                // without a prefix are visited, at any depth.
                while (xmlReader.ReadToFollowing("IED"))
                {
                    //Удостоверяемся что элемент является элементом SCL
                    if (xmlReader.NamespaceURI != Features.SclNamespace)
                        continue;

                    //Берем только IED с заданным атрибутом name
                    var iedName = xmlReader.GetAttribute("name");
                    // Missing or empty name attributes are skipped, while repeated names are kept
                    // as separate entries in file order.
                    if (!string.IsNullOrEmpty(iedName))
                        iedNames.Add(iedName);
                }
            }
            return iedNames;
        }

        #endregion

        #region Генерируемый дизайнером код

        /// <summary>
        /// Releases the designer container only on explicit disposal; the base call then disposes
        /// the form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CidModelImportForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxIEDs = new System.Windows.Forms.GroupBox();
            this.panelIEDs = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBoxIEDs.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBoxIEDs, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // groupBoxIEDs
            // 
            this.groupBoxIEDs.Controls.Add(this.panelIEDs);
            resources.ApplyResources(this.groupBoxIEDs, "groupBoxIEDs");
            this.groupBoxIEDs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBoxIEDs.Name = "groupBoxIEDs";
            this.groupBoxIEDs.TabStop = false;
            // 
            // panelIEDs
            // 
            resources.ApplyResources(this.panelIEDs, "panelIEDs");
            this.panelIEDs.Name = "panelIEDs";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnCancel);
            this.flowLayoutPanel1.Controls.Add(this.btnOK);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // CidModelImportForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CidModelImportForm";
            this.ShowIcon = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBoxIEDs.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
