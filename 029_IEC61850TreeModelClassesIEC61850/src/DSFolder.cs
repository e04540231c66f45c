/*
 * Tree node for the data sets folder: the constructor sets its name and a necessity of "M", then
 * builds its property-grid entries.
 */
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Interfaces;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class DSFolder : BaseElement61850
    {
        public DSFolder() : base(Node61850Type.DSFolder)
        {
            Name = "Data sets";
            Necessity = "M";
            UpdateProperties();
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            // Both entries pass a null setter and return constant text, so the grid name stays
            // "Data sets" whatever Name holds.
            AddReplaceProperty(new PropParameter(this, "propGridName", null, () => "Data sets", Name.GetType(), true));
            AddReplaceProperty(new PropParameter(this, "propGridDesc", null, () => "Data sets folder", typeof(string), true));
        }
    }
}
