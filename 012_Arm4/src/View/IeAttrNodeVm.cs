/*
 * Tree node view model for one data attribute or nested structured object: it builds child nodes
 * recursively and exposes the link settings the UI edits. The constructor resolves its library
 * entry from the parent's type, which is either an attribute node's LibAttrType or a DO node's
 * LibDoType. For SDO and SDA classes it also resolves its own type, and that type supplies the
 * optional attributes offered for adding. Changing LinkType clears the stored link value and
 * rebuilds Values, the combo box choice list, from the shared configuration. ValueText and
 * SelValue both read and write Attr.LinkValue, and every edit calls NotifyConfigChanged.
 */
namespace Arm4.View
{
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using System.Linq;
	using System.Windows;
	using Arm4.Model;
	using Cfg.Properties;
	using Melrevio.CZGLib.CZG;
	using Melrevio.CZGLib.LIB61850;

	internal class IeAttrNodeVm : IeNodeVm
	{
		/// <summary>
		/// Model entry behind this node: LinkType and LinkValue hold the link settings, and
		/// Attributes holds the nested entries that become child nodes.
		/// </summary>
		public readonly Iec61850DataObject Attr;
		/// <summary>
		/// Library entry matched by name in the parent's type; stays null when the parent supplies
		/// no type or no entry has this name.
		/// </summary>
		public readonly Lib61850_A LibAttr;
		/// <summary>
		/// Set only for SDO or SDA classes, which are looked up in the DO types and DA types
		/// respectively; otherwise null, so NodesToAdd is null too.
		/// </summary>
		public readonly Lib61850Type LibAttrType;

        public override string Title
        {
            get { return Attr.Name; }
        }

        public Visibility LinksVisibility
        {
            // Hidden, unlike Collapsed, still reserves the element's layout space.
            get { return LibAttr.Links.Any() ? Visibility.Visible : Visibility.Hidden; }
        }

        public List<Lib61850Link> Links {
            get { return LibAttr.Links; }
        }

        public int LinkType
        {
            get { return Attr.LinkType; }
            set
            {
                Attr.LinkType = value;
                // The old value came from the previous type's list, so it is cleared rather than
                // kept.
                Attr.LinkValue = string.Empty;
                OnPropertyChanged(@"LinkType");
                // ValueText and both visibilities derive from LinkType, so bindings are told to
                // refresh.
                OnPropertyChanged(@"ValueText");
                OnPropertyChanged(@"TextVisibility");
                OnPropertyChanged(@"ComboBoxVisibility");
                // Rebuilds Values so the combo box offers the items of the new type.
                UpdateValues();
                MainViewModel.Instance.NotifyConfigChanged();
            }
        }

        public string ValueText
        {
            get { return Attr.LinkValue; }
            set
            {
                Attr.LinkValue = value;
                OnPropertyChanged(@"ValueText");
                MainViewModel.Instance.NotifyConfigChanged();
            }
        }

        public LinkValueItem SelValue
        {
            get
            {
                // Returns null when Values is null or no item's Id equals the stored value, which
                // leaves the combo box without a selection.
                return Values?.FirstOrDefault(v => v.Id == ValueText);
            }
            // A null from the combo box is ignored, so the stored value survives when the
            // selection is cleared.
            set { if (value != null) ValueText = value.Id; }
        }

