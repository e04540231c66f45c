/*
 * Describes a serializable calculation-block element that adds an assignment, a key, a subkey and
 * a slow-logic output index to the boxed element. It stores them as XML attributes after the base
 * element's own load and save. Draw renders nothing.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.Linq;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.LZG2;
using LogicEditor.Properties;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Контенер расчетного блока
    /// </summary>
    [Serializable]
    public class CalculationBlockContainer : BoxBorderLogicalElement
    {
        public CzgSlowLogicOutputItem SlowLogicOutput { get; set; }

        /// <summary>
        /// Назначение расчетного блока
        /// </summary>
        public CalcBlockAssignment Assignment { get; set; } = CalcBlockAssignment.None;

        /// <summary>
        /// Ключ расчетного блока
        /// </summary> 
        public int Key { get; set; } = -1;

        /// <summary>
        /// Ключ расчетного блока внутри группы (Ключ - значение группы, а субключ - порядковый номер чего-то внутри группы)
        /// </summary>
        public int SubKey { get; set; } = -1;

        /// <summary>
        /// Slow-logic output index as read back by Load from the SLOut attribute; it stays -1
        /// unless Load reads a value.
        /// </summary>
        public int SLOutIndex { get; set; } = -1;

        /// <summary>
        /// Every instance is built here with an empty subscheme, the calculation-block element type
        /// and the fixed name CalcBlock; the public constructor passes a zero size.
        /// </summary>
        private CalculationBlockContainer(Size boxSize) : base(boxSize)
        {
            Subscheme = new LogicalElementSubscheme();

            ElementType = ElementType.CalculationBlock;

            Name = "CalcBlock";
        }

        public CalculationBlockContainer() : this(new Size(0, 0)) { }
        
        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);

            // Parsing ignores case; when the attribute text names no CalcBlockAssignment value,
            // Assignment keeps its current value instead of being reset.
            if (Enum.TryParse(LogicPersistingHelper.ReadAttribute(xmlNode, "Assignment").AsString(), true,
                out CalcBlockAssignment assignment)) Assignment = assignment;

            // Each integer attribute is read with -1 as the fallback argument, the same value the
            // properties start with.
            Key = LogicPersistingHelper.ReadAttribute(xmlNode, "Key").AsInt32(-1);
            SubKey = LogicPersistingHelper.ReadAttribute(xmlNode, "SubKey").AsInt32(-1);
            SLOutIndex = LogicPersistingHelper.ReadAttribute(xmlNode, "SLOut").AsInt32(-1);
        }

        public override XElement Save(XElement parentElement)
        {
            var xResult = base.Save(parentElement);
            
            xResult.SetAttributeValue("Assignment", Assignment);
            xResult.SetAttributeValue("Key", Key);
            xResult.SetAttributeValue("SubKey", SubKey);
            // SLOut is written from the attached SlowLogicOutput's Index, not from SLOutIndex, and
            // is -1 when no output is attached.
            xResult.SetAttributeValue("SLOut", SlowLogicOutput?.Index ?? -1);

            return xResult;
        }

        public override void Draw(Rectangle rectangle)
        {
           
        }
        
    }
}
