/*
 * Abstract base for structured attributes that hold child attributes. It adds Ix as an editable
 * property, and AddAttribute simply hands the child to AddElement. Path is built exactly as in
 * Attribute61850.
 */
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;
using MementoMaster.Interfaces;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public abstract class SDAttribute : Attribute61850
    {
        public override string Path
        {
            get
            {
                return Parent != null ? Parent.Path + "$" + Name : "";
            }
        }

        public void AddAttribute(BaseElement61850 attrib)
        {
            AddElement(attrib);
        }

        public SDAttribute() : base()
        {
        }

        public SDAttribute(SDAttribute attr) : base(attr)
        {
            Ix = attr.Ix;
        }

        /// <summary>
        /// AddReplaceProperty replaces any existing entry of the same name. The unboxing cast needs
        /// a boxed uint; a boxed int throws and returns false.
        /// </summary>
        public override void UpdateProperties()
        {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "Ix", o =>
            {
                try
                {
                    Ix = (uint)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => Ix, Ix.GetType(), false, null, null));
        }
    }
}
