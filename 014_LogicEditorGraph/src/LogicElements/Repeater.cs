/*
 * Builds an unnamed 10 by 10 box element at the origin with one unlabeled input and one unlabeled
 * output.
 */
using System;
using System.Drawing;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Repeater (Element with properties)
    /// </summary>
    [Serializable]
    public class Repeater : BoxBorderLogicalElement
    {
        public Repeater() : base(new Point(0, 0), new Size(10, 10))
        {
            Name = string.Empty;

            AddInput("");
            AddOutput("");
        }
    }
}
