/*
 * Shows live data for one protection of a configuration: output rows with their state bit, and a
 * row per vector with amplitude and angle. Setting czgConfig fills the protection list and selects
 * the first entry, which runs the CzgProtect setter. That setter rebuilds both lists, recomputes
 * the lowest and highest output bit and raises ProtectChangeHandler with the old and new ranges.
 * The owner then passes raw replies to HandleData, which locates each row's bytes by offset and
 * updates its text. Replies with other client ids, and rows past the end of the received data, are
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.ARM.Classes;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.UUtils;

namespace Melrevio.ARM.Forms
{
    /// <summary>
    /// Protection measures of an old-series (CZG) terminal, docked in ProtectsForm: the protection is picked
    /// from the configuration's list; its outputs show the state of their bits (SRAB_ZA_Bit) in the output
    /// relay block, the vectors their amplitude and angle. ProtectsForm subscribes the reads on
    /// ProtectChangeHandler and hands the replies to HandleData (VectClientID: the whole vector block,
    /// OutsClientID: the output words from NewMinBitOut / 16 on).
    /// </summary>
    public class ProtectMeasuresForm : BaseForm, IFontSupport
    {
        /// <summary>
        /// These are static fields, so a change applies to every instance and to the ids sent in
        /// ProtectChangeEventArgs.
        /// </summary>
        public static int VectClientID = 3;
        public static int OutsClientID = 2;

        private readonly ToolStripComboBox toolStripComboBoxProtects = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly ListView listViewOutput = new ListView { Dock = DockStyle.Top, Height = 200, View = View.Details, FullRowSelect = true, GridLines = true };
        private readonly ListView listViewMeasure = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, GridLines = true };

        private CZGConfig m_czgConfig;
        private CZGProtect _czgProtect;
        /// <summary>
        /// Lowest and highest SRAB_ZA_Bit among the shown protection's outputs. Both are 0 when no
        /// protection or no outputs are shown.
        /// </summary>
        private int MinBitOut;
        private int MaxBitOut;
        private Font m_UserFont;

        public ProtectMeasuresForm(string settingsDir)
        {
            var toolStrip = new ToolStrip();
            toolStrip.Items.Add(toolStripComboBoxProtects);
            // Every change of selection goes through the CzgProtect setter, so each one raises
            // ProtectChangeHandler.
            toolStripComboBoxProtects.SelectedIndexChanged += (s, e) =>
                CzgProtect = toolStripComboBoxProtects.SelectedItem as CZGProtect;
            listViewOutput.Columns.Add("Output", 240);
            listViewOutput.Columns.Add("Bit", 60);
            listViewOutput.Columns.Add("State", 80);
            listViewMeasure.Columns.Add("Vector", 240);
            listViewMeasure.Columns.Add("Amplitude", 100);
            listViewMeasure.Columns.Add("Angle", 80);
            Controls.Add(listViewMeasure);
            Controls.Add(listViewOutput);
            Controls.Add(toolStrip);
            Text = TabText = "Protections";
        }

        public Terminal Terminal { get; set; }

        /// <summary>
        /// Context actions of ProtectsForm are offered once a protection is picked.
        /// </summary>
        public bool CanOpenContext
        {
            get { return _czgProtect != null; }
        }

        /// <summary>
        /// The configuration whose protections are listed; setting it picks the first one.
        /// </summary>
        public CZGConfig czgConfig
        {
            get { return m_czgConfig; }
            set
            {
                m_czgConfig = value;
                toolStripComboBoxProtects.Items.Clear();
                // A missing configuration or protection list clears the view, and the event still
                // fires with no new protection.
                if (m_czgConfig == null || m_czgConfig.ProtectList == null)
                {
                    CzgProtect = null;
                    return;
                }
                foreach (CZGProtect protect in m_czgConfig.ProtectList)
                    toolStripComboBoxProtects.Items.Add(protect);
                // Setting SelectedIndex raises SelectedIndexChanged, which selects the first
                // protection.
                if (toolStripComboBoxProtects.Items.Count > 0)
                    toolStripComboBoxProtects.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The protection shown; changing it rebuilds the rows and raises ProtectChangeHandler with the old
        /// and new output bit ranges.
        /// </summary>
        public CZGProtect CzgProtect
        {
            get { return _czgProtect; }
            set
            {
                // The old range is captured before the fields are reset, so the event can report
                // both ranges.
                bool prevexist = _czgProtect != null;
                int prevminbitout = MinBitOut;
                int prevmaxbitout = MaxBitOut;
                _czgProtect = value;
                listViewOutput.Items.Clear();
                listViewMeasure.Items.Clear();
                // Starting at int.MaxValue and 0 lets the first output set both limits. Example:
                // outputs at bits 35, 18 and 40 give MinBitOut 18 and MaxBitOut 40.
                MinBitOut = int.MaxValue;
                MaxBitOut = 0;
                if (_czgProtect != null)
                {
                    foreach (CZGProtectOutput output in _czgProtect.OutputList)
                    {
                        var item = listViewOutput.Items.Add(output.Name);
                        item.SubItems.Add(output.SRAB_ZA_Bit.ToString());
                        item.SubItems.Add("-");
                        item.Tag = output;
                        MinBitOut = Math.Min(MinBitOut, output.SRAB_ZA_Bit);
                        MaxBitOut = Math.Max(MaxBitOut, output.SRAB_ZA_Bit);
                    }
                    foreach (CZGVector vector in m_czgConfig.VectorList)
                    {
                        // Average and virtual vectors get no row.
                        if (vector is CZGAverageVector || vector is CZGVirtualVector)
                            continue;
                        var item = listViewMeasure.Items.Add(vector.Name);
                        item.SubItems.Add("-");
                        item.SubItems.Add("-");
                        item.Tag = vector;
                    }
                }
                // With no outputs, MinBitOut is still int.MaxValue, so both limits end at 0.
                if (MinBitOut > MaxBitOut)
                    MinBitOut = 0;
                OnProtectChange(new ProtectChangeEventArgs(prevmaxbitout, prevminbitout, MaxBitOut, MinBitOut,
                    _czgProtect, VectClientID, OutsClientID, prevexist));
            }
        }

        /// <summary>
        /// VectClientID: a 4-byte address, then the vector block (X, Y per vector at CommFunc.CalcXYIndex);
        /// OutsClientID: a 4-byte address, then the output words starting at the word of MinBitOut.
        /// </summary>
        public void HandleData(int clientid, List<byte> data)
        {
            // Replies that arrive while no protection or configuration is set are dropped.
            if (_czgProtect == null || m_czgConfig == null || data == null)
                return;
            if (clientid == VectClientID)
            {
                foreach (ListViewItem item in listViewMeasure.Items)
                {
                    var vector = (CZGVector)item.Tag;
                    // The first 4 bytes are the address. CommFunc.CalcXYIndex gives the vector's
                    // byte position in the block, where X and Y follow as two 2-byte values read
                    // as signed shorts.
                    int offset = 4 + CommFunc.CalcXYIndex(m_czgConfig, 0, m_czgConfig.VectorList.Count, vector.Index);
                    // A row whose 4 bytes are not all in the reply keeps its previous text.
                    if (offset + 4 > data.Count)
                        continue;
                    var xy = new ADC_XY((short)Utils.ByteArrayToUShort(data, offset), (short)Utils.ByteArrayToUShort(data, offset + 2));
                    item.SubItems[1].Text = string.Format("{0:F4}", Melrevio.Common.Common.GetAmplitude(xy.X, xy.Y));
                    item.SubItems[2].Text = string.Format("{0:F1}", Melrevio.Common.Common.GetAngleAmplitude(xy.X, xy.Y));
                }
            }
            else if (clientid == OutsClientID)
            {
                foreach (ListViewItem item in listViewOutput.Items)
                {
                    var bit = ((CZGProtectOutput)item.Tag).SRAB_ZA_Bit;
                    // Each 16-bit word holds 16 outputs, and the reply starts at the word that
                    // holds MinBitOut. Example: with MinBitOut 18 and bit 35, word 2 minus word 1
                    // gives offset 4 + 2 = 6, and the mask 1 << 3 tests bit 3 of that word.
                    int offset = 4 + (bit / 16 - MinBitOut / 16) * 2;
                    if (offset + 2 > data.Count)
                        continue;
                    bool on = (Utils.ByteArrayToUShort(data, offset) & (1 << (bit % 16))) != 0;
                    item.SubItems[2].Text = on ? "1" : "0";
                    // A set output shows 1 in red; a cleared one shows 0 in the list's own colour.
                    item.SubItems[2].ForeColor = on ? Color.Red : listViewOutput.ForeColor;
                }
            }
        }

        /// <summary>
        /// A null font is stored but leaves the lists' current font unchanged.
        /// </summary>
        Font IFontSupport.UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                if (value != null)
                    listViewOutput.Font = listViewMeasure.Font = value;
            }
        }

        public event ProtectChangeEventHandler ProtectChangeHandler;

        /// <summary>
        /// Handlers run synchronously inside the CzgProtect setter, before it returns.
        /// </summary>
        private void OnProtectChange(ProtectChangeEventArgs e)
        {
            if (ProtectChangeHandler != null)
                ProtectChangeHandler(this, e);
        }

        /// <summary>
        /// Carries both bit ranges, the new protection and the two client ids. OldExist tells a
        /// handler whether the old range belonged to a protection that was actually shown.
        /// </summary>
        public class ProtectChangeEventArgs : EventArgs
        {
            public CZGProtect NewCZGProtect;
            public int NewMaxBitOut;
            public int NewMinBitOut;
            public bool OldExist;
            public int OldMaxBitOut;
            public int OldMinBitOut;
            public int OutsClientID;
            public int VectClientID;

            public ProtectChangeEventArgs(int oldmaxbitout, int oldminbitout, int newmaxbitout, int newminbitout,
                                          CZGProtect czgprotect, int vectclientid, int outsclientid, bool oldexist)
            {
                OldMaxBitOut = oldmaxbitout;
                OldMinBitOut = oldminbitout;
                NewMaxBitOut = newmaxbitout;
                NewMinBitOut = newminbitout;
                NewCZGProtect = czgprotect;
                VectClientID = vectclientid;
                OutsClientID = outsclientid;
                OldExist = oldexist;
            }
        }

        public delegate void ProtectChangeEventHandler(object sender, ProtectChangeEventArgs e);
    }
}
