/*
 * A list component of CzgStringItem entries, used to hold the output names of virtual keys.
 */
namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    public class CzgStringList : CzgElementListComponent2<CzgStringItem>
    {
        public override string ComponentName => "";
        public CzgStringList(CzgConfig2 owner)
            : base(owner)
        {
        }
    }
}
