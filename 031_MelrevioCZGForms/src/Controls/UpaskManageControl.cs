/*
 * A control with Start and Reset buttons that sends a two-byte command to a memory block of the
 * terminal. Setting Term enables the control only in Autotest or Emulation mode and looks up
 * memory block 146 in the terminal's memory map. A button click queues a write through
 * Term.MemoryWriter with this control as the subscriber. A failed write shows an error message,
 * and a successful one does nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGForms.Properties;
using Melrevio.Common;
using System.Linq;

namespace Melrevio.CZGForms.Controls
{
    public class UpaskManageControl : UserControl, ISubscriberWrite
    {
        #region Fields
        private Button btnStart;

        private Button btnReset;

        private GroupBox gbMain;

        private LZGMemoryBlock lzgMemoryBlockTest = null;

        private Terminal _term = null;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Properties

        /// <summary>
        /// Терминал
        /// </summary>
        public Terminal Term
        {
            get { return _term; }
            set
            {
                _term = value;
                // A null terminal disables the control and also clears the memory block.
                Enabled = _term != null && (_term.WorkMode == TerminalWorkMode.Autotest || _term.WorkMode == TerminalWorkMode.Emulation);
                lzgMemoryBlockTest = _term != null ? _term.MemMapManager[146] : null;
            }
        }

        #endregion

        #region Construct

        public UpaskManageControl()
        {
            InitializeComponent();
            // Stays disabled until Term is assigned a terminal in a suitable mode.
            Enabled = false;
        }

        #endregion
        #region Interfaces

        void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
        }

        void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            Common.Common.ShowError(Resources.UpaskManageControl_StateWritingError);
        }

        #endregion

        #region Handlers

        private void btnStartAutotest_Click(object sender, EventArgs e)
        {
            // The first byte is always 1, and the second byte is the command code. For example,
            // Start sends [1, 4] and Reset sends [1, 5]; any other sender leaves the code at 0.
            var lData = new[] { (byte)1, (byte)0 }.ToList();

            var btnStartCommand = 0;

            if (sender == btnReset)
                btnStartCommand = 5;
            else if (sender == btnStart)
                btnStartCommand = 4;

            lData[1] = (byte)btnStartCommand;
            
            // Writes to the address and size of block 146, with this control as the subscriber and
            // client id 0, so the outcome arrives through Handle or HandleError.
            Term.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlockTest.Address, lzgMemoryBlockTest.Size, lData),
                                  this, 0);
        }

        #endregion

        #region Component

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpaskManageControl));
            this.btnStart = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.gbMain = new System.Windows.Forms.GroupBox();
            this.gbMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Name = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStartAutotest_Click);
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnStartAutotest_Click);
            // 
            // gbMain
            // 
            this.gbMain.Controls.Add(this.btnReset);
            this.gbMain.Controls.Add(this.btnStart);
            resources.ApplyResources(this.gbMain, "gbMain");
            this.gbMain.Name = "gbMain";
            this.gbMain.TabStop = false;
            // 
            // UpaskManageControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbMain);
            this.Name = "UpaskManageControl";
            this.gbMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
