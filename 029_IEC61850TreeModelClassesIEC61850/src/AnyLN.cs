using System;
using System.Linq;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    /// <summary>
    /// Common part of LN0 and LN: class and instance, the LNodeType id, the Signals container
    /// holding the private Signal and Control links, and the Inputs with their ExtRefs.
    /// </summary>
    public abstract class AnyLN : UnNaming
    {
        public Parameter<string> LnClassParam;
        public Parameter<string> InstParam;

        public virtual string LnClass
        {
            get { return LnClassParam.Value; }
            set { LnClassParam.Value = value; }
        }

        public virtual string Inst
        {
            get { return InstParam.Value; }
            set { InstParam.Value = value; }
        }

        /// <summary>
        /// LNodeType id built from the path, with '/' and '$' turned into '.'.
        /// </summary>
        public virtual string LnType
        {
            get { return Path.Replace('/', '.').Replace('$', '.'); }
        }

        /// <summary>
        /// LNodeType id chosen by the ICD generator for all logical nodes of the same type; when
        /// set, it is the lnType written to the file.
        /// </summary>
        public string FinalLnType { get; set; }

        public bool IsGGIO => LnClass == "GGIO";
        public bool IsLPHD => LnClass == "LPHD";
        public bool IsGAPC => LnClass == "GAPC";
        public bool IsRDRE => LnClass == "RDRE";
        public bool IsXCBR => LnClass == "XCBR";
        public bool IsXSWI => LnClass == "XSWI";
        public bool IsCSWI => LnClass == "CSWI";

        public SignalsContainer SignalsContainer => SubElements.OfType<SignalsContainer>().FirstOrDefault();

        public Inputs Inputs => SubElements.OfType<Inputs>().FirstOrDefault();

        protected AnyLN(Node61850Type nt) : base(nt)
        {
            CreateLnParams();
        }

        protected AnyLN(AnyLN node) : base(node)
        {
            CreateLnParams();
        }

        private void CreateLnParams()
        {
            LnClassParam = CreateParameter(string.Empty, IEC61850.Types.Veryfyers.tLNClassEnum);
            LnClassParam.Name = "LnClass";
            InstParam = CreateParameter(string.Empty);
            InstParam.Name = "Inst";
        }

        /// <summary>
        /// Signal and Control links go into the Signals container, which is created on the first
        /// one; every other element is added directly.
        /// </summary>
        public override void AddElement(BaseElement61850 element)
        {
            if (element is LinkPrivate)
            {
                var container = SignalsContainer;
                if (container == null)
                {
                    container = new SignalsContainer();
                    base.AddElement(container);
                }
                container.AddElement(element);
                return;
            }
            base.AddElement(element);
        }

        /// <summary>
        /// Puts the reference into Inputs, creating Inputs when this node has none yet.
        /// </summary>
        public void AddExtRef(ExtRef extRef)
        {
            if (extRef == null) return;
            var inputs = Inputs;
            if (inputs == null)
            {
                inputs = new Inputs();
                AddElement(inputs);
            }
            inputs.AddElement(extRef);
        }

        /// <summary>
        /// Removes the reference from its parent; Inputs removes itself when it becomes empty.
        /// </summary>
        public void RemoveExtRef(ExtRef extRef)
        {
            extRef?.Parent?.RemoveElement(extRef);
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            if (LnClassParam == null) return;
            AddReplaceProperty(new PropParameter(this, "LnClass", null, () => LnClass, typeof(string), false));
            AddReplaceProperty(new PropParameter(this, "Inst", o => { try { Inst = (string)o; } catch { return false; } return true; }, () => Inst, typeof(string), false));
        }

        /// <summary>
        /// Writes lnType (the generator's choice when made) and the Signals and Controls into the
        /// melrevio private section; the Signals container itself is not written.
        /// </summary>
        public override CidBase PackToCid(CidBase cid)
        {
            var elem = cid as CidAnyLn;
            if (elem == null) throw new ArgumentException();
            elem.lnType = string.IsNullOrEmpty(FinalLnType) ? LnType : FinalLnType;
            var links = SignalsContainer?.SubElements.Select(x => x.PackToCid()).Where(x => x != null).ToList();
            if (links != null && links.Count > 0)
            {
                if (elem.PrivateMelrevio == null)
                    elem.AddChild(new CidPrivate { type = IEC61850.CidEnums.PrivateTypes.MELREVIO });
                elem.PrivateMelrevio.AddChilds(links);
            }
            return base.PackToCid(elem);
        }
    }
}
