/*
 * Defines an RO protection element that fixes its type and name on construction and only matches
 * parameters with another ROElement.
 */
using System.Drawing;
using Melrevio.CZGLib.CZG2;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Element of type RO. "Resetting to the original state" obsolete element.
    /// </summary>
    [System.Serializable]
    public class ROElement : ProtectElement
    {
        /// <summary>
        /// Width grows by SpaceValue on each side, while height stays as given.
        /// </summary>
        public ROElement(Point location, Size boxsize) : base(location, boxsize + new Size(SpaceValue * 2, 0))
        {
            ElementType = ElementType.RO;
            Name = "ROElement";
        }

        public override bool ParamsEqual(LogicalElement element)
        {
            return element is ROElement && base.ParamsEqual(element);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
