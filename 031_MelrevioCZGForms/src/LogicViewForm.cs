using System;
using Melrevio.ARMLib.Data;
using Melrevio.Common;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib.CZG;
using Melrevio.CzgServices.TransactionService;
using LogicEditor;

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
    }
}
