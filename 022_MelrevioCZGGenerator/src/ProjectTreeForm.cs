/*
 * Dockable project panel that shows each open configuration document as one top-level tree node.
 * The document node's Tag holds the document, and deeper nodes may hold ViewType values.
 * AddDocument builds a node tree through CzgDocumentTreeBuilder and subscribes this form to change
 * events of a CzgDocument2 configuration. RemoveDocument detaches the node and the handlers. Every
 * configuration handler funnels into UpdateDocumentTree, which may call RebuildTree; RebuildTree
 * runs RemoveDocument and then AddDocument in rebuild mode, so the existing document node is kept
 * and only its children are synced by TreeSyncAndRebuild. Initialize must supply the main form
 * before documents are added, because AddDocument, TreeSyncAndRebuild and the close menu use it.
 */
namespace Melrevio.CZGGenerator
{
    using Melrevio.Common;
    using Melrevio.CZGForms;
    using Melrevio.CZGForms.Views;
    using Melrevio.CZGGenerator.Properties;
    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZG2.Blocks.SV;
    using Melrevio.CZGLib.CZG2.ElectronicKeys;
    using Melrevio.CZGLib.CZG2.Protects;
    using Melrevio.CZGLib.LZG;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using WeifenLuo.WinFormsUI.Docking;
    using Version = Melrevio.CZGLib.CZG.Version;

    /// <summary>
    /// Окно проекта.
    /// </summary>
    public class ProjectTreeForm : DockContent
    {
        /// <summary>
        /// Главная форма приложения.
        /// </summary>
        private MainForm _mainForm;

        /// <summary>
        /// Режим сортировки дерева проекта.
        /// </summary>
        private ProjectTreeSortMode sortMode = ProjectTreeSortMode.NoSort;
        #region Свойства

        /// <summary>
        /// Возвращает выбранный в дереве проекта документ.
        /// </summary>
        public ICzgDocument SelectedCZGDocument { get; private set; }

        /// <summary>
        /// Тип приложения, в котором используется класс.
        /// </summary>
        public HostApplicationType HostApplicationType { get; set; }

        /// <summary>
        /// Режим сортировки дерева проекта.
        /// </summary>
        public ProjectTreeSortMode SortMode
        {
            get { return this.sortMode; }

            set
            {
                // Assigning the current mode again returns here, so the tree is not rebuilt.
                if (this.sortMode == value)
                {
                    return;
                }

                this.sortMode = value;
                // Any real change of mode passes every CzgDocument2 configuration through
                // UpdateDocumentTree.
                RebuildProjectTree();
            }
        }
        #endregion

        #region События
        /// <summary>
        /// Событие, возникающее при выборе вида документа.
        /// </summary>
        public event EventHandler DocumentViewSelected;
        #endregion

        #region Методы

        /// <summary>
        /// Метод, инициализирующий событие, возникающие при выборе вида документа.
        /// </summary>
        /// <param name="docViewType">Вид документа, на который переключиться.</param>
        private void OnDocumentViewSelected(ViewType docViewType)
        {
            // The sender is the selected view type rather than this form, so subscribers must cast
            // sender to ViewType to learn which view to open.
            DocumentViewSelected?.Invoke(docViewType, EventArgs.Empty);
        }
        #endregion
        #region Конструкторы

        /// <summary>
        /// Инициализирует новый экземпляр класса.
        /// </summary>
        public ProjectTreeForm()
        {
            InitializeComponent();

            TabText = Resources.ProjectTreeForm_ProjectTreeForm_Project;
            // Registers this form's image list as the shared one, so image indices used for tree
            // nodes refer to the entries set up in InitializeComponent.
            IconProvider.SharedImageList = imageList1;
        }

