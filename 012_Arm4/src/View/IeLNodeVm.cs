/*
 * Top-level tree node for one logical node, kept in Owner.Nodes. The constructor finds the library
 * LN type by LnClass, offers optional data objects that carry at least one linkable attribute, and
 * builds a child node for each stored data object. Prefix edits are restricted to letters and
 * digits. Inst edits must be unique among the owner's nodes of the same class and lie within the
 * library's instance range.
 */
namespace Arm4.View
{
	using System.ComponentModel.DataAnnotations;
	using System.Linq;
	using System.Windows;
	using System.Text.RegularExpressions;
	using Arm4.Model;
	using Melrevio.CZGLib.LIB61850;

	internal class IeLNodeVm : IeNodeVm
	{
		public readonly Iec61850LNode Node;

		public readonly Lib61850LNodeType LibLNode;

        public override string Title
        {
            // Gives an empty title when no model node is attached.
            get { return (Node != null) ? Node.Title : ""; }
        }

        public override string ImageSource
        {
            get { return string.Format("/{0};component/Images/LN.bmp", Utility.AppName); }
        }

        public string Prefix
        {
            get { return Node.Prefix; }
            set
            {
                // Allows only ASCII letters and digits; an empty prefix passes because * also
                // matches zero characters.
                if (!Regex.IsMatch(value, "^[a-zA-Z0-9]*$"))
                    throw new ValidationException(Cfg.Properties.Resources.OnlyCharactersAllowedazAZ09);
                Node.Prefix = value;
                MainViewModel.Instance.NotifyConfigChanged();
                OnPropertyChanged(@"Prefix");
                OnPropertyChanged(@"Title");
            }
        }

        public int Inst {
            get { return Node.Instance; }
            set
            {
                // Compares against every other node of the owner: two nodes of the same class may
                // not share an instance number.
                var teVmFirstOrDefault = Owner.Nodes.Except(new[]{this}).FirstOrDefault(n => n.Node.LnClass == Node.LnClass && n.Inst == value);
                if (teVmFirstOrDefault != null)
                    throw new ValidationException(string.Format(Cfg.Properties.Resources.NodeWithThisNumberIsAlreadyInList0, teVmFirstOrDefault.Title));
                PageViewModelBase.ValidateRange(value, LibLNode.SInst, LibLNode.FInst, 0d);
                // Rejects values outside SInst..FInst with a range message; for example, with
                // SInst 1 and FInst 5, the value 6 throws.
                if (value < LibLNode.SInst || value > LibLNode.FInst)
                    throw new ValidationException(string.Format(Cfg.Properties.Resources.PageViewModelBase_ValueNotIncludedInRange,
																LibLNode.SInst, LibLNode.FInst));
                Node.Instance = value;
                MainViewModel.Instance.NotifyConfigChanged();
                OnPropertyChanged(@"Inst");
                OnPropertyChanged(@"Title");
            }
        }

        public bool InstEnabled {
            get { return Inst > 0; }
        }

        public IeLNodeVm(Iec61850NodesViewModel owner, Iec61850LNode node)
            : base(owner, null)
        {
            Node = node;
            // LibLNode must be set before the children are built, because each DO child looks up
            // its library entry in LibLNode.DoList.
            LibLNode = MainViewModel.T200Static.Lib61850.LnTypes.Find(t => t.LnClass == node.LnClass);
            NodesToAdd = LibLNode.DoList.Where(IsNodeToAdd).Cast<object>().ToList();

            foreach (Iec61850DataObject dO in node.DataObjects)
                Nodes.Add(new IeDoNodeVm(owner, this, dO));
        }

        /// <summary>
        /// A DO is offered only when its Use is not "M" and its DO type exists and has at least one
        /// attribute with links, so only objects that can carry a link are offered.
        /// </summary>
        private bool IsNodeToAdd(Lib61850DO d)
        {
            if (d.Use == "M")
                return false;
            Lib61850DoType lib61850DoType = MainViewModel.T200Static.Lib61850.DoTypes.FirstOrDefault(t => t.Id == d.Type);
            return lib61850DoType != null && lib61850DoType.Data.Any(lib61850A => lib61850A.Links.Any());
        }

        public override void Delete()
        {
            Node.Remove();
            // The node has no parent node, so it is removed from the owner's top-level list.
            Owner.Nodes.Remove(this);
            MainViewModel.Instance.NotifyConfigChanged();
        }

        public override void AddNode(object node)
        {
            var libDo = (Lib61850DO)node;
            // When FInst is 0, a second object for the same library entry, compared by reference,
            // is rejected; otherwise another instance is added.
            if (libDo.FInst == 0 && Nodes.OfType<IeDoNodeVm>().Any(n => n.LibDo == libDo))
            {
                Message.Error(Cfg.Properties.Resources.ObjectOfThisTypeHasTypeAllowsOnlyOne);
            }
            else
            {
                Nodes.Add(new IeDoNodeVm(Owner, this, Node.AddDataObject(MainViewModel.T200Static.Lib61850, libDo)));
                // Add appends, so Nodes.Last is the new node, and it becomes selected.
                Owner.SelectedNode = Nodes.Last();
                MainViewModel.Instance.NotifyConfigChanged();
            }
        }
	}
}
