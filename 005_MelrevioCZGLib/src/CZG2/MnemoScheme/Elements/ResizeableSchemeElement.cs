/*
 * Base for elements whose width and height are separate integer CZG parameters, both starting at
 * 10. Bounds is rebuilt from them on each read.
 */
using System;
using System.Drawing;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Представляет элемент мнемосхемы с настраиваемой шириной и высотой.
    /// </summary>
    [Serializable]
    public abstract class ResizeableSchemeElement : MnemoSchemeElement
    {
        #region Width

        public ICzgParameter<int> Width_Param { get; private set; }

        public override int Width
        {
            get { return GetCzgParameterValue(Width_Param); }
            set { SetCzgParameterValue(Width_Param, value); }
        }

        #endregion

        #region Height

        public ICzgParameter<int> Height_Param { get; private set; }

        public override int Height
        {
            get { return GetCzgParameterValue(Height_Param); }
            set { SetCzgParameterValue(Height_Param, value); }
        }

        #endregion

        public override Size Bounds
        {
            get { return new Size(Width, Height); }
        }

        protected ResizeableSchemeElement()
        {
            Width_Param = CreateCzgParameter(defaultValue: 10);
            Height_Param = CreateCzgParameter(defaultValue: 10);
        }

        protected override void LoadPropertiesFrom(MnemoSchemeElement element)
        {
            base.LoadPropertiesFrom(element);
            // Base properties are copied first. The size is then read through the source's own
            // Width and Height overrides, so a source of any element type gives its current size.
            Width = element.Width;
            Height = element.Height;
        }
    }
}
