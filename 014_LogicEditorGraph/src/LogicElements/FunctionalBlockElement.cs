/*
 * Logic element that stands for a CzgFunctionalBlock. Assigning FunctionalBlock rebuilds the
 * border and the connectors from the block's LzgFB input and output lists whenever the counts
 * differ, sizing the box from the lengths of the connector names. LinkedProtectGroup is read from
 * the block and written through to it and to its inner logic elements. Copy starts from an empty
 * element, and CopyPropertiesTo gives the copy a new CzgFunctionalBlock over the same LzgFB.
 * FBType round-trips through an XML attribute. Draw writes input names on the left and output
 * names right-aligned, in rows inside the border.
 */
namespace LogicEditor.Graph.LogicElements
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Syrotec.AltFXtension;
    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG2.FuncBlocks;
    using Melrevio.CZGLib.CZG2.Protects;
    using Melrevio.CZGLib.LZG2;
    using NLog;
    using System.Xml;
    using System.Xml.Linq;
    using System.Linq;

    /// <summary>
    /// Элемент функционального блока, представляющего из себя РСА элемент.
    /// </summary>
    [Serializable]
    public class FunctionalBlockElement : LogicalFunction
    {
        /// <summary>
        /// Аттрибут <see cref="FBType"/> в файле сериализации.
        /// </summary>
        private const string XmlAttributeNameFBType = "FBType";

        /// <summary>
        /// Stored and persisted separately; nothing here derives it from FunctionalBlock.
        /// </summary>
        public string FBType { get; set; }
        private CzgFunctionalBlock _functionalBlock;

        /// <summary>
        /// Привязанный функциональный блок.
        /// </summary>
        public CzgFunctionalBlock FunctionalBlock
        {
            get { return _functionalBlock; }
            set
            {
                // Assigning the same reference skips the rebuild; any other value, including null,
                // goes through UpdateProperties.
                if (_functionalBlock == value)
                    return;

                _functionalBlock = value;
                UpdateProperties();
            }
        }

        /// <summary>
        /// Группа защит, к которой привязан ФБ.
        /// </summary>
        public override CzgProtectGroup LinkedProtectGroup
        {
            // Null when no block is attached.
            get { return _functionalBlock != null ? _functionalBlock.ProtectGroup : null; }
            set
            {
                // Without a block the assignment is ignored. Inner entries whose LogicElement is
                // null are skipped.
                if (_functionalBlock != null)
                {
                    _functionalBlock.ProtectGroup = value;

                    //Прокинем группу дальше, во внутренние элементы логики
                    foreach (var logicElemBlock in _functionalBlock.LogicElements.Where(logicElement => logicElement.LogicElement != null))
                        logicElemBlock.LogicElement.LinkedProtectGroup = value;
                }
            }
        }

        /// <summary>Смещение ROM для функционального блока.</summary>
        public WordAddress FBRomOffset { get; set; }

        /// <summary>Смещение параметров для функционального блока.</summary>
        public WordAddress FBSettingOffset { get; set; }

        /// <summary>Смещение ОЗУ для функционального блока.</summary>
        public WordAddress FBTempOffset { get; set; }

        /// <summary>Имена входов.</summary>
        public List<string> InputNames = new List<string>();

        /// <summary>Имена выходов.</summary>
        public List<string> OutputNames = new List<string>();

        /// <summary>
        /// Создает новый экземпляр класса <see cref="FunctionalBlockElement"/>.
        /// </summary>
        /// <param name="functionalBlock">Функциональный блок.</param>
        /// <param name="location">Местоположение.</param>
        /// <param name="boxSize">Размеры.</param>
        public FunctionalBlockElement(CzgFunctionalBlock functionalBlock, Point location, Size boxSize)
            : base(location, boxSize)
        {
            ElementType = ElementType.FunctionalBlock;
            Name = "FunctionalBlockElement";
            // Assigning through the property runs UpdateProperties; with a null block it does
            // nothing, so the element keeps boxSize.
            FunctionalBlock = functionalBlock;
        }

        /// <summary>
        /// Создает новый экземпляр класса <see cref="FunctionalBlockElement"/>.
        /// </summary>
        public FunctionalBlockElement()
            : this(null, new Point(0, 0), new Size(40, 40))
        {
            ElementType = ElementType.FunctionalBlock;
        }


        /// <summary>
        /// Обновить свойства объекта для привязанного функционального блока.
        /// </summary>
        private void UpdateProperties()
        {
            // The rebuild happens only when the input or output count differs from the block's.
            // With equal counts the existing connectors and their names stay as they are.
            if ((FunctionalBlock != null) && ((_inputs.Count != FunctionalBlock.LzgFB.Inputs.Count) || (_outputs.Count != FunctionalBlock.LzgFB.Outputs.Count)))
            {
                // Existing primitives and both connector lists are cleared before the new layout
                // is built.
                RemoveAllPrimitives();
                _inputs.Clear();
                _outputs.Clear();

                // Width is guessed as 10 pixels per character of the longest input name plus the
                // longest output name; e.g. 6 and 4 characters give 100. A side with no
                // connectors counts as 0.
                var longestName =
                    (FunctionalBlock.LzgFB.Inputs.Select(connector => connector.Name.Length).DefaultIfEmpty(0).Max() +
                     FunctionalBlock.LzgFB.Outputs.Select(connector => connector.Name.Length).DefaultIfEmpty(0).Max()) * 10;
                // Connector space is reserved on both sides of the border.
                var spaceWidth = BoxBorderLogicalElement.SpaceValue * 2;
                // Height is the larger connector count times the connector height, but never below
                // 40 px. Example: 5 inputs and 3 outputs give 5 connector heights.
                var newSize =
                    new Size(
                        longestName + spaceWidth,
                        Math.Max(40, Math.Max(FunctionalBlock.LzgFB.Inputs.Count, FunctionalBlock.LzgFB.Outputs.Count) * BoxBorderLogicalElement.ConnectorSize.Height));
                Size = newSize;

                // The border starts SpaceValue from the left and is as wide as the size minus both
                // spaces, which equals the name-based width. Example: a longestName of 100 gives a
                // border 100 wide at x = SpaceValue.
                var rect = new PrimRectangle(
                    new Rectangle(
                        new Point(BoxBorderLogicalElement.SpaceValue, 0),
                        Size.Subtract(newSize, new Size(spaceWidth, 0))))
                {
                    // Parent and scale are set so the border draws in this element's coordinates.
                    Parent = this
                    ,
                    ScaleY = ScaleY,
                    ScaleX = ScaleX
                };

                // Draw takes its label area from Border.
                Border = rect;
                AddPrimitive(rect);

                // One input connector is added per LzgFB input, in list order, named after that
                // input; the other arguments are fixed.
                foreach (LzgBaseElement connector in FunctionalBlock.LzgFB.Inputs)
                {
                    AddInput(string.Empty, -1, connector.Name, -1);
                }

                // Output connectors are added in the same way from the LzgFB outputs.
                foreach (LzgBaseElement connector in FunctionalBlock.LzgFB.Outputs)
                {
                    AddOutput(string.Empty, -1, connector.Name, -1);
                }
            }
        }

        #region Methods

        /// <summary>
        /// Создать копию элемента.
        /// </summary>
        /// <returns></returns>
        public override LogicSchemeObject Copy()
        {
            // The copy starts with no block and an empty size; CopyPropertiesTo fills it in.
            var result = new FunctionalBlockElement(null, Point.Empty, Size.Empty);
            CopyPropertiesTo(result);
            return result;
        }

        /// <summary>
        /// Скопировать свойства.
        /// </summary>
        /// <param name="prim"></param>
        protected override void CopyPropertiesTo(LogicSchemeObject prim)
        {
            // With no block attached nothing is copied, not even the base properties.
            if (FunctionalBlock == null)
                return;
            base.CopyPropertiesTo(prim);
            var prim2 = (FunctionalBlockElement)prim;
            prim2.ElementType = ElementType;
            prim2.ElementNick = ElementNick;
            prim2.FBType = FBType;
            // The copy receives its own CzgFunctionalBlock built over the same LzgFB. Assigning it
            // through the property runs UpdateProperties on the copy, and the new block takes this
            // element's Name.
            prim2.FunctionalBlock = new CzgFunctionalBlock(FunctionalBlock.LzgFB);
            prim2.FunctionalBlock.Name = Name;
        }

        /// <summary>
        /// Параметры равны?
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override bool ParamsEqual(LogicalElement element)
        {
            // The other element must also be a FunctionalBlockElement.
            return element is FunctionalBlockElement && base.ParamsEqual(element);
        }

        /// <summary>
        /// Загрузить из xml-представления.
        /// </summary>
        /// <param name="xmlNode"></param>
        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);
            // FBType comes from its own attribute after the base state is loaded.
            FBType = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeNameFBType).AsString();
        }

        /// <summary>
        /// Сохранить в xml-представлении.
        /// </summary>
        /// <param name="parentElement"></param>
        public override XElement Save(XElement parentElement)
        {
            var element = base.Save(parentElement);
            // Written next to the base attributes so Load can read it back.
            element.SetAttributeValue(XmlAttributeNameFBType, FBType);

            return element;
        }

        #endregion

        #region Overrides of LogicSchemeObject
        public override void Draw(Rectangle rectangle)
        {
            // Primitives are drawn first, so the names land on top of the border.
            base.Draw(rectangle); // рисуем примитивы

            if (Canvas == null || FunctionalBlock == null)
                return;

            // Rows follow the busier side; with no connectors only the primitives are drawn.
            var inputCount = Math.Max(Inputs.Count, Outputs.Count);
            if (inputCount == 0)
                return;

            var absolutePoint = Border.GetAbsoluteLocation();
            var left = absolutePoint.X;
            var top = absolutePoint.Y;
            // The border size is scaled to screen units for text layout.
            var lblWidth = (int)Math.Round(Border.Width * ScaleX);
            var lblHeight = (int)Math.Round(Border.Height * ScaleY);

            // Font size is the scaled height per row, capped at 10. Example: a height of 60 with 8
            // rows gives 7.5; with 3 rows it gives 10.
            var fontSize = Math.Min(1f * lblHeight / inputCount, 10);
            // The temporary font is disposed after each paint.
            using (var font = new Font(Font.Name, fontSize, Font.Style, Font.Unit))
            {
                var stringLeft = left + 2f;
                var stringTop = top + 2f;
                float rowHeight = 0f;

                if (Inputs.Count > 0)
                {
                    // Each side splits the height separately, so 2 inputs against 4 outputs give
                    // input rows twice as tall. Each name is centred in its row by half the spare
                    // height.
                    rowHeight = (lblHeight - 2f) / Inputs.Count;
                    var inputNames = Inputs.Select(inp => inp.InOutName).ToList();
                    foreach (var inp in inputNames)
                    {
                        var size = Canvas.MeasureString(inp, font);
                        Canvas.DrawString(inp, font, Pen.Brush, stringLeft, stringTop + (rowHeight - size.Height) * 0.5f);
                        stringTop += rowHeight; //шаг по вертикали
                    }
                }

                if (Outputs.Count > 0)
                {
                    // All output names start at one x: the right edge minus the widest output
                    // name, truncated to an int. Example: a left of 100, lblWidth 120 and a widest
                    // name of 35.6 give 185.
                    stringLeft = left + lblWidth - (int)Outputs.Select(on => Canvas.MeasureString(on.InOutName, font).Width).Max(); //максимальная ширина выхода
                    // Output rows restart at the top.
                    stringTop = top + 2;
                    rowHeight = (lblHeight - 2f) / Outputs.Count;
                    var outputNames = Outputs.Select(outp => outp.InOutName).ToList();
                    foreach (var outp in outputNames)
                    {
                        var size = Canvas.MeasureString(outp, font);
                        Canvas.DrawString(outp, font, Pen.Brush, stringLeft, stringTop + (rowHeight - size.Height) * 0.5f);
                        stringTop += rowHeight; //шаг по вертикали
                    }
                }
            }
        }

        #endregion
    }
}
