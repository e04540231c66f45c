/*
 * An empty-named list of matrix rows, attached to the configuration that owns the matrix's list.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    public class OcsMatrixRowList : CzgElementListComponent2<OcsMatrixRowItem>
    {
        public override string ComponentName => "";

        public OcsMatrixRowList(MatrixOcsItem matrix) : base(matrix.Owner.Owner)
        { }
    }
}
