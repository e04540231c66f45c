/*
 * Implements a text label element whose text, font size and text color are stored as CZG
 * parameters, while width and height are plain auto-properties that also make up Bounds. Painting
 * calls the painter without a state index, since a label has only one look. Cloning copies the
 * text, color and font size after the base class has copied position, rotation, size and tag.
 */
using System;
using System.Drawing;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Текстовая подпись
    /// </summary>
    [Serializable]
    public class LabelElement : MnemoSchemeElement
    {
        private readonly ICzgParameter<string> Text_Param;
        public virtual string Text
        {
            get { return this.GetCzgParameterValue(Text_Param); }
            set { this.SetCzgParameterValue(Text_Param, value); }
        }
        /// <summary>
        /// Overrides the base Width, which otherwise comes from Bounds and ignores assignments, so
        /// a label keeps a size of its own.
        /// </summary>
        public override int Width
        {
            get;
            set;
        }
        public override int Height
        {
            get;
            set;
        }
        public double FSize;
        private readonly ICzgParameter<double> FontSize_param;
        /// <summary>
        /// Built from the stored Width and Height, the reverse of the base class, where Width and
        /// Height are derived from Bounds.
        /// </summary>
        public override Size Bounds
        {
            get { return new Size(Width, Height); }
        }
        public virtual double FontSize
        {
            get { return this.GetCzgParameterValue(FontSize_param); }
            set { this.SetCzgParameterValue(FontSize_param, value); }
        }

        private readonly ICzgParameter<string> TextColorString_param;
        public string TextColorString
        {
            get { return this.GetCzgParameterValue(TextColorString_param); }
            set { this.SetCzgParameterValue(TextColorString_param, value); }
        }
        public bool IsInEditMode { get; set; }


        public override string Description
        {
            get { return Resources.LabelElement; }
        }

        public LabelElement()
        {
            Text_Param = this.CreateCzgParameter("Label");
            FontSize_param = this.CreateCzgParameter<double>(14);
            // The color parameter is created directly rather than through CreateCzgParameter, with
            // the same default string passed for both constructor arguments.
            TextColorString_param = new CZGParameter<string>("#FF000000", "#FF000000");
        }

        public override void Paint(IMnemoSchemeElementPainter mnemoSchemeElementPainter, int stateIndex)
        {
            mnemoSchemeElementPainter.Paint(this);
        }

        protected override void LoadPropertiesFrom(MnemoSchemeElement element)
        {
            base.LoadPropertiesFrom(element);
            // A source of another type leaves the label parameters at their constructor defaults:
            // the text "Label", font size 14 and the default color string.
            var labelElement = element as LabelElement;
            if (labelElement == null)
                return;
            Text = labelElement.Text;
            TextColorString = labelElement.TextColorString;
            FontSize = labelElement.FontSize;
        }
    }
}
