/*
 * Holds a single receiver path string for a CzgExternalReference, kept in a CZG parameter created
 * at construction and accessed through the base accessors.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    public class CzgExternalReferencePath : CZGObject<CzgExternalReference>
    {
        private CZGParameter<string> Path_Param;

        public string Path
        {
            get { return GetCzgParameterValue(Path_Param); }
            set { SetCzgParameterValue(Path_Param, value); }
        }


        public CzgExternalReferencePath(CzgExternalReference owner)
            : base(owner)
        {
            Path_Param = CreateCzgParameter<string>();
        }
    }
}
