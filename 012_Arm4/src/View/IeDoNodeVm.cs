/*
 * Tree node for a data object under a logical node. It finds its library DO by name in the
 * parent's LnType, then the DO type by that DO's Type id. The DO type lists the optional
 * attributes offered for adding, and child attribute nodes read it as their parent type. Instance
 * edits are range-checked against the library DO, and adding an attribute rejects a duplicate
 * name.
 */
namespace Arm4.View
{
	using System.ComponentModel.DataAnnotations;
	using System.Linq;
	using System.Windows;
	using Arm4.Model;
	using Cfg.Properties;
	using Melrevio.CZGLib.LIB61850;

	internal class IeDoNodeVm : IeNodeVm
	{
		public readonly Iec61850DataObject Do;

		public readonly Lib61850DO LibDo;

		public readonly Lib61850DoType LibDoType;

        public override string Title {
            get 
            { 
                // Instance 0 shows the bare name; instance 2 of "Ind" shows "Ind2".
                return Do.Name + (Do.Instance > 0 ? Do.Instance.ToString() : "");
            }
        }

        public override string ImageSource {
            get { 
                return string.Format("/{0};component/Images/DO.bmp", Utility.AppName); }
        }

        public override bool CanDelete {
            get {
                return LibDo.Use != "M";
            }
        }

        public int Inst {
            get { return Do.Instance; }
            set
            {
                // The library's SInst..FInst range is checked before the model is changed.
                PageViewModelBase.ValidateRange(value, LibDo.SInst, LibDo.FInst, 0d);
                Do.Instance = value;
                MainViewModel.Instance.NotifyConfigChanged();
                OnPropertyChanged(@"Inst");
                // Title includes the instance, so it refreshes too.
                OnPropertyChanged(@"Title");
            }
        }

        public bool InstEnabled {
            // Editing is enabled only for a nonzero instance.
            get { return Inst > 0; }
        }

        public IeDoNodeVm(Iec61850NodesViewModel owner, IeLNodeVm parent, Iec61850DataObject dO) :
            base(owner, parent)
        {
            Do = dO;

            LibDo = parent.LibLNode.DoList.Find(d => d.Name == Do.Name);
            // LibDoType must be set before the children are built, because each child constructor
            // reads it from this parent.
            LibDoType = MainViewModel.T200Static.Lib61850.DoTypes.Find(d => d.Id == LibDo.Type);

            // Only attributes whose Use is not "M" are offered.
            NodesToAdd = LibDoType.Data.Where(a => a.Use != "M").Cast<object>().ToList();
            
            foreach (Iec61850DataObject dO1 in Do.Attributes)
                Nodes.Add(new IeAttrNodeVm(owner, this, dO1));
        }

        public override void Delete()
        {
            Do.Remove();
            // Removed from the model first, then from the parent's tree collection.
            Parent.Nodes.Remove(this);
            MainViewModel.Instance.NotifyConfigChanged();
        }

        public override void AddNode(object node)
        {
            var la = (Lib61850_A)node;
            // An attribute whose name already appears among the children is rejected with an
            // error.
            if (Nodes.OfType<IeAttrNodeVm>().Any(n => n.Title == la.Name))
            {
                Message.Error(Resources.AttributeHasAlreadyBeenAdded);
            }
            else
            {
                Nodes.Add(new IeAttrNodeVm(Owner, this, Do.AddAttribute(MainViewModel.T200Static.Lib61850, la)));
                // Add appends, so Nodes.Last is the new node, and it becomes selected.
                Owner.SelectedNode = Nodes.Last();
                MainViewModel.Instance.NotifyConfigChanged();
            }
        }
	}
}
