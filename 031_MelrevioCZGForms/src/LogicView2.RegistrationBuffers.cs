/*
 * Keeps special buffer elements of the logic scheme in step with the device configuration: the
 * access matrix, the calculation result buffer, the settlement cycle buffer and the setting groups
 * buffer. Each method looks up its ReceptionChain by its ReceptionChainElement kind. It creates
 * the chain at (50, 50) if it is missing and moves it down to a free position. It then adds,
 * removes, renumbers and renames outputs to match a configuration list. Every method first checks
 * a version or support condition and returns without touching the scheme when that check fails.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2.Matrix;
using LogicEditor.Graph.LogicElements;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;

namespace Melrevio.CZGForms {
    public partial class LogicView2 : LogicViewForm {
        #region Вспомогательные функции
        #region Синхронизация людей, имеющих доступ к изменению уставок в матрице
        /// <summary>
        /// Синхронизация людей, имеющих доступ к изменению уставок в матрице
        /// </summary>
        private void SyncAccessMatrixOutputs()
        {
            // Older permission versions have no access matrix, so nothing is created or updated.
            if (CZGConfig.LZGConfig.LzgPermissionVersion <= "1.0.0.0") return;
            // Only the first access-matrix chain is used; any further ones are left as they are.
            var accessMatrix = LogicScheme.Elements
                .OfType<ReceptionChain>().FirstOrDefault(item =>
                    item.ReceptionChainElement == ReceptionChainElementType.ЛюдиИмеющиеДоступКматрице
                );
            if (accessMatrix == null)
            {
                int width = 200;
                // One divider height per user function gives each function output its own slot;
                // e.g. 5 functions give a height of 5 × ImosDividerHeight.
                int height = Features.ImosDividerHeight * CZGConfig.UserFunctions.Count;
                accessMatrix = new ReceptionChain(new System.Drawing.Point(50, 50), new System.Drawing.Size(width, height), true) {
                    ReceptionChainElement = ReceptionChainElementType.ЛюдиИмеющиеДоступКматрице,
                    Name = Resources.LogicView2_SyncAccessMatrixOutputs_Матрица_доступа
                };
                // Outputs the constructor may have created are cleared so the bit numbers assigned
                // below start at 0.
                while(accessMatrix.Outputs.Count>0) {  accessMatrix.RemoveOutput(accessMatrix.Outputs[0]); }

                int bitnumber = 0;
                var numberAccessMatrixOutputs = CZGConfig.LZGConfig.ListLogicBuffers.GetAccessMatrixOutputsCount();
                numberAccessMatrixOutputs.Times(() =>
                {
                    var connector = accessMatrix.AddOutput(string.Empty, bitnumber++); //имена логических выходов генерируются автоматом в главной функции синхронизации
                    // Outputs beyond the user function count are kept but marked NotUsedInCompile;
                    // e.g. with 8 outputs and 5 functions, the outputs at bits 5 to 7 are
                    // excluded.
                    connector.NotUsedInCompile = accessMatrix.Outputs.Count > CZGConfig.UserFunctions.Count;
                });
                AddElement(accessMatrix);
                SchemeChanged = true;
                // Free space is searched only among non-flex elements.
                MoveElementDownToFreePosition(accessMatrix, LogicScheme.Elements.Where(element=>!element.IsFlex));
            }

            accessMatrix.Name = Resources.LogicView2_SyncAccessMatrixOutputs_Матрица_доступа;
            accessMatrix.Word = 0;

            //перемещаем выходы, уже существующие, в привязке к имени функции
            for (int i = 0; i < CZGConfig.UserFunctions.Count; i++)
            {
                // The matrix must have at least as many outputs as there are user functions;
                // output i gets bit i, the function's name and number i.
                var connector = accessMatrix.Outputs[i];
                connector.UpdateProperties(connector.Label, i, CZGConfig.UserFunctions[i].FunctionName, i);
            }

            // Outputs past the function count keep their name and number, but their bit index is
            // reset to their position.
            var stopLogicBitNumber = CZGConfig.UserFunctions.Count;
            while (accessMatrix.Outputs.Count > stopLogicBitNumber)
            {
                accessMatrix.Outputs[stopLogicBitNumber].UpdateProperties(accessMatrix.Outputs[stopLogicBitNumber].Label, stopLogicBitNumber, 
                    accessMatrix.Outputs[stopLogicBitNumber].InOutName, accessMatrix.Outputs[stopLogicBitNumber].InOutNumber);
                ++stopLogicBitNumber;
            }
            // Height only grows, so a chain that was enlarged earlier is not shrunk.
            if (accessMatrix.Height < Features.ImosDividerHeight * CZGConfig.UserFunctions.Count)
                accessMatrix.Height = Features.ImosDividerHeight * CZGConfig.UserFunctions.Count; //На случай неоднократной синхронизации

            // Connectors are laid out again after renumbering, then linked to other elements with
            // matching labels.
            accessMatrix.RelocateConnectors();
            LogicScheme.LinkConnectorsOfElementByLabels(accessMatrix);
        }
        #endregion

        #region Синхронизация буфера регистрации версии 4.5
        /// <summary>
        /// Синхронизация буфера регистрации версии 4.5
        /// </summary>
        /// <param name="afterLoading">Осуществляется ли синхронизация после загрузки из ЭС</param>
        void SyncCalculationResultBuffer(bool afterLoading = false)
        {
            // The calculation result buffer exists only from CZG version 4.5.0.0.
            if(this.CZGConfig.Versions[Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG] < "4.5.0.0") return;
            bool schemeChanged = false;
            var calcBuffer = LogicScheme.Elements
                .OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.БуферРегистрации_вер4_5);

            // Only measurings pushed to FP whose unit has a bit width in logicUnitBits get
            // outputs.
            var calcMeasBuffList = this.CZGConfig.CalculatedMeasuringList.Where(x => this.logicUnitBits.ContainsKey(x.MeasuringUnit.Unit) && x.PushToFP).ToList();

            // With nothing to register, an existing buffer is deleted rather than left empty.
            if (calcMeasBuffList.IsEmpty())
            {
                if (calcBuffer != null) DeleteElement(calcBuffer);
                return;
            }

            if (calcBuffer == null)
            {
                int width = 200;
                int height = Features.ImosDividerHeight * calcMeasBuffList.Count;
                calcBuffer = new ReceptionChain(new System.Drawing.Point(50, 50), new System.Drawing.Size(width, height), true)
                {
                    ReceptionChainElement = ReceptionChainElementType.БуферРегистрации_вер4_5,
                    Name = Resources.LogicView2_SyncCalculatedResultBuffer
                };
                AddElement(calcBuffer);
                schemeChanged = true;
                MoveElementDownToFreePosition(calcBuffer, LogicScheme.Elements.Where(element => !element.IsFlex));
            }

            calcBuffer.Name = Resources.LogicView2_SyncCalculatedResultBuffer;

            // After loading, outputs carry no tags yet, so they are tagged by position: each
            // measuring takes as many consecutive outputs as its bit width. E.g. widths 2 and 1
            // over three outputs tag outputs 0 and 1 with the first measuring and output 2 with
            // the second. Tagging stops when the outputs run out.
            if(afterLoading)
            {
                int bitCounter = 0;
                foreach (var item in calcMeasBuffList)
                {
                    int bitsCnt = logicUnitBits.ContainsKey(item.MeasuringUnit.Unit) ? logicUnitBits[item.MeasuringUnit.Unit] : 1;
                    bool stop = false;
                    for (int i = 0; i < bitsCnt; i++)
                    {
                        if (!(calcBuffer.Outputs.Count > bitCounter)) { stop = true; break; }
                        calcBuffer.Outputs[bitCounter++].CzgTag = item;
                    }
                    if (stop) break;
                }
            }

            // Outputs whose tagged measuring is no longer in the list are removed together with
            // their connected lines.
            var outputsToRemove = calcBuffer.Outputs.Where(output => !calcMeasBuffList.Contains(output.CzgTag)).ToList();
            foreach (var output in outputsToRemove)
            {
                if (output == null) continue;
                if (output.ConnectedLine != null) DeleteElement(output.ConnectedLine);                
                calcBuffer.RemoveOutput(output);
                schemeChanged = true;
            }
            foreach (var cm in calcMeasBuffList)
            {
                int indexOfitem = calcMeasBuffList.IndexOf(cm);
                // The start bit is the sum of the widths of all earlier measurings; e.g. widths 2,
                // 3 and 1 give start bits 0, 2 and 5.
                int startBit = calcMeasBuffList.GetRange(0, indexOfitem).Select(x => logicUnitBits.ContainsKey(x.MeasuringUnit.Unit) ? logicUnitBits[x.MeasuringUnit.Unit] : 1).Sum();
                int bitsCnt = logicUnitBits.ContainsKey(cm.MeasuringUnit.Unit) ? logicUnitBits[cm.MeasuringUnit.Unit] : 1;
                var outputs = calcBuffer.Outputs.Where(x => x.CzgTag == cm).Select(x => x).ToList();
                var dif = bitsCnt - outputs.Count;
                // Surplus outputs past the first bitsCnt of this measuring are removed with their
                // lines.
                if (dif < 0)
                {
                    outputs.GetRange(bitsCnt, Math.Abs(dif)).ForEach(bk =>
                      {
                          if (bk.ConnectedLine != null) DeleteElement(bk.ConnectedLine);
                          calcBuffer.RemoveOutput(bk);
                      });
                    schemeChanged = true;
                }
                else if (dif > 0)
                {
                    int outputs_cnt = outputs.Count;
                    // Missing outputs are inserted right after this measuring's existing ones;
                    // e.g. a 3-bit measuring at start bit 2 with one output gets new outputs at
                    // positions 3 and 4.
                    for (int i = startBit + outputs_cnt; i < startBit + bitsCnt; i++)
                    {
                        var output = calcBuffer.InsertOutput(i, true);
                        output.CzgTag = cm;
                    }
                    schemeChanged = true;
                }

                //Синхронизируем имена
                int bIndex = startBit;
                // Each output gets bit and number equal to bIndex. Multi-bit measurings get a
                // 1-based suffix, so a 3-bit measuring "U" at start bit 2 becomes U.1, U.2 and U.3
                // at bits 2, 3 and 4.
                calcBuffer.Outputs.Where(x => x.CzgTag == cm).ToList().ForEach(bc => bc.UpdateProperties(bc.Label, bIndex, cm.Name + (bitsCnt > 1 ? "." + (bIndex - startBit + 1) : string.Empty), bIndex++));
            }
            if (schemeChanged) SchemeChanged = true;
        }
        /// <summary>
        /// Синхронизация буфера регистрации версии 'Расчетные Расчетные сигналы для расчета характеристик силового оборудования'
        /// </summary>
        /// <param name="afterLoading">Осуществляется ли синхронизация после загрузки из ЭС</param>
        void SyncSettlementCycleBuffer(bool afterLoading = false)
        {
            // Also returns when no scheme is loaded.
            if (this.CZGConfig?.SettlementCycleSupported() != true || this.LogicScheme == null) return;
            bool schemeChanged = false;
            var sCycleBuff = LogicScheme.Elements
                .OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.SettlementCycleBuffer);

            // The source list is the matrix Imos entries marked for transfer to logic.
            var sCycleBuffList = CZGConfig.Matrix.ImosList.Where(x => x.TransferToLogic).ToList();

            // Without such entries, an existing settlement cycle buffer is deleted.
            if (sCycleBuffList.IsEmpty())
            {
                if (sCycleBuff != null)
                    this.DeleteElement(sCycleBuff);
                return;
            }
        }

        #endregion

        #region Синхронизация буфера регистрации группы уставок версии 4.5.0.4
        /// <summary>
        /// Синхронизация буфера регистрации группы уставок версии 4.5
        /// </summary>
        public void SyncSettingGroupsBuffer()
        {
            if (((CzgConfigBase) this.CZGConfig).Versions[Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG] < "4.5.0.4") return;
            bool schemeChanged = false;
            // All buffers of this kind are collected so that duplicates can be removed.
            var elementList = LogicScheme.Elements.OfType<ReceptionChain>().Where(item => item.ReceptionChainElement == ReceptionChainElementType.SettingGroupsBuffer).ToList();
            var settingGroupList = CZGConfig.SettingSuiteList.ToList();

            int ind = 0;
            // With fewer than two setting groups every buffer is deleted; otherwise all but the
            // first are deleted.
            elementList.ForEach(x => { if (settingGroupList.Count < 2 || ind > 0) DeleteElement(x); ind++; });
            // A single group needs no buffer, so the list is emptied and the method returns on the
            // next line.
            if (settingGroupList.Count == 1) settingGroupList.RemoveAt(0);
            if (settingGroupList.Count < 1) return;

            // The first collected buffer is the one the deletion step kept.
            var settingGroupsBuffer = elementList.FirstOrDefault();
            if (settingGroupsBuffer == null)
            {
                int width = 200;
                int height = Features.ImosDividerHeight * settingGroupList.Count;
                settingGroupsBuffer = new ReceptionChain(new System.Drawing.Point(50, 50), new System.Drawing.Size(width, height), true)
                {
                    ReceptionChainElement = ReceptionChainElementType.SettingGroupsBuffer,
                    Name = Resources.LogicView2_SyncSettingGroupsBuffer_ActiveSettingsGroup
                };
                AddElement(settingGroupsBuffer);
                schemeChanged = true;
                MoveElementDownToFreePosition(settingGroupsBuffer, LogicScheme.Elements.Where(element => !element.IsFlex));
            }

            settingGroupsBuffer.Name = Resources.LogicView2_SyncSettingGroupsBuffer_ActiveSettingsGroup;
            // dif is outputs minus groups: a positive value means surplus outputs, a negative
            // value means missing ones.
            var dif = settingGroupsBuffer.Outputs.Count - settingGroupList.Count;
            if (dif != 0)
            {
                // Outputs whose tag is not a current group are removed; before that, an Imos whose
                // name equals the output's name has its recept circuit cleared.
                var outputsToRemove = settingGroupsBuffer.Outputs.Where(output => !settingGroupList.Contains(output.CzgTag)).ToList();      
                foreach (var output in outputsToRemove)
                {
                    if (output == null) continue;
                    var imos = CZGConfig.Matrix.ImosList.FirstOrDefault(i => i.Name == output.InOutName);
                    imos?.ClearReceptCircuit();
                    if (output.ConnectedLine != null) DeleteElement(output.ConnectedLine);
                    settingGroupsBuffer.RemoveOutput(output);
                    schemeChanged = true;
                }
                if (settingGroupsBuffer.Outputs.Count < settingGroupList.Count)
                {
                    // Each missing group gets a new output inserted at the group's own index in
                    // the list.
                    var settingGroupsToAdd = settingGroupList.Where(settingGroup => settingGroupsBuffer.Outputs.FirstOrDefault(output => output.CzgTag == settingGroup) == null).ToList();
                    foreach (CZGSettingSuite settingGroup in settingGroupsToAdd)
                    {
                        settingGroupsBuffer.InsertOutput(settingGroupList.IndexOf(settingGroup), true);
                        schemeChanged = true;
                    }

                }
                // Any surplus that remains is trimmed from the end.
                while (settingGroupList.Count < settingGroupsBuffer.Outputs.Count)
                {
                    var outputToRemove = settingGroupsBuffer.Outputs.Last();
                    if (outputToRemove != null)
                    {
                        if (outputToRemove.ConnectedLine != null) DeleteElement(outputToRemove.ConnectedLine);
                        settingGroupsBuffer.RemoveOutput(outputToRemove);
                        schemeChanged = true;
                    }
                }
            }

            //синхронизация имен
            for (int i = 0; i < settingGroupList.Count; i++)
            {
                settingGroupsBuffer.Outputs[i].UpdateProperties(settingGroupsBuffer.Outputs[i].Label, i,
                    (CZGConfig.CzgVersion < "4.5.0.7" ? Resources.LogicView2_SyncSettingGroupsBuffer_SettingGroup + (i + 1).ToString() : CZGConfig.SettingSuiteList[i].Name),
                        settingGroupsBuffer.Outputs[i].InOutNumber);
                settingGroupsBuffer.Outputs[i].CzgTag = settingGroupList[i];
            }
            settingGroupsBuffer.Word = 0;

            if (dif > 0)
            {
                // Surplus outputs shrink the height proportionally; e.g. height 120 with 6 outputs
                // and 4 groups gives dif 2, 120 × 2 / 6 = 40, and a new height of 80. Otherwise
                // the height only grows to the minimum.
                settingGroupsBuffer.Height -= settingGroupsBuffer.Height * dif / (settingGroupList.Count + dif);
            }
            else if (settingGroupsBuffer.Height < Features.ImosDividerHeight * settingGroupList.Count) settingGroupsBuffer.Height = Features.ImosDividerHeight * settingGroupList.Count;
            // Connectors are laid out again and relinked by label after the outputs change.
            settingGroupsBuffer.RelocateConnectors();
            LogicScheme.LinkConnectorsOfElementByLabels(settingGroupsBuffer);
            if (schemeChanged) SchemeChanged = true;
        }
        #endregion
        #endregion
    }
}
