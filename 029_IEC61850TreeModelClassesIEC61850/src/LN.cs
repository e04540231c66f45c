/*
 * Represents a logical node in the project tree, with Name built from Prefix, LnClass and Inst,
 * and the prefix held in a verified parameter. GetLN builds one from an SCL CidLn and adds DOs
 * either from the instance's DOI list or from the type template. The copy constructor and Clone
 * copy another LN, and PackToCid writes class, inst and prefix back out. Changing Prefix removes
 * control children from GGIO nodes whose prefix does not allow control, then signals a path
 * change. Removing a record-trigger DO from an RDRE node also removes its log command control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MementoMaster.Classes;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;

namespace  IEC61850TreeModel.Classes.IEC61850Project
{
    public class LN : AnyLN
    {
        /// <summary>
        /// Backing store for Prefix, created by CreateParams; every constructor must create it
        /// before Prefix or UpdateProperties is read.
        /// </summary>
        public Parameter<string> PrefixParam;

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <value>
        /// The path.
        /// </value>
        public override string Path
        {
            // A node without a parent gets an empty path; otherwise the result is the parent path,
            // "/" and Name, e.g. parent "IED1/LD0" and name "XCBR1" give "IED1/LD0/XCBR1".
            get {return Parent != null ? Parent.Path + "/" + Name :  "";}
        }

        public override string Name
        {
            // Joined with no separator, e.g. "Q0" + "XCBR" + "1" gives "Q0XCBR1"; the setter
            // ignores assigned values.
            get { return Prefix + LnClass + Inst; }
            set { }
        }

        public virtual string Prefix
        {
            get { return PrefixParam.Value; }
            set
            {
                // An unchanged value returns early, so neither control cleanup nor the path
                // notification runs.
                if (PrefixParam.Value == value)
                    return;
                PrefixParam.Value = value;
                // Runs before the path notification, so listeners see the node with disallowed
                // controls already removed.
                SyncControls();
                OnPathChanged(this);
            }
        }

        private void SyncControls()
        {
            // Only GGIO nodes are affected: every ControlPrivate found below them is removed when
            // the prefix is not one of the control-allowing values.
            if (IsGGIO && !IsAllowControl)
            {
                foreach (var p in GetAllSubElements<ControlPrivate>())
                    p.Remove();
            }
        }

        public bool IsAllowControl
        {
            get
            { 
                // Case-insensitive match on the whole prefix, so "XCBR" counts but "XCBR1" does
                // not.
                return Prefix.Equals("xcbr", StringComparison.InvariantCultureIgnoreCase) ||
                    Prefix.Equals("xswi", StringComparison.InvariantCultureIgnoreCase) ||
                    Prefix.Equals("gapc", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Returns type hash: base type hash + Name or LnClass + names of all DOs
        /// </summary>
        /// <param name="consideringName">if set to <c>true</c> [considering name].</param>
        /// <returns></returns>
        public override int GetTypeHash(bool consideringName)
        {
            // DO names are concatenated without separators, in the order GetAllSubElements returns
            // them, e.g. "Pos" and "Beh" give "PosBeh".
            var doNames = "";
            this.GetAllSubElements<DO>().ToList().ForEach(x => doNames += x.Name);
            // The int from base.GetTypeHash, always requested with true, becomes text joined with
            // Name or LnClass and the DO names; e.g. 42, "XCBR" and "PosBeh" give "42XCBRPosBeh",
            // whose string hash is returned.
            var hash = base.GetTypeHash(true) +
                            (consideringName ? Name : LnClass) + doNames;
            return hash.GetHashCode();
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "NodeType", null, () => "LN", typeof(string), false));
            AddReplaceProperty(new PropParameter(this, "Name", null, () => Name, Name.GetType(), false));
            // The edited value is cast to string; a non-string value throws, and this is reported
            // to the caller as false.
            AddReplaceProperty(new PropParameter(this, "Prefix", x =>
                                                                           {
                                                                               try
                                                                               {
                                                                                   Prefix = (string) x;
                                                                               }
                                                                               catch
                                                                               {
                                                                                   return false;
                                                                               }
                                                                               return true;
                                                                           }, () => Prefix, Prefix.GetType(), false));
        }

        private void CreateParams()
        {
            // Starts as an empty string, so Prefix.GetType() in UpdateProperties has a value right
            // after construction.
            PrefixParam = CreateParameter(string.Empty, IEC61850.Types.Veryfyers.tPrefix);
            PrefixParam.Name = "Prefix";
        }

        public LN() : base(Node61850Type.LN)
        {
            CreateParams();
            UpdateProperties();
        }

        public override BaseElement61850 Clone()
        {
            var ln = new LN(this);
            // The copy constructor copies only the node's own values; children are copied into the
            // new node separately.
            CloneChilds(ln);
            return ln;
        }

        public LN(CidLn elem)
            : this()
        {
            // Prefix is set through its property setter, so a non-empty prefix also runs control
            // cleanup and the path notification; UpdateProperties then rebuilds the property
            // entries from the new values.
            Desc = elem.desc;
            Inst = elem.inst;
            LnClass = elem.lnClass;
            Prefix = elem.prefix;
            UpdateProperties();
        }

        public LN(LN node) : base(node)
        {
            // Parameters and properties exist before the copied values go through their setters,
            // and properties are rebuilt once the values are set.
            CreateParams();
            UpdateProperties();
            Desc = node.Desc;
            Inst = node.Inst;
            LnClass = node.LnClass;
            Prefix = node.Prefix;
            UpdateProperties();
        }

        public override CidBase PackToCid()
        {
            CidLn elem = new CidLn(null);
            return PackToCid(elem);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var elem = cid as CidLn;
            // Only CidLn targets are accepted; any other type, or null, throws ArgumentException.
            if (elem == null)
                throw new ArgumentException();
            elem.lnClass = LnClass;
            elem.inst = Inst;
            elem.prefix = Prefix;
            return base.PackToCid(elem);
        }

        public static LN GetLN(CidLn elem, bool genLNByTemplate = false)
        {
            var res = new LN(elem);
            // Without a resolved LNodeType, no DOs are created from the DOI list.
            if (elem.LNodeType != null)
            {
                // Template mode walks the type's DO list, so every template DO is created, paired
                // with its same-named DOI or with null.
                if (genLNByTemplate)
                {
                    elem.LNodeType.DoList.ForEach(_do =>
                                                      {
                                                          CidDoi _doi = elem.DoiList.FirstOrDefault(x=> x.name == _do.name);
                                                          res.AddElement(DO.GetDO(_doi, _do));
                                                      });
                }
                else
                {
                    // Instance mode walks the DOIs, so only instantiated DOs are created, each
                    // paired with its same-named template DO or with null.
                    elem.DoiList.ForEach(doi =>
                    {
                        CidDo _do = elem.LNodeType.DoList.FirstOrDefault(x => x.name == (doi.name));
                        res.AddElement(DO.GetDO(doi, _do));
                    });
                }

            }
            // DOIs were handled above; the remaining children go through the generic converter
            // with the same template flag.
            foreach (var item in elem.Childs.Where(x=> !(x is CidDoi)))
            {
                res.AddElement(CidProjectConverter.ExtractElement(item, genLNByTemplate));
            }
            res.LoadFromCid(elem);
            return res;
        }

        public override void ElementRemoving(BaseElement61850 node)
        {
            base.ElementRemoving(node);
            // Only RDRE nodes get the extra cleanup; base handling has already run for every node.
            if (!IsRDRE)
                return;
            // Applies only to a direct child DO flagged as record trigger, and only when a signals
            // container exists; the first LogCommand control there is removed, and nothing happens
            // if there is none.
            if (node is DO && (node as DO).IsRcdTrg && SubElements.Contains(node) && SignalsContainer != null)
            {
                var rcb = SignalsContainer.SubElements.OfType<ControlPrivate>().FirstOrDefault(x => x.TypeControl == ControlTypes.LogCommand);
                if (rcb == null)
                    return;
                rcb.Remove();
            }
        }
    }
}