        #endregion
        /// <summary>
        /// Получает необходимые параметры для создания управляющего элемента.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var resultParams = base.CreateParams;
                // Adds one extended-style bit to the style the base class computes and keeps all
                // of its other bits.
                resultParams.ExStyle = resultParams.ExStyle | 33554432;
                return resultParams;
            }
        }

        /// <summary>
        /// Пользовательский инициализатор.
        /// </summary>
        public void Initialize(MainForm mainForm)
        {
            // This reference must be set before AddDocument runs, because AddDocument subscribes a
            // main-form handler to serial protocol changes.
            _mainForm = mainForm;
        }



        /// <summary>
        /// Определяет, открыт ли конфигурационный файл программы с именем <paramref name="fileName"/>.
        /// </summary>
        /// <param name="fileName">Имя проверяемого конфигурационного файла.</param>
        /// <returns>Если <c>true</c> - конфигурационный файл уже открыт. Иначе - <c>false</c>.</returns>
        public bool ConfigFileAlredyOpened(string fileName)
        {
            // Shortcut for an empty tree; the query below would also yield false there.
            if (projectTree.Nodes.Count == 0)
            {
                return false;
            }

            // Only top-level document nodes are checked. Their tags are cast to CzgDocumentBase,
            // and a node whose tag is some other type gives a null file name. That null matches
            // when fileName itself is null.
            return Enumerable.Range(0, projectTree.Nodes.Count).Any(index => projectTree.Nodes[index].Tag != null && (projectTree.Nodes[index].Tag as CzgDocumentBase)?.FileName == fileName);
        }

        /// <summary>перестраивает дерево проекта.
        /// 
        /// </summary>
        public void RebuildProjectTree()
        {
            // The top-level document configurations are copied into a list before any update runs,
            // so the updates work from a fixed snapshot of the documents.
            var cfgs = projectTree.Nodes
                .OfType<TreeNode>()
                .Select(node => node.Tag as CzgDocument2)
                .Where(doc => doc != null)
                .Select(doc => doc.CzgConfig)
                .ToList();
            // Each configuration goes through the full UpdateDocumentTree check, which rebuilds
            // the node when the feature nodes no longer match or the version threshold is reached.
            cfgs.ForEach(cfg => UpdateDocumentTree(cfg));
        }

        /// <summary>
        /// Добавляет документ в дерево проекта.
        /// </summary>
        /// <param name="document">Новый документ.</param>
        /// <param name="docInfo">Информация о документе.</param>
        /// <param name="prevNode">Невидимый узел ДО.</param>
        public void AddDocument(ICzgDocument document, CzgDocumentTreeBuilder.DocumentInfo docInfo,
            TreeNode prevNode = null)
        {
            // A complete new node tree is always built for the document. In rebuild mode it only
            // serves as the model to compare against, and it is never inserted as a whole.
            var prjNode = CzgDocumentTreeBuilder.GetDocumentTree(document, false);

            // Example: a previous node at index 2 gives index 3. With no previous node the index
            // is 0. In rebuild mode this index must point at the document's own existing node, and
            // RebuildTree ensures that by capturing the previous node before anything changes.
            var indexProject = prevNode != null ? prevNode.Index + 1 : 0;

            switch (docInfo)
            {
                case CzgDocumentTreeBuilder.DocumentInfo.RebuildTree:
                    // Rebuild mode keeps the existing top-level node and merges the differences
                    // into it, so expansion and open views of untouched nodes survive.
                    TreeSyncAndRebuild(prjNode, indexProject);
                    break;
                case CzgDocumentTreeBuilder.DocumentInfo.NewDocument:
                case CzgDocumentTreeBuilder.DocumentInfo.OpenDocument:
                    // FileNameChanged is subscribed only when a document is first added. Rebuilds
                    // skip this branch and do not attach it again.
                    document.CzgConfig.FileNameChanged += this.CZGConfigFileNameChanged;
                    projectTree.Nodes.Insert(indexProject, prjNode);
                    // A new or opened document becomes the selected node and is shown fully
                    // expanded.
                    projectTree.SelectedNode = prjNode;
                    prjNode.ExpandAll();
                    break;
                case CzgDocumentTreeBuilder.DocumentInfo.CloseDocument:
                    // Closing leaves the tree unchanged, but the event wiring below still runs for
                    // a CzgDocument2.
                    break;
            }

            // Only CzgDocument2 documents get event wiring and become SelectedCZGDocument. Other
            // document types just get their node.
            var czgDocument2 = document as CzgDocument2;

            if (czgDocument2 != null)
            {
                CzgConfig2 czgConfig = czgDocument2.CzgConfig;
                CzgEthernetProtocolList czgEthernetProtocolList = czgConfig?.EthernetProtocols;
                if (czgEthernetProtocolList != null)
                {
                    // Each -= / += pair keeps exactly one subscription, even though AddDocument
                    // runs again for the same configuration on every rebuild. Removing a handler
                    // that is not attached does nothing.
                    czgEthernetProtocolList.EthernetProtocolChanged -= this.EthernetProtocolListChanged;
                    czgEthernetProtocolList.EthernetProtocolChanged += this.EthernetProtocolListChanged;

                    czgEthernetProtocolList.EthernetProtocolAdded -= this.EthernetProtocolListOnEthernetProtocolAdded;
                    czgEthernetProtocolList.EthernetProtocolAdded += this.EthernetProtocolListOnEthernetProtocolAdded;

                    czgEthernetProtocolList.EthernetProtocolRemoved -= this.EthernetProtocolListOnEthernetProtocolRemoved;
                    czgEthernetProtocolList.EthernetProtocolRemoved += this.EthernetProtocolListOnEthernetProtocolRemoved;

                    // Only the first IEC 61850 protocol present now gets the parameter handler.
                    // Protocols added later are wired by
                    // EthernetProtocolListOnEthernetProtocolAdded.
                    var item = czgEthernetProtocolList.FirstOrDefault(x => x.IsIec61850);
                    if (item != null)
                    {
                        item.EthernetProtocolParameterChanged -= this.EthernetProtocolOnEthernetProtocolParameterChanged;
                        item.EthernetProtocolParameterChanged += this.EthernetProtocolOnEthernetProtocolParameterChanged;
                    }
                }
                if (czgDocument2.CzgConfig?.Soft != null)
                {
                    // The CP-logic handlers, both this form's and the logic view's, are attached
                    // only for configurations with Is4511Not5000 set.
                    if (czgDocument2.CzgConfig.Is4511Not5000)
                    {
                        czgDocument2.CzgConfig.Soft.UseCpLogicChangedEvent += UseCPLogicChanged;
                        czgDocument2.CzgConfig.Soft.UseCpLogicChangedEvent += czgDocument2.LogicViewCP.OnUseSlowLogicChanged;

                        // Metering protect handlers are wired only when electricity metering is
                        // enabled and the protect list exists.
                        if (czgDocument2.CzgConfig.ElectricityMeteringEnabled() && czgDocument2.CzgConfig.ProtectList != null)
                        {
                            czgDocument2.CzgConfig.ProtectList.ProtectAdded -= this.EMPProtectAdded;
                            czgDocument2.CzgConfig.ProtectList.ProtectAdded += this.EMPProtectAdded;
                            czgDocument2.CzgConfig.ProtectList.ProtectRemoved -= this.EMPProtectRemoved;
                            czgDocument2.CzgConfig.ProtectList.ProtectRemoved += this.EMPProtectRemoved;
                        }
                    }
                }

                var serialList = czgConfig?.SerialProtocols;
                if (serialList != null)
                {
                    serialList.SerialProtocolChanged += this.SerialProtocolListChanged;
                    // Serial protocol changes are also forwarded to the main form's own handler,
                    // which is why _mainForm must already be set.
                    serialList.SerialProtocolChanged += _mainForm.SerialProtocolListChanged;
                }

                // ElectronicKeysSettings is dereferenced without a check, so it must exist; only
                // the key list inside it may be null.
                ElectronicKeyList electronicKeyList = czgDocument2.CzgConfig.ElectronicKeysSettings.ElectronicKeyList;
                if (electronicKeyList != null)
                {
                    electronicKeyList.ElectronicKeyAddedRangeEvent += this.ElectronicKeyAddedRangeChanged;
                }
                // The client functionality-code handler is attached only when the configuration
                // version, compared as a CZGVersion, is at least the given version and a client
                // exists.
                if (czgConfig.CzgVersion >= (Version.CZGVersion)"4.5.0.6" && czgConfig.Client != null)
                {
                    czgConfig.Client.FunctionalityCodeEventHandler -= this.FuncCodeChanged;
                    czgConfig.Client.FunctionalityCodeEventHandler += this.FuncCodeChanged;
                }
                if (czgConfig.OperationalControlSupported())
                {
                    // Operational control settings are watched only when the configuration
                    // supports that feature.
                    czgConfig.Soft.OperationalControlSettingsEnabledHandler -= this.OperationalControlSettingsChanged;
                    czgConfig.Soft.OperationalControlSettingsEnabledHandler += this.OperationalControlSettingsChanged;
                }

                czgConfig.RestoredFromMemento += this.CzgConfig_RestoredFromMemento;
                // Adding and removing blocks share one handler, which ignores virtual input
                // blocks.
                czgConfig.BlockList.BlockAdded -= this.BlockListChanged;
                czgConfig.BlockList.BlockAdded += this.BlockListChanged;
                czgConfig.BlockList.BlockRemoved -= this.BlockListChanged;
                czgConfig.BlockList.BlockRemoved += this.BlockListChanged;
                czgConfig.SettingsGroupCountChanged -= this.CfgOnSettingsGroupCountChanged;
                czgConfig.SettingsGroupCountChanged += this.CfgOnSettingsGroupCountChanged;

                // The added document becomes SelectedCZGDocument, including after a rebuild, which
                // restores the null that RemoveDocument set.
                SelectedCZGDocument = czgDocument2;
            }
        }

        /// <summary>
        /// Синхронизирует и перестраивает узел активного документа.
        /// </summary>
        /// <param name="prjNode">Узел проекта.</param>
        /// <param name="indexProject">Индекс узла проекта в treeView.</param>
        private void TreeSyncAndRebuild(TreeNode prjNode, int indexProject)
        {
            // Both subtrees are flattened root first, and nodes are matched by Tag, not by text.
            // This works because tags such as ViewType objects identify a node in both the old and
            // the new tree.
            var mainNodes = CollectAllNodes(projectTree.Nodes[indexProject]);
            var newNodes = CollectAllNodes(prjNode);
            var mainNodesTags = new HashSet<object>(mainNodes.Select(x => x.Tag));
            var newNodesTags = new HashSet<object>(newNodes.Select(x => x.Tag));

            // When both trees carry the same set of tags, the existing node is left untouched,
            // including its expansion and selection.
            if (mainNodesTags.SetEquals(newNodesTags))
            {
                return;
            }

            // toInsert holds nodes whose tags are only in the new tree, and toRemove holds nodes
            // whose tags are only in the existing one.
            var toInsert = newNodes.Where(x => !mainNodesTags.Contains(x.Tag)).ToList();
            var toRemove = mainNodes.Where(x => !newNodesTags.Contains(x.Tag)).ToList();

            foreach (var node in toInsert)
            {
                if (node.Tag.Equals(mainNodes[0].Tag))
                {
                    mainNodes[0].Nodes.Insert(node.Index, node);
                    continue;
                }

                // A new node goes under the existing node whose tag equals its parent's tag in the
                // new tree, at the same index. If that parent is itself new, no existing match is
                // found and nothing is inserted, because the child arrives together with its
                // inserted parent. The index can exceed or shift relative to the existing
                // children, so positions are best-effort.
                mainNodes.FirstOrDefault(x => x.Tag.Equals(node.Parent.Tag))?.Nodes.Insert(node.Index, node);
            }

            foreach (var node in toRemove)
            {
                node.Parent.Nodes.Remove(node);
            }

            // Views can only be closed when the main form's active document is a CzgDocument2,
            // because its OpenedDocumentViews list is the source.
            if (toRemove.Any()
                && this._mainForm.ActiveDocument is CzgDocument2 document)
            {
                // Only removed tags that are ViewType values count. Every open view of those types
                // is closed so that no view remains for a node that has left the tree.
                var toClose = new HashSet<ViewType>(toRemove.Select(x => x.Tag).OfType<ViewType>());
                document.OpenedDocumentViews.Where(d => toClose.Contains(d.ViewType)).ToList().ForEach(x => x.Close());
            }

            // The document node is expanded again after the merge, so inserted nodes are visible.
            mainNodes[0].ExpandAll();
        }


        /// <summary>
        /// The result lists the subtree root first, in pre-order. TreeSyncAndRebuild relies on
        /// element 0 being the document node itself. A null tree gives an empty list.
        /// </summary>
        private List<TreeNode> CollectAllNodes(TreeNode tree)
        {
            var result = new List<TreeNode>();
            this.CollectNodes(tree, result);
            return result;
        }

        /// <summary>
        /// Depth-first walk that adds each node before its children, so the parent always comes
        /// before its descendants in the list.
        /// </summary>
        private void CollectNodes(TreeNode node, IList<TreeNode> result)
        {
            if (node == null)
            {
                return;
            }

            result.Add(node);

            foreach (TreeNode childNode in node.Nodes)
            {
                this.CollectNodes(childNode, result);
            }
        }

        private void EthernetProtocolListOnEthernetProtocolRemoved(object sender, EventArgs e)
        {
            // A removed IEC 61850 protocol has its parameter handler detached, so it no longer
            // triggers tree updates.
            if (sender is CzgEthernetProtocol czgEthernetProtocol && czgEthernetProtocol.IsIec61850)
                czgEthernetProtocol.EthernetProtocolParameterChanged -=
                    this.EthernetProtocolOnEthernetProtocolParameterChanged;
        }

        private void EthernetProtocolListOnEthernetProtocolAdded(object sender, EventArgs e)
        {
            // A newly added IEC 61850 protocol gets the same parameter handler that AddDocument
            // attaches to the protocol present at load time.
            if (sender is CzgEthernetProtocol czgEthernetProtocol && czgEthernetProtocol.IsIec61850)
                czgEthernetProtocol.EthernetProtocolParameterChanged +=
                    this.EthernetProtocolOnEthernetProtocolParameterChanged;
        }

        private void EthernetProtocolOnEthernetProtocolParameterChanged(object sender,
            CustomEventArgs<CzgEthernetProtocolAdditionalParameter> e)
        {
            // Only a change to the parameter whose limit carries this exact name updates the tree.
            // The configuration is reached through the protocol's owner list and that list's
            // owner.
            if (e.Value.Limit.Name.Equals("EthernetProtocols_61850_10"))
                this.UpdateDocumentTree(((CzgEthernetProtocol)sender).Owner.Owner);
        }

        /// <summary>Удаляет заданный документ из дерева проекта.
        /// 
        /// </summary>
        /// <param name="document">Документ для удаления.</param><param name="docInfo">Информация о документе.</param>
        internal void RemoveDocument(ICzgDocument document, CzgDocumentTreeBuilder.DocumentInfo docInfo)
        {
            // In rebuild mode the document node stays in place, so AddDocument can merge into it.
            // Otherwise the top-level node tagged with this document is removed, and if none is
            // found the method returns before any handler is detached.
            if (docInfo != CzgDocumentTreeBuilder.DocumentInfo.RebuildTree)
            {
                var node =
                    projectTree.Nodes.Cast<TreeNode>()
                        .FirstOrDefault(item => item.Tag == document);
                if (node == null)
                    return;
                node.Remove();
            }

            var czgDocument2 = document as CzgDocument2;
            if (czgDocument2 != null)
            {
                CzgConfig2 czgConfig = czgDocument2.CzgConfig;
                // Unlike AddDocument, this reads EthernetProtocols without a null-conditional, so
                // CzgConfig must not be null here.
                CzgEthernetProtocolList czgEthernetProtocolList = czgConfig.EthernetProtocols;
                if (czgEthernetProtocolList != null)
                {
                    czgEthernetProtocolList.EthernetProtocolChanged -= this.EthernetProtocolListChanged;
                    czgEthernetProtocolList.EthernetProtocolAdded -= this.EthernetProtocolListOnEthernetProtocolAdded;
                    czgEthernetProtocolList.EthernetProtocolRemoved -= this.EthernetProtocolListOnEthernetProtocolRemoved;

                    var item = czgEthernetProtocolList.FirstOrDefault(x => x.IsIec61850);
                    if (item != null)
                        item.EthernetProtocolParameterChanged -= this.EthernetProtocolOnEthernetProtocolParameterChanged;
                }
                if (czgConfig.Soft != null)
                {
                    // Both CP-logic handlers are detached unconditionally. Removing handlers that
                    // were never attached, as for non-4511 configurations, has no effect.
                    czgConfig.Soft.UseCpLogicChangedEvent -= UseCPLogicChanged;
                    czgConfig.Soft.UseCpLogicChangedEvent -= czgDocument2.LogicViewCP.OnUseSlowLogicChanged;
                }

                var serialList = czgConfig.SerialProtocols;
                if (serialList != null)
                {
                    serialList.SerialProtocolChanged -= this.SerialProtocolListChanged;
                    serialList.SerialProtocolChanged -= _mainForm.SerialProtocolListChanged;
                }

                ElectronicKeyList electronicKeyList = czgConfig.ElectronicKeysSettings.ElectronicKeyList;
                if (electronicKeyList != null)
                {
                    electronicKeyList.ElectronicKeyAddedRangeEvent -= this.ElectronicKeyAddedRangeChanged;
                }
                if (czgConfig.Client != null)
                    czgConfig.Client.FunctionalityCodeEventHandler -= this.FuncCodeChanged;
                // The metering protect handlers are detached whenever the metering point list
                // exists, which covers every case in which AddDocument could have attached them.
                if (czgConfig.ElectricityMeteringPointList != null)
                {
                    czgConfig.ProtectList.ProtectAdded -= this.EMPProtectAdded;
                    czgConfig.ProtectList.ProtectRemoved -= this.EMPProtectRemoved;
                }
                czgConfig.RestoredFromMemento -= this.CzgConfig_RestoredFromMemento;
                czgConfig.SettingsGroupCountChanged -= this.CfgOnSettingsGroupCountChanged;
                czgConfig.BlockList.BlockAdded -= this.BlockListChanged;
                czgConfig.BlockList.BlockRemoved -= this.BlockListChanged;
                czgConfig.SettingsGroupCountChanged -= this.CfgOnSettingsGroupCountChanged;

                // The selection is cleared even when a different document was selected. A rebuild
                // sets it again in AddDocument.
                this.SelectedCZGDocument = null;
            }
        }

        /// <summary>
        /// Возвращает узел, предшествующий узлу указанного документа.
        /// </summary>
        /// <param name="document">Указанный документ.</param>
        /// <returns>Предыдущий узел документа.</returns>
        private TreeNode GetPreviousDocumentNode(ICzgDocument document)
        {
            // Returns the top-level node just before the document's node. The result is null both
            // for the first document and for a document not in the tree, and AddDocument then uses
            // index 0.
            TreeNode documentNode = this.GetDocumentNode(document);
            if (documentNode != null)
            {
                return documentNode.PrevNode;
            }

            return null;
        }

        /// <summary>
        /// Возвращает узел заголовка документа для указанного документа.
        /// </summary>
        /// <param name="document">Указанный документ.</param>
        /// <returns>Узел документа.</returns>
        private TreeNode GetDocumentNode(ICzgDocument document)
        {
            // Documents are matched by reference against top-level node tags only.
            return projectTree.Nodes.Cast<TreeNode>().FirstOrDefault(item => item.Tag == document);
        }

        /// <summary>
        /// Возвращает первый по порядку вид для указанного документа.
        /// </summary>
        /// <param name="document">Указанный документ.</param>
        /// <returns>Первый по порядку вид документа.</returns>
        public ViewType GetDocumentFirstView(ICzgDocument document)
        {
            if (document == null)
                throw new ArgumentNullException("document");
            // For the older document type, the first view is the tag of the first grandchild node.
            // A missing node or an empty first level gives null.
            if (document is CzgDocument)
            {
                TreeNode documentNode = projectTree.Nodes.Cast<TreeNode>().FirstOrDefault(item => item.Tag == document);
                if (documentNode == null || documentNode.Nodes.Count == 0 || documentNode.Nodes[0].Nodes.Count == 0)
                    return (ViewType)null;
                // This cast assumes the grandchild's tag is a ViewType, which the tree builder
                // must guarantee.
                return (ViewType)documentNode.Nodes[0].Nodes[0].Tag;
            }

            if (document is CzgDocument2)
            {
                // A CzgDocument2 always starts on the same project startup view, without looking
                // at the tree.
                return CzgDocumentViewTypes2.CzgProjectStartupView;
            }

            // Documents of any other type have no first view.
            return null;
        }

        /// <summary>
        /// Вызывается при смене имени файла конфигурации.
        /// </summary>
        private void CZGConfigFileNameChanged(object sender, CzgEventArgs e)
        {
            // The sender must be a CzgConfigBase. The first top-level node whose document owns
            // this exact configuration object is renamed.
            var cfg = (CzgConfigBase)sender;
            foreach (TreeNode node in projectTree.Nodes)
            {
                var czgDocument = node.Tag as ICzgDocument;
                if (czgDocument != null && czgDocument.CzgConfig == cfg)
                {
                    // Example: a file name of dir/a.czg shows as a.czg in the node text, while the
                    // tooltip keeps the full name.
                    node.Text = Path.GetFileName(cfg.FileName);
                    node.ToolTipText = cfg.FileName;
                    break;
                }
            }
        }

        /// <summary>
        /// При двойном щелчке по узлу дерева открывает соответствующий вид документа.
        /// </summary>
        /// <param name="sender">Отравитель.</param>
        /// <param name="e">Аргументы.</param>
        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            var docView = e.Node.Tag;

            // Only nodes tagged with a ViewType open a view. Document nodes and grouping nodes do
            // nothing on double-click.
            if (docView is ViewType)
                OnDocumentViewSelected((ViewType)docView);
        }

        /// <summary>
        /// При нажатии кнопки мыши выбирает узел и документ, к которому он относится.
        /// </summary>
        /// <param name="sender">Дерево проекта.</param>
        /// <param name="e">Аргументы.</param>
        private void treeView1_MouseDown(object sender, MouseEventArgs e)
        {
            // This handler reacts to any mouse button. A right-click therefore also selects the
            // node under the pointer before the context menu decides whether to open.
            var tree = (TreeView)sender;
            var node = tree.GetNodeAt(e.Location);
            if (node == null)
                return;
            tree.SelectedNode = node;
            // Climbs to the top-level node, so clicking any child selects the document it belongs
            // to.
            while (node.Parent != null)
                node = node.Parent;
            // Hard cast: every top-level node tag must be an ICzgDocument.
            this.SelectedCZGDocument = (ICzgDocument)node.Tag;
        }

        private void RebuildTree(ICzgDocument doc)
        {
            if (doc == null)
            {
                return;
            }

            // The previous node is captured before any change, so AddDocument can compute the
            // index of the document's still-present node from it.
            var prevNode = this.GetPreviousDocumentNode(doc);

            // The order matters: detaching handlers first and re-adding them afterwards leaves
            // exactly one subscription of each handler that AddDocument wires with a guard.
            this.RemoveDocument(doc, CzgDocumentTreeBuilder.DocumentInfo.RebuildTree);
            this.AddDocument(doc, CzgDocumentTreeBuilder.DocumentInfo.RebuildTree, prevNode);
        }

        /// <summary>
        /// Обработчик события добавления ЗТ.
        /// </summary>
        private void EMPProtectAdded(object sender, EventArgs args)
        {
            var protectList = sender as CzgProtectsList2;
            if (protectList == null)
                return;
            // The tree is updated only when this add leaves exactly one metering protect. Going
            // from 0 to 1 updates the tree; going from 1 to 2 does not.
            if (protectList.Count(p => p.LzgProtect.BaseProtectName.Equals(Features.ElectricityMeteringProtectName)) == 1)
                UpdateDocumentTree(protectList.GetOwner<CzgConfig2>());
        }

        /// <summary>
        /// Обработчик события удаления ЗТ.
        /// </summary>
        private void EMPProtectRemoved(object sender, EventArgs args)
        {
            var protectList = sender as CzgProtectsList2;
            if (protectList == null)
                return;
            // The tree is updated only after the last metering protect is gone. Going from 2 to 1
            // does nothing; going from 1 to 0 updates.
            if (!protectList.Any(p => p.LzgProtect.BaseProtectName.Equals(Features.ElectricityMeteringProtectName)))
                UpdateDocumentTree(protectList.GetOwner<CzgConfig2>());
        }

        private void EthernetProtocolListChanged(object sender, EventArgs args)
        {
            // The sender is cast to the protocol list, so this handler must only be attached to
            // CzgEthernetProtocolList events.
            UpdateDocumentTree(((CzgEthernetProtocolList)sender).Owner);
        }

        private void UseCPLogicChanged(object sender, EventArgs args)
        {
            // Senders that are not a CzgConfig2 are ignored instead of failing the cast.
            var cfg = sender as CzgConfig2;
            if (cfg == null)
                return;
            UpdateDocumentTree(cfg);
        }

        private void ElectronicKeyAddedRangeChanged(object sender, EventArgs args)
        {
            UpdateDocumentTree(((ElectronicKeyList)sender).Owner);
        }

        private void SerialProtocolListChanged(object sender, EventArgs args)
        {
            var cfg = ((CzgSerialProtocolList)sender).Owner;
            UpdateDocumentTree(cfg);
        }

        private void BlockListChanged(object sender, CzgElementEventArgs<CzgBlock2> args)
        {
            // Adding or removing a virtual inputs block never changes the tree.
            if (args.Element is CzgVirtualInputsBlock)
                return;
            UpdateDocumentTree(((CzgBlocksList2)sender).Owner);
        }

        private void FuncCodeChanged(object sender, EventArgs args)
        {
            // The client's owner is cast to CzgConfig2 without a check.
            UpdateDocumentTree((CzgConfig2)((CZGClient)sender).Owner);
        }

        private void OperationalControlSettingsChanged(object sender, EventArgs args)
        {
            UpdateDocumentTree(((CzgSoftSettings2)sender).Owner);
        }

        private void CzgConfig_RestoredFromMemento(object sender, CzgEventArgs e)
        {
            // After the configuration is restored from a memento, its tree is checked again
            // because any feature may have changed.
            UpdateDocumentTree((CzgConfig2)sender);
        }

        private void CfgOnSettingsGroupCountChanged(object sender, EventArgs eventArgs)
        {
            UpdateDocumentTree((CzgConfig2)sender);
        }

        /// <summary>
        /// Обновляет содержимое дерева проекта в зависисмости от свойств конфигурации.
        /// </summary>
        /// <param name="czgConfig">Конфигурация, по свойствам которой необходимо обновить содержимое дерева проекта.</param>
        public void UpdateDocumentTree(CzgConfig2 czgConfig)
        {
            // The configuration's owner must be an ICzgDocument. docNode may be null when the
            // document is not in the tree, and the helper checks then report absence.
            ICzgDocument doc = (ICzgDocument)czgConfig.Owner;
            var docNode = this.GetDocumentNode(doc);

            // A Modbus client counts as present if any Ethernet protocol is a Modbus TCP client or
            // any serial protocol is a Modbus RTU client.
            bool hasModbusClient = czgConfig.EthernetProtocols.Any(x => x.IsModbusTCPClient) ||
                              czgConfig.SerialProtocols.Any(x => x.LzgProgramProtocol.IsModbusRTUClient);

            // The existing Modbus client node is captured before any rebuild, so its tag can still
            // be used afterwards to close the view.
            TreeNode modbusClientNode = DocumentTreeContainsModbusClient(docNode);

            // A rebuild happens when the configuration and the tree disagree about any of the four
            // feature nodes, or always from the given version on. Example: a first IEC 61850
            // protocol with no matching node gives true != false, so the tree is rebuilt.
            if ((czgConfig.EthernetProtocols.Any(x => x.IsIec61850) != DocumentTreeContainsIec61850(docNode))
                || (hasModbusClient ^ (modbusClientNode != null))

                || (czgConfig.SerialProtocols.Any(x => x.LzgProgramProtocol.IsIec103Master) != DocumentTreeContainsIec103Master(docNode))
                || (czgConfig.SerialProtocols.Any(x => x.LzgProgramProtocol.IsDDTSensor) != DocumentTreeContainsDDTSensors(docNode))
                || czgConfig.CzgVersion >= (Version.CZGVersion)"4.5.1.1")
            {
                this.RebuildTree(doc);
            }

            // Если удалили клиента из очереди
            if (!hasModbusClient)
            {
                // Views are closed through the selected document, not through doc, and a null
                // selection skips this step.
                var docAsDocBase = (CzgDocumentBase)SelectedCZGDocument;
                if (docAsDocBase != null && modbusClientNode != null)
                {
                    // The node's tag identifies the view type whose open view is closed once no
                    // Modbus client remains.
                    var docView = docAsDocBase.GetOpenedDocumentView((ViewType)modbusClientNode.Tag);
                    docView?.Close();
                }
            }

            // Если удалили все SV блоки
            if (!czgConfig.BlockList.Any(x => x is CzgSvBlock))
            {
                var docAsDocBase = (CzgDocumentBase)SelectedCZGDocument;
                if (docAsDocBase != null)
                {
                    // The incoming-SV node is found by its localized title anywhere under the
                    // document node.
                    var svNode = docNode?.GetNodeByText(Melrevio.CZGLib.Properties.Resources.CzgDocumentViewTypes2_Incoming_SV);
                    if (svNode != null)
                    {
                        // With no SV blocks left, the open view for the incoming-SV node is
                        // closed.
                        var docView = docAsDocBase.GetOpenedDocumentView((ViewType)svNode.Tag);
                        docView?.Close();
                    }
                }
            }


            // The tree builder gets the final say on the document node after any rebuild or view
            // closing.
            if (doc is CzgDocument2 czgDocument)
                CzgDocumentTreeBuilder.OnConfigChanged(czgDocument, docNode);
        }

        /// <summary>
        /// Проверяет наличие клиента Modbus в узловом дереве документа.
        /// </summary>
        /// <param name="docNode">Узел дерева документа.</param>
        /// <returns>Узел клиента Modbus, если он есть в дереве документа. Иначе - <see langword="null"/>.</returns>
        private static TreeNode DocumentTreeContainsModbusClient(TreeNode docNode)
        {
            // Only direct children of the document node are searched, by exact ordinal comparison
            // with the localized title. A null docNode gives null.
            return docNode?.Nodes.Cast<TreeNode>().FirstOrDefault(x => string.CompareOrdinal(x.Text, Resources.CzgDocumentTreeBuilder_ModbusClient) == 0);
        }

        /// <summary>
        /// Проверяет наличие конечного устройства Iec61850 в узловом дереве документа.
        /// </summary>
        /// <param name="docNode">Узел дерева документа.</param>
        /// <returns>Если <see langword="true"/> - в дереве документа есть конечное устройство IEC61850. Иначе - <see langword="false"/>.</returns>
        private static bool DocumentTreeContainsIec61850(TreeNode docNode)
        {
            // The comparison with true turns the null produced by a missing docNode into false.
            return docNode?.Nodes.Cast<TreeNode>().Any(x => string.CompareOrdinal(x.Text, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_IEC61850) == 0) == true;
        }

        /// <summary>
        /// Проверяет наличие узла МЭК 103 в узловом дереве документа.
        /// </summary>
        /// <param name="docNode">Узел дерева документа.</param>
        /// <returns>Если <see langword="true"/> - в дереве документа есть узел МЭК60870-5-103. Иначе - <see langword="false"/>.</returns>
        private static bool DocumentTreeContainsIec103Master(TreeNode docNode)
        {
            // Same direct-children title search as the other checks, using the IEC 103 master
            // title.
            return docNode?.Nodes.Cast<TreeNode>().Any(x => string.CompareOrdinal(x.Text, Resources.Iec103MasterTitle) == 0) == true;
        }

        /// <summary>
        /// Проверяет наличие узла ДДТ-датчики в узловом дереве документа.
        /// </summary>
        /// <param name="docNode">Узел дерева документа.</param>
        /// <returns>Если <see langword="true"/> - в дереве документа есть узел конфигурирования ДДТ-датчиков. Иначе - <see langword="false"/>.</returns>
        private static bool DocumentTreeContainsDDTSensors(TreeNode docNode)
        {
            // поиск, не относится ли узел к логической части
            TreeNode searchNode = docNode?.Nodes.Cast<TreeNode>()
                .FirstOrDefault(x => string.CompareOrdinal(x.Text, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Логическая_часть) == 0);
            // The DDT sensor node lives one level deeper, under the logic-part node. If that node
            // is missing, the result is false.
            return searchNode?.Nodes.Cast<TreeNode>().Any(n => string.CompareOrdinal(n.Text, Resources.CzgDocumentTreeBuilder_Configuring_polling_of_DDT_sensors) == 0) == true;
        }

        /// <summary>
        /// При нажатии на правую кнопку мыши по элементу дерева проекта показывает контекстное меню.
        /// </summary>
        /// <param name="sender">Объект дерева проекта.</param>
        /// <param name="e">Аргументы.</param>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // The menu opens only when the selected node is a document node. The close item is
            // shown for it and hidden otherwise.
            var cancel = true;
            if (this.projectTree.SelectedNode?.Tag is ICzgDocument)
            {
                cancel = false;
                this.mnuItmClose.Visible = true;
            }
            else
            {
                this.mnuItmClose.Visible = false;
            }

            // Cancelling prevents an empty menu from appearing over child nodes.
            e.Cancel = cancel;
        }

        /// <summary>
        /// При выборе пункта контекстного меню закрывает документ дерева проекта.
        /// </summary>
        /// <param name="sender">Элемент дерева проекта.</param>
        /// <param name="e">Аргументы.</param>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The close item acts on the selected document node, which MouseDown sets on
            // right-click, and leaves the closing to the main form.
            var node = projectTree.SelectedNode;
            var document = node?.Tag as ICzgDocument;
            if (document != null)
                _mainForm.CloseDocument(document);
        }

        private void projectTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        #region Designer generated code
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuItmClose;
        /// <summary>
        /// Top-level nodes are tagged with documents and deeper nodes mostly with ViewType values.
        /// The handlers above depend on this layout.
        /// </summary>
        private System.Windows.Forms.TreeView projectTree;

        /// <summary>
        /// Очистка всех используемых ресурсов.
        /// </summary>
        /// <param name="disposing">Освобождать управляемые ресурсы.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu and the image list created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectTreeForm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuItmClose = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.projectTree = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Name = "toolStrip1";
            // 
            // contextMenuStrip1
            // 
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItmClose});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // mnuItmClose
            // 
            resources.ApplyResources(this.mnuItmClose, "mnuItmClose");
            this.mnuItmClose.Name = "mnuItmClose";
            this.mnuItmClose.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            this.imageList1.Images.SetKeyName(7, "");
            this.imageList1.Images.SetKeyName(8, "");
            this.imageList1.Images.SetKeyName(9, "");
            this.imageList1.Images.SetKeyName(10, "DT.bmp");
            this.imageList1.Images.SetKeyName(11, "Switch.bmp");
            this.imageList1.Images.SetKeyName(12, "Interface.bmp");
            this.imageList1.Images.SetKeyName(13, "Control Panel.png");
            this.imageList1.Images.SetKeyName(14, "Workgroup.png");
            this.imageList1.Images.SetKeyName(15, "goose-icon.png");
            this.imageList1.Images.SetKeyName(16, "upaskBlock.bmp");
            this.imageList1.Images.SetKeyName(17, "calculator.png");
            this.imageList1.Images.SetKeyName(18, "network-share.png");
            this.imageList1.Images.SetKeyName(19, "project.png");
            this.imageList1.Images.SetKeyName(20, "net.png");
            this.imageList1.Images.SetKeyName(21, "client.png");
            this.imageList1.Images.SetKeyName(22, "data.png");
            this.imageList1.Images.SetKeyName(23, "settings.png");
            this.imageList1.Images.SetKeyName(24, "protect.png");
            this.imageList1.Images.SetKeyName(25, "ElecticityMetering.png");
            this.imageList1.Images.SetKeyName(26, "Server104.png");
            // 
            // projectTree
            // 
            resources.ApplyResources(this.projectTree, "projectTree");
            this.projectTree.ContextMenuStrip = this.contextMenuStrip1;
            this.projectTree.HideSelection = false;
            this.projectTree.ImageList = this.imageList1;
            this.projectTree.Name = "projectTree";
            this.projectTree.ShowNodeToolTips = true;
            this.projectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.projectTree_AfterSelect);
            this.projectTree.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            this.projectTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseDown);
            // 
            // ProjectTreeForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.projectTree);
            this.Controls.Add(this.toolStrip1);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.HideOnClose = true;
            this.Name = "ProjectTreeForm";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRight;
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

}
