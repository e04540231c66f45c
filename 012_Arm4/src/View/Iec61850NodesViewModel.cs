/*
 * Keeps the editable list of additional IEC 61850 logical nodes and the library node types the
 * user may add. OnUpdate rebuilds both from the configuration and wraps each node in IeLNodeVm.
 * AddLNode creates a node in the shared static configuration, appends its wrapper, selects it and
 * reports the configuration change. IeNodeVm is the abstract tree item base, with a parent, child
 * nodes and the items that can be added under it.
 */
namespace Arm4.View
{
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Linq;
  using Cfg.Properties;
  using Melrevio.CZGLib;
  using Melrevio.CZGLib.LIB61850;
  using Melrevio.CZGLib.CZG2;
  using Melrevio.CZGLib.LIB61850;
  using Model;

  internal class Iec61850NodesViewModel : PageViewModel
  {
    public ObservableCollection<IeLNodeVm> Nodes { get; set; }

    public bool IsMenuEnabled => MainViewModel.AllowUserPermission(Terminal200Permissions.MmsControl);

    private IeNodeVm _selectedNode;

    public IeNodeVm SelectedNode
    {
      get => _selectedNode;
      set
      {
        _selectedNode = value;
        OnPropertyChanged("SelectedNode");
      }
    }

    public List<Lib61850LNodeType> LibLNodes { get; set; }

    protected override void OnUpdate(CzgConfig2 config)
    {
      // Only library types with Conf set are offered for adding.
      LibLNodes =
        MainViewModel.T200Static.Lib61850.LnTypes.Where(t => t.Conf).ToList();
      Nodes =
        new ObservableCollection<IeLNodeVm>(config.Iec61850Settings.AdditionalNodes.Select(n => new IeLNodeVm(this, n))
          .ToList());
      OnPropertyChanged("Nodes");
      OnPropertyChanged("IsMenuEnabled");
    }

    public void AddLNode(Lib61850LNodeType libNode)
    {
      if (Nodes == null || LibLNodes == null || !LibLNodes.Any(lib => lib.LnClass == libNode.LnClass))
      {
        return;
      }
      // An FInst of 0 marks a type limited to one node, so a second node of that class is refused.
      if (libNode.FInst == 0 && Nodes.Any(n => n.Node.LnClass == libNode.LnClass))
      {
        Message.Error(Resources.NodeOfThisTypeHasTypeAllowsOnlyOne);
        return;
      }

      // Takes the first free instance number from SInst to FInst. With a range of 1 to 3 and
      // instances 1 and 2 present, instance 3 is added. If all are taken, the loop ends and the
      // maximum-index error is shown.
      for (int i = libNode.SInst; i <= libNode.FInst; i++)
      {
        if (Nodes.Any(n => n.Node.LnClass == libNode.LnClass && n.Node.Instance == i))
        {
          continue;
        }
        var node = MainViewModel.T200Static.Config.Iec61850Settings.AdditionalNodes.AddLNode(
        MainViewModel.T200Static.Lib61850,
        libNode,
        i);
        Nodes.Add(new IeLNodeVm(this, node));
        SelectedNode = Nodes.Last();
        MainViewModel.Instance.NotifyConfigChanged();
        // Only one node is added per call.
        return;
      }

      Message.Error(Resources.MaximumNodeIndexReached);
    }

    public void Delete()
    {
      SelectedNode?.Delete();
      MainViewModel.Instance.NotifyConfigChanged();
    }
  }

  internal abstract class IeNodeVm : ViewModelBase<Iec61850NodesViewModel>
  {
    public ObservableCollection<IeNodeVm> Nodes { get; }

    public IeNodeVm Parent;

    public List<object> NodesToAdd { get; protected set; }

    /// <summary>
    /// Adding is enabled only when at least one item is available.
    /// </summary>
    public bool AddEnabled => NodesToAdd != null && NodesToAdd.Any();

    public abstract void Delete();

    public abstract void AddNode(object node);

    public virtual string Title { get; set; }

    public virtual string ImageSource => null;

    public virtual bool CanDelete => true;

    public bool IsExpanded { get; set; }

    protected IeNodeVm(Iec61850NodesViewModel owner, IeNodeVm parent) : base(owner)
    {
      Parent = parent;
      Nodes = new ObservableCollection<IeNodeVm>();
    }
  }
}
