/*
 * An Inputs node in the IEC 61850 tree. It is built from a CidInputs element through GetInputs and
 * packed back into one. It removes itself from its parent once its last sub-element is removed.
 */
using MementoMaster.Interfaces;
using IEC61850TreeModel.Enums;
using IEC61850TreeModel.Intefaces;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using System;
using ProjectDataProvider.Classes;
using IEC61850TreeModel.Classes.IEC61850Project;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes
{
    public class Inputs : UnNaming
    {
        #region Overrides of UnNaming

        public override string Name { get { return "Inputs"; } }

        /// <summary>
        /// A detached node has an empty Path. Otherwise Path is the parent's Path with Desc
        /// appended directly, with no separator added.
        /// </summary>
        public override string Path { get { return Parent != null ? Parent.Path + Desc : string.Empty; } }

        #endregion

        #region .ctor

        public Inputs()
            : base(Node61850Type.Inputs)
        {
            AddReplaceProperty(new PropParameter(this, "NodeType", null,
                () => nameof(Inputs), typeof(string), false, null));
        }

        #endregion

        public override CidBase PackToCid()
        {
            var cid = new CidInputs(null);
            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var elem = cid as CidInputs;
            // Packing needs a CidInputs target; any other element type, or null, throws.
            if (elem == null)
                throw new ArgumentException();
            return base.PackToCid(cid);
        }

        public static Inputs GetInputs(CidInputs elem)
        {
            // Only desc is copied from the CID element; children are not read here.
            var inputs = new Inputs { Desc = elem.desc };
            return inputs;
        }

        public override void RemoveElement(BaseElement61850 element)
        {
            base.RemoveElement(element);
            if (SubElements.Count == 0)
                Remove();
        }
    }
}
