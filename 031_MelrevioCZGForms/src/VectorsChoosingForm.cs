/*
 * Lets the user pick vectors from the input analog measurements of a configuration and writes the
 * choice back into the caller's list. Execute rebuilds the checked list from the configuration on
 * each call and ticks the bindings already in the list. It then shows the form modally and
 * replaces the list contents only on OK. The result follows configuration order, not the order the
 * caller's list had.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Выбор векторов (привязок аналоговых входов) из всех входных аналоговых измерений
    /// конфигурации; порядок выбранных - порядок измерений в конфигурации.
    /// </summary>
    public class VectorsChoosingForm : Form
    {
        private readonly CheckedListBox chkLstBxVectors;

        public VectorsChoosingForm()
        {
            // DisplayMember "Name" makes each binding show its Name property as its text.
            chkLstBxVectors = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, DisplayMember = "Name" };
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            Controls.Add(chkLstBxVectors);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Text = "Выбор векторов";
            Width = 350;
            Height = 450;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
        }

        /// <summary>
        /// Показ списка с отмеченными vectors; по OK список vectors заменяется отмеченными.
        /// </summary>
        public bool Execute(CzgConfigBase czgConfig, List<ICzgProtectInputBinding> vectors)
        {
            chkLstBxVectors.Items.Clear();
            // A binding is ticked when List.Contains, and so the binding's Equals, finds it in
            // vectors. Bindings in vectors that the configuration no longer has never appear, so
            // they are dropped on OK.
            foreach (ICzgProtectInputBinding binding in czgConfig.GetInputAnalogMeasurements())
                chkLstBxVectors.Items.Add(binding, vectors.Contains(binding));
            // On cancel vectors is left exactly as it was passed in.
            if (ShowDialog() != DialogResult.OK) return false;

            vectors.Clear();
            vectors.AddRange(chkLstBxVectors.CheckedItems.Cast<ICzgProtectInputBinding>());
            return true;
        }
    }
}
