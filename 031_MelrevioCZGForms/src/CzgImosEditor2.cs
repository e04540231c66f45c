/*
 * Edits the IMOS list of a CZG2 configuration in a grid, narrowing the base editor's general
 * config to CzgConfig2 for loading and saving. Loading lists the matrix's IMOS rows (minus CP
 * signals, and for the command formation matrix minus line-interface signals), stores each object
 * in its row's Tag, and locks the cells that must not change. Saving walks the edited rows against
 * a snapshot of the matrix rows inside one batch change: it removes rows that were dropped,
 * renames kept ones, inserts new logical-signal rows and writes the usage flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.CZGConceptModel;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGForms
{
    public class CzgImosEditor2 : CZGIMOSEditorForm
    {
        public CzgImosEditor2()
        {
            // With add/remove off, LoadCzgConfig adds no extra empty row for new entries.
            toolStrip1.Visible = false;
            ImosAddRemoveEnabled = false;
        }

        protected sealed override IEnumerable<ICzgImos> RetrieveImoses(ICzgConfig czgConfig)
        {
            // A config that is not a CzgConfig2 throws InvalidCastException here.
            var additionalConfig = RetrieveImoses((Melrevio.CZGLib.CZG2.CzgConfig2) czgConfig);
            return additionalConfig == null ? null : additionalConfig.OfType<CzgImos2>().Where(x => !x.IsCPSignal);
        }

        protected virtual IEnumerable<ICzgImos> RetrieveImoses(CzgConfig2 czgConfig)
        {
            if (MatrixType == TypeMatrix.CommandFormationMatrix)
                return czgConfig.Matrix.ImosList.Where(x => !(x.DiscreteSignal is CzgLineInterfaceDiscreteSignal));
            IEnumerable<CzgImos2> nativeImosList = czgConfig.Matrix.ImosList;
            return nativeImosList;
        }

        protected sealed override void SaveImoses(ICzgConfig czgConfig, int imosesCount, List<string> imosesNames, List<ICzgImos> imosesObjects, List<bool> usingImosesByOffMatrix)
        {
            SaveImoses((Melrevio.CZGLib.CZG2.CzgConfig2) czgConfig, imosesCount,
                imosesNames, imosesObjects, usingImosesByOffMatrix);
        }
        
        protected sealed override void LoadCzgConfig(CZGLib.CZG.ICzgConfig czgConfig)
        {
            if (MatrixType == TypeMatrix.CommandFormationMatrix) LoadCzgConfig((CzgConfig2)czgConfig);
            else base.LoadCzgConfig(czgConfig);
        }

        protected void LoadCzgConfig(CzgConfig2 czgConfig)
        {
            // The cast picks the ICzgConfig overload, so the CP-signal filter applies as well.
            List<CzgImos2> imosList = RetrieveImoses((ICzgConfig)czgConfig).OfType<CzgImos2>().ToList();

            dtGrdVwIMOS.RowCount = imosList.Count + (ImosAddRemoveEnabled ? 1 : 0);
            int i = 0;
            foreach (CzgImos2 imos in imosList)
            {
                dtGrdVwIMOS[1, i].Value = imos.Name;
                dtGrdVwIMOS.Rows[i].Tag = imos;
                // Names the IMOS does not allow the user to change are read-only and shaded with
                // the read-only colour.
                dtGrdVwIMOS.Rows[i].Cells[1].ReadOnly = !imos.ImosNameCanBeChangedByUser;
                dtGrdVwIMOS.Rows[i].Cells[1].Style.BackColor =
                    dtGrdVwIMOS.Rows[i].Cells[1].ReadOnly
                        ? Features.ReadOnlyCellBackColor
                        : Features.ReadWriteCellBackColor;
                dtGrdVwIMOS[2, i].Value = imos.UsedByMatrixCommand;
                // The usage checkbox is locked for receiver line-interface signals and for IMOSes
                // referenced by a user command in the matrix-command settings.
                bool z = (imos.DiscreteSignal is CzgReceiverLineInterfaceSignal) ||
                         czgConfig.UpaskInterfaceSettings.MatrixCommand.UserCommands.Any(x => x.UserCommand.Equals(imos));
                
                dtGrdVwIMOS.Rows[i].Cells[2].ReadOnly = z;
                 dtGrdVwIMOS.Rows[i].Cells[2].Style.BackColor = z ? System.Drawing.SystemColors.Control :System.Drawing.Color.White;
                i++;
            }
            using (var g = CreateGraphics())
            {
                // The name column fits the widest name plus 2 pixels, clamped to 100..400; names
                // measuring 250 give 252, names measuring 50 give 100. An empty list gives 100.
                int newWidth =(int) Math.Min( Math.Max(imosList.Select(x => g.MeasureString(x.Name, dtGrdVwIMOS.Font).Width).DefaultIfEmpty(0f).Max() + 2 , 100) ,400);
                // The form changes width by the same amount as the column, so other columns keep
                // their size; growing a column from 150 to 252 widens the form by 102.
                Width += newWidth - dtGrdVwIMOS.Columns[1].Width;
                dtGrdVwIMOS.Columns[1].Width = newWidth;
             }
        }

        protected virtual void SaveImoses(CzgConfig2 czgConfig, int imosesCount, List<string> imosesNames, List<ICzgImos> imosesObjects, List<bool> usingImosesByOffMatrix)
        {

             CzgMatrix2 matrix =czgConfig.Matrix;
            // The finally block ends the batch even when a removal or insertion throws.
            matrix.BeginBatchChanging();
            try
            {
                var usedDiscreteSignalsNames = matrix.ImosList
                    .Where(i => i.DiscreteSignal != null && i.DiscreteSignal.SignalType.In(CzgDiscreteSignalType.Logical, CzgDiscreteSignalType.Reference))
                    .Select(item => item.FSAddress).ToList();
                // Finds the first unused address number counting up from 1; with numbers 1 and 2
                // taken, new rows start at 3.
                int fsAddressNumber = 1;
                while (usedDiscreteSignalsNames.Contains(string.Format(Resources.ImosView2_AddLogicSignalImos_Л, fsAddressNumber)))
                    fsAddressNumber++;

                CzgImos2 lastReferenceSignal = CzgDiscreteSignal
                    .GetListStartedByType(matrix.ImosList, CzgDiscreteSignalType.Reference).FirstOrDefault();
                // New rows go at the index of the first item returned for the Reference type, or
                // after all rows that are neither flex nor CP.
                int indexToInsert = (lastReferenceSignal == null)
                                        ? matrix.ImosList.Count(i => (!i.IsFlex && !i.IsCPSignal))
                                        : lastReferenceSignal.Index;
                // The snapshot uses the same filtering as loading, so its indices match the grid
                // rows.
                List<CzgImos2> prevList = ((MatrixType != TypeMatrix.CommandFormationMatrix)
                    ? matrix.ImosList.Where(x => (!x.IsCPSignal)) : RetrieveImoses((ICzgConfig)czgConfig).OfType<CzgImos2>()).ToList();
                for (int i = 0; i < imosesCount; ++i)
                {
                    string imosName = imosesNames[i];
                    if (imosesObjects[i] != null)
                    {
                        // Drops matrix rows until the snapshot reaches this grid row's object;
                        // with A,B,C saved as A,C, B is removed at i=1.
                        while (prevList[i] != (CzgImos2) imosesObjects[i])
                        {
                            czgConfig.Matrix.RemoveRowAt(i);
                            prevList.RemoveAt(i);
                        }
                        prevList[i].Name = imosName;
                    }
                    else
                    {
                        // Each new row gets a logical signal and the next address number;
                        // indexToInsert moves on so new rows keep the grid order.
                        CzgImos2 newImos = matrix.InsertRow(indexToInsert, false).Imos;
                        newImos.Name = imosName;
                        newImos.DiscreteSignal = new CzgLogicalDiscreteSignal();
                        newImos.FSAddress = string.Format(Resources.ImosView2_AddLogicSignalImos_Л,
                            fsAddressNumber++.ToString(System.Globalization.CultureInfo.CurrentCulture));
                        czgConfig.Matrix.ImosList[indexToInsert++].UsedByMatrixCommand = usingImosesByOffMatrix[i];
                    }
                    // Past the snapshot's end there is no earlier row whose flag needs updating.
                    if (i >= prevList.Count)
                        continue;
                    if (MatrixType == TypeMatrix.OffMatrix)
                        prevList[i].UsedByOffMatrix = usingImosesByOffMatrix[i];
                    else
                        prevList[i].UsedByMatrixCommand = usingImosesByOffMatrix[i];
                }
                // Trailing rows the grid no longer holds are removed, stopping at the first
                // line-interface row, which is kept.
                while (prevList.Count > imosesCount && !(prevList[imosesCount].DiscreteSignal is CzgLineInterfaceDiscreteSignal))
                {
                    czgConfig.Matrix.RemoveRowAt(imosesCount);
                    prevList.RemoveAt(imosesCount);
                }
            }
            finally
            {
                matrix.EndBatchChanging();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the form, and the key still goes to the base handler.
            if (keyData == Keys.Escape) Close();
                return base.ProcessCmdKey(ref msg, keyData);
            }
    }
}
