/*
 * Models the logical node zero of a device tree. Its name and class are fixed to its logical-node
 * class, and its instance is always empty. GetLN0 builds it from a CID element: it adds DO
 * children from either the type template or the instance list, then the other children, then loads
 * the remaining fields. PackToCid writes class, type and instance back before the base packing.
 * AddElement, AddSettingControl and TreeChanged keep a SettingControl child in step with the
 * enclosing DevContainer's setting-group count and active group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class LN0: AnyLN
    {
        public override bool CanBeRemoved
        {
            get
            {
                return false;
            }
        }

        public override string Path
        {
            get
            {
                // Empty when the node is detached. Otherwise a parent path of "IED1PROT" gives
                // "IED1PROT/LLN0".
                return Parent != null ? Parent.Path + "/" + Name : "";
            }
        }

        /// <summary>
        /// Reads the class, so it is "LLN0" as set by the constructor. Assignments are discarded,
        /// as they are for LnClass and Inst below.
        /// </summary>
        public override string Name
        {
            get
            {
                return LnClass;
            }
            set
            {}
        }

        public override string LnClass
        {
            get
            {
                return base.LnClass;
            }
            set
            {}
        }

        public override string Inst
        {
            get
            {
                return "";
            }
            set
            {}
        }

        public SettingControl SettingControl
        {
            get
            {
                return SubElements.OfType<SettingControl>().FirstOrDefault();
            }
        }
        public LN0(): base(Node61850Type.LN0)
        {
            LnClassParam.Value = "LLN0";
            UpdateProperties();
        }

        public override void TreeChanged()
        {
            base.TreeChanged();
            // A SettingControl is added only when the device has more than one setting group and
            // no LN0 under the device, this one included, already owns one. For example, two
            // setting groups and no control anywhere adds one here.
            if (!this.HasSettingControl)
            {
                DevContainer dev = this.GetParent<DevContainer>();
                if (dev != null && dev.CountSettingGroups > 1 && dev.GetAllSubElements<LN0>().All(x => !x.HasSettingControl))
                    this.AddElement(new SettingControl(""));
            }
        }
        public override string LnType
        {
            get
            {
                // Derived from Path: "IED1PROT/LLN0" becomes "IED1PROT.LLN0", and any '$' also
                // turns into '.'.
                return Path.Replace('/', '.').Replace('$', '.');
            }
        }

        public override int GetTypeHash(bool consideringName)
        {
            string doNames = "";
            // DO names are concatenated in tree order, so the same names in another order give a
            // different hash.
            this.GetAllSubElements<DO>().ToList().ForEach(x => doNames += x.Name);
            string s = base.GetTypeHash(true) + doNames;
            return s.GetHashCode();
        }

        public LN0(CidLn0 elem): this()
        {
            Desc = elem.desc;
            Inst = elem.inst;
            LnClass = elem.lnClass;

            // Fixes the displayed node type to "LLN0", whatever the CID element holds.
            this.AddReplaceProperty(
                new PropParameter(this, "NodeType", null, () => "LLN0", typeof(string), false));

            UpdateProperties();
        }

        public override void AddElement(BaseElement61850 element)
        {
            base.AddElement(element);
            SettingControl settingControl = element as SettingControl;
            // Every SettingControl added by any caller is passed on to be synced with the device's
            // setting groups.
            if (settingControl != null) AddSettingControl(settingControl);
        }

        protected void AddSettingControl(SettingControl settingControl)
        {
            if (settingControl == null) return;
            // Coming from AddElement, the control is already a child, so this branch is skipped
            // and no recursion happens. When called directly, it adds the control through
            // AddElement, which calls back here once more.
            if (!this.HasSettingControl)
                this.AddElement(settingControl);
            DevContainer parent = this.GetParent<DevContainer>();
            if (parent == null) return;

            // Values go to the first SettingControl child, which is the passed one only if no
            // other was there before. Nothing is synced when the node is not under a DevContainer.
            this.SettingControl.NumOfSGs = (uint)parent.CountSettingGroups;
            this.SettingControl.ActSG = (uint)parent.ActiveSettingGroup;
        }
        public bool HasSettingControl
        {
            get
            {
                return this.SubElements.Any(x => x.Node61850Type == Node61850Type.SettingControl);
            }
        }

        public override CidBase PackToCid()
        {
            CidLn0 cid = new CidLn0();
            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            // Only a CidLn0 is accepted; any other target throws.
            if (!(cid is CidLn0)) throw new ArgumentException();
            CidLn0 cidLn0 = (CidLn0) cid;

            cidLn0.lnClass = LnClass;
            cidLn0.lnType = LnType;
            cidLn0.inst = Inst;

            return base.PackToCid(cidLn0);
        }

        public static LN0 GetLN0(CidLn0 elem, bool genByTemplate = false)
        {
            LN0 res = new LN0(elem);
            // Without a type template, no DO children are created at all.
            if (elem.LNodeType != null)
            {
                // Template mode yields one DO per template DO, paired with the DOI of the same
                // name or null when there is none. The other mode yields one DO per DOI and skips
                // DOIs with no matching template DO.
                if (genByTemplate)
                {
                    elem.LNodeType.DoList.ForEach(_do => 
                        res.AddElement(DO.GetDO(elem.DoiList.FirstOrDefault(x => x.name == _do.name), _do)));    
                }
                else
                {
                    elem.DoiList.ForEach(doi =>
                        {
                            CidDo @do = elem.LNodeType.DoList.FirstOrDefault(x => x.name == doi.name);
                            if (@do != null)
                                res.AddElement(DO.GetDO(doi, @do));
                        });    
                }                
            }

            // DOIs were handled above, so only the remaining child kinds are converted here, after
            // the DOs.
            elem.Childs.Where(x => !(x is CidDoi)).ToList().ForEach(x => res.AddElement(CidProjectConverter.ExtractElement(x, genByTemplate)));

            res.LoadFromCid(elem);
            return res;
        }

        public override void ElementRemoving(BaseElement61850 node)
        {
            base.ElementRemoving(node);
            DO @do = node as DO;
            // Only an LEDRs DO that is a direct child of this LN0 triggers removal of its
            // mode-command control. Nothing happens without a signals container.
            if (@do == null || !@do.IsLEDRs || !this.SubElements.Contains(@do)) return;
            // keep pair
            if (this.SignalsContainer == null) return;
            ControlPrivate ctlPrivate =
                this.SignalsContainer.SubElements.OfType<ControlPrivate>()
                    .FirstOrDefault(x => x.TypeControl == ControlTypes.ModeCmd);
            if (ctlPrivate == null) return;
            ctlPrivate.Remove();
        }
    }
}
