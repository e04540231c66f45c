/*
 * Internal node for the Services element. It holds a nameLength value that defaults to 32 and
 * converts to and from CidServices. Its UpdateProperties hides the inherited one but calls it
 * first, so the base properties are registered along with nameLength.
 */
using System;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    internal class Services : BaseElement61850
    {
        public override string Name
        {
            get { return "Services"; }
            set { }
        }

        public Parameter<uint> nameLengthParam;

        public uint nameLength
        {
            get { return nameLengthParam.Value; }
            set { nameLengthParam.Value = value; }
        }

        /// <summary>
        /// Declared new, so a call through a BaseElement61850 reference runs the base version
        /// instead.
        /// </summary>
        public new void UpdateProperties()
        {
            base.UpdateProperties();
            // The property is registered under the label "Timeout" but reads and writes
            // nameLength.
            AddReplaceProperty(new PropParameter(this,"Timeout",
                o =>
                {
                    try
                    {
                        nameLength = (uint)o;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    return true;
                },
                () => nameLength,
                nameLength.GetType()
            ));
        }

        public Services() : base(Node61850Type.Services)
        {
            CreateParams();
            UpdateProperties();
        }

        private void CreateParams()
        {
            nameLengthParam = CreateParameter<uint>(32);
        }

        /// <summary>
        /// The copy gets its own nameLengthParam from CreateParams, registers its properties, then
        /// takes the source's value.
        /// </summary>
        public Services(Services node)
            : base(node)
        {
            CreateParams();
            UpdateProperties();
            nameLength = node.nameLength;
        }

        public override void LoadFromCid(CidBase cidBase)
        {
            var elem = cidBase as CidServices;
            // Rejects other element types before anything is loaded.
            if (elem == null) throw new ArgumentException("cid");

            base.LoadFromCid(elem);
            nameLength = elem.nameLength;
        }

        public static Services GetServices(CidServices elem)
        {
            // Starts from the default of 32, which LoadFromCid then replaces with the element's
            // value.
            var res = new Services();
            res.LoadFromCid(elem);
            return res;
        }

        public override CidBase PackToCid()
        {
            var cid = new CidServices();
            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var item = cid as CidServices;
            if (item == null) throw new ArgumentException();
            item.nameLength = nameLength;
            return base.PackToCid(item);
        }
    }
}
