/*
 * Edits the extra IEC 61850 logical nodes of a configuration as a three-level tree: logical nodes,
 * their data objects, and the attributes of those objects. The main view model loads a library of
 * node types and keeps the ones flagged Conf as the types that may be added. It builds IeLNodeVm
 * wrappers from the configuration's AdditionalNodes when properties are updated while its list is
 * still empty. Each wrapper builds its child wrappers in its constructor and fills NodesToAdd with
 * the library entries that may be added below it. Model changes go through ExecuteCommand with a
 * description, and the wrapper collections are then updated to match.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LIB61850;
using Melrevio.CZGWpfPresentation.Properties;


namespace Melrevio.CZGWpfPresentation.ViewModels
{
    // Модель представления окна Iec61850NodesView
    // Содержит список дополнительных логических узлов
    // Предоставляет возможность редактирования путем добавления узлов и элементов данных
    // Изменение атрибутов логических и физических узлов
    public class Iec61850NodesViewModel : ViewModelBase
    {
        // Список типов логических узлов из файла библиотеки (добавлять можно только из этого списка)
        public Lib61850 Lib { get; private set; }

        /// <summary>
        /// Filled in the constructor with the library types whose Conf flag is set, and stays null
        /// if the library fails to load. AddLNode ignores any type whose LnClass is not in this
        /// list.
        /// </summary>
        public List<Lib61850LNodeType> LibLNodes { get; set; }
        public Lib61850LNodeType LibNodeSelected { get; set; }

        //список логических узлов
        public ObservableCollection<IeLNodeVm> Nodes { get; set; }

        /// <summary>
        /// Delete acts on this node, and UpdateProperties refreshes it when it is an attribute
        /// node.
        /// </summary>
        IeNodeVm _selectedNode;
        public IeNodeVm SelectedNode
        {
            get { return _selectedNode; }
            set
            {
                _selectedNode = value;
                RaisePropertyChanged(() => SelectedNode);
            }
        }

        public Iec61850NodesViewModel()
        {
            ViewName = Resources.Iec61850NodesViewModel_Title;
            ViewDescription = Resources.Iec61850NodesViewModel_Descr;
            ViewImageFileName = "Nodes128.png";
        }

        /// <summary>
        /// Hosts of type Mnemoart, Blocks, Oscill and OscillTest read SclLibrary\lib61850.xml from
        /// the folder of the executing assembly. Other hosts use the path stored in the
        /// configuration settings. If loading throws, an error is shown, IsSuccess becomes false
        /// and LibLNodes and Nodes stay null, so AddLNode does nothing.
        /// </summary>
        public Iec61850NodesViewModel(CzgConfig2 config) : this()
        {
            // Set before loading, so only a load failure clears it.
            IsSuccess = true;
            CzgConfig = config;
            Lib = new Lib61850(config);
            var libFile = HostApplicationType == HostApplicationType.Mnemoart || HostApplicationType == HostApplicationType.Blocks ||
                HostApplicationType == HostApplicationType.Oscill || HostApplicationType == HostApplicationType.OscillTest
                ? Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"SclLibrary\lib61850.xml")
                : config.Iec61850Settings.AdditionalNodes.Lib61850PathInArm;

            try
            {
                Lib.LoadFromFile(libFile);
            }
            catch(Exception)
            {
                Common.Common.ShowError(Melrevio.Common.Properties.Resources.Iec61850NodesViewModel_lib61850LoadError);
                IsSuccess = false;
                return;
            }

            LibLNodes = Lib.LnTypes.Where(t => t.Conf).ToList();
            Nodes = new ObservableCollection<IeLNodeVm>();
        }

        /// <summary>
        /// The refresh branch runs when Lib is null or Nodes has items, because &amp;&amp; binds
        /// tighter than ||. Otherwise Nodes is rebuilt from the configuration. After a successful
        /// load Nodes is empty, so the first update rebuilds it. If the configuration has no extra
        /// nodes, the list stays empty and is rebuilt on every update.
        /// </summary>
        protected override void UpdateProperties()
        {
            base.UpdateProperties();

            // строка выполняется при открытии вкладки в первый раз
            if (CzgConfig.Iec61850Settings == null)
                return;

            // строка выполняется, если открывается вкладка, которая уже была открыта
            // в этом случае нужно всего лишь обновить значения в других вкладках
            if (Lib == null || Nodes != null && Nodes.Any())
            {
                // при закрытии изменений на других вкладках
                var attr = SelectedNode as IeAttrNodeVm;
                if (attr != null)
                    attr.UpdateValues();
            }
            else
            {
                // A new collection replaces the old one, so the change notification is needed for
                // the view to pick it up.
                Nodes = new ObservableCollection<IeLNodeVm>(CzgConfig.Iec61850Settings.AdditionalNodes.Select(n => new IeLNodeVm(this, n)).ToList());
                RaisePropertyChanged(() => Nodes);
            }
        }

        /// <summary>
        /// Adds at most one node per call, using the first instance number from SInst to FInst not
        /// yet taken by a node of the same class. For example, with range 1..3 and instances 1 and
        /// 2 present, instance 3 is added. If every number is taken, or SInst is above FInst, the
        /// maximum-index message is shown instead.
        /// </summary>
        public void AddLNode(Lib61850LNodeType libNode)
        {
            if (Nodes == null || LibLNodes == null || LibLNodes.All(lib => lib.LnClass != libNode.LnClass))
                return;
            // An FInst of 0 allows only one node of the class, so a second one is refused with a
            // message.
            if (libNode.FInst == 0 && Nodes.Any(n => n.Node.LnClass == libNode.LnClass))
            {
                MessageBox.Show(Resources.Iec61850NodesViewModel_AddLNode_Узел_данного_типа_уже_добавлен);
                return;
            }
            for (var i = libNode.SInst; i <= libNode.FInst; i++)
            {
                if (Nodes.Any(n => n.Node.LnClass == libNode.LnClass && n.Node.Instance == i)) continue;
                Iec61850LNode newNode = null;

                // newNode is assigned inside the command action and then wrapped, so the wrapper
                // refers to the node the command created.
                ExecuteCommand(Resources.Iec61850NodesViewModel_AddLNode_Добавление_логического_узла).WithArguments(CzgConfig.Iec61850Settings.AdditionalNodes)
                    .Action(an => newNode = an.AddLNode(Lib, libNode, i));

                Nodes.Add(new IeLNodeVm(this, newNode));
                return;
            }
            MessageBox.Show(Resources.Iec61850NodesViewModel_AddLNode_Достигнут_максимальный_индекс_узла_);
        }

        /// <summary>
        /// Removal is left to the selected wrapper, which knows which parent collection it belongs
        /// to.
        /// </summary>
        public void Delete()
        {
            if (SelectedNode == null)
                return;
            SelectedNode.Delete();
        }
    }

    // Обертка для редактирования логического узла
    public class IeLNodeVm : IeNodeVm
    {
        /// <summary>
        /// The library type with the same LnClass as the node; its SInst and FInst bound the Inst
        /// setter.
        /// </summary>
        public readonly Lib61850LNodeType LibLNode;

        public override string Title { get { return Node != null ? Node.Title : ""; } }
        public override string ImageSource { get { return "/Melrevio.CZGWpfPresentation;component/Images/LN.bmp"; } }

        /// <summary>
        /// Only ASCII letters and digits are accepted, and an empty prefix passes. An invalid value
        /// throws ValidationException before any command runs. Title is raised as well because it
        /// is read from the node.
        /// </summary>
        public string Prefix
        {
            get { return Node.Prefix; }
            set
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, @"^[a-zA-Z0-9]*$"))
                    throw new ValidationException(Resources.IeLNodeVm_Prefix_Допускаются_только_символы_a_z__A_Z__0_9);
                ExecuteCommand(Resources.IeLNodeVm_Inst_Изменение_параметра_логического_узла)
                    .Action(() => Node.Prefix = value);
                RaisePropertyChanged(() => Prefix);
                RaisePropertyChanged(() => Title);
            }
        }

        /// <summary>
        /// Refuses a number already used by another node of the same class in the owner's list,
        /// then a number outside the library range. For example, with range 1..3 the value 4 throws
        /// even if it is free. Both checks run before the command, so a rejected value leaves the
        /// model unchanged.
        /// </summary>
        public int Inst
        {
            get { return Node.Instance; }
            set
            {
                var same = Owner.Nodes.Except(new[] { this }).FirstOrDefault(n => n.Node.LnClass == Node.LnClass && n.Inst == value);
                if (same != null)
                    throw new ValidationException(Resources.IeLNodeVm_Inst_Узел_с_таким_номером_уже_есть_в_списке_ + same.Title);
                if (value < LibLNode.SInst || value > LibLNode.FInst) 
                    throw new ValidationException(string.Format(Resources.IeLNodeVm_Inst_Значение_не_входит_в_диапазон__0____1_, LibLNode.SInst, LibLNode.FInst));
                ExecuteCommand(Resources.IeLNodeVm_Inst_Изменение_параметра_логического_узла)
                    .Action(() => Node.Instance = value);
                RaisePropertyChanged(() => Inst);
                RaisePropertyChanged(() => Title);
            }
        }

        public bool InstEnabled { get { return Inst > 0; } }

        public readonly Iec61850LNode Node;

        /// <summary>
        /// If the library tables are missing, the constructor returns before assigning Node, so
        /// Node and LibLNode stay null and no children or command manager are set.
        /// </summary>
        public IeLNodeVm(Iec61850NodesViewModel owner, Iec61850LNode node) : base(owner, null)
        {
            if (Owner.Lib == null || Owner.Lib.LnTypes == null || Owner.Lib.DaTypes == null)
                return;
            Node = node;
            LibLNode = Owner.Lib.LnTypes.Find(t => t.LnClass == node.LnClass);

            // Lists only library data objects that pass IsNodeToAdd.
            NodesToAdd = LibLNode.DoList.Where(IsNodeToAdd).Cast<object>().ToList();
            foreach (var dataObject in node.DataObjects)
                Nodes.Add(new IeDoNodeVm(owner, this, dataObject));

            // Shares the owner's command manager, so commands from this wrapper go through the
            // same manager as the owner's.
            CommandManager = owner.CommandManager;
        }

        /// <summary>
        /// Excludes entries whose Use is "M", and entries whose data object type is not found in
        /// the library or has no attribute with any Links.
        /// </summary>
        bool IsNodeToAdd(Lib61850DO d)
        {
            if (d.Use == "M") return false;
            var libDoType = Owner.Lib.DoTypes.FirstOrDefault(t => t.Id == d.Type);
            return libDoType != null && libDoType.Data.Any(lib61850A => lib61850A.Links.Any());
        }

        /// <summary>
        /// The model node is removed through a command, then the wrapper is taken out of the
        /// owner's top-level list.
        /// </summary>
        public override void Delete()
        {
            ExecuteCommand(Resources.IeLNodeVm_Delete_Удаление_логического_узла).Action(() => Node.Remove());
            Owner.Nodes.Remove(this);
        }

        /// <summary>
        /// The argument must be a Lib61850DO taken from NodesToAdd, since the cast throws for
        /// anything else. An FInst of 0 allows one data object per library entry, found by
        /// reference comparison with each child's LibDo.
        /// </summary>
        public override void AddNode(object node)
        {
            var libDo = (Lib61850DO) node;
            if (libDo.FInst == 0 && Nodes.OfType<IeDoNodeVm>().Any(n => n.LibDo == libDo))
            {
                MessageBox.Show(Resources.IeLNodeVm_AddNode_Объект_данного_типа_уже_добавлен);
                return;
            }
            // The model object is created and its wrapper is added inside the same command action.
            ExecuteCommand(Resources.IeLNodeVm_AddNode_Добавление_объекта_данных).Action(() => Nodes.Add(new IeDoNodeVm(Owner, this, Node.AddDataObject(Owner.Lib, libDo))));
        }
    }

    // Обертка для редактирования элемента данных (атрибута) логического узла
    public class IeDoNodeVm : IeNodeVm
    {
        public readonly Iec61850DataObject Do;
        public readonly Lib61850DO LibDo;
        public readonly Lib61850DoType LibDoType;

        /// <summary>
        /// Appends the instance only when it is above zero, so name X with instance 2 gives "X2"
        /// and with instance 0 gives "X".
        /// </summary>
        public override string Title { get { return Do.Name + (Do.Instance > 0 ? Do.Instance.ToString() : ""); } }
        public override string ImageSource { get { return "/Melrevio.CZGWpfPresentation;component/Images/DO.bmp"; } }
        /// <summary>
        /// Data objects whose library Use is "M" cannot be deleted.
        /// </summary>
        public override bool CanDelete { get { return LibDo.Use != "M"; } }

        /// <summary>
        /// Applies the same checks as the logical node's Inst, but against this data object's
        /// library range and its siblings under the parent.
        /// </summary>
        public int Inst
        {
            get { return Do.Instance; }
            set
            {
                // Looks up clashing instances among the sibling data objects under the parent,
                // matching Name against this object's Name.
                var same = Parent.Nodes.OfType<IeDoNodeVm>().Except(new[] { this }).FirstOrDefault(n => n.Do.Name == Do.Name && n.Inst == value);
                if (same != null)
                    throw new ValidationException(Resources.IeLNodeVm_Inst_Узел_с_таким_номером_уже_есть_в_списке_ + same.Title);
                if (value < LibDo.SInst || value > LibDo.FInst) 
                    throw new ValidationException(string.Format(Resources.IeLNodeVm_Inst_Значение_не_входит_в_диапазон__0____1_, LibDo.SInst, LibDo.FInst));
                ExecuteCommand(Resources.IeLNodeVm_Inst_Изменение_параметра_логического_узла)
                    .Action(() => Do.Instance = value);
                RaisePropertyChanged(() => Inst);
                RaisePropertyChanged(() => Title);
            }
        }

        public bool InstEnabled { get { return Inst > 0; } }

        /// <summary>
        /// LibDo is matched by name in the parent's library list, and LibDoType by that entry's
        /// Type id. The attributes that may be added are those whose Use is not "M".
        /// </summary>
        public IeDoNodeVm(Iec61850NodesViewModel owner, IeLNodeVm parent, Iec61850DataObject dO) : base(owner, parent)
        {
            Do = dO;
            LibDo = parent.LibLNode.DoList.Find(d => d.Name == Do.Name);
            LibDoType = owner.Lib.DoTypes.Find(d => d.Id == LibDo.Type);
            NodesToAdd = LibDoType.Data.Where(a => a.Use != "M").Cast<object>().ToList();
            foreach (var attr in Do.Attributes)
                Nodes.Add(new IeAttrNodeVm(owner, this, attr));
            CommandManager = owner.CommandManager;
        }

        public override void Delete()
        {
            ExecuteCommand(Resources.IeDoNodeVm_Delete_Удаление_объекта_данных).Action(() => Do.Remove());
            Parent.Nodes.Remove(this);
        }

        /// <summary>
        /// An attribute is refused as a duplicate when an existing child's Title equals the library
        /// attribute's Name, so each attribute is added at most once.
        /// </summary>
        public override void AddNode(object node)
        {
            var libAttr = (Lib61850_A)node;
            if (Nodes.OfType<IeAttrNodeVm>().Any(n => n.Title == libAttr.Name))
            {
                MessageBox.Show(Resources.IeDoNodeVm_AddNode_Данный_атрибут_уже_добавлен);
                return;
            }
            ExecuteCommand(Resources.IeDoNodeVm_AddNode_Добавление_атрибута).Action(() => Nodes.Add(new IeAttrNodeVm(Owner, this, Do.AddAttribute(Owner.Lib, libAttr))));
        }
    }

    // Обертка для редактирования узла. 
    // Позволяет представить древовидную структуру, состоящуюю из разных типов узлов (объект данных, логический узел, атрибут объекта данных)
    public abstract class IeNodeVm : ViewModelBase
    {
        protected Iec61850NodesViewModel Owner;
        /// <summary>
        /// Null for logical nodes, which pass null to this constructor; data objects point at their
        /// logical node.
        /// </summary>
        public IeNodeVm Parent;

        public ObservableCollection<IeNodeVm> Nodes { get; private set; }
        public List<object> NodesToAdd { get; protected set; }
        /// <summary>
        /// True only when NodesToAdd holds at least one entry.
        /// </summary>
        public bool AddEnabled { get { return NodesToAdd != null && NodesToAdd.Any(); } }

        public virtual string Title { get; set; }
        public virtual string ImageSource { get { return null; } }
        public virtual bool CanDelete { get { return true; } }

        /// <summary>
        /// Starts with an empty child list; derived constructors fill it from the model.
        /// </summary>
        protected IeNodeVm(Iec61850NodesViewModel owner, IeNodeVm parent)
        {
            Owner = owner;
            Parent = parent;
            Nodes = new ObservableCollection<IeNodeVm>();
        }

        public abstract void Delete();
        public abstract void AddNode(object node);
    }
}
