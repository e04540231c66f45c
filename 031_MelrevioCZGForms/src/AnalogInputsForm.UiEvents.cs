using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGForms
{
    public partial class AnalogInputsForm : CZGDocumentView
    {
        #region Контекстное меню списка цепей

        #region Из меню "Добавить вектор"

        /// <summary>
        /// Задать имя вектора из контекстного меню цепи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItmAddVectorFromChain_ClickEventHandler(object sender, EventArgs e)
        {
            // The menu item's Tag carries the chain this vector is built from; the vector takes
            // the chain's name.
            var item = (ToolStripMenuItem)sender;
            var chain = (CZGChain)item.Tag;
            CZGRealVector vector = CZGConfig.VectorList.CreateRealVector(chain.Name);
            vector.SourceChain = chain;
            CZGConfig.VectorList.Add(vector);
            // Setting CurrentVector after adding makes the new vector the selected one.
            CurrentVector = vector;
        }
        #endregion

        #region Вектор
        /// <summary>
        /// Добавить усредненный вектор по выделенным векторам
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlStrpMnuItmAddAvarageVector_Click(object sender, EventArgs e)
        {
            CreateAverageVectorsFromSelectedVectors();
        }

        /// <summary>
        /// Добавить виртуальный вектор по выделенным векторам
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlStrpMnuItmAddVirtualVector_Click(object sender, EventArgs e)
        {
            CreateVirtualVectorsFromSelectedVectors();
        }
        #endregion

        #region Векторы

        #region Удалить вектор
        /// <summary>
        /// Удалить вектор
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlStrpBtnRemoveVector_Click(object sender, System.EventArgs e)
        {
            RemoveSelectedVectors();
        }
        #endregion

        #region rdBtnVectorSamplesAutoSetting_CheckedChanged

        private void rdBtnVectorSamplesAutoSetting_CheckedChanged(object sender, EventArgs e)
        {
            //для синхронизации isChecked автоматического/ручного задания количества сэмплов между собой и с учетом расчета модуля/фазы
            var rdBtnVectorSamplesAutoSetting = ((RadioButton)sender);
            // The two radio buttons keep each other in sync: setting the partner's Checked raises
            // its CheckedChanged, which writes back the same value, so the exchange stops after
            // one round trip.
            rdBtnVectorSamplesManualSetting.Checked = !rdBtnVectorSamplesAutoSetting.Checked;
            // The explicit sample list is editable only in manual mode.
            chkLstBxSamples.Enabled = rdBtnVectorSamplesManualSetting.Checked;
            if (CZGConfig.Versions[CZGVersionType.CZG] < (CZGVersion)"4.0.2.0")
            {
                chkBxVectorSamplesDiffProtectUsing.Visible = this.rdBtnVectorSamplesAutoSetting.Checked;
            }
        }

        private void rdBtnVectorSamplesManualSetting_CheckedChanged(object sender, EventArgs e)
        {
            //для синхронизации isChecked автоматического/ручного задания количества сэмплов между собой и с учетом расчета модуля/фазы
            var rdBtnVectorSamplesManualSetting = (RadioButton)sender;
            // Mirror of the auto-button handler; both must stay inverses of each other or the pair
            // would flip back and forth.
            rdBtnVectorSamplesAutoSetting.Checked = !rdBtnVectorSamplesManualSetting.Checked;
            chkLstBxSamples.Enabled = this.rdBtnVectorSamplesManualSetting.Checked;
            if (CZGConfig.Versions[CZGVersionType.CZG] < (CZGVersion)"4.0.2.0")
            {
                chkBxVectorSamplesDiffProtectUsing.Visible = rdBtnVectorSamplesAutoSetting.Checked;
            }
        }
        #endregion

        #region Перемещение цепей вверх
        /// <summary>
        /// Поднять цепь вверх
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlStrpBtnUpChain_Click(object sender, System.EventArgs e)
        {
            // Command enable state is refreshed after the move because the selection may now sit
            // at the top or bottom of the list.
            MoveUpSelectedChains();
            UpdateChainsCommandsEnable();
        }
        #endregion

        #region Перемещение цепей вниз
        /// <summary>
        /// Опустить цепь вниз
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlStrpBtnDownChain_Click(object sender, System.EventArgs e)
        {
            MoveDownSelectedChains();
            UpdateChainsCommandsEnable();
        }
        #endregion

        #region Перемещение векторов вверх
        /// <summary>
        /// Поднять вектор вверх
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlStrpBtnUpVector_Click(object sender, System.EventArgs e)
        {
            MoveUpSelectedVectors();
            UpdateVectorsCommandsEnable();
        }
        #endregion

        #region Перемещение векторов вниз
        /// <summary>
        /// Опустить вектор вниз
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlStrpBtnDownVector_Click(object sender, System.EventArgs e)
        {
            MoveDownSelectedVectors();
            UpdateVectorsCommandsEnable();
        }
        #endregion
        #endregion

        #endregion

        #region Контекстное меню окна списка векторов & Обработеки событий от пункта меню "Добавить реальный вектор"

        /// <summary>
        /// Добавить реальный векторы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlStrpMnuItmAddRealVectors_Click(object sender, EventArgs e)
        {
            CreateRealVectorsFromSelectedChains();
        }

        #endregion

        #region Обработчики событий от списка цепей

        #region Событие изменения размеров
        /// <summary>
        /// Событие изменения размеров
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstVwChains_Resize(object sender, EventArgs e)
        {
            m_lstVwChainsResized = true;
        }

        /// <summary>
        /// Событие изменения размеров
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstVwVectors_Resize(object sender, EventArgs e)
        {
            m_lstVwVectorsResized = true;
        }
        #endregion

        #region Событие изменения выделенного элемента
        /// <summary>
        /// Событие изменения выделенного элемента
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstVwChains_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While the chain list is being refilled, selection events are ignored so the current
            // chain is not reset by intermediate states.
            if (_reloadingChains) return;

            var lstVw = ((ListView)sender);

            //Необходимо, чтобы DataGridView редакторы перешли на контрол, с которого событие перехода началось
            //Необходимо в случае, если окно ввода данных вызвано в колонке Тип фильтра преобразователя, например, метод cmbBxTransducerFilterType_SelectedIndexChanged
            lstVw.Select();

            // With several items selected, the one with the lowest index becomes current,
            // independent of the order in which they were clicked.
            var lstItm = lstVw.SelectedItems.Cast<ListViewItem>().OrderBy(itm => itm.Index).FirstOrDefault();
            // The current chain is cleared only when the list is empty; an empty selection in a
            // non-empty list keeps the previous current chain.
            if (lstItm != null || CZGConfig.ChainList.Count == 0)
                m_CurrentChain = lstItm != null ? (CZGChain)lstItm.Tag : null;

            // A remembered chain that has since been removed from the configuration is dropped so
            // the view does not show a deleted object.
            if (m_CurrentChain != null && !CZGConfig.ChainList.Contains(m_CurrentChain))
                m_CurrentChain = null; 
            
            UpdateCurrentChainView();
            UpdateChainsCommandsEnable();
        }
        #endregion
        #endregion

        #region Обработчики событий от списка векторов
        /// <summary>
        /// Событие изменения выделенного элемента
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstVwVectors_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same rules as for chains: ignored during reload, lowest selected index wins, and an
            // empty selection only clears the current vector when the list has no items.
            if (_reloadingVectors) return;
            var lstVw = ((ListView)sender);

            //Необходимо, чтобы DataGridView редакторы перешли на контрол, с которого событие перехода началось
            //Необходимо в случае, если окно ввода данных вызвано в колонке Тип фильтра преобразователя, например, метод cmbBxTransducerFilterType_SelectedIndexChanged
            lstVw.Select();

            // ReSharper disable UseMethodAny.2
            var lstItm = lstVw.SelectedItems.Cast<ListViewItem>().OrderBy(itm => itm.Index).FirstOrDefault();
            // Here emptiness is checked on the list view items, not on the vector collection as
            // for chains.
            if(lstItm != null || lstVw.Items.Count == 0)
                m_CurrentVector = lstItm != null ? ((CZGVector)lstItm.Tag) : null;
            // ReSharper restore UseMethodAny.2

            if (m_CurrentVector != null && !CZGConfig.VectorList.Contains(m_CurrentVector))
                m_CurrentVector = null;

            UpdateCurrentVectorView();
            UpdateVectorsCommandsEnable();
        }
        #endregion
        #region Обработчики событий от свойств цепей

        private void cmbBxSensor_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.CurrentChain is CZGRealChain)
            {
                var sensor = ((CZGRealChain)this.CurrentChain).SensorInput == null ? null : ((CZGRealChain)this.CurrentChain).SensorInput.Sensor;

                // Escape restores the sensor stored in the chain, or no sensor if the chain has no
                // sensor input, discarding the unconfirmed choice in the combo box.
                if (e.KeyCode == Keys.Escape)
                {
                    //Восстанавливаем отображаемое значение из цепи
                    cmbBxSensor.SelectedValue = sensor;
                }                
            }
        }

        private void cmbBxSensor_Validating(object sender, CancelEventArgs e)
        {
            // Focus cannot leave the sensor box while no sensor is selected.
            if (cmbBxSensor.SelectedIndex == -1)
            {
                MessageBox.Show(Resources.AnalogInputsForm_cmbBxSensor_Validating_Датчик_не_выбран__Пожалуйста__повторите_ввод_, Resources.AnalogInputsForm_cmbBxSensor_Validating_Добавление_цепей, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Cancel = true;
            }
        }
        #endregion
        #region Приложение не занято

        /// <summary>
        /// Приложение не занято
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Application_Idle(object sender, EventArgs e)
        {
            // При перетаскивании цепей происходит ресайз
            if (m_lstVwChainsResized)
            {
                //Автоматически расширяем основную колонку
                lstVwChains.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.HeaderSize);
                m_lstVwChainsResized = false;
            }

            // При перетаскивании векторов происходит ресайз
            if (m_lstVwVectorsResized)
            {
                //Автоматически расширяем основную колонку
                lstVwVectors.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.HeaderSize);
                m_lstVwVectorsResized = false;
            }
        }
        #endregion

        /// <summary>
        /// The rule is applied on Click rather than CheckedChanged, so programmatic syncing of the
        /// radio buttons does not write to the vector; only a user click changes the rule.
        /// </summary>
        private void rdBtnVectorSamplesAutoSetting_Click(object sender, EventArgs e)
        {
            var rule = rdBtnVectorSamplesAutoSetting.Checked ? CZGVectorSamplesSettingRule.Auto : CZGVectorSamplesSettingRule.Manual;
            // ReSharper disable once RedundantBoolCompare
            var differentialProtectionActive = chkBxVectorSamplesDiffProtectUsing.Checked == true;
            ChangeCurrentVectorSamplesSettingRule(rule, differentialProtectionActive);
        }
        #region Обработчики событий от свойств вектора

        private void dtGrdVwAnalogInputs_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            //Выбор цепи
            if (e.ColumnIndex == 1 && e.RowIndex >= 0)
            {
                var dtGrdView = ((DataGridView)sender);
                var rowIndex = e.RowIndex;
                this.ChangeRealChainAnalogInput((CZGRealChain)this.CurrentChain, rowIndex, (CzgAnalogInput)dtGrdView[e.ColumnIndex, e.RowIndex].Value);
            }
        }

        private void dtGrdVectorFunctionOperands_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            //Выбор цепи
            if (e.ColumnIndex == 1 && CurrentVector != null)
            {
                var dtGrdView = ((DataGridView)sender);
                var rowIndex = e.RowIndex;
                var calcVector = (CZGCalculatedVector)this.CurrentVector;

                var func = calcVector.Function.LZGFunction;
                // All current operand values are copied and only the edited row is replaced, so
                // the function is rebuilt with a full argument array.
                var newArgs = calcVector.Function.Operands.Select(op => op.Value).ToArray();
                var operand = calcVector.Function.GetOperand(rowIndex);
                if (operand.OperandType == VectorFunctionOperandType.Vector)
                {
                    var cmb = (DataGridViewComboBoxCell)dtGrdView[1, rowIndex];
                    // A vector operand is resolved by position: the combo box item index is used
                    // as the index into the vector list, so the item order must match the order of
                    // VectorList.
                    var newSelectedIndex = cmb.Items.IndexOf(cmb.Value);
                    newArgs[rowIndex] = CZGConfig.VectorList[newSelectedIndex];
                }
                else if (operand.OperandType == VectorFunctionOperandType.Numeric)
                {
                    //В случае если в ячейке происходит редактирование числовых данных, то значение необходимо спарсить до типа данных ячейки
                    //В окне функции аргументы - цифровые значения типа double.
                    //Значение double парсится в ячейке как <Double>, но если там int значение - парсится в ячейке как <Int32>, при этом в колекции функции значения - <Double>
                    //Необх. удостовериться, что свойство e.ParsingApplied = true, что бы избежать повторного вызова события контролом DataGridViewCellParsing, после применения к свойству свойства Value.
                    newArgs[rowIndex] = (double)dtGrdView[1, rowIndex].Value;
                }

                this.ChangeCurrentCalcVectorFunction(func, newArgs);
            }
        }

        private void dtGrdVectorFunctionOperands_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            this.dtGrdFunctionOperands_CellValidating(sender, e, Resources.AnalogInputsForm_dtGrdVectorFunctionOperands_CellValidating_CZG_генератор_Редактирование_вычисляемого_вектора_);
        }

        private void dtGrdVectorFunctionOperands_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                var dtGrdView = (DataGridView)sender;

                if (dtGrdView[e.ColumnIndex, e.RowIndex] is DataGridViewTextBoxCell)
                {
                    // Only text cells are parsed into double here; combo box cells in the same
                    // column keep their selected object.
                    e.Value = DataParser.ParseDouble(e.Value.ToString());
                    e.ParsingApplied = true;
                }
            }
        }
        #endregion

        #region Обработчики событий от свойств цепи

        private void dtGrdChainFunctionOperands_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            this.dtGrdFunctionOperands_CellValidating(sender, e, Resources.AnalogInputsForm_dtGrdChainFunctionOperands_CellValidating_CZG_генератор_Редактирование_вычисляемой_цепи_);
        }

        private void dtGrdChainFunctionOperands_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Chain operands are parsed with the same rule as vector operands.
            this.dtGrdVectorFunctionOperands_CellParsing(sender, e);
        }

        private void dtGrdChainFunctionOperands_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var dtGrdView = ((DataGridView)sender);
            if (e.ColumnIndex == 1)
            {
                var calcChain = (CZGCalculatedChain)this.CurrentChain;
                var newArgs = calcChain.Function.Operands.Select(op => op.Value).ToArray();
                var rowIndex = e.RowIndex;
                // Unlike vectors, the chain's edited cell value is stored as it is, without
                // conversion by operand type.
                newArgs[rowIndex] = dtGrdView[e.ColumnIndex, e.RowIndex].Value;

                this.ChangeCalcChainFunction(calcChain, calcChain.Function.LZGFunction, newArgs);
            }
        }

        private void cmbBxSensorInput_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.currentRealChainViewModel.SensorInput = (LZGSensorInput)((ComboBox)sender).SelectedValue;
        }
    
        private void cmbBxADCBlock_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The converter block and channel combo boxes hold int values, written straight to the
            // view model of the current real chain.
            this.currentRealChainViewModel.ADCBlock = (int)((ComboBox)sender).SelectedValue;
        }

        private void cmbBxPrecisionADCChannel_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.currentRealChainViewModel.PreciseADCChannel = (int)((ComboBox)sender).SelectedValue;
        }
        private void cmbBxRoughADCChannel_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.currentRealChainViewModel.RoughADCChannel = (int)((ComboBox)sender).SelectedValue;
        }

        private void propVwChainGeneralParameters_PropertyValueCellParsing(object sender, Controls.PropertiesViewCellParsingEventArgs e)
        {
            if (String.CompareOrdinal(e.PropertyItem.DataPropertyName, "Name") == 0)
            {
                // Chain names are trimmed, and a null value becomes an empty string.
                e.Value = (e.Value ?? String.Empty).ToString().Trim();
                e.ParsingApplied = true;
            }
        }
        #endregion

        #region Designer

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer-created components are released only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}
