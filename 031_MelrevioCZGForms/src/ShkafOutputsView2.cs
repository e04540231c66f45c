/*
 * Adapts the digital-outputs view to a CzgConfig2 configuration. It supplies the blocks and
 * circuits the base view lists, the import options form, and license-based edit rights. The output
 * blocks are the digital output circuit blocks, plus the supply-and-control block when it exists
 * and any of its circuits has Relay set.
 */
using System.Collections.Generic;
using System.Linq;

using Melrevio.Common;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZG2;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CzgServices.CZGImport;

namespace Melrevio.CZGForms
{
    public class ShkafOutputsView2 : DigitalCabinetOutputsView
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Casts the inherited CZGConfig, so it throws if the view is bound to a configuration of
        /// another type.
        /// </summary>
        public CzgConfig2 CZGConfiig
        {
            get { return (CzgConfig2)CZGConfig; }
        }

        public ShkafOutputsView2()
        {
            InitializeComponent();
            // Makes the grid fill the control's client area.
            dgvShkafDigitalOutputs.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        protected override void OnWiringCzgEvents()
        {
            // Calls BaseOnWiringCzgEvents in place of the immediate base override; unwiring below
            // does the same with BaseOnUnwiringCzgEvents.
            BaseOnWiringCzgEvents();
        }

        protected override void OnUnwiringCzgEvents()
        {
            BaseOnUnwiringCzgEvents();
        }

        protected override void ApplyLicensePermissions()
        {
            base.ApplyLicensePermissions();
            // Editing is allowed only for the four listed license kinds; otherwise the add/remove
            // toolbar is disabled and every grid column becomes read-only.
            bool editAllowed = License.In(CzgGeneratorLicense.Developer, CzgGeneratorLicense.ManagerCzg, CzgGeneratorLicense.Demo, CzgGeneratorLicense.UserMb);
            tsAddRemove.Enabled = editAllowed;
            dgvShkafDigitalOutputs.Columns.OfType<System.Windows.Forms.DataGridViewColumn>().Each(c => c.ReadOnly = !editAllowed);
        }

        protected override IEnumerable<ICzgBlock> GetOutputBlocks()
        {
            var result = CZGConfiig.BlockList.DigitalOutputCircuitBlockList.ToList<ICzgBlock>();
            // The null check runs first, so a missing supply-and-control block is skipped rather
            // than dereferenced.
            if (CZGConfiig.BlockList.SupplyAndControlBlock != null && CZGConfiig.BlockList.SupplyAndControlBlock.Circuits.Any(circuit => circuit.Relay))
                result.Add(CZGConfiig.BlockList.SupplyAndControlBlock);
            return result;
        }

        protected override IEnumerable<ICzgOutputBlockCircuit> GetOutputBlockCircuits(ICzgBlock block)
        {
            // Expects every block from GetOutputBlocks to be a CzgDigitalBlock and keeps only the
            // circuits that implement ICzgOutputBlockCircuit.
            return ((CzgDigitalBlock)block).Circuits.OfType<ICzgOutputBlockCircuit>();
        }

        protected override ImportOptionsFormBase CreateImportOptionsForm()
        {
            return new ImportOptionsForm2();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Text = "ShkafDigitalOutputsView2";
        }
    }
}
