/*
 * Graph preset to show 0..1 on both axes with a small negative margin; the 5% origin offsets take
 * effect at the next ReScale.
 */
using System.Windows.Forms;

namespace Melrevio.ARM.ARMGraph
{
    public class ProtectGraph : Graph
    {
        public ProtectGraph(Control control)
            : base(control)
        {
            MaxX = 1;
            MinX = -0.07;
            MaxY = 1;
            MinY = -0.07;
            ProportionNegX = 0.05;
            ProportionNegY = 0.05;
        }
    }
}
