/*
 * Groups child scheme elements into one composite element whose size is derived from the children,
 * and cloning deep-copies each child through its own Clone.
 */
using System;
using System.Drawing;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Пользовательский составной элемент
    /// </summary>
    [Serializable]
    public class UserElement : MnemoSchemeElement
    {
        /// <summary>
        /// Получить или задать список элементов пользовательского элемента
        /// </summary>
        public CzgChildObjectList<MnemoSchemeElement> Elements { get; private set; }

        public override Size Bounds
        {
            get
            {
                // Bounds is the far corner of the children measured from the origin, not their
                // span: children at X 10 with width 20 and X 40 with width 5 give a width of 45,
                // and with no children the size is 0 by 0.
                int maxX = 0;
                int maxY = 0;
                foreach (MnemoSchemeElement msElement in Elements)
                {
                    maxX = Math.Max(maxX, msElement.X + msElement.Width);
                    maxY = Math.Max(maxY, msElement.Y + msElement.Height);
                }
                return new Size(maxX, maxY);
            }
        }

        public UserElement()
        {
            RegisterChildEntities(
                Elements = new CzgChildObjectList<MnemoSchemeElement>(this));
        }

        public override void Paint(IMnemoSchemeElementPainter mnemoSchemeElementPainter, int stateIndex)
        {
            mnemoSchemeElementPainter.Paint(this, stateIndex);
        }

        protected override void LoadPropertiesFrom(MnemoSchemeElement element)
        {
            base.LoadPropertiesFrom(element);
            // The list is cleared before the type check, so even a source that is not a
            // UserElement leaves the clone with no children.
            Elements.Clear();
            var userElement = element as UserElement;
            if (userElement == null)
                return;
            foreach (MnemoSchemeElement userElementElement in userElement.Elements)
            {
                Elements.Add(userElementElement.Clone());
            }
        }
    }
}