        public Visibility TextVisibility
        {
            // Type 10 is edited as free text; all other types go through the combo box.
            get { return LinkType == 10 ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility ComboBoxVisibility
        {
            // Never visible together with the text box, because type 10 is excluded here.
            get { return LibAttr.Links.Any() && LinkType != 10 ? Visibility.Visible : Visibility.Collapsed; }
        }

        public override string ImageSource
        {
            get { return string.Format("/{0};component/Images/DA.bmp", Utility.AppName); }
        }

        public override bool CanDelete {
            get {
                // Entries whose library Use is "M" cannot be deleted.
                return LibAttr.Use != "M";
            }
        }

        public LinkValueItem[] Values { get; private set; }

        public IeAttrNodeVm(Iec61850NodesViewModel owner, IeNodeVm parent, Iec61850DataObject attr) : base(owner, parent)
        {
            Attr = attr;

            var parentAttr = parent as IeAttrNodeVm;
            var parentDo = parent as IeDoNodeVm;
            // A parent that is neither kind yields null, and LibAttr then stays unset.
            Lib61850Type lib61850Type = (parentAttr != null) ? parentAttr.LibAttrType : ((parentDo != null) ? parentDo.LibDoType : null);

            if (lib61850Type != null)
                LibAttr = lib61850Type.Data.Find(d => d != null && d.Name == Title);
            if (attr.Class == Lib61850Class.SDO) LibAttrType = MainViewModel.T200Static.Lib61850.DoTypes.Find(t => t != null && t.Id == attr.Type);
            if (attr.Class == Lib61850Class.SDA) LibAttrType = MainViewModel.T200Static.Lib61850.DaTypes.Find(t => t != null && t.Id == attr.Type);

            // Each child builds its own subtree, so the whole stored hierarchy appears at once.
            foreach (Iec61850DataObject dO1 in Attr.Attributes)
                Nodes.Add(new IeAttrNodeVm(owner, this, dO1));

            // Offers only library entries whose Use is not "M".
            NodesToAdd = LibAttrType?.Data.Where(a => a != null && a.Use != "M").Cast<object>().ToList();

            // Fills the choice list for the LinkType already stored in the model.
            UpdateValues();
        }

        public override void Delete()
        {
            // The entry is removed from the model first, then from the parent's tree collection.
            Attr.Remove();
            Parent.Nodes.Remove(this);
            MainViewModel.Instance.NotifyConfigChanged();
        }

        public override void AddNode(object node)
        {
            var la = (Lib61850_A)node;
            // A second attribute with the same name is rejected with an error and nothing is
            // added.
            if (Nodes.OfType<IeAttrNodeVm>().Any(n => n.Title == la.Name))
            {
                Message.Error(Resources.AttributeHasAlreadyBeenAdded);
            }
            else
            {
                // AddAttribute creates the model entry, and wrapping it in a node builds its
                // subtree; because Add appends, Nodes.Last is the new node, and it becomes
                // selected.
                Nodes.Add(new IeAttrNodeVm(Owner, this, Attr.AddAttribute(MainViewModel.T200Static.Lib61850, la)));
                Owner.SelectedNode = Nodes.Last();
                MainViewModel.Instance.NotifyConfigChanged();
            }
        }

        public void UpdateValues()
        {
            var config = MainViewModel.T200Static.Config;
            // Types 2 and 3 keep only states whose signal allows display; type 4 gives null when
            // there is no indication block; any other type, 10 included, leaves Values null.
            switch (LinkType)
            {
                case 1: Values = config.Matrix.ImosList.Select(i => new LinkValueItem(i)).ToArray(); 
                    break;
                case 2: Values = config.DspStates.Where(s => s.LzgStateDspSignal.AllowDisplayInARM).Select(i => new LinkValueItem(i)).ToArray(); 
                    break;
                case 3: Values = config.SSFStates.Where(s => s.LzgStateSSFSignal.AllowDisplayInARM).Select(i => new LinkValueItem(i)).ToArray(); 
                    break;
                case 4:
                    var c = config.BlockList.IndicationBlock;
                    Values = c != null ? c.Circuits.Select(i => new LinkValueItem(i)).ToArray() : null;
                    break;
                default: Values = null;
                    break;
            }

            OnPropertyChanged(@"Values");
            // SelValue is looked up in Values, so it must refresh as well.
            OnPropertyChanged(@"SelValue");
        }
	}

	/// <summary>
	/// Wraps one configuration object for the combo box; Id is the string stored in LinkValue and
	/// matched by SelValue.
	/// </summary>
	internal class LinkValueItem : Telerik.Windows.Controls.ViewModelBase
	{
        public string Id;

        public string Name
        {
            // Shows a 1-based index, so an element with Index 0 named "A" reads "1. A".
            get { return string.Format("{0}. {1}", ((ICzgElement)Value).Index + 1, ((CZGObject)Value).Name); }
        }

        public object Value { get; set; }

        public LinkValueItem(object value)
        {
            Value = value;
            var prop = Value.GetType().GetProperty(@"Id");
            // Uses the object's Id property through reflection when the type has one; otherwise
            // the 1-based index as text, e.g. Index 4 gives "5".
            Id = (prop != null) ? prop.GetValue(Value, null).ToString() : (((ICzgElement)Value).Index + 1).ToString();
        }
	}
}
