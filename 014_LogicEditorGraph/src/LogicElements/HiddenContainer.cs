using System;
using System.Drawing;
using System.Linq;
using System.Xml;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// скрытый контейнер
    /// </summary>
    public class HiddenContainer : BoxBorderLogicalElement
    {
        /// <summary>
        /// создание объекта класса
        /// </summary>
        /// <param name="boxSize">размер контейнера</param>
        private HiddenContainer (Size boxSize)
            : base (boxSize)
        {
            // Each container owns a fresh subscheme. Draw is empty, so the container itself never
            // appears on the canvas.
            Subscheme = new LogicalElementSubscheme ();
            ElementType = ElementType.HiddenBlock;
            Name = "HiddenBlock";
        }

        /// <summary>
        /// создание объекта класса
        /// </summary>
        public HiddenContainer ()
            : this (new Size (0,0))
        {
        }

        /// <summary>
        /// отрисовка элемента в прямоугольнике
        /// </summary>
        /// <param name="rectangle">прямоугольник</param>
        public override void Draw (Rectangle rectangle)
        {

        }

        /// <summary>
        /// Загружает параметры из xml узла.
        /// </summary>
        /// <param name="xmlNode">xml файл со схемой.</param>
        public override void Load (XmlNode xmlNode)
        {
            base.Load (xmlNode);
            // Duplicates are removed only after the base has loaded the whole subscheme from XML.
            CleanDublicateElements ();
        }

        /// <summary>
        /// Удаляет дубликаты прием-передачи
        /// </summary>
        private void CleanDublicateElements ()
        {
            // Within each group of ReceptionChain blocks with the same ReceptionChainElement, the
            // first in list order is kept and the rest are removed. ToArray finishes the query
            // before Remove changes Elements.
            var forRemove =
                Subscheme.Elements.OfType<ReceptionChain> ().GroupBy (x => x.ReceptionChainElement)
                    .Where (g => g.Count () > 1).SelectMany (g => g.Skip (1)).ToArray ();
            foreach (var item in forRemove)
                Subscheme.Elements.Remove (item);
        }
    }
}
