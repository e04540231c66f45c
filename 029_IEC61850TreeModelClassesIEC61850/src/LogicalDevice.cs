/*
 * Models a logical device whose name and path both come from its instance text. It has an LN0
 * descendant and optional GOOSE publisher and subscriber children. GetLogicalDevice builds it from
 * a CidLDevice, converting every child and then picking the first publisher and subscriber out of
 * the private section. PackToCid moves the LN0 mode-command control and the GOOSE nodes into that
 * private section before the base packing. Changing Inst raises a path change, since Path and Name
 * are computed from it.
 */
using System.Collections.Generic;
using System.Linq;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using static IEC61850.Types.Veryfyers;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    /// <summary>
    /// Логическое устройство
    /// </summary>
    public class LogicalDevice: UnNaming
    {
        /// <summary>
        /// Backing parameters, created by CreateParams with the validators tLDInst and tLDName
        /// before any property is touched.
        /// </summary>
        public Parameter<string> InstParam;
        public Parameter<string> LdNameParam;

        public override string ToString()
        {
            return this.Path;
        }

        public override string Path
        {
            get
            {
                // No separator is added: parent path "IED1" with Inst "PROT" gives "IED1PROT". A
                // detached device has an empty path.
                return Parent != null ? this.Parent.Path + this.Inst : string.Empty;
            }
        }

        public string Inst
        {
            get
            {
                return InstParam.Value;
            }
            set
            {
                // Setting the same value returns early, so no path-change notification fires.
                if (InstParam.Value == value) return;
                InstParam.Value = value;
                this.OnPathChanged(this);
            }
        }

        /// <summary>
        /// Kept so the Inst editor entry can be reached after UpdateProperties builds it.
        /// </summary>
        protected PropParameter InstProperty { get; set; }

        /// <summary>
        /// Always the instance text; assignments are discarded.
        /// </summary>
        public override string Name
        {
            get
            {
                return this.Inst;
            }
            set
            {}
        }

        public string LdName
        {
            get
            {
                return LdNameParam.Value;
            }
            set
            {
                LdNameParam.Value = value;
            }
        }

        public LN0 Ln0Node
        {
            get
            {
                // Searches all descendants, not only direct children, and takes the first LN0
                // found.
                return this.GetAllSubElements<LN0>().FirstOrDefault();
            }
        }

        public GoosePublisher GoosePublisher
        {
            get
            {
                // Looks at direct children only and uses the first match; the subscriber lookup
                // below works the same way.
                return this.SubElements.OfType<GoosePublisher>().FirstOrDefault();
            }
        }

        public GooseSubscriber GooseSubscriber
        {
            get
            {
                return this.SubElements.OfType<GooseSubscriber>().FirstOrDefault();
            }
        }
        public LogicalDevice(string inst = "PROT")
            : base(Node61850Type.LD)
        {
            this.CreateParams();
            // Both fields start from the same value, "PROT" by default.
            this.LdName = this.Inst = inst;
            this.UpdateProperties();
        }

        public LogicalDevice(LogicalDevice node): base(node)
        {
            // Parameters are created anew rather than taken from the source, so the copy holds its
            // own values.
            this.CreateParams();
            this.Inst = node.Inst;
            // LdName is copied from the source's LdName.
            this.LdName = node.LdName;
            this.UpdateProperties();
        }

        public override BaseElement61850 Clone()
        {
            // The copy constructor copies only the device's own fields; CloneChilds then fills in
            // the children.
            LogicalDevice clone = new LogicalDevice(this);
            this.CloneChilds(clone);
            return clone;
        }

        private void CreateParams()
        {
            InstParam = CreateParameter("", tLDInst);
            InstParam.Name = "Inst";
            LdNameParam = CreateParameter("", tLDName);
            LdNameParam.Name = "LdName";
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();

            List<PropParameter> paramList;

            // The node type shown in the editor is fixed to "LD".
            this.NodeTypeProperty = new PropParameter(this, "NodeType", null, () => "LD", typeof(string), false);
            this.AddReplaceProperty(this.NodeTypeProperty);

            paramList = new List<PropParameter>
            {
                new PropParameter(this, "LdName", o =>
                {
                    try
                    {
                        this.LdName = (string)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => this.LdName, this.LdName.GetType(), false),

                (this.InstProperty = new PropParameter(this, "Inst", o =>
                {
                    try
                    {
                        this.Inst = (string)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => this.Inst, this.Inst.GetType(), false))
            };

            // These two entries are appended to the list rather than replaced by name.
            this.PropertiesParam.AddRange(paramList);
        }

        public LogicalDevice(CidLDevice elem)
            : this("PROT")
        {
            this.Desc = elem.desc;
            this.Inst = elem.inst;
            this.LdName = elem.ldName;
        }

        public static LogicalDevice GetLogicalDevice(CidLDevice elem, bool genByTemplate = false)
        {
            LogicalDevice res = new LogicalDevice(elem);
            elem.Childs.ForEach(x => res.AddElement(CidProjectConverter.ExtractElement(x, genByTemplate)));

            // Only the first publisher and the first subscriber in the private section are taken,
            // and they are added after the ordinary children.
            if (elem.PrivateMelrevio != null)
            {
                var gp = elem.PrivateMelrevio.Childs.OfType<CidGoosePublisher>().FirstOrDefault();
                if (gp != null) res.AddElement(CidProjectConverter.ExtractElement(gp, genByTemplate));
                var gs = elem.PrivateMelrevio.Childs.OfType<CidGooseSubscriber>().FirstOrDefault();
                if (gs != null) res.AddElement(CidProjectConverter.ExtractElement(gs, genByTemplate));
            }

            return res;
        }

        public override CidBase PackToCid()
        {
            return this.PackToCid(new CidLDevice());
        }

        public override CidBase PackToCid(CidBase cid)
        {
            if (!(cid is CidLDevice)) throw new System.ArgumentException();
            CidLDevice cidLDevice = (CidLDevice)cid;


            cidLDevice.inst = this.Inst;
            cidLDevice.ldName = this.LdName;

            // The LN0 mode-command control, if present, is packed into the device's private
            // section, which is created with type Draw when missing.
            var el = this.Ln0Node?.SignalsContainer?.SubElements.OfType<ControlPrivate>()
                .FirstOrDefault(x => x.TypeControl == ControlTypes.ModeCmd);
            if (el != null)
            {
                if (cidLDevice.PrivateMelrevio == null)
                    cidLDevice.AddChild(new CidPrivate {type = PrivateTypes.Draw});
                cidLDevice.PrivateMelrevio.AddChild(el.PackToCid());
            }

            // The private section is created if either GOOSE node exists, and each node is packed
            // into it separately.
            if (this.GoosePublisher != null || this.GooseSubscriber != null)
            {
                if (cidLDevice.PrivateMelrevio == null) cidLDevice.AddChild(new CidPrivate() { type = PrivateTypes.Draw });

                if (this.GoosePublisher != null)
                {
                    var goPub = this.GoosePublisher.PackToCid();
                    if (goPub != null && cidLDevice.PrivateMelrevio != null)
                        cidLDevice.PrivateMelrevio.AddChild(goPub);
                    // The node is marked with SkipPack once packed here; base.PackToCid runs
                    // afterwards.
                    this.GoosePublisher.SkipPack = true;
                }

                if (this.GooseSubscriber != null)
                {
                    var goSub = this.GooseSubscriber.PackToCid();
                    if (goSub != null && cidLDevice.PrivateMelrevio != null)
                        cidLDevice.PrivateMelrevio.AddChild(goSub);
                    this.GooseSubscriber.SkipPack = true;
                }
            }
            return base.PackToCid(cidLDevice);
        }
    }
}
