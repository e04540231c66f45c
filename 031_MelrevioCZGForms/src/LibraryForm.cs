using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.Common;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Dock panel with the library tree on top and filter results below. Only one loader's layout
    /// is present at a time, and the event handlers index treeViewItems.Nodes[0] and Nodes[1]
    /// assuming that layout.
    /// </summary>
    public class LibraryForm : DockContent
    {
        #region TreeViewItems ImageIndex values

        /// <summary>
        /// Each value is a position in imageList1, matching the key order set in
        /// InitializeComponent (0 is LogicElementSet.bmp, 7 is signBlock.bmp). Changing the image
        /// list order means changing these.
        /// </summary>
        private const int Directory_ImageIndex = 0;
        private const int Block_ImageIndex = 1;
        private const int Protect_ImageIndex = 2;
        private const int RO_ImageIndex = 3;
        private const int Upask_ImageIndex = 4;
        private const int Sync_ImageIndex = 5;
        private const int PS_ImageIndex = 6;
        private const int Indication_ImageIndex = 7;

        #endregion TreeViewItems ImageIndex values

        /// <summary>
        /// This array, arrROTypeTitle and arrROTypeStartBit are parallel: index i describes
        /// reacting-body type value i+1, so all three must keep the same order and length.
        /// </summary>
        private static readonly string[] arrRoTypeNamePrefix = { "RO", "FRO", "TRO", "PROF", "TROF" };
        private static readonly string[] arrROTypeTitle =
        {
            Resources.LibraryForm_arrROTypeTitle_Простые__RO_,
            Resources.LibraryForm_arrROTypeTitle_Фильтровые__FRO_,
            Resources.LibraryForm_arrROTypeTitle_Трёхфазные__TRO_,
            Resources.LibraryForm_arrROTypeTitle_Простые_частотно_независимые__RO_f__,
            Resources.LibraryForm_arrROTypeTitle_Трёхфазные_частотно_независимые__TRO_f__
        };
        /// <summary>
        /// First SRAB bit of each type. RO, FRO and TRO count upward, so FRO covers bits 16..31.
        /// PROF and TROF count downward from their start, giving PROF bits 15..10 and TROF bits
        /// 47..44.
        /// </summary>
        private static readonly int[] arrROTypeStartBit = { 0, 16, 32, 15, 47 };

        #region Library, Protect, RO

        /// <summary>
        /// Cached from the current view's CZGConfig.LZGConfig in OnDocumentViewChanged; the two "2"
        /// loaders cast it to LzgConfig2.
        /// </summary>
        private LZGConfig _lzgConfig;

        public ICzgDocumentView DocumentView
        {
            get { return m_DocumentView; }
            set
            {
                // Reference check so that assigning the same view again does not rebuild the tree.
                // OnDocumentViewChanging must run while the old view is still set, because it
                // reads DocumentView to detach handlers from the old config.
                if (!ReferenceEquals(m_DocumentView, value))
                {
                    OnDocumentViewChanging();
                    m_DocumentView = value;
                    OnDocumentViewChanged();
                }
            }
        }

        private ICzgDocumentView m_DocumentView;

        #endregion

        public LibraryForm()
        {
            InitializeComponent();

            // Created here because OnDocumentViewChanged clears and refills this collection on
            // every reload and would fail on a null source.
            txtBxFilter.AutoCompleteCustomSource = new AutoCompleteStringCollection();
            TabText = Resources.LibraryForm_LibraryForm_Библиотека;
        }

        #region ProtectList_ProtectAdded

        // подписан на событие добавления защиты ProtectList
        private void ProtectList_ProtectAdded(object sender, CzgElementEventArgs<CZGProtect> e)
        {
            var protect = e.Element;
            // The library lists only protects not yet in the document, so one that gets added is
            // removed from the tree. Its node is found by reference to its LZGProtect.
            if (protect.ProtectType == CZGProtectType.Protect)
            {
                var protectNode = GetLibraryNodeByTag(protect.LZGProtect);
                if (protectNode != null)
                    protectNode.Remove();
            }
            else if (protect.ProtectType == CZGProtectType.ReactingBody)
            {
                // A reacting body may appear under two subgroups (RO and PROF share bits 10..15),
                // so every node with this bit is removed.
                RemoveROFromLibraryBySrabBit(((CZGReactingBody)protect).SRAB_ZA_Bit);
            }
        }

        #endregion ProtectList_ProtectAdded

        #region ProtectList_ProtectRemoved

        // подписан на событие удаления Protect ProtectList
        private void ProtectList_ProtectRemoved(object sender, CzgElementEventArgs<CZGProtect> e)
        {
            var protect = e.Element;
            if (protect.ProtectType == CZGProtectType.Protect)
            {
                var rootNode = treeViewItems.Nodes[0];
                // Counts siblings with a smaller Index and inserts there, so a list ordered by
                // Index stays ordered. Example: siblings with Index 1, 4, 7 and a returning
                // protect with Index 5 give a count of 2, so the node goes between 4 and 7. Every
                // child of Nodes[0] must carry an LZGProtect tag for the cast to succeed.
                var index = rootNode.Nodes.Cast<TreeNode>()
                                    .Select(trNodeItem => (LZGProtect)trNodeItem.Tag)
                                    .Count(lzgProtectItem => lzgProtectItem.Index < protect.LZGProtect.Index);
                var trNode = new TreeNode(protect.LZGProtect.Name)
                {
                    Tag = protect.LZGProtect,
                    ImageIndex = Protect_ImageIndex,
                    SelectedImageIndex = Protect_ImageIndex
                };
                rootNode.Nodes.Insert(index, trNode);
            }
            else if (protect.ProtectType == CZGProtectType.ReactingBody)
            {
                AddROToLibraryBySrabBit(((CZGReactingBody)protect).SRAB_ZA_Bit);
            }
        }

        #endregion ProtectList_ProtectRemoved

        #region ProtectList_ReactingBodyTypeChanged

        // подписан на событие изменения типа реагирующего органа ProtectList
        private void ProtectList_ReactingBodyTypeChanged(object sender, CzgElementEventArgs<CZGProtect> e)
        {
            // Type changes can alter which bits are free in several subgroups, so the whole
            // protect library is rebuilt instead of patched.
            ReloadLibraryProtects();
        }

        #endregion ProtectList_ReactingBodyTypeChanged

        #region protectList2_ProtectAdded

        // подписан на событие добавления защиты ProtectList
        private void protectList2_ProtectAdded(object sender, CzgElementEventArgs<CzgProtect2> e)
        {
            // Same removal as the older form, but matched by the CzgProtect2's LzgProtect
            // reference.
            var trNode = GetLibraryNodeByTag(e.Element.LzgProtect);
            if (trNode != null)
                trNode.Remove();
        }

        #endregion protectList2_ProtectAdded

        #region protectList2_ProtectRemoved

        // подписан на событие удаления Protect ProtectList
        private void protectList2_ProtectRemoved(object sender, CzgElementEventArgs<CzgProtect2> e)
        {
            var rootNode = treeViewItems.Nodes[0];
            CzgProtect2 protect = e.Element;
            // Same Index-ordered insertion as ProtectList_ProtectRemoved, with LzgProtect2 tags.
            // It assumes Nodes[0] is the flat root built by ReloadLibraryProtects2's older-format
            // branch.
            var index = rootNode.Nodes.Cast<TreeNode>()
                                .Select(trNodeItem => (LzgProtect2)trNodeItem.Tag)
                                .Count(lzgProtectItem => lzgProtectItem.Index < protect.LzgProtect.Index);
            var trNode = new TreeNode(protect.LzgProtect.Name)
            {
                Tag = protect.LzgProtect,
                ImageIndex = Protect_ImageIndex,
                SelectedImageIndex = Protect_ImageIndex
            };
            rootNode.Nodes.Insert(index, trNode);
        }

        #endregion protectList2_ProtectRemoved

        #region GetNodeByTag

        /// <summary>
        /// Depth-first, pre-order search that returns the first node whose Tag is the very same
        /// object (reference identity, not Equals), or null when no node matches.
        /// </summary>
        private static TreeNode GetNodeByTag(TreeNodeCollection trNCollection, object tag)
        {
            foreach (TreeNode trN in trNCollection)
            {
                if (ReferenceEquals(trN.Tag, tag))
                {
                    return trN;
                }
                // Leaves are not descended into; the recursion only enters nodes that have
                // children.
                if (trN.Nodes.Count <= 0)
                    continue;

                TreeNode trNRec = GetNodeByTag(trN.Nodes, tag);
                if (trNRec != null)
                    return trNRec;
            }

            return null;
        }

        #endregion GetNodeByTag

        #region GetLibraryNodeByTag

        private TreeNode GetLibraryNodeByTag(object tag)
        {
            return GetNodeByTag(treeViewItems.Nodes, tag);
        }

        #endregion GetLibraryNodeByTag

        #region RemoveROFromLibraryBySrabBit

        /// <summary>
        /// Scans the RO type subgroups under treeViewItems.Nodes[1]. Matches are collected first
        /// and removed afterwards, because removing nodes while enumerating the same collection
        /// would break the enumeration.
        /// </summary>
        private void RemoveROFromLibraryBySrabBit(int srabBit)
        {
            var removeNodes = new List<TreeNode>();
            foreach (TreeNode node in treeViewItems.Nodes[1].Nodes)
                foreach (TreeNode nodeRO in node.Nodes)
                    if (((CZGReactingBody)nodeRO.Tag).SRAB_ZA_Bit == srabBit)
                        removeNodes.Add(nodeRO);
            foreach (TreeNode node in removeNodes)
                node.Remove();
        }

        #endregion RemoveROFromLibraryBySrabBit

        #region AddROToLibraryBySrabBit

        private void AddROToLibraryBySrabBit(int srabBit)
        {
            // Removes any existing node for the bit first so that re-adding never duplicates it.
            RemoveROFromLibraryBySrabBit(srabBit);
            var rootNode = treeViewItems.Nodes[1];
            var roTypeLen = ((m_DocumentView.CZGConfig.CzgVersion >= "4.0.2.0") ? 3 : 5);
            for (var i = 0; i < roTypeLen; i++)
            {
                var roType = (CZGReactingBodyType)(i + 1);

                // ищем номер
                var num = -1;
                // Maps the bit to its zero-based number within each type. Example: bit 20 gives
                // FRO number 4, titled "FRO5". With five types, bit 13 matches both RO (number 13,
                // "RO14") and PROF (-(13-15) = 2, "PROF3"), so a node is added to each subgroup.
                if (srabBit >= 0 && srabBit <= 15 && roType == CZGReactingBodyType.RO)
                    num = srabBit - arrROTypeStartBit[i];
                else if (srabBit >= 16 && srabBit <= 31 && roType == CZGReactingBodyType.FRO)
                    num = srabBit - arrROTypeStartBit[i];
                else if (srabBit >= 32 && srabBit <= 47 && roType == CZGReactingBodyType.TRO)
                    num = srabBit - arrROTypeStartBit[i];
                else if (srabBit >= 10 && srabBit <= 15 && roType == CZGReactingBodyType.PROF)
                    num = -(srabBit - arrROTypeStartBit[i]);
                else if (srabBit >= 44 && srabBit <= 47 && roType == CZGReactingBodyType.TROF)
                    num = -(srabBit - arrROTypeStartBit[i]);

                // если ищем нашли, то добавляем новый узел
                if (num != -1)
                {
                    // добавляем новый узел
                    var title = arrRoTypeNamePrefix[i] + (num + 1);
                    var roNode = new TreeNode(title)
                                    {
                                        Tag = new CZGReactingBody(null, title, roType, srabBit),
                                        ImageIndex = RO_ImageIndex,
                                        SelectedImageIndex = RO_ImageIndex
                                    };

                    // ищем куда вставить
                    int j;
                    // Inserts before the first child whose bit is greater, which keeps a subgroup
                    // built in ascending bit order ascending.
                    for (j = 0; j < rootNode.Nodes[i].Nodes.Count; ++j)
                    {
                        var node = (CZGReactingBody)rootNode.Nodes[i].Nodes[j].Tag;
                        if (node.SRAB_ZA_Bit > srabBit)
                            break;
                    }
                    rootNode.Nodes[i].Nodes.Insert(j, roNode);
                }
            }
        }

        #endregion AddROToLibraryBySrabBit

        #region LIB: Treeview Functions

        // чтобы не хранит внутренний список узлов в TreeView нужно использовать свойство Nodes.
        // к сожалению там не нашлось метода возвращающего все конечные узлы
        // поэтому пришлось написать эти методы

        private static IEnumerable<TreeNode> GetLeavesOf(TreeView treeView)
        {
            return GetLeavesFrom(treeView.Nodes);
        }

        private static IEnumerable<TreeNode> GetLeavesFrom(TreeNodeCollection treeNodeCollection)
        {
            // A node without children counts as a leaf, including an empty folder node. Children
            // are visited in tree order.
            return treeNodeCollection.Cast<TreeNode>().SelectMany(item => item.Nodes.Count == 0 ? new[] { item } : GetLeavesFrom(item.Nodes));
        }

        #endregion

        /// <summary>
        /// Runs the same detach and rebuild as a view change, without swapping the view, so
        /// handlers are not subscribed twice.
        /// </summary>
        public void UpdateView()
        {
            OnDocumentViewChanging();
            OnDocumentViewChanged();
        }

        /// <summary>
        /// Builds the block library for the older BlocksForm: one root with every library block,
        /// sorted by Name under the current culture and shown as "Name ( Title )".
        /// </summary>
        private void ReloadLibraryBlocks()
        {
            var rootNode = new TreeNode(Resources.LibraryForm_ReloadLibraryBlocks2_Библиотечные_Блоки)
            {
                ImageIndex = Directory_ImageIndex,
                SelectedImageIndex = Directory_ImageIndex
            };
            treeViewItems.Nodes.Add(rootNode);
            // Sorting a copy leaves the config's own BlockList order unchanged.
            var blocksList = new List<LZGBlock>(m_DocumentView.CZGConfig.LZGConfig.BlockList);
            blocksList.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.CurrentCulture));
            foreach (var LZGBlock in blocksList)
            {
                var trN = rootNode.Nodes.Add(string.Format("{0} ( {1} )", LZGBlock.Name, LZGBlock.Title));
                trN.ImageIndex = trN.SelectedImageIndex = Block_ImageIndex;
                trN.Tag = LZGBlock;
            }
        }

        /// <summary>
        /// Builds the two roots the older protect handlers rely on: Nodes[0] holds protects and
        /// Nodes[1] holds reacting-body subgroups. Both roots carry a CZGProtectType as Tag.
        /// </summary>
        public void ReloadLibraryProtects()
        {
            treeViewItems.Nodes.Clear();
            TreeNode protectTrNodes = treeViewItems.Nodes.Add(Resources.LibraryForm_ReloadLibraryProtects_Защиты);
            protectTrNodes.Tag = CZGProtectType.Protect;
            protectTrNodes.ImageIndex = Directory_ImageIndex;
            protectTrNodes.SelectedImageIndex = Directory_ImageIndex;
            foreach (var protect in m_DocumentView.CZGConfig.LZGConfig.ProtectList)
            {
                // A protect with no settings, samples, inputs, outputs, measurements or vectors is
                // left out of the library.
                if (protect.UstavkaList.Count == 0
                    && protect.SampleList.Count == 0
                    && protect.InputList.Count == 0
                    && protect.OutputList.Count == 0
                    && protect.MeasuringList.Count == 0
                    && protect.ProtectVectorCount == 0) continue;
                var trN = protectTrNodes.Nodes.Add(protect.Name);
                trN.Tag = protect;
                trN.ImageIndex = Protect_ImageIndex;
                trN.SelectedImageIndex = Protect_ImageIndex;
            }
            // Protects already placed in the document are removed after the fact, so the library
            // shows only unused ones.
            foreach (var cProtect in ((CZGConfig)m_DocumentView.CZGConfig).ProtectList)
                if (cProtect.ProtectType == CZGProtectType.Protect)
                {
                    TreeNode trN = GetLibraryNodeByTag(cProtect.LZGProtect);
                    if (trN != null)
                        trN.Remove();
                }
            var roNodes = treeViewItems.Nodes.Add(Resources.LibraryForm_ReloadLibraryProtects_Реагирующие_органы);
            roNodes.Tag = CZGProtectType.ReactingBody;
            roNodes.ImageIndex = Directory_ImageIndex;
            roNodes.SelectedImageIndex = Directory_ImageIndex;
            // заполняем подгруппы
            var roTypeLen = ((m_DocumentView.CZGConfig.CzgVersion >= "4.0.2.0") ? 3 : 5);
            for (var i = 0; i < roTypeLen; i++)
            {
                // узел с подгруппой
                TreeNode trN = roNodes.Nodes.Add(arrROTypeTitle[i]);
                // Relies on enum value i+1 matching position i in the three parallel arrays.
                var roType = (CZGReactingBodyType)(i + 1);
                trN.Tag = (CZGReactingBodyType)(i + 1);
                trN.ImageIndex = Directory_ImageIndex;
                trN.SelectedImageIndex = Directory_ImageIndex;
                // заполняем элементы

                int count = 16;
                int diff = 1;
                switch (roType)
                {
                    case CZGReactingBodyType.PROF:
                        count = 6;
                        diff = -1;
                        break;

                    case CZGReactingBodyType.TROF:
                        count = 4;
                        diff = -1;
                        break;
                }

                for (var j = 0; j < count; j++)
                {
                    var srabBit = arrROTypeStartBit[i] + j * diff;
                    var title = arrRoTypeNamePrefix[i] + (j + 1);
                    TreeNode trNRO = new TreeNode(title)
                                        {
                                            Tag = new CZGReactingBody(null, title, roType, srabBit),
                                            ImageIndex = RO_ImageIndex,
                                            SelectedImageIndex = RO_ImageIndex
                                        };
                    trN.Nodes.Add(trNRO);
                }
            }
            // Every reacting body used by the document has its bit removed from all subgroups;
            // this is the counterpart of the protect removal above.
            foreach (var cProtect in ((CZGConfig)m_DocumentView.CZGConfig).ProtectList)
            {
                if (cProtect.ProtectType != CZGProtectType.ReactingBody) continue;
                var reactingBody = (CZGReactingBody)cProtect;
                var srabBit = reactingBody.SRAB_ZA_Bit;
                RemoveROFromLibraryBySrabBit(srabBit);
            }
        }

        /// <summary>
        /// Block library for BlocksView2. It filters by core version, then by license, then groups
        /// the remaining blocks under folder nodes named by their block type title.
        /// </summary>
        private void ReloadLibraryBlocks2()
        {
            var lzgConfig = (LzgConfig2)_lzgConfig;

            // Blocks are sorted by Name first, so blocks within each group folder appear in name
            // order, and the folders appear in the order their first block does.
            var blocks = lzgConfig.BlockList.OrderBy(lzgBlock => lzgBlock.Name).ToList();

            if (_lzgConfig.VerCore >= "8.0.0.0")
            {
                blocks = blocks.Where(x =>
                {
                    var lzgCpuBlock = x as LzgCpuBlock;
                    return (null == lzgCpuBlock) || lzgCpuBlock.IsSupportedInCurrentVersion.Equals("1");
                }).ToList();
            }
            else
            {
                blocks = blocks.Where(x => !(x is LzgCpuBlock) || string.IsNullOrEmpty(((LzgCpuBlock)x).IsSupportedInCurrentVersion) || ((LzgCpuBlock)x).IsSupportedInCurrentVersion.Equals("1")).ToList();

                // для версии ПО МР ниже 1.10 в библиотке может быть 2 блока «Синхронизация» - первый для контроллера CPU, второй для версий без контроллера (кроме CPU), блоки отличаются ID
                blocks = blocks.Where(x => !(x is LzgCpuSvBlock)).ToList();
            }

            // необходимо отсеечь автоматических блоков для ЦИТ, ВУТЗ, ИД
            switch (m_DocumentView.License)
            {
                case CzgGeneratorLicense.Parameterization:
                    blocks.Clear();
                    break;

                case CzgGeneratorLicense.CIT:
                case CzgGeneratorLicense.VUTZ:
                    blocks = blocks.Where(x => x is LzgVirtualInputsBlock).ToList();
                    break;

                case CzgGeneratorLicense.ID:
                case CzgGeneratorLicense.ZI:
                    blocks = blocks.Where(x => (x is LzgVirtualInputsBlock || x is LzgVirtualAnalogInputBlock || x is LzgIndicationBlock)).ToList();
                    break;

                case CzgGeneratorLicense.ID_analog:
                    blocks = blocks.Where(x => (x is LzgVirtualInputsBlock || x is LzgVirtualAnalogInputBlock)).ToList();
                    break;
            }

            // Checked before the per-block skips below, so the root can still end up with no
            // children if every remaining block is skipped.
            if (blocks.Any())
            {
                var rootNode = new TreeNode(Resources.LibraryForm_ReloadLibraryBlocks2_Библиотечные_Блоки)
                {
                    ImageIndex = Directory_ImageIndex,
                    SelectedImageIndex = Directory_ImageIndex
                };
                treeViewItems.Nodes.Add(rootNode);
                foreach (var block in blocks)
                {
                    // для версий МР выше 4.1.1.2 в библиотеке блоков убираем кнопку переключения в архивной версии
                    var remove = (((LZGConfig)lzgConfig).LZGVersion >= "4.1.1.2")
                                    && (((LZGConfig)lzgConfig).LZGVersion < "5.0.0.0")
                                    && (block is LzgESwitchKeyBlock) && (((LzgESwitchKeyBlock)block).ID == 99);
                    if (remove) continue;

                    // для версий МР ниже 4.0.3.0 блок «Выход GOOSE» (id=40) нельзя использовать
                    var vInputsBlock = block as LzgVirtualInputsBlock;
                    if (vInputsBlock != null && !vInputsBlock.CanBeAddedByUser && ((LZGConfig)lzgConfig).LZGVersion < "4.0.3.0"
                        && ((LZGConfig)lzgConfig).LZGVersion >= "4.0.2.0" && block.Name.Equals("VOutput_GOOSE", StringComparison.OrdinalIgnoreCase))
                        continue;

                    var title = block.BlockTypeDescription.Title;
                    // The group folder is looked up by exact ordinal text and created on first
                    // use. Folders carry no Tag, so they cannot be dragged and are dropped from
                    // filter results.
                    var groupTrN = rootNode.Nodes.Cast<TreeNode>().FirstOrDefault(trN => string.CompareOrdinal(trN.Text, title) == 0) ?? rootNode.Nodes.Add(title);
                    TreeNode trN = groupTrN.Nodes.Add(block.Name);
                    trN.Tag = block;

                    // Picks the icon by block type; types not listed fall back to the plain block
                    // image.
                    switch (block.BlockType)
                    {
                        case LzgBlockType2.Discrete:
                        case LzgBlockType2.Switch:
                        case LzgBlockType2.eSwitch:
                            trN.ImageIndex = trN.SelectedImageIndex = Upask_ImageIndex;
                            break;
                        case LzgBlockType2.TimeSynchronizer:
                            trN.ImageIndex = trN.SelectedImageIndex = Sync_ImageIndex;
                            break;
                        case LzgBlockType2.Register:
                            trN.ImageIndex = trN.SelectedImageIndex = PS_ImageIndex;
                            break;
                        case LzgBlockType2.Signalling:
                            trN.ImageIndex = trN.SelectedImageIndex = Indication_ImageIndex;
                            break;
                        default:
                            trN.ImageIndex = trN.SelectedImageIndex = Block_ImageIndex;
                            break;
                    }
                }
                // The tree was cleared before this loader ran, so Nodes[0] is the root just added.
                treeViewItems.Nodes[0].Expand();
            }
            else
            {
                treeViewItems.Nodes.Clear();
            }
        }

        private void ReloadLibraryProtects2()
        {
            var lzgConfig = (LzgConfig2)_lzgConfig;

            var rootNode = new TreeNode(Resources.LibraryForm_ReloadLibraryProtects2_Библиотечные_Защиты)
            {
                ImageIndex = Directory_ImageIndex,
                SelectedImageIndex = Directory_ImageIndex
            };
            treeViewItems.Nodes.Add(rootNode);
            var protects = lzgConfig.ProtectList.ToArray();
            var czgConfig = (CzgConfig2)m_DocumentView.CZGConfig;
            if (czgConfig.CzgVersion >= "4.1.1.0")
            {
                foreach (var group in
                    protects
                        .Where(item => item.ProtectObject != null)
                        .GroupBy(item => item.ProtectObject)
                        .OrderBy(itemGroup => itemGroup.Key.Index))
                {
                    var groupTreeNode = rootNode.Nodes.Add(group.Key.Name);
                    groupTreeNode.Nodes.AddRange(group
                                                    .Where(lzgProtect => !lzgProtect.IsUnsupported)
                                                    .OrderBy(lzgProtect => lzgProtect.Title)
                                                    .Select(lzgProtect => new TreeNode
                                                    {
                                                        Text = lzgProtect.Title,
                                                        ImageIndex = Protect_ImageIndex,
                                                        SelectedImageIndex = Protect_ImageIndex,
                                                        Tag = lzgProtect
                                                    })
                                                    .ToArray());
                }
            }
            else
            {
                // old format
                protects = protects.Except(czgConfig.ProtectList.Select(item => item.LzgProtect)).ToArray();
                rootNode.Nodes.AddRange(protects
                    .OrderBy(item => item.Title)
                    .Select(lzgProtect => new TreeNode
                    {
                        Text = lzgProtect.Title,
                        ImageIndex = Protect_ImageIndex,
                        SelectedImageIndex = Protect_ImageIndex,
                        Tag = lzgProtect
                    }).ToArray());
            }

            treeViewItems.Nodes[0].Expand();
        }

        /// <summary>
        /// Detaches exactly the handlers OnDocumentViewChanged attached, using the same view-type
        /// and version checks. It reads DocumentView while the previous view is still assigned.
        /// </summary>
        private void OnDocumentViewChanging()
        {
            if (DocumentView is CZGProtectsForm)
            {
                var czgConfig = (CZGConfig)DocumentView.CZGConfig;
                if (czgConfig != null)
                {
                    czgConfig.ProtectList.ProtectAdded -= ProtectList_ProtectAdded;
                    czgConfig.ProtectList.ProtectRemoved -= ProtectList_ProtectRemoved;
                    czgConfig.ProtectList.ReactingBodyTypeChanged -= ProtectList_ReactingBodyTypeChanged;
                }
            }
            else if (DocumentView is ProtectsView2)
            {
                var czgConfig = (CzgConfig2)DocumentView.CZGConfig;
                if (czgConfig != null)
                {
                    var protectList = czgConfig.ProtectList;
                    if (czgConfig.CzgVersion < "4.1.1.0")
                    {
                        protectList.ProtectAdded -= protectList2_ProtectAdded;
                        protectList.ProtectRemoved -= protectList2_ProtectRemoved;
                    }
                }
            }
        }

        private void OnDocumentViewChanged()
        {
            treeViewItems.Nodes.Clear();
            // With no view or no configuration the tree stays empty, and no events are subscribed
            // or autocomplete entries built.
            if (m_DocumentView == null || (m_DocumentView.CZGConfig == null) || (m_DocumentView.CZGConfig.LZGConfig == null)) return;

            _lzgConfig = m_DocumentView.CZGConfig.LZGConfig;

            // BlocksForm loads only in the CZG editor host, and CZGProtectsForm only in the editor
            // or SimulatorOLM host. ProtectsView2 loads only under Parameterization or CIT
            // licenses. Any other combination leaves the tree empty.
            if ((m_DocumentView is BlocksForm) && (m_DocumentView.HostApplicationType == HostApplicationType.CzgEditor))
            {
                ReloadLibraryBlocks();
            }
            else if ((m_DocumentView is CZGProtectsForm) && ((m_DocumentView.HostApplicationType == HostApplicationType.CzgEditor) || (m_DocumentView.HostApplicationType == HostApplicationType.SimulatorOLM)))
            {
                ReloadLibraryProtects();
            }
            else if (m_DocumentView is BlocksView2)
            {
                ReloadLibraryBlocks2();
            }
            else if ((m_DocumentView is ProtectsView2) && ((m_DocumentView.License == CzgGeneratorLicense.Parameterization) || (m_DocumentView.License == CzgGeneratorLicense.CIT)))
            {
                ReloadLibraryProtects2();
            }

            // Subscriptions follow the view type regardless of which loader ran, and must mirror
            // the unsubscriptions in OnDocumentViewChanging.
            if (DocumentView is CZGProtectsForm)
            {
                var czgConfig = (CZGConfig)DocumentView.CZGConfig;
                czgConfig.ProtectList.ProtectAdded += ProtectList_ProtectAdded;
                czgConfig.ProtectList.ProtectRemoved += ProtectList_ProtectRemoved;
                czgConfig.ProtectList.ReactingBodyTypeChanged += ProtectList_ReactingBodyTypeChanged;
            }
            else if (DocumentView is ProtectsView2)
            {
                var czgConfig = (CzgConfig2)DocumentView.CZGConfig;
                var protectList = czgConfig.ProtectList;
                if (czgConfig.CzgVersion < "4.1.1.0")
                {
                    protectList.ProtectAdded += protectList2_ProtectAdded;
                    protectList.ProtectRemoved += protectList2_ProtectRemoved;
                }
            }

            if ((DocumentView is CZGProtectsForm) || (DocumentView is ProtectsView2))
            {
                txtBxFilter.PromptText = Resources.LibraryForm_OnDocumentViewChanged_Название_типа_защиты;
            }
            else if ((DocumentView is BlocksForm) || (DocumentView is BlocksView2))
            {
                txtBxFilter.PromptText = Resources.LibraryForm_OnDocumentViewChanged_Название_типа_блока;
            }
            else
            {
                txtBxFilter.PromptText = Resources.LibraryForm_OnDocumentViewChanged_Название_типа_элемента;
            }
            // Clearing the filter text raises TextChanged, which also empties the results tree.
            txtBxFilter.Text = string.Empty;
            txtBxFilter.AutoCompleteCustomSource.Clear(); //renew the AutoComplete strings
            // Autocomplete suggestions are the texts of the tree's current leaves, so they reflect
            // what this view's library holds.
            txtBxFilter.AutoCompleteCustomSource.AddRange(GetLeavesOf(treeViewItems).Select(item => item.Text).ToArray());
        }

        #region LibraryForm_treeViewItems_ItemDrag

        /// <summary>
        /// Shared by both trees. The dragged data is the node's Tag object itself, offered for
        /// copy, so nodes without a Tag cannot be dragged.
        /// </summary>
        private void treeViewItems_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Start dragging the node's item when the left mouse button is used.
            if ((e.Button == MouseButtons.Left) && (((TreeNode)e.Item).Tag != null))
                DoDragDrop(((TreeNode)e.Item).Tag, DragDropEffects.Copy);
        }

        #endregion LibraryForm_treeViewItems_ItemDrag

        #region bool isFolderClick;

        private bool isFolderClick = false;

        /// <summary>
        /// Records whether the press landed on a node with children, so the following double-click
        /// can tell a folder from a leaf.
        /// </summary>
        private void treeViewItems_MouseDown(object sender, MouseEventArgs e)
        {
            var tvhit = treeViewItems.HitTest(e.Location);
            isFolderClick = (tvhit.Node != null) && (tvhit.Node.Nodes.Count > 0);
        }

        #endregion bool isFolderClick;

        private void treeViewItems_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A double-click on a folder is left to the tree's own expand or collapse, and the
            // flag is reset for the next click.
            if (isFolderClick)
            {
                isFolderClick = false;
                return;
            }

            object itemTag = e.Node.Tag;

            BlocksView2 blocksView;
            LzgBlock2 block;
            // Adding directly works only for BlocksView2 with an LzgBlock2 tag or ProtectsView2
            // with an LzgProtect2 tag; every other case does nothing. Only treeViewItems is wired
            // to this handler.
            if ((null != (blocksView = m_DocumentView as BlocksView2))
                && (null != (block = itemTag as LzgBlock2)))
            {
                blocksView.AddBlockFromLibraryDirectly(block);
            }
            else
            {
                ProtectsView2 protectsView;
                LzgProtect2 protect;
                if ((null != (protectsView = m_DocumentView as ProtectsView2))
                    && (null != (protect = itemTag as LzgProtect2))) protectsView.AddProtectFromLibraryDirectly(protect);
            }
        }

        #region LIB:

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Wired to the button showing the down arrow.
            treeViewItems.ExpandAll();
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // Wired to the button showing the up arrow.
            treeViewItems.CollapseAll();
        }

        #endregion LIB:

        #region LIB: txtBxFilter

        /// <summary>
        /// Rebuilds the results tree on every keystroke. Example: "ro1" matches "RO1" and "FRO12"
        /// but not "PROF1", because both texts are lowercased before the substring test.
        /// </summary>
        private void txtBxFilter_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // BeginUpdate is paired with EndUpdate in finally, so the early return on empty
                // text still re-enables drawing.
                treeViewFoundItems.BeginUpdate();

                treeViewFoundItems.Nodes.Clear();
                if (string.IsNullOrEmpty(txtBxFilter.Text)) return;

                var filterLower = txtBxFilter.Text.ToLower();

                var trNodeCollection = GetLeavesOf(treeViewItems)
                                              .Where(item => item.Tag != null && item.Text.ToLower().Contains(filterLower));
                // Copies share the original Tag object, so dragging a result delivers the same
                // library item as dragging it from the main tree.
                treeViewFoundItems.Nodes.AddRange(trNodeCollection.Select(item => new TreeNode
                {
                    Text = item.Text,
                    ImageIndex = item.ImageIndex,
                    SelectedImageIndex = item.SelectedImageIndex,
                    Tag = item.Tag
                }).ToArray());
            }
            finally
            {
                treeViewFoundItems.EndUpdate();
            }
        }

        #endregion LIB: txtBxFilter

        #region Designer Component code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container holding imageList1; the controls are disposed through the
            // base Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: library tree above the filter box and results tree in a split
        /// container, with the toolstrip holding collapse-all and expand-all. Both trees use
        /// imageList1 and the same ItemDrag handler.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LibraryForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.treeViewItems = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.treeViewFoundItems = new System.Windows.Forms.TreeView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtBxFilter = new Melrevio.CZGForms.Controls.PromptedTextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.treeViewFoundItems);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.treeViewItems);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // treeViewItems
            // 
            this.treeViewItems.AllowDrop = true;
            resources.ApplyResources(this.treeViewItems, "treeViewItems");
            this.treeViewItems.ImageList = this.imageList1;
            this.treeViewItems.Name = "treeViewItems";
            this.treeViewItems.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewItems_ItemDrag);
            this.treeViewItems.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewItems_MouseDown);
            this.treeViewItems.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewItems_NodeMouseDoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "LogicElementSet.bmp");
            this.imageList1.Images.SetKeyName(1, "Empty.bmp");
            this.imageList1.Images.SetKeyName(2, "Protect.bmp");
            this.imageList1.Images.SetKeyName(3, "RO.bmp");
            this.imageList1.Images.SetKeyName(4, "upaskBlock.bmp");
            this.imageList1.Images.SetKeyName(5, "timeSync.bmp");
            this.imageList1.Images.SetKeyName(6, "PS.bmp");
            this.imageList1.Images.SetKeyName(7, "signBlock.bmp");
            // 
            // treeViewFoundItems
            // 
            this.treeViewFoundItems.AllowDrop = true;
            resources.ApplyResources(this.treeViewFoundItems, "treeViewFoundItems");
            this.treeViewFoundItems.ImageList = this.imageList1;
            this.treeViewFoundItems.Name = "treeViewFoundItems";
            this.treeViewFoundItems.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewItems_ItemDrag);
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.tableLayoutPanel1);
            this.panel2.Name = "panel2";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtBxFilter, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = global::Melrevio.CZGForms.Properties.Resources.Magnifier2;
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // txtBxFilter
            // 
            this.txtBxFilter.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txtBxFilter.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.txtBxFilter, "txtBxFilter");
            this.txtBxFilter.FocusSelect = true;
            this.txtBxFilter.Name = "txtBxFilter";
            this.txtBxFilter.PromptFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtBxFilter.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.txtBxFilter.PromptText = "Element name";
            this.txtBxFilter.TextChanged += new System.EventHandler(this.txtBxFilter_TextChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton2,
            this.toolStripButton1});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // LibraryForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.HideOnClose = true;
            this.Name = "LibraryForm";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockLeftAutoHide;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private SplitContainer splitContainer1;
        private Panel panel1;
        /// <summary>
        /// Main library tree; its root layout depends on which loader ran last.
        /// </summary>
        private TreeView treeViewItems;
        private ImageList imageList1;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private Panel panel2;
        /// <summary>
        /// Results of the text filter. It has no double-click or mouse-down handler, so its items
        /// can only be dragged.
        /// </summary>
        private TreeView treeViewFoundItems;
        private TableLayoutPanel tableLayoutPanel1;
        private Melrevio.CZGForms.Controls.PromptedTextBox txtBxFilter;
        private Panel panel3;

        #endregion Designer Component code
    }
}
