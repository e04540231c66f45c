/*
 * A fixed "Reports" grouping node marked mandatory, with name and description descriptors that
 * only return constant text, and no packing of its own.
 */
namespace IEC61850TreeModel.Classes.IEC61850Project
{
    using System;
    using MementoMaster.Classes;
    using IEC61850.Cid;
    using static IEC61850.CidEnums;
    using IEC61850TreeModel.Enums;

    public class ReportFolder : BaseElement61850
    {
        public override void UpdateProperties()
        {
            base.UpdateProperties();
            // No setter is given, and the getter always returns the constant.
            AddReplaceProperty(new PropParameter(this, "propGridName", null, () => "Reports", Name.GetType(), true));
            AddReplaceProperty(new PropParameter(this, "propGridDesc", null, () => "Reports folder", typeof(string), true));
        }

        public ReportFolder() : base(Node61850Type.ReportFolder)
        {
            Necessity = "M";
            Name = "Reports";
            UpdateProperties();
        }

        public override CidBase PackToCid()
        {
            // Packing the folder itself always throws.
            throw new NotSupportedException();
        }
    }
}
