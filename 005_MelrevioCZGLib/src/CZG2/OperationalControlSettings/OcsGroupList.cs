/*
 * An ordered list of OcsGroup entries, plus one shared placeholder group that is given to items
 * that have no group.
 */
namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    public class OcsGroupList : CzgElementListComponent2<OcsGroup>
    {
        public override string ComponentName => "OperationalControlGroups";
        public OcsGroupList(CzgConfig2 config) : base(config)
        {
        }

        public static OcsGroup NoneGroup = new OcsGroup("");
    }
}
