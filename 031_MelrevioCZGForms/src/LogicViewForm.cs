using System;
using Melrevio.ARMLib.Data;
using Melrevio.Common;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib.CZG;
using Melrevio.CzgServices.TransactionService;
using LogicEditor;
using LogicEditor.Graph.LogicElements;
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

        public new ICzgConfig CZGConfig => _czgConfig;

        public CzgDocumentBase CzgDocument => _czgDocument;

        ICzgDocument ICzgDocumentView.CzgDocument => _czgDocument;

        public CzgCommandManager CzgCommandManager { get; private set; }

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
    }
}
