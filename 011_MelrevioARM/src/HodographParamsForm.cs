/*
 * Shows the protection settings and live impedance measurements of a hodograph view, and relays
 * the user's add, modify and delete requests for user impedances to subscribers through
 * ActionUserZHandler. Assigning czgConfig fills the protection combo box, and the combo's
 * selection handler then fills the settings grid. Assigning Locuses builds one list row per locus,
 * and UpdateZMeasures later rewrites those rows by position from the same list. The dialogs opened
 * from the tool strip do not change the locus data themselves; they raise an ActionUserZEventArgs
 * that carries the entered name, the current and voltage vectors and the locus involved. Splitter
 * and column sizes are reloaded from a per-profile file on construction and on a font change, and
 * are saved whenever a close is attempted.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Xml.Serialization;
using System.Collections.Generic;

using System.Windows.Forms;

using Melrevio.Common;
using static Melrevio.Common.Types;

using Melrevio.UUtils;

using Melrevio.ARM.Forms;
using Melrevio.ARM.ARMGraph;
using Melrevio.ARM.FormsBaseClasses;

using Melrevio.ARMForms.User;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;

namespace Melrevio.ARM
{
    /// <summary>
    /// Форма параметров уставок и измерений
    /// </summary>
    public sealed partial class HodographParamsForm : HodographParamsBase, ISettingsSupport, IFontSupport
    {
        #region Fields

        #region Delegates

        /// <summary>
        /// Обработчик события изменения уставок
        /// </summary>
        /// <param name="sender">Объект отправитель</param>
        /// <param name="e">Аргумент события</param>
       
        public delegate void ActionUserZEventHandler(object sender, ActionUserZEventArgs e);

        #endregion Delegates

        #region Private

        /// <summary>
        /// Локусы карты срабатывания защит
        /// </summary>
        private List<LocusData> m_Locuses;

        /// <summary>
        /// Backing field for UserFont; it is null until the setter runs.
        /// </summary>
        private Font m_UserFont;

        private Melrevio.ARMLib.Terminals.TerminalE3.Terminal m_terminal;
        /// <summary>
        /// Получить или задать модель терминала
        /// </summary>
        public Melrevio.ARMLib.Terminals.TerminalE3.Terminal Terminal {
            get {
                return m_terminal;
            }
            set {
                // Null and the same instance are ignored, so once a terminal is set it cannot be
                // cleared through this property.
                if (value != null && m_terminal != value)
                {
                    m_terminal = value;
                }
            }
        }

        /// <summary>
        /// конфигурация ЦЗЛ
        /// </summary>
        private Melrevio.CZGLib.CZG.CZGConfig m_czgConfig;
        /// <summary>
        /// Получить или задать информацию о конфигурации ЦЗГ
        /// </summary>
        public Melrevio.CZGLib.CZG.CZGConfig czgConfig
        {
            get { return m_czgConfig; }
            set
            {
                // Assigning the same config again exits early, so the combo box and grid are not
                // rebuilt and the user's current protection choice is kept.
                if (m_czgConfig == value)
                    return;

                m_czgConfig = value;

                // A null config is stored, but the old combo items and grid rows stay on screen.
                if (m_czgConfig == null)
                    return;

                comboBoxProtects.Items.Clear();
                dataGridViewUst.Rows.Clear();

                // Only entries whose type is Protect and whose LZGProtect index passes
                // ZGraphFactory.IsZ are listed; other protections never reach the combo box.
                foreach (CZGProtect czgProtect in m_czgConfig.ProtectList.Where(t => t.ProtectType == CZGProtectType.Protect &&
                                               ZGraphFactory.IsZ(t.LZGProtect.Index)))
                {
                    comboBoxProtects.Items.Add(czgProtect);
                }

                // Setting SelectedIndex raises comboBoxProtects_SelectedIndexChanged, which fills
                // the settings grid for the first protection. An empty filtered list leaves both
                // controls empty.
                if (comboBoxProtects.Items.Count > 0)
                    comboBoxProtects.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Получить или задать "локусы" карты срабатки
        /// </summary>
        public List<LocusData> Locuses
        {
            get
            {
                return m_Locuses;
            }
            set
            {
                m_Locuses = value;

                // A null assignment is stored, but the list view keeps its old rows.
                if (m_Locuses != null)
                {
                    listViewZMeasures.Items.Clear();

                    foreach (LocusData locus in m_Locuses)
                    {
                        ListViewItem item = listViewZMeasures.Items.Add(locus.ZLabel);

                        // The four placeholder cells match columns 1 to 4, which UpdateZMeasures
                        // later fills with Z, angle, P and Q.
                        item.SubItems.Add("0.0");
                        item.SubItems.Add("0.0");
                        item.SubItems.Add("0.0");
                        item.SubItems.Add("0.0");
                        // Tag is set before Checked because setting Checked can raise ItemCheck,
                        // and that handler reads the locus from Tag in order to write its Visible
                        // flag.
                        item.Tag = locus;
                        item.Checked = locus.Visible;
                        item.ForeColor = locus.Color;
                    }
                }
            }
        }

       
        public Font UserFont
        {
            get
            {
                return m_UserFont;
            }
            set
            {
                // With AutoScaleMode.Font, a font change can rescale the controls, so the saved
                // heights and widths are applied again afterward.
                m_UserFont = value;
                this.Font = value;
                (this as ISettingsSupport).LoadSettings(FormSettingsFileName);
            }
        }
        #endregion Private

        #endregion Fields

       
         /// <summary>
         /// Set by the constructor to the profile folder joined with SettingsFileName; the same
         /// path is used for both loading and saving.
         /// </summary>
         private string m_FormSettingsFileName = string.Empty;
        
        public string FormSettingsFileName
        {
            get
            {
                return m_FormSettingsFileName;
            }
            set
            {
                m_FormSettingsFileName = value;
            }
        }

        public HodographParamsForm(string settingsprofile)
        {
            InitializeComponent();

            // Settings are loaded only after InitializeComponent, because LoadSettings resizes
            // controls that must already exist.
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            (this as ISettingsSupport).LoadSettings(FormSettingsFileName);
            // This replaces the TabText that InitializeComponent assigned with the form's Text.
            base.TabText = this.Text;
        }

        #region Events

        /// <summary>
        /// Обработчик события изменения уставок
        /// </summary>
        public event ActionUserZEventHandler ActionUserZHandler;

        /// <summary>
        /// Метод, вызывающий при изменении уставок
        /// </summary>
        /// <param name="e">Аргумент события</param>
        private void OnActionUserZ(ActionUserZEventArgs e)
        {
            // With no subscribers, nothing happens, and the dialog's result is dropped.
            ActionUserZHandler?.Invoke(this, e);
        }

        #endregion Events

        /// <summary>
        /// Перегрузка обработчика события закрытия формы
        /// </summary>
        private void HodographParamsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            (this as ISettingsSupport).SaveSettings(FormSettingsFileName);
            // Every close attempt is cancelled, so the instance survives with its lists and
            // subscribers, and the settings are saved on each attempt.
            e.Cancel = true;
        }

        #region Methods

        /// <summary>
        /// Обновить показания измерений по защитам
        /// </summary>
        public void UpdateZMeasures()
        {
            // Terminal is dereferenced without a null check, so it must be set before this runs.
            // The tool strip is disabled while the terminal's settings are updating.
            toolStripLocusParams.Enabled = ! (Terminal.SettingsUpdating);

            // Row i is paired with Locuses[i], so the list view must hold at least Locuses.Count
            // rows in the same order.
            for (int i = 0; i < Locuses.Count; i++)
            {
                listViewZMeasures.Items[i].SubItems[1].Text = String.Format("{0:F2}", Locuses[i].ZValue);
                // Angle is stored in radians and shown in degrees; for example, Math.PI / 4 gives
                // 45.0.
                listViewZMeasures.Items[i].SubItems[2].Text = String.Format("{0:F1}", Locuses[i].Angle * 180 / Math.PI);
                listViewZMeasures.Items[i].SubItems[3].Text = String.Format("{0:F2}", Locuses[i].P);
                listViewZMeasures.Items[i].SubItems[4].Text = String.Format("{0:F2}", Locuses[i].Q);
            }
        }

        /// <summary>
        /// Обработчик события выбора защиты
        /// </summary>
        private void comboBoxProtects_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxProtects.SelectedIndex >= 0)
            {
                // Rows are cleared before the new protection is read, so the grid never mixes
                // settings from two protections.
                dataGridViewUst.Rows.Clear();

                CZGProtect protect = comboBoxProtects.Items[comboBoxProtects.SelectedIndex] as CZGProtect;

                if (protect != null)
                {
                    foreach (CZGProtectUstavka ustavka in protect.UstavkaList)
                    {
                        dataGridViewUst.Rows.Add(new Object[] { ustavka.Name, ustavka.Value });
                    }
                }
            }
        }

        /// <summary>
        /// Обработчик события изменении состояния вывода на экран локуса
        /// </summary>
        private void listViewZMeasures_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so the new state is read from
            // e.NewValue rather than from the item.
            if (e.Index >= 0)
            {
                LocusData locus = listViewZMeasures.Items[e.Index].Tag as LocusData;

                if (locus != null)
                {
                    locus.Visible = (e.NewValue == CheckState.Checked);
                }
                else
                {
                    // A row without LocusData cannot change any visibility, so the event is only
                    // logged at error level.
                    Melrevio.ARMLib.Debug.DebugManager.AppendDebugMessageWithLevel(global::Melrevio.ARM.Properties.Resources.HodographParamsForm_NoLocusData, Melrevio.ARMLib.Debug.DebugLevel.Error);
                }
            }
        }

        /// <summary>
        /// Обработчик события выбора измерения
        /// </summary>
        private void listViewZMeasures_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewZMeasures.SelectedItems.Count > 0)
            {
                LocusData locus = listViewZMeasures.SelectedItems[0].Tag as LocusData;

                // Modify and delete are enabled only for user-type loci. If the selected row has
                // no LocusData, both buttons keep their previous state.
                if (locus != null)
                {
                    toolStripButtonModUserZ.Enabled = locus.Type == LocusType.User;
                    toolStripButtonDelUserZ.Enabled = locus.Type == LocusType.User;
                }
            }
            else
            {
                toolStripButtonModUserZ.Enabled = false;
                toolStripButtonDelUserZ.Enabled = false;
            }
        }

        /// <summary>
        /// Добавить пользовательское сопротивление
        /// </summary>
        private void toolStripButtonAddUserZ_Click(object sender, EventArgs e)
        {
            // No dialog is opened without a terminal or while its settings are updating.
            if(Terminal == null || Terminal.SettingsUpdating)
                return;

            using (UserZForm zForm = new UserZForm())
            {
                zForm.Style = FormStyle.Add;
                zForm.czgConfig = m_czgConfig;

                if (zForm.ShowDialog() == DialogResult.OK)
                {
                    // An Add event carries no locus; this handler does not add a list row, so any
                    // new row has to come from outside, for example through AddLocusMeasures.
                    OnActionUserZ(new ActionUserZEventArgs(zForm.ZName, zForm.VectorI, zForm.VectorU, ActionType.Add, null, null));
                }
                // The measurements group is resized whether the dialog was confirmed or cancelled.
                groupBoxMeasures.Size = groupBoxMeasures.PreferredSize;
            }
        }

        /// <summary>
        /// добавить замер.
        /// </summary>
        /// <param name="locus">замер</param>
        public void AddLocusMeasures(LocusData locus)
        {
            // Only the list view gains a row, and m_Locuses is left unchanged, while
            // UpdateZMeasures pairs rows with Locuses by position. Unlike the Locuses setter, this
            // method does not copy the locus color to the row.
            ListViewItem item = listViewZMeasures.Items.Add(locus.ZLabel);

            item.SubItems.Add("0.0");
            item.SubItems.Add("0.0");
            item.SubItems.Add("0.0");
            item.SubItems.Add("0.0");
            item.Tag = locus;
            item.Checked = locus.Visible;
        }

        /// <summary>
        /// Удалить пользовательское сопротивление
        /// </summary>
        private void toolStripButtonDelUserZ_Click(object sender, EventArgs e)
        {
            LocusData locus = listViewZMeasures.SelectedItems[0].Tag as LocusData;

            using (UserZForm zForm = new UserZForm())
            {
                zForm.Style = FormStyle.Del;
                zForm.czgConfig = m_czgConfig;

                if (locus != null)
                {
                    zForm.ZName = locus.ZLabel;

                    // The label is cut at its last '(', so "Z1(a)" gives "Z1"; a label without '('
                    // is used whole.
                    int index = locus.ZLabel.LastIndexOf('(');

                    if (index >= 0)
                        zForm.ZName = locus.ZLabel.Substring(0, index);

                    zForm.VectorI = locus.VectorI.czgVector;
                    zForm.VectorU = locus.VectorU.czgVector;

                    if (zForm.ShowDialog() == DialogResult.OK)
                    {
                        // The event is raised with the old locus in Locus and null in OldLocus,
                        // and only then is the row removed, so subscribers still see the row when
                        // they handle it.
                        OnActionUserZ(new ActionUserZEventArgs(zForm.ZName, zForm.VectorI, zForm.VectorU, ActionType.Del, locus, null));

                        listViewZMeasures.Items.Remove(listViewZMeasures.SelectedItems[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Изменить пользовательское сопротивление
        /// </summary>
        private void toolStripButtonModUserZ_Click(object sender, EventArgs e)
        {
            // With no selection there is no locus to edit, so the handler returns before opening
            // the dialog.
            if (listViewZMeasures.SelectedItems.Count == 0)
                return;

            LocusData locus = listViewZMeasures.SelectedItems[0].Tag as LocusData;

            using (UserZForm zForm = new UserZForm())
            {
                zForm.Style = FormStyle.Mod;
                zForm.czgConfig = m_czgConfig;

                if (locus != null)
                {
                    zForm.ZName = locus.ZLabel;

                    int index = locus.ZLabel.LastIndexOf('(');

                    if (index >= 0)
                        zForm.ZName = locus.ZLabel.Substring(0, index);

                    zForm.VectorI = locus.VectorI.czgVector;
                    zForm.VectorU = locus.VectorU.czgVector;

                    if (zForm.ShowDialog() == DialogResult.OK)
                    {
                        // Unlike delete, the row is removed before the event is raised. Locus and
                        // OldLocus both carry the same locus, and the new values travel in Name,
                        // VectorI and VectorU.
                        listViewZMeasures.Items.Remove(listViewZMeasures.SelectedItems[0]);

                        OnActionUserZ(new ActionUserZEventArgs(zForm.ZName, zForm.VectorI, zForm.VectorU, ActionType.Mod, locus, locus));
                    }
                }
            }
        }

        /// <summary>
        /// Тип действия изменения уставок
        /// </summary>
        public enum ActionType
        {
            /// <summary>
            /// None is not used by any handler here; Add, Mod and Del are set by the three tool
            /// strip handlers.
            /// </summary>
            None,
            Add,
            Mod,
            Del
        }

        /// <summary>
        /// Аргумент события при изменении уставок
        /// </summary>
        public class ActionUserZEventArgs : EventArgs
        {
            public string Name = string.Empty;
            public ActionType Action;
            public LocusData Locus;
            public LocusData OldLocus;
            public CZGVector VectorI;
            public CZGVector VectorU;

            /// <summary>
            /// For Add, both locus arguments are null; for Del, only locus is set; for Mod, both
            /// are the edited locus.
            /// </summary>
            public ActionUserZEventArgs(string name, CZGVector vectorI, CZGVector vectorU, ActionType action, LocusData locus, LocusData oldlocus)
            {
                Name = name;
                VectorI = vectorI;
                VectorU = vectorU;
                Action = action;
                Locus = locus;
                OldLocus = oldlocus;
            }
        }

        #region ISettingsSupport Members

        /// <summary>
        /// Заполнить элементы окна соответствующими значениями из файла формы
        /// </summary>
        void ISettingsSupport.LoadSettings(string fileName)
        {
            // A missing file leaves the sizes set in InitializeComponent.
            if (!File.Exists(fileName))
                return;

            try
            {

                HodographSettings hodographSettings = LoadHodographSettings(fileName);

                groupBoxUsts.Height = hodographSettings.UstGroupHeight;

                ColumnUstValue.Width = hodographSettings.UstValueWidth;
                ColumnUstName.Width = hodographSettings.UstNameWidth;

                // Column 4's width is stored under ZMeasuresPanelHeight, and the group height
                // under ZMeasuresQWidth. SaveSettings writes the same pairing, so the two methods
                // must be changed together.
                listViewZMeasures.Columns[0].Width = hodographSettings.ZMeasuresNameWidth;
                listViewZMeasures.Columns[1].Width = hodographSettings.ZMeasuresZWidth;
                listViewZMeasures.Columns[2].Width = hodographSettings.ZMeasuresAngleWidth;
                listViewZMeasures.Columns[3].Width = hodographSettings.ZMeasuresPWidth;
                listViewZMeasures.Columns[4].Width = hodographSettings.ZMeasuresPanelHeight;

                groupBoxMeasures.Height = hodographSettings.ZMeasuresQWidth;

            }
            catch (Exception ex)
            {
                // Sizes applied before the failure stay in place, and the error is shown to the
                // user instead of being thrown.
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
                
        }

        /// <summary>
        /// Сохранить состояние контрола в файл
        /// </summary>
        void ISettingsSupport.SaveSettings(string fileName)
        {
            // The size snapshot is taken outside the try block, and only the file write is
            // guarded.
            HodographSettings hodographSettings = new HodographSettings
            {
                UstGroupHeight = groupBoxUsts.Height,

                UstValueWidth = ColumnUstValue.Width,
                UstNameWidth = ColumnUstName.Width,

                ZMeasuresNameWidth = listViewZMeasures.Columns[0].Width,
                ZMeasuresZWidth = listViewZMeasures.Columns[1].Width,
                ZMeasuresAngleWidth = listViewZMeasures.Columns[2].Width,
                ZMeasuresPWidth = listViewZMeasures.Columns[3].Width,
                ZMeasuresPanelHeight = listViewZMeasures.Columns[4].Width,

                ZMeasuresQWidth = groupBoxMeasures.Height
            };

            try
            {
                SaveHodographSettings(hodographSettings, fileName);
            }
            catch (Exception ex)
            {
                // A failed save is reported, but FormClosing still cancels the close.
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }

        #endregion ISettingsSupport Members
        #endregion Methods
    }
}
