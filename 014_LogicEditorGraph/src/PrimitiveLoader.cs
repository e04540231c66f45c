/*
 * Turns a saved primitive XML node into a drawing primitive object. The Type attribute picks one
 * of seven classes, each built with zero-sized geometry and no graphics context, and the object's
 * own Load then fills in the real values from the node.
 */
namespace LogicEditor.Graph
{
    using System;
    using System.Drawing;
    using System.Xml;

    using LogicEditor.Graph.LogicElements;

    internal static class PrimitiveLoader
    {
        #region static

        public static LogicSchemeObject LoadPrimitive(XmlNode primitiveXmlNode)
        {
            LogicSchemeObject primitiveElement;
            // The value is compared against PrimitiveType member names, so the match is exact and
            // case-sensitive. Any other value, including null, reaches the ArgumentException
            // below.
            var primitiveTypeName = (string)primitiveXmlNode.ReadAttribute("Type");
            if (primitiveTypeName == PrimitiveType.Rectangle.ToString())
            {
                primitiveElement = new PrimRectangle(new Rectangle(0, 0, 0, 0));
            }
            else if (primitiveTypeName == PrimitiveType.Circle.ToString())
            {
                primitiveElement = new PrimCircle(new Rectangle(0, 0, 0, 0));
            }
            else if (primitiveTypeName == PrimitiveType.Connector.ToString())
            {
                primitiveElement = new PrimConnector(null, new Rectangle(0, 0, 0, 0));
            }
            else if (primitiveTypeName == PrimitiveType.Text.ToString())
            {
                primitiveElement = new PrimText((Graphics)null, new Rectangle(0, 0, 0, 0), "");
            }
            else if (primitiveTypeName == PrimitiveType.SimpleLine.ToString())
            {
                primitiveElement = new SimpleLine(new Point(0, 0), new Point(0, 0));
            }
            else if (primitiveTypeName == PrimitiveType.ComplexLine.ToString())
            {
                primitiveElement = new ComplexLine((Graphics)null, new Point(0, 0), new Point(0, 0), LineDirectionType.Vertical);
            }
            else if (primitiveTypeName == PrimitiveType.Blockconnector.ToString())
            {
                primitiveElement = new BlockConnector(null, new Rectangle(0, 0, 0, 0));
            }
            else
            {
                throw new ArgumentException("Unknown primitive type.", "primitiveTypeName");
            }
            // The placeholder geometry is overwritten here, and Load only runs once a known type
            // has been matched.
            primitiveElement.Load(primitiveXmlNode);
            return primitiveElement;
        }

        #endregion
    }
}
