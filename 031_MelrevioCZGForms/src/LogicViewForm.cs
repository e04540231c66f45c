using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib.Data;
using Melrevio.Common;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib.CZG;
using Melrevio.CzgServices.TransactionService;
using LogicEditor;
using LogicEditor.Graph.LogicElements;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Matrix;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Представление логической схемы CZG-документа: редактор логики (LogicSchemeEditor), привязанный к
    /// конфигурации документа. Привязка к событиям конфигурации и синхронизация элементов схемы с
    /// конфигурацией выполняются в наследниках (LogicView2) через точки расширения.
    /// </summary>
    public class LogicViewForm : LogicSchemeEditor, ICzgDocumentView
    {
        private ICzgConfig _czgConfig;
        private CzgDocumentBase _czgDocument;
        private bool _czgEventsWired;

        public new ICzgConfig CZGConfig
        {
            get => _czgConfig;
            protected set { _czgConfig = value; base.CZGConfig = value as CzgConfigBase; }
        }

        public CzgDocumentBase CzgDocument
        {
            get => _czgDocument;
            set => _czgDocument = value;
        }

        ICzgDocument ICzgDocumentView.CzgDocument => _czgDocument;

        public CzgCommandManager CzgCommandManager { get; private set; }

        /// <summary>
        /// Менеджер команд, общий с представлениями подсхем (они получают его от родительского представления).
        /// </summary>
        public CzgCommandManager CommandManager
        {
            get => CzgCommandManager;
            set => CzgCommandManager = value;
        }

        public virtual bool IsCzgCommandsTemplateRealized => false;

        public string ViewName => Properties.Resources.SubSystemLogicViewForm_ViewName_Подсхема_логики;

        public new HostApplicationType HostApplicationType =>
            _czgDocument?.HostApplicationType ?? base.HostApplicationType;

        public CzgGeneratorLicense License => _czgDocument?.License ?? CzgGeneratorLicense.NoAuthorize;

        public FormAllows Allows { get; set; }

        public ViewType ViewType => new ViewType(GetType(), TabText);

        public void Initialize(ICzgDocument czgDoc)
        {
            if (czgDoc == null)
                throw new ArgumentNullException(nameof(czgDoc));
            _czgDocument = (CzgDocumentBase)czgDoc;
            Initialize(_czgDocument.CzgConfig, _czgDocument.CzgCommandManager);
        }

        public void Initialize(ICzgConfig czgConfig)
        {
            Initialize(czgConfig, null);
        }

        public void Initialize(ICzgConfig czgConfig, CzgCommandManager commandManager)
        {
            if (czgConfig == null)
                throw new ArgumentNullException(nameof(czgConfig));
            _czgConfig = czgConfig;
            base.CZGConfig = czgConfig as CzgConfigBase;
            CzgCommandManager = commandManager;
            WireCzgEvents();
        }

        public virtual void UpdateView()
        {
        }

        public void WireCzgEvents()
        {
            if (_czgEventsWired || _czgConfig == null) return;
            OnWiringCzgEvents();
            _czgEventsWired = true;
        }

        public void UnwireCzgEvents()
        {
            if (!_czgEventsWired) return;
            OnUnwiringCzgEvents();
            _czgEventsWired = false;
        }

        /// <summary>
        /// Подписка на события конфигурации, по которым схема синхронизируется с ней.
        /// </summary>
        protected virtual void OnWiringCzgEvents() { }

        protected virtual void OnUnwiringCzgEvents() { }

        /// <summary>
        /// Приведение схемы в соответствие с конфигурацией (после загрузки или отмены команды).
        /// </summary>
        public void RestoreCzgLogicIntegrity(bool afterLoading)
        {
            OnRestoringCzgLogicIntegrity(afterLoading);
            foreach (var msg in LogList)
                LogInfo(msg);
            LogList.Clear();
            UpdateSchemeView();
        }

        /// <summary>
        /// Синхронизация элементов схемы с конфигурацией; выполняется наследником для своего поколения конфигурации.
        /// </summary>
        protected virtual void OnRestoringCzgLogicIntegrity(bool afterLoading = false) { }

        /// <summary>
        /// Построение схемы по конфигурации (для конфигурации без сохранённой схемы).
        /// </summary>
        public void ImportElementsFromCzg()
        {
            OnImportingElementsFromCzg();
            UpdateSchemeView();
        }

        protected virtual void OnImportingElementsFromCzg() { }

        /// <summary>
        /// Синхронизация защит схемы с конфигурацией.
        /// </summary>
        public virtual void SyncProtects() { }

        /// <summary>
        /// Синхронизация приёмных цепей схемы с конфигурацией.
        /// </summary>
        public virtual void SyncPrcList(bool updateBounds = true) { }

        /// <summary>
        /// Синхронизация выдержек времени схемы с конфигурацией.
        /// </summary>
        public virtual void SyncDTs(bool flex = false) { }

        /// <summary>
        /// Синхронизация программных накладок схемы с конфигурацией.
        /// </summary>
        public virtual void SyncProgramLinings(bool flex = false) { }

        /// <summary>
        /// Обновить вход/выход защиты на схеме по защите конфигурации.
        /// </summary>
        protected virtual void UpdateLogicProtectInOutFromCzgProtect(BlockConnector logicProtctInOut, ICzgProtect czgProtect) { }

        /// <summary>
        /// Цепь блока выходов по номеру бита (null, если бита нет).
        /// </summary>
        protected virtual ICzgOutputBlockCircuit GetOutputBlockCircuitByBit(int bitNumber) => null;

        /// <summary>
        /// Обновить выход матрицы на схеме по выходу матрицы отключений конфигурации.
        /// </summary>
        protected virtual void UpdateLogicMatrixOutputFromCzgOffCircuit(BlockConnector logicMatrixOutput, CZGOffMatrixOutput offCircuit) { }

        /// <summary>
        /// Обновить имя и номер входа матрицы на схеме по входу матрицы конфигурации (метку правит наследник).
        /// </summary>
        protected virtual void UpdateLogicImosPropertiesByCzgImos(BlockConnector logicImos, ICzgImos czgImos)
        {
            if (string.CompareOrdinal(logicImos.InOutName, czgImos.Name) == 0 && logicImos.InOutNumber == czgImos.Index)
                return;
            logicImos.UpdateProperties(logicImos.Label, logicImos.BitNumber, czgImos.Name, czgImos.Index, czgImos, true);
            SchemeChanged = true;
        }

        /// <summary>
        /// Обновить вход матрицы конфигурации по входу матрицы на схеме (адрес и имя переносит наследник).
        /// </summary>
        protected virtual void UpdateCzgImosPropertiesByLogicImos(ICzgImos czgImos, BlockConnector logicImos) { }

        /// <summary>
        /// Сообщения синхронизации, накопленные за проход; выводятся в журнал документа по его окончании.
        /// </summary>
        protected readonly List<string> LogList = new List<string>();

        protected void LogInfo(string msg)
        {
            _czgDocument?.Log?.Info(msg);
        }

        protected void LogError(string msg)
        {
            _czgDocument?.Log?.Error(msg);
        }

        protected void LogError(string msg, Exception exception)
        {
            _czgDocument?.Log?.Error(exception, msg);
        }

        /// <summary>
        /// Синхронизировать (не flex) входы матрицы схемы с входами матрицы конфигурации: входы без связи
        /// связываются по порядку; при syncImosWithMatrix лишние входы удаляются, недостающие добавляются;
        /// при syncImosState свойства входов обновляются по конфигурации.
        /// </summary>
        public virtual void SyncImos(bool syncImosWithMatrix, bool syncImosState = false)
        {
            var czgMatrix = base.CZGConfig?.GetComponent<ICzgMatrix>();
            var matrixInputs = GetMatrixInputs();
            if (czgMatrix == null || matrixInputs == null)
                return;
            var hardImoses = Enumerable.Range(0, czgMatrix.HardImosCount).Select(czgMatrix.GetHardImos).ToList();
            for (var i = 0; i < matrixInputs.Inputs.Count && i < hardImoses.Count; i++)
                if (matrixInputs.Inputs[i].CzgTag == null && !matrixInputs.Inputs.Any(input => input.CzgTag == hardImoses[i]))
                    matrixInputs.Inputs[i].CzgTag = hardImoses[i];
            if (syncImosWithMatrix)
            {
                var removedInputs = matrixInputs.Inputs.Where(input => !hardImoses.Contains(input.CzgTag as ICzgImos)).ToList();
                foreach (var input in removedInputs)
                    matrixInputs.RemoveInput(input, true);
                if (removedInputs.Any())
                {
                    SchemeChanged = true;
                    LogInfo(string.Format(Resources.LogicViewForm_SyncImos_In_the_scheme_of_logic_matrix_inputs_is_removed___0_, string.Join(", ", removedInputs.Select(input => input.Label))));
                }
                foreach (var czgImos in hardImoses.Except(matrixInputs.Inputs.Select(input => input.CzgTag).OfType<ICzgImos>()).ToList())
                {
                    var newInput = matrixInputs.InsertInput(Math.Min(hardImoses.IndexOf(czgImos), matrixInputs.Inputs.Count), czgImos.Name, true);
                    newInput.CzgTag = czgImos;
                    SchemeChanged = true;
                    LogInfo(Resources.LogicViewForm_SyncImos_Добавлен_вход_матрицы_);
                }
                matrixInputs.CorrectSize();
            }
            if (syncImosState)
                foreach (var input in matrixInputs.Inputs.Where(input => input.CzgTag is ICzgImos))
                    UpdateLogicImosPropertiesByCzgImos(input, (ICzgImos)input.CzgTag);
            matrixInputs.RelocateConnectors();
            DeleteUnusedLines();
        }

        /// <summary>
        /// Синхронизировать выходы элемента "Выходы матрицы" с (не flex) выходами матрицы отключений конфигурации.
        /// </summary>
        protected virtual void SyncMatrixOutputs()
        {
            var offMatrix = base.CZGConfig?.GetComponent<CZGOffMatrix>();
            var element = GetMatrixOutputsElement();
            if (offMatrix == null || element == null)
                return;
            var czgOutputs = offMatrix.Where(output => !output.IsFlex).ToList();
            // Выходы без связи связываются по биту блока выходов и метке, остальные - по порядку.
            foreach (var output in element.Outputs.Where(item => item.CzgTag == null && item.BitNumber >= 0))
            {
                var blockCircuit = GetOutputBlockCircuitByBit(output.BitNumber);
                var matrixOutput = blockCircuit == null ? null : offMatrix.GetOffCircuitByBlockCircuit(blockCircuit);
                if (matrixOutput != null && !matrixOutput.IsFlex && matrixOutput.ShortName == output.Label && !element.Outputs.Any(item => item.CzgTag == matrixOutput))
                    output.CzgTag = matrixOutput;
            }
            foreach (var output in element.Outputs.Where(item => item.CzgTag == null))
            {
                var matrixOutput = czgOutputs.ElementAtOrDefault(element.Outputs.IndexOf(output));
                if (matrixOutput != null && !element.Outputs.Any(item => item.CzgTag == matrixOutput))
                    output.CzgTag = matrixOutput;
            }
            if (element.Outputs.Any(item => item.CzgTag == null))
                LogError(Resources.LogicViewForm_SyncMatrixOutputs_Error_synchronizing_element__Matrix_outputs_);
            foreach (var connector in element.Outputs.ToList())
            {
                if (connector.CzgTag is CZGOffMatrixOutput matrixOutput && czgOutputs.Contains(matrixOutput))
                    continue;
                element.RemoveOutput(connector);
                SchemeChanged = true;
                LogInfo(string.Format(Resources.LogicViewForm_SyncMatrixOutputs_Matrix_output___0___removed, connector.InOutName));
            }
            foreach (var newMatrixOutput in czgOutputs.Except(element.Outputs.Select(item => item.CzgTag).OfType<CZGOffMatrixOutput>()).ToList())
            {
                element.AddOutput(string.Empty, -1, string.Empty, -1).CzgTag = newMatrixOutput;
                SchemeChanged = true;
                LogInfo(string.Format(Resources.LogicViewForm_SyncMatrixOutputs_Added_matrix_output___0__, newMatrixOutput.Name));
            }
            foreach (var connector in element.Outputs)
                UpdateLogicMatrixOutputFromCzgOffCircuit(connector, (CZGOffMatrixOutput)connector.CzgTag);
            element.RelocateConnectors();
            DeleteUnusedLines();
        }

        /// <summary>
        /// Синхронизировать элемент ввода/вывода защит с защитами конфигурации: выход на каждую защиту
        /// (по индексу), лишние выходы удаляются.
        /// </summary>
        protected virtual void SyncProtectsInputOutput()
        {
            var protects = base.CZGConfig?.GetComponent<ICzgProtectList>();
            var element = GetProtectsInOutElement();
            if (protects == null || element == null)
                return;
            foreach (var connector in element.Outputs.ToList())
            {
                var protect = connector.CzgTag as ICzgProtect
                              ?? protects.ProtectEnumeration.FirstOrDefault(item => item.Index == connector.InOutNumber && !element.Outputs.Any(output => output.CzgTag == item));
                if (protect == null || !protects.Contains(protect))
                {
                    element.RemoveOutput(connector);
                    SchemeChanged = true;
                    continue;
                }
                connector.CzgTag = protect;
            }
            foreach (var protect in protects.ProtectEnumeration.Except(element.Outputs.Select(item => item.CzgTag).OfType<ICzgProtect>()).ToList())
            {
                element.AddOutput(string.Empty, -1, string.Empty, -1).CzgTag = protect;
                SchemeChanged = true;
            }
            foreach (var connector in element.Outputs)
                UpdateLogicProtectInOutFromCzgProtect(connector, (ICzgProtect)connector.CzgTag);
            element.RelocateConnectors();
            DeleteUnusedLines();
        }

        /// <summary>
        /// Пустой буфер ресурса выключателей удаляется из схемы.
        /// </summary>
        protected virtual void SyncResourceOfSwitchesElement()
        {
            var element = Elements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.ResourceOfSwitches);
            if (element == null || element.Outputs.Count > 0)
                return;
            DeleteElement(element);
            SchemeChanged = true;
            LogInfo(Resources.LogicViewForm_SyncResourceOfSwitchesElement_В_логике_удалён_пустой_буфер_ресурса_выключателей_);
        }
    }
}
