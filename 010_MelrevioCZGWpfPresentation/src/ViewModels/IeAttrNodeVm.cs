/*
 * Builds the tree-view model for one data attribute of an IEC 61850 data object and lets the user
 * bind that attribute to a configuration element. The constructor finds the attribute's library
 * definition through its parent node, wraps each child attribute recursively and collects the
 * optional library attributes that can still be added. LinkType chooses which configuration list
 * UpdateValues exposes as Values. ValueText and SelValue hold the chosen element's Id in
 * Attr.LinkValue. LinkValueItem wraps each list element with the Id and label the combo box shows.
 */
namespace Melrevio.CZGWpfPresentation.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;

    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.LIB61850;
    using Melrevio.CZGWpfPresentation.Properties;

    public class IeAttrNodeVm : IeNodeVm
    {
        /// <summary>
        /// Model object edited by this node; LinkType and LinkValue changes are written straight
        /// into it.
        /// </summary>
        public readonly Iec61850DataObject Attr;
        /// <summary>
        /// Library definition of this attribute, found by name in the parent's type; it stays null
        /// when the parent offers no type.
        /// </summary>
        public readonly Lib61850_A LibAttr;

        /// <summary>
        /// Type of this attribute when its class is SDO or SDA; for any other class it is null,
        /// which also leaves NodesToAdd null.
        /// </summary>
        public readonly Lib61850Type LibAttrType;

        public override string Title => this.Attr.Name;
        public Visibility LinksVisibility => this.LibAttr.Links.Any() ? Visibility.Visible : Visibility.Hidden;

        public List<Lib61850Link> Links => this.LibAttr.Links;

        public int LinkType
        {
            get => this.Attr.LinkType;
            set
            {
                // Changing the link kind clears the stored value in the same action, because an Id
                // chosen from one list does not match the items of another.
                this.ExecuteCommand(Resources.IeAttrNodeVm_LinkType_Изменение_параметра).Action(() =>
                {
                    this.Attr.LinkType = value;
                    this.Attr.LinkValue = string.Empty;
                });
                // Every view property derived from LinkType is refreshed, and Values is rebuilt
                // for the new kind.
                this.RaisePropertyChanged(() => this.LinkType);
                this.RaisePropertyChanged(() => this.ValueText);
                this.RaisePropertyChanged(() => this.TextVisibility);
                this.RaisePropertyChanged(() => this.ComboBoxVisibility);
                this.UpdateValues();
            }
        }
        public string ValueText
        {
            get { return this.Attr.LinkValue; }
            set
            {
                this.ExecuteCommand(Resources.IeAttrNodeVm_LinkType_Изменение_параметра).Action(() =>
                {
                    this.Attr.LinkValue = value;
                });
                this.RaisePropertyChanged(() => this.ValueText);
            }
        }

        public LinkValueItem SelValue
        {
            // The selection is found by matching each item's Id against the stored text, so a
            // value missing from the current list shows as no selection.
            get { return this.Values == null ? null : this.Values.FirstOrDefault(v => v.Id == this.ValueText); }
            set
            {
                // A null selection leaves the stored value untouched.
                if (value != null)
                    this.ValueText = value.Id;
            }
        }

        /// <summary>
        /// Link type 10 uses free text; any other type shows the combo box only if the library
        /// attribute has links.
        /// </summary>
        public Visibility TextVisibility => this.LinkType == 10 ? Visibility.Visible : Visibility.Collapsed;
        public Visibility ComboBoxVisibility => this.LibAttr.Links.Any() && this.LinkType != 10 ? Visibility.Visible : Visibility.Collapsed;

        public override string ImageSource => @"/Melrevio.CZGWpfPresentation;component/Images/DA.bmp";

        /// <summary>
        /// Library entries whose Use is "M" cannot be deleted.
        /// </summary>
        public override bool CanDelete => this.LibAttr.Use != "M";

        public LinkValueItem[] Values { get; private set; }

        public IeAttrNodeVm(Iec61850NodesViewModel owner, IeNodeVm parent, Iec61850DataObject attr)
            : base(owner, parent)
        {
            this.Attr = attr;

            // The library type to search comes from the parent: an attribute parent gives its
            // LibAttrType, a data-object parent its LibDoType, and any other parent gives none.
            var owner1 = parent;
            Lib61850Type tmpType;
            if (owner1 is IeAttrNodeVm)
                tmpType = ((IeAttrNodeVm) owner1).LibAttrType;
            else
                tmpType = (owner1 as IeDoNodeVm)?.LibDoType;

            Lib61850Type refAttrType = tmpType;

            if (refAttrType != null)
                this.LibAttr = refAttrType.Data.Find(d => d != null && d.Name == this.Title);
            // SDO attributes look up their type among the library's data-object types, SDA
            // attributes among its data-attribute types.
            if (attr.Class == Lib61850Class.SDO)
                this.LibAttrType =
                    owner.Lib.DoTypes.Find(t => t != null && t.Id == attr.Type);
            else if (attr.Class == Lib61850Class.SDA)
                this.LibAttrType =
                    owner.Lib.DaTypes.Find(t => t != null && t.Id == attr.Type);

            // Each child attribute is wrapped recursively and resolves its own definition from
            // this node's LibAttrType.
            foreach (Iec61850DataObject at in attr.Attributes)
                this.Nodes.Add(new IeAttrNodeVm(owner, this, at));
            // Only library attributes whose Use is not "M" are offered for adding.
            this.NodesToAdd = this.LibAttrType != null ? this.LibAttrType.Data.Where(a => a != null && a.Use != "M").Cast<object>().ToList() : null;

            this.CommandManager = owner.CommandManager;

            this.UpdateValues();
        }

        public override void Delete()
        {
            // The model removal runs as a command; the tree node is then dropped from the parent's
            // list outside that command.
            this.ExecuteCommand(Resources.IeAttrNodeVm_Delete_Удаление_атрибута_данных).Action(() => this.Attr.Remove());
            this.Parent.Nodes.Remove(this);
        }

        public override void AddNode(object node)
        {
            Lib61850_A libAttr = (Lib61850_A)node;
            // An attribute already present under the same name is rejected with a message instead
            // of being added twice.
            if (this.Nodes.OfType<IeAttrNodeVm>().Any(n => n.Title == libAttr.Name))
            {
                MessageBox.Show(Resources.IeDoNodeVm_AddNode_Данный_атрибут_уже_добавлен);
                return;
            }
            // The model attribute is created from the library definition and wrapped in a new node
            // within one command.
            this.ExecuteCommand(Resources.IeDoNodeVm_AddNode_Добавление_атрибута).Action(() => this.Nodes.Add(new IeAttrNodeVm(this.Owner, this, this.Attr.AddAttribute(this.Owner.Lib, libAttr))));
        }

        public void UpdateValues()
        {
            // Maps the link kind to its source list: 1 gives matrix ImosList entries, 2 and 3 give
            // DspStates and SSFStates whose AllowDisplayInARM flag is set, and 4 gives the
            // circuits of the indication block; other kinds have no list.
            switch (this.LinkType)
            {
                case 1:
                    this.Values = this.Owner.CzgConfig.Matrix.ImosList.Select(i => new LinkValueItem(i)).ToArray();
                    break;
                case 2:
                    this.Values = this.Owner.CzgConfig.DspStates.Where(s => s.LzgStateDspSignal.AllowDisplayInARM).Select(i => new LinkValueItem(i)).ToArray();
                    break;
                case 3:
                    this.Values = this.Owner.CzgConfig.SSFStates.Where(s => s.LzgStateSSFSignal.AllowDisplayInARM).Select(i => new LinkValueItem(i)).ToArray();
                    break;
                case 4:
                    var cir = this.Owner.CzgConfig.BlockList.IndicationBlock;
                    // Values becomes null when the configuration has no indication block.
                    this.Values = cir?.Circuits.Select(i => new LinkValueItem(i)).ToArray();
                    break;
                default:
                    this.Values = null;
                    break;
            }
            // SelValue is raised again because the item matching ValueText now comes from the
            // rebuilt list.
            this.RaisePropertyChanged(() => this.Values);
            this.RaisePropertyChanged(() => this.SelValue);
        }
    }

    /// <summary>
    /// Wraps one configuration element for display in a link combo box.
    /// </summary>
    public class LinkValueItem : ViewModelBase
    {
        public string Id;
        /// <summary>
        /// The label is the one-based index followed by the element's name; Index 2 with Name "K1"
        /// gives "3. K1".
        /// </summary>
        public string Name => $"{((ICzgElement)this.Value).Index + 1}. {((CZGObject)this.Value).Name}";
        public object Value { get; set; }
        public LinkValueItem(object value)
        {
            this.Value = value;
            var info = this.Value.GetType().GetProperty("Id");
            // Id is the element's own Id property as text when the type has one, otherwise its
            // one-based index, so Index 0 gives "1".
            this.Id = info != null ? info.GetValue(this.Value, null).ToString() : (((ICzgElement)this.Value).Index + 1).ToString();
        }
    }
}
